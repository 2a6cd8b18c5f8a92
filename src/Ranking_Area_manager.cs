/*
 * Switches between two button sets for choosing a ranking area. The choice is kept in PlayerPrefs
 * under "area_select_index". Start shows the saved choice's label, and the click handlers change
 * which set is visible.
 */
using UnityEngine;

public class Ranking_Area_manager : MonoBehaviour {
	public GameObject btn_new;
	public GameObject btn_legend;
	public GameObject btn_list1;
	public GameObject btn_list2;
	
	public UILabel lb_select_area;
	
	
	// Use this for initialization
	void  Start () {
		// Index 0 shows list1's label; any other stored value shows list2's.
		int index = PlayerPrefs.GetInt("area_select_index" , 0);
		if( index == 0 ){
			lb_select_area.text = btn_list1.transform.Find("Label").GetComponent< UILabel >().text ;
		}else{
			lb_select_area.text = btn_list2.transform.Find("Label").GetComponent< UILabel >().text ;
		}
	}

	/// <summary>
	/// Opening the picker hides the new and legend buttons and shows both choices. Picking either
	/// choice reverses this.
	/// </summary>
	private void onclick_btn_below(){
		btn_new.SetActiveRecursively(false);
		btn_legend.SetActiveRecursively(false);
		btn_list1.SetActiveRecursively(true);
		btn_list2.SetActiveRecursively(true);
	}
	
	private void onclick_list1(){
		// Persisted so that Start shows the same label next time.
		PlayerPrefs.SetInt("area_select_index", 0 );
		lb_select_area.text = btn_list1.transform.Find("Label").GetComponent< UILabel >().text ;
		btn_list1.SetActiveRecursively(false);
		btn_list2.SetActiveRecursively(false);
		btn_new.SetActiveRecursively(true);
		btn_legend.SetActiveRecursively(true);
	}
	
	private void onclick_list2(){
		PlayerPrefs.SetInt("area_select_index", 1 );
		lb_select_area.text = btn_list2.transform.Find("Label").GetComponent< UILabel >().text ;
		btn_list1.SetActiveRecursively(false);
		btn_list2.SetActiveRecursively(false);
		btn_new.SetActiveRecursively(true);
		btn_legend.SetActiveRecursively(true);
	}
}
