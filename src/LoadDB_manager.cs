/*
 * Loads the scene named "1_Title" as soon as this object starts.
 */
using UnityEngine;

public class LoadDB_manager : MonoBehaviour {

	void Start () {
		Application.LoadLevel("1_Title");
	}
}
