using System;
using System.Collections;

/// <summary>
/// One server request and, once answered, its reply: the text, the parsed JSON object and the
/// callbacks its sender set.
/// </summary>
public class NetRequestNode
{
	public int ID;
	public string description;
	public string url;
	public Hashtable postData;
	/// <summary>
	/// The control the reply is meant for, or null to give it to every registered control.
	/// </summary>
	public ControlBase owner;

	public string FormatResultText;
	public JSONObject JsonData;
	/// <summary>
	/// Transport error text, null when the server answered.
	/// </summary>
	public string error;

	public Action<object> onLoadRequestFinish;
	public Action<object> onLoadRequestError;

	public NetRequestNode(ControlBase owner, string description, int id, string url, Hashtable postData)
	{
		this.owner = owner;
		this.description = description;
		this.ID = id;
		this.url = url;
		this.postData = postData;
	}

	public override string ToString()
	{
		return "NetRequestNode " + ID + " " + description + " " + url + " -> " + (error != null ? error : FormatResultText);
	}
}
