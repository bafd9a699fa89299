/*
 * On awake, activates the child car matching the player's selection. Map 1 uses child index car
 * minus 1 and map 2 uses car minus 5, so car 5 on map 2 activates the first child.
 */
using UnityEngine;


public class LoadSelectedCar : MonoBehaviour
{

    void Awake()
    {
        if (UIManager.Instance.playerSelection.map == 1)
        {
            gameObject.transform.GetChild(UIManager.Instance.playerSelection.car - 1).gameObject.SetActive(true);
        }

        else if (UIManager.Instance.playerSelection.map == 2)
        {
            gameObject.transform.GetChild(UIManager.Instance.playerSelection.car - 5).gameObject.SetActive(true);
        }

    }
    void Update()
    {
      
    }
}
