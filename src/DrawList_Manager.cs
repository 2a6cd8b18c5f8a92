/*
 * Builds the ranking rows from parallel arrays and lays them out in a grid. It then starts one
 * image downloader per row to fill that row's thumbnail. Before the downloads start, the local
 * cache is emptied if it holds more than 1000 files. One frame later, the scroll bar is reset to
 * the top.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DrawList_Manager : MonoBehaviour {
	public GameObject 	DownImg_obj;
	public GameObject 	items_parent;
	public GameObject 	item_scroll_panel;
	public GameObject 	item_list;
	
	private GameObject[]		lists ;
	private FileManager fm = new FileManager();
	
	/// <summary>
	/// Every array must be at least as long as ids, since all are indexed by the same i.
	/// </summary>
	public IEnumerator DrawLists( string[] ids, string[] img_ids , string[] nations,  int[] votes  ){
		
		lists  = new GameObject[ ids.Length ];
		for(int i = 0 ; i < ids.Length ; i ++){
			string name = i.ToString();
			
			// Indexes below 10 get a leading zero, so row 3 is named with "_03" and row 12 with
			// "_12".
			if( name.Length == 1 ){ name = "0" + name; }
			
			lists[i] = Instantiate( item_list ) as GameObject;
			lists[i].name = lists[i].name + "_" + name ;
			lists[i].GetComponent< Item_rank_manager >().label_nickName.text = ids[i];
			lists[i].GetComponent< Item_rank_manager >().label_voteNum.text = votes[i].ToString();
			lists[i].GetComponent< Item_rank_manager >().id = ids[i];
			lists[i].GetComponent< Item_rank_manager >().img_id = img_ids[i];
			
			lists[i].transform.parent =  items_parent.transform ;
			lists[i].transform.localPosition = new Vector3(   0f, 0f , 0.6347f);
			lists[i].transform.localScale = new Vector3( 1f, 1f , 1f);
		}
		
		// Reposition runs after every row is parented, so the grid lays out the full list at once.
		items_parent.GetComponent<UIGrid>().Reposition();
		
		// The cache is purged before any downloader checks it for existing files.
		Check_storage();
		for(int i = 0 ; i < ids.Length ; i ++){
			GameObject temps =  Instantiate( DownImg_obj ) as GameObject;
			// Downloader i writes into lists[i], so each thumbnail lands in its own row.
			temps.GetComponent<DownImg_Manager>().Download_thumb(  ids[i], img_ids[i],true, lists[i]) ;
		}
	
		yield return null;
		refresh_scrollBar();
	}
	
	private void Check_storage(){
		GameObject sm = GameObject.Find("1_SceneManager_Rank");
		string upper_folder = sm.GetComponent<SceneManager_Rank>().upper_folder;
		print("Check storage");
		// The count and purge run only when make_new_folder returns true. Past 1000 files, the
		// whole folder is emptied rather than trimmed.
		if( fm.make_new_folder(upper_folder  + "/MonsterMirror", "cache" ) ){
			string cache_folder = upper_folder + "/MonsterMirror/cache";
			int num =  fm.get_file_num( cache_folder );
			print(num);
			if( num > 1000 ){
				fm.Delete_all_files( cache_folder );
			}
		}
	}
	
	private void refresh_scrollBar(){
		print("refresh scrollbar");
		GameObject scrollbar =  GameObject.Find("Scroll Bar");
		scrollbar.GetComponent<UIScrollBar>().scrollValue = 0f;
		scrollbar.GetComponent<UIScrollBar>().barSize = 1f;
	}

}
