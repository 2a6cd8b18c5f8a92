/*
 * Packs two parameterless callbacks and the attached GameObject into a Hashtable under string
 * keys, passes it on as a plain object, and unpacks it by casting each entry back to its type
 * before printing the object and calling the finish callback.
 */
using UnityEngine;
using System.Collections;

public class ActionHash_test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		System.Action	fin_name = 
			() =>{ 
			print ("finish");
		};
		
		System.Action	err_name = 
			() => {
				print ("error");
				};
		
	Hashtable	data = new Hashtable();
	data.Add("FINISH_ACTION", fin_name);
	data.Add("ERROR_ACTION", err_name);
	data.Add("FROM_GAMEOBJ", gameObject);
	
	GetIT(data);
	}
	
	private void GetIT(object obj) {
	// Casts throw if obj is not a Hashtable or an entry holds another type.
	Hashtable	hash = (Hashtable)obj;
	
	System.Action	finish_action = (System.Action)hash["FINISH_ACTION"];
	GameObject	go = (GameObject)hash["FROM_GAMEOBJ"];
	print (go);

	finish_action();
		
	}
	
}
