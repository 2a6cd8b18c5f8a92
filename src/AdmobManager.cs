using UnityEngine;

public class AdmobManager : MonoBehaviour {
	
	public string publisherId;
	
	void Awake()
	{
		JDebug.Log(this, "애드몹 초기화");
		AdMobAndroid.init(publisherId);
	}
	
	void Start()
	{
		// A user whose purchase removed the ads gets no banner.
		if (GameObject.Find("0_user").GetComponent<User>().hasAds)
			RequestAds();
	}
	
	public void RequestAds()
	{
		AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
	}
}
