// Plain stand-in of the game's server, for running the client here; not a rebuild of it.
// One player's state lives in memory (State, loaded from player.json); each feature adds a file to this
// partial class with methods marked [Route("/pvz/index.php/<module>/<Action>")] that compute their reply from State.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using LitJson;

public partial class GameServer
{
	/// <summary>
	/// Marks a method (Dictionary&lt;string,string&gt; form → JsonData reply) as the handler of one request path.
	/// </summary>
	[AttributeUsage (AttributeTargets.Method)]
	public sealed class RouteAttribute : Attribute
	{
		public readonly string Path;

		public bool NoCookie; // a request without pvz_ios_cookie (a service outside the game's API)

		public RouteAttribute (string path)
		{
			Path = path;
		}
	}

	/// <summary>
	/// The player's whole state, one top-level section per feature ("player", "tools", "organisms", ...).
	/// Handlers read and change it; it is never written back to the data file.
	/// </summary>
	public JsonData State;

	public int Port { get; private set; }

	private readonly Dictionary<string, Func<Dictionary<string, string>, JsonData>> routes = new Dictionary<string, Func<Dictionary<string, string>, JsonData>> ();
	private readonly HashSet<string> cookieFree = new HashSet<string> ();
	private readonly object sync = new object ();
	private HttpListener listener;

	/// <param name="dataFile">the seed; null = player.json beside the program</param>
	public GameServer (int port, string dataFile)
	{
		Port = port;
		State = JsonMapper.ToObject (File.ReadAllText (dataFile ?? Path.Combine (AppContext.BaseDirectory, "player.json")));
		foreach (MethodInfo method in GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			RouteAttribute route = method.GetCustomAttribute<RouteAttribute> ();
			if (route != null)
			{
				routes.Add (route.Path, method.CreateDelegate<Func<Dictionary<string, string>, JsonData>> (this));
				if (route.NoCookie)
				{
					cookieFree.Add (route.Path);
				}
			}
		}
	}

	/// <summary>
	/// A free port on the loopback interface.
	/// </summary>
	public static int FreePort ()
	{
		TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop ();
		return port;
	}

	public void Start ()
	{
		listener = new HttpListener ();
		listener.Prefixes.Add ("http://127.0.0.1:" + Port + "/");
		listener.Start ();
		HttpListener current = listener;
		Task.Run (() => ListenLoop (current));
	}

	public void Stop ()
	{
		if (listener != null)
		{
			listener.Close ();
			listener = null;
		}
	}

