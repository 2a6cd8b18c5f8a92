/*
 * One page-number button: it shows its number, toggles the selected background and reports clicks
 * to the JList2d_paging on its grandparent.
 */
using UnityEngine;

public class JList2d_pagingItem : MonoBehaviour {

    public UILabel lb_pageNo;
    public GameObject sprite_bgSelected;
    public GameObject sprite_bgUnselected;
    public bool is_selected;

                 

    private JList2d_paging manager;
    public int pageNo;

    private bool last_selected;

	// Use this for initialization
	void Start () {

        // Expects JList2d_paging two levels up, found once at Start.
        manager = this.transform.parent.parent.GetComponent<JList2d_paging>();


	}
	
	// Update is called once per frame
	void Update () {
        // Reapplies is_selected to the background every frame.
        if (is_selected)
        {
            sprite_bgSelected.SetActive(true);
        }
        else
        {

            sprite_bgSelected.SetActive(false);
        }
	}

    /// <summary>
    /// Stores the page for click reporting and shows it on the label.
    /// </summary>
    public void UpdateUI(int pageNo, bool isSelected)
    {
        this.pageNo = pageNo;
        lb_pageNo.text = pageNo.ToString();

        if (isSelected)
        {
            is_selected = true;
            sprite_bgSelected.SetActive(true);
        }
        else
        {

            is_selected = false;
            sprite_bgSelected.SetActive(false);
        }
    }


    void OnClick_this()
    {

        this.manager.OnClick_pageBtn(this.pageNo);
    }
  
}
