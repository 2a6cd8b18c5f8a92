/*
 * Shows a row of up to four page buttons, spaced 75 units apart and centred, with left and right
 * arrows. JList2D calls Init after each load, and ShowPaging rebuilds the row from that state. The
 * arrows shift the window through ChangeCurrentPage. Button and arrow clicks report back to
 * JList2D.Onclick_Pagebtn.
 */
using UnityEngine;
using System.Collections;

public class JList2d_paging : MonoBehaviour {

    public Transform root_btns_paging;
    public JList2D JList2D;

    public GameObject prefab_btn_paging;
    public GameObject btn_left;
    public GameObject btn_right;

    /// <summary>
    /// Buttons currently shown, destroyed and recreated on every rebuild.
    /// </summary>
    private GameObject[] btn_objs;





    public int currentPageNo;
    /// <summary>
    /// First page number in the visible window.
    /// </summary>
    public int pagingStartPageNo;

    public int totalPage;


 

	void Start () {



	}
	

    public void Init(int startPage, int in_totalPage, int in_currentPage )
    {

        StartCoroutine(ShowPaging(startPage, in_totalPage, in_currentPage));
    }

    public IEnumerator ShowPaging(int startPage, int in_totalPage, int in_currentPage)
    {

        // x is reset before recentering, so repeated calls don't accumulate offset.
        Vector3 pos = root_btns_paging.transform.localPosition;
        pos.x = 0;
        root_btns_paging.transform.localPosition = pos;

       pagingStartPageNo = startPage;

           

        if(btn_objs != null){

            for (int i = 0; i < btn_objs.Length; i++)
            {
                Destroy(btn_objs[i]);
            }

        }

        totalPage = in_totalPage;
        currentPageNo = in_currentPage;

       


        //.. showing paging controll buttons.
        if(totalPage <= 4){
            //.. give no left

            btn_left.SetActive(false);
            btn_right.SetActive(false);
            
        }else{

            btn_left.SetActive(false);
            btn_right.SetActive(true);

        }

        if (startPage > 1)
        {

            btn_left.SetActive(true);

        }

        // The window covers up to four pages: start 5 with total 6 gives end 6, so 2 buttons.
        int endPage = Mathf.Min(startPage + 3, totalPage);
        if (totalPage == this.currentPageNo)
        {
            btn_right.SetActive(false);

        }
        else if (endPage == totalPage)
        {
            btn_right.SetActive(false);
        }


        int pageTotalNoToShow = endPage - startPage;

        // Shifts left by half the row's span to centre it: 2 buttons span 75, so the shift is
        // 37.5.
        root_btns_paging.transform.localPosition -= Vector3.right * (75 * pageTotalNoToShow * 0.5f); //버튼 간 간격 margin


        btn_objs = new GameObject[pageTotalNoToShow + 1];


        for (int i = 0; i < pageTotalNoToShow + 1; i++)
        {


            btn_objs[i] = Instantiate(prefab_btn_paging) as GameObject;

            btn_objs[i].transform.parent = root_btns_paging.transform;
            btn_objs[i].transform.localScale = Vector3.one;
            btn_objs[i].transform.localPosition = new Vector3(i * 75, 0, 0);


            JList2d_pagingItem item = btn_objs[i].GetComponent<JList2d_pagingItem>();
            // The button whose page equals currentPageNo is drawn selected.
            if (i + startPage == currentPageNo)
            {

                item.UpdateUI(currentPageNo, true);

            }
            else
            {

                item.UpdateUI(i + startPage, false);
            }



        }

        yield return null;
    }

    /// <summary>
    /// Rebuilds the buttons for a new window without resetting or recentering the root. The labels
    /// run from startPage to endPage.
    /// </summary>
    public  IEnumerator ChangeCurrentPage(int startPage)
    {
        for (int i = 0; i < btn_objs.Length; i++)
        {
            Destroy(btn_objs[i]);
        }
        int endPage = Mathf.Min(startPage + 3, totalPage);

        int pageTotalNoToShow = endPage - startPage;

        //.. showing paging controll buttons.
        if(startPage > 1){

            btn_left.SetActive(true);
            

        }else{

            btn_left.SetActive(false);
        }

        // Right is hidden when a four-page window would pass the last page: start 3, total 6 gives
        // 7 > 6.
        if(startPage + 4  > totalPage){
            
            btn_right.SetActive(false);
            
        }else{
            
            btn_right.SetActive(true);
        }

        // startPage from 1
        btn_objs = new GameObject[pageTotalNoToShow + 1];


        for (int i = 0; i < pageTotalNoToShow + 1; i++)
        {

            int page = i + startPage - 1;

            btn_objs[i] = Instantiate(prefab_btn_paging) as GameObject;
            
            btn_objs[i].transform.parent = root_btns_paging.transform;
            btn_objs[i].transform.localScale = Vector3.one;
            btn_objs[i].transform.localPosition = new Vector3(i * 75, 0, 0);

            JList2d_pagingItem item = btn_objs[i].GetComponent<JList2d_pagingItem>();

            if(page+1 == this.currentPageNo){

                item.UpdateUI(page +1, true);
            }else{

                item.UpdateUI(page + 1, false);
            }
            
            
            
        }


        yield return null;
    }

    /// <summary>
    /// Highlights the clicked button, then asks JList2D to load that page with the current window
    /// start.
    /// </summary>
    public void OnClick_pageBtn(int page)
    {
        currentPageNo = page;


        for (int i = 0; i < btn_objs.Length; i++)
        {
            JList2d_pagingItem btn = btn_objs[i].GetComponent<JList2d_pagingItem>();
            if(page == btn.pageNo){
              
                btn.UpdateUI(btn.pageNo, true);
            }else{

                btn.UpdateUI(btn.pageNo, false);
            }

        }

        JList2D.Onclick_Pagebtn(page, pagingStartPageNo);

    }

    /// <summary>
    /// Shifts the window back by one. Current drops only if it is beyond start + 2, so it stays in
    /// view: start 3, current 6 becomes start 2, current 5.
    /// </summary>
    void OnClick_left()
    {


        if (currentPageNo > pagingStartPageNo + 2)
        {
            currentPageNo--;
        }

        pagingStartPageNo--;

        StartCoroutine(ChangeCurrentPage(pagingStartPageNo));


        JList2D.Onclick_Pagebtn(currentPageNo, pagingStartPageNo);




    }

    /// <summary>
    /// Shifts the window forward by one. Current advances only if it sits at or before start: start
    /// 1, current 1 becomes start 2, current 2.
    /// </summary>
    void OnClick_right()
    {


        if (currentPageNo <= pagingStartPageNo)
        {
            currentPageNo++;

        }

        pagingStartPageNo++;
        

        StartCoroutine(ChangeCurrentPage(pagingStartPageNo));


        JList2D.Onclick_Pagebtn(currentPageNo, pagingStartPageNo);




    }

}
