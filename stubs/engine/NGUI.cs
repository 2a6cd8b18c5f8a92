// Stand-in of the NGUI plug-in: widgets hold their text, colour and texture; UIGrid lays its children
// out; TypewriterEffect types a label's text over time; NGUIJson decodes JSON into Hashtable, ArrayList,
// double, string and bool. Clicks reach scripts as messages sent by the host, as NGUI's button messages.
using System.Collections;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public class UITexture : UIWidget
{
	public Material material;

	public Texture mainTexture
	{
		get { return material != null ? material.mainTexture : null; }
		set
		{
			if (material == null) material = new Material(Shader.Find("Unlit/Transparent Colored"));
			material.mainTexture = value;
		}
	}
}

public class UIInput : MonoBehaviour
{
	public string text = string.Empty;
}

public class UIButton : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue;
	public float barSize = 1f;
}

public class UIDraggablePanel : MonoBehaviour { }

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

public class UICamera : MonoBehaviour
{
	public bool useMouse = true;
	public bool useTouch = true;
	public bool useKeyboard = true;
	public bool useController = true;
}

// Lays the active children out in a column, cellHeight apart, in the order of their names.
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;

	public void Reposition()
	{
		Transform[] items = transform.children.Where(c => c.gameObject.activeSelf && !c.destroyed)
			.OrderBy(c => c.name, System.StringComparer.Ordinal).ToArray();
		for (int i = 0; i < items.Length; i++)
			items[i].localPosition = new Vector3(0f, -cellHeight * i, items[i].localPosition.z);
	}
}

// Shows its label's text one character after another, charsPerSecond a second.
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;
	UILabel label;
	string full;
	float shown;

	void Start()
	{
		label = GetComponent<UILabel>();
		full = label.text;
		label.text = string.Empty;
	}

	void Update()
	{
		shown += charsPerSecond * Time.deltaTime;
		int n = System.Math.Min(full.Length, (int)shown);
		label.text = full.Substring(0, n);
		if (n == full.Length) Destroy(this);
	}
}

public static class NGUIJson
{
	public static object jsonDecode(string json)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
		}
		catch (JsonException) { return null; }
	}

	static object Convert(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
				return table;
			case JsonValueKind.Array:
				return new ArrayList(e.EnumerateArray().Select(Convert).ToArray());
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
