/*
 * Exercises the photo grid with its scrollbar, and the older ranking list and uploader, each wired
 * into a scene built in code. The grid test writes 13 photos with Play.Photo and lays them out
 * with Make_photo_cube. It then loads their textures through Make_photos coroutines and drags the
 * scrolled object between its bounds. The ranking tests seed the server through its join, upload
 * and vote pages before building the list or starting the upload.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OlderPartsTests
{
	[Fact]
	public void ThePhotoGridLaysThreeARowLoadsItsImagesAndScrollsWithinItsBounds()
	{
		string data = Play.Start();
		// Each Play.Photo call writes p<i>.jpg and a thumbnail p<i> with no extension. The loaded
		// textures take those names, which shows which file was read.
		string[] files = Enumerable.Range(0, 13).Select(i => Play.Photo(data, "p" + i, 0)).ToArray();
		GameObject prefab = null, photos = null, foreground = null;
		Scroll_manager scroll = null;
		Make_photos loader = null;
		Play.Scene(() =>
		{
			GameObject cam = Build.Obj("Main Camera", null, 0f, 0f, -10f);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>().orthographic = true;
			photos = Build.Obj("3_Photos");
			scroll = Build.Obj("Scrollmanager").AddComponent<Scroll_manager>();
			scroll.gameObject.AddComponent<Sliding_Effect>();
			scroll.target_obj = photos;
			Scrollbar_manager bar = Build.Obj("ScrollBar").AddComponent<Scrollbar_manager>();
			foreground = Build.Obj("Foreground", bar.gameObject);
			foreground.transform.localScale = new Vector3(1f, 0.5f, 1f);
			bar.foreground_obj = foreground;
			bar.scroll_manager = scroll;
			GameObject cube = Build.Obj("Phto_cube");
			cube.AddComponent<MeshRenderer>();
			prefab = Engine.Prefab(cube);
			loader = Build.Obj("Make_photos").AddComponent<Make_photos>();
		});
		Play.Do("wait 0.1");
		Make_photo_cube grid = new Make_photo_cube();
		grid.start(files, prefab);
		Assert.Equal(13, grid.photo_panels.Length);
		// At three panels a row, index 5 is the third panel of the second row. 13 panels take five
		// rows, and the scroll's lower bound comes out at 16.1.
		Assert.Equal(new Vector3(9.3f, 0.6f, -9.79f), grid.photo_panels[5].transform.localPosition);
		Assert.Equal(16.1f, scroll.bottom_y, 3);

		loader.StartCoroutine(loader.Load_photos(grid.photo_panels, files));
		Play.Do("wait 1");
		// Load_photos fills every panel with its thumbnail. Load_original and Load_thumbnail then
		// swap a single panel between the .jpg and the thumbnail.
		Assert.Equal("p12", grid.photo_panels[12].GetComponent<MeshRenderer>().material.mainTexture.name);
		loader.StartCoroutine(loader.Load_original(grid.photo_panels[4], files));
		Play.Do("wait 0.1");
		Assert.Equal("p4.jpg", grid.photo_panels[4].GetComponent<MeshRenderer>().material.mainTexture.name);
		loader.StartCoroutine(loader.Load_thumbnail(grid.photo_panels[4], files));
		Play.Do("wait 0.1");
		Assert.Equal("p4", grid.photo_panels[4].GetComponent<MeshRenderer>().material.mainTexture.name);

		Play.Do("wait 1");
		// At rest the grid sits at top_y. The scrollbar foreground, scaled to half height, sits at
		// +0.25 and reaches -0.25 at the bottom bound: (1 - 0.5) / 2 either way.
		Assert.Equal(scroll.top_y, photos.transform.position.y, 3);
		Assert.Equal(0.25f, foreground.transform.localPosition.y, 3);
		// A small drag stays within bounds, and a large reverse drag springs back to top_y. Two
		// large forward drags stop at bottom_y.
		Play.Do("drag 0 100", "wait 2");
		Assert.InRange(photos.transform.position.y, scroll.top_y + 0.5f, scroll.bottom_y);
		Play.Do("drag 0 -400", "wait 2");
		Assert.InRange(photos.transform.position.y, scroll.top_y - 0.05f, scroll.top_y + 0.05f);
		Play.Do("drag 0 900", "wait 2", "drag 0 400", "wait 2");
		Assert.InRange(photos.transform.position.y, scroll.bottom_y - 0.05f, scroll.bottom_y + 0.05f);
		Assert.InRange(foreground.transform.localPosition.y, -0.26f, -0.24f);
	}

	[Fact]
	public void TheOlderRankingListShowsTheCardServersRanksAndKeepsThe29thScore()
	{
		Play.Start();
		string top = "cards" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
		// 31 accounts are joined, but only top uploads and gets 1000 votes, so it must rank first.
		Play.Post(global_db.join_php, "id", top, "pw", "x", "nation_code", "JP");
		for (int i = 0; i < 30; i++) Play.Post(global_db.join_php, "id", top + i, "pw", "x", "nation_code", "JP");
		WWWForm up = new WWWForm();
		up.AddField("user_id", top);
		up.AddBinaryData("user_image", new byte[] { 1 }, "a");
		up.AddBinaryData("user_image_thumb", new byte[] { 1 }, "t");
		new WWW(global_db.upload_img_php, up);
		for (int i = 0; i < 1000; i++) Play.Post(global_db.vote_php, "user_id", top);

		PopupListScroll list = null;
		Play.Scene(() =>
		{
			list = Build.Obj("PopupListScroll").AddComponent<PopupListScroll>();
			list.listRoot = Build.Obj("listRoot").transform;
			ListItemControl item = Build.Obj("listItem").AddComponent<ListItemControl>();
			item.lb_Name = Build.Label(item.gameObject, "lb_Name");
			item.lb_Score = Build.Label(item.gameObject, "lb_Score");
			list.listItem = Engine.Prefab(item.gameObject);
		});
		Play.Do("wait 0.1");
		Assert.True(list.listItems.Count > 30);
		ListItemControl first = ((GameObject)list.listItems[0]).GetComponent<ListItemControl>();
		Assert.Equal("1.  " + top, first.lb_Name.text);
		Assert.True(int.Parse(first.lb_Score.text) >= 1000);
		// Rows are 0.2 apart, so the fourth row sits at -0.6.
		Assert.Equal(-0.6f, ((GameObject)list.listItems[3]).transform.localPosition.y, 3);
		// The score of the row at index 29 is what gets stored under "29th".
		Assert.Equal(int.Parse(((GameObject)list.listItems[29]).GetComponent<ListItemControl>().lb_Score.text), PlayerPrefs.GetInt("29th"));
	}

	[Fact]
	public void TheOlderUploaderPostsThePhotoAndAddsTheRankingPoints()
	{
		string data = Play.Start();
		string photo = Play.Photo(data, "old", 0);
		string id = "olduser" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
		Register_Ranking register = null;
		progressAni_Manager progress = null;
		Play.Scene(() =>
		{
			register = Build.Obj("Register_Ranking").AddComponent<Register_Ranking>();
			progress = Build.Obj("Progress_Animation").AddComponent<progressAni_Manager>();
			progress.speed = 100f;
			register.progress_Ani = progress.gameObject;
		});
		// The star count is read before the upload so the rise by ranking_point can be checked.
		// The progress animation shows at once and hides when the upload is done.
		int stars = PlayerPrefs.GetInt("my_star");
		register.StartCoroutine(register.Register(photo, id));
		Assert.True(progress.gameObject.activeSelf);
		Play.Do("wait 0.5");
		Assert.Equal(stars + global_db.ranking_point, PlayerPrefs.GetInt("my_star"));
		Assert.False(progress.gameObject.activeSelf);
		// The upload is confirmed by asking the server for the newest entries and finding the id
		// as nick.
		Assert.Contains("\"nick\":\"" + id + "\"", Play.Post(global_db.get_ranks_php, "nation", "ALL", "order", "date", "rows_per_page", "5", "page", "1"));
	}
}
