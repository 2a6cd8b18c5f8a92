/*
 * Holds one nation's code and localized name, and keeps its object alive across scene loads.
 */
using UnityEngine;

public class JNation : MonoBehaviour
{
	public string NationCode;
	public JLangObj NationName;
	
	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}
	
}