	private async Task ListenLoop (HttpListener current)
	{
		while (current.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await current.GetContextAsync ();
			}
			catch (Exception)
			{
				return; // stopped
			}
			_ = Task.Run (() => Serve (context));
		}
	}

	private void Serve (HttpListenerContext context)
	{
		int status = 200;
		JsonData reply;
		try
		{
			string path = context.Request.Url.AbsolutePath;
			Dictionary<string, string> form = ReadForm (context.Request);
			Func<Dictionary<string, string>, JsonData> handler;
			if (!routes.TryGetValue (path, out handler))
			{
				status = 404;
				reply = Error ("unknown request " + path);
			}
			else
			{
				lock (sync)
				{
					string cookie;
					if (!cookieFree.Contains (path) && (!form.TryGetValue ("pvz_ios_cookie", out cookie) || cookie != (string)State["player"]["cookie"]))
					{
						reply = Error ("unknown cookie");
					}
					else
					{
						reply = handler (form);
					}
				}
			}
		}
		catch (Exception e)
		{
			Console.Error.WriteLine ("GameServer: " + context.Request.Url.AbsolutePath + ": " + e);
			reply = Error (e.Message);
		}
		// ToJson(writer) writes the tree as it is now (ToJson() may return a text cached before a change).
		StringWriter text = new StringWriter (CultureInfo.InvariantCulture);
		reply.ToJson (new JsonWriter (text));
		byte[] body = Encoding.UTF8.GetBytes (text.ToString ());
		try
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write (body, 0, body.Length);
			context.Response.Close ();
		}
		catch (Exception e)
		{
			Console.Error.WriteLine ("GameServer: reply not sent: " + e.Message);
		}
	}

	/// <summary>
	/// The query string's and the url-encoded POST body's fields (the body wins).
	/// </summary>
	private static Dictionary<string, string> ReadForm (HttpListenerRequest request)
	{
		Dictionary<string, string> form = new Dictionary<string, string> ();
		foreach (string key in request.QueryString.AllKeys)
		{
			if (key != null)
			{
				form[key] = request.QueryString[key];
			}
		}
		if (request.HasEntityBody)
		{
			string body;
			using (StreamReader reader = new StreamReader (request.InputStream, Encoding.UTF8))
			{
				body = reader.ReadToEnd ();
			}
			var fields = HttpUtility.ParseQueryString (body, Encoding.UTF8);
			foreach (string key in fields.AllKeys)
			{
				if (key != null)
				{
					form[key] = fields[key];
				}
			}
		}
		return form;
	}

	// ---- helpers for the handlers ----

	/// <summary>
	/// The error reply that the client's exception check reads.
	/// </summary>
	public static JsonData Error (string msg)
	{
		JsonData error = NewObject ();
		error["error"] = 1;
		error["msg"] = msg;
		return error;
	}

	public static JsonData NewObject ()
	{
		JsonData data = new JsonData ();
		data.SetJsonType (JsonType.Object);
		return data;
	}

	public static JsonData NewList ()
	{
		JsonData data = new JsonData ();
		data.SetJsonType (JsonType.Array);
		return data;
	}

	/// <summary>
	/// A reward entry as the client's RewardToolInfo reads it: {"id":..,"amount":..}.
	/// </summary>
	public static JsonData Reward (int id, int amount)
	{
		JsonData reward = NewObject ();
		reward["id"] = id;
		reward["amount"] = amount;
		return reward;
	}

	/// <summary>
	/// An int field of the posted form; missing or not a number throws (→ error reply).
	/// </summary>
	public static int FormInt (Dictionary<string, string> form, string key)
	{
		string value;
		int result;
		if (!form.TryGetValue (key, out value) || !int.TryParse (value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
		{
			throw new ArgumentException ("bad or missing field " + key);
		}
		return result;
	}

	/// <summary>
	/// A number of the state as an int, whether it is stored as a number or as a string ("120"); null or empty = 0.
	/// </summary>
	public static int ToInt (JsonData value)
	{
		string text = ToStr (value);
		return text.Length == 0 ? 0 : (int)decimal.Parse (text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A leaf of the state as the text the client's string fields expect ("120" for 120).
	/// </summary>
	public static string ToStr (JsonData value)
	{
		if (value == null)
		{
			return "";
		}
		return value.IsString ? (string)value : value.ToJson ();
	}

	/// <summary>
	/// The field of an object of the state, or null when it has none.
	/// </summary>
	public static JsonData Field (JsonData data, string field)
	{
		return data.ContainsKey (field) ? data[field] : null;
	}

	public JsonData Player
	{
		get { return State["player"]; }
	}

	public int PlayerInt (string field)
	{
		return ToInt (Field (Player, field));
	}

	public void AddPlayerInt (string field, int amount)
	{
		Player[field] = PlayerInt (field) + amount;
	}

	/// <summary>
	/// Takes the price from the premium currency (player.RMB_count); false, and nothing taken, when it is not enough.
	/// </summary>
	public bool TakeRmb (int price)
	{
		if (PlayerInt ("RMB_count") < price)
		{
			return false;
		}
		AddPlayerInt ("RMB_count", -price);
		return true;
	}

	/// <summary>
	/// State["tools"] is an object: tool id (as text) → amount.
	/// </summary>
	public int ToolAmount (int id)
	{
		return ToInt (Field (State["tools"], id.ToString (CultureInfo.InvariantCulture)));
	}

	public void AddTool (int id, int amount)
	{
		State["tools"][id.ToString (CultureInfo.InvariantCulture)] = ToolAmount (id) + amount;
	}

	/// <summary>
	/// Takes amount of the tool; false, and nothing taken, when the player has fewer. A used-up tool leaves the list.
	/// </summary>
	public bool TakeTool (int id, int amount)
	{
		string key = id.ToString (CultureInfo.InvariantCulture);
		int left = ToolAmount (id) - amount;
		if (left < 0)
		{
			return false;
		}
		if (left > 0)
		{
			State["tools"][key] = left;
		}
		else if (State["tools"].ContainsKey (key))
		{
			State["tools"].Remove (key);
		}
		return true;
	}
}
