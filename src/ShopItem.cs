/*
 * Represents one purchasable item. Start fills the 3D name text from the localized name and fills
 * the labels with price, currency and star count. A click starts a Google in-app purchase for
 * inAppItem_id.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {
	public	JLangObj	jlang_itemName;
	public string		inAppItem_id;
	public	float		price;
	public string		monetary_unit;
	public int			stars;
	
	public	bool		canRemoveAds;
	
	public	TextMesh	text3d_itemName;
	
	public	UILabel	lb_price;
	public	UILabel	lb_monetaryUnit;
	public	UILabel	lb_stars;
	// Use this for initialization
	void Start () {
		UpdateUI();
	}
	
	private	void UpdateUI() {
		text3d_itemName.text 	= jlang_itemName.GetString();
		
		// float.ToString shows 2 as "2" and 1.5 as "1.5".
		lb_price.text 			= price.ToString();
		lb_monetaryUnit.text 	= monetary_unit;
		lb_stars.text 			= stars.ToString();
	}
		
	void OnClick_this() {
		JDebug.Log(this, "inapp query");
		GoogleIAB.purchaseProduct( inAppItem_id );
	}
}
