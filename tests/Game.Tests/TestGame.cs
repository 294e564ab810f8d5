using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game as the host does: a fresh scene, the game server stand-in in-process on a free
/// port (seeded from player.json), the GameManager object with the settings pointed at that
/// server, then frames until the network is idle. seed, when given, changes the server's state first.
/// </summary>
public sealed class TestGame : IDisposable
{
	public readonly GameServer Server;

	public TestGame(Action<LitJson.JsonData> seed = null)
	{
		SceneRunner.Reset();
		Server = new GameServer(GameServer.FreePort(), null);
		seed?.Invoke(Server.State);
		Server.Start();
		new GameObject("GameManager").AddComponent<GameManager>();
		Game.GameSettingManager.ServerPath = "http://127.0.0.1:" + Server.Port;
		SceneRunner.RunUntilIdle();
	}

	public GameManager Game
	{
		get { return GameManager.GetInstance(); }
	}

	public PlayerDataClass.PlayerInfo Player
	{
		get { return Game.PlayerManager.playerInfo; }
	}

	/// <summary>
	/// A click on the active object of that name, as UICamera sends it, then frames until idle.
	/// </summary>
	public void Click(string name)
	{
		Assert.True(UICamera.Click(Find(name)), "click refused: " + name);
		SceneRunner.RunUntilIdle();
	}

	public void Press(string name, bool pressed)
	{
		Assert.True(UICamera.Press(Find(name), pressed), "press refused: " + name);
		SceneRunner.RunUntilIdle();
	}

	public static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		Assert.True(found != null, "no active object " + name);
		return found;
	}

	/// <summary>
	/// The text of the label at path under the active object named root.
	/// </summary>
	public static string Text(string root, string path)
	{
		return Find(root).transform.Find(path).GetComponent<UILabel>().text;
	}

	public static string Banner()
	{
		return Text("ErrorBanner", "Label");
	}

	public void Dispose()
	{
		Assert.Empty(SceneRunner.Exceptions);
		Server.Stop();
	}
}
