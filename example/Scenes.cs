// The host's part: one builder a scene, making the objects that the scene's scripts look up by name or
// tag, with the inspector fields that they read and the prefabs that they instantiate, as the scene files
// would. Placeholder art (textures, meshes) is blank. Every save or cache folder is under one data folder.
using System.IO;
using UnityEngine;
using static Build;

/// <summary>
/// Each builder makes its scene's objects from nothing, every time the scene loads. data must be
/// set by Register before any builder that reads data or SaveRoot runs.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The scene Host.Start loads first; its builder makes just the one LoadDB_manager object.
	/// </summary>
	public const string First = "0_LoadDB";
	/// <summary>
	/// The full path of the data folder. SaveRoot, both cache folders and RankOld's upper_folder
	/// all derive from it.
	/// </summary>
	static string data;
	/// <summary>
	/// Gives JSave, JUpload and JGal one shared folder, so the gallery reads where photos are
	/// saved. For example, data "/x/data" gives "/x/data/" followed by global_db.Save_Folder_Name.
	/// </summary>
	static string SaveRoot { get { return Path.Combine(data, global_db.Save_Folder_Name); } }

	public static void Register(string dataFolder)
	{
		// Resolved once, here. The builders are lambdas or method groups that run only when Engine
		// loads a scene, so data is already set when they read it.
		data = Path.GetFullPath(dataFolder);
		Engine.RegisterScene(First, () => Obj("LoadDB_manager").AddComponent<LoadDB_manager>());
		Engine.RegisterScene("1_Title", Title);
		Engine.RegisterScene("2_Pic", Pic);
		Engine.RegisterScene("3_Gallery", Gallery);
		Engine.RegisterScene("4_Rank", Rank);
		Engine.RegisterScene("5_Store", Store);
		Engine.RegisterScene("4_Rank_old", RankOld);
	}

	// The objects every scene of the main flow holds: camera, popups (JUI, JAni) and the user bar.
	static GameObject Common()
	{
		// The camera sits at z -4 and is tagged MainCamera so that Camera.main finds it. List3d
		// and Host.ScreenPoint read Camera.main, so Common must run before List3d.
		GameObject cam = Obj("Main Camera", null, 0f, 0f, -4f);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		// Returned so that each scene builder can parent its panels under UI Root.
		GameObject ui = Obj("UI Root");
		// JUI and JAni are separate root objects, not children of UI Root.
		BuildJUI();
		Obj("JAni").AddComponent<JAni>();

		// The user bar is a child of UI Root and holds its two labels as children.
		Userbar_Manager bar = Child<Userbar_Manager>(ui, "Userbar");
		bar.lb_TimeRemain = Label(bar.gameObject, "lb_TimeRemain");
		bar.lb_mystar = Label(bar.gameObject, "lb_mystar");
		return ui;
	}

	static void Title()
	{
		GameObject ui = Common();
		SceneManager_Title title = Obj("0_manager").AddComponent<SceneManager_Title>();
		// A fresh user prefab is made each time the title scene is built.
		title.user_prefab = UserPrefab();
		title.bottom_btns = Obj("bottom_btns", ui, 0f, -400f);
		title.text3d_notice = Lang(title.gameObject, "text3d_notice", "Notice");
		title.text3d_testMessage = Lang(title.gameObject, "text3d_testMessage", "Test");

		Attend_manager attend = Obj("Attend_manager").AddComponent<Attend_manager>();
		attend.gift_nums = new[] { 1, 2, 3, 4, 5, 7, 10 };
		// The attendance popup sits 560 units above UI Root's origin, and its Popup_manager lives
		// on the same object.
		attend.popup_obj = Obj("popup_attend", ui, 0f, 560f);
		Popup_manager popup = attend.popup_obj.AddComponent<Popup_manager>();
		popup.tm_title = Text(attend.popup_obj, "tm_title");
		popup.tm_msg = Text(attend.popup_obj, "tm_msg");
	}

	// The user prefab: User with its nations (JNationALL, "0_Null" for none), kept across scenes.
	static GameObject UserPrefab()
	{
		GameObject p = Obj("User");
		User user = p.AddComponent<User>();
		user.language = User.Language.English;
		// Six flags, one for each mirror that Pic builds (Mirror1 to Mirror6); the first three
		// start open.
		user.isMirrorsOpen = new[] { true, true, true, false, false, false };
		user.count_forEnableRankingUpload = 3;
		user.count_forEnableVote = 5;
		user.starsPerTimeGift = 3;
		user.durationForGiftInSec = 60f;
		// The nation objects become children of the user object itself, so they go with the
		// prefab.
		user.jNationAll = Nations(p);
		return Engine.Prefab(p);
	}

	static JNationALL Nations(GameObject holder)
	{
		JNationALL all = holder.AddComponent<JNationALL>();
		// Each row holds the object name, the code and the English name. Row 0, "0_Null", has an
		// empty code; Host.Show prints that same name when the user's nation is null.
		string[,] nations = { { "0_Null", "", "None" }, { "Korea", "KR", "Korea" }, { "Japan", "JP", "Japan" }, { "China", "CN", "China" }, { "USA", "US", "USA" }, { "Spain", "ES", "Spain" } };
		// Sized from the rows, so it holds 6 entries, "0_Null" included.
		all.allNations = new JNation[nations.GetLength(0)];
		for (int i = 0; i < all.allNations.Length; i++)
		{
			// Each nation is a child of holder named from column 0, with its own "NationName" text
			// as a child.
			JNation nation = Child<JNation>(holder, nations[i, 0]);
			nation.NationCode = nations[i, 1];
			nation.NationName = Lang(nation.gameObject, "NationName", nations[i, 2]);
			all.allNations[i] = nation;
		}
		return all;
	}

	// JUI with its popup root, its input-blocking collider in front of the 3D list, and the popup prefabs.
	static void BuildJUI()
	{
		// At z -2.5, JUI lies between the camera at -4 and the 3D list root at 8.4. Its 20×20
		// collider is created disabled.
		GameObject g = Obj("JUI", null, 0f, 0f, -2.5f);
		Box(g, 20f, 20f, 0.1f).enabled = false;
		JUI jui = g.AddComponent<JUI>();
		GameObject root = Obj("root_forJPopups", g);
		// Anything JUI puts under this root is scaled by 0.002; a width of 300 becomes 0.6 world
		// units.
		root.transform.localScale = Vector3.one * 0.002f;
		jui.root_forJPopups = root.transform;
		jui.jlang_quit = Lang(g, "jlang_quit", "Quit", "앱 종료");
		jui.jlang_question_quit = Lang(g, "jlang_question_quit", "Do you really want to quit?", "정말 종료 하시겠습니까?");
		jui.jlang_star_insufficienty = Lang(g, "jlang_star_insufficienty", "Not enough stars", "별이 부족합니다.");
		jui.jlang_star_insufficient_msg = Lang(g, "jlang_star_insufficient_msg", "You have not enough stars. Go to the store?", "별이 부족합니다. 스토어로 이동하시겠습니까?");

		// One text prefab with character size 10 is shared by every arranger in the popups below.
		GameObject text3d = TextPrefab("prefab_3dText", 10f);
		jui.prefab_alert_jpopup = AlertPrefab(text3d);
		jui.prefab_dialog_jpopup = DialogPrefab(text3d);
		jui.prefab_giveStar_jpopup = GiveStarPrefab(text3d);
		jui.prefab_takeStar_jpopup = TakeStarPrefab(text3d);
		jui.prefab_loading_jpopup = LoadingPrefab();
		jui.prefab_login_jpopup = LoginPrefab();
		jui.prefab_join_jpopup = JoinPrefab();
		jui.prefab_JToast = ToastPrefab(text3d);
	}

	static GameObject AlertPrefab(GameObject text3d)
	{
		JpopupAlert a = Obj("JpopupAlert").AddComponent<JpopupAlert>();
		GameObject p = a.gameObject;
		a.text_title = Text(p, "text_title");
		a.text_msg = Text(p, "text_msg");
		// The arranger is kept in the popup's field and measures text_msg against a width of 300.
		a.text3dArrange = Arranger(a.text_msg, text3d, 300f);
		a.bg_transform = Obj("bg", p).transform;
		a.btn_obj = Obj("btn_ok", p).transform;
		return Engine.Prefab(p);
	}

	static GameObject DialogPrefab(GameObject text3d)
	{
		JpopupDialog d = Obj("JpopupDialog").AddComponent<JpopupDialog>();
		GameObject p = d.gameObject;
		d.text3d_title = Text(p, "text3d_title");
		d.text3d_message = Text(p, "text3d_message");
		d.text3dArrange = Arranger(d.text3d_message, text3d, 300f);
		d.bg_transform = Obj("bg", p).transform;
		d.btn_obj_yes = Obj("btn_yes", p).transform;
		d.btn_obj_no = Obj("btn_no", p).transform;
		return Engine.Prefab(p);
	}

	static GameObject GiveStarPrefab(GameObject text3d)
	{
		JpopupGiveStar s = Obj("JpopupGiveStar").AddComponent<JpopupGiveStar>();
		GameObject p = s.gameObject;
		s.text3d_title = Text(p, "text3d_title");
		s.text3d_msg = Text(p, "text3d_msg");
		// This arranger is added to text3d_msg's object but is not stored in any field.
		Arranger(s.text3d_msg, text3d, 300f);
		// The star is a root object of its own, with an Animation and a MeshRenderer, made into
		// its own prefab.
		GameObject star = Obj("star");
		star.AddComponent<Animation>();
		star.AddComponent<MeshRenderer>();
		s.prefab_star = Engine.Prefab(star);
		s.prefab_particle = ParticlePrefab("particle_star");
		s.lb_star_count = Label(p, "lb_star_count");
		s.lb_x = Label(p, "lb_x", "x");
		s.jlang_conglaturation = Lang(p, "jlang_conglaturation", "Congratulations!");
		s.jlang_timeGift_msg = Lang(p, "jlang_timeGift_msg", "Here is your time gift.");
		s.jlang_shareGift_msg = Lang(p, "jlang_shareGift_msg", "Thank you for sharing!");
		s.jlang_joinGift_msg = Lang(p, "jlang_joinGift_msg", "Thank you for joining!");
		s.jlang_rankingGift_msg = Lang(p, "jlang_rankingGift_msg", "Your photo is in the ranking!");
		s.jlang_buyStar_msg = Lang(p, "jlang_buyStar_msg", "Thank you for your purchase!");
		s.jlang_thank_joinAndUpload_msg = Lang(p, "jlang_thank_joinAndUpload_msg", "Thank you for joining! Your photo goes to the ranking.");
		return Engine.Prefab(p);
	}

	static GameObject ParticlePrefab(string name)
	{
		GameObject particle = Obj(name);
		particle.AddComponent<ParticleSystem>();
		return Engine.Prefab(particle);
	}

	static GameObject TakeStarPrefab(GameObject text3d)
	{
		JpopupTakeStar t = Obj("JpopupTakeStar").AddComponent<JpopupTakeStar>();
		GameObject p = t.gameObject;
		t.text3d_starCount = Text(p, "text3d_starCount");
		t.text3d_msg = Text(p, "text3d_msg");
		Arranger(t.text3d_msg, text3d, 300f);
		t.jlang_question_open_mirror = Lang(p, "jlang_question_open_mirror", "Open this mirror with your stars?");
		t.prefab_particle_starDestroy = ParticlePrefab("particle_starDestroy");
		return Engine.Prefab(p);
	}

	static GameObject LoadingPrefab()
	{
		JpopupLoading l = Obj("JpopupLoading").AddComponent<JpopupLoading>();
		// The spinner image is the popup's only child.
		l.loading_img = Obj("loading_img", l.gameObject);
		return Engine.Prefab(l.gameObject);
	}

	static GameObject LoginPrefab()
	{
		JpopupLogin l = Obj("JpopupLogin").AddComponent<JpopupLogin>();
		GameObject p = l.gameObject;
		// The login and join popups both have a child named input_id. Because Host.Find takes the
		// first match, a command may need the "input_id#2" form to reach the other one.
		l.input_id = Child<UIInput>(p, "input_id");
		l.input_pw = Child<UIInput>(p, "input_pw");
		l.jlang_error_blank = Lang(p, "jlang_error_blank", "Please fill in the blanks.");
		l.jlang_error_network = Lang(p, "jlang_error_network", "Network error.");
		l.jlang_no_id = Lang(p, "jlang_no_id", "There is no such ID.");
		l.jlang_wrong_pw = Lang(p, "jlang_wrong_pw", "Wrong password.");
		l.jlang_login_fail = Lang(p, "jlang_login_fail", "Login failed.");
		l.jlang_login_success = Lang(p, "jlang_login_success", "Logged in.");
		// An empty event function name.
		l.LoginSuccess_EventFunc = string.Empty;
		return Engine.Prefab(p);
	}

	static GameObject JoinPrefab()
	{
		JpopupJoin j = Obj("JpopupJoin").AddComponent<JpopupJoin>();
		GameObject p = j.gameObject;
		j.id = Child<UIInput>(p, "input_id");
		j.pw1 = Child<UIInput>(p, "input_pw1");
		j.pw2 = Child<UIInput>(p, "input_pw2");
		j.sprite_flag = Child<UISprite>(p, "sprite_flag");
		j.jlang_errorBlank = Lang(p, "jlang_errorBlank", "Please fill in the blanks.", "회원정보를 입력해 주세요.");
		j.jlang_not_select_nation = Lang(p, "jlang_not_select_nation", "Please choose your nation.", "국적을 선택해 주세요.");
		j.jlang_id_char_no_error = Lang(p, "jlang_id_char_no_error", "The ID must be at least 6 characters.", "아이디는 6글자 이상이어야 합니다.");
		j.jlang_pw_char_no_error = Lang(p, "jlang_pw_char_no_error", "The password must be at least 4 characters.", "비밀번호는 4글자 이상이어야 합니다.");
		j.jlang_pw_different = Lang(p, "jlang_pw_different", "The passwords differ.", "비밀번호가 서로 다릅니다.");
		j.jlang_network_error = Lang(p, "jlang_network_error", "Network error.", "네트워크 에러");
		j.jlang_existID = Lang(p, "jlang_existID", "This ID is in use already.", "이미 사용중인 아이디 입니다.");
		j.jlang_joinFail = Lang(p, "jlang_joinFail", "Join failed.", "회원 가입 실패");
		j.jlang_joinsuccess = Lang(p, "jlang_joinsuccess", "Joined.", "가입 성공");
		return Engine.Prefab(p);
	}

	static GameObject ToastPrefab(GameObject text3d)
	{
		JToast t = Obj("JToast").AddComponent<JToast>();
		GameObject p = t.gameObject;
		t.text_msg = Text(p, "text_msg");
		t.text3dArrange = Arranger(t.text_msg, text3d, 300f);
		t.bg_transform = Obj("bg", p).transform;
		return Engine.Prefab(p);
	}

	// Login, join and the nation picker, in the scenes that upload to the ranking.
	static void Account(GameObject ui)
	{
		JLogin login = Obj("JLogin").AddComponent<JLogin>();
		// Both URLs come from global_db.
		login.url = global_db.login_php;
		JJoin join = Obj("JJoin").AddComponent<JJoin>();
		join.url = global_db.join_php;
		// These minimums agree with the join popup's texts, which ask for at least 6 characters in
		// an ID and 4 in a password.
		join.id_minLength = 6;
		join.pw_minLength = 4;

		// The flag picker is a child of UI Root. Its five sprites take their names and spriteName
		// from the nations other than "0_Null".
		JFlag flag = Child<JFlag>(ui, "JFlag");
		flag.panel_flags = Obj("panel_flags", flag.gameObject);
		foreach (string nation in new[] { "Korea", "Japan", "China", "USA", "Spain" })
			Child<UISprite>(flag.panel_flags, nation).spriteName = nation;
		// Deactivated only after the sprites are added, so the whole panel starts hidden.
		flag.panel_flags.SetActive(false);
	}

	static JUpload Upload()
	{
		JUpload upload = Obj("JUpload").AddComponent<JUpload>();
		upload.url_forImgUpload = global_db.upload_img_php;
		// This is the same SaveRoot folder that JSave writes to.
		upload.path_forAndroidLocal = SaveRoot;
		return upload;
	}

	static void Share(GameObject manager)
	{
		JShare share = Obj("JShare").AddComponent<JShare>();
		// JShare reports success by calling the function named "OnComplete_share" on the manager
		// object it is given. That manager must therefore handle that name.
		share.min_bytes = 1000;
		share.Success_eventTarget = manager;
		share.Success_eventFunc = "OnComplete_share";
	}

	// The 3D list under a root that puts its local y around 9 (rows 2 apart) in front of the camera.
	static JList3d List3d(GameObject[] prefabs)
	{
		// With the root at y -6.5 and the list at local y 9, the list starts at world y 2.5. The
		// min and max limits let its local y range from 9 to 10.
		GameObject root = Obj("3D_root", null, 0f, -6.5f, 8.4f);
		JList3d list = Obj("0_Jlist3D", root, 0f, 9f, 0f).AddComponent<JList3d>();
		list.camera = Camera.main;
		list.Jlist3D_pos_min_y = 9f;
		list.Jlist3D_pos_max_y = 10f;
		list.x_count = 3;
		list.x_span = 1.6f;
		list.y_span = 2f;
		list.prefabs_listItem = prefabs;
		// The list starts with no items. It counts as prepared only when prefabs are given: true
		// for Pic's six mirrors, false for Gallery's empty array.
		list.listItems = new GameObject[0];
		list.isListItemsAleadyPrepared = prefabs.Length > 0;
		list.noImg = Lang(list.gameObject, "noImg", "There is no saved photo.");
		return list;
	}

	/// <summary>
	/// Shared by Pic and Gallery, so both managers get the same sorry texts.
	/// </summary>
	static JLangObj Sorry(GameObject g) { return Lang(g, "jlang_sorry", "Sorry"); }
	static JLangObj SorryRankLimit(GameObject g) { return Lang(g, "jlang_sorry_forRankLimit", "You have no ranking uploads left."); }

	static void Pic()
	{
		GameObject ui = Common();
		SceneManager_mainJ m = Obj("0_manager").AddComponent<SceneManager_mainJ>();
		GameObject g = m.gameObject;
		m.uiPanel_takePhoto = Obj("uiPanel_takePhoto", ui, 0f, -800f);
		m.uiPanel_after_takePhoto = Obj("uiPanel_after_takePhoto", ui, 0f, -900f);
		m.uiPanel_galleryBtn = Obj("uiPanel_galleryBtn", ui, 150f);
		m.uiPanel_changeCamBtn = Obj("uiPanel_changeCamBtn", ui, 150f);
		m.cameraShutter = Obj("cameraShutter");
		// The shutter's "Default Take" clip is given a length of 0.5 s.
		m.cameraShutter.AddComponent<Animation>()["Default Take"].length = 0.5f;
		// The camera screen sits at z -1.6, in front of JUI at -2.5.
		m.cameraScreen = Obj("cameraScreen", null, 0f, 0f, -1.6f);
		m.cameraScreen.AddComponent<MeshRenderer>();
		m.waterMark = Text(ui, "waterMark").gameObject;
		m.waterMark.GetComponent<TextMesh>().text = "watermark";
		// The watermark is parented under UI Root, given its text, then hidden.
		m.waterMark.SetActive(false);
		m.text3d_message = Text(ui, "text3d_message");
		m.jlang_title_save_again = Lang(g, "jlang_title_save_again", "Save again");
		m.jlang_msg_save_again = Lang(g, "jlang_msg_save_again", "This photo is saved already. Save it again?");
		m.jlang_title_save_complete = Lang(g, "jlang_title_save_complete", "Saved");
		m.jlang_msg_save_complete = Lang(g, "jlang_msg_save_complete", "The photo is saved in the gallery.");
		m.jlang_sorry = Sorry(g);
		m.jlang_sorry_forRankLimit = SorryRankLimit(g);
		m.jlang_pointNotice = Lang(g, "jlang_pointNotice", "Tap a mirror to take a photo!");

		GameObject[] mirrors = new GameObject[6];
		// Ids run 1 to 6, and the stars to open are 5 × id. For example, i 2 gives Mirror3, which
		// needs 15.
		for (int i = 0; i < mirrors.Length; i++) mirrors[i] = MirrorPrefab(i + 1, 5 * (i + 1));
		m.jList3D = List3d(mirrors);

		JSave save = Obj("JSave").AddComponent<JSave>();
		save.folder_child_forTempThumb = "temp";
		save.fileName_prefix = "mm";
		save.screenShot_startY_ratio = 0.2f;
		save.screenShot_endY_ratio = 0.8f;
		save.jpg_quality = (int)global_db.Jpeg_Quality;
		// The same SaveRoot that JUpload and JGal use.
		save.path_forAndroidLocal = SaveRoot;

		Obj("JCam").AddComponent<JCam>();

		JInput_Text3D input = Obj("JInput_Text3D").AddComponent<JInput_Text3D>();
		// A separate text prefab with character size 0.05, tagged "3dtext", used for text typed
		// onto a mirror.
		input.prefab_3dText = TextPrefab("prefab_3dText_mirror", 0.05f, "3dtext");
		input.target_3dText_Postion = new Vector3(0f, -0.4f, -1.8f);
		input.target_3dText_Width = 0.8f;
		input.string_max_length = 60;
		input.text_area_x = 0.1f;
		input.text_area_y = 0.7f;
		input.text_widh = 0.8f;
		input.text_height = 0.1f;

		// These are added last. Share gets the manager object so its success callback reaches
		// SceneManager_mainJ.
		Share(g);
		Upload();
		Account(ui);
	}

	static GameObject MirrorPrefab(int id, int starsToOpen)
	{
		Mirror mirror = Obj("Mirror" + id).AddComponent<Mirror>();
		GameObject p = mirror.gameObject;
		// Host.Show reports objects tagged listContent by their picture. The BoxCollider lets
		// Host.ScreenPoint find the centre of a mirror for tap and drag.
		p.tag = "listContent";
		p.AddComponent<JInputReciever>();
		Box(p, 1.4f, 1.8f, 0.1f);
		mirror.mirrorName = Lang(p, "mirrorName", "Mirror" + id);
		mirror.id_temp = id;
		mirror.starsToOpen = starsToOpen;
		mirror.mirrorObj = Obj("mirrorObj", p);
		mirror.mirrorObj.AddComponent<MeshRenderer>();
		mirror.mirrorObj.AddComponent<MeshFilter>();
		mirror.star_count = Text(p, "star_count", 0.05f);
		// Both images are 4×4 blank textures; only their names tell them apart.
		mirror.img_unlocked = Blank("img_unlocked");
		mirror.img_locked = Blank("img_locked");
		mirror.jlang_locked = Lang(p, "jlang_locked", "Locked");
		mirror.jlang_question_open_mirror = Lang(p, "jlang_question_open_mirror", "Open this mirror with your stars?");
		// Three empty meshes, told apart by name.
		mirror.listMesh = new Mesh { name = "listMesh" };
		mirror.mirrorMesh_front = new Mesh { name = "mirrorMesh_front" };
		mirror.mirrorMesh_backward = new Mesh { name = "mirrorMesh_backward" };
		return Engine.Prefab(p);
	}

	static void Gallery()
	{
		GameObject ui = Common();
		SceneManager_gallery m = Obj("0_manager").AddComponent<SceneManager_gallery>();
		GameObject g = m.gameObject;
		// Starts with no gallery items.
		m.objs_galleryItem = new GameObject[0];
		m.panel_forGalleryCloseUp = Obj("panel_forGalleryCloseUp", ui, 0f, -600f);
		m.panel_forPaging = Obj("panel_forPaging", ui, 0f, -205f);
		m.jlang_sorry = Sorry(g);
		m.jlang_sorry_forRankLimit = SorryRankLimit(g);

		// Built like a mirror (tag, receiver, 1.4×1.8 box) so that it can be tapped and shown the
		// same way, then made into a prefab.
		GalleryItem item = Obj("GalleryItem").AddComponent<GalleryItem>();
		item.tag = "listContent";
		item.gameObject.AddComponent<JInputReciever>();
		Box(item.gameObject, 1.4f, 1.8f, 0.1f);
		item.obj_galleryMesh = Obj("obj_galleryMesh", item.gameObject);
		item.obj_galleryMesh.AddComponent<MeshRenderer>();
		m.prefab_galleryItem = Engine.Prefab(item.gameObject);

		// Passing an empty array leaves the list not prepared and with no items.
		JList3d list = List3d(new GameObject[0]);
		JList3d_paging paging = Obj("JList3d_paging", m.panel_forPaging).AddComponent<JList3d_paging>();
		paging.root_btns_paging = Obj("root_btns_paging", paging.gameObject).transform;
		paging.btn_left = Obj("btn_left", paging.gameObject);
		paging.btn_right = Obj("btn_right", paging.gameObject);
		JList3d_pagingItem btn = Obj("btn_paging").AddComponent<JList3d_pagingItem>();
		btn.lb_pageNo = Label(btn.gameObject, "lb_pageNo");
		btn.sprite_bgSelected = Obj("sprite_bgSelected", btn.gameObject);
		btn.sprite_bgUnselected = Obj("sprite_bgUnselected", btn.gameObject);
		// The page button is made at the scene root and turned into a prefab; the paging component
		// holds it.
		paging.prefab_btn_paging = Engine.Prefab(btn.gameObject);
		list.manager_paging = paging;

		// The gallery reads SaveRoot, the folder JSave writes to.
		Obj("JGal").AddComponent<JGal>().path_root = SaveRoot;
		Share(g);
		Upload();
		Account(ui);
	}

	static void Rank()
	{
		GameObject ui = Common();
		SceneManager_Ranking m = Obj("1_SceneManager_Ranking").AddComponent<SceneManager_Ranking>();
		m.btn_camera = Obj("btn_camera", ui);
		m.btn_gallery = Obj("btn_gallery", ui);
		m.btn_vote = Obj("btn_vote", ui);
		m.panel_texture_face = Obj("panel_texture_face", ui);
		m.panel_btns = Obj("panel_btns", ui);
		m.textureFace = Child<UITexture>(m.panel_texture_face, "textureFace");

		JRanking r = Obj("JRanking").AddComponent<JRanking>();
		// Both the ranking URL and the voting URL come from global_db.
		r.ranking_url = global_db.get_ranks_php;
		r.voting_url = global_db.vote_php;
		r.is_scrollBar = true;
		r.is_paging = true;
		r.listNo_perPage = global_db.rows_per_page_InRank;
		r.target_Anchor = Obj("anchor_JList2D", ui);
		r.prefab_JList2D = JList2DPrefab();
		r.prefab_ListItem = RankItemPrefab();
		// A second, separate set of nation objects under its own "JNationALL" root, not the user
		// prefab's.
		r.jNationAll = Nations(Obj("JNationALL"));
		r.jlang_already_voted = Lang(r.gameObject, "jlang_already_voted", "You voted already.");
		r.jlang_thank_vote = Lang(r.gameObject, "jlang_thank_vote", "Thank you for your vote!");
		// Two colors, white and a light blue-grey.
		r.list_colors = new[] { new Color32(255, 255, 255, 255), new Color32(235, 235, 245, 255) };

		// Photos are cached in a "cache" folder under data, which is not inside SaveRoot.
		Obj("JCache").AddComponent<JCache>().target_folder = Path.Combine(data, "cache");
		Obj("Jstrech").AddComponent<Jstrech>();

		Ranking_type_manager type = Obj("Ranking_type_manager", ui).AddComponent<Ranking_type_manager>();
		type.selected_color = new Color32(255, 200, 0, 255);
		type.normal_color = new Color32(255, 255, 255, 255);
		// Each button is an object with a child named "Label" that carries the text.
		type.btn_hot = LabelButton(type.gameObject, "btn_hot", "Hot");
		type.btn_new = LabelButton(type.gameObject, "btn_new", "New");
		type.btn_legend = LabelButton(type.gameObject, "btn_legend", "Legend");

		Ranking_Area_manager area = Obj("Ranking_Area_manager", ui).AddComponent<Ranking_Area_manager>();
		// The area buttons use distinct names, so Host.Find's exact match for "btn_new" or
		// "btn_legend" still lands on the type manager's buttons.
		area.btn_new = LabelButton(area.gameObject, "btn_area_new", "New");
		area.btn_legend = LabelButton(area.gameObject, "btn_area_legend", "Legend");
		area.btn_list1 = LabelButton(area.gameObject, "btn_list1", "World");
		area.btn_list2 = LabelButton(area.gameObject, "btn_list2", "Domestic");
		area.lb_select_area = Label(area.gameObject, "lb_select_area");
	}

	static GameObject LabelButton(GameObject parent, string name, string text)
	{
		GameObject b = Obj(name, parent);
		Label(b, "Label", text);
		return b;
	}

	// The ranking list: a scroll panel with its grid, a scroll bar panel and the page buttons.
	static GameObject JList2DPrefab()
	{
		JList2D list = Obj("JList2D").AddComponent<JList2D>();
		GameObject p = list.gameObject;
		// The list object is tagged JList2D and has a 480×600 collider.
		p.tag = "JList2D";
		Box(p, 480f, 600f, 1f);
		p.AddComponent<JList2D_Communicate>();

		list.UIpanel_scroll = Obj("UIpanel_scroll", p).AddComponent<UIPanel>();
		// The scroll panel is tagged "UIPanel_scroll" and holds a draggable panel with a Grid
		// child.
		list.UIpanel_scroll.gameObject.tag = "UIPanel_scroll";
		list.UIpanel_scroll.gameObject.AddComponent<UIDraggablePanel>();
		Child<UIGrid>(list.UIpanel_scroll.gameObject, "Grid");
		list.UIpanel_sbar = Obj("UIpanel_sbar", p).AddComponent<UIPanel>();
		Child<UIScrollBar>(list.UIpanel_sbar.gameObject, "Scroll Bar");

		// Paging sits 350 below the list. It and the list point at each other: paging.JList2D here
		// and list.UIpanel_JPage below.
		JList2d_paging paging = Obj("JList2d_paging", p, 0f, -350f).AddComponent<JList2d_paging>();
		paging.root_btns_paging = Obj("root_btns_paging", paging.gameObject).transform;
		paging.JList2D = list;
		paging.btn_left = Obj("btn_left", paging.gameObject);
		paging.btn_right = Obj("btn_right", paging.gameObject);
		JList2d_pagingItem btn = Obj("btn_paging").AddComponent<JList2d_pagingItem>();
		btn.lb_pageNo = Label(btn.gameObject, "lb_pageNo");
		btn.sprite_bgSelected = Obj("sprite_bgSelected", btn.gameObject);
		btn.sprite_bgUnselected = Obj("sprite_bgUnselected", btn.gameObject);
		paging.prefab_btn_paging = Engine.Prefab(btn.gameObject);
		list.UIpanel_JPage = paging;
		return Engine.Prefab(p);
	}

	static GameObject RankItemPrefab()
	{
		Item_rank_manager item = Obj("Item_rank").AddComponent<Item_rank_manager>();
		GameObject p = item.gameObject;
		// The collider and the "Background" child are both 460×100.
		Box(p, 460f, 100f, 1f);
		item.sprite_flag = Child<UISprite>(p, "sprite_flag");
		item.sprite_bg = Child<UISprite>(p, "sprite_bg");
		item.tex_face = Child<UITexture>(p, "tex_face");
		item.btn_enlarge = Child<UIButton>(p, "btn_enlarge");
		item.label_nickName = Label(p, "label_nickName");
		item.label_voteNum = Label(p, "label_voteNum");
		Obj("Background", p).transform.localScale = new Vector3(460f, 100f, 1f);
		item.jlang_sentence_failure = Lang(p, "jlang_sentence_failure", "Sorry");
		item.jlang_msg_canNotVoteSelf = Lang(p, "jlang_msg_canNotVoteSelf", "You cannot vote for yourself.");
		item.jlang_msg_canNotVoteForDayLimit = Lang(p, "jlang_msg_canNotVoteForDayLimit", "You have no votes left today.");
		return Engine.Prefab(p);
	}

	// The older ranking screen: no scene of the main flow holds it; "load 4_Rank_old" reaches it.
	static void RankOld()
	{
		// This scene gets no Common(): no camera, JUI or user bar. With no MainCamera,
		// Host.ScreenPoint returns null, so tap and drag on an object fail here.
		GameObject ui = Obj("UI Root");
		// Host.Show marks this object "(spinning)".
		progressAni_Manager progress = Child<progressAni_Manager>(ui, "Progress_Animation");
		progress.speed = 200f;
		SceneManager_Rank m = Obj("1_SceneManager_Rank").AddComponent<SceneManager_Rank>();
		// Unlike SaveRoot, this is the data folder itself.
		m.upper_folder = data;
		m.progress_Ani = progress.gameObject;
		m.UI_rank = Obj("UI_rank", ui);
		m.UI_page = Obj("UI_page", ui);
		m.UI_ranking_list = Obj("UI_ranking_list", ui);
		m.btns_move = Obj("btns_move", ui);
		m.UI_face = Obj("UI_face", ui);
		m.tex_face = Child<UITexture>(m.UI_face, "tex_face").gameObject;
		// Hidden only after its tex_face child has been added.
		m.UI_face.SetActive(false);

		DownImg_Manager downloader = Obj("DownImg").AddComponent<DownImg_Manager>();
		downloader.tag = "downloader";
		// The downloader is tagged "downloader". The same prefab goes to both the manager and
		// DrawList_Manager.
		m.DownImg_obj = Engine.Prefab(downloader.gameObject);

		Obj("2_DownLoad_Manager").AddComponent<DownLoad_Manager>().progress_Ani = progress.gameObject;
		DrawList_Manager draw = Obj("DrawList_Manager").AddComponent<DrawList_Manager>();
		draw.DownImg_obj = m.DownImg_obj;
		draw.item_scroll_panel = Obj("item_scroll_panel", m.UI_ranking_list);
		draw.items_parent = Child<UIGrid>(draw.item_scroll_panel, "items_parent").gameObject;
		// The rows are 110 apart while each item is 100 high, which leaves a 10-unit gap.
		draw.items_parent.GetComponent<UIGrid>().cellHeight = 110f;
		GameObject item = RankItemPrefab();
		// Tagged "item_rank" before being handed to Engine.Prefab; that result becomes item_list.
		item.tag = "item_rank";
		draw.item_list = Engine.Prefab(item);
		Child<UIScrollBar>(m.UI_ranking_list, "Scroll Bar");

		Obj("JCache").AddComponent<JCache>().target_folder = Path.Combine(data, "cache");
	}

	static void Store()
	{
		GameObject ui = Common();
		SceneManager_store m = Obj("0_manager").AddComponent<SceneManager_store>();
		GameObject g = m.gameObject;
		m.jlang_hello = Lang(g, "jlang_hello", "Hello!");
		m.jlang_instruction_share = Lang(g, "jlang_instruction_share", "Share your photos from the gallery to get stars.");
		m.jling_instructionUpload = Lang(g, "jling_instructionUpload", "Upload your photos to the ranking from the gallery to get stars.");
		m.jlang_thank = Lang(g, "jlang_thank", "Thank you");
		m.jlang_msg_thankForPurchase = Lang(g, "jlang_msg_thankForPurchase", "Thank you for your purchase!");

		// Stars and prices pair by index. For example, i 0 gives 100 stars at 1000, an object
		// named "ShopItem_1000won" and the id "1000won". The loop runs over stars.Length, so
		// prices must be at least as long.
		int[] stars = { 100, 200, 300, 400, 500 };
		int[] prices = { 1000, 1800, 2500, 3000, 3500 };
		for (int i = 0; i < stars.Length; i++)
		{
			ShopItem item = Obj("ShopItem_" + prices[i] + "won", ui).AddComponent<ShopItem>();
			GameObject s = item.gameObject;
			s.tag = "inApp_List";
			item.jlang_itemName = Lang(s, "jlang_itemName", stars[i] + " stars");
			item.inAppItem_id = prices[i] + "won";
			item.price = prices[i];
			item.monetary_unit = "won";
			item.stars = stars[i];
			// Every item is given canRemoveAds true.
			item.canRemoveAds = true;
			item.text3d_itemName = Text(s, "text3d_itemName");
			item.lb_price = Label(s, "lb_price");
			item.lb_monetaryUnit = Label(s, "lb_monetaryUnit");
			item.lb_stars = Label(s, "lb_stars");
		}

		GoogleIABEventListener listener = Obj("GoogleIABEventListener").AddComponent<GoogleIABEventListener>();
		// The listener holds the very JLangObj instances the manager holds, not copies.
		listener.jlang_thank = m.jlang_thank;
		listener.jlang_msg_thankForPurchase = m.jlang_msg_thankForPurchase;
		Obj("GoogleInAppPurchaseManager").AddComponent<GoogleInAppPurchaseManager>();
		Obj("AdmobManager").AddComponent<AdmobManager>().publisherId = "pub-0000000000000000";
	}
}
