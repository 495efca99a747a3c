// Death, the story ending, endless mode, artifacts, the angel, tips, pause and options, score and saving, Game Center, game speed.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts at the menu, signed in, with its own prefs file (see GameTest). Time moves only
/// through the host's wait commands.
/// </summary>
public class EndTests : GameTest
{
	// A dead hero counts a death, shows the game-over panel, loses two monster levels, saves, and an ad gives 5 gems.
	[Fact]
	public void DeathEndsTheRunWithGameOverPenaltyAndAd()
	{
		NewStoryGame();
		Go();
		GM.SetMonsterLevel(4);
		Spawn(29, -100); // the Red Dragon: 150 - 5 armour > 100 HP
		// 1.3 s lets a monster placed at -100 reach the hero and strike. The other single-blow
		// tests wait the same.
		Run("wait 1.3");
		Assert.Equal(CharacterManager.CharState.DEAD, Hero.GetState());
		string screen = Run("show");
		foreach (string button in new[] { "RetryButton/Label: Retry", "MainMenuButton/Label", "GameOver/Label", "ShopButton/Label", "WatchButton/Label" })
			Assert.Contains(button, screen);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("deathCount"));
		// The saved level carries the penalty: 4 - 2 = 2.
		Assert.Equal(2, EncryptedPlayerPrefs.GetInt("monLv"));
		// NoTips was not called, so the shop tutorial is still unseen. It is closed here before
		// the ad is called.
		Run("wait 1.1", "call GameManager.DeactiveTutorialShop", "call GameManager.ShowUnityAds");
		// The hero started with no gems, so the label shows only the ad's 5.
		Assert.Equal("5", Label("GemLabel"));
		Run("call GameManager.Retry", "wait 0.1");
		// Retry keeps the lowered level rather than restoring 4.
		Assert.Equal(2, GM.GetMonsterLevel());
		Assert.Equal(5, Hero.GetGem());
		// Retry gives back full HP.
		Assert.Equal("100/100", Label("HPLabel"));
		NoErrors();
	}

	// The run to the Red Dragon at level 30: boss message and button, the boss called and slain.
	internal static void SlayBoss()
	{
		GM.SetMonsterLevel(30);
		Field("monsterLevelupCount", 0f); // the next level-up is due
		Commands.Run("wait 4.5"); // no spawns or level-ups in the first 100 units of a run
		Assert.True(GM.objBossButton.activeSelf);
		Assert.Contains("The Red Dragon is coming!", Messages());
		// Cleared first, so after the call the boss is the only live monster and Single finds it.
		ClearMonsters();
		Commands.Run("call GameManager.ClickCallBoss");
		MonsterManager boss = Monsters().Single();
		Assert.Equal("Red Dragon", boss.monData.name);
		boss.Damage(8000, false, false);
		// Long enough for the death sequence to bring up the ending panels that callers check.
		Commands.Run("wait 11.2");
	}

	// Level 30 -> boss -> its death: artifact, kingdom saved, a new game saved while the hero plays on unchanged,
	// bad ending with a hint -> result -> credits -> menu.
	[Fact]
	public void StoryEndsWithTheRedDragon()
	{
		NoTips();
		NewStoryGame();
		GM.AddGold(50);
		// The 50 gold buys one END.
		Run("call CharacterManager.ClickEndUp");
		Hero.AddKey(2);
		Hero.AddHPPotion(2);
		Go();
		SlayBoss();
		// END 1 raised HP max to 145, while the current 100 is kept.
		Assert.Equal(new object[] { 1, "100/145" }, new object[] { Hero.GetEnd(), Label("HPLabel") });
		// The saved game is a fresh one (level 1, no gold or keys, potions 1 and 2), though the
		// live hero still holds 2 keys and extra potions.
		Assert.Equal(new object[] { "new", 1, 0L, 0, 1, 2 }, new object[] { EncryptedPlayerPrefs.GetString("GameState"), EncryptedPlayerPrefs.GetInt("monLv"),
			EncryptedPlayerPrefs.GetLong("gold"), EncryptedPlayerPrefs.GetInt("key"), EncryptedPlayerPrefs.GetInt("hpPotion"), EncryptedPlayerPrefs.GetInt("manaPotion") });
		Assert.True(GM.objBadEnding.activeInHierarchy);
		Assert.False(GM.objRealEnding.activeInHierarchy);
		Assert.StartsWith("Hint", GM.objBadEnding.transform.FindChild("Label").GetComponent<UILabel>().text);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("saveKingdom"));
		// GetArtifactCount(n) counts the owned among the first n; the dragon's is the one story
		// artifact owned.
		Assert.Equal(1, GM.GetArtifactCount(10));
		// Each tap moves one screen on: ending, result, credits, menu.
		Run("tap");
		Assert.True(GM.objResult.activeSelf);
		Run("tap");
		Assert.True(GM.objCredit.activeSelf);
		Run("tap");
		Assert.Equal("MenuScene", Engine.SceneName);
		NoErrors();
	}

	// Endless mode from the menu once a kingdom is saved: level 31, elites, a bonfire break that heals, Keep on, dragon artifacts 11-20.
	[Fact]
	public void EndlessModeRunsWithElitesBreaksAndUpgradableArtifacts()
	{
		NoTips();
		// Endless is refused until a kingdom is saved (see MenuTests).
		EncryptedPlayerPrefs.SetInt("saveKingdom", 1);
		Run("call MainMenuManager.ClickNewGame", "call MainMenuManager.EndlessNewGame", "call MainMenuManager.SelectKnight", "wait 0.1");
		Assert.True(GM.isEndlessMode);
		// Endless starts at 31, past the story's boss level of 30.
		Assert.Equal(31, GM.GetMonsterLevel());
		Assert.True(GM.objDistance.activeSelf);
		Go();
		Run("wait 4.5"); // no spawns in the first 100 units of a run
		// Zero makes an elite due at once.
		Field("monsterEliteCount", 0f);
		Run("wait 0.1");
		// monData.id less 1000 is the table index, so id 1000 is entry 0. An elite has twice the
		// table's HP.
		Assert.Contains(Monsters(), m => m.monData.hp == 2 * GM.monsterArray[m.monData.id - 1000].hp);
		Spawn(30, -100); // a Fire Imp hits for 136 - 150 armour: 1
		Run("wait 1.3");
		// One blow of 1 from 100.
		Assert.Equal("99/100", Label("HPLabel"));
		ClearMonsters();
		// Set short so the bonfire comes within the 7 s wait.
		Field("bonfireUpdateCount", 0.1f);
		Run("wait 7");
		Assert.True(GM.objBreaktime.activeSelf);
		Assert.Equal(GameManager.GameState.BREAKTIME, GM.GetState());
		// The break healed the 99 back to full.
		Assert.Equal("100/100", Label("HPLabel"));
		Run("call GameManager.Keepon");
		Assert.Equal(GameManager.GameState.PLAY, GM.GetState());
		Assert.Equal(CharacterManager.CharState.RUN, Hero.GetState());
		Spawn(59, 600).Damage(69230, false, false); // a Green Dragon slain
		ArtifactLevel lv = GM.artifactLevel;
		// The ten levels start at 0 in a fresh prefs file, and one dragon raises exactly one of
		// them to 1.
		Assert.Equal(1, lv.NecklaceManaLevel + lv.NecklaceTreasureLevel + lv.JewelProtectectionLevel + lv.SpellBookRecluseLevel + lv.SpellBookDestroyerLevel
			+ lv.RingHealthLevel + lv.RingManaLevel + lv.FeatherGriffonLevel + lv.CandlestickLuckLevel + lv.LampMagicLevel);
		// Exactly one of artifacts 11-20 is now owned.
		Assert.Equal(1, GM.GetArtifactCount(20) - GM.GetArtifactCount(10));
		NoErrors();
	}

	// Artifacts in the prefs, then the menu as a new run shows it.
	internal static void OwnArtifacts(string owned)
	{
		// One '0' or '1' per artifact, 20 in all, where the first character is artifact 1.
		EncryptedPlayerPrefs.SetString("artifact", owned);
		Engine.LoadScene("MenuScene");
		// One frame, so the menu's start reads the new prefs.
		Engine.Step();
	}

	// An owned artifact equipped from the menu applies its ability (6: HP max +30%); an event (first potion) finds another, shown.
	[Fact]
	public void ArtifactsAreEquippedFromTheMenuAndFoundByEvents()
	{
		// Only the sixth flag is set: artifact 6.
		OwnArtifacts("00000100000000000000");
		Run("call MainMenuManager.ClickNewGame", "call MainMenuManager.StoryNewGame", "call MainMenuManager.SelectKnight");
		Assert.True(Obj("ArtifactPanel").activeSelf);
		Run("call MainMenuManager.Click_6", "call MainMenuManager.EquipArtifactOK", "tap", "wait 0.1");
		// 100 x 1.3 = 130.
		Assert.Equal("130/130", Label("HPLabel"));
		Spawn(0, -100); // a Slime's hit: 1
		Run("wait 1.3", "call CharacterManager.ClickHPPotion");
		// The potion heals the slime's 1 point and is also the event that finds an artifact.
		Assert.Equal("130/130", Label("HPLabel"));
		// 1 owned before, 2 now.
		Assert.Equal(2, GM.GetArtifactCount(20));
		Assert.Contains("You found an artifact!", Messages());
		Run("wait 3.4");
		Assert.True(GM.objArtifact.activeSelf);
		NoErrors();
	}

	// The angel flies in; the first time its tip stops it; tapped, it rewards (gems with this seed).
	[Fact]
	public void AngelShowsItsTipOnceAndRewardsATap()
	{
		NewStoryGame();
		Go();
		GM.objAngel.SetActive(true); // as GameManager.ActiveAngel
		Run("wait 2.5");
		Assert.True(GM.objTipAngel.activeSelf);
		// The tip is marked seen as it shows, so it stops the angel only once.
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("tutorialTipAngel"));
		Run("call GameManager.DeactiveTutorialTipAngel");
		// Seeded after the tip so the reward roll gives gems. Another seed may give a different
		// reward.
		UnityEngine.Random.seed = 1;
		Run("press Angel", "wait 3");
		Assert.False(GM.objAngel.activeSelf);
		Assert.True(Hero.GetGem() > 0);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("countAngel"));
		NoErrors();
	}

	// The start tutorial and a viral prompt (level 5) show once, saved for later runs.
	[Fact]
	public void TutorialsAndTipsShowOnlyOnce()
	{
		// NoTips is not called, so every tutorial and tip is still unseen here.
		NewStoryGame();
		Run("call CharacterManager.OnPressGo");
		Assert.True(GM.objTutorial.activeSelf);
		Run("call GameManager.DeactiveTutorialStart");
		GM.SetMonsterLevel(5);
		Run("wait 0.1");
		Assert.True(GM.objViral1.activeSelf);
		Run("call GameManager.AcceptTutorialViral1", "call GameManager.GotoMainMenu", "call MainMenuManager.ClickContinue", "wait 0.1");
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("tutorialViral1"));
		// Level 5 is reached again in the continued game, now with the prompt already seen.
		GM.SetMonsterLevel(5);
		Run("call CharacterManager.OnPressGo", "wait 0.1");
		Assert.False(GM.objTutorial.activeSelf);
		Assert.False(GM.objViral1.activeSelf);
		Assert.Equal(GameManager.GameState.PLAY, GM.GetState());
		NoErrors();
	}

	// Pause by Escape and button, resume; weather off and on; the button layout swap; vibrate; back to the menu.
	[Fact]
	public void PauseOptionsAndMainMenu()
	{
		NewStoryGame();
		Go();
		Run("key escape");
		Assert.True(GM.objPause.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Run("key escape");
		Assert.False(GM.objPause.activeSelf);
		// The button path must leave the game playing at full speed, as Escape did.
		Run("call GameManager.ActivePause", "call GameManager.DisablePause");
		Assert.Equal(GameManager.GameState.PLAY, GM.GetState());
		Assert.Equal(1, Time.timeScale);

		Field("weatherState", 2); // snow
		// Taken before TypeTwo so the swap can be checked.
		Vector3 potion = Obj("HPPotionButton").transform.localPosition, skill = Obj("WSkillButton").transform.localPosition;
		Run("call GameManager.OpenOption", "call OptionManager.OffWeather");
		Assert.False(Obj("Snowfall").activeSelf);
		Run("call OptionManager.OnWeather", "call OptionManager.TypeTwo", "call OptionManager.OnVibrate", "call GameManager.CloseOption");
		Assert.True(Obj("Snowfall").activeSelf);
		// TypeTwo swaps the potion and skill buttons.
		Assert.Equal(skill, Obj("HPPotionButton").transform.localPosition);
		Assert.Equal(potion, Obj("WSkillButton").transform.localPosition);
		Spawn(0, -100);
		// The vibration shows in the host's output when the slime strikes.
		Assert.Contains("vibrate", Run("wait 1.3"));

		Run("call GameManager.GotoMainMenu");
		Assert.Equal("MenuScene", Engine.SceneName);
		NoErrors();
	}

	// A kill scores; highscore follows; autosave within 2 s; Continue resumes gold, score, level and hero.
	[Fact]
	public void ScoreIsAutosavedAndContinueResumes()
	{
		Start();
		Field("monsterLevelupCount", 0f); // a level-up is due
		Spawn(0, -100);
		// Within 4.5 s the slime at -100 strikes and the due level-up comes.
		Run("wait 4.5");
		// x < 0 picks the test's slime, not monsters spawned ahead.
		Monsters().First(m => m.transform.localPosition.x < 0).Damage(100, false, false);
		Run("wait 3");
		int score = GM.GetCurScore();
		// At least one kill's score; other kills may add to it.
		Assert.True(score >= SCORE.Monster);
		Assert.Equal(score.ToString(), Label("ScoreLabel"));
		Assert.Equal(score, GM.GetHighscore());
		// A slime drops 5 gold.
		Assert.Equal("5 G", Label("GoldLabel"));
		string hp = Label("HPLabel");
		Hero.AddGem(3);
		Hero.AddKey(1);
		// Covers the autosave interval of up to 2 s.
		Run("wait 2");
		Assert.Equal(score, EncryptedPlayerPrefs.GetInt("curscore"));
		Assert.Equal(score, EncryptedPlayerPrefs.GetInt("highscore"));
		Assert.Equal(5, EncryptedPlayerPrefs.GetLong("gold"));

		Run("call GameManager.GotoMainMenu");
		Assert.Equal(score.ToString(), Label("highscoreLabel"));
		Run("call MainMenuManager.ClickContinue", "wait 0.1");
		Assert.Equal(score, GM.GetCurScore());
		Assert.Equal(5, GM.GetHaveGold());
		// Level 2 comes from the level-up made due at the start.
		Assert.Equal(2, GM.GetMonsterLevel());
		Assert.Equal(hp, Label("HPLabel"));
		Assert.Equal(3, Hero.GetGem());
		Assert.Equal(1, Hero.GetKey());
		NoErrors();
	}

	// A five-kill combo unlocks its achievement; the score earned reaches the leaderboard from the menu.
	[Fact]
	public void PlayEarnsAchievementsAndLeaderboardScores()
	{
		GameCenterManager.achievements.Clear();
		GameCenterManager.scores.Clear();
		Start();
		for (int i = 0; i < 5; i++) Spawn(0, 200 + 10 * i);
		// All five die in one go, which makes the five-kill combo.
		foreach (MonsterManager m in Monsters().Where(m => m.transform.localPosition.x >= 200)) m.Damage(30, false, false);
		Assert.Equal(100f, GameCenterManager.achievements["artifact19_free"]);
		Run("wait 2.1", "call GameManager.GotoMainMenu", "call MainMenuManager.ClickRanking");
		// The leaderboard gets exactly the five kills' score, posted on ClickRanking.
		Assert.Equal(5 * SCORE.Monster, GameCenterManager.scores["story_highscore_free"]);
		NoErrors();
	}

	// 2x doubles the land speed and the monsters follow; 3x is refused while the lock shows.
	[Fact]
	public void GameSpeedChangesAndThreeTimesIsLocked()
	{
		Start();
		LandManager land = Obj("LandManager").GetComponent<LandManager>();
		MonsterManager mon = Spawn(0, 600);
		float x = mon.transform.localPosition.x;
		// The 1x distance over 0.2 s is the baseline.
		Run("wait 0.2");
		float dx1 = x - mon.transform.localPosition.x;
		Run("call LandManager.Speed2x");
		Assert.Equal(2 * land.baseSpeed, land.GetSpeed());
		x = mon.transform.localPosition.x;
		Run("wait 0.2");
		// Compared to one decimal place, since frame steps round the distances.
		Assert.Equal(2 * dx1, x - mon.transform.localPosition.x, 1);
		Run("call LandManager.Speed3x");
		// 3x is refused, so the speed stays at 2x.
		Assert.Equal(2 * land.baseSpeed, land.GetSpeed());
		Assert.Contains("Locked", Messages());
		Run("call LandManager.Speed1x");
		Assert.Equal(land.baseSpeed, land.GetSpeed());
		NoErrors();
	}
}
