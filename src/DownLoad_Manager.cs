/*
 * Fetches one page of the ranking from the web server and parses the JSON reply into parallel
 * arrays. It then hands the arrays to DrawList_Manager to build the visible list. Old rows tagged
 * "item_rank" are destroyed before the request is sent. The progress animation is stopped both on
 * the failure exit and after drawing starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DownLoad_Manager : MonoBehaviour {
	[HideInInspector]
	public string[] ids ;
	[HideInInspector]
	public string[] img_ids ;
	[HideInInspector]
	public string[] nations ;
	[HideInInspector]
	public string[] votes_str;
	[HideInInspector]
	public int[] votes;
	public GameObject progress_Ani;
	
	public IEnumerator Download_rank( int rows_per_page, int now_page )
	{
		// 일단 애니를 최대한 빨리 튼다. 어차피 낮은 우선순위에서 실행되는 친구이므로
		progress_Ani.GetComponent< progressAni_Manager >().playAni();
		
		// 먼저 리스트를 전부 제거해버린다.(child를 전부 destroy)
		GameObject[] item_ranks = GameObject.FindGameObjectsWithTag("item_rank");
		for(  int i = 0 ; i < item_ranks.Length ; i ++ ){
			Destroy(  item_ranks[i] );
		}
		
		// 그리고 웹서버에 요청을 한다.
        WWWForm form = new WWWForm(); 
		form.AddField( "nation", "KR");
		form.AddField( "order", "vote" );
		form.AddField( "rows_per_page", rows_per_page );
		form.AddField( "page", now_page );
        // The form asks for the KR nation, ordered by vote, for the requested page size and page
        // number.
        WWW www = new WWW(global_db.get_ranks_php, form); 
		yield return www;
		
		print( www.text);
		Hashtable table = ( Hashtable )NGUIJson.jsonDecode(www.text);
		// On a transport error or a null decode, the coroutine ends with the arrays unchanged, but
		// the old rows are already gone.
		if( www.error != null || table == null ){
			www.Dispose();
			progress_Ani.GetComponent< progressAni_Manager >().stopAni();
			yield break;
		}
		print( table["result"] );
		
		ArrayList list = (  ArrayList )table["data"];
		ids = new  string[ list.Count ];
		img_ids = new  string[ list.Count ];
		nations = new  string[ list.Count ];
		votes_str= new  string[ list.Count ];
		votes = new  int[ list.Count ];
		
		// JSON numbers decode as double, so data_count is unboxed as double before the int
		// conversion.
		int datacount = (int)( double )table["data_count"];
		set_page( now_page, rows_per_page, datacount );
		
		
		for( int i = 0 ; i < list.Count ; i ++){
			Hashtable tableData = ( Hashtable ) list[i];
			ids[i] = ( string ) tableData["nick"] ;
			img_ids[i] = ( string ) tableData["image_id"] ;
			nations[i] = ( string ) tableData["nation"] ;
			votes_str[i] =  ( string ) tableData["vote"] ;
			// The vote arrives as text and is trimmed first. For example, " 42" becomes 42.
			votes[i] = System.Convert.ToInt32( votes_str[i].Trim() );
		}
		
		print( www.text);		
		www.Dispose();
	
		// 이제 다 준비 되었으면 이미지를 그린다.
		GameObject DrawList_Manager = GameObject.Find("DrawList_Manager");
		// Drawing runs as its own coroutine, so the animation stops without waiting for the
		// thumbnails.
		StartCoroutine(DrawList_Manager.GetComponent< DrawList_Manager>().DrawLists( ids , img_ids,nations, votes ));
		
		progress_Ani.GetComponent< progressAni_Manager >().stopAni();
		
	}
	
	/// <summary>
	/// Computes the page count by ceiling division: 25 rows at 10 per page gives 2, plus 1 for the
	/// remainder of 5, so 3. The count is only printed. rows_per_page must not be zero.
	/// </summary>
	private void set_page( int now_page, int rows_per_page, int all_num ){
		int all_page = all_num / rows_per_page ;
		if( all_num % rows_per_page > 0 ){
			all_page ++;
		}

        print(all_page + "  " + now_page);
	}
}
