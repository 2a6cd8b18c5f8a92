/*
 * Drives the mirror scene through typed commands and checks scrolling, unlocking with stars, the
 * camera, and taking, saving and sharing photos. It also covers uploading a photo to the ranking.
 * ToMirrors starts each test from a fresh data folder and keeps that folder in the static data, so
 * a test can restart the program on it and check what was saved. TakePhoto builds on ToMirrors by
 * opening Mirror1 and taking a picture, the starting point of the photo tests. Saved photos are
 * counted as the .jpg files directly in Root.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MirrorTests
{
	static string data;
	/// <summary>
	/// Root is valid only after ToMirrors has set data.
	/// </summary>
	static string Root { get { return Path.Combine(data, global_db.Save_Folder_Name); } }

	static void ToMirrors()
	{
		data = Play.Start();
		// The four-second wait lets the mirrors finish flying in before a test touches them.
		Play.Do("click 0_manager onclick_to_pic", "wait 4");
	}

	static Mirror Mirror(int id) { return Play.Get<Mirror>("Mirror" + id); }
	static SceneManager_mainJ Manager { get { return Play.Get<SceneManager_mainJ>("0_manager"); } }
	/// <summary>
	/// The list's vertical scroll offset, which rests between 9 and 10.
	/// </summary>
	static float ListY { get { return JList3d.instance.transform.localPosition.y; } }

	// Mirror 1 opened, photo taken.
	static void TakePhoto()
	{
		ToMirrors();
		Play.Do("tap Mirror1", "wait 3", "click 0_manager OnClick_TakePhoto", "wait 3");
	}

	static string[] Photos() { return Directory.GetFiles(Root, "*.jpg"); }

	[Fact]
	public void MirrorsFlyInAndADragScrollsWithInertiaAndSpringsBackInsideTheBounds()
	{
		ToMirrors();
		Assert.Equal(6, JList3d.instance.listItems.Length);
		Assert.Equal(new Vector3(1.6f, -2f, -5f), JList3d.instance.listItems[5].transform.localPosition);
		Assert.Equal(9f, ListY, 3);

		// A short drag releases above 9.2, and the list keeps moving the same way for a while. It
		// then settles inside the 9 to 10 range.
		Play.Do("drag 0 150");
		float released = ListY;
		Assert.True(released > 9.2f);
		Play.Do("wait 0.3");
		Assert.True(ListY > released);
		Play.Do("wait 3");
		Assert.InRange(ListY, 9f, 10f);

		// A long drag on a mirror pins the list at the bound of 10. Repeated drags the other way
		// leave it below 9 right after release, and it then springs back to exactly 9. The scene
		// stays in list view rather than opening a mirror.
		Play.Do("drag 0 800 Mirror5", "wait 3");
		Assert.Equal(10f, ListY, 3);
		Play.Do("drag 0 -800 Mirror2", "wait 3", "drag 0 -800 Mirror2");
		Assert.True(ListY < 9f);
		Play.Do("wait 3");
		Assert.Equal(9f, ListY, 3);
		Assert.Equal(SceneManager_mainJ.State.ListView, Manager.currentState);
	}

	[Fact]
	public void ALockedMirrorTakesItsStarsOneByOneAndStaysUnlocked()
	{
		ToMirrors();
		User user = Play.User;
		Play.Do("tap Mirror5", "wait 1");
		Assert.True(Play.Shown("JpopupDialog"));
		Play.Do("click JpopupDialog OnClick_no", "wait 1");

		// With 15 extra stars the popup asks 20 for Mirror4. Stars are taken one at a time, so
		// half a second in, the count is still between the old and the final value. After three
		// seconds all 20 are gone, leaving 5.
		user.GetStars(15);
		Assert.True(Mirror(4).isLocked);
		Play.Do("tap Mirror4", "wait 1");
		Assert.Equal("20", Play.Get<JpopupTakeStar>("JpopupTakeStar").text3d_starCount.text);
		Play.Do("click JpopupTakeStar OnClick_Yes", "wait 0.5");
		Assert.InRange(user.stars, 6, 24);
		Play.Do("wait 3");
		Assert.Equal(5, user.stars);
		Assert.False(Mirror(4).isLocked);
		// One flag per mirror, in order: the first four are open and the last two locked.
		Assert.Equal("111100", PlayerPrefs.GetString("mirrors_open"));

		// Restarting on the same data folder checks that the unlock was saved.
		Play.Start(data);
		Play.Do("click 0_manager onclick_to_pic", "wait 4");
		Assert.False(Mirror(4).isLocked);
		Assert.True(Mirror(5).isLocked);
	}

	[Fact]
	public void AnOpenedMirrorShowsTheFrontCameraAndChangeCameraSwitchesDeviceAndMesh()
	{
		ToMirrors();
		Play.Do("tap Mirror1", "wait 3");
		Mirror mirror = Mirror(1);
		// The global qualifier is needed because inside this class Mirror names the helper method.
		Assert.Equal(global::Mirror.State.CloseUp, mirror.currentState);
		Assert.Equal(new Vector3(0f, 0.037f, -1.72f), mirror.transform.position);
		Assert.Equal(-400f, Manager.uiPanel_takePhoto.transform.localPosition.y, 1);
		// The mirror's material shows the live camera feed. Changing camera swaps both the device
		// and the mesh.
		WebCamTexture cam = (WebCamTexture)mirror.mirrorObj.renderer.material.mainTexture;
		Assert.True(cam.isPlaying);
		Assert.Equal("Front Camera", cam.deviceName);
		Assert.Same(mirror.mirrorMesh_front, mirror.mirrorObj.GetComponent<MeshFilter>().mesh);

		Play.Do("click 0_manager OnClick_changeCam");
		Assert.Equal("Back Camera", ((WebCamTexture)mirror.mirrorObj.renderer.material.mainTexture).deviceName);
		Assert.Same(mirror.mirrorMesh_backward, mirror.mirrorObj.GetComponent<MeshFilter>().mesh);
	}

	[Fact]
	public void TakingAPhotoWritesTheListThumbnailAndTypedTextBecomesWrapped3DText()
	{
		TakePhoto();
		// Taking the photo writes a file named 1 under temp; the restart at the end checks that
		// Mirror1 then shows it.
		Assert.True(File.Exists(Path.Combine(Root, "temp", "1")));
		Assert.Equal("Default Take", Manager.cameraShutter.animation.playing);
		Assert.True(Manager.waterMark.activeSelf);
		Assert.Equal(-400f, Manager.uiPanel_after_takePhoto.transform.localPosition.y, 1);
		Assert.Equal(SceneManager_mainJ.State.AfterTakePic, Manager.currentState);
		Assert.True(JInput_Text3D.instance.isAvailable);

		Play.Do("type A long line of text for the photo", "wait 2");
		string[] lines = JInput_Text3D.instance.Writen_text3D.GetComponent<TextMesh>().text.Split('\n');
		// Wrapping only inserts '\n', so joining the lines gives back the typed text. Every line,
		// at 0.05 units per character, must fit the target width.
		Assert.Equal("A long line of text for the photo", string.Concat(lines));
		Assert.True(lines.Length > 1);
		Assert.All(lines, l => Assert.True(l.Length * 0.05f <= JInput_Text3D.instance.target_3dText_Width));
		// New typing replaces the earlier text rather than adding to it.
		Play.Do("type A long line of text for the photo again", "type hi", "wait 2");
		Assert.Equal("hi", JInput_Text3D.instance.Writen_text3D.GetComponent<TextMesh>().text);

		Play.Start(data);
		Play.Do("click 0_manager onclick_to_pic", "wait 4");
		// After a restart Mirror1 no longer shows the plain unlocked image, since its saved
		// thumbnail is loaded instead.
		Assert.NotSame(Mirror(1).img_unlocked, Mirror(1).mirrorObj.renderer.material.mainTexture);
	}

	[Fact]
	public void SaveWritesThePhotoAndAQuarterThumbnailAndAsksBeforeSavingAgain()
	{
		TakePhoto();
		Play.Do("click 0_manager OnClick_SavePhoto", "wait 1");
		string photo = Assert.Single(Photos());
		// The photo is named mm plus digits with .jpg, and its thumbnail sits beside it under the
		// same name without the extension.
		Assert.Matches("^mm[0-9]+\\.jpg$", Path.GetFileName(photo));
		Texture2D image = new Texture2D(2, 2), thumb = new Texture2D(2, 2);
		image.LoadImage(File.ReadAllBytes(photo));
		thumb.LoadImage(File.ReadAllBytes(photo.Replace(".jpg", "")));
		// The image spans the full width and the band between 20% and 80% of the height. For a
		// 1000-pixel-high screen that is 800 - 200 = 600 rows. The thumbnail is a quarter of each
		// side.
		Assert.Equal((Screen.width, (int)(Screen.height * 0.8f) - (int)(Screen.height * 0.2f)), (image.width, image.height));
		Assert.Equal((image.width / 4, image.height / 4), (thumb.width, thumb.height));

		// Saving the same photo again asks first: no keeps one file, yes writes a second. After
		// returning to take a new photo, a save writes without asking.
		Play.Do("click 0_manager OnClick_SavePhoto", "wait 1");
		Assert.True(Play.Shown("JpopupDialog"));
		Play.Do("click JpopupDialog OnClick_no", "wait 1");
		Assert.Single(Photos());
		Play.Do("click 0_manager OnClick_SavePhoto", "wait 1", "click JpopupDialog OnClick_yes", "wait 1");
		Assert.Equal(2, Photos().Length);

		Play.Do("click 0_manager OnClick_ReturnToTakePhoto", "wait 1");
		Assert.Equal(SceneManager_mainJ.State.BeforeTakePic, Manager.currentState);
		Assert.False(Manager.waterMark.activeSelf);
		Play.Do("click 0_manager OnClick_SavePhoto", "wait 1");
		Assert.False(Play.Shown("JpopupDialog"));
		Assert.Equal(3, Photos().Length);

		// Escape leads back to the list, and Mirror1 returns to its slot at (-1.6, 0, -5).
		Play.Do("key escape", "wait 2");
		Assert.Equal(SceneManager_mainJ.State.ListView, Manager.currentState);
		Assert.Equal(global::Mirror.State.OnList, Mirror(1).currentState);
		Assert.Equal(new Vector3(-1.6f, 0f, -5f), Mirror(1).transform.localPosition);
	}

	[Fact]
	public void ShareGivesTwoStarsOnlyWhenTheSentBytesGrowPastMinBytes()
	{
		TakePhoto();
		// With a threshold of 10,000,000 bytes no star popup comes, even after 13 seconds. Pause
		// and resume stand for leaving the app to share and coming back. Sharing saves the photo
		// once.
		JShare.instance.min_bytes = 10000000;
		Play.Do("click 0_manager OnClick_share", "pause", "resume", "wait 13");
		Assert.False(Play.Shown("JpopupGiveStar"));
		Assert.Single(Photos());

		// With a 1000-byte threshold the share counts without saving a second file. Confirming the
		// popup adds two stars to the starting count.
		JShare.instance.min_bytes = 1000;
		Play.Do("click 0_manager OnClick_share", "pause", "resume", "wait 1");
		Assert.Single(Photos());
		Assert.Equal("Thank you for sharing!", Play.Get<JpopupGiveStar>("JpopupGiveStar").text3d_msg.text.Replace("\n", ""));
		Play.Do("click JpopupGiveStar OnClick_Ok", "wait 3");
		Assert.Equal(global_db.first_stars + 2, Play.User.stars);
	}

	[Fact]
	public void RegisterToRankingNeedsUploadsLeftThenUploadsSpendsOneAndOpensTheRanking()
	{
		TakePhoto();
		User user = Play.User;
		user.isLogin = true;
		user.userId = "ranker" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
		// With no uploads left, an alert blocks the upload. After a failing URL the count stays at
		// 1, so an upload is spent only on success.
		user.count_forEnableRankingUpload = 0;
		Play.Do("click 0_manager OnClick_registRanking", "wait 1");
		Assert.Equal("You have no ranking uploads left.", Play.Alert());
		Play.Do("click JpopupAlert OnClick_Ok", "wait 1");

		user.count_forEnableRankingUpload = 1;
		JUpload.instance.url_forImgUpload = global_db.upload_img_php.Replace("upload_user_image", "missing");
		Play.Do("click 0_manager OnClick_registRanking", "wait 1");
		Assert.Equal("network error", Play.Toast());
		Assert.False(Play.Shown("JpopupGiveStar"));
		Assert.Equal(1, user.count_forEnableRankingUpload);

		JUpload.instance.url_forImgUpload = global_db.upload_img_php;
		// A successful upload spends the last upload, awards two stars and opens 4_Rank, where the
		// user's id appears in a label.
		Play.Do("click 0_manager OnClick_registRanking", "wait 1");
		Assert.Equal(0, user.count_forEnableRankingUpload);
		Assert.Equal(2, Photos().Length);
		Play.Do("click JpopupGiveStar OnClick_Ok", "wait 4");
		Assert.Equal(global_db.first_stars + 2, user.stars);
		Assert.Equal("4_Rank", Application.loadedLevelName);
		Play.Do("wait 2");
		Assert.Contains(Engine.ActiveObjects(), g => g.GetComponent<UILabel>() != null && g.GetComponent<UILabel>().text == user.userId);
	}
}
