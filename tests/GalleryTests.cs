/*
 * Plays the gallery scene over made-up saved photos through Play's scripted steps. It checks the
 * 3D list's pages and its sliding window of page buttons, a tapped photo's close-up, and deleting
 * from it. It also checks sharing, ranking uploads that need a login, and the buttons to other
 * scenes. ToGallery opens the scene and sets root; the helpers read the shown items, buttons and
 * arrows.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GalleryTests
{
	/// <summary>
	/// Saved-photo folder of the latest ToGallery, used to check that deleted files are gone.
	/// </summary>
	static string root;

	// The gallery scene over n saved photos; photo i is i seconds old, so "mm0" is the newest.
	static void ToGallery(int photos)
	{
		string data = Play.Start();
		root = Path.Combine(data, global_db.Save_Folder_Name);
		for (int i = 0; i < photos; i++) Play.Photo(root, "mm" + i, i);
		Play.Do("click 0_manager onclick_to_gallery", "wait 3");
	}

	static string[] Shown()
	{
		return JList3d.instance.listItems.Select(g => Path.GetFileName(g.GetComponent<GalleryItem>().m_thumbPath)).ToArray();
	}

	static string[] Buttons()
	{
		// Each button reads as its page number, with * added when its selected background is
		// active, e.g. "2*".
		return JList3d_paging.instance.root_btns_paging.Cast<Transform>().Where(t => t != null)
			.Select(t => t.GetComponent<JList3d_pagingItem>())
			.Select(b => b.pageNo + (b.sprite_bgSelected.activeSelf ? "*" : "")).ToArray();
	}

	static string Arrows() { return (JList3d_paging.instance.btn_left.activeSelf ? "<" : "") + (JList3d_paging.instance.btn_right.activeSelf ? ">" : ""); }

	static SceneManager_gallery Manager { get { return Play.Get<SceneManager_gallery>("0_manager"); } }

	[Fact]
	public void PagesFlyInAndPageButtonsAndArrowsLoadTheirPage()
	{
		ToGallery(65);
		Assert.Equal(Enumerable.Range(0, 15).Select(i => "mm" + i), Shown());
		// 65 photos make 5 pages of 15, 15, 15, 15 and 5, but only 4 buttons show at a time, so
		// only the right arrow is on.
		Assert.Equal(new[] { "1*", "2", "3", "4" }, Buttons());
		Assert.Equal(">", Arrows());

		Play.Do("click btn_paging#2 OnClick_this", "wait 3");
		Assert.Equal("mm15", Shown()[0]);
		Assert.Equal(new[] { "1", "2*", "3", "4" }, Buttons());

		Play.Do("click JList3d_paging OnClick_right", "wait 3");
		// The right arrow shifts the button window by one page and leaves page 2 selected. Page 5
		// now has a button, so the right arrow hides and the left one shows.
		Assert.Equal(new[] { "2*", "3", "4", "5" }, Buttons());
		Assert.Equal("<", Arrows());
		Play.Do("click btn_paging#4 OnClick_this", "wait 3");
		// Button #4 in the window 2 to 5 is page 5, which holds photos 60 to 64.
		Assert.Equal(new[] { "mm60", "mm61", "mm62", "mm63", "mm64" }, Shown());
		Assert.Equal(new[] { "2", "3", "4", "5*" }, Buttons());

		Play.Do("click JList3d_paging OnClick_left", "wait 3");
		// Left shifts the window back to 1 to 4, and page 4 becomes selected and loaded; its first
		// photo is mm45, at (4 - 1) * 15.
		Assert.Equal(new[] { "1", "2", "3", "4*" }, Buttons());
		Assert.Equal("mm45", Shown()[0]);
		Assert.Equal(">", Arrows());

		GameObject[] items = JList3d.instance.listItems;
		GameObject placed = new GameObject("list_with_collider");
		placed.AddComponent<BoxCollider>();
		JList3d list = placed.AddComponent<JList3d>();
		list.manager_paging = JList3d_paging.instance;
		list.x_count = 3;
		// A second list with its own collider is initialised over the same items. Once it settles
		// in Wait, the shared paging shows a window from 2 with page 3 selected.
		list.Init(items, 65, 15, 3, 2);
		Play.Do("wait 3");
		Assert.Equal(JList3d.State.Wait, list.currentState);
		Assert.Equal(2, JList3d_paging.instance.startPageNo);
		Assert.Equal(new[] { "2", "3*", "4", "5" }, Buttons());
	}

	[Fact]
	public void ATappedPhotoClosesUpWithTheFullImageAndCloseOrEscapeReturnsIt()
	{
		ToGallery(3);
		GalleryItem item = JList3d.instance.listItems[1].GetComponent<GalleryItem>();
		Vector3 place = item.transform.localPosition;
		Play.Do("tap GalleryItem#2", "wait 1");
		Assert.Equal(SceneManager_gallery.State.CloseUpView, Manager.currentState);
		Assert.Equal(new Vector3(0f, 0.0294f, -1.72f), item.transform.position);
		// The close-up shows the full mm1.jpg. Back in the list, the texture is the thumbnail mm1
		// again, since thumbnails are saved without an extension.
		Assert.Equal("mm1.jpg", item.obj_galleryMesh.renderer.material.mainTexture.name);
		Assert.Equal(-400f, Manager.panel_forGalleryCloseUp.transform.localPosition.y, 1);

		Play.Do("click 0_manager OnClick_toListView", "wait 1");
		Assert.Equal(SceneManager_gallery.State.ListView, Manager.currentState);
		Assert.Equal(place, item.transform.localPosition);
		Assert.Equal("mm1", item.obj_galleryMesh.renderer.material.mainTexture.name);

		// Escape from the close-up only returns to the list; the scene stays 3_Gallery.
		Play.Do("tap GalleryItem#3", "wait 1", "key escape", "wait 1");
		Assert.Equal(SceneManager_gallery.State.ListView, Manager.currentState);
		Assert.Equal("3_Gallery", Application.loadedLevelName);
	}

	[Fact]
	public void DeleteRemovesThePhotoAndThumbnailAndTheLastOfAPageFallsBackToThePageBefore()
	{
		ToGallery(16);
		Play.Do("click btn_paging#2 OnClick_this", "wait 3");
		// 16 photos leave page 2 holding mm15 alone. Deleting it falls back to page 1, and the
		// second button goes.
		Assert.Equal(new[] { "mm15" }, Shown());
		Play.Do("tap GalleryItem", "wait 1", "click 0_manager OnClick_DeleteCurrentGalleryItem", "wait 3");
		Assert.False(File.Exists(Path.Combine(root, "mm15.jpg")));
		Assert.False(File.Exists(Path.Combine(root, "mm15")));
		Assert.Equal(Enumerable.Range(0, 15).Select(i => "mm" + i), Shown());
		Assert.Equal(new[] { "1*" }, Buttons());

		Play.Do("tap GalleryItem#5", "wait 1", "click 0_manager OnClick_DeleteCurrentGalleryItem", "wait 3");
		Assert.Equal(14, Shown().Length);
		// #5 is the fifth item, mm4, as the photo that is gone shows.
		Assert.DoesNotContain("mm4", Shown());
		Assert.Equal(SceneManager_gallery.State.ListView, Manager.currentState);
	}

	[Fact]
	public void TheCloseUpSharesAndRegistersToTheRanking()
	{
		ToGallery(2);
		Play.Do("tap GalleryItem", "wait 1", "click 0_manager OnClick_share", "pause", "resume", "wait 1");
		Assert.True(Play.Shown("JpopupGiveStar"));
		Play.Do("click JpopupGiveStar OnClick_Ok", "wait 3");
		User user = Play.User;
		// Sharing, with the app paused and resumed, offers the give-star popup, and its OK adds 2
		// stars.
		Assert.Equal(global_db.first_stars + 2, user.stars);

		Play.Do("click 0_manager OnClick_registRanking", "wait 1");
		Assert.True(Play.Shown("JpopupLogin"));
		string id = "g" + Guid.NewGuid().ToString("N").Substring(0, 8);
		Play.Post(global_db.join_php, "id", id, "pw", new make_Cryptography().getHashSha256("pw12"), "nation_code", "ES");
		JUpload.instance.url_forImgUpload = global_db.upload_img_php.Replace("upload_user_image", "missing");
		Play.Do("input input_id " + id, "input input_pw pw12", "click JpopupLogin Onclick_ok", "wait 2");
		Assert.Equal("network error", Play.Toast());
		// The upload to an unmapped path fails with a network toast and leaves the count at 3. The
		// retry below takes it to 2.
		Assert.Equal(3, user.count_forEnableRankingUpload);
		JUpload.instance.url_forImgUpload = global_db.upload_img_php;
		Play.Do("click 0_manager OnClick_registRanking", "wait 2");
		Assert.Equal(2, user.count_forEnableRankingUpload);
		Play.Do("click JpopupGiveStar OnClick_Ok", "wait 4", "wait 2");
		Assert.Equal("4_Rank", Application.loadedLevelName);
		// The OK after a successful upload opens the rank scene, which shows a label with the new
		// id.
		Assert.Contains(Engine.ActiveObjects(), g => g.GetComponent<UILabel>() != null && g.GetComponent<UILabel>().text == id);

		user.count_forEnableRankingUpload = 0;
		Play.Do("click 1_SceneManager_Ranking OnClick_to_gallery", "wait 3", "tap GalleryItem", "wait 1", "click 0_manager OnClick_registRanking", "wait 1");
		// With no uploads left, the register button gives this alert.
		Assert.Equal("You have no ranking uploads left.", Play.Alert());
	}

	[Fact]
	public void ItsButtonsGoToTheMirrorsAndTheRanking()
	{
		ToGallery(1);
		Play.Do("click 0_manager OnClick_toRankScene", "wait 1");
		Assert.Equal("4_Rank", Application.loadedLevelName);
		// The rank scene records the gallery as the scene it came from.
		Assert.Equal("3_Gallery", Play.User.previousScene);
		Play.Do("click 1_SceneManager_Ranking OnClick_to_gallery", "wait 2", "click 0_manager OnClick_toMirrorList", "wait 1");
		Assert.Equal("2_Pic", Application.loadedLevelName);
	}
}
