/*
 * Drives the rank scene. It loads page 1 at start, switches between the list and an enlarged face
 * view, posts votes, and moves to other scenes. Enlarging shows the row's current thumbnail at
 * once, then tells every running downloader not to apply full images. After that it starts a fresh
 * downloader for the full image. Other components find this object by name to read upper_folder.
 */
using UnityEngine;
using System.Collections;

public class SceneManager_Rank : MonoBehaviour {
	/// <summary>
	/// Root under which the MonsterMirror cache folder lives. Downloaders and the list builder read
	/// it.
	/// </summary>
	public string upper_folder;
	public GameObject 	DownImg_obj;
	public GameObject 	UI_face;
	public GameObject 	UI_rank;
	public GameObject 	UI_page;
	public GameObject 	tex_face;
	public GameObject progress_Ani;
	public GameObject btns_move;
	public GameObject UI_ranking_list;
	
	/// <summary>
	/// The last row enlarged. onclick_vote reads it, so a vote requires an earlier enlarge.
	/// </summary>
	private GameObject 	target_rank_item;
	// Use this for initialization
	void Start () {
		download_rank(1);
	}

	public void download_rank( int now_page ){
		
		GameObject DownLoad_Manager = GameObject.Find("2_DownLoad_Manager" );
		
		StartCoroutine(DownLoad_Manager.GetComponent< DownLoad_Manager>().Download_rank( global_db.rows_per_page_InRank, now_page ) );
	}
	
	private void onClick_enlarge(GameObject obj){
		show_btns_move(false);
		// The click comes from a child of the row, so the parent holds Item_rank_manager.
		obj = obj.transform.parent.gameObject;
		target_rank_item = obj;
		UI_rank.SetActiveRecursively(false);
		UI_page.SetActiveRecursively(false);
		UI_face.SetActiveRecursively(true);
		play_progressAni();
		Resources.UnloadUnusedAssets();
		// The thumbnail's material is shown until the full image replaces it.
		tex_face.GetComponent<UITexture>().material =  obj.GetComponent< Item_rank_manager >().tex_face.material;
		UI_ranking_list.SetActiveRecursively(false);
		string ids = obj.GetComponent< Item_rank_manager >().id;
		string img_ids = obj.GetComponent< Item_rank_manager >().img_id;

		// Older downloaders are marked before the new one exists, so only the new downloader's
		// full image reaches the face texture.
		GameObject[] downloaders = GameObject.FindGameObjectsWithTag("downloader");
		for( int i = 0 ; i < downloaders.Length ; i ++ ){
			string file_name = downloaders[i].GetComponent< DownImg_Manager>().accessing_file ;
			downloaders[i].GetComponent< DownImg_Manager>().Dont_Show();
		}
		
		GameObject temps =  Instantiate( DownImg_obj ) as GameObject;
		temps.GetComponent<DownImg_Manager>().Download_Img(  ids, img_ids,false, tex_face );
	}
	
	private void onClick_To_UIRank(){
		show_btns_move(true);
		UI_ranking_list.SetActiveRecursively(true);
		UI_rank.SetActiveRecursively(true);
		UI_face.SetActiveRecursively(false);
		UI_page.SetActiveRecursively(true);
		GameObject Paging_Manager = GameObject.Find("3_Paging_Manager");
	}
	
	private void onclick_vote(){
		UILabel vote_lb = target_rank_item.GetComponent<Item_rank_manager>().label_voteNum;
		string ID = target_rank_item.GetComponent<Item_rank_manager>().id;
		StartCoroutine( Vote( ID, vote_lb ) );
	}
	
	private void onClick_To_monpic(){
		goto_scene("2_Pic");
	}
	private void onClick_to_gallery(){
		goto_scene ("3_Gallery");
	}
	private void onClick_to_menu(){
		goto_scene ("1_Title");
	}
	
	private void play_progressAni(){
		progress_Ani.GetComponent< progressAni_Manager >().playAni();
	}
	
	/// <summary>
	/// Votes only when "logined" is "true" and the key myID_target is not yet set. For example, ids
	/// "a1" and "b2" give the key "a1_b2". On success the key is set to "true" and the label goes
	/// up by one, so this device cannot vote for that target again.
	/// </summary>
	public IEnumerator Vote(string target_id, UILabel text_vote ){
		string myID = PlayerPrefs.GetString("id");
		
		if( PlayerPrefs.GetString("logined","false") == "true" ){
			if( PlayerPrefs.GetString( myID + "_" + target_id , "false" ) == "false" ){
				 WWWForm form = new WWWForm(); 
				form.AddField( "user_id", target_id );
				 WWW www = new WWW(global_db.vote_php, form); 	
					yield return www;
					print( www.text );
					if( www.error == null ){
						PlayerPrefs.SetString( myID + "_" + target_id, "true"); // 이미투표된 녀석들을 모아놓음
						string vote_num_str = text_vote.text;
						int vote_num = System.Convert.ToInt32( vote_num_str );
						vote_num ++;
						text_vote.text =  vote_num.ToString();
					}
					www.Dispose();
			}
			
		}
		
		yield return null;
	}
	
	private void show_btns_move( bool val){
		if( val ){
			// Showing slides the buttons to y 0 in 0.5 seconds. Hiding moves them to y 120 in 1
			// second.
			LeanTweenJ.Move_local_y( btns_move,0, 0.5f, LeanTweenType.linear);
		}else{
			LeanTweenJ.Move_local_y( btns_move,120, 1f, LeanTweenType.linear);
		}
	}
	
	private void goto_scene( string scene_name ){
		Resources.UnloadUnusedAssets();
		// The current scene name is stored under "before" before the new scene loads.
		PlayerPrefs.SetString("before", Application.loadedLevelName );
		Application.LoadLevel ( scene_name );
	}
}
