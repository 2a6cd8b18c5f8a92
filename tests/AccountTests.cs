using System;
using UnityEngine;
using Xunit;

public class AccountTests
{
	/// <summary>
	/// "u" plus nine hex digits of a new GUID gives a 10-character id, past the 6-character minimum
	/// that the join popup asks for.
	/// </summary>
	static string NewId() { return "u" + Guid.NewGuid().ToString("N").Substring(0, 9); }

	// The mirror scene with a photo taken and "register to ranking" pressed while logged out.
	static void ToLoginPopup()
	{
		Play.Start();
		Play.Do("click 0_manager onclick_to_pic", "wait 4", "tap Mirror1", "wait 3", "click 0_manager OnClick_TakePhoto", "wait 3",
			"click 0_manager OnClick_registRanking", "wait 1");
	}

	static string Login(string id, string pw)
	{
		// Yields the toast only when Play.Do answers "ok". Any other answer gives null, which no
		// assertion below expects.
		return Play.Do("input input_id " + id, "input input_pw " + pw, "click JpopupLogin Onclick_ok", "wait 1") == "ok" ? Play.Toast() : null;
	}

	static string Join(string id, string pw1, string pw2)
	{
		Play.Do("input input_id " + id, "input input_pw1 " + pw1, "input input_pw2 " + pw2, "click JpopupJoin OnClick_Ok", "wait 1");
		return Play.Toast();
	}

	static bool Ranked(string id)
	{
		// Lists every nation's uploads, newest first, up to 1000 on one page. It looks for the id
		// wrapped in quotes, so a longer nick that merely contains the id does not count.
		return Play.Post(global_db.get_ranks_php, "nation", "ALL", "order", "date", "rows_per_page", "1000", "page", "1").Contains("\"" + id + "\"");
	}

	[Fact]
	public void LogInSendsThePasswordHashLogsInAndUploadsTheCurrentPicture()
	{
		string id = NewId();
		ToLoginPopup();
		// The account is made with the SHA-256 hash of pw12, so a login with plain pw12 succeeding
		// shows that the popup hashes the password before sending it.
		Assert.Equal("success", Play.Post(global_db.join_php, "id", id, "pw", new make_Cryptography().getHashSha256("pw12"), "nation_code", "KR"));
		Assert.Equal("Logged in.", Login(id, "pw12"));
		Play.Do("wait 1");
		User user = Play.User;
		Assert.True(user.isLogin);
		Assert.Equal(id, user.userId);
		Assert.False(Play.Shown("JpopupLogin"));
		Assert.True(Ranked(id));
		// The upload made after login leaves the count at 2; GalleryTests shows the count at 3
		// while an upload has not yet gone through.
		Assert.Equal(2, user.count_forEnableRankingUpload);
		Assert.Equal("true", PlayerPrefs.GetString("logined"));
		Assert.Equal(id, PlayerPrefs.GetString("id"));
	}

	[Fact]
	public void EachLoginReplyGivesItsToastAndKeepsThePopupOpen()
	{
		string id = NewId();
		ToLoginPopup();
		Play.Post(global_db.join_php, "id", id, "pw", new make_Cryptography().getHashSha256("pw12"), "nation_code", "KR");
		Assert.Equal("Please fill in the blanks.", Login(id, ""));
		Assert.Equal("Wrong password.", Login(id, "pw13"));
		Assert.Equal("There is no such ID.", Login(NewId(), "pw12"));
		// The server maps no "missing" path, so the reply is an error status and the popup shows
		// its network toast.
		JLogin.instance.url = global_db.login_php.Replace("do_login", "missing");
		Assert.Equal("Network error.", Login(id, "pw12"));
		Assert.True(Play.Shown("JpopupLogin"));
		Assert.False(Play.User.isLogin);

		Play.Do("click JpopupLogin OnClick_join", "wait 1");
		Assert.True(Play.Shown("JpopupJoin"));
		Assert.False(Play.Shown("JpopupLogin"));
		Play.Do("click JpopupJoin OnClick_Cancel", "wait 1");
		Assert.True(Play.Shown("JpopupLogin"));
	}

	[Fact]
	public void JoinChecksInOrderThenJoinsGivesFiveStarsAndUploads()
	{
		string id = NewId();
		ToLoginPopup();
		Play.Do("click JpopupLogin OnClick_join", "wait 1");
		Assert.Equal("Please fill in the blanks.", Join(id, "pw12", ""));
		// A 3-character id with no nation chosen gets the nation message, so the nation is checked
		// before the id length.
		Assert.Equal("Please choose your nation.", Join("abc", "pw1", "pw2"));
		Play.Do("click JpopupJoin OnClick_nationChoice", "click JFlag OnClick_flag Japan");
		Assert.Equal("Japan", Play.Get<JpopupJoin>("JpopupJoin").sprite_flag.spriteName);
		Assert.Equal("The ID must be at least 6 characters.", Join("abcde", "pw1", "pw2"));
		Assert.Equal("The password must be at least 4 characters.", Join(id, "pw1", "pw2"));
		Assert.Equal("The passwords differ.", Join(id, "pw12", "pw13"));

		Join(id, "pw12", "pw12");
		User user = Play.User;
		Assert.True(user.isLogin);
		Assert.Equal(id, PlayerPrefs.GetString("id"));
		Assert.Equal("Japan", PlayerPrefs.GetString("jNation"));
		Assert.Equal("success", Play.Post(global_db.login_php, "id", id, "pw", new make_Cryptography().getHashSha256("pw12")));
		// Not ranked yet: the upload waits for the give-star popup's OK below.
		Assert.False(Ranked(id));

		Play.Do("click JpopupGiveStar OnClick_Ok", "wait 3");
		Assert.Equal(global_db.first_stars + 5, user.stars);
		Assert.True(Ranked(id));
		Assert.Equal(2, user.count_forEnableRankingUpload);

		ToLoginPopup();
		Play.Do("click JpopupLogin OnClick_join", "wait 1", "click JpopupJoin OnClick_nationChoice", "click JFlag OnClick_flag Korea");
		Assert.Equal("This ID is in use already.", Join(id, "pw12", "pw12"));
		Assert.False(Play.User.isLogin);
	}

	static string Check(string id, string pw1, string pw2)
	{
		// Each field is a UIInput on a throwaway GameObject. With 4 as the last argument, a
		// 4-character password fails and a 5-character one passes.
		Func<string, UIInput> field = text => { UIInput f = new GameObject("field").AddComponent<UIInput>(); f.text = text; return f; };
		return new MemberInfo_Checker().memberInfo_check(field(id), field(pw1), field(pw2), 4);
	}

	[Fact]
	public void MemberInfoCheckerNamesTheFault()
	{
		Play.Start();
		Assert.Equal("Please fill in the blanks.", Check("alice12", "", "abcde"));
		Assert.Equal("Make sure to use only English and numbers.", Check("alice!2", "abcde", "abcde"));
		Assert.Equal("Make sure to use only English and numbers.", Check("alice12", "ab!de", "ab!de"));
		// alice12 with abcd gets the password message, while ali with abcde gets the ID message,
		// so password length is checked first.
		Assert.Equal("Password Should be more than 4 characters.", Check("alice12", "abcd", "abcd"));
		Assert.Equal("ID Should be more than 4 characters.", Check("ali", "abcde", "abcde"));
		Assert.Equal("Passwords do not match.", Check("alice12", "abcde", "abcdf"));
		Assert.Equal(string.Empty, Check("alice12", "abcde", "abcde"));
	}
}
