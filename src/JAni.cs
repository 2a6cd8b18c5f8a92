using UnityEngine;
using System.Collections;

/// <summary>
/// Shared UI animations: popups are placed and popped in with LeanTween.
/// </summary>
public class JAni : MonoBehaviour
{
	public static JAni instance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Places the popup at the local position and grows it from flat to full height.
	/// </summary>
	public void PopUI(GameObject target, Vector3 position)
	{
		target.transform.localPosition = position;
		target.transform.localScale = new Vector3(1f, 0.01f, 1f);
		LeanTween.scaleY(target, 1f, 0.3f, LeanTweenHash(LeanTweenType.easeOutSine));
	}

	public static Hashtable LeanTweenHash(LeanTweenType type)
	{
		Hashtable hash = new Hashtable();
		hash.Add("ease", type);
		return hash;
	}
}
