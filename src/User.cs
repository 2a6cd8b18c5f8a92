using UnityEngine;
using System;

/// <summary>
/// The player's profile on the "0_user" object, kept across scenes and saved in PlayerPrefs under
/// the keys the other scripts read: "my_star", "locals", "id", "logined" and "jNation".
/// </summary>
public class User : MonoBehaviour
{
	public enum Language
	{
		Korean,
		Chinese,
		Japanese,
		English,
		Spanish
	}

	public delegate void UserInfoChangedHandler(int gift_stars);
	public static event UserInfoChangedHandler onUserInfoChanged;

	public Language language;
	public int stars;
	public string previousScene = "1_Title";
	public string userId = string.Empty;
	public bool isLogin;
	public JNation jNation;
	public JNationALL jNationAll;

	public int count_forEnableRankingUpload;
	public int count_forEnableVote;
	public bool isHide_inApp;
	public bool hasAds = true;
	public bool[] isMirrorsOpen;

	public int starsPerTimeGift;
	public float durationForGiftInSec;

	DateTime giftStartTime;

	/// <summary>
	/// Seconds until the next time gift; zero once it is due.
	/// </summary>
	public float leftTimeForGift
	{
		get { return Mathf.Max(0f, durationForGiftInSec - (float)(DateTime.Now - giftStartTime).TotalSeconds); }
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		LoadUserInfo();
	}

	/// <summary>
	/// A first run starts with global_db.first_stars; the daily votes come back on each new day.
	/// </summary>
	void LoadUserInfo()
	{
		stars = PlayerPrefs.GetInt("my_star", global_db.first_stars);
		language = (Language)PlayerPrefs.GetInt("locals", (int)language);
		userId = PlayerPrefs.GetString("id", string.Empty);
		isLogin = PlayerPrefs.GetString("logined", "false") == "true";
		jNation = FindNation(PlayerPrefs.GetString("jNation", "0_Null"));
		count_forEnableRankingUpload = PlayerPrefs.GetInt("upload_count", count_forEnableRankingUpload);
		isHide_inApp = PlayerPrefs.GetInt("hide_inApp", isHide_inApp ? 1 : 0) == 1;
		hasAds = PlayerPrefs.GetInt("has_ads", hasAds ? 1 : 0) == 1;

		string opened = PlayerPrefs.GetString("mirrors_open", string.Empty);
		for (int i = 0; i < opened.Length && i < isMirrorsOpen.Length; i++)
			isMirrorsOpen[i] = opened[i] == '1';

		if (PlayerPrefs.GetString("vote_day") == DateTime.Now.ToString("yyyy_M_d"))
			count_forEnableVote = PlayerPrefs.GetInt("vote_count", count_forEnableVote);

		long ticks;
		if (long.TryParse(PlayerPrefs.GetString("gift_start"), out ticks))
			giftStartTime = new DateTime(ticks);
		else
			giftStartTime = DateTime.Now;

		SaveUserInfo();
	}

	JNation FindNation(string nationName)
	{
		for (int i = 0; i < jNationAll.allNations.Length; i++)
		{
			if (jNationAll.allNations[i].name == nationName)
				return jNationAll.allNations[i];
		}
		return null;
	}

	public void SaveUserInfo()
	{
		PlayerPrefs.SetInt("my_star", stars);
		PlayerPrefs.SetInt("locals", (int)language);
		PlayerPrefs.SetString("id", userId);
		PlayerPrefs.SetString("logined", isLogin ? "true" : "false");
		PlayerPrefs.SetString("jNation", jNation != null ? jNation.name : "0_Null");
		PlayerPrefs.SetInt("upload_count", count_forEnableRankingUpload);
		PlayerPrefs.SetInt("vote_count", count_forEnableVote);
		PlayerPrefs.SetString("vote_day", DateTime.Now.ToString("yyyy_M_d"));
		PlayerPrefs.SetInt("hide_inApp", isHide_inApp ? 1 : 0);
		PlayerPrefs.SetInt("has_ads", hasAds ? 1 : 0);

		string opened = string.Empty;
		for (int i = 0; i < isMirrorsOpen.Length; i++)
			opened += isMirrorsOpen[i] ? "1" : "0";
		PlayerPrefs.SetString("mirrors_open", opened);
		PlayerPrefs.SetString("gift_start", giftStartTime.Ticks.ToString());
	}

	/// <summary>
	/// Adds n stars (n may be negative), saves, and tells the listeners.
	/// </summary>
	public void GetStars(int n)
	{
		stars += n;
		SaveUserInfo();
		if (onUserInfoChanged != null)
			onUserInfoChanged(n);
	}

	public void StartCountDownForGift(DateTime start, float duration)
	{
		giftStartTime = start;
		durationForGiftInSec = duration;
		SaveUserInfo();
	}
}
