/*
 * Yes/no dialog built the same way as the alert. Once the message is arranged, the title sits
 * above it, both buttons sit below it and the background grows with it; then input is unlocked.
 * Each button runs its own action, if one was given, and hides; a null action just closes the
 * dialog.
 */
using UnityEngine;
using System.Collections;

public class JpopupDialog : Jpopup {
	
	public TextMesh text3d_title;
	public TextMesh text3d_message;
	public Transform bg_transform;
	public Transform btn_obj_yes;
	public Transform btn_obj_no;

	public Text3D_Arranger_Auto text3dArrange;

	private System.Action action_yes;
	private System.Action action_no;

	#region public methods
	public void Show(string title, string message, System.Action action_yes, System.Action action_no)
	{
		text3d_title.text = title;
		text3d_message.text = message;
		text3dArrange.text = message; 
		this.action_yes = action_yes;
		this.action_no = action_no;

		StartCoroutine (IEnum_show ());
	}

	IEnumerator IEnum_show()
	{
		text3dArrange.Recalculate ();
		while (text3dArrange.finish_first_arrange == false)
		{
			yield return null;
		}
		text3d_title.transform.localPosition = new Vector3 (text3d_title.transform.localPosition.x, text3dArrange.GetSize ().y * 0.5f + 45, text3d_title.transform.localPosition.z);
		// Both buttons share one height: half the text height plus 25 below the centre.
		btn_obj_yes.transform.localPosition = new Vector3 (btn_obj_yes.transform.localPosition.x, -text3dArrange.GetSize ().y * 0.5f - 25, btn_obj_yes.transform.localPosition.z);
		btn_obj_no.transform.localPosition = new Vector3 (btn_obj_no.transform.localPosition.x, -text3dArrange.GetSize ().y * 0.5f - 25, btn_obj_no.transform.localPosition.z);
		bg_transform.localScale = new Vector3(bg_transform.localScale.x, text3dArrange.GetSize ().y + 150, bg_transform.localScale.z);
		JAni.instance.PopUI (this.gameObject, new Vector3 (0, 0, -200));
		StartMonitoringInput ();
	}

	/// <summary>
	/// The isBusy check drops clicks that come before input is unlocked or after Hide.
	/// </summary>
	public void OnClick_yes()
	{
		if (!isBusy) 
		{
			if(action_yes != null)
				action_yes();
			Hide ();
		}
	}

	public void OnClick_no()
	{
		if (!isBusy) 
		{
			if(action_no != null)
				action_no();
			Hide ();
		}
	}

	public override void OnEscPressed()
	{
		// Escape runs neither action and closes the dialog as if nothing had been chosen.
		Hide ();
	}
	#endregion
}
