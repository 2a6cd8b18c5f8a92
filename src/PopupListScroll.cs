/*
 * Builds a ranking list from a web service when the object starts. A coroutine requests the URL
 * with a type query and reads the reply's "data" array. For each entry, AddItem clones the row
 * prefab under listRoot and stacks it downward. The score of the entry at index 29 is also stored
 * in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupListScroll : MonoBehaviour {
    public int itemNo;
    public Transform listRoot;
    public GameObject listItem;
    public ArrayList listItems;
    private string url = "http://server.example:8000/game/card/app.js";
    private string type="get_ranking";

 void Start()
    {
        listItems = new ArrayList();
        GetItems();
        
       
    }

    void GetItems()
    {
     StartCoroutine("get_ranking_from_server");

    }

    void AddItem(int listOrder, string itemName, string itemScore)
    {
        GameObject item1 = Instantiate(listItem) as GameObject;
        
        item1.name = listOrder.ToString();
        item1.transform.parent = listRoot;
        

       
        item1.GetComponent<ListItemControl>().SetItem(itemName, itemScore);

        
        
        item1.transform.localScale = new Vector3(0.0025f, 0.0025f, 0.0025f);
        // Each row sits 80 prefab units below the previous one, scaled by the same 0.0025 factor,
        // so row 2 lands at y = -0.4.
        item1.transform.localPosition = new Vector3(0, listOrder * (-80)*0.0025f, 0);
        
        listItems.Add(item1);
        
        print("item name:  " + listOrder + " " + itemName + " " + itemScore);
       
    }

    IEnumerator get_ranking_from_server()
    {
        string all_url;

        all_url = url + "?type=" + type;
        

        WWW www = new WWW(all_url);
        yield return www;
        string output = www.text;
        print(output);

        JSONObject json = new JSONObject(output);
        // A reply with no "data" field ends the coroutine without adding rows.
        if (json.GetField("data") == null) yield break;
        string ranking_data = json.GetField("data").ToString();
        json = new JSONObject(ranking_data);

        int total_num = json.list.Count;

        for (int i = 0; i < total_num; i++)
        {
             string temp_Str = json.list[i].ToString();
            print(temp_Str);


            JSONObject json_2 = new JSONObject(temp_Str);

            string ranking_name = json_2.GetField("name").ToString();
            string ranking_score = json_2.GetField("point").ToString();

            // ToString keeps JSON quotes around string values, so they are removed from the name.
            ranking_name = ranking_name.Replace("\"", string.Empty);


            AddItem(i, (i + 1).ToString() + ".  " + ranking_name, ranking_score);

            // Index 29 is the thirtieth row, and its score is saved under the key "29th".
            if (i == 29)
            {
                PlayerPrefs.SetInt("29th", System.Convert.ToInt32(ranking_score));
            }
        }
    }
}
