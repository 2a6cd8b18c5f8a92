using UnityEngine;

public class Localization_UILabel : MonoBehaviour {

	public int text_num;

	// Use this for initialization
	void Start () 
	{
		refresh();
	}

	public void refresh()
	{
	}
}
