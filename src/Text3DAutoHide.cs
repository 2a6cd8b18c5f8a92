/*
 * Turns the renderer off in any frame where the object's world y is above yTopLimit or below
 * yBottomLimit, and on otherwise.
 */
using UnityEngine;

public class Text3DAutoHide : MonoBehaviour
{
	public float xTopLimit;
	public float xBottomLimit;
	
	public float yTopLimit;
	public float yBottomLimit;
	
	void Update ()
	{
		if( transform.position.y > yTopLimit ||
			  transform.position.y < yBottomLimit ){
		  renderer.enabled = false;	
		}else{
			renderer.enabled = true;
		}
	}
}
