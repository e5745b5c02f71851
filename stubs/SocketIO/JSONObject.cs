// Replacement of the JSON object type of the socket component: a small JSON tree, parsed with System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type;
	public string str;
	public float n;
	public bool b;
	// Array items, or object values (their keys in the same order in keys).
	public List<JSONObject> list;
	/// <summary>
	/// This list is private in this stub, whereas the library's JSONObject exposes keys as a public
	/// list.
	/// </summary>
	private List<string> keys;

	public JSONObject()
	{
		type = Type.OBJECT;
		list = new List<JSONObject>();
		keys = new List<string>();
	}

	public JSONObject(string json) : this(Root(json)) { }

	/// <summary>
	/// The library's JSONObject(Type) constructor is public, and its AddField also takes bool and
	/// JSONObject values. In this stub those are private or absent, so callers can add only string,
	/// int and float fields.
	/// </summary>
	private JSONObject(Type t) { type = t; }

	private static JsonElement Root(string json)
	{
		using (JsonDocument d = JsonDocument.Parse(json)) return d.RootElement.Clone();
	}

	private JSONObject(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
			case JsonValueKind.Number: type = Type.NUMBER; n = (float)e.GetDouble(); break;
			case JsonValueKind.True:
			case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
			case JsonValueKind.Array:
				type = Type.ARRAY;
				list = new List<JSONObject>();
				foreach (JsonElement item in e.EnumerateArray()) list.Add(new JSONObject(item));
				break;
			case JsonValueKind.Object:
				type = Type.OBJECT;
				list = new List<JSONObject>();
				keys = new List<string>();
				foreach (JsonProperty p in e.EnumerateObject()) AddField(p.Name, new JSONObject(p.Value));
				break;
		}
	}

	public void AddField(string key, string value) { AddField(key, new JSONObject(Type.STRING) { str = value }); }
	public void AddField(string key, int value) { AddField(key, new JSONObject(Type.NUMBER) { n = value }); }
	public void AddField(string key, float value) { AddField(key, new JSONObject(Type.NUMBER) { n = value }); }

	private void AddField(string key, JSONObject value)
	{
		list.Add(value);
		keys.Add(key);
	}

	public JSONObject GetField(string key)
	{
		int i = type == Type.OBJECT ? keys.IndexOf(key) : -1;
		return i < 0 ? null : list[i];
	}

	// Each of these leaves the value as it is when the key is absent or holds another type.
	public void GetField(ref int value, string key)
	{
		JSONObject f = GetField(key);
		if (f != null && f.type == Type.NUMBER) value = (int)f.n;
	}

	public void GetField(ref float value, string key)
	{
		JSONObject f = GetField(key);
		if (f != null && f.type == Type.NUMBER) value = f.n;
	}

	public void GetField(ref bool value, string key)
	{
		JSONObject f = GetField(key);
		if (f != null && f.type == Type.BOOL) value = f.b;
	}

	public void GetField(ref string value, string key)
	{
		JSONObject f = GetField(key);
		if (f != null && f.type == Type.STRING) value = f.str;
	}

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		Print(sb);
		return sb.ToString();
	}

	private void Print(StringBuilder sb)
	{
		switch (type)
		{
			case Type.STRING: sb.Append(JsonSerializer.Serialize(str)); break;
			case Type.NUMBER: sb.Append(n.ToString("R", CultureInfo.InvariantCulture)); break;
			case Type.BOOL: sb.Append(b ? "true" : "false"); break;
			case Type.NULL: sb.Append("null"); break;
			default:
				bool obj = type == Type.OBJECT;
				sb.Append(obj ? '{' : '[');
				for (int i = 0; i < list.Count; i++)
				{
					if (i > 0) sb.Append(',');
					if (obj) sb.Append(JsonSerializer.Serialize(keys[i])).Append(':');
					list[i].Print(sb);
				}
				sb.Append(obj ? '}' : ']');
				break;
		}
	}
}
