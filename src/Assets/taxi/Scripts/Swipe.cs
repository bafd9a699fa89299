/*
 * Turns a press and release into one-frame swipe flags: a release more than threshold pixels left
 * or right of the press sets swipeLeft or swipeRight, and the next Update clears both.
 */
using UnityEngine;

public class Swipe : MonoBehaviour
{
    public bool swipeLeft;
    public bool swipeRight;
    public float threshold = 100;
    private Vector3 startTouch;

    void Update()
    {
        swipeLeft = false;
        swipeRight = false;
        if (Input.GetMouseButtonDown(0))
        {
            startTouch = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            float deltaX = Input.mousePosition.x - startTouch.x;
            if (Mathf.Abs(deltaX) > threshold)
            {
                swipeLeft = deltaX < 0;
                swipeRight = deltaX > 0;
            }
        }
    }
}
