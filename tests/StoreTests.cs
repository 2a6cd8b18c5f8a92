/*
 * Reaches the store from the title through the photo scene and the user bar. It then checks the
 * listed items, purchases through the billing test hooks, ad banners and the store's other
 * buttons. Here an unmarked product fails and raises purchaseFailedEvent, while one marked with
 * markPaidForTest adds its stars, removes ads, thanks the player and saves. Event listeners are
 * attached only around the steps they watch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>
	/// Starts a new run and waits one second for each scene load on the way to the store.
	/// </summary>
	static void ToStore()
	{
		Play.Start();
		Play.Do("click 0_manager onclick_to_pic", "wait 1", "click Userbar Onclick_to_Shop", "wait 1");
	}

	[Fact]
	public void TheStoreShowsItsItemsAndABuyThatWasNotPaidFails()
	{
		ToStore();
		ShopItem[] items = Engine.ActiveObjects().Select(g => g.GetComponent<ShopItem>()).Where(i => i != null).ToArray();
		Assert.Equal(5, items.Length);
		// The first listed item is checked for its name, price, currency label and star count.
		Assert.Equal(("100 stars", "1000", "won", "100"), (items[0].text3d_itemName.text, items[0].lb_price.text, items[0].lb_monetaryUnit.text, items[0].lb_stars.text));

		string failed = null;
		System.Action<string> listener = e => failed = e;
		GoogleIABManager.purchaseFailedEvent += listener;
		Play.Do("click ShopItem_1000won OnClick_this", "wait 1");
		GoogleIABManager.purchaseFailedEvent -= listener;
		Assert.NotNull(failed);
		// A failed purchase leaves the stars at first_stars and keeps ads on.
		Assert.Equal(global_db.first_stars, Play.User.stars);
		Assert.True(Play.User.hasAds);

		// With in-app items hidden, the next visit to the store leaves out the 1000won item.
		Play.User.isHide_inApp = true;
		Play.Do("click Userbar OnClick_back", "wait 1", "click Userbar Onclick_to_Shop", "wait 1");
		Assert.Null(Host.Find("ShopItem_1000won"));
	}

	[Fact]
	public void APaidPurchaseAddsTheProductsStarsRemovesAdsThanksAndSaves()
	{
		ToStore();
		GoogleIAB.markPaidForTest("2500won");
		Play.Do("click ShopItem_2500won OnClick_this", "wait 1");
		User user = Play.User;
		// 2500won adds 300 stars: 10 + 300 = 310, which is also shown on the label and saved under
		// my_star.
		Assert.Equal(global_db.first_stars + 300, user.stars);
		Assert.False(user.hasAds);
		Assert.Equal("Thank you for your purchase!", Play.Alert());
		Assert.Equal("310", Play.Get<UILabel>("lb_mystar").text);
		Assert.Equal(310, PlayerPrefs.GetInt("my_star"));

		int banners = AdMobAndroid.bannersRequested;
		Play.Do("click JpopupAlert OnClick_Ok", "wait 1", "click Userbar OnClick_back", "wait 1", "click Userbar Onclick_to_Shop", "wait 1");
		// Without ads, returning to the store requests no further banner.
		Assert.Equal(banners, AdMobAndroid.bannersRequested);
		Play.Do("click ShopItem_2500won OnClick_this", "wait 1");
		// Buying the same product a second time leaves the count at 310.
		Assert.Equal(310, user.stars);
	}

	[Fact]
	public void BillingAndAdsStartWithTheStore()
	{
		int banners = AdMobAndroid.bannersRequested;
		int skus = 0;
		System.Action<System.Collections.Generic.List<GooglePurchase>, System.Collections.Generic.List<GoogleSkuInfo>> listener = (p, s) => skus = s.Count;
		GoogleIABManager.queryInventorySucceededEvent += listener;
		ToStore();
		GoogleIABManager.queryInventorySucceededEvent -= listener;
		// Opening the store runs an inventory query that reports four SKUs, and requests exactly
		// one banner.
		Assert.Equal(4, skus);
		Assert.Equal("pub-0000000000000000", AdMobAndroid.publisherId);
		Assert.Equal(banners + 1, AdMobAndroid.bannersRequested);
	}

	[Fact]
	public void ItsButtonsGiveStarsAndInstructionsAndBackReturns()
	{
		ToStore();
		// This button buys the 1800won product directly and adds 200 stars.
		Play.Do("click 0_manager OnClick_purchase ShopItem_1800won", "wait 1");
		Assert.Equal(global_db.first_stars + 200, Play.User.stars);
		Assert.Equal("Thank you for your purchase!", Play.Alert());
		// The ranking-upload button shows an explanation, and OK then sends the player to the
		// gallery.
		Play.Do("click JpopupAlert OnClick_Ok", "wait 1", "click 0_manager OnClick_uploadRanking", "wait 1");
		Assert.Equal("Upload your photos to the ranking from the gallery to get stars.", Play.Alert());
		Play.Do("click JpopupAlert OnClick_Ok", "wait 1");
		Assert.Equal("3_Gallery", Application.loadedLevelName);

		ToStore();
		Play.Do("click 0_manager OnClick_sendPhotos", "wait 1");
		Assert.Equal("Share your photos from the gallery to get stars.", Play.Alert());
		Play.Do("click JpopupAlert OnClick_Ok", "wait 1");
		Assert.Equal("3_Gallery", Application.loadedLevelName);

		ToStore();
		Play.Do("key escape", "wait 1");
		Assert.Equal("2_Pic", Application.loadedLevelName);
	}
}
