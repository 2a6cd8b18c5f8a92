/*
 * Holds the name and score labels of one list row and sets their text.
 */
using UnityEngine;

public class ListItemControl : MonoBehaviour {
    public UILabel lb_Name;
    public UILabel lb_Score;

    string m_ItemName;

    public void SetItem(string itemName, string itemScore)
    {
          
      	lb_Name.text =itemName;
        lb_Score.text = itemScore;
    }
}
