/*
 * Exercises single components one at a time. Every test starts a run with Play.Start. Most then
 * build a small scene through Play.Scene and Build and drive it with simulated pointers, frames,
 * timed waits and direct calls, then assert on transforms, renderers, text and files. Make pairs a
 * named object with one added component, and HitReceiver stands in for the object that ClickCheck
 * reports hits to. Waits passed to Play.Do advance time, so an assertion between waits checks a
 * coroutine or tween partway through, and one after the waits checks its end state. The last test
 * calls helpers directly and uses only the data folder that Play.Start returns.
 */
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Receives ClickCheck's message, as a scene's target would.
public class HitReceiver : MonoBehaviour
{
	/// <summary>
	/// Holds the most recent hit. Tests reset it to default, so a null transform afterwards shows
	/// that no later tap arrived.
	/// </summary>
	public RaycastHit last;
	/// <summary>
	/// Reached by name through the method string ClickCheck is given ("OnHit" below), not by a
	/// direct call.
	/// </summary>
	void OnHit(RaycastHit hit) { last = hit; }
}

public class SmallPartsTests
{
	/// <summary>
	/// Creates an object with the given name under an optional parent and returns the component
	/// added to it, so a test keeps the component and can still reach its GameObject.
	/// </summary>
	static T Make<T>(string name, GameObject parent = null) where T : Component, new() { return Build.Obj(name, parent).AddComponent<T>(); }

	[Fact]
	public void TheWorldMapDragsClampsBackAndZoomsBetweenOneAndTen()
	{
		Play.Start();
		WorldMap_moving moving = null;
		WorldMap_MoveControl control = null;
		Play.Scene(() =>
		{
			moving = Make<WorldMap_moving>("map_moving");
			control = Make<WorldMap_MoveControl>("map");
			control.gameObject.AddComponent<WorldMap_SizeControl>();
		});
		// The half-second wait lets the scene settle before the first pointer press.
		Play.Do("wait 0.5");
		Input.SetPointer(new Vector2(240, 427));
		Play.Do("wait 0.1");
		Input.SetPointer(new Vector2(240, 527));
		Play.Do("wait 0.1");
		// A 100 px upward drag on an 854 px tall screen gives 100 / 854 × 100 × 0.11 ≈ 1.288 world
		// units. Both the mover and the map itself are expected there while the pointer is held.
		Assert.Equal(100f / 854f * 100f * 0.11f, moving.transform.position.y, 3);
		Assert.Equal(100f / 854f * 100f * 0.11f, control.transform.position.y, 3);
		Input.SetPointer();
		Play.Do("wait 1");
		// Once the pointer is released, both objects spring back to y 0 within a second.
		Assert.Equal(0f, moving.transform.position.y, 3);
		Assert.Equal(0f, control.transform.position.y, 3);

		// Two pointers spread apart by 2 px per frame for 200 frames, which pushes the zoom past
		// its limit, so the scale must stop at exactly 10.
		for (int i = 0; i < 200; i++)
		{
			Input.SetPointer(new Vector2(240 - i, 427), new Vector2(241 + i, 427));
			Engine.Frame();
		}
		Assert.Equal(10f, control.transform.localScale.x);
		for (int i = 0; i < 10; i++)
		{
			Input.SetPointer(new Vector2(100 + i * 10, 427), new Vector2(381 - i * 10, 427));
			Engine.Frame();
		}
		// Each of the ten closing frames lowers the scale by 4 × deltaTime, so the result is 10 −
		// 40 × deltaTime. This formula holds only if every frame has the same deltaTime.
		Assert.Equal(10f - 4f * 10 * Time.deltaTime, control.transform.localScale.x, 3);
		Input.SetPointer();
		Play.Do("wait 1");
		Input.SetPointer(new Vector2(240, 427));
		Play.Do("wait 0.1");
		Input.SetPointer(new Vector2(340, 427));
		Play.Do("wait 0.1");
		Input.SetPointer();
		Play.Do("wait 1");
		// A 100 px sideways drag on a 480 px wide screen gives 100 / 480 × 100 × 0.11 ≈ 2.292, and
		// the map keeps that offset after release. The mover stays at x 0, so only the vertical
		// movement is copied to it.
		Assert.Equal(100f / 480f * 100f * 0.11f, control.transform.position.x, 3);
		Assert.Equal(0f, moving.transform.position.x, 3);
	}

