/*
 * Sign-up form. OK starts IEnum_join, which hands the entered id, both passwords and the chosen
 * nation to the JJoin instance. It then waits while JJoin works behind a loading popup and maps
 * the resulting mode to a toast. On success the user is saved as logged in, the form hides, and a
 * JoinAndUpload reward of 5 stars is queued. Cancel can reopen the login popup.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 가입 입력팝업
/// </summary>
public class JpopupJoin : Jpopup {
	
	/// <summary>
	/// Set by the caller; when true, cancelling goes back to the login popup.
	/// </summary>
	private bool isLoginPopupAfter;
	public UIInput id;
	public UIInput pw1;
	public UIInput pw2;
	
	public UISprite sprite_flag;					// 취향 선택 버튼 -> 국기로 바뀜
	
	public JLangObj jlang_errorBlank;				// 회원정보 미입력 메시지
	public JLangObj jlang_not_select_nation;		// 국적 미선택
	public JLangObj jlang_id_char_no_error;			// 아이디는 6글자 이상이어야 합니다.
	public JLangObj jlang_pw_char_no_error;			// 비밀번호는 4글자 이상이어야 합니다.
	public JLangObj jlang_pw_different;				// 비밀번호가 서로 다릅니다.
	public JLangObj jlang_network_error;			// 네트워크 에러
	public JLangObj jlang_existID;					// 이미 사용중인 아이디 입니다.
	public JLangObj jlang_joinFail;					// 회원 가입 실패
	public JLangObj jlang_joinsuccess;				// 가입 성공
	
	private JNation selectedNation;

	/// <summary>
	/// Blocks reopening the nation picker for 5 seconds after it is opened.
	/// </summary>
	private bool canClick = true;


	#region public methods
	public void Show(bool isLoginPopupAfter)
	{
		this.isLoginPopupAfter = isLoginPopupAfter;

		JAni.instance.PopUI (this.gameObject, new Vector3 (0,0,-200));
		StartMonitoringInput ();
	}
	
	private void OnClick_Ok()
	{
		if (!isBusy) {
			StartCoroutine(IEnum_join());
		}
	}

	private void OnClick_Cancel()
	{
		if (!isBusy) {
			if(isLoginPopupAfter)
			{
				// Queued: the login popup waits until JUI's isBusy clears.
				JUI.instance.ShowLoginPopup(string.Empty, string.Empty);
			} else {
				// do nothing
			}
			Hide ();
			JUI.instance.isBusy = false;
		}
	}

	IEnumerator OnClick_nationChoice()
	{
		if (canClick) {
			canClick = false;
			// The picker reports back by calling the method named here on this object.
			JFlag.instance.selected_eventTarget = this.gameObject;
			JFlag.instance.selected_evenFunc = "On_Selected_flag";
			sprite_flag.alpha = 0f;
			JFlag.instance.Show ();
			yield return new WaitForSeconds(5f);
			canClick = true;
		}

		yield return null;
	}



	public override void OnEscPressed()
	{
		if (!isBusy) {
			Hide ();
		}
	}
	#endregion

	/// <summary>
	/// 국적 선택 후 반영
	/// </summary>
	private void On_Selected_flag()
	{
		User user = GameObject.Find ("0_user").GetComponent<User> ();
		this.selectedNation = user.jNation;
		sprite_flag.spriteName = user.jNation.name;
		sprite_flag.alpha = 1f;
	}
	
	private IEnumerator IEnum_join()
	{
		isBusy = true;
		// ShowLoadingPopup checks isBusy before its first yield, so clearing it here lets the
		// loading popup appear at once.
		JUI.instance.isBusy = false;
		JUI.instance.ShowLoadingPopup ();

		User user = GameObject.Find ("0_user").gameObject.GetComponent<User> ();

		JJoin.instance.id = id.text;
		JJoin.instance.pw1 = pw1.text;
		JJoin.instance.pw2 = pw2.text;
		JJoin.instance.jNation = selectedNation;

		JJoin.instance.Join ();
		// The outcome of Join is read only after is_busy drops.
		while (JJoin.instance.is_busy) {
			yield return null;
		}

		switch( JJoin.instance.mode )
		{
		case JJoin.MODE.Error_blank:
			JUI.instance.ShowToast(jlang_errorBlank.GetString(), 2);
			break;
		case JJoin.MODE.Error_noNation:
			JUI.instance.ShowToast(jlang_not_select_nation.GetString(), 2);
			break;
		case JJoin.MODE.Error_idNo:
			JUI.instance.ShowToast(jlang_id_char_no_error.GetString(), 2);
			break;
		case JJoin.MODE.Error_pwNo:
			JUI.instance.ShowToast(jlang_pw_char_no_error.GetString(), 2);
			break;
		case JJoin.MODE.Error_pw_different:
			JUI.instance.ShowToast(jlang_pw_different.GetString(), 2);
			break;
		case JJoin.MODE.Error_netwrok:
			JUI.instance.ShowToast(jlang_network_error.GetString(), 2);
			break;
		case JJoin.MODE.Exist_ID:
			JUI.instance.ShowToast(jlang_existID.GetString(), 2);
			break;
		case JJoin.MODE.JOIN_fail:
			JUI.instance.ShowToast(jlang_joinFail.GetString(), 2);
			break;
		case JJoin.MODE.JOIN_success:
			user.userId = id.text;
			user.isLogin = true;
			user.SaveUserInfo();
			JJoin.instance.Refresh();
			Hide();
			// Queued behind this popup; it opens once Hide has finished and input is back.
			JUI.instance.ShowGiveStarsPopup(JpopupGiveStar.Type.JoinAndUpload, 5);
			break;
		}
		
		JJoin.instance.Refresh ();
		JUI.instance.HideLoadingPopup ();
		// Every result other than success leaves the form open and usable for another try.
		isBusy = false;
	}
}
