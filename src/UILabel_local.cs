/*
 * Stores translations per entry and shows on the UILabel the entry's string for the language index
 * saved under "locals".
 */
using UnityEngine;

[System.Serializable]
public class StringArray
{
    public string[] Languages;
 
    public string this[int index] { 
        get {return Languages[index]; }
        set { Languages[index] = value; }
    }
}

public class UILabel_local : MonoBehaviour {
	
	
	public StringArray[] Local_strs;
	
	public void select_text(int index)
	{	
		GetComponent<UILabel>().text = Local_strs[index].Languages[PlayerPrefs.GetInt("locals")];
	}
}
