/*
 * Turns the BoxCollider on or off for every active object with a given tag, and enables or
 * disables Scroll_manager on the object named "Scrollmanager".
 */
using UnityEngine;

public class TurnONOFF_collider {
	
	public	TurnONOFF_collider() {
		
	}
	
	public	void	Turn_collider(bool values, string tag_name) {
		GameObject	[]  objs;
		objs = GameObject.FindGameObjectsWithTag(tag_name);
		
		for (int i = 0; i < objs.Length; i++){
			// A tagged object without a BoxCollider makes this line throw.
			objs[i].GetComponent<BoxCollider>().enabled = values;
		}
	}
	
	public	void 	scroll_enable(bool values) {
		GameObject.Find ("Scrollmanager").GetComponent<Scroll_manager>().enabled = values;
	}
}
