// The menu scene (MainMenuManager) through the host's commands.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Exercises the main menu by sending the host "call MainMenuManager.…" commands, key presses and
/// waits, then checking which panels are shown, what labels read, which scene is loaded and what
/// prefs were saved. Most tests write EncryptedPlayerPrefs first and only then call ReloadMenu,
/// because the menu shows what it finds when it loads. Restart goes further and rebuilds the engine
/// to imitate a fresh launch, so that options can be checked across runs. The Game Center test also
/// puts a deliberately silent network behind the menu load, to check that loading does not hang.
/// </summary>
public class MenuTests : GameTest
{
	// Taps on the menu's buttons, in turn.
	string Menu(params string[] methods) { return Run(methods.Select(m => "call MainMenuManager." + m).ToArray()); }

	// The menu again, as a return from the game loads it (the saved prefs read anew).
	void ReloadMenu() { Application.LoadLevel("MenuScene"); Run("wait 0.1"); }

	// A new run of the program: everything gone but the prefs file.
	void Restart()
	{
		// Errors are checked before Engine.Reset, which would otherwise discard any errors raised
		// by the first run.
		NoErrors();
		Engine.Reset();
		// The file path is set again after the reset, so the new run reads the prefs the earlier
		// run wrote.
		PlayerPrefs.FilePath = prefsPath;
		// The keys are cleared so that nothing EncryptedPlayerPrefs cached during the earlier run
		// carries over.
		EncryptedPlayerPrefs.keys = null;
		Scenes.Register();
		Engine.LoadScene("MenuScene");
		// One Step lets the menu scene start before the caller makes its checks.
		Engine.Step();
	}

	/// <summary>
	/// The Camera's AudioSource is used in both the menu and the game scenes, so the same getter
	/// checks the mute state after NewStoryGame.
	/// </summary>
	static AudioSource Music { get { return Obj("Camera").GetComponent<AudioSource>(); } }

	[Fact]
	public void Title_CyclesColourShowsMapHighscoreArtifactsAndPlaysMusic()
	{
		// Only places 1 and 3 of the 20 hold '1', and the test expects "2/20" and the textures
		// named "1" and "3" for them.
		EncryptedPlayerPrefs.SetString("artifact", "10100000000000000000");
		EncryptedPlayerPrefs.SetInt("highscore", 1234);
		ReloadMenu();
		UILabel title = Obj("Title").GetComponent<UILabel>();
		Color before = title.color;
		Run("wait 1");
		// The title's colour must have changed within one second.
		Assert.NotEqual(before, title.color);
		Texture map = Obj("Map1").renderer.material.mainTexture;
		Assert.StartsWith("oryx_16bit_background_", map.name);
		// Both map strips must share the one texture that was picked.
		Assert.Same(map, Obj("Map2").renderer.material.mainTexture);
		Assert.Equal("1234", Label("highscoreLabel"));
		Assert.Equal("2/20", Label("ArtifactsNum"));
		Assert.Equal(new[] { "1", "3" }, Obj("ArtifactGrid").GetComponentsInChildren<UITexture>().Select(t => t.mainTexture.name));
		Assert.True(Music.isPlaying);
		Assert.Equal("sfx_bgm_title_01", Music.clip.name);
		// This run only has to finish without errors; English is restored afterwards so later
		// tests read English labels.
		Application.systemLanguage = SystemLanguage.Korean; // every label takes the language's font
		ReloadMenu();
		Application.systemLanguage = SystemLanguage.English;
		NoErrors();
	}

	[Fact]
	public void NewGame_ModeCharacterPrologueAndTapStartANewGame()
	{
		// This is the whole path from New Game through Story and a character to the prologue,
		// where a tap loads MainScene.
		Menu("ClickNewGame");
		Shown("ModePanel");
		Menu("StoryNewGame");
		Shown("CharacterPanel"); Hidden("ModePanel");
		Menu("SelectSorcerer");
		Shown("Prologue"); Hidden("Menu");
		Run("tap", "wait 0.1");
		Assert.Equal("MainScene", Engine.SceneName);
		Assert.False(GameManager.Instance.isEndlessMode);
		// A story game starts at monster level 1 with full HP and no gold.
		Assert.Equal(1, GameManager.Instance.GetMonsterLevel());
		Shown("FireballButton"); // the Sorcerer's
		Assert.Equal("100/100", Label("HPLabel"));
		Assert.Equal("0 G", Label("GoldLabel"));
		NoErrors();
	}

