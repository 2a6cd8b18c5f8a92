/*
 * Checks the User profile: what it writes to PlayerPrefs, what comes back after a restart on the
 * same data folder, the change event from GetStars, and the gift countdown. No explicit save call
 * is made, yet the restart reads every value back. The last test rewinds the countdown so the gift
 * falls due at once, with an alert already open.
 */
using System;
using UnityEngine;
using Xunit;

public class UserTests
{
	[Fact]
	public void SavedProfileSurvivesARestartUnderTheKeysOthersRead()
	{
		string data = Play.Start();
		User user = Play.User;
		// Fresh data starts at first_stars, and the unset nation is saved as "0_Null".
		Assert.Equal(global_db.first_stars, user.stars);
		Assert.Equal("0_Null", PlayerPrefs.GetString("jNation"));

		user.language = User.Language.Korean;
		user.userId = "alice1";
		user.isLogin = true;
		user.jNation = user.jNationAll.allNations[1];
		user.isMirrorsOpen[4] = true;
		user.GetStars(4);

		// 10 + 4 = 14. Korean is stored under locals as 0, and the nation at index 1 is saved as
		// "Korea" and restored with code KR.
		Assert.Equal(14, PlayerPrefs.GetInt("my_star"));
		Assert.Equal(0, PlayerPrefs.GetInt("locals"));
		Assert.Equal("alice1", PlayerPrefs.GetString("id"));
		Assert.Equal("true", PlayerPrefs.GetString("logined"));
		Assert.Equal("Korea", PlayerPrefs.GetString("jNation"));

		Play.Start(data);
		user = Play.User;
		Assert.Equal(14, user.stars);
		Assert.Equal(User.Language.Korean, user.language);
		Assert.True(user.isLogin);
		Assert.Equal("alice1", user.userId);
		Assert.Equal("KR", user.jNation.NationCode);
		// Only index 4 was set here, yet the first three also come back open.
		Assert.Equal(new[] { true, true, true, false, true, false }, user.isMirrorsOpen);
	}

	[Fact]
	public void GetStarsTellsTheUserBar()
	{
		Play.Start();
		int told = 0;
		// The handler receives the change passed to GetStars, not the new total.
		User.UserInfoChangedHandler listener = n => told = n;
		User.onUserInfoChanged += listener;
		Play.User.GetStars(-3);
		User.onUserInfoChanged -= listener;

		Assert.Equal(-3, told);
		// 10 − 3 = 7.
		Assert.Equal("7", Play.Get<UILabel>("lb_mystar").text);
	}

	[Fact]
	public void TimeGiftIsOfferedAtZeroAwardsItsStarsAndRestarts()
	{
		Play.Start();
		User user = Play.User;
		Assert.True(user.leftTimeForGift > user.durationForGiftInSec - 10f);
		// A start time one full duration in the past leaves 0 seconds.
		user.StartCountDownForGift(DateTime.Now.AddSeconds(-user.durationForGiftInSec), user.durationForGiftInSec);
		Assert.Equal(0f, user.leftTimeForGift);

		// The gift falls due while an alert is open, and the gift popup appears only after OK.
		JUI.instance.ShowAlert("title", "message");
		Play.Do("wait 1", "click JpopupAlert OnClick_Ok", "wait 1");
		Assert.True(Play.Shown("JpopupGiveStar"));

		Play.Do("click JpopupGiveStar OnClick_Ok", "wait 3");
		Assert.Equal(global_db.first_stars + user.starsPerTimeGift, user.stars);
		// Claiming the gift adds starsPerTimeGift and restarts the countdown near its full length.
		Assert.True(user.leftTimeForGift > user.durationForGiftInSec - 10f);
		Assert.False(Play.Shown("JpopupGiveStar"));
	}
}
