using System;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part, as Unity's player would do it: makes the scene's GameManager object, runs
/// frames, and turns typed lines into NGUI input:
///   click NAME | press NAME | release NAME   OnClick / OnPress(true) / OnPress(false) to the active object NAME
///                                            (NAME may be a path, "2/BuyButton", as GameObject.Find takes it)
///   drag NAME VALUE                            drags the scroll bar NAME to VALUE and lets go
///   wait SECONDS                               runs that much game time
///   show                                       prints the active windows as a tree
///   quit
/// Input is delivered in a frame's Update, as NGUI's UICamera delivers touches: after the Start of the
/// objects that came alive before it. Each command runs frames until the network is idle before it
/// prints. --log prints the game's log to standard error; --server URL points the settings' server
/// path at another server.
/// </summary>
public static class Program
{
	private static int reportedExceptions = 0;

	public static void Main(string[] args)
	{
		if (Array.IndexOf(args, "--log") >= 0)
		{
			SceneRunner.Log = Console.Error;
		}
		new GameObject("GameManager").AddComponent<GameManager>().gameObject.AddComponent<TypedInput>();
		int server = Array.IndexOf(args, "--server");
		if (server >= 0 && server + 1 < args.Length)
		{
			GameManager.GetInstance().GameSettingManager.ServerPath = args[server + 1];
		}
		SceneRunner.RunUntilIdle();
		ReportExceptions();
		Console.WriteLine("ready");

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
			switch (words[0])
			{
				case "click":
				case "press":
				case "release":
					Deliver(() => Input(words[0], argument));
					break;
				case "drag":
					Drag(argument);
					break;
				case "wait":
					SceneRunner.RunSeconds(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
					break;
				case "show":
					Show();
					break;
				case "quit":
					return;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					continue;
			}
			SceneRunner.RunUntilIdle();
			ReportExceptions();
		}
	}

	/// <summary>
	/// Delivers typed input in its Update, as UICamera does a player's touches.
	/// </summary>
	private sealed class TypedInput : MonoBehaviour
	{
		public static Action next;

		private void Update()
		{
			Action input = next;
			next = null;
			if (input != null)
			{
				input();
			}
		}
	}

	// Runs one frame that delivers input.
	private static void Deliver(Action input)
	{
		TypedInput.next = input;
		SceneRunner.RunFrame();
	}

	private static bool Input(string command, string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Console.WriteLine(command + " refused: no active object " + name);
			return false;
		}
		bool sent = command == "click" ? UICamera.Click(target) : UICamera.Press(target, command == "press");
		if (!sent)
		{
			Console.WriteLine(command + " refused: " + name + " has no enabled collider");
		}
		return sent;
	}

	/// <summary>
	/// A player's drag of a scroll bar: the press, then 0.6 s of frames holding the bar at value (the
	/// finger's small moves change it each frame, and each change calls onChange), then the release,
	/// which ends the drag.
	/// </summary>
	private static void Drag(string argument)
	{
		int space = argument.LastIndexOf(' ');
		string name = argument.Substring(0, Math.Max(space, 0));
		float value = float.Parse(argument.Substring(space + 1), System.Globalization.CultureInfo.InvariantCulture);
		UIScrollBar bar = null;
		Deliver(() =>
		{
			GameObject target = GameObject.Find(name);
			bar = target == null ? null : target.GetComponent<UIScrollBar>();
			if (bar == null)
			{
				Console.WriteLine("drag refused: no active scroll bar " + name);
			}
			else if (!Input("press", name))
			{
				bar = null;
			}
		});
		for (int i = 0; bar != null && i < 30; i++)
		{
			float held = i % 2 == 0 ? value : value + (value < 0.5f ? 0.005f : -0.005f);
			Deliver(() => bar.scrollValue = held);
		}
		if (bar != null)
		{
			Deliver(() => Input("release", name));
		}
	}

	private static void Show()
	{
		GameObject uiRoot = GameObject.Find("UI Root");
		if (uiRoot == null)
		{
			Console.WriteLine("(no windows)");
			return;
		}
		StringBuilder text = new StringBuilder();
		foreach (Transform window in uiRoot.transform)
		{
			Describe(window, 0, text);
		}
		Console.Write(text.ToString());
	}

	/// <summary>
	/// One line for each active object that is not a fully transparent widget: its name, a label's
	/// text, a sprite's name (and its fill when not full), a slider's value.
	/// </summary>
	private static void Describe(Transform node, int depth, StringBuilder text)
	{
		if (!node.gameObject.activeSelf)
		{
			return;
		}
		UIWidget widget = node.GetComponent<UIWidget>();
		if (widget != null && widget.alpha <= 0f)
		{
			// Fully transparent: nothing of it is seen. Its children have their own alpha.
			foreach (Transform child in node)
			{
				Describe(child, depth, text);
			}
			return;
		}
		text.Append(new string(' ', depth * 2)).Append(node.name);
		UILabel label = node.GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(label.text))
		{
			text.Append(" \"").Append(label.text).Append('"');
		}
		UISprite sprite = node.GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
		{
			text.Append(" [").Append(sprite.spriteName).Append(']');
			if (sprite.fillAmount < 1f)
			{
				text.Append(" <").Append(sprite.fillAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)).Append('>');
			}
		}
		UISlider slider = node.GetComponent<UISlider>();
		if (slider != null)
		{
			text.Append(" <").Append(slider.sliderValue.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)).Append('>');
		}
		text.Append('\n');
		foreach (Transform child in node)
		{
			Describe(child, depth + 1, text);
		}
	}

	private static void ReportExceptions()
	{
		for (; reportedExceptions < SceneRunner.Exceptions.Count; reportedExceptions++)
		{
			Console.Error.WriteLine("error: " + SceneRunner.Exceptions[reportedExceptions].Message);
		}
	}
}