	[Fact]
	public void DisplayPartsFollowTheirValues()
	{
		Play.Start();
		Star_Manager star = null;
		TextMesh colored = null;
		Text3D_inList_component inList = null;
		Text3DAutoHide autoHide = null;
		Stretch stretch = null;
		progressAni_Manager progress = null;
		GameObject grid = null, panel = null;
		Play.Scene(() =>
		{
			star = Make<Star_Manager>("star");
			star.tex = star.gameObject.AddComponent<UITexture>();
			Text3D_color color = Build.Text(null, "colored").gameObject.AddComponent<Text3D_color>();
			color.r = 1f;
			colored = color.GetComponent<TextMesh>();
			inList = Build.Text(null, "inList").gameObject.AddComponent<Text3D_inList_component>();
			autoHide = Build.Text(null, "autoHide").gameObject.AddComponent<Text3DAutoHide>();
			autoHide.yTopLimit = 1f;
			autoHide.yBottomLimit = -1f;
			stretch = Make<Stretch>("stretch");
			stretch.width_ratio = 480;
			stretch.height_ratio = 854;
			stretch.uicamera = Make<UICamera>("uicamera");
			progress = Make<progressAni_Manager>("progress");
			progress.speed = 90f;
			grid = Make<Auto_repos>("grid").gameObject;
			grid.AddComponent<UIGrid>().cellHeight = 10f;
			panel = Build.Obj("panel");
			panel.tag = "UIPanel_scroll";
			Build.Obj("scroll", panel);
			Make<Jstrech>("jstrech");
		});
		// The width is set after the scene is built. With width_ratio 480, the expected stretch
		// factor is 540 / 480 = 1.125.
		Screen.width = 540;
		// At 50% the star texture must be opaque at pixel index 24 (3 × 8) and transparent at
		// index 32 (4 × 8), so the fill edge falls between those two indices.
		star.Set_star_percentage(0.5f);
		Color32[] pixels = ((Texture2D)star.tex.material.mainTexture).GetPixels32();
		Assert.Equal(255, pixels[3 * 8].a);
		Assert.Equal(0, pixels[4 * 8].a);
		// y 5 lies above the top limit of 1, so both texts are expected to be hidden.
		inList.transform.position = new Vector3(0f, 5f, 0f);
		autoHide.transform.position = new Vector3(0f, 5f, 0f);
		progress.playAni();
		// The children are added in b, a order. After the wait, b sits one cell (cellHeight 10)
		// down, which means the grid orders children by name, not by the order they were added.
		Build.Obj("b", grid);
		Build.Obj("a", grid);
		Play.Do("wait 1");

		// Setting only r to 1 gives pure red.
		Assert.Equal(new Color(1f, 0f, 0f), colored.renderer.material.color);
		Assert.False(inList.GetComponent<MeshRenderer>().enabled);
		Assert.False(autoHide.renderer.enabled);
		Assert.Equal(1.125f, stretch.uicamera.transform.localScale.x, 3);
		// The tagged panel is shrunk by 1 / 1.125 and its child is scaled up by 1.125, so the
		// child's net scale is 1 despite the camera stretch.
		Assert.Equal(1f / 1.125f, panel.transform.localScale.x, 3);
		Assert.Equal(1.125f, panel.transform.GetChild(0).localScale.x, 3);
		Assert.Equal(new Vector3(0f, -10f, 0f), grid.transform.Find("b").localPosition);
		// A speed of 90 over about a second gives a quarter turn. The range around 270 leaves room
		// for frame timing.
		Assert.InRange(progress.transform.eulerAngles.z, 265f, 271f);
		progress.stopAni();
		// Stopping the animation deactivates the whole object.
		Assert.False(progress.gameObject.activeSelf);
		// Back at y 0, inside both limits, the text is shown again within the next frames.
		autoHide.transform.position = Vector3.zero;
		Play.Do("wait 0.1");
		Assert.True(autoHide.renderer.enabled);
	}

