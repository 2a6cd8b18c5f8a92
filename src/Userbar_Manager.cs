/*
 * Keeps the user bar's star count and gift countdown current: the star label is set on Start and
 * on each User.onUserInfoChanged event, and a coroutine rewrites the countdown every second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Userbar_Manager : MonoBehaviour {
	
	public UILabel lb_TimeRemain;
	
	public UILabel lb_mystar;
	
	User user;
	
	void OnEnable()
	{
		User.onUserInfoChanged += OnUserInfoChanged;
	}
	
	void OnDisable()
	{
		User.onUserInfoChanged -= OnUserInfoChanged;
	}
	
	void Awake () 
	{
		
	}
	
	void Start()
	{
		user = GameObject.Find("0_user").GetComponent<User>();
		
		lb_mystar.text = user.stars.ToString();
		
		StartCoroutine("IEnum_updateLeftTimeForGift");
	}
	
	/// <summary>
	/// 조공_Coroutine: 다음 조공 시간 업데이트.
	/// </summary>
	/// <returns></returns>
	IEnumerator IEnum_updateLeftTimeForGift()
	{
		while (true)
		{
			// leftTimeForGift is split into hours, minutes and seconds without zero padding; 3725
			// seconds shows as "1 : 2 : 5".
			string hour = ((int)(user.leftTimeForGift / 3600)).ToString();
			string minute = ((int)(user.leftTimeForGift % 3600 / 60)).ToString();
			string second = ((int)(user.leftTimeForGift % 3600 % 60)).ToString();
			
			lb_TimeRemain.text = hour + " : " + minute + " : " + second;
			
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	void OnUserInfoChanged(int gift_stars)
	{
		lb_mystar.text = user.stars.ToString();
	}
	
	/// <summary>
	/// 상점버튼을 클릭시에 상점으로 이동
	/// </summary>
	void Onclick_to_Shop()
	{
		// The shop button does nothing inside the store, so previousScene never becomes the store
		// itself and back navigation still returns to the earlier scene.
		if (Application.loadedLevelName == "5_Store")
			return;
		
		/// 현재씬의 이름을 저장해둔다, 상점에 들어갔다가, 뒤로가기할때 현재위치로 돌아오기 위함.
		user.previousScene = Application.loadedLevelName;
		
		Application.LoadLevel("5_Store");

	}

	void OnClick_back()
	{
		JUI.instance.ActionOnEscPressed();
	}
}
