/*
 * Shows a short message on a background under the popup root, then removes itself. Show starts
 * IEnum_show, which lays the text out off screen, sizes the background to it, pops it into view
 * and destroys the object after the given time. Destroy_Me hides the text and background at once
 * and destroys the object later.
 */
using UnityEngine;
using System.Collections;

public class JToast : MonoBehaviour {

	public TextMesh text_msg;
	public Transform bg_transform;
	public Text3D_Arranger_Auto text3dArrange;

	float killing_Time;

	#region public methods
	void Awake()
	{
		this.transform.parent = JUI.instance.root_forJPopups;
	}

	public void Show(string message, float kill_time= 2f)
	{
		this.text_msg.text = message;
		this.text3dArrange.text = message;
		killing_Time = kill_time;

		StartCoroutine (IEnum_show ());
	}

	IEnumerator IEnum_show()
	{
		this.gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
		// Parked far away while the arranger measures, so the unsized layout is never seen.
		this.gameObject.transform.localPosition = new Vector3 (9999f, 9999f, 9999f);
		this.text3dArrange.Recalculate ();
		while (text3dArrange.finish_first_arrange == false)
		{
			yield return null;
		}
		// Adds 50 units of padding on each axis: text measuring 300 by 80 gives a background of
		// 350 by 130.
		bg_transform.localScale = new Vector3(text3dArrange.GetSize ().x + 50f, text3dArrange.GetSize ().y + 50, bg_transform.localScale.z);
		this.gameObject.transform.localPosition = new Vector3 (0f, 0f, 0f);
		JAni.instance.PopUI (this.gameObject, new Vector3 (0f, -150f, -300f));

		yield return new WaitForSeconds (killing_Time);
		Destroy (this.gameObject);
	}

	public void Destroy_Me()
	{
		this.bg_transform.gameObject.SetActive (false);
		this.text_msg.gameObject.SetActive (false);
		StartCoroutine (IEnum_destroyMe ());
	}

	IEnumerator IEnum_destroyMe()
	{
		StopCoroutine ("IEnum_show");
		yield return new WaitForSeconds (killing_Time);
		Destroy (this.gameObject);
	}
	#endregion
}
