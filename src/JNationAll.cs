/*
 * Only holds an Inspector-assigned array of JNation components.
 */
using UnityEngine;

public class JNationALL : MonoBehaviour
{
	public JNation[] allNations;

	
	
}
