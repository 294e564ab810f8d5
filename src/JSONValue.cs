/*
 * Wraps one LitJson value as a kind plus a string or a number. Booleans, arrays and objects keep
 * only their kind, and a null input or an unlisted kind becomes Null.
 */
using LitJson;

/// <summary>
/// One value of a JSONObject: its kind, and its text or number.
/// </summary>
public class JSONValue
{
	public JSONValueType Type;
	public string Str;
	public double Number;

	public JSONValue(JsonData data)
	{
		if (data == null)
		{
			Type = JSONValueType.Null;
			return;
		}
		switch (data.GetJsonType())
		{
			case JsonType.String:
				Type = JSONValueType.String;
				Str = (string)data;
				break;
			// Int and Long both widen into the double Number, so callers test one kind for every
			// number.
			case JsonType.Int:
				Type = JSONValueType.Number;
				Number = (int)data;
				break;
			case JsonType.Long:
				Type = JSONValueType.Number;
				Number = (long)data;
				break;
			case JsonType.Double:
				Type = JSONValueType.Number;
				Number = (double)data;
				break;
			case JsonType.Boolean:
				Type = JSONValueType.Boolean;
				break;
			case JsonType.Array:
				Type = JSONValueType.Array;
				break;
			case JsonType.Object:
				Type = JSONValueType.Object;
				break;
			default:
				Type = JSONValueType.Null;
				break;
		}
	}
}
