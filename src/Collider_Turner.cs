/*
 * Switches this object's BoxCollider on or off; the collider is cached in Start, so calls must
 * come after that.
 */
using UnityEngine;

public class Collider_Turner : MonoBehaviour {

    BoxCollider boxcollider;
    
    // Use this for initialization
    void Start ()  {
        boxcollider = GetComponent<BoxCollider>();
    }
    
    public void Turn_BoxCollider (bool values) {
        boxcollider.enabled = values;
    }
}
