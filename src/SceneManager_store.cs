/*
 * Controls the store scene. Start shows or hides every object tagged "inApp_List" according to the
 * user's isHide_inApp flag. The share and upload handlers show a localized alert whose callback
 * loads the gallery scene asynchronously. The purchase handler adds the clicked ShopItem's stars
 * to the user, shows a thank-you alert, and saves the user info.
 */
using UnityEngine;

public class SceneManager_store : MonoBehaviour {
	
	public	JLangObj 	jlang_hello;
	public	JLangObj 	jlang_instruction_share;
	public	JLangObj 	jling_instructionUpload;
	public	JLangObj 	jlang_thank;
	public	JLangObj 	jlang_msg_thankForPurchase;
	
	private	User 		user;
	
	// Use this for initialization
	void Start () {
		user = GameObject.Find ("0_user").GetComponent<User>();
		if (user.isHide_inApp)
			Turn_inappList(false);
		else
			Turn_inappList(true);
	}
	
	
	void OnClick_sendPhotos () {
		JUI.instance.ShowAlert(
			jlang_hello.GetString(),
			jlang_instruction_share.GetString(),
			delegate() {
			Application.LoadLevelAsync("3_Gallery");
		});
	}
	
	void OnClick_uploadRanking() {
		JUI.instance.ShowAlert(
			jlang_hello.GetString(),
			jling_instructionUpload.GetString(),
			delegate() {
			Application.LoadLevelAsync("3_Gallery");
		});
	}
	
	void OnClick_purchase (GameObject obj){ // 구매 코드
		int			buy_starNum	= obj.GetComponent<ShopItem>().stars;
		
		// Stars are added from the ShopItem's stars field; GetStars(0) and SaveUserInfo then run
		// in that order.
		user.stars += buy_starNum;
		
		JUI.instance.ShowAlert(
			jlang_thank.GetString(),
			jlang_msg_thankForPurchase.GetString(),
			delegate() {
		});
		
		user.GetStars(0);
		user.SaveUserInfo();
	}
	
	void Turn_inappList(bool is_turnOn){
		GameObject	[] objs;
		// FindGameObjectsWithTag returns only active objects, so a list hidden here is not found
		// by a later call to this method.
		objs = GameObject.FindGameObjectsWithTag("inApp_List");
		
		for (int i = 0; i < objs.Length; i++){
			print(objs[i]);
			objs[i].SetActiveRecursively(is_turnOn);
		}
	}
}
