using UnityEngine;

/// <summary>
/// Names the object and the SendMessage methods the list calls; the page-count method is only
/// called when paging is on.
/// </summary>
public class JList2D_Communicate : MonoBehaviour {

    public GameObject target_GameObj;

    //.. if paging function is required... 
    public string funcName_getTotal_itemNum;
    public string funcName_makeItems;

}
