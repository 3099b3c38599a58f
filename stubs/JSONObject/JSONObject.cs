// Stand-in for the JSONObject library: the members that WebsocketClientController and TextComment call,
// parsing and writing handed on to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public class JSONObject
{
	readonly JsonNode node;

	public JSONObject()
	{
		node = new JsonObject();
	}

	public JSONObject(string json)
	{
		node = JsonNode.Parse(json);
	}

	JSONObject(JsonNode node)
	{
		this.node = node;
	}

	// Null when the field is missing.
	public JSONObject this[string key] => node is JsonObject o && o[key] != null ? new JSONObject(o[key]) : null;

	public string str => node is JsonValue v && v.TryGetValue(out string s) ? s : null;

	public float n => node.GetValue<float>();

	public List<JSONObject> list => node is JsonArray a ? a.Select(x => new JSONObject(x)).ToList() : new List<JSONObject>();

	public void AddField(string name, string value)
	{
		node[name] = value;
	}

	public void AddField(string name, float value)
	{
		node[name] = value;
	}

	public override string ToString() => node.ToJsonString();
}
