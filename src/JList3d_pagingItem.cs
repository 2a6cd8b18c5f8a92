/*
 * A page-number button: UpdateUI sets its label and selected background, and a click reports its
 * page to the paging manager unless that page is already current.
 */
using UnityEngine;

public class JList3d_pagingItem : MonoBehaviour
{
	public UILabel 		lb_pageNo;
	public GameObject	sprite_bgSelected;
	public GameObject	sprite_bgUnselected;
	public int			pageNo;
	
	JList3d_paging 		manager;
	
	void Start ()
	{
		// The manager must sit on the grandparent, as happens when the button is parented to
		// root_btns_paging under the manager.
		manager = transform.parent.parent.GetComponent<JList3d_paging>();
	}
	
	public void UpdateUI(int pageNo, bool isSelected)
	{
		this.pageNo = pageNo;
		lb_pageNo.text = pageNo.ToString();
		
		if(isSelected)
		{
			sprite_bgSelected.SetActive(true);
		}
		
		else
		{
			sprite_bgSelected.SetActive(false);
		}
	}
	
	void OnClick_this()
	{
		if(manager.currentPageNo != pageNo)
			manager.OnClick_pageBtn(pageNo);
		
	}
}
