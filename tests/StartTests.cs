/*
 * Plays the game from its first scene using scripted clicks, keys and waits. It checks which scene
 * is loaded, what the title, user bar and popups show, and what is stored in PlayerPrefs.
 * Play.Start returns a data folder, and passing that folder back starts again on the same data,
 * which the attendance test uses to stand in for later launches. Day builds the per-date key that
 * attendance reads, so a test can mark today or yesterday.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstSceneLoadsTheTitleWhoseButtonsReachTheScenesWithOneUserKept()
	{
		Play.Start();
		Play.Do("wait 1");
		Assert.Equal("1_Title", Application.loadedLevelName);
		User user = Play.User;
		// Once the title has settled, the bottom buttons are expected at y −280.
		Assert.Equal(-280f, GameObject.Find("bottom_btns").transform.localPosition.y, 1);

		Play.Do("click 0_manager onclick_to_rank", "wait 1");
		Assert.Equal("4_Rank", Application.loadedLevelName);
		// Entering a scene records the scene it came from, and escape then returns there.
		Assert.Equal("1_Title", user.previousScene);
		Play.Do("key escape", "wait 1");
		Assert.Equal("1_Title", Application.loadedLevelName);

		Play.Do("click 0_manager onclick_to_pic", "wait 1");
		Assert.Equal("2_Pic", Application.loadedLevelName);
		Play.Do("key escape", "wait 1", "click 0_manager onclick_to_gallery", "wait 1");
		Assert.Equal("3_Gallery", Application.loadedLevelName);
		Assert.Same(user, Play.User);
		// Exactly one 0_user may be active after several scene changes.
		Assert.Single(Engine.ActiveObjects(), g => g.name == "0_user");
	}

	static string Day(int daysAgo)
	{
		// Steps back in 24-hour units. The key uses year_month_day without zero padding, so month
		// 3, day 5 ends in "_3_5".
		DateTime d = DateTime.Now.AddHours(-24 * daysAgo);
		return d.Year + "_" + d.Month + "_" + d.Day;
	}

	[Fact]
	public void AttendanceCountsConsecutiveDaysAndShowsTodaysAndTomorrowsGifts()
	{
		string data = Play.Start();
		Play.Do("wait 2");
		// On first launch the streak is 1, the popup is at y 0, and it shows today's gift 1 and
		// tomorrow's gift 2.
		Assert.Equal(1, PlayerPrefs.GetInt("continue_day"));
		Assert.Equal("1", Play.Get<TextMesh>("tm_title").text);
		Assert.Equal("2", Play.Get<TextMesh>("tm_msg").text);
		Assert.Equal(0f, GameObject.Find("popup_attend").transform.localPosition.y, 1);

		// A second start on the same day shows no popup (it stays at y 560) and leaves the count
		// at 1.
		Play.Start(data);
		Play.Do("wait 2");
		Assert.Equal(1, PlayerPrefs.GetInt("continue_day"));
		Assert.Equal(560f, GameObject.Find("popup_attend").transform.localPosition.y, 1);

		// Today not yet attended, yesterday attended and a streak of 6 continue the streak to 7.
		// At that point both gifts read 10.
		PlayerPrefs.SetString(Day(0), "false");
		PlayerPrefs.SetString(Day(1), "true");
		PlayerPrefs.SetInt("continue_day", 6);
		Play.Start(data);
		Play.Do("wait 2");
		Assert.Equal(7, PlayerPrefs.GetInt("continue_day"));
		Assert.Equal("10", Play.Get<TextMesh>("tm_title").text);
		Assert.Equal("10", Play.Get<TextMesh>("tm_msg").text);

		// With neither day attended the streak resets to 1. No wait is needed, since Start has
		// already written the count.
		PlayerPrefs.SetString(Day(0), "false");
		PlayerPrefs.SetString(Day(1), "false");
		Play.Start(data);
		Assert.Equal(1, PlayerPrefs.GetInt("continue_day"));
	}

	[Fact]
	public void UserBarShowsStarsAndCountdownAndItsButtonsGoToTheStoreAndBack()
	{
		Play.Start();
		Play.Do("wait 1.5");
		// The user bar shows 10 stars, and the countdown label starts with "0 : 0 : 5".
		Assert.Equal("10", Play.Get<UILabel>("lb_mystar").text);
		Assert.StartsWith("0 : 0 : 5", Play.Get<UILabel>("lb_TimeRemain").text);

		Play.Do("click 0_manager onclick_to_pic", "wait 1", "click Userbar Onclick_to_Shop", "wait 1");
		Assert.Equal("5_Store", Application.loadedLevelName);
		// The store records 2_Pic as the previous scene, so back returns there.
		Assert.Equal("2_Pic", Play.User.previousScene);
		Play.Do("click Userbar OnClick_back", "wait 1");
		Assert.Equal("2_Pic", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeDoesWhatEachSceneSays()
	{
		string data = Play.Start();
		// Escape on the title asks before quitting: No keeps the game running, and Yes requests a
		// quit.
		Play.Do("key escape", "wait 1");
		Assert.True(Play.Shown("JpopupDialog"));
		Play.Do("click JpopupDialog OnClick_no", "wait 1");
		Assert.False(Application.quitRequested);
		Play.Do("key escape", "wait 1", "click JpopupDialog OnClick_yes");
		Assert.True(Application.quitRequested);

		// With no photos, the gallery button shows an alert, and OK on it leads to 2_Pic.
		Play.Do("wait 1", "click 0_manager onclick_to_gallery", "wait 1", "click JpopupAlert OnClick_Ok", "wait 1");
		Assert.Equal("2_Pic", Application.loadedLevelName);
		// A photo saved in the save folder lets the gallery open.
		Play.Photo(System.IO.Path.Combine(data, global_db.Save_Folder_Name), "mm1", 0);
		Play.Do("wait 1", "click 0_manager OnClick_toGallery", "wait 2");
		Assert.Equal("3_Gallery", Application.loadedLevelName);
		Play.Do("key escape", "wait 1");
		Assert.Equal("2_Pic", Application.loadedLevelName);
		// After the wait, escape from 2_Pic goes back to the title.
		Play.Do("wait 4", "key escape", "wait 1");
		Assert.Equal("1_Title", Application.loadedLevelName);
	}

	[Fact]
	public void PopupsOpenAnswerTheirButtonsAndClose()
	{
		Play.Start();
		Play.Do("wait 1");
		User user = Play.User;
		bool ok = false;
		// The callback must run when OK is clicked.
		JUI.instance.ShowAlert("title", "message", () => ok = true);
		Play.Do("wait 1");
		Assert.True(JUI.instance.isBusy);
		Assert.Equal("message", Play.Get<TextMesh>("text_msg").text);
		Play.Do("click JpopupAlert OnClick_Ok", "wait 1");
		Assert.True(ok);
		Assert.False(Play.Shown("JpopupAlert"));
		Assert.False(JUI.instance.isBusy);

		JUI.instance.ShowToast("hello", 1f);
		Play.Do("wait 0.5");
		Assert.True(Play.Shown("JToast"));
		Play.Do("wait 1");
		Assert.False(Play.Shown("JToast"));

		JUI.instance.ShowLoadingPopup();
		Play.Do("wait 0.5");
		Assert.True(Play.Shown("JpopupLoading"));
		JUI.instance.HideLoadingPopup();
		Play.Do("wait 1");
		Assert.False(Play.Shown("JpopupLoading"));

		// Taking 3 of 10 stars leaves 7. The popup is also given the user object and the method
		// name "SaveUserInfo".
		JUI.instance.ShowTakeStarPopup(3, user.gameObject, "SaveUserInfo");
		Play.Do("wait 1", "click JpopupTakeStar OnClick_Yes", "wait 3");
		Assert.Equal(7, user.stars);
		Assert.False(Play.Shown("JpopupTakeStar"));

		// Giving 2 stars brings the count to 9.
		JUI.instance.ShowGiveStarsPopup(JpopupGiveStar.Type.BuyStar, 2);
		Play.Do("wait 1", "click JpopupGiveStar OnClick_Ok", "wait 3");
		Assert.Equal(9, user.stars);
		Assert.False(Play.Shown("JpopupGiveStar"));

		// 30 exceeds the 9 stars held, so a dialog offers the store. Line breaks are removed
		// before the text is compared, and Yes loads the store without touching the stars.
		JUI.instance.ShowTakeStarPopup(30, user.gameObject, "SaveUserInfo");
		Play.Do("wait 1");
		Assert.Equal("You have not enough stars. Go to the store?", Play.Get<TextMesh>("text3d_message").text.Replace("\n", ""));
		Play.Do("click JpopupDialog OnClick_yes", "wait 1");
		Assert.Equal("5_Store", Application.loadedLevelName);
		Assert.Equal(9, user.stars);
	}
}
