/*
 * Central UI controller, kept in the static instance. isBusy gates everything: Escape in Update
 * and the Show methods do nothing while it is set. Popups are made from prefabs, usually after
 * input is turned off. The IEnum_ variants wait frame by frame until isBusy clears, so those
 * requests queue behind an open popup instead of being dropped. Escape is routed by the loaded
 * scene's name either to that scene's manager or back to the user's previousScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JUI : MonoBehaviour {
	public Transform root_forJPopups;
	public GameObject prefab_alert_jpopup;
	public GameObject prefab_dialog_jpopup;
	public GameObject prefab_giveStar_jpopup;
	public GameObject prefab_takeStar_jpopup;
	public GameObject prefab_loading_jpopup;
	public GameObject prefab_login_jpopup;
	public GameObject prefab_join_jpopup;
	public GameObject prefab_JToast;

	public JLangObj jlang_quit;									// 앱 종료
	public JLangObj jlang_question_quit;						// 정말 종료 하시겠습니까?
	public JLangObj jlang_star_insufficienty;					// 별이 부족합니다.
	public JLangObj jlang_star_insufficient_msg;				// 별이 부족합니다. 스토어로 이동하시겠습니까?

	/// <summary>
	/// Set while a popup owns input. Popups set it on creation and again every frame;
	/// EnableInput(true) clears it.
	/// </summary>
	public bool isBusy;

	private User user;
	private GameObject loadingPopup;
	/// <summary>
	/// Cleared by HideLoadingPopup, so that a show still waiting on isBusy is dropped.
	/// </summary>
	private bool isLoadingWanted;

	public GameObject exist_Toast;

	public static JUI instance;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		user = GameObject.Find("0_user").GetComponent<User>();
	}

	void Update()
	{
		if (!isBusy && Input.GetKeyDown(KeyCode.Escape))
		{
			ActionOnEscPressed();
		}
	}

	#region input
	public void EnableInput(bool enable)
	{
		isBusy = !enable;
		// The collider is switched opposite to input: it is on while input is off, and off while
		// input is on.
		this.collider.enabled = !enable;
	}

	#region ESC
	public void ActionOnEscPressed()
	{
		if(!isBusy)
		{
			switch(Application.loadedLevelName)
			{
			case "1_Title":
				print ("in Title");
				// The no action is empty, so declining just closes the dialog.
				ShowDialog (jlang_quit.GetString(), jlang_question_quit.GetString(), () =>Application.Quit(),() => {return;});
				break;
			case "2_Pic":
				SceneManager_mainJ manager1 = GameObject.Find ("0_manager").GetComponent<SceneManager_mainJ> ();
				// With no current mirror the scene is simply left. With one, nothing happens while
				// the mirror is Busy.
				if(manager1.currentMirror != null)
				{
					if(manager1.currentMirror.currentState != Mirror.State.Busy)
					{
						switch (manager1.currentState) 
						{
						case SceneManager_mainJ.State.ListView:
							Application.LoadLevelAsync (this.user.previousScene);
							break;
						case SceneManager_mainJ.State.BeforeTakePic:
							manager1.ChangeToListView ();
							break;
						case SceneManager_mainJ.State.AfterTakePic:
							this.collider.enabled = false;
							manager1.OnClick_ReturnToTakePhoto ();
							break;
						}
					}
				} 
				else 
				{
					Application.LoadLevelAsync (this.user.previousScene);
				}
				break;
			case "3_Gallery":
				SceneManager_gallery manager2 = GameObject.Find ("0_manager").GetComponent<SceneManager_gallery> ();
				switch (manager2.currentState) {
				case SceneManager_gallery.State.ListView:
					Application.LoadLevelAsync ("2_Pic");
					break;
				case SceneManager_gallery.State.CloseUpView:
					StartCoroutine (manager2.IEnum_ChangeToListView ());
					break;
				}
				break;
			case "4_Rank":
				SceneManager_Ranking manager3 = GameObject.Find ("1_SceneManager_Ranking").GetComponent<SceneManager_Ranking> ();

				switch (manager3.state) {
				case SceneManager_Ranking.STATE.List_mode:
					// Going back from the ranking list when the previous scene is the ranking
					// itself would reload it, so 2_Pic is loaded instead.
					if(this.user.previousScene == "4_Rank")
						Application.LoadLevelAsync ("2_Pic");
					else
						Application.LoadLevelAsync (this.user.previousScene);
					break;
				case SceneManager_Ranking.STATE.Face_mode:
					manager3.Change_to_Listview ();
					break;
				}
				break;
			// Any other scene goes back to the stored previous scene.
			default:
				if (!isBusy) {
					Application.LoadLevelAsync (this.user.previousScene);
				}
				break;
			}
		}
	}
	#endregion
	#endregion

	#region public methods
	public void ShowAlert(string title, string message, System.Action action_ok = null)
	{
		// Requests made while busy are dropped without notice, unlike the IEnum_ variants, which
		// wait.
		if (!isBusy) {
			EnableInput (false);

			GameObject obj = Instantiate (prefab_alert_jpopup) as GameObject;
			obj.GetComponent<JpopupAlert> ().Show (title, message, action_ok);

		}
	}

	public void ShowDialog(string title, string message, System.Action action_yes = null, System.Action action_no = null)
	{
		if (!isBusy) {
			EnableInput (false);
			GameObject obj = Instantiate (prefab_dialog_jpopup) as GameObject;
			obj.GetComponent<JpopupDialog> ().Show (title, message, action_yes, action_no);
		}
	}

	public void ShowToast(string message,float duration)
	{
		// Only one toast exists at a time: the old one is told to hide and finish before the new
		// one is made. Toasts ignore isBusy and do not change input.
		if(exist_Toast != null)
		{
			exist_Toast.GetComponent<JToast> ().Destroy_Me ();
		}
		exist_Toast = Instantiate(prefab_JToast) as GameObject;
		exist_Toast.GetComponent<JToast> ().Show (message, duration);
	}

	public void ShowAttendPopup(int starCount)
	{
		if (!isBusy) {
			EnableInput (false);
			GameObject obj = Instantiate (prefab_giveStar_jpopup) as GameObject;
			obj.GetComponent<JpopupGiveStar> ().Show (JpopupGiveStar.Type.TimeGift, starCount);
		} 
		else 
		{
			print ("JUI is busy. Gift popup suspended.");
		}
	}

	public void ShowGiveStarsPopup(JpopupGiveStar.Type type, int starCount)
	{
		StartCoroutine (IEnum_showGiveStarsPopup (type, starCount));
	}

	public IEnumerator IEnum_showGiveStarsPopup(JpopupGiveStar.Type type, int starCount)
	{
		// Polls once per frame; the request waits for as long as it takes isBusy to clear.
		while(isBusy)
		{
			yield return null;
		}
		if (!isBusy) {
			EnableInput (false);
			GameObject obj = Instantiate (prefab_giveStar_jpopup) as GameObject;
			obj.GetComponent<JpopupGiveStar> ().Show (type, starCount);
		} 
	}

	public void ShowLoadingPopup()
	{
		// Set before the coroutine starts, so it is already true when the coroutine checks it.
		isLoadingWanted = true;
		StartCoroutine (IEnum_ShowLoadingPopup ());
  	}

	public IEnumerator  IEnum_ShowLoadingPopup()
	{
		while(isBusy)
		{
			yield return null;
		}
		// A hide asked for while this waited cancels the show.
		if (!isBusy && isLoadingWanted) {
			EnableInput (false);
			loadingPopup = Instantiate (prefab_loading_jpopup) as GameObject;
			loadingPopup.GetComponent<JpopupLoading> ().Show ();
		}
	}

	public void HideLoadingPopup()
	{
		isLoadingWanted = false;
		if (loadingPopup != null) {
			// Only a popup that is already shown is hidden here; a request still waiting is
			// cancelled through isLoadingWanted.
			loadingPopup.GetComponent<JpopupLoading> ().Hide ();
		}
	}

	public void ShowTakeStarPopup(int starCount, GameObject targetObj, string targetMethod)
	{
		if (!isBusy) {

			// Equal counts pass: needing 3 stars with 3 owned shows the popup, while needing 4
			// opens the store offer.
			if (starCount <= user.stars) 
			{
				EnableInput (false);
				GameObject obj = Instantiate (prefab_takeStar_jpopup) as GameObject;
				obj.GetComponent<JpopupTakeStar> ().Show (starCount, targetObj, targetMethod);
			} else {
				ShowDialog (jlang_star_insufficienty.GetString(),
				            jlang_star_insufficient_msg.GetString(),
							() => {
					// Remembers this scene in previousScene before the store loads.
					user.previousScene = Application.loadedLevelName;
					Application.LoadLevelAsync("5_Store");
				},
							() => {return;});
			}
		}
	}

	public void ShowLoginPopup(string id = "", string pw = "")
	{
		StartCoroutine (IEnum_ShowLoginPopup (id, pw));
	}

	public IEnumerator IEnum_ShowLoginPopup(string id, string pw)
	{
		while(isBusy)
		{
			yield return null;
		}
		if (!isBusy) {
			EnableInput (false);
			GameObject obj = Instantiate (prefab_login_jpopup) as GameObject;
			obj.GetComponent<JpopupLogin> ().Show (id, pw);
		}
	}

	public void ShowJoinPopup(bool isAfterLoginPopup)
	{
		StartCoroutine (IEnum_ShowJoinPopup (isAfterLoginPopup));
	}

	public IEnumerator IEnum_ShowJoinPopup(bool isAfterLoginPopup)
	{
		while(isBusy)
		{
			yield return null;
		}
		if (!isBusy) {
			// Unlike the other popups, input is not disabled here; the popup's own Awake marks JUI
			// busy.
			GameObject obj = Instantiate (prefab_join_jpopup) as GameObject;
			obj.GetComponent<JpopupJoin> ().Show (isAfterLoginPopup);
		}
	}
	#endregion
}
