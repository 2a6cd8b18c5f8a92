/*
 * Holds a popup's title and message text meshes and a public showing flag that other scripts set;
 * Start resets the flag.
 */
using UnityEngine;

public class Popup_manager : MonoBehaviour {

	public	TextMesh	tm_title;
	public	TextMesh	tm_msg;
	
	// Use this for initialization
	void Start () {
		showing = false;
	}
	
	public	void	set_info(string title, string msg) {
		tm_title.text = title;
		tm_msg.text = msg;
	}
	
	public	bool	showing;
}