	[Fact]
	public void TapsReachTheirTargetAndCollidersTurnOnAndOff()
	{
		Play.Start();
		ClickCheck click = null;
		HitReceiver receiver = null;
		Collider_Turner turner = null;
		GameObject tagged = null;
		Scroll_manager scroll = null;
		Play.Scene(() =>
		{
			// At z −10 the camera faces the origin, where the button box sits, so a tap on that
			// object can raycast it.
			GameObject cam = Build.Obj("Main Camera", null, 0f, 0f, -10f);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			click = Make<ClickCheck>("click");
			// Only hits on objects tagged "button" are passed to target, by calling targetMethod
			// on it.
			click.hitTag = "button";
			receiver = Make<HitReceiver>("receiver");
			click.target = receiver.gameObject;
			click.targetMethod = "OnHit";
			tagged = Build.Obj("button3d");
			tagged.tag = "button";
			Build.Box(tagged, 1f, 1f, 1f);
			turner = tagged.AddComponent<Collider_Turner>();
			scroll = Make<Scroll_manager>("Scrollmanager");
			scroll.gameObject.AddComponent<Sliding_Effect>();
			scroll.target_obj = Build.Obj("list");
		});
		Play.Do("tap button3d");
		Assert.Same(tagged.transform, receiver.last.transform);

		// With the box collider off, the raycast finds nothing, so the reset hit must stay empty.
		turner.Turn_BoxCollider(false);
		receiver.last = default(RaycastHit);
		Play.Do("wait 0.1", "tap button3d");
		Assert.Null(receiver.last.transform);
		// Turns colliders back on by tag, reaching the same object without a reference to it.
		new TurnONOFF_collider().Turn_collider(true, "button");
		Play.Do("tap button3d");
		Assert.Same(tagged.transform, receiver.last.transform);
		// scroll_enable disables the Scroll_manager built above without being handed it.
		new TurnONOFF_collider().scroll_enable(false);
		Assert.False(scroll.enabled);
	}

	[Fact]
	public void UiHelpersFadeMovePopTypeAndPlay()
	{
		Play.Start();
		Jui_temp ui = null;
		UILabel label = null, typed = null;
		Rullet_UI_manager rullet = null;
		GameObject target = null;
		Play.Scene(() =>
		{
			ui = Make<Jui_temp>("Jui_temp");
			// Later positions match doubled offsets while rs is 2: a move of 1 ends at x 2, and
			// MoveFrom by 1 from y 3 starts at y 5.
			ui.rs = 2f;
			ui.uiCamera = Make<UICamera>("uicam");
			ui.input = Make<ClickCheck>("input");
			label = Build.Label(null, "label");
			typed = Build.Label(null, "typed");
			target = Build.Obj("target");
			rullet = Make<Rullet_UI_manager>("rullet");
			Popup_manager popup = Make<Popup_manager>("popup");
			popup.tm_title = Build.Text(popup.gameObject, "tm_title");
			popup.tm_msg = Build.Text(popup.gameObject, "tm_msg");
			popup.transform.localPosition = new Vector3(0f, 560f, 0f);
			rullet.popup_obj = popup.gameObject;
		});
		ui.FadeInInit(1f);
		ui.MainCamInput(false);
		ui.StartCoroutine(ui.UiCameraInput(false, 0.5f));
		ui.StartCoroutine(ui.TypeWrite(label, "typed by the helper", 0.2f));
		ui.StartCoroutine(TextWrite.print(typed, "hello", 0.1f, 10));
		ui.MoveAdd(target, new Vector3(1f, 0f, 0f), 0.5f, 0f, EaseType.linear);
		rullet.transform.eulerAngles = new Vector3(0f, 0f, 150f);
		rullet.Show_result();
		Play.Do("wait 0.25");
		// MainCamInput acts at once, while UiCameraInput waits its 0.5 s delay. So at 0.25 s input
		// is already off but useTouch is still on.
		Assert.False(ui.input.enabled);
		Assert.True(ui.uiCamera.useTouch);
		Assert.True(label.enabled);
		// At 0.25 s the typewriter has written only part of the string.
		Assert.True(label.text.Length < "typed by the helper".Length);
		Play.Do("wait 1.5");
		Assert.False(ui.uiCamera.useTouch);
		Assert.Equal("typed by the helper", label.text);
		Assert.Equal("hello", typed.text);
		Assert.Equal(0f, iTween.cameraFadeAmount, 3);
		Assert.Equal(new Vector3(2f, 0f, 0f), target.transform.position);
		// With the wheel at 150°, Show_result reports a loss and slides the popup from y 560 down
		// to 0.
		Assert.Equal("lose!!", rullet.popup_obj.GetComponent<Popup_manager>().tm_msg.text);
		Assert.Equal(0f, rullet.popup_obj.transform.localPosition.y, 2);

		ui.FadeOut(0.5f);
		ui.StartCoroutine(ui.PopObject(target, 0.5f, 1f, 0.1f));
		Play.Do("wait 0.05");
		// PopObject hides the object straight away and brings it back at full scale by the end.
		Assert.False(target.activeSelf);
		Play.Do("wait 1.5");
		Assert.Equal(1f, iTween.cameraFadeAmount, 3);
		Assert.Equal(new Vector3(1f, 1f, 1f), target.transform.localScale);
		Jui_temp.MoveFromTo(ui.transform, target, Vector3.zero, new Vector3(0f, 3f, 0f), 0.5f, 0f, EaseType.linear);
		// Closing the popup returns it to y 560 during the same wait that finishes the move to (0,
		// 3, 0).
		Play.Do("click rullet UnShow_popup", "wait 1.2");
		Assert.Equal(new Vector3(0f, 3f, 0f), target.transform.position);
		Assert.Equal(560f, rullet.popup_obj.transform.localPosition.y, 2);

		ui.FadeIn(0.2f);
		// MoveFrom places the object at its start point at once (y 5) and tweens it back to y 3.
		ui.MoveFrom(target, new Vector3(0f, 1f, 0f), 0.2f, 0f, EaseType.easeOutSine);
		Assert.Equal(new Vector3(0f, 5f, 0f), target.transform.position);
		ui.StartCoroutine(ui.PopMessage(typed, 0f, 2f, "popped", 0.1f));
		ui.StartCoroutine(Jui_temp.TypeWriteLabel(label, "again"));
		// TypeWriteLabel deactivates the label as soon as it starts.
		Assert.False(label.gameObject.activeSelf);
		Play.Do("wait 1.5");
		Assert.Equal(0f, iTween.cameraFadeAmount, 3);
		Assert.Equal(new Vector3(0f, 3f, 0f), target.transform.position);
		// PopMessage sets the text and scales the label to 2.
		Assert.Equal(("popped", 2f), (typed.text, typed.transform.localScale.x));
		Assert.Equal("again", label.text);

		// Even with the clip name "nothing", an AudioSource on the target is playing at the given
		// volume.
		JAudio.Play("nothing", target, 0.5f);
		Assert.True(target.audio.isPlaying);
		Assert.Equal(0.5f, target.audio.volume);
		// SampleInfo draws with immediate-mode GUI. Pressing its link button must record that
		// address as opened, and a label starting "iTween works" must be among those drawn.
		Play.Scene(() => Make<SampleInfo>("SampleInfo"));
		GUI.Press("http://itween.pixelplacement.com");
		Play.Do("wait 0.1");
		Assert.Equal("http://itween.pixelplacement.com", Application.openedURL);
		Assert.Contains(GUI.labels, l => l.StartsWith("iTween works"));
	}

