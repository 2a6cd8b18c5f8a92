/*
 * Colors the TextMesh and shows the given entry in the saved "locals" language, turning each *
 * into a newline and two spaces.
 */
using UnityEngine;



public class TextMesh_new2D : MonoBehaviour {

    public Color color;
  	public StringArray[] Local_strs;
    	
    	public void select_text(int index)
    {
    	 GetComponent<TextMesh>().gameObject.renderer.material.color = color;
  GetComponent<TextMesh>().text=
         
    	      Local_strs[index].Languages[PlayerPrefs.GetInt("locals")].Replace("*","\n  ");
    	  
    }
}
