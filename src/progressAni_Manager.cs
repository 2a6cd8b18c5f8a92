/*
 * Spins this object about its z axis at speed degrees per second while shown: playAni activates it
 * and restarts the rotation coroutine, stopAni stops the coroutine and hides the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class progressAni_Manager : MonoBehaviour {
	
	public float speed;

	public void playAni()
	{
		gameObject.SetActiveRecursively(true);
		
		StopCoroutine("Play_Animation");
		
		StartCoroutine("Play_Animation");
	}
	
	public void stopAni()
	{
		StopCoroutine("Play_Animation");
		
		gameObject.SetActiveRecursively(false);
	}
	
	
	IEnumerator Play_Animation()
	{
		Vector3 oriPos = gameObject.transform.rotation.eulerAngles;
		
		while (true)
		{
			oriPos.z -= Time.deltaTime * speed;
			
			gameObject.transform.rotation = Quaternion.Euler(oriPos);
			
			// Reading the angles back each frame keeps z within the normalized range Unity
			// returns.
			oriPos = gameObject.transform.rotation.eulerAngles;
			
			yield return null;
		}
	}
	
	
}
