/*
 * Runs the title scene: makes sure a user object named 0_user exists, slides the bottom buttons
 * into place, and loads the picture, rank or gallery scene from its button handlers, first
 * recording the title scene as previousScene.
 */
using UnityEngine;

public class SceneManager_Title : MonoBehaviour {
	
	public GameObject user_prefab;
	
	User user;
	
	public GameObject bottom_btns;
	
	public JLangObj text3d_notice;
	public JLangObj text3d_testMessage;
	
	void Awake () 
	{
		// The user is created only when no object named 0_user is found, so an existing one is
		// reused; Start looks it up again by that name.
		if (GameObject.Find("0_user") == null)
			LoadUser();
		else
			user = GameObject.Find("0_user").GetComponent<User>();

	}
	
	void Start () 
	{
		LeanTweenJ.Move_local_y(bottom_btns, -280, 1);
		
		user = GameObject.Find("0_user").GetComponent<User>();
		JDebug.Log(this, "업로드 가능횟수 : " + user.count_forEnableRankingUpload);
		JDebug.Log(this, "유저 고유아이디 : " + user.gameObject.GetInstanceID());
	}
	
	void LoadUser()
	{
		GameObject obj = Instantiate(user_prefab) as GameObject;
		obj.name = "0_user";
		
		user = obj.GetComponent<User>();
	}
	
	
	void onclick_to_pic()
	{
		user.previousScene = Application.loadedLevelName;
		
		Application.LoadLevelAsync("2_Pic");
	}
	
	void onclick_to_rank()
	{
		user.previousScene = Application.loadedLevelName;
		
        Application.LoadLevelAsync("4_Rank");
	}
	
	void onclick_to_gallery()
	{
		user.previousScene = Application.loadedLevelName;
		
        Application.LoadLevelAsync("3_Gallery");
	}
}
