/*
 * Receives the billing plugin's events while enabled and, on a successful purchase, credits stars
 * chosen by product id and turns ads off. Handlers are attached in OnEnable and detached in
 * OnDisable, so this component is called only while it is enabled. Most handlers only log;
 * purchaseSucceededEvent changes the user object named 0_user, shows a thank-you alert and saves.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Prime31;


public class GoogleIABEventListener : MonoBehaviour
{
	public JLangObj jlang_thank;
	public JLangObj jlang_msg_thankForPurchase;

	/// <summary>
	/// Star amount of the latest purchase, set by the product switch in purchaseSucceededEvent.
	/// </summary>
	int stars_purchased;
	
	void OnEnable()
	{
		// 빌링 메니저에서 리스너로 전해주는 여러 콜백들을 사용합니다
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	/// <summary>
	/// Removing exactly the handlers added in OnEnable stops the static events from calling this
	/// component after it is disabled or destroyed.
	/// </summary>
	void OnDisable()
	{
		// 리스너가 작동을 끝낸 경우 콜백들의 사용을 멈춤니다
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	
	void billingSupportedEvent()
	{
		Debug.Log("billingSupportedEvent");
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );
		
		// Each product id maps to a fixed star count, e.g. "2500won" adds 300 stars.
		switch(purchase.productId)
		{
		case "1000won":
			stars_purchased = 100;
			break;
		case "1800won":
			stars_purchased = 200;
			break;
		case "2500won":
			stars_purchased = 300;
			break;
		case "3000won":
			stars_purchased = 400;
			break;
		case "3500won":
			stars_purchased = 500;
			break;
		default:
			break;
		}

		User user = GameObject.Find("0_user").GetComponent<User>();
		user.stars += stars_purchased;
		// A successful purchase clears hasAds, which the banner code checks on Start before
		// requesting ads.
		user.hasAds = false;
		
		// The alert's callback is empty, so closing it triggers nothing more.
		JUI.instance.ShowAlert(jlang_thank.GetString(), jlang_msg_thankForPurchase.GetString(), (() => {}));
		
		// The amount was already added to user.stars above, and GetStars is called with 0;
		// SaveUserInfo runs last so what is saved includes both the new stars and the cleared ad
		// flag.
		user.GetStars(0);
		user.SaveUserInfo();
		
	}
	
	
	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}
}
