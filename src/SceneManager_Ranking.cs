/*
 * Drives the ranking scene between a list view and a single enlarged face view. Start finds the
 * user object, hides the vote button, waits one frame, has JCache check storage, and then opens a
 * ranking. Set_Enlarge_Mode and Change_to_Listview swap which buttons are visible, show or hide
 * the face texture, and shrink or restore the object tagged "JList2D"; state records the active
 * view. The vote handler acts on the item stored by Set_Enlarge_Mode, so it must run after that
 * method.
 */
using UnityEngine;
using System.Collections;

public class SceneManager_Ranking : MonoBehaviour {
	
	public enum STATE
	{
		List_mode,
		Face_mode
	};

	public STATE state;
	
	public	GameObject 		btn_camera;
	public	GameObject 		btn_gallery;
	public	GameObject 		btn_vote;
	public	GameObject 			panel_texture_face;
	public	GameObject 		panel_btns;
	public	UITexture		textureFace;
	
	private GameObject	now_ItemObj;
	private User 		user;
	public bool is_testMode = false;

	// Use this for initialization
	IEnumerator Start () {
		user = GameObject.Find("0_user").GetComponent<User>();
		btn_vote.SetActiveRecursively(false);

		state = STATE.List_mode;
		
		yield return null;
		
		// After the storage check, the jNation preference picks the ranking: the value "0_Null"
		// opens the all-vote ranking and any other value opens the all-date ranking.
		JCache.instance.Check_storage(30);

		// button event
		if (PlayerPrefs.GetString("jNation") == "0_Null")
			OnClick_to_worldMonsters();
		else
			Onclick_to_lastesMonsters();
	}
	
	public void Set_Enlarge_Mode(GameObject Item_obj, string target_id, string img_id) {
		state = STATE.Face_mode;
		
		panel_btns.SetActiveRecursively(false);
		btn_vote.SetActiveRecursively(true);
		btn_gallery.SetActiveRecursively(false);
		btn_camera.SetActiveRecursively(false);
		
		now_ItemObj = Item_obj;
		
		// The item's already loaded face texture is copied first. LoadSave_Img is then asked to
		// load the image for target_id and img_id into textureFace.
		textureFace.mainTexture = Item_obj.GetComponent<Item_rank_manager>().tex_face.mainTexture;
		
		// The panel is turned off and then on again. This toggle is repeated after the load call
		// below and again in Change_to_Listview.
		panel_texture_face.SetActiveRecursively(false);
		panel_texture_face.SetActiveRecursively(true);
				
		GameObject jList = GameObject.FindGameObjectWithTag("JList2D");
		
		// A zero scale hides the list while leaving it active; Change_to_Listview restores scale
		// 1. If no object has the tag, jList is null and this line throws.
		jList.transform.localScale = new Vector3(0,0,0);
		
		textureFace.gameObject.SetActiveRecursively(true);

		JCache.instance.LoadSave_Img(textureFace, target_id, img_id, false);
		
		if (state == STATE.Face_mode)
		{
			panel_texture_face.SetActiveRecursively(false);
			panel_texture_face.SetActiveRecursively(true);
		}
		
	}
	public	void Change_to_Listview() {
		
		state = STATE.List_mode;
		
		// change button btns
		
		panel_btns.SetActiveRecursively(true);
		btn_vote.SetActiveRecursively(false);
		btn_gallery.SetActiveRecursively(true);
		btn_camera.SetActiveRecursively(true);

        // hide upper
		textureFace.material = null; // UITexture 는 background에 참조 하고 있음. 그리고 메테리얼을 바꿔줌 재대로 업데이트 해라.therfore, 2콜
		
		panel_texture_face.SetActiveRecursively(false);
		panel_texture_face.SetActiveRecursively(true);
		textureFace.gameObject.SetActiveRecursively(false);
		
		GameObject jList = GameObject.FindGameObjectWithTag("JList2D");
		
		// Restores the list's full size after Set_Enlarge_Mode shrank it to zero.
		jList.transform.localScale = new Vector3(1,1,1);
	}

	// button event
	private	void OnClick_to_worldMonsters() {
		// Each ranking handler sets JRanking's mode and then asks it to show the ranking.
		JRanking.instance.mode = JRanking.Mode.All_vote;
		JRanking.instance.Show_ranking();
	}
	private	void Onclick_to_DomesticMonsters() {
		User user = GameObject.Find("0_user").GetComponent<User>();
		
		JRanking.instance.mode = JRanking.Mode.Nation_vote;
		JRanking.instance.Show_ranking();
	}
	private	void Onclick_to_lastesMonsters() {
		JRanking.instance.mode = JRanking.Mode.All_date;
		JRanking.instance.Show_ranking();
	}
	private	void OnClick_voting() {
		// now_ItemObj is null until Set_Enlarge_Mode has run, so calling this earlier throws.
		StartCoroutine(now_ItemObj.GetComponent<Item_rank_manager>().Onclick_vote());
	}
	
	private	void OnClick_to_camera() {
		Application.LoadLevel("2_Pic");
	}

	private	void OnClick_to_gallery() {
		Application.LoadLevel("3_Gallery");
	}
} // class
