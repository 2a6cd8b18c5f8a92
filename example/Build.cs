// The host's part: small helpers that make objects the way a scene file would hold them.
using UnityEngine;

public static class Build
{
	/// <summary>
	/// Parents the object before setting localPosition, so x, y and z are relative to the parent;
	/// with no parent they are world coordinates. The other object-making helpers here build on
	/// this one.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Only eng and kor carry text; the other three languages are set to empty so none of them is
	/// left null. kor defaults to empty.
	/// </summary>
	public static JLangObj Lang(GameObject parent, string name, string eng, string kor = "")
	{
		JLangObj lang = Obj(name, parent).AddComponent<JLangObj>();
		lang.eng = eng;
		lang.kor = kor;
		lang.chi = lang.jap = lang.spa = string.Empty;
		return lang;
	}

	public static TextMesh Text(GameObject parent, string name, float size = 10f, float y = 0f)
	{
		// The text sits y units above or below its parent's origin, at x 0.
		TextMesh tm = Obj(name, parent, 0f, y).AddComponent<TextMesh>();
		tm.characterSize = size;
		return tm;
	}

	public static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	public static T Child<T>(GameObject parent, string name) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	public static BoxCollider Box(GameObject g, float x, float y, float z)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		return box;
	}

	// A blank placeholder image.
	public static Texture2D Blank(string name) { return new Texture2D(4, 4) { name = name }; }

	// A text measured by Text3D_Arranger_Auto: lines no wider than width, in characterSize units.
	public static Text3D_Arranger_Auto Arranger(TextMesh text, GameObject prefab_3dText, float width)
	{
		// The arranger goes on the text's own object. max_char is fixed at 300, and its text
		// starts empty.
		Text3D_Arranger_Auto arranger = text.gameObject.AddComponent<Text3D_Arranger_Auto>();
		arranger.prefab_3dText = prefab_3dText;
		arranger.max_char = 300;
		arranger.target_width = width;
		arranger.text = string.Empty;
		return arranger;
	}

	public static GameObject TextPrefab(string name, float size, string tag = "Untagged")
	{
		// The object is built at the scene root with its TextMesh and tag in place first, then
		// handed to Engine.Prefab, whose result is returned.
		GameObject p = Obj(name);
		p.AddComponent<TextMesh>().characterSize = size;
		p.tag = tag;
		return Engine.Prefab(p);
	}
}