	[Fact]
	public void TheTestPanelOpensEachPopupAndShowsTheBusyFlagAndShareClosesOnItsButtons()
	{
		Play.Start();
		Play.Do("wait 1");
		JuiTestButtonControl panel = Make<JuiTestButtonControl>("JuiTestButtonControl");
		// The busy label is placed on the panel itself, and the panel is created after the first
		// scene has loaded.
		panel.label_isBusy = panel.gameObject.AddComponent<UILabel>();
		Play.Do("wait 0.1");
		Assert.Equal("JUI isBusy : False", panel.label_isBusy.text);
		// Each entry pairs a button suffix with the popup it should open, split at ':'.
		foreach (string popup in new[] { "alert:JpopupAlert", "dialog:JpopupDialog", "login:JpopupLogin" })
		{
			string[] p = popup.Split(':');
			Play.Do("click JuiTestButtonControl OnClick_" + p[0], "wait 1");
			Assert.True(Play.Shown(p[1]));
			// While a popup is open, JUI reports busy and the label mirrors it.
			Assert.Equal("JUI isBusy : True", panel.label_isBusy.text);
			Play.Do("key escape", "wait 1");
			Assert.False(Play.Shown(p[1]));
		}
		Play.Do("click JuiTestButtonControl OnClick_toast", "wait 0.5");
		Assert.True(Play.Shown("JToast"));
		Play.Do("click JuiTestButtonControl OnClick_loading", "wait 0.5");
		Assert.True(Play.Shown("JpopupLoading"));
		// The loading popup stays open until it is hidden, and hiding it clears the busy flag.
		JUI.instance.HideLoadingPopup();
		Play.Do("wait 1");
		Assert.Equal("JUI isBusy : False", panel.label_isBusy.text);

		foreach (string button in new[] { "OnClick_share", "OnClick_funnyrank", "OnClick_cancel" })
		{
			// A new share popup is made for each button, because each of these three buttons must
			// close it and leave JUI not busy.
			JpopupShare share = Make<JpopupShare>("JpopupShare");
			share.Show();
			Play.Do("wait 0.5", "click JpopupShare " + button, "wait 1");
			Assert.False(Play.Shown("JpopupShare"));
			Assert.False(JUI.instance.isBusy);
		}
	}

