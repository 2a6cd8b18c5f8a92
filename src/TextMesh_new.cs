/*
 * Sets the TextMesh color, then shows either the text already on the mesh or the entry from text
 * chosen by the "locals" PlayerPrefs value. Refresh reruns this.
 */
using UnityEngine;

public class TextMesh_new : MonoBehaviour {

  public Color color;
	public string[] text;
	public  bool use_default_text;

	private string default_text;
	
	public void Refresh()
 {
	Start();
	 }
		void Start () 
   {
   		int locals = PlayerPrefs.GetInt("locals", 0);

   		GetComponent<TextMesh>().renderer.material.color = color;
  
		default_text = GetComponent<TextMesh>().text;  

		if(use_default_text)
		{
		GetComponent<TextMesh>().text = default_text;
		}
		else{
  		GetComponent<TextMesh>().text = text[locals];
		}
	}
	


}
