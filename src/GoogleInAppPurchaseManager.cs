/*
 * On Start, initialises the billing plugin with a key and queries the inventory for the listed
 * product ids; results arrive through the billing events GoogleIABEventListener handles.
 */
using UnityEngine;
using Prime31;


public class GoogleInAppPurchaseManager : MonoBehaviour
{
	public string licenseKey;
	
	void Awake()
	{
	}
	
	void Start()
	{
		JDebug.Log(this, "인앱 쿼리요청");
		string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		
		GoogleIAB.init( publicKey );

	    string[] skus =
		{
			"com.prime31.testproduct", "android.test.purchased", "com.prime31.managedproduct", "com.prime31.testsubscription"
		};
		GoogleIAB.queryInventory(skus);
	}
}