	[Fact]
	public void NewGame_OverwriteDialogOnlyWithASavedGame_ThenStartsOver()
	{
		// With no saved game, New Game goes straight to the mode panel and no overwrite dialog
		// appears.
		Menu("ClickNewGame", "CloseMode");
		Hidden("NewGameDialog");
		// These prefs make a saved game, so after ReloadMenu the Continue button shows and New
		// Game asks before overwriting.
		EncryptedPlayerPrefs.SetString("GameState", "continue");
		EncryptedPlayerPrefs.SetLong("gold", 500);
		EncryptedPlayerPrefs.SetInt("monLv", 5);
		EncryptedPlayerPrefs.SetInt("gem", 7);
		EncryptedPlayerPrefs.SetInt("key", 2);
		ReloadMenu();
		Shown("Continue");
		Menu("ClickNewGame");
		Shown("NewGameDialog"); Hidden("ModePanel");
		Menu("CancelNewGame");
		Hidden("NewGameDialog");
		// ActiveSelectMode, called from the dialog, goes on to the mode panel.
		Menu("ClickNewGame", "ActiveSelectMode");
		Shown("ModePanel");
		Menu("StoryNewGame", "SelectKnight");
		Run("tap", "wait 0.1");
		// Gold and level start over at 0 and 1, the 7 gems are kept, and keys drop to 0.
		Assert.Equal(0, GameManager.Instance.GetHaveGold());
		Assert.Equal(1, GameManager.Instance.GetMonsterLevel());
		Assert.Equal(new[] { "7", "0", "50/50" }, new[] { Label("GemLabel"), Label("KeyLabel"), Label("MPLabel") }); // gems kept
		NoErrors();
	}

	[Fact]
	public void EndlessNewGame_RefusedUntilAKingdomIsSaved()
	{
		// Endless is refused until saveKingdom is set; the error hides by itself within 2 seconds.
		Menu("ClickNewGame", "EndlessNewGame");
		Shown("ErrorEndless"); Hidden("CharacterPanel");
		Run("wait 2");
		Hidden("ErrorEndless");
		// No reload is needed here, because EndlessNewGame reads the pref when it is tapped.
		EncryptedPlayerPrefs.SetInt("saveKingdom", 1);
		Menu("EndlessNewGame");
		Shown("CharacterPanel");
		Menu("SelectKnight"); // no prologue in Endless
		Run("wait 0.1");
		Assert.True(GameManager.Instance.isEndlessMode);
		// An Endless game starts at monster level 31, not 1.
		Assert.Equal(31, GameManager.Instance.GetMonsterLevel());
		NoErrors();
	}

	[Fact]
	public void ArtifactPanel_ThirdSlotLockedInStoryFreeInEndless()
	{
		EncryptedPlayerPrefs.SetString("artifact", "11100000000000000000");
		EncryptedPlayerPrefs.SetInt("saveKingdom", 1);
		ReloadMenu();
		// The menu instance is fetched so the test can read its slot textures.
		MainMenuManager menu = (MainMenuManager)Commands.Find(typeof(MainMenuManager));
		Menu("ClickNewGame", "StoryNewGame", "SelectKnight");
		// In Story mode the third slot is locked: Click_3 leaves slot 3 empty, while slot 2 takes
		// artifact "2".
		Shown("ArtifactPanel", "Lock");
		Menu("Click_1", "Click_2", "Click_3");
		Assert.Equal("2", menu.textureArtifact2.mainTexture.name);
		Assert.Null(menu.textureArtifact3.mainTexture);
		// Cancel returns to the menu and empties the slots.
		Menu("EquipArtifactCancel");
		Shown("Menu");
		Assert.Null(menu.textureArtifact1.mainTexture);
		Menu("ClickNewGame", "EndlessNewGame", "SelectKnight");
		Hidden("Lock");
		// In Endless mode the slots fill in click order, so clicks 3, 1, 2 put artifact 2 in slot
		// 3 and save charArtifact1..3 as 3, 1, 2.
		Menu("Click_3", "Click_1", "Click_2");
		Assert.Equal("2", menu.textureArtifact3.mainTexture.name);
		Menu("EquipArtifactOK");
		Run("wait 0.1");
		Assert.True(GameManager.Instance.isEndlessMode);
		Assert.Equal(new[] { 3, 1, 2 }, new[] { 1, 2, 3 }.Select(i => EncryptedPlayerPrefs.GetInt("charArtifact" + i)));
		Assert.Equal("2", Obj("Artifact").transform.Find("3").GetComponent<UITexture>().mainTexture.name);
		NoErrors();
	}

	[Fact]
	public void Credits_OpenAndATapGoesBack()
	{
		Menu("ClickCredit");
		Shown("CreditPanel"); Hidden("Menu");
		Run("tap");
		Shown("Menu"); Hidden("CreditPanel");
		NoErrors();
	}

	[Fact]
	public void Options_SetInTheMenuAreKeptAcrossRunsAndIntoTheGame()
	{
		// The options are set from the menu, then read again after Restart and inside a game.
		Menu("OpenOption");
		Shown("OptionPanel"); Hidden("Menu");
		Run("call OptionManager.OffBGM", "call OptionManager.OffSFX", "call OptionManager.OffWeather", "call OptionManager.TypeTwo", "call OptionManager.OnVibrate");
		Assert.True(Music.mute);
		Menu("CloseOption");
		Shown("Menu");
		Restart();
		OptionManager o = OptionManager.Instance;
		// The expected order is BGM, SFX, weather, button type and vibrate; only vibrate was
		// switched on.
		Assert.Equal(new[] { 0, 0, 0, 0, 1 }, new[] { o.GetBGMOption(), o.GetSFXOption(), o.GetWeatherOption(), o.GetButtonOption(), o.GetVibrateOption() });
		Assert.True(Music.mute);
		NewStoryGame();
		// Button type two moves the HP potion button to x = 250 in the game.
		Assert.Equal(250, Obj("HPPotionButton").transform.localPosition.x); // potions right
		Assert.True(Music.mute);
		NoErrors();
	}

