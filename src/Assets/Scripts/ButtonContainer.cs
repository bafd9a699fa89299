/*
 * An empty behaviour that adds nothing but its own type to its object.
 */
using UnityEngine;

public class ButtonContainer : MonoBehaviour {

}
