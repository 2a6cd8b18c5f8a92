/*
 * Loads a paged ranking from ranking_url, builds list item objects for a JList2D, and posts votes
 * to voting_url. Show_ranking creates a fresh JList2D under target_Anchor, destroying any earlier
 * one. It wires the list's JList2D_Communicate to call IEnum_getItems_Num and IEnum_Make_Lists on
 * this object by name. The first coroutine stores the page's rows in arrayList, and the second
 * builds items from those stored rows, so the count request has to finish first. Both report back
 * through MessageArgs flags. is_busy keeps Voting from starting while another request is running.
 * Test mode replaces the network with fixed sample data.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;

public class JRanking : MonoBehaviour 
{
	/// <summary>
	/// Chooses the nation filter, ALL or the user's nation code, and the sort order, vote or date,
	/// that are sent with each page request.
	/// </summary>
	public enum Mode
	{
		All_vote,
		All_date,
		Nation_vote,
		Nation_date
	}	
	
	
	public static JRanking instance;
	
	public string ranking_url;
	public string voting_url;
	public bool is_scrollBar;
	public bool is_paging;
	/// <summary>
	/// Sent to the server as rows_per_page and handed back to the list as its page size.
	/// </summary>
	public int listNo_perPage;
	
	public Mode mode;
	
	public GameObject prefab_JList2D;
	public GameObject target_Anchor;
	public Vector3 LocalPosition_JList2D;
	public GameObject prefab_ListItem;
	public JNationALL jNationAll;

	public JLangObj jlang_already_voted;
	public JLangObj jlang_thank_vote;

	
	// batton background color
	public Color32[] list_colors;
	
	/// <summary>
	/// The list currently shown; Show_ranking replaces and destroys it.
	/// </summary>
	JList2D JList2d;
	bool is_busy = false;
	
	public bool is_testMode;
	/// <summary>
	/// Rows of the last successfully loaded page, which IEnum_Make_Lists reads.
	/// </summary>
	ArrayList arrayList;
	
	User user;
	
	// output
	[HideInInspector]
	public bool has_vote_success;
	


	void Awake()
	{
		instance = this;
	}
	//-----------------------
	
	public void Show_ranking()
	{
		// Setting parent keeps the world transform, so local position and scale are assigned
		// afterwards to place the list relative to the anchor.
		GameObject go = Instantiate(prefab_JList2D) as GameObject;
		go.transform.parent = target_Anchor.transform;
		go.transform.localPosition = LocalPosition_JList2D;
		go.transform.localScale = new Vector3(1f,1f,1f);
		
		if(JList2d!=null)
		{
			Destroy(JList2d.gameObject);
		}
		
		JList2d = go.GetComponent<JList2D>();
		JList2d.is_paging = is_paging;
		JList2d.is_Using_scrollbar = is_scrollBar;
		
		JList2d.gameObject.GetComponent<JList2D_Communicate>().target_GameObj = gameObject;
		// These links are method names given as strings, so renaming either coroutine silently
		// breaks the list.
		JList2d.gameObject.GetComponent<JList2D_Communicate>().funcName_getTotal_itemNum = "IEnum_getItems_Num";
		JList2d.gameObject.GetComponent<JList2D_Communicate>().funcName_makeItems = "IEnum_Make_Lists";
		
		StartCoroutine( JList2d.IEnum_Show_List() );
	}
	
	
	//=======================================
	
	IEnumerator IEnum_getItems_Num( MessageArgs args )
	{
 		is_busy = true;
		
		//=======================
		//
		//	test
		//
		//=======================
		if(is_testMode)
		{
			// The fake totals describe 100 items at 10 per page, which is ten pages, and they
			// finish after one frame.
			args.Items_totalNum = 100;
			args.listNo_perPage = 10;
			yield return null;
			args.has_finish = true;
			StopCoroutine("IEnum_getItems_Num");
			yield break;
		}
		
		//=======================
		//
		//	real play
		//
		//=======================		
		user = GameObject.Find("0_user").GetComponent<User>();
		
		WWWForm form = new WWWForm();

		// The user's nation code comes from the User component on the object named 0_user and is
		// only sent in the two Nation modes.
		string nationCode = user.jNation.NationCode;

		// For example, Nation_date with code KR sends nation=KR and order=date, while All_vote
		// sends nation=ALL and order=vote.
		switch(mode)
		{
		case Mode.All_vote:
			form.AddField("nation","ALL");
			form.AddField("order","vote");
			break;
		case Mode.All_date:
			form.AddField("nation","ALL");
			form.AddField("order","date");
			break;
		case Mode.Nation_vote:
			form.AddField("nation",nationCode);
			form.AddField("order","vote");
			break;
		case Mode.Nation_date:
			form.AddField("nation",nationCode);
			form.AddField("order","date");
			break;			
		}
		
		form.AddField( "rows_per_page", listNo_perPage );
		// The page number comes from args.now_page, which the list supplies.
		form.AddField( "page", args.now_page );

		WWW www = new WWW(ranking_url,form);
		yield return www;	
		
	  	print(www.text);
				
		// The cast uses as, so a reply that is not a JSON object gives null instead of throwing.
		Hashtable table = NGUIJson.jsonDecode(www.text) as Hashtable;
		// error 발생시 메세지 (a reply that is no JSON object counts as an error too)
		if(www.error != null || table == null)
		{
			www.Dispose();
			yield return null;

			// This branch sets has_error and does not set has_finish or replace arrayList.
			JUI.instance.ShowToast("network error",3);

			args.has_error = true;
			
		} // 성공시 메세지
		else
		{
			// The decoder gives numbers as double, so data_count is cast through double, for
			// example 57.0 becomes 57.
			arrayList = (ArrayList)table["data"];
			args.Items_totalNum = (int)((double)table["data_count"]);
			args.listNo_perPage = listNo_perPage;
			
			www.Dispose();
			

			args.has_finish = true;
		}
		
		// Cleared on both the error and the success path.
		is_busy = false;
		yield return null;
	}//================|  E

	#pragma warning disable 0219
	IEnumerator IEnum_Make_Lists( MessageArgs args )
	{
		// Cycles through list_colors and wraps to 0; with 3 colours, rows 0 to 4 get colours 0, 1,
		// 2, 0, 1.
		int list_colors_i = 0;
		//=======================
		//
		//	test
		//
		//=======================
		if(is_testMode)
		{
			args.gameobjs = new GameObject[10];
			
			for(int i=0; i<10;i++)
			{
				// The prefab itself is edited before each Instantiate, so each clone copies that
				// row's values and the prefab keeps the last row's.
				prefab_ListItem.GetComponent<Item_rank_manager>().label_nickName.text =  "SampleNick";
				prefab_ListItem.GetComponent<Item_rank_manager>().label_voteNum.text =  "123211";
				
				
				prefab_ListItem.GetComponent<Item_rank_manager>().sprite_bg.color = list_colors[list_colors_i];
				list_colors_i ++;
				if(list_colors_i >=list_colors.Length)
					list_colors_i = 0;
				
				prefab_ListItem.GetComponent<Item_rank_manager>().sprite_flag.spriteName = Get_nation_name("CN");
				GameObject temp = Instantiate(prefab_ListItem) as GameObject;
				
				args.gameobjs[i] = temp;
			}
			
			
			args.has_finish = true;
			StopCoroutine("IEnum_Make_Lists");
			yield break;
		}
		
		//=======================
		//
		//	real play
		//
		//=======================		
		is_busy = true;
		
		// One object per stored row of the current page, not per Items_totalNum.
		args.gameobjs = new GameObject[arrayList.Count];
		
		for(int i =0; i<arrayList.Count; i++)
		{
			Hashtable tableData = (Hashtable)arrayList[i];
			prefab_ListItem.GetComponent<Item_rank_manager>().label_nickName.text =  (string)tableData["nick"];
			// Values are cast straight to string, and the item's id is taken from the nick field.
			prefab_ListItem.GetComponent<Item_rank_manager>().label_voteNum.text =  (string)tableData["vote"];
			prefab_ListItem.GetComponent<Item_rank_manager>().img_id = (string)tableData["image_id"];
			prefab_ListItem.GetComponent<Item_rank_manager>().id = (string)tableData["nick"];

			prefab_ListItem.GetComponent<Item_rank_manager>().sprite_bg.color = list_colors[list_colors_i];
			list_colors_i ++;
			if(list_colors_i >=list_colors.Length)
				list_colors_i = 0;

			string nation_code = (string)tableData["nation"];
			// An unknown nation code gives an empty sprite name.
			prefab_ListItem.GetComponent<Item_rank_manager>().sprite_flag.spriteName = Get_nation_name(nation_code);
			GameObject temp = Instantiate(prefab_ListItem) as GameObject;


			// make background size zero
			if(arrayList.Count - 1 == i)
			{
				// Only the last row does this: its Background child is copied under the item,
				// moved down by its own y scale, and given an x scale of 0, so with a y scale of
				// 80 the copy sits at y -80 with no width.
				GameObject bg_obj = temp.transform.Find("Background").gameObject;
				GameObject bg_obj2 = Instantiate(bg_obj) as GameObject;
				bg_obj2.transform.parent = temp.transform;

				Vector3 bg2_pos = bg_obj2.transform.localPosition;
				bg2_pos.y = -bg_obj2.transform.localScale.y;
				bg_obj2.transform.localPosition = bg2_pos;

				Vector3 bg2_scale = bg_obj2.transform.localScale;
				bg2_scale.x = 0f;
				bg_obj2.transform.localScale = bg2_scale;

			}



			args.gameobjs[i] = temp;
		}

		
		args.has_finish = true;
		is_busy = false;
		yield return null;
	}
	#pragma warning restore 0219	// warning正常化

	/// <summary>
	/// Linear search over allNations that returns the name of the first entry whose NationCode
	/// matches; the caller uses that name as a flag sprite name.
	/// </summary>
	string Get_nation_name( string nation_code )
	{
		for(int i=0; i<jNationAll.allNations.Length; i++ )
		{
			if(jNationAll.allNations[i].NationCode == nation_code)
				return jNationAll.allNations[i].name;
		}
		return string.Empty;
	}

	/// <summary>
	/// A vote request made while is_busy is set is dropped, not queued.
	/// </summary>
	public void Voting( string target_id )
	{
		if(is_busy)
			return;
		else
			StartCoroutine( IEnum_voting(target_id) );
	}

	/// <summary>
	/// Posts target_id as user_id with the loading popup shown and then hidden. Only a reply text
	/// of exactly "success" counts: it sets has_vote_success and shows the thank-you toast. Any
	/// other reply leaves the flag false with no message.
	/// </summary>
	public IEnumerator IEnum_voting( string target_id )
	{
		is_busy = true;

		//================================
		// show loading bar
		//================================
		JUI.instance.ShowLoadingPopup();
		
		// Reset at the start so that a caller checking after the coroutine ends sees this vote's
		// result.
		has_vote_success = false;
		
		WWWForm form = new WWWForm();
		
		form.AddField( "user_id", target_id );
		
		WWW www = new WWW(voting_url,form);
		yield return www;	
		
		
		if( www.text=="success" )
		{
			has_vote_success = true;
			
			JUI.instance.ShowToast(jlang_thank_vote.GetString(), 2.0f);
		}
		www.Dispose();
		is_busy = false;

		
		//================================
		// hide loading bar
		//================================
		JUI.instance.HideLoadingPopup();
	}
	
}
