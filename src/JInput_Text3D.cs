/*
 * Mirrors an on-screen IMGUI text field into a 3D TextMesh. OnGUI writes typed text into
 * stringToEdit. The updates coroutine polls that string every frame, truncates it to
 * string_max_length and, when it changed, restarts Arrange_3DText. Arrange_3DText repeatedly
 * passes the text through Arrage_3D_Text against a pool of hidden TextMeshes and then calls
 * Make_3dText. Make_3dText joins the resulting lines and instantiates the prefab at
 * target_3dText_Postion.
 */
using UnityEngine;
using System.Collections;

public class JInput_Text3D : MonoBehaviour {

	public bool isAvailable = false;
	public GameObject prefab_3dText;
	public Vector3 target_3dText_Postion;
	public float target_3dText_Width;

	public int string_max_length;

	public float text_area_x ;
	public float text_area_y ;
	public float text_widh ;
	public float text_height ;
	
	[HideInInspector]
	public string stringToEdit = string.Empty;
	public GameObject Writen_text3D;

	
	/// <summary>
	/// Set in Awake, so the most recently awakened instance is the one other code reaches.
	/// </summary>
	public static JInput_Text3D instance;
	
	[HideInInspector]
	public TextMesh[] text_3ds ;
	
	private GUISkin mSkin;
	private GUIStyle myButtonStyle;
	private string last_str;
	/// <summary>
	/// Holds the running Arrange_3DText so a newer edit can stop it before it finishes with stale
	/// text.
	/// </summary>
	private IEnumerator arranging;


	void OnDrawGizmosSelected(){

		Gizmos.color = new Color(1,0,0,0.5f);
		// Gizmo box size: width 1.125 × text_widh, height 2 × text_height, depth 0.1 × text_widh.
		Vector3 target = new Vector3((text_widh*1.125f),(text_height*2f), 0.1f *text_widh );

		// Converts the normalized top-left of the GUI rect from screen space to scene units using
		// fixed scale factors, with Y flipped. For example, text_area_x = 0.5 puts the box centre
		// at x = target.x / 2.
		Gizmos.DrawCube(new Vector3((text_area_x*Screen.width-Screen.width*0.5f)*0.00275f+target.x*0.5f ,   (Screen.height*0.5f - text_area_y*Screen.height)*0.0018f-target.y*0.5f , 0),
		                target );
	
	}
	
	/// <summary>
	/// The updates loop sees the emptied string on its next frame and restarts the arrangement.
	/// </summary>
	public void Clear(){
		
		stringToEdit = string.Empty;
		Destroy(Writen_text3D);
		
	}

	void Awake(){

		 instance = this;
	}

	public Transform pos_text3d;
	void Start () {

		// Starting equal means nothing is built until the text actually changes.
		last_str = stringToEdit;

		text_3ds = new TextMesh[string_max_length];

		GameObject textroot = new GameObject("texts_parnet");
		for (int i = 0; i < text_3ds.Length ; i++) {

				GameObject go = Instantiate(prefab_3dText) as GameObject;
				go.tag = string.Empty;
				text_3ds[i]  = go.GetComponent<TextMesh>();
				text_3ds[i].text = string.Empty;

				go.transform.parent = textroot.transform;
				// Pooled meshes are parked far away so they are never seen.
				go.transform.position = new Vector3(9999,9999,9999);
		}
		
		
		StartCoroutine("updates");
	}
	
	IEnumerator updates(){
		
		while(true){
			
			
			
			string now_str = stringToEdit;
			// For example, with max 10 a 12-character string keeps its first 10 characters.
			if(now_str.Length > string_max_length){
				
				now_str = now_str.Substring(0,string_max_length);
				
			}
			
			// The previous arrangement is stopped first, so an older pass can't finish and
			// overwrite the newer text.
			if(last_str != now_str){
				
				last_str = now_str;
				
				if(arranging != null)
					StopCoroutine(arranging);
				arranging = Arrange_3DText(now_str,text_3ds);
				StartCoroutine(arranging);
			}
			
			
			yield return null;
		}
	}
	
	public IEnumerator Arrange_3DText(string instr,TextMesh[] in_3dtexts){


		Arrage_3D_Text a3t = new Arrage_3D_Text();

		int circle = 0;
		System.Collections.ArrayList lists = null;
		System.Collections.ArrayList outlist = null;

		// Each pass feeds the previous output back in, one pass per frame. It stops when a pass
		// returns as many entries as it received: 3 in, 4 out runs again; 4 in, 4 out ends.
		while (true ) {

		
						if (circle == 0) {
				
								lists = a3t.divide_sentence (instr);
						} else {
				
								lists = outlist;
						}

						outlist = a3t.set_enter_sentence (lists, in_3dtexts, target_3dText_Width);

		
						for (int i = 0; i < outlist.Count; i++) {
				
				
								print ("!!!: " + outlist [i]);
						}


						if (lists.Count == outlist.Count) {
				
				
								print ("end");
								Make_3dText (outlist);
								break;
						}
		circle ++;
						yield return null;
		}

	}
	
	
	/// <summary>
	/// A fully transparent GUI color draws the field invisibly while it still takes keyboard input.
	/// The text shows only through the 3D mesh.
	/// </summary>
	void OnGUI(){
		
		if(isAvailable){
			if(mSkin == null){
				

				GUI.color = new Color(0,0,0,0);
				myButtonStyle = new GUIStyle(GUI.skin.button);
				myButtonStyle.fontSize=0;
			}
			
			// Rect fields are fractions of the screen size. TextField also caps input at
			// string_max_length.
			stringToEdit = GUI.TextField(new Rect(text_area_x*Screen.width, 
			                                      text_area_y*Screen.height, 
			                                      text_widh*Screen.width, 
			                                      text_height*Screen.height), 
			                             stringToEdit , string_max_length ,myButtonStyle);
			
			
		}
	}


	/// <summary>
	/// Writes the text into the prefab's own TextMesh so the new instance inherits it. Existing
	/// objects tagged "3dtext" are removed first.
	/// </summary>
	void Make_3dText(string instr){
	
		
		prefab_3dText.GetComponent<TextMesh>().text = instr;
		
		
		GameObject[] olds = GameObject.FindGameObjectsWithTag("3dtext");
		for (int i = 0; i < olds.Length; i++) {
			
			Destroy(olds[i]);
		}


		Writen_text3D = Instantiate(prefab_3dText, target_3dText_Postion,prefab_3dText.transform.rotation) as GameObject;
	
	}

	/// <summary>
	/// Joins lines with "\n" between them but not after the last, so ["ab","cd"] becomes "ab\ncd".
	/// </summary>
	void Make_3dText(System.Collections.ArrayList lists){
		
		
		
		GameObject[] olds = GameObject.FindGameObjectsWithTag("3dtext");
		for (int i = 0; i < olds.Length; i++) {
			
			Destroy(olds[i]);
		}
		
		string str = string.Empty;
		for (int i = 0; i < lists.Count; i++) {
			
			str += (string)lists[i];
			if(i != lists.Count -1){
				
				str +="\n";
				
			}
		}
		
		prefab_3dText.GetComponent<TextMesh>().text = str;
		
		Writen_text3D = Instantiate(prefab_3dText, target_3dText_Postion,prefab_3dText.transform.rotation) as GameObject;
		
		
	}
}