	[Fact]
	public void Options_ChangedInTheGamePauseItAndAreKeptForTheMenu()
	{
		NewStoryGame();
		Go();
		// Options opened during play pause the game (timeScale 0); closing them restores 1 and
		// PLAY.
		Run("call GameManager.OpenOption");
		Shown("OptionPanel"); Hidden("MainUI");
		Assert.Equal(0, Time.timeScale);
		Run("call OptionManager.OffBGM", "call OptionManager.TypeTwo");
		Assert.Equal(250, Obj("HPPotionButton").transform.localPosition.x);
		Run("call GameManager.CloseOption");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(GameManager.GameState.PLAY, GameManager.Instance.GetState());
		Run("call GameManager.GotoMainMenu", "wait 0.1");
		Assert.Equal("MenuScene", Engine.SceneName);
		// The changes made during play are still in force back at the menu.
		Assert.Equal(new[] { 0, 0 }, new[] { OptionManager.Instance.GetBGMOption(), OptionManager.Instance.GetButtonOption() });
		Assert.True(Music.mute);
		NoErrors();
	}

	[Fact]
	public void GameCenter_SignsInAtStartPostsRankingAndShowsBoards()
	{
		// The private static flag is reset through reflection so that sign-in runs again, and the
		// scores are cleared so the later checks only see this run's posts.
		typeof(SocialManager).GetField("mAuthenticated", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		GameCenterManager.scores.Clear();
		EncryptedPlayerPrefs.SetInt("highscore", 777);
		EncryptedPlayerPrefs.SetInt("clearTime", 12345);
		EncryptedPlayerPrefs.SetInt("saveKingdom", 2);
		// Port 0 gets a free port; the listener accepts connections but never replies, and the
		// proxy sends all web requests to it.
		System.Net.Sockets.TcpListener silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0); // a network that never answers
		silent.Start();
		System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:" + ((System.Net.IPEndPoint)silent.LocalEndpoint).Port);
		// The reload runs on a background thread so that a hang fails the Join after 5 seconds and
		// cannot keep the process alive.
		System.Threading.Thread load = new System.Threading.Thread(ReloadMenu) { IsBackground = true };
		load.Start();
		Assert.True(load.Join(5000), "the menu froze on a slow network");
		silent.Stop();
		Probe.Start();
		Application.LoadLevel("MenuScene");
		Assert.Contains("Game Center: signed in", SignIn());
		Assert.True(GameCenterManager.achievements.ContainsKey("artifact01_free"));
		Menu("OpenGooglePlay");
		Shown("GameCenterPanel");
		Assert.Contains("Game Center: leaderboards", Menu("ClickRanking"));
		// Each leaderboard receives the prefs value written above.
		Assert.Equal(777, GameCenterManager.scores["story_highscore_free"]);
		Assert.Equal(12345, GameCenterManager.scores["story_cleartime_free"]);
		Assert.Equal(2, GameCenterManager.scores["story_savekingdom_free"]);
		Assert.Contains("Game Center: achievements", Menu("ClickAchivement"));
		NoErrors();
	}

	[Fact]
	public void Exit_EscapeOpensTheDialogAndAcceptQuits()
	{
		// Escape alone opens the exit dialog; the quit request is only made by AcceptExit.
		Run("key escape");
		Shown("ExitDialog");
		Assert.False(Engine.QuitRequested);
		Menu("AcceptExit");
		Assert.True(Engine.QuitRequested);
		NoErrors();
	}

	[Fact]
	public void Escape_ClosesTheOpenPanelBeforeOfferingExit()
	{
		// The array holds pairs of a panel's name and the command that opens it; the loop steps by
		// two. The first pair opens the exit dialog with Escape itself.
		string[] panels = { "ExitDialog", "key escape", "CreditPanel", "call MainMenuManager.ClickCredit", "OptionPanel", "call MainMenuManager.OpenOption",
			"ModePanel", "call MainMenuManager.ClickNewGame", "GameCenterPanel", "call MainMenuManager.OpenGooglePlay" };
		for (int i = 0; i < panels.Length; i += 2)
		{
			Run(panels[i + 1]);
			Shown(panels[i]);
			Run("key escape");
			// Escape on an open panel closes it and returns to the menu without opening the exit
			// dialog.
			Hidden(panels[i], "ExitDialog");
			Shown("Menu");
		}
		// With a saved game, New Game opens the overwrite dialog, and Escape must close that
		// dialog too.
		EncryptedPlayerPrefs.SetString("GameState", "continue");
		ReloadMenu();
		Menu("ClickNewGame");
		Run("key escape");
		Hidden("NewGameDialog", "ExitDialog");
		NoErrors();
	}
}
