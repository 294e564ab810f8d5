using System;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part, as Unity's player would do it: makes the scene's GameManager object, runs
/// frames, and turns typed lines into NGUI input:
///   click NAME | press NAME | release NAME   OnClick / OnPress(true) / OnPress(false) to the active object NAME
///   wait SECONDS                               runs that much game time
///   show                                       prints the active windows as a tree
///   quit
/// Each command runs frames until the network is idle before it prints. --log prints the game's log
/// to standard error; --server URL points the settings' server path at another server.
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
		new GameObject("GameManager").AddComponent<GameManager>();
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
					Input(words[0], argument);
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

	private static void Input(string command, string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Console.WriteLine(command + " refused: no active object " + name);
			return;
		}
		bool sent = command == "click" ? UICamera.Click(target) : UICamera.Press(target, command == "press");
		if (!sent)
		{
			Console.WriteLine(command + " refused: " + name + " has no enabled collider");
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
	/// One line for each active object: its name, a label's text, a sprite's name (and its fill when
	/// not full), a slider's value.
	/// </summary>
	private static void Describe(Transform node, int depth, StringBuilder text)
	{
		if (!node.gameObject.activeSelf)
		{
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
