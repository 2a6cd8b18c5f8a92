/*
 * Alert with a single OK button. Show fills in the texts and starts IEnum_show, which waits for
 * the arranger, then fits the title, button and background to the message height, pops the popup
 * in and unlocks input. OK and Escape both run action_ok, if there is one, and then hide.
 */
using UnityEngine;
using System.Collections;

public class JpopupAlert : Jpopup {

	public TextMesh text_title;
	public TextMesh text_msg;
	public Transform bg_transform;
	public Transform btn_obj;

	public Text3D_Arranger_Auto text3dArrange;

	private System.Action action_ok;

	#region public methods
	public void Show(string title, string message, System.Action action_ok)
	{
		text_title.text = title;
		text_msg.text = message;
		text3dArrange.text = message;
		this.action_ok = action_ok;

		StartCoroutine (IEnum_show ());
	}

	IEnumerator IEnum_show()
	{
		text3dArrange.Recalculate ();
		while (text3dArrange.finish_first_arrange == false)
		{
			yield return null;
		}
		// With text 100 high, the title goes to y 95, the button to y -75, and the background to a
		// height of 250.
		text_title.transform.localPosition = new Vector3 (text_title.transform.localPosition.x, text3dArrange.GetSize ().y * 0.5f + 45, text_title.transform.localPosition.z);
		btn_obj.transform.localPosition = new Vector3 (btn_obj.transform.localPosition.x, -text3dArrange.GetSize ().y * 0.5f - 25, btn_obj.transform.localPosition.z);
		bg_transform.localScale = new Vector3(bg_transform.localScale.x, text3dArrange.GetSize ().y + 150, bg_transform.localScale.z);
		JAni.instance.PopUI (this.gameObject, new Vector3 (0, 0, -200));
		StartMonitoringInput ();
	}

	void OnClick_Ok()
	{
		// Hide sets isBusy, so a second click or Escape does not run the action again.
		if (!isBusy) {
			if (action_ok != null) {
				action_ok ();
			}
			Hide ();
		}
	}

	public override void OnEscPressed()
	{
		if (!isBusy) 
		{
			if(action_ok != null)
			{
				action_ok();
			}
			Hide();
		}
	}
	#endregion
}
