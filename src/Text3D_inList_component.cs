/*
 * Each frame, hides this object's MeshRenderer when its world y is outside min_y to max_y and
 * shows it otherwise.
 */
using UnityEngine;

public class Text3D_inList_component : MonoBehaviour {
	
	[HideInInspector]
	public	float	max_y;
	[HideInInspector]
	public	float	min_y;
	
	// Update is called once per frame
	void Update () {
		
		Vector3	pos = gameObject.transform.position;
		
		// Both bounds are hidden in the Inspector and default to 0.
		if (pos.y > max_y || pos.y < min_y)
			gameObject.GetComponent<MeshRenderer>().enabled = false;
		else
			gameObject.GetComponent<MeshRenderer>().enabled = true;
		
	}
}
