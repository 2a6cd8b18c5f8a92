using UnityEngine;

public class AdmobManager : MonoBehaviour {
	
	public string publisherId;
	
	void Awake()
	{
		JDebug.Log(this, "애드몹 초기화");
		AdMobAndroid.init(publisherId);
	}
	
	public void RequestAds()
	{
		AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
	}
}
