/*
 * Marks the selected ranking type among the hot, new and legend buttons by label color. The choice
 * is saved in PlayerPrefs under "ranking_type_index". Every change first resets all three labels
 * to the normal color and then colors one.
 */
using UnityEngine;

public class Ranking_type_manager : MonoBehaviour {

	public Color32 selected_color;
	public Color32 normal_color;
	public GameObject btn_hot;
	public GameObject btn_new;
	public GameObject btn_legend;
	
	// Use this for initialization
	void Start () {
		set_all_normal();
		// 0 is hot, 1 is new and 2 is legend. Any other stored value leaves all three labels
		// normal.
		int index = PlayerPrefs.GetInt("ranking_type_index",0);
		if( index == 0 ){
			btn_hot.transform.Find("Label").GetComponent< UILabel >().color = selected_color ;
		}
		if( index == 1 ){
			btn_new.transform.Find("Label").GetComponent< UILabel >().color = selected_color ;
		}
		if( index == 2 ){
			btn_legend.transform.Find("Label").GetComponent< UILabel >().color = selected_color ;
		}
	}
	
	/// <summary>
	/// The handlers color the passed obj, not a stored field, so obj must be a button with a
	/// "Label" child.
	/// </summary>
	private void onclick_btn_hot(GameObject obj){
		set_all_normal();
		PlayerPrefs.SetInt("ranking_type_index", 0 );
		obj.transform.Find("Label").GetComponent< UILabel >().color = selected_color ;
	}
	private void onclick_btn_new(GameObject obj){
		set_all_normal();
		PlayerPrefs.SetInt("ranking_type_index", 1 );
		obj.transform.Find("Label").GetComponent< UILabel >().color = selected_color ;
	}
	private void onclick_btn_legend(GameObject obj){
		set_all_normal();
		PlayerPrefs.SetInt("ranking_type_index", 2 );
		obj.transform.Find("Label").GetComponent< UILabel >().color = selected_color ;
	}
	
	/// <summary>
	/// Each button needs a child named "Label" that carries a UILabel.
	/// </summary>
	private void set_all_normal(){
		btn_hot.transform.Find("Label").GetComponent< UILabel >().color = normal_color ;
		btn_new.transform.Find("Label").GetComponent< UILabel >().color = normal_color ;
		btn_legend.transform.Find("Label").GetComponent< UILabel >().color = normal_color ;
	}
}
