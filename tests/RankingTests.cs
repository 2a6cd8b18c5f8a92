/*
 * Covers the ranking scene: its starting mode, vote and date lists, paging, the thumbnail cache,
 * enlarging and voting, and server failures. It also covers test mode, the type and area tabs, and
 * the older ranking screen. Seed fills the server with fresh users and uploads, and ToRanking
 * starts the program on a new data folder with the user's nation set, then opens the scene. Rows
 * and Pages read the shown list and paging bar back as plain values. The static data holds the
 * folder of the last ToRanking, so tests can look into its cache.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RankingTests
{
	// Users who joined with that nation, each uploading in turn until there are count entries.
	static string[] Seed(string nation, int users, int count)
	{
		// Ids are the lowercase nation code plus eight random hex digits, so every run uses new
		// accounts.
		string[] ids = Enumerable.Range(0, users).Select(i => nation.ToLower() + Guid.NewGuid().ToString("N").Substring(0, 8)).ToArray();
		foreach (string id in ids) Play.Post(global_db.join_php, "id", id, "pw", "x", "nation_code", nation);
		byte[] jpg = new JPGEncoder(new Texture2D(8, 8), 70).GetBytes();
		// Uploads go round-robin over the users: with 2 users and 3 uploads they come from ids[0],
		// ids[1], ids[0]. Each upload gets a distinct image name.
		for (int i = 0; i < count; i++)
		{
			WWWForm form = new WWWForm();
			form.AddField("user_id", ids[i % users]);
			form.AddBinaryData("user_image", jpg, "IMG" + Guid.NewGuid().ToString("N").Substring(0, 8));
			form.AddBinaryData("user_image_thumb", jpg, "t");
			new WWW(global_db.upload_img_php, form);
		}
		return ids;
	}

	static Item_rank_manager[] Rows()
	{
		GameObject grid = GameObject.FindGameObjectWithTag("UIPanel_scroll").transform.GetChild(0).gameObject;
		// Rows are the children of the first child of the object tagged UIPanel_scroll; destroyed
		// children are skipped.
		return grid.transform.Cast<Transform>().Where(t => t != null).Select(t => t.GetComponent<Item_rank_manager>()).ToArray();
	}

	static string[] Pages()
	{
		JList2d_paging paging = GameObject.FindGameObjectWithTag("JList2D").GetComponent<JList2D>().UIpanel_JPage;
		// Each paging button becomes its page number, with a star if selected. The last entry
		// holds "<" and ">" for the visible arrows, e.g. "1*", "2", "3", "4", ">".
		return paging.root_btns_paging.Cast<Transform>().Where(t => t != null).Select(t => t.GetComponent<JList2d_pagingItem>())
			.Select(b => b.pageNo + (b.is_selected ? "*" : "")).ToArray()
			.Concat(new[] { (paging.btn_left.activeSelf ? "<" : "") + (paging.btn_right.activeSelf ? ">" : "") }).ToArray();
	}

	static string data;

	// The ranking scene for a user of that nation ("0_Null" for none).
	static void ToRanking(string nation)
	{
		data = Play.Start();
		User user = Play.User;
		// The nation is saved before the scene opens, since it decides the list's first mode.
		user.jNation = user.jNationAll.allNations.First(n => n.name == nation);
		user.SaveUserInfo();
		Play.Do("click 0_manager onclick_to_rank", "wait 3");
	}

	[Fact]
	public void TheListOpensWorldForNoNationElseLatestAndTheButtonsSwitchMode()
	{
		Play.Start();
		string[] ids = Seed("US", 2, 3);
		// With no nation the list opens on world votes. With a nation it opens on the latest
		// uploads, newest first, so the third upload, by ids[0], leads.
		ToRanking("0_Null");
		Assert.Equal(JRanking.Mode.All_vote, JRanking.instance.mode);
		ToRanking("USA");
		Assert.Equal(JRanking.Mode.All_date, JRanking.instance.mode);
		Assert.Equal(ids[0], Rows()[0].label_nickName.text);

		// One vote for ids[1] puts its entry above the two by ids[0] in the domestic vote order.
		// That row shows 1 vote and the USA flag.
		Play.Post(global_db.vote_php, "user_id", ids[1]);
		Play.Do("click 1_SceneManager_Ranking Onclick_to_DomesticMonsters", "wait 3");
		Assert.Equal(JRanking.Mode.Nation_vote, JRanking.instance.mode);
		Assert.Equal(new[] { ids[1], ids[0], ids[0] }, Rows().Select(r => r.label_nickName.text));
		Assert.Equal("1", Rows()[0].label_voteNum.text);
		Assert.Equal("USA", Rows()[0].sprite_flag.spriteName);
		Play.Do("click 1_SceneManager_Ranking OnClick_to_worldMonsters", "wait 3");
		Assert.Equal(JRanking.Mode.All_vote, JRanking.instance.mode);
	}

	[Fact]
	public void PagesAreLaidOutWithButtonsAndArrowsThatLoadThem()
	{
		Play.Start();
		// 45 entries at 10 a page give five pages: four full ones and a last one of 5 rows. The
		// bar shows four page buttons at a time.
		Seed("CN", 2, 45);
		ToRanking("China");
		Play.Do("click 1_SceneManager_Ranking Onclick_to_DomesticMonsters", "wait 3");
		Item_rank_manager[] rows = Rows();
		Assert.Equal(10, rows.Length);
		Assert.Equal("Item_rank(Clone)_009", rows[9].name);
		// Rows are named by a three-digit index and stacked 110 units apart, so the tenth row sits
		// at -990.
		Assert.Equal(-110f * 9, rows.OrderBy(r => r.name).Last().transform.localPosition.y, 1);
		Assert.Equal(new[] { "1*", "2", "3", "4", ">" }, Pages());

		// The right arrow selects page 2 and shifts the window to pages 2 to 5. With page 5
		// visible, the right arrow hides and the left one shows.
		Play.Do("click JList2d_paging OnClick_right", "wait 3");
		Assert.Equal(new[] { "2*", "3", "4", "5", "<" }, Pages());
		// This button selects page 5, which holds the remaining 5 rows.
		Play.Do("click btn_paging#4 OnClick_this", "wait 3");
		Assert.Equal(5, Rows().Length);
		Assert.Equal(new[] { "2", "3", "4", "5*", "<" }, Pages());
	}

	[Fact]
	public void ThumbnailsAreDownloadedOnceThenReadFromTheCacheWhichEmptiesPast30MB()
	{
		Play.Start();
		string[] ids = Seed("ES", 1, 1);
		ToRanking("Spain");
		Play.Do("click 1_SceneManager_Ranking Onclick_to_DomesticMonsters", "wait 3");
		Item_rank_manager row = Rows()[0];
		// The cache file is t_ plus the user id and image id, in the cache folder of the data
		// folder. The 8-pixel width is that of the seeded image.
		string cached = Path.Combine(data, "cache", "t_" + ids[0] + "_" + row.img_id);
		Assert.True(File.Exists(cached));
		Assert.Equal(8, row.tex_face.mainTexture.width);

		// An image the server lacks leaves no cache file.
		JCache.instance.LoadSave_Img(row.tex_face, ids[0], "IMGmissing", true);
		Play.Do("wait 1");
		Assert.False(File.Exists(Path.Combine(data, "cache", "t_" + ids[0] + "_IMGmissing")));

		// The cached file is replaced with a 3×3 image; after a reload the row shows width 3, so
		// the cached copy is read instead of downloaded again.
		File.WriteAllBytes(cached, new JPGEncoder(new Texture2D(3, 3), 70).GetBytes());
		Play.Do("click 1_SceneManager_Ranking Onclick_to_DomesticMonsters", "wait 3");
		Assert.Equal(3, Rows()[0].tex_face.mainTexture.width);

		// A 31 MB file pushes the cache past 30 MB, and reopening the ranking empties the folder.
		File.WriteAllBytes(Path.Combine(data, "cache", "big"), new byte[31 * 1024 * 1024]);
		Play.Do("click Userbar OnClick_back", "wait 1", "click 0_manager onclick_to_rank", "wait 1");
		Assert.False(File.Exists(Path.Combine(data, "cache", "big")));
	}

	[Fact]
	public void EnlargeShowsTheFullImageAndVotesFollowTheRules()
	{
		Play.Start();
		string[] ids = Seed("KR", 2, 2);
		ToRanking("Korea");
		User user = Play.User;
		Play.Do("click 1_SceneManager_Ranking Onclick_to_DomesticMonsters", "wait 3");
		Item_rank_manager row = Rows().First(r => r.id == ids[0]);
		// Enlarging opens face mode with the vote button and the full image, named
		// <id>_<img_id>.jpg.
		Play.Do("click " + row.name + " Onclick_Enlarge", "wait 2");
		SceneManager_Ranking m = Play.Get<SceneManager_Ranking>("1_SceneManager_Ranking");
		Assert.Equal(SceneManager_Ranking.STATE.Face_mode, m.state);
		Assert.True(m.btn_vote.activeSelf);
		Assert.Equal(ids[0] + "_" + row.img_id + ".jpg", m.textureFace.mainTexture.name);

		// A vote for oneself and a vote with none left are refused with alerts. A valid vote
		// lowers the day's count from 2 to 1 and shows 1 on the row. The server then lists the
		// entry with one vote.
		user.userId = ids[0];
		Play.Do("click 1_SceneManager_Ranking OnClick_voting", "wait 1");
		Assert.Equal("You cannot vote for yourself.", Play.Alert());
		Play.Do("click JpopupAlert OnClick_Ok", "wait 1");

		user.userId = "someone";
		user.count_forEnableVote = 0;
		Play.Do("click 1_SceneManager_Ranking OnClick_voting", "wait 1");
		Assert.Equal("You have no votes left today.", Play.Alert());
		Play.Do("click JpopupAlert OnClick_Ok", "wait 1");

		user.count_forEnableVote = 2;
		Play.Do("click 1_SceneManager_Ranking OnClick_voting", "wait 1");
		Assert.Equal("1", row.label_voteNum.text);
		Assert.Equal(1, user.count_forEnableVote);
		Assert.Equal("Thank you for your vote!", Play.Toast());
		Assert.Contains("\"vote\":\"1\"", Play.Post(global_db.get_ranks_php, "nation", "KR", "order", "vote", "rows_per_page", "1000", "page", "1"));

		// Escape returns to list mode and hides the vote button.
		Play.Do("key escape", "wait 1");
		Assert.Equal(SceneManager_Ranking.STATE.List_mode, m.state);
		Assert.False(m.btn_vote.activeSelf);
	}

	[Fact]
	public void AnUnreachableServerGivesTheNetworkErrorToastAndNoList()
	{
		Play.Start();
		// Clearing the instance lets the click create a new JRanking. Its URL is changed between
		// the click and the wait, so the first request uses the broken address.
		JRanking.instance = null;
		Play.Do("click 0_manager onclick_to_rank");
		JRanking.instance.ranking_url = global_db.get_ranks_php.Replace("get_user_rank_list", "missing");
		Play.Do("wait 3");
		Assert.Equal("network error", JUI.instance.exist_Toast.GetComponent<JToast>().text_msg.text);
		Assert.Empty(Rows());
		// After the failure the list is empty and no longer busy.
		Assert.False(GameObject.FindGameObjectWithTag("JList2D").GetComponent<JList2D>().is_busy);

		// A reply that is no JSON (the vote page answers plain text) ends the same way.
		Play.Do("wait 1");
		// A second of waiting clears the first toast, so the next one can be told apart.
		Assert.Null(Play.Toast());
		JRanking.instance.ranking_url = global_db.vote_php;
		JRanking.instance.Show_ranking();
		Play.Do("wait 1");
		Assert.Equal("network error", Play.Toast());
		Assert.False(GameObject.FindGameObjectWithTag("JList2D").GetComponent<JList2D>().is_busy);
	}

	[Fact]
	public void TestModeListsTenSampleRowsOnTenPagesWithoutTheServer()
	{
		Play.Start();
		JRanking.instance = null;
		Play.Do("click 0_manager onclick_to_rank");
		// In test mode the list shows ten sample rows and paging for ten pages without the server,
		// even at a broken URL, and no error toast appears.
		JRanking.instance.is_testMode = true;
		JRanking.instance.ranking_url = global_db.get_ranks_php.Replace("get_user_rank_list", "missing");
		Play.Do("wait 3");
		Assert.Equal(Enumerable.Repeat("SampleNick", 10), Rows().Select(r => r.label_nickName.text));
		Assert.Equal(new[] { "1*", "2", "3", "4", ">" }, Pages());
		Assert.Null(Play.Toast());
	}

	[Fact]
	public void TypeAndAreaTabsKeepTheChoice()
	{
		ToRanking("0_Null");
		// Choosing "new" and the second area entry sets the area label to Domestic. Leaving and
		// reopening the ranking keeps both choices: new in the selected color, hot in the normal
		// one.
		Play.Do("click Ranking_type_manager onclick_btn_new btn_new", "click Ranking_Area_manager onclick_btn_below", "click Ranking_Area_manager onclick_list2");
		Assert.Equal("Domestic", Play.Get<UILabel>("lb_select_area").text);
		Play.Do("click Userbar OnClick_back", "wait 1", "click 0_manager onclick_to_rank", "wait 1");
		Ranking_type_manager type = Play.Get<Ranking_type_manager>("Ranking_type_manager");
		Assert.Equal((Color)type.selected_color, type.btn_new.transform.Find("Label").GetComponent<UILabel>().color);
		Assert.Equal((Color)type.normal_color, type.btn_hot.transform.Find("Label").GetComponent<UILabel>().color);
		Assert.Equal("Domestic", Play.Get<UILabel>("lb_select_area").text);
	}

	[Fact]
	public void TheOlderScreenShowsThePageEnlargesAndVotesOncePerTargetWhenLoggedIn()
	{
		Play.Start();
		string id = Seed("KR", 1, 1)[0];
		// Two votes are posted ahead, so the row starts at 2.
		Play.Post(global_db.vote_php, "user_id", id);
		Play.Post(global_db.vote_php, "user_id", id);
		ToRanking("0_Null");
		// The older screen caches thumbnails under MonsterMirror/cache and names its rows with a
		// two-digit index.
		Play.Do("load 4_Rank_old", "wait 3");
		Item_rank_manager[] rows = GameObject.Find("items_parent").transform.Cast<Transform>().Select(t => t.GetComponent<Item_rank_manager>()).ToArray();
		Assert.InRange(rows.Length, 1, global_db.rows_per_page_InRank);
		Assert.Equal("Item_rank(Clone)_00", rows[0].name);
		Item_rank_manager row = rows[0];
		Assert.Equal(id, row.id);
		Assert.True(File.Exists(Path.Combine(data, "MonsterMirror", "cache", "t_" + id + "_" + row.img_id)));

		Play.Do("click 1_SceneManager_Rank onClick_enlarge btn_enlarge", "wait 2");
		Assert.True(GameObject.Find("UI_face") != null);
		Assert.Equal(id + "_" + row.img_id + ".jpg", Play.Get<UITexture>("tex_face").mainTexture.name);

		// A vote while logged out leaves the count at 2. Once logged in, two votes count once,
		// raising it to 3, and mark the voter and target pair in PlayerPrefs. A reload shows 3
		// from the server.
		Play.Do("click 1_SceneManager_Rank onclick_vote", "wait 1");
		Assert.Equal("2", row.label_voteNum.text);
		User user = Play.User;
		user.isLogin = true;
		user.userId = "oldvoter";
		user.SaveUserInfo();
		Play.Do("click 1_SceneManager_Rank onclick_vote", "wait 1", "click 1_SceneManager_Rank onclick_vote", "wait 1");
		Assert.Equal("3", row.label_voteNum.text);
		Assert.Equal("true", PlayerPrefs.GetString("oldvoter_" + id));

		Play.Do("load 4_Rank_old", "wait 3");
		row = GameObject.Find("items_parent").transform.GetChild(0).GetComponent<Item_rank_manager>();
		Assert.Equal(id, row.id);
		Assert.Equal("3", row.label_voteNum.text);

		// A download of a missing image writes no cache file; full images here are cached without
		// the t_ prefix.
		SceneManager_Rank m = Play.Get<SceneManager_Rank>("1_SceneManager_Rank");
		((GameObject)UnityEngine.Object.Instantiate(m.DownImg_obj)).GetComponent<DownImg_Manager>().Download_Img(id, "IMGmissing", false, m.tex_face);
		Play.Do("wait 1");
		Assert.False(File.Exists(Path.Combine(data, "MonsterMirror", "cache", id + "_IMGmissing")));

		// The shared URL is broken for one load only and set back right after, so later tests
		// reach the real page. A failed load leaves no progress animation behind.
		string url = global_db.get_ranks_php;
		global_db.get_ranks_php = url.Replace("get_user_rank_list", "missing");
		Play.Do("load 4_Rank_old", "wait 3");
		global_db.get_ranks_php = url;
		Assert.Null(GameObject.Find("Progress_Animation"));
	}
}
