/*
 * Shows a row of at most four page-number buttons for a list of listNo_total items with
 * listNo_perPage per page. Init stores the counts and runs ShowPaging, which moves the bar into
 * place, sets the arrows, centres and rebuilds the buttons. The left and right arrows shift the
 * window one page and rebuild through ChangeCurrentPage, while number buttons call
 * OnClick_pageBtn. Each selection or shift raises the static onPageChanged with the current page
 * and the window's first page.
 */
using UnityEngine;
using System.Collections;

public class JList3d_paging : MonoBehaviour
{
	public delegate void PagingEventHandler(int selectedPage, int startPageNo);
	public static event PagingEventHandler onPageChanged;
	
	public Transform root_btns_paging;
	public GameObject prefab_btn_paging;
	public GameObject btn_left;
	public GameObject btn_right;
	public int listNo_total;
	public int listNo_perPage;
	public int currentPageNo;
	public int startPageNo;
	public int totalPage;
	GameObject[] btn_objs;
	
	public static JList3d_paging instance;
	
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		startPageNo = 1;
	}
	
	public void Init(int listNo_total, int listNo_perPage, int currentPageNo, int startPageNo)
	{
		this.currentPageNo = currentPageNo;
		this.startPageNo = startPageNo;
		this.listNo_total = listNo_total;
		this.listNo_perPage = listNo_perPage;
		print ("init");
		StartCoroutine(ShowPaging(startPageNo,currentPageNo));
	}
	
	IEnumerator ShowPaging(int startPage,int currentPageNo)
	{
		
		
		// Pages round up: 25 items at 10 per page give 3.
		totalPage = Mathf.CeilToInt((float)listNo_total/listNo_perPage);
		
		if (totalPage >= 2)
		{
			// With two or more pages the bar moves to local y -205, otherwise to -300, over 0.8 s.
			// JList3d uses the same two-page threshold for its scroll margin.
			LeanTweenJ.Move_local_y(this.gameObject, -205, 0.8f, LeanTweenType.easeOutSine);
		}
		else
		{
			LeanTweenJ.Move_local_y(this.gameObject, -300, 0.8f, LeanTweenType.easeOutSine);
		}
		
		
		// The defaults show a right arrow only beyond four pages, and the startPage checks below
		// override them. With totalPage 6 and startPage 3, left is shown and 3 + 4 > 6 hides
		// right.
		if (totalPage <= 4)
		{
			btn_left.SetActive(false);
		    btn_right.SetActive(false);
			
		}
		
		else
		{
			btn_left.SetActive(false);
			btn_right.SetActive(true);
			
		}
		
		if (startPage > 1)
			btn_left.SetActive(true);
		if (startPage + 4 > totalPage)
			btn_right.SetActive(false);
		
		// x is reset first so that repeated calls do not add up the centring shift.
		root_btns_paging.transform.localPosition = new Vector3(0, root_btns_paging.transform.localPosition.y, root_btns_paging.transform.localPosition.z);
		
		
		// The window runs from startPage to min(startPage + 3, totalPage); startPage 1 with 3
		// pages gives endPage 3, so 3 buttons.
		int endPage = Mathf.Min(startPage + 3, totalPage);
		int pageTotalNoToShow = endPage - startPage;
		
		// Buttons are 75 apart, and the root moves left by half the span to centre the row: a
		// count of 2 shifts it by 75, so the buttons sit at -75, 0 and 75.
		root_btns_paging.transform.localPosition -= Vector3.right * (75 * pageTotalNoToShow * 0.5f);
		
		// btn_objs is null on the first call, so there is nothing to destroy then.
		if(btn_objs != null)
		{
			for (int i=0; i<btn_objs.Length; i++)
			{
				Destroy (btn_objs[i]);
			}
		}
		
		btn_objs = new GameObject[pageTotalNoToShow+1];
		
		for (int i=0; i<pageTotalNoToShow+1; i++)
		{
			btn_objs[i] = Instantiate(prefab_btn_paging) as GameObject;
			btn_objs[i].transform.parent = root_btns_paging.transform;
			btn_objs[i].transform.localScale = Vector3.one;
			btn_objs[i].transform.localPosition = new Vector3(i*75,0,0);
			
			
			JList3d_pagingItem item = btn_objs[i].GetComponent<JList3d_pagingItem>();
			// Labels start at startPage, as in ChangeCurrentPage.
			if( (i+startPage) == currentPageNo)
			{
				item.UpdateUI(i+startPage, true);
			}
			else
			{
				item.UpdateUI(i+startPage, false);
			}
			
			
		}
		
		yield return null;
		
		
	}
	
	/// <summary>
	/// Rebuilds the buttons for a shifted window with the same labels and arrow rules as
	/// ShowPaging, but keeps the root offset from the last ShowPaging call.
	/// </summary>
	IEnumerator ChangeCurrentPage (int startPage)
	{
		
		for (int i=0; i<btn_objs.Length; i++)
		{	
			Destroy (btn_objs[i]);
		}
		totalPage = Mathf.CeilToInt((float)listNo_total/listNo_perPage);
		int endPage = Mathf.Min(startPage + 3, totalPage);
		int pageTotalNoToShow = endPage - startPage;
		
		if(startPage > 1)
		{
		    btn_left.SetActive(true);
		}
		else
		{
			btn_left.SetActive(false);
		}
		
		if( startPage + 4 > totalPage)
		{
			btn_right.SetActive(false);
		}
		else
		{
			btn_right.SetActive(true);
		}
		
		btn_objs = new GameObject[pageTotalNoToShow+1];
		for (int i=0; i<pageTotalNoToShow+1; i++)
		{
			
			// page + 1 equals i + startPage, so these labels match the ones ShowPaging makes.
			int page = i + startPage - 1;
			
			btn_objs[i] = Instantiate(prefab_btn_paging) as GameObject;
			btn_objs[i].transform.parent = root_btns_paging.transform;
			btn_objs[i].transform.localScale = Vector3.one;
			btn_objs[i].transform.localPosition = new Vector3(i*75,0,0);
			
			JList3d_pagingItem item = btn_objs[i].GetComponent<JList3d_pagingItem>();
			
			if( (page+1) == currentPageNo)
			{
				print("sadsaads");
				item.UpdateUI(page+1, true);
			}
			else
			{
				item.UpdateUI(page+1, false);
			}
		}
		
		yield return null;
		
		
	}
	
	
	
	/// <summary>
	/// Only the highlight changes; buttons stay in place and match on the pageNo each one stored in
	/// UpdateUI.
	/// </summary>
	public void OnClick_pageBtn(int page)
	{
		currentPageNo = page;
		for( int i=0; i<btn_objs.Length; i++)
		{
			JList3d_pagingItem item = btn_objs[i].GetComponent<JList3d_pagingItem>();
			if(page == item.pageNo)
			{
				item.UpdateUI(item.pageNo ,true);
			}
			else
			{
				item.UpdateUI(item.pageNo ,false);
			}
		}
		
		onPageChanged(currentPageNo,startPageNo);
	}
	
	void OnClick_left()
	{
		// The current page is moved only when it is in the window's fourth slot, which would fall
		// out after the shift: with start 3 and current 6, the window becomes 2–5 and current
		// becomes 5.
		if(currentPageNo > startPageNo + 2)
		{
			currentPageNo -= 1;
		}
		
		startPageNo -= 1;
		
		StartCoroutine(ChangeCurrentPage(startPageNo));
		onPageChanged(currentPageNo,startPageNo);
		
	}
	
	void OnClick_right()
	{
		print (currentPageNo);
		print (startPageNo);
		
		// A current page in the first slot would leave the window, so it moves with it: start 2
		// and current 2 become 3 and 3.
		if(currentPageNo <= startPageNo)
		{
			currentPageNo += 1;
		}
		
		
		startPageNo += 1;
		
		
		
		StartCoroutine(ChangeCurrentPage(startPageNo));
		onPageChanged(currentPageNo,startPageNo);
		
	}
}
