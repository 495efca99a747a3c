// Test base: starts the program as host/Program.cs does, with its own PlayerPrefs file and a seeded Random, and drives it with the host's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance per test and Dispose ends each one. Tests run one at a time (the
/// assembly attribute) because the engine, prefs path and Random are static.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// A new file per test, so no saved state carries over. Dispose deletes it.
	/// </summary>
	protected readonly string prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		// The engine is reset before the prefs path is set and the first scene loads, so the menu
		// reads this test's file.
		Engine.Reset();
		PlayerPrefs.FilePath = prefsPath;
		// Cleared, as Restart also does, so no key state from an earlier test is reused.
		EncryptedPlayerPrefs.keys = null;
		// A fixed seed keeps random drops and rolls the same on each run.
		UnityEngine.Random.seed = 7;
		// A test that paused would otherwise leave the static scale at 0.
		Time.timeScale = 1;
		Probe.Start();
		Scenes.Register();
		Engine.LoadScene("MenuScene");
		SignIn();
	}

	// Frames until the menu has signed in to Game Center: its connection probe answers on another thread.
	protected string SignIn()
	{
		string shown = "";
		// Gives up after 500 tries (about 5 s of sleep). The text is returned either way, and
		// callers assert on it.
		for (int i = 0; i < 500 && !shown.Contains("Game Center: signed in"); i++)
		{
			// The real sleep lets the other thread answer between frames.
			System.Threading.Thread.Sleep(10);
			shown += Run("wait 0.02");
		}
		return shown;
	}

	public void Dispose()
	{
		Engine.Reset();
		File.Delete(prefsPath);
	}

	// Runs host commands, one a line; returns what they showed.
	protected string Run(params string[] lines)
	{
		// Lines run in order, and their outputs are joined in that order.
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

	// A new Story game with no tips, and Go.
	protected void Start(string hero = "SelectKnight")
	{
		NoTips();
		NewStoryGame(hero);
		Go();
	}

	protected static GameObject Obj(string name)
	{
		// The first object of that name; throws if there is none.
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

	protected static GameManager GM { get { return GameManager.Instance; } }
	protected static CharacterManager Hero { get { return CharacterManager.Instance; } }

	protected static bool Active(string name) { return Engine.Objects.Any(o => o.name == name && o.activeInHierarchy); }
	protected static void Shown(params string[] names) { foreach (string n in names) Assert.True(Active(n), n + " hidden"); }
	protected static void Hidden(params string[] names) { foreach (string n in names) Assert.False(Active(n), n + " shown"); }

	// Tutorials and tips already seen (the start tutorial aside), so no dialog pauses the run; set before the game scene loads.
	protected static void NoTips()
	{
		// Public GameManager fields named tutorial... share their names with the prefs keys.
		// tutorialStart is left unseen so Go can close it.
		foreach (var f in typeof(GameManager).GetFields().Where(f => f.Name.StartsWith("tutorial") && f.Name != "tutorialStart"))
			EncryptedPlayerPrefs.SetInt(f.Name, 1);
	}

	// A monster from the pool, placed as GameManager.PickupMonster places one (type 1: elite); hp and atk, where given, replace the table's.
	protected static MonsterManager Spawn(int index, float x, int type = 0, int hp = 0, int atk = 0)
	{
		GameObject m = GM.monsterPool.pop();
		m.transform.localPosition = new Vector3(x, -155, -2);
		m.transform.localEulerAngles = new Vector3(0, 0, -180);
		m.transform.localScale = new Vector3(128, 128, 5);
		m.rigidbody.velocity = Vector3.zero;
		MonsterProperty data = GM.monsterArray[index];
		if (hp > 0) data.hp = hp;
		if (atk > 0) data.atk = atk;
		MonsterManager mon = m.GetComponent<MonsterManager>();
		// Data first, so UpdateSpeed and the HP bar use this monster's values.
		mon.SetData(data, type);
		mon.UpdateSpeed();
		m.SetActive(true);
		mon.UpdateHpBar();
		return mon;
	}

	// A chest or decoration placed as GameManager.PickupDeco places one.
	protected static GameObject Place(ObjectPool<GameObject> pool, float x)
	{
		GameObject go = pool.pop();
		go.transform.localPosition = new Vector3(x, -155, 0);
		TreasureManager chest = go.GetComponent<TreasureManager>();
		if (chest != null) { chest.UpdateSpeed(); chest.SetIsOpend(false); chest.SetState(TreasureManager.TreasureState.MOVE); go.renderer.material.mainTexture = GM.GetTreasureTexure(0); }
		else { go.GetComponent<DecoManager>().UpdateSpeed(); go.GetComponent<DecoManager>().DisableEnter(); }
		go.SetActive(true);
		return go;
	}

	// The live monsters on the stage.
	protected static MonsterManager[] Monsters()
	{
		// A monster can still be active in state DEAD, so those are left out.
		return Engine.Objects.Where(o => o.name == "Monster(Clone)" && o.activeInHierarchy).Select(o => o.GetComponent<MonsterManager>())
			.Where(m => m.GetState() != MonsterManager.MonState.DEAD).ToArray();
	}

	protected static void ClearMonsters()
	{
		foreach (MonsterManager m in Monsters()) m.DeactiveMonster();
	}

	// The floating messages now shown.
	protected static string Messages()
	{
		return string.Join("|", Engine.Objects.Where(o => o.name == "Message(Clone)" && o.activeInHierarchy)
			.Select(o => o.transform.FindChild("Label").GetComponent<UILabel>().text));
	}

	protected static void Field(string name, object value)
	{
		// Only non-public instance fields are found. A wrong name makes GetField return null, and
		// SetValue then throws.
		typeof(GameManager).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(GM, value);
	}
}
