/*
 * On Start, fills this object's UILabel, or else its TextMesh, with jlang_prefab's localized
 * string. It logs when the user object or both components are missing.
 */
using UnityEngine;

public class JLangStringAutoChange : MonoBehaviour {

	
	public JLangObj jlang_prefab;
	User user;
	
	void Start () {
		


		
		// Runs once at Start only, so a later language change doesn't update this text.
		if(GameObject.Find("0_user") != null ){
			
			
			user = GameObject.Find("0_user").GetComponent<User>();
			if(gameObject.GetComponent<UILabel>() != null){

                gameObject.GetComponent<UILabel>().text = jlang_prefab.GetString();

            }else if(gameObject.GetComponent<TextMesh>() != null){


                gameObject.GetComponent<TextMesh>().text = jlang_prefab.GetString();


            }
            else
            {

                print("<!> No uiLabel or 3dText component in this gameObject!");

            }

        }else{
			
			print("<!> No user gameobj in the scene!");
		}
		
		
		
	
	}
	

}
