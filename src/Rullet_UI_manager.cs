/*
 * Reads this object's z rotation to pick a roulette result, then slides a popup into view showing
 * the outcome.
 */
using UnityEngine;

public class Rullet_UI_manager : MonoBehaviour {
	
	public	GameObject	popup_obj;
	
	public	void	Show_result() {
		// eulerAngles.z lies in 0 to 360. Angles from 0 to 120 show nothing, 120 to 240 show
		// "lose!!", and 240 to 360 show "Win!!". Example: 200 gives lose.
		float	angle = gameObject.transform.eulerAngles.z;
		
		if (angle >= 0 && angle < 120){}
		else if (angle >= 120 && angle < 240)   // lose
		{
			Show_popup("Dialog", "lose!!");
		}
		else
		{
			Show_popup("Dialog", "Win!!");
		}
	}
	
	private	void	Show_popup(string title, string msg)
	{
		popup_obj.GetComponent<Popup_manager>().showing = true;
		popup_obj.GetComponent<Popup_manager>().tm_title.text = title;
		popup_obj.GetComponent<Popup_manager>().tm_msg.text = msg;
		
		// Tweens to local y 0 over one second; UnShow_popup tweens it back to 560.
		LeanTweenJ.Move_local_y(popup_obj, 0, 1, LeanTweenType.easeOutExpo);
	}
	
	private	void	UnShow_popup()
	{
		popup_obj.GetComponent<Popup_manager>().showing = false;
		LeanTweenJ.Move_local_y(popup_obj, 560, 1, LeanTweenType.easeInExpo);
	}
}
