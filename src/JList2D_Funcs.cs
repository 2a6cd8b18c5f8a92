/*
 * Plain helper, not a component, that empties and fills the NGUI grid under a scroll panel. It
 * finds the grid and the scrollbar as the first direct child carrying that component.
 */
using UnityEngine;

public class JList2D_Funcs {

    /// <summary>
    /// Destroys every direct child of the grid and resets the scrollbar. A missing grid or
    /// scrollbar gives null, and the following member access throws.
    /// </summary>
    public void ClearList(GameObject UIScroll_panel, GameObject UISbar_panel)
    {

        GameObject uiGrid = search_UIGrid(UIScroll_panel);

        GameObject[] items = search_Item_ofUIGrid(uiGrid);



        for (int i = 0; i < items.Length; i++)
        {

            Object.Destroy(items[i]);

        }

        //.. reset UIScrollbar 
        GameObject uiScrollbar = search_UIScrollBar(UISbar_panel);
        uiScrollbar.GetComponent<UIScrollBar>().scrollValue = 0;

    }


    /// <summary>
    /// Reparents each item to the grid and resets its scale and position. It suffixes the name with
    /// its index, sizes the collider and cell height, links dragging to the scroll panel, then
    /// calls Reposition.
    /// </summary>
    public void MakeList(GameObject UIScroll_panel, GameObject[] items)
    {

        GameObject uiGrid = search_UIGrid(UIScroll_panel);

        


        for (int i = 0; i < items.Length; i++)
        {

            items[i].transform.parent = uiGrid.transform;

            items[i].transform.localScale = new Vector3(1, 1, 1);
            items[i].transform.localPosition = new Vector3(0, 0, -20);


            string no_str = string.Empty;
            // Zero-pads the index so names sort in order: 7 becomes "007", 42 becomes "042". At
            // 100 and above the suffix is empty, giving "name_".
            if (i < 10)
            {

                no_str = "00" + i.ToString();

            }
            if (i >= 10 && i < 100)
            {

                no_str = "0" + i.ToString();

            }

            items[i].name = items[i].name + "_" + no_str;


            // Cell height comes from the first item's collider height × 1.1, so 80 becomes 88.
            if(i == 0){
                float item_height = items[i].GetComponent<BoxCollider>().size.y;
                uiGrid.GetComponent<UIGrid>().cellHeight = item_height * 1.1f; // it has set blank


            }


            // Each collider grows 10% taller, matching the cell spacing.
            Vector3 item_size = items[i].GetComponent<BoxCollider>().size;
            item_size.y = item_size.y * 1.1f ;


            items[i].GetComponent<BoxCollider>().size = item_size;




            // Removes any UIPanel on the item. Dragging the item then scrolls the list through the
            // scroll panel's UIDraggablePanel.
            if (items[i].GetComponent<UIPanel>() != null)
            {

                Object.Destroy(items[i].GetComponent<UIPanel>());
             }

             if (items[i].GetComponent<UIDragPanelContents>() == null)
             {
                items[i].AddComponent<UIDragPanelContents>();
             }

             items[i].GetComponent<UIDragPanelContents>().draggablePanel = UIScroll_panel.GetComponent<UIDraggablePanel>(); //.. for using scroll ui
        }

		
		uiGrid.GetComponent<UIGrid>().Reposition();
    }



    #region INTERNAL FUNCS
    /// <summary>
    /// Returns the first direct child with a UIGrid, or null.
    /// </summary>
    public GameObject search_UIGrid(GameObject UIScroll_panel)
    {
        int childNum = UIScroll_panel.transform.GetChildCount();

        for (int i = 0; i < childNum; i++)
        {

            GameObject o = UIScroll_panel.transform.GetChild(i).gameObject;

            if (o.GetComponent<UIGrid>() != null)
            {

                return o;

            }

        }

        return null; 
    }


    public GameObject search_UIScrollBar(GameObject UISbar_panel)
    {
        int childNum = UISbar_panel.transform.GetChildCount();

        for (int i = 0; i < childNum; i++)
        {

            GameObject o = UISbar_panel.transform.GetChild(i).gameObject;

            if (o.GetComponent<UIScrollBar>() != null)
            {

                return o;

            }

        }

        return null;
    }

    /// <summary>
    /// Snapshot of the direct children, so destroying them doesn't disturb the iteration.
    /// </summary>
    public GameObject[] search_Item_ofUIGrid(GameObject uiGrid)
    {

        int childNum = uiGrid.transform.GetChildCount();
        GameObject[] items = new GameObject[childNum];

        for (int i = 0; i < childNum; i++)
        {

            items[i] = uiGrid.transform.GetChild(i).gameObject;

        }

        return items;
    }

    #endregion


}
