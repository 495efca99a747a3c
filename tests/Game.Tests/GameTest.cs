// Test base: starts the program as host/Program.cs does, with its own PlayerPrefs file and a seeded Random, and drives it with the host's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		Engine.Reset();
		PlayerPrefs.FilePath = prefsPath;
		EncryptedPlayerPrefs.keys = null;
		UnityEngine.Random.seed = 7;
		Time.timeScale = 1;
		Probe.Start();
		Scenes.Register();
		Engine.LoadScene("MenuScene");
		Engine.Step();
	}

	public void Dispose()
	{
		Engine.Reset();
		File.Delete(prefsPath);
	}

	// Runs host commands, one a line; returns what they showed.
	protected string Run(params string[] lines)
	{
		return string.Concat(lines.Select(Commands.Run));
	}

	// Menu -> new Story game -> Knight (or Sorcerer) -> prologue tap -> MainScene.
	protected void NewStoryGame(string hero = "SelectKnight")
	{
		Run("call MainMenuManager.ClickNewGame", "call MainMenuManager.StoryNewGame", "call MainMenuManager." + hero, "tap", "wait 0.1");
	}

	// Go, and the start tutorial closed.
	protected void Go()
	{
		Run("call CharacterManager.OnPressGo", "call GameManager.DeactiveTutorialStart");
	}

	protected static GameObject Obj(string name)
	{
		return Engine.Objects.First(o => o.name == name);
	}

	protected static string Label(string name)
	{
		return Obj(name).GetComponent<UILabel>().text;
	}

	protected static void NoErrors()
	{
		Assert.Empty(Engine.Errors);
	}
}
