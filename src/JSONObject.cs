using LitJson;

/// <summary>
/// A reply parsed as a JSON object, read by key. The parsing is LitJson's.
/// </summary>
public class JSONObject
{
	private JsonData data;

	public JSONObject(JsonData data)
	{
		this.data = data;
	}

	/// <summary>
	/// Parses the text; a reply that is not a JSON object gives null.
	/// </summary>
	public static JSONObject Parse(string text)
	{
		try
		{
			JsonData parsed = JsonMapper.ToObject(text);
			return parsed.IsObject ? new JSONObject(parsed) : null;
		}
		catch (JsonException)
		{
			return null;
		}
	}

	public bool ContainsKey(string key)
	{
		return data.ContainsKey(key);
	}

	public JSONValue this[string key]
	{
		get
		{
			return ContainsKey(key) ? new JSONValue(data[key]) : null;
		}
	}
}
