/*
 * Checks language selection and 3D text wrapping. The first test saves the user's language before
 * building a scene, so the components read it when they start. It then switches the language on
 * the fly and reads the strings back. The other two tests feed text into the wrapping helpers at
 * fixed widths and compare the inserted line breaks and reported sizes.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class LanguageAndWrapTests
{
	[Fact]
	public void TextsFollowTheUsersLanguage()
	{
		Play.Start();
		User user = Play.User;
		JLangObj lang = null, noKorean = null;
		UILabel label = null;
		TextMesh labelMesh = null;
		UILabel_local local = null;
		TextMesh_new mesh = null;
		TextMesh_new2D mesh2D = null;
		// The language is saved before Play.Scene runs, so every component built there sees
		// Japanese from its first frame.
		user.language = User.Language.Japanese;
		user.SaveUserInfo();
		Play.Scene(() =>
		{
			lang = Build.Lang(null, "lang", "hello", "annyeong");
			lang.jap = "konnichiwa";
			noKorean = Build.Lang(null, "noKorean", "hi");
			GameObject both = Build.Obj("both");
			label = both.AddComponent<UILabel>();
			labelMesh = both.AddComponent<TextMesh>();
			both.AddComponent<JLangStringAutoChange>().jlang_prefab = lang;
			// The per-language arrays follow this order, so Japanese selects the third entry,
			// "ja".
			string[] langs = { "ko", "zh", "ja", "en", "es" };
			local = Build.Obj("local").AddComponent<UILabel_local>();
			local.gameObject.AddComponent<UILabel>();
			local.Local_strs = new[] { new StringArray { Languages = langs } };
			mesh = Build.Text(null, "mesh").gameObject.AddComponent<TextMesh_new>();
			mesh.text = langs;
			mesh.color = Color.blue;
			mesh2D = Build.Text(null, "mesh2D").gameObject.AddComponent<TextMesh_new2D>();
			mesh2D.Local_strs = new[] { new StringArray { Languages = new[] { "a", "b", "line*next", "d", "e" } } };
		});
		Play.Do("wait 0.1");
		Assert.Equal("konnichiwa", label.text);
		// Only the UILabel on the shared object receives the string; the TextMesh beside it is
		// expected to stay empty.
		Assert.Equal(string.Empty, labelMesh.text);
		Assert.Equal("ja", mesh.GetComponent<TextMesh>().text);
		Assert.Equal(Color.blue, mesh.GetComponent<TextMesh>().renderer.material.color);
		local.select_text(0);
		Assert.Equal("ja", local.GetComponent<UILabel>().text);
		mesh2D.select_text(0);
		// In the chosen entry the asterisk becomes a line break followed by two spaces.
		Assert.Equal("line\n  next", mesh2D.GetComponent<TextMesh>().text);

		// From here the language is switched without reloading. Chinese and Spanish are expected
		// to fall back to "hello", and Korean gives "annyeong". noKorean, built with one string,
		// gives an empty string for Korean.
		user.language = User.Language.Chinese;
		Assert.Equal("hello", lang.GetString());
		user.language = User.Language.Spanish;
		Assert.Equal("hello", lang.GetString());
		user.language = User.Language.Korean;
		Assert.Equal("annyeong", lang.GetString());
		Assert.Equal(string.Empty, noKorean.GetString());
	}

	/// <summary>
	/// Builds n text meshes at size 1. The wrapping calls get one mesh per character, e.g. 10 for
	/// "abcdefgh", "" and "xy".
	/// </summary>
	static TextMesh[] Meshes(int n)
	{
		return Enumerable.Range(0, n).Select(i => Build.Text(null, "m" + i, 1f)).ToArray();
	}

	[Fact]
	public void ArrageSplitsLinesAndBreaksThoseWiderThanTheWidth()
	{
		Play.Start();
		Arrage_3D_Text a = new Arrage_3D_Text();
		// Splitting on '\n' keeps empty lines, including a leading one, while empty input gives an
		// empty list.
		Assert.Equal(new[] { "ab", "", "c" }, a.divide_sentence("ab\n\nc").Cast<string>());
		Assert.Equal(new[] { "", "x" }, a.divide_sentence("\nx").Cast<string>());
		Assert.Empty(a.divide_sentence(string.Empty));
		// At width 5 with unit-sized meshes, "abcdefgh" is cut after five characters; the empty
		// line and "xy" pass through unchanged.
		ArrayList once = a.set_enter_sentence(new ArrayList { "abcdefgh", "", "xy" }, Meshes(10), 5f);
		Assert.Equal(new[] { "abcde", "fgh", "", "xy" }, once.Cast<string>());
		// A 13-character line is expected to break once, leaving the 8-character rest as it is.
		Assert.Equal(new[] { "abcde", "fghijklm" }, a.set_enter_sentence(new ArrayList { "abcdefghijklm" }, Meshes(13), 5f).Cast<string>());
	}

	[Fact]
	public void TheArrangersWrapTheirTextAndReportItsSize()
	{
		Play.Start();
		GameObject prefab = Build.TextPrefab("measure", 1f);
		Text3D_Arranger arranger = null;
		Text3D_Arranger_Auto auto = null;
		Text3D_Arranger_mannualy manual = null;
		Play.Scene(() =>
		{
			arranger = Build.Text(null, "arranger", 1f).gameObject.AddComponent<Text3D_Arranger>();
			arranger.prefab_3dText = prefab;
			arranger.max_char = 60;
			arranger.target_width = 6f;
			arranger.text = "one two three four\n\nfive";
			TextMesh autoText = Build.Text(null, "auto", 1f);
			autoText.text = "a text that is longer than ten";
			auto = autoText.gameObject.AddComponent<Text3D_Arranger_Auto>();
			auto.prefab_3dText = prefab;
			auto.max_char = 60;
			auto.target_width = 10f;
			auto.isAutoApplied = true;
			manual = Build.Text(null, "manual", 1f).gameObject.AddComponent<Text3D_Arranger_mannualy>();
			manual.prefab_3dText = prefab;
			manual.max_char = 60;
			manual.target_width = 4f;
			manual.text = "abcdefghij";
		});
		manual.StartCoroutine(manual.Start_Arrange());
		Play.Do("wait 1");

		// At width 6 the cuts fall every six characters, spaces included: "one tw", "o thre" and
		// "e four", then the empty line and "five". That makes the height 5.
		Assert.Equal("one tw\no thre\ne four\n\nfive", arranger.GetComponent<TextMesh>().text);
		Assert.Equal((6f, 5f), (arranger.width, arranger.height));
		Assert.True(auto.finish_first_arrange);
		// The 30-character text at width 10 becomes three 10-character lines, hence the size 10 by
		// 3.
		Assert.Equal("a text tha\nt is longe\nr than ten", auto.GetComponent<TextMesh>().text);
		Assert.Equal(new Vector2(10f, 3f), auto.GetSize());
		Assert.Equal("abcd\nefgh\nij", manual.GetComponent<TextMesh>().text);

		// Setting new text on the auto arranger is enough for it to rewrap. The arranger widened
		// to 30 is expected to show its original text again, since its longest line has 18
		// characters.
		auto.GetComponent<TextMesh>().text = "short one then more";
		arranger.target_width = 30f;
		Play.Do("wait 1");
		Assert.Equal("short one \nthen more", auto.GetComponent<TextMesh>().text);
		Assert.Equal("one two three four\n\nfive", arranger.GetComponent<TextMesh>().text);
	}
}
