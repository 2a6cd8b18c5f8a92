/*
 * Passes the inspector-set text_num to refresh once on Start.
 */
using UnityEngine;

public class Localization_3Dtext : MonoBehaviour {
	
	public int text_num;

	// Use this for initialization
	void Start () 
	{
		
		refresh(text_num);
		
	}

	public void refresh(int num)
	{
		
	
	}
	
	
}
