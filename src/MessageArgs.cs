/*
 * Request and reply object passed by SendMessage. The receiver fills its fields and sets
 * has_finish or has_error, which JList2D polls.
 */
using UnityEngine;

public class MessageArgs  {

    public int now_page;

    public int Items_totalNum;

    public int listNo_perPage;

   
    public bool has_finish;
    public bool has_error;


    public GameObject[] gameobjs;

    public MessageArgs()
    {

        has_error = has_finish = false;

    }

    
}
