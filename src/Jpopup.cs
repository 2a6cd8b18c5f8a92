/*
 * Base class for modal popups. Awake marks JUI busy and parents the popup under the popup root.
 * StartMonitoringInput unlocks the popup and watches for a single Escape press, which it passes to
 * OnEscPressed. Hide locks the popup, slides it off and destroys it, first opening the timed-gift
 * popup if the gift time has run out.
 */
using UnityEngine;
using System.Collections;

public class Jpopup : MonoBehaviour {
	public bool isBusy;

	protected User user;

	void Awake()
	{		
		JUI.instance.isBusy = true;
		isBusy = true;
		this.transform.parent = JUI.instance.root_forJPopups;
		this.transform.localScale = Vector3.one;
	}

	void Update()
	{
		// user is assigned only here, so it stays null until the first frame has run.
		user = GameObject.Find ("0_user").GetComponent<User> ();
		JUI.instance.isBusy = true;
	}

	public void StartMonitoringInput()
	{
		isBusy = false;
		JUI.instance.collider.enabled = true;
		StartCoroutine ("Monitor_escInput");
	}

	public virtual void OnEscPressed()
	{
	}
	
	private IEnumerator Monitor_escInput()
	{
		yield return new WaitForSeconds (0.1f);

		while (isBusy == false) 
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				OnEscPressed();
				break;
			}
			yield return null;
		}
	}

	public void Hide()
	{
		isBusy = true;
		StartCoroutine (HidePopup (this.gameObject));
	}
	
	private IEnumerator HidePopup(GameObject obj)
	{
		while (true) 
		{
			// Moves 2000 units per second along x, so from 0 the popup passes 500 in about a
			// quarter of a second.
			obj.transform.localPosition += new Vector3(1f, 0f, 0.5f) * Time.deltaTime * 2000;
			if (obj.transform.localPosition.x > 500f)
			{
				// 시간 선물받기 팝업
				if(user.leftTimeForGift <= 0)
				{
					JUI.instance.isBusy = false;
					JUI.instance.ShowAttendPopup(user.starsPerTimeGift);	
					yield return new WaitForSeconds (0.1f);
					Destroy (this.gameObject);
				}
				yield return new WaitForSeconds (0.1f);
				JUI.instance.EnableInput(true);
				Destroy (this.gameObject);
				break;
			}
			yield return null;
		}
	}
}
