// The host's part: takes the typed commands (one a line), runs the frame loop, and prints what a person
// would see. click/input/type/tap/drag/key/pause/resume/wait/show/load/quit.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	// Starts the program: the first scene, with its data in dataFolder.
	public static void Start(string dataFolder)
	{
		Engine.Reset(System.IO.Path.GetFullPath(dataFolder));
		Scenes.Register(dataFolder);
		Engine.LoadScene(Scenes.First);
		Engine.Run(1f);
	}

	// Runs one command line and returns what it prints (Debug.Log lines are printed as they come).
	public static string Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return string.Empty;
		string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : string.Empty;
		switch (words[0])
		{
			case "click":
				{
					if (words.Length < 3) return "usage: click <object> <function> [<object passed as argument>]";
					GameObject target = Find(words[1]);
					if (target == null) return "no object " + words[1];
					GameObject arg = words.Length > 3 ? Find(words[3]) : null;
					if (words.Length > 3 && arg == null) return "no object " + words[3];
					target.SendMessage(words[2], arg);
					Engine.Frame();
					return "ok";
				}
			case "input":
				{
					if (words.Length < 2) return "usage: input <object> <text>";
					GameObject target = Find(words[1]);
					UIInput input = target == null ? null : target.GetComponent<UIInput>();
					if (input == null) return "no input field " + words[1];
					input.text = rest.Substring(words[1].Length).Trim();
					Engine.Frame();
					return "ok";
				}
			case "type":
				GUI.Type(rest);
				Engine.Frame();
				return "ok";
			case "tap":
				{
					if (words.Length < 2) return "usage: tap <object>";
					Vector3? at = ScreenPoint(words[1]);
					if (at == null) return "nothing to tap: " + words[1];
					Vector3 p = at.Value;
					Input.SetPointer(new Vector2(p.x, p.y));
					Engine.Frame();
					Input.SetPointer();
					Engine.Frame();
					return "tapped at " + new Vector2(p.x, p.y);
				}
			case "drag":
				{
					if (words.Length < 3) return "usage: drag <dx> <dy> [<object to start on>]";
					float dx = float.Parse(words[1], CultureInfo.InvariantCulture), dy = float.Parse(words[2], CultureInfo.InvariantCulture);
					Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
					if (words.Length > 3)
					{
						Vector3? on = ScreenPoint(words[3]);
						if (on == null) return "nothing to drag: " + words[3];
						start = on.Value;
					}
					// Paced in real time too: some scripts time a swipe with the device's clock.
					for (int i = 0; i <= 10; i++)
					{
						Input.SetPointer(new Vector2(start.x + dx * i / 10f, start.y + dy * i / 10f));
						Engine.Frame();
						System.Threading.Thread.Sleep((int)(Time.deltaTime * 1000f));
					}
					Input.SetPointer();
					Engine.Frame();
					return "ok";
				}
			case "key":
				if (words.Length < 2 || words[1] != "escape") return "usage: key escape";
				Input.PressKey(KeyCode.Escape);
				Engine.Frame();
				return "ok";
			case "pause":
			case "resume":
				Engine.Pause(words[0] == "pause");
				Engine.Frame();
				return "ok";
			case "wait":
				Engine.Run(words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1f);
				return "ok";
			case "load":
				if (words.Length < 2) return "usage: load <scene>";
				Application.LoadLevel(words[1]);
				Engine.Frame();
				return "ok";
			case "show":
				return Show();
			default:
				return "unknown command " + words[0] + " (click, input, type, tap, drag, key, pause, resume, wait, load, show, quit)";
		}
	}

	// Where the middle of an object's collider is on the screen.
	static Vector3? ScreenPoint(string name)
	{
		GameObject target = Find(name);
		BoxCollider box = target == null ? null : target.GetComponent<BoxCollider>();
		if (box == null || Camera.main == null) return null;
		return Camera.main.WorldToScreenPoint(target.transform.TransformPoint(box.center));
	}

	// An active object by name, or the clone of a prefab by that name, or one whose name starts with it;
	// "name#n" is the n-th of them.
	public static GameObject Find(string name)
	{
		int nth = 1, hash = name.LastIndexOf('#');
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth)) name = name.Substring(0, hash);
		else nth = 1;
		GameObject[] active = AllActive();
		GameObject[] found = active.Where(g => g.name == name).ToArray();
		if (found.Length == 0) found = active.Where(g => g.name == name + "(Clone)").ToArray();
		if (found.Length == 0) found = active.Where(g => g.name.StartsWith(name, StringComparison.Ordinal)).ToArray();
		return found.Length >= nth ? found[nth - 1] : null;
	}

	static GameObject[] AllActive()
	{
		return Engine.ActiveObjects();
	}

	// What a person would see: the scene, the texts shown, the user's stars and login.
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("scene: " + Application.loadedLevelName);
		foreach (GameObject g in AllActive())
		{
			Vector3 scale = g.transform.lossyScale;
			if (g.transform.position.x > 5000f || scale.x == 0f || scale.y == 0f) continue;
			UITexture picture = g.GetComponent<UITexture>();
			if (picture != null && picture.mainTexture != null) sb.AppendLine("  " + Path(g) + ": shows " + picture.mainTexture.name);
			if (g.GetComponent<Jpopup>() != null) sb.AppendLine("  " + Path(g) + " (popup)");
			if (g.GetComponent<progressAni_Manager>() != null) sb.AppendLine("  " + Path(g) + " (spinning)");
			if (g.tag == "listContent") sb.AppendLine("  " + Path(g) + ": shows " + Picture(g));
			UIInput field = g.GetComponent<UIInput>();
			if (field != null) sb.AppendLine("  " + Path(g) + ": [" + field.text + "]");
			UILabel label = g.GetComponent<UILabel>();
			TextMesh mesh = g.GetComponent<TextMesh>();
			string text = label != null && label.enabled ? label.text : mesh != null && mesh.renderer.enabled ? mesh.text : null;
			if (!string.IsNullOrEmpty(text)) sb.AppendLine("  " + Path(g) + ": " + text.Replace("\n", " / "));
		}
		foreach (string l in GUI.labels) sb.AppendLine("  gui: " + l);
		GameObject u = GameObject.Find("0_user");
		if (u != null)
		{
			User user = u.GetComponent<User>();
			sb.AppendLine("user: " + user.stars + " stars, " + (user.isLogin ? "logged in as " + user.userId : "not logged in")
				+ ", nation " + (user.jNation != null ? user.jNation.name : "0_Null") + ", next time gift in " + (int)user.leftTimeForGift + " s");
		}
		return sb.ToString().TrimEnd();
	}

	// The name of the picture on an object or its first child that has one.
	static string Picture(GameObject g)
	{
		Renderer r = g.renderer;
		if (r != null && r.material.mainTexture != null) return r.material.mainTexture.name;
		foreach (Transform child in g.transform)
		{
			string picture = Picture(child.gameObject);
			if (picture != "nothing") return picture;
		}
		return "nothing";
	}

	static string Path(GameObject g)
	{
		return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
	}
}
