/*
 * Tracks daily logins in PlayerPrefs and, on the first launch of a calendar day, shows a popup
 * with today's and tomorrow's gift. Start marks today's key, then extends or resets the
 * continue_day streak depending on yesterday's key. set_day_gift picks both gifts and schedules
 * set_day_gift2 one second later to fill the popup and slide it in.
 */
using UnityEngine;

public class Attend_manager : MonoBehaviour {
	
	public GameObject popup_obj;
	
	/// <summary>
	/// 선물 인덱스명에 다음파일명 사용가능
	/// </summary>
	public int[] gift_nums;
	
	int now_gift_num;
	int tomorrow_gift_num;
	
	void Start () {
		
		/// 년,월,일
		int year = System.DateTime.Now.Year;
		int month = System.DateTime.Now.Month;
		int date = System.DateTime.Now.Day;
		
		// The key is the date with unpadded parts joined by underscores; a day already saved as
		// "true" skips everything below, so the popup appears at most once per day.
		string save_date = year + "_" + month + "_" + date;
		
		/// 만약 오늘 첫 로그인이면 ture로 저장될것.
		if (PlayerPrefs.GetString(save_date) != "true")
		{
			PlayerPrefs.SetString(save_date, "true");
			
			/// 24시간 전 년,월, 일 확인
			System.DateTime dt = System.DateTime.Now;
			// Subtracting 24 hours rolls over month and year boundaries, so on the first of a
			// month the previous month's last day is checked.
			System.DateTime beforeOneDay = dt.AddHours(-24);
			int b_year = beforeOneDay.Year;
			int b_month = beforeOneDay.Month;
			int b_date = beforeOneDay.Day;
			
			string before_save_date = b_year + "_" + b_month + "_" + b_date;
			
			/// 만약 어제 접속했다면 연속 접속일을 +1
			if (PlayerPrefs.GetString(before_save_date) == "true")
			{
				int cur_continue_day = PlayerPrefs.GetInt("continue_day");
				cur_continue_day += 1;
				PlayerPrefs.SetInt("continue_day", cur_continue_day);
				
				set_day_gift (cur_continue_day);
			}
			else
			{	
				int cur_continue_day = 1;
				PlayerPrefs.SetInt("continue_day", 1);
				
				set_day_gift (cur_continue_day);
			}
		}
	}
	
	void set_day_gift(int days)
	{
		print("show popup");
		now_gift_num = get_gift_num(days);
		
		tomorrow_gift_num = get_gift_num(days+1);
		
		Invoke("set_day_gift2",1);
		
	}
	
	void set_day_gift2()
	{
		popup_obj.GetComponent<Popup_manager>().showing = true;
		popup_obj.GetComponent<Popup_manager>().set_info(now_gift_num.ToString(), tomorrow_gift_num.ToString());
		
		LeanTweenJ.Move_local_y(popup_obj, 0, 1, LeanTweenType.easeOutExpo);
	}
	
	int get_gift_num(int in_continue_day)
	{
		// Streaks longer than the table reuse its last entry: with 7 entries, day 9 reads index 6.
		// Days count from 1, so day 1 reads index 0.
		if (in_continue_day > gift_nums.Length)
		{
			in_continue_day = gift_nums.Length;
		}
		
		
		return gift_nums[in_continue_day-1];
		
	}
}
