// Stand-in of the JSONObject plug-in class: parses text, gives fields and list items, writes JSON back.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public class JSONObject
{
	readonly JsonNode node;
	public List<JSONObject> list { get; private set; }

	// Text that is no JSON gives a null object, as the plug-in does.
	public JSONObject(string text) : this(Parse(text)) { }

	static JsonNode Parse(string text)
	{
		try { return JsonNode.Parse(text); }
		catch (System.Text.Json.JsonException) { return null; }
	}

	JSONObject(JsonNode node)
	{
		this.node = node;
		list = node is JsonArray array ? array.Select(n => new JSONObject(n)).ToList() : new List<JSONObject>();
	}

	public JSONObject GetField(string name)
	{
		JsonNode field = node is JsonObject obj ? obj[name] : null;
		return field == null ? null : new JSONObject(field);
	}

	public override string ToString() { return node == null ? "null" : node.ToJsonString(); }
}