	[Fact]
	public void MovesLoadTheirScenesAndKeptObjectsSurviveThem()
	{
		Play.Start();
		Play.Do("wait 1");
		Moving_Manager moving = Make<Moving_Manager>("Moving_Manager");
		GameObject kept = Build.Obj("kept");
		// The DontDestroyOnLoad component must keep this object and its child across scene loads.
		kept.AddComponent<DontDestroyOnLoad>();
		GameObject child = Build.Obj("child", kept);
		string log = string.Empty;
		// Collects every line logged while attached, so the test can see the "finish" line from
		// ActionHash_test.
		System.Action<string> listener = l => log += l + "\n";
		Debug.logged += listener;
		Make<ActionHash_test>("ActionHash_test");
		Play.Do("wait 0.1", "click Moving_Manager ToGallery", "wait 1");
		Debug.logged -= listener;
		Assert.Contains("finish", log);
		Assert.Equal("3_Gallery", Application.loadedLevelName);
		// A move stores the scene being left under the key "before".
		Assert.Equal("1_Title", PlayerPrefs.GetString("before"));
		Assert.True(kept != null && child != null);
		// Moving_Manager itself does not survive the load, so the loop creates a new one before
		// each move.
		Assert.Null(GameObject.Find("Moving_Manager"));
		// ToMenu and ToTile both lead to 1_Title.
		foreach (string move in new[] { "ToRank:4_Rank", "ToPic:2_Pic", "ToMenu:1_Title", "ToTile:1_Title" })
		{
			Make<Moving_Manager>("Moving_Manager");
			Play.Do("click Moving_Manager " + move.Split(':')[0], "wait 1");
			Assert.Equal(move.Split(':')[1], Application.loadedLevelName);
		}
	}

	[Fact]
	public void PlainHelpersComputeTheirResults()
	{
		// The data folder returned here is the root for the FileManager checks.
		string data = Play.Start();
		// Under an hour, the format is mm:ss. 3725 s = 1 h 2 min 5 s, which adds an hours field.
		Assert.Equal("00:59", new Time_to_str().second_to_str(59));
		Assert.Equal("01:02:05", new Time_to_str().second_to_str(3725));
		// Expects the lowercase hex SHA-256 digest of "abc".
		Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", new make_Cryptography().getHashSha256("abc"));

		Texture2D source = new Texture2D(8, 12);
		// Each pixel's red channel holds its index 0–95, in rows of 8, so the reduced values show
		// which source pixel each output came from.
		source.SetPixels32(Enumerable.Range(0, 96).Select(i => new Color32((byte)i, 0, 0, 255)).ToArray());
		Texture2D small = new Img_reducing().Reducing(source);
		Assert.Equal((2, 3), (small.width, small.height));
		// Each output pixel takes the last pixel of its 4 × 4 block. Block (0,0) ends at row 3,
		// column 3, which is index 3 × 8 + 3 = 27. The block beside it ends at 31, and the next
		// block row gives 59 and 63.
		Assert.Equal(new byte[] { 27, 31, 59, 63, 91, 95 }, small.GetPixels32().Select(p => p.r));

		FileManager fm = new FileManager();
		string folder = Path.Combine(data, "fm");
		Assert.True(fm.make_new_folder(data, "fm"));
		// 3 × 1024 × 1024 bytes counts as 3 MB in the size check below.
		File.WriteAllBytes(Path.Combine(folder, "a"), new byte[3 * 1024 * 1024]);
		File.WriteAllBytes(Path.Combine(folder, "empty"), new byte[0]);
		// The empty file is counted here, but check_Is_exist treats it as absent.
		Assert.Equal(2, fm.get_file_num(folder));
		Assert.Equal(3, fm.CheckMB_All_fileSize(folder));
		Assert.True(fm.check_Is_exist("a", folder));
		Assert.False(fm.check_Is_exist("empty", folder));
		// The file is looked up by name alone and found in the folder made above. A missing name
		// gives an empty string.
		Assert.Equal(Path.Combine(folder, "a"), fm.check_exist_file("a"));
		Assert.Equal(string.Empty, fm.check_exist_file("b"));
		fm.Delete_all_files(folder);
		Assert.Equal(0, fm.get_file_num(folder));
		// The one-argument form creates a nested path, including the missing parent folder.
		Assert.True(fm.make_new_folder(Path.Combine(folder, "x", "y")));
	}
}
