/*
 * Loads a paged, scrolling NGUI list by sending messages to a target object through a shared
 * MessageArgs. The target first reports the item count and then the item GameObjects, setting
 * has_finish or has_error, which the coroutine polls each frame. The coroutine then clears the
 * grid, fills it, refreshes the paging buttons and resets the scroll. While is_busy is set, the
 * BoxCollider stays enabled and page clicks are ignored.
 */
using UnityEngine;
using System.Collections;


public class JList2D : MonoBehaviour {

    public JList2d_paging UIpanel_JPage;
    public UIPanel UIpanel_scroll;
    public UIPanel UIpanel_sbar;

    public bool is_paging;
    public bool is_Using_scrollbar;

    public int listNo_perPage;

    public int currentPageNo;
    public int totalPageNo;

    /// <summary>
    /// True while IEnum_Show_List runs. Update mirrors it into BoxCollider.enabled, and
    /// Onclick_Pagebtn rejects clicks while it is set.
    /// </summary>
    public bool is_busy;


    /// <summary>
    /// The first load always asks for page 1, whatever currentPageNo holds.
    /// </summary>
    private bool is_firstCall;

    private int start_pageNo;

    void Start()
    {

        is_firstCall = true;
		is_busy = false;


        if(!is_Using_scrollbar){

            UIpanel_sbar.gameObject.SetActiveRecursively(false);

        }

	
	}
	
	// Update is called once per frame
	void Update () {

		if (is_busy) {
			
			GetComponent<BoxCollider>().enabled = true;
			
		}else{
			
			GetComponent<BoxCollider>().enabled = false;
		}

	}

    /// <summary>
    /// Must be run with StartCoroutine. The outer while runs one pass; break lets an error skip
    /// straight to the cleanup after it.
    /// </summary>
    public IEnumerator IEnum_Show_List()
    {
        yield return null;

		// Shows the loading popup only if JUI isn't already busy.
		if(!JUI.instance.isBusy){

        	JUI.instance.ShowLoadingPopup();

		}
        is_busy = true;




        while (true)
        {


            GetComponent<BoxCollider>().enabled = true;


            if (is_paging)
            {


                MessageArgs args = new MessageArgs();

                GameObject target_obj = GetComponent<JList2D_Communicate>().target_GameObj;
                string func_name = GetComponent<JList2D_Communicate>().funcName_getTotal_itemNum;

                if (is_firstCall)
                {
                    args.now_page = 1;
                }
                else
                {
                    args.now_page = currentPageNo;
                }

                // The receiver must set has_finish or has_error on args, or this coroutine waits
                // forever.
                target_obj.SendMessage(func_name, args);

                while (true)
                {

                    if (args.has_error || args.has_finish)
                    {

                        yield return null;
                        break;
                    }

                    yield return null;

                }


                // An error skips building the items, but the refresh and popup hiding after the
                // loop still run.
                if (args.has_error)
                {
                    print("go out totally");
                    yield return null;

                    break;

                }

                listNo_perPage = args.listNo_perPage;
                int Items_num = args.Items_totalNum;
                // Ceiling division: 23 items at 10 per page gives 2, plus 1 for the remainder, so
                // 3 pages. A listNo_perPage of 0 throws a divide-by-zero.
                totalPageNo = Items_num / listNo_perPage;
                if (Items_num % listNo_perPage > 0)
                {
                    totalPageNo++;
                }



                if (is_firstCall)
                {

                    is_firstCall = false;

                    start_pageNo = 1;

                    currentPageNo = 1;


                }




            }
            else if (!is_paging && UIpanel_JPage != null)
            {

                UIpanel_JPage.gameObject.SetActiveRecursively(false);


            }

            //.. Make Items
            MessageArgs args2 = new MessageArgs();

            // Without paging, now_page keeps its default of 0.
            if (is_paging)
            {

                args2.now_page = currentPageNo;
            }



            GameObject target_obj2 = GetComponent<JList2D_Communicate>().target_GameObj;
            string func_name2 = GetComponent<JList2D_Communicate>().funcName_makeItems;

            target_obj2.SendMessage(func_name2, args2);

            while (true)
            {

                if (args2.has_error || args2.has_finish)
                {

                    break;
                }

                yield return null;

            }

            if (args2.has_error)
            {
                break;

            }


            JList2D_Funcs list_funcs = new JList2D_Funcs();
            // Destroy is deferred, so the next frame is awaited before new items are added.
            list_funcs.ClearList(UIpanel_scroll.gameObject, UIpanel_sbar.gameObject);


            yield return null;

            list_funcs.MakeList(UIpanel_scroll.gameObject, args2.gameobjs);


            if (is_paging)
            {


                UIpanel_JPage.Init(start_pageNo, totalPageNo, currentPageNo);

            }

            //.. set start positon top.
            UIpanel_sbar.transform.GetChild(0).GetComponent<UIScrollBar>().scrollValue = 0;


            yield return null;



            break;
        }



        yield return  null;
        Jstrech.instance.Refresh();
        Set_uiPanelCenter();






		// Busy is cleared before the 0.1 s wait, then the popup is hidden.
		is_busy = false;
        yield return new WaitForSeconds(0.1f);


        JUI.instance.HideLoadingPopup();

    }

    /// <summary>
    /// Called by the paging bar. Ignored while loading or when the same page is clicked.
    /// </summary>
    public void Onclick_Pagebtn(int currentPage, int startPage)
    {


		if(is_busy){
			
			return;
		}
		
		
		
        if (currentPage == currentPageNo)
        {
            return;
        }

        currentPageNo = currentPage;

        start_pageNo = startPage;

        StartCoroutine(IEnum_Show_List());

    }

    public void Set_visible(bool is_visible)
    {

        UIpanel_JPage.gameObject.SetActiveRecursively(is_visible);
        UIpanel_scroll.gameObject.SetActiveRecursively(is_visible);
        UIpanel_sbar.gameObject.SetActiveRecursively(is_visible);
    }

    /// <summary>
    /// Resets only the clip range's x offset and keeps its other components.
    /// </summary>
    void Set_uiPanelCenter()
    {
        Vector4 range_current = UIpanel_scroll.clipRange;
        range_current.x = 0;

        UIpanel_scroll.clipRange = range_current;
    }

}
