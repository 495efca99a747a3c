// The rules the jobs rest on: damage and defence, shop prices and refusals, artifacts, game-over penalties, endings, cheat checks, the 3x lock.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	/// <summary>
	/// The damage numbers now floating.
	/// </summary>
	static string[] Damages()
	{
		return Engine.Objects.Where(o => o.name == "Damage(Clone)" && o.activeInHierarchy).Select(o => o.GetComponent<UILabel>().text).ToArray();
	}

	// The hero's blow: weapon 2101 (3-6) + STR 0 less the monster's defence, at least 1; a critical doubles it.
	[Fact]
	public void HeroBlowsFollowWeaponDefenceAndCriticals()
	{
		Start();
		Spawn(0, -100); // Slime, defence 0
		Run("wait 0.02");
		int dmg = int.Parse(Damages().Single());
		// Weapon 3-6 with defence 0 and STR 0: the roll itself.
		Assert.InRange(dmg, 3, 6);
		ClearMonsters();
		Run("wait 0.02");
		// The critical option at 100 makes this blow critical.
		Hero.weaponOption2 = 100; // critical option
		Spawn(29, -100); // Red Dragon, defence 20
		Run("wait 0.02");
		// 3-6 less defence 20 falls to the floor of 1, and the critical doubles it to 2.
		Assert.Contains("CRITICAL\n2", Damages());
		NoErrors();
	}

	// A monster's blow: attack less the armour's defence (5 in the story kit), less the absorption option; an elite hits 1.5x.
	[Fact]
	public void MonsterBlowsLoseArmourAndAbsorption()
	{
		NewStoryGame();
		ClearMonsters();
		Spawn(7, -100); // Wolf, attack 13
		Run("wait 1.3");
		// 13 - 5 = 8; 100 - 8 = 92.
		Assert.Equal("92/100", Label("HPLabel"));
		ClearMonsters();
		Hero.helmetOption2 = 50;
		// 13 x 1.5 = 19.5, taken as 19.
		Spawn(7, -100, 1); // elite Wolf: 19
		Run("wait 1.3");
		// From 92, 7 off.
		Assert.Equal("85/100", Label("HPLabel")); // (19 - 5) * 50%
		NoErrors();
	}

	// STR costs charArray[1].strMoney; the weapon's next item its price, an option twice that; no gold or no next item refuses.
	[Fact]
	public void ShopUpgradesChargeTablePricesAndRefuse()
	{
		NewStoryGame();
		GM.AddGold(50);
		Run("call GameManager.OpenShop", "call CharacterManager.ClickStrUp");
		Assert.Equal(1, Hero.GetStr());
		// The first STR cost the whole 50.
		Assert.Equal(0, GM.GetHaveGold());
		Run("call CharacterManager.ClickStrUp");
		Assert.Equal(1, Hero.GetStr());
		// The second STR at 0 gold is refused, and STR stays 1.
		Assert.Contains("Not enough gold!", Messages());

		GM.AddGold(300);
		Run("call ShopManager.ClickItemTab", "call ItemTabManager.ClickUp");
		Assert.Equal(2102, Hero.GetWeaponID());
		// The next weapon cost 100 of the 300.
		Assert.Equal(200, GM.GetHaveGold());
		Run("call ItemTabManager.AddOption");
		// The option cost the remaining 200, twice the item's price.
		Assert.Equal(0, GM.GetHaveGold());
		Assert.True(Hero.weaponOption1 + Hero.weaponOption2 > 0);

		Hero.SetWeaponID(2110); // the last of the story chain
		GM.AddGold(100000);
		Run("wait 1.1", "call ItemTabManager.ClickUp");
		Assert.Equal(2110, Hero.GetWeaponID());
		// Refused with no charge.
		Assert.Equal(100000, GM.GetHaveGold());
		Assert.Contains("No more upgrades for this item", Messages());
		NoErrors();
	}

	// Equipped artifacts (prefs charArtifact1-3): 5 defence -30%, 2 potion heals 100%, 7 gold +30%.
	[Fact]
	public void EquippedArtifactsApplyTheirAbilities()
	{
		NewStoryGame();
		EncryptedPlayerPrefs.SetInt("charArtifact1", 5);
		EncryptedPlayerPrefs.SetInt("charArtifact2", 2);
		EncryptedPlayerPrefs.SetInt("charArtifact3", 7);
		// The prefs are set first because MainScene reads them as it loads.
		NoTips();
		Engine.LoadScene("MainScene");
		Engine.Step();
		ClearMonsters();
		Spawn(21, -100); // Ogre: (61 - 5) x 70% = 39, twice
		Run("wait 2.5");
		// 100 - 39 - 39 = 22.
		Assert.Equal("22/100", Label("HPLabel"));
		ClearMonsters();
		Run("call CharacterManager.ClickHPPotion");
		// Artifact 2: one potion heals to full.
		Assert.Equal("100/100", Label("HPLabel"));
		Spawn(0, 300).Damage(30, false, false); // Slime drops 5 x 1.3
		Run("wait 3");
		// 5 x 1.3 = 6.5, kept as 6.
		Assert.Equal(6, GM.GetHaveGold());
		NoErrors();
	}

	// Endless artifacts 11-20 rise a level per dragon up to 10, and the equipped one's ability follows (13: 5 + 2 per level).
	[Fact]
	public void EndlessArtifactsStopAtLevelTen()
	{
		string[] levels = { "NecklaceManaLevel", "NecklaceTreasureLevel", "JewelProtectectionLevel", "SpellBookRecluseLevel", "SpellBookDestroyerLevel",
			"RingHealthLevel", "RingManaLevel", "FeatherGriffonLevel", "CandlestickLuckLevel", "LampMagicLevel" };
		// Jewel is one short of the cap, so the first dragon lifts it to 10.
		foreach (string level in levels) EncryptedPlayerPrefs.SetInt(level, level == "JewelProtectectionLevel" ? 9 : 10);
		EncryptedPlayerPrefs.SetInt("saveKingdom", 1);
		// Artifacts 11-20 owned.
		EndTests.OwnArtifacts("00000000001111111111");
		Run("call MainMenuManager.ClickNewGame", "call MainMenuManager.EndlessNewGame", "call MainMenuManager.SelectKnight",
			"call MainMenuManager.Click_13", "call MainMenuManager.EquipArtifactOK", "wait 0.1");
		Go(); // the viral prompts closed, time runs
		// Level 9: 5 + 2 x 8 = 21; at level 10: 5 + 2 x 9 = 23.
		Assert.Equal(21, GM.artifactAbility.chanceProtect);
		Spawn(59, 600).Damage(69230, false, false); // Green Dragon
		Assert.Equal(10, GM.artifactLevel.JewelProtectectionLevel);
		Assert.Equal(23, GM.artifactAbility.chanceProtect);
		// All ten are now at 10, so the Blue Dragon and the direct call raise nothing.
		Spawn(60, 600).Damage(71300, false, false); // Blue Dragon: nothing left to raise
		GM.UpgradeArtifact(13);
		Run("wait 6");
		Assert.Contains("This artifact is at its highest level", Messages());
		// The capped levels are saved at 10, not 11.
		Assert.All(levels, level => Assert.Equal(10, EncryptedPlayerPrefs.GetInt(level)));
		Assert.Equal(10, GM.artifactLevel.JewelProtectectionLevel);
		Assert.Equal(23, GM.artifactAbility.chanceProtect);
		NoErrors();
	}

	// Game over: level -2 but not below 1 in story (potions back to 1), nor below 31 in endless (a new run next).
	[Fact]
	public void GameOverFloorsTheLevelAndResetsStoryPotions()
	{
		NewStoryGame();
		Go();
		Hero.AddHPPotion(2);
		GM.SetMonsterLevel(2);
		Spawn(29, -100);
		Run("wait 1.3");
		// 2 - 2 = 0, held at 1.
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("monLv"));
		// Potions go back to 1, in the save and on the hero.
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("hpPotion"));
		Assert.Equal(1, Hero.GetHPPotion());

		EncryptedPlayerPrefs.SetInt("saveKingdom", 1);
		Run("wait 1.1", "call GameManager.DeactiveTutorialShop", "call GameManager.GotoMainMenu",
			"call MainMenuManager.ClickNewGame", "call MainMenuManager.ActiveSelectMode", "call MainMenuManager.EndlessNewGame", "call MainMenuManager.SelectKnight", "wait 0.1");
		Go();
		// 32 - 2 = 30, held at 31 in Endless.
		GM.SetMonsterLevel(32);
		Spawn(62, -100); // Gold Dragon: 755 - 150
		Run("wait 1.3");
		Assert.Equal(CharacterManager.CharState.DEAD, Hero.GetState());
		Assert.Equal(31, EncryptedPlayerPrefs.GetInt("monLv"));
		// An Endless death leaves a new game to start.
		Assert.Equal("new", EncryptedPlayerPrefs.GetString("GameState"));
		NoErrors();
	}

	// With the ten story artifacts the Red Dragon's death brings the princess and the real ending.
	[Fact]
	public void TenArtifactsGiveTheRealEnding()
	{
		GameCenterManager.achievements.Clear();
		EncryptedPlayerPrefs.SetString("artifact", "11111111110000000000");
		Start();
		EndTests.SlayBoss();
		Assert.True(GM.objPrincess.activeSelf);
		Run("wait 5");
		Assert.True(GM.objRealEnding.activeInHierarchy);
		Assert.False(GM.objBadEnding.activeInHierarchy);
		Assert.Equal(100f, GameCenterManager.achievements["artifact12_free"]);
		Run("wait 1", "tap");
		Assert.True(GM.objResult.activeSelf);
		NoErrors();
	}

	// Gold, score and monster level altered behind their checksums read 0, and the game quits 1 s later.
	[Fact]
	public void TamperedCountersReadZeroAndQuit()
	{
		NewStoryGame();
		GM.AddGold(100);
		// Written straight to the fields, past AddGold and SetMonsterLevel, so the checksums no
		// longer match.
		GM.coinAmount = 99999;
		GM.curScore = 99999;
		GM.MonsterLevel = 20;
		Assert.Equal(0, GM.GetHaveGold());
		Assert.Equal(0, GM.GetCurScore());
		Assert.Equal(0, GM.GetMonsterLevel());
		// The quit lands between 0.9 and 1.1 s.
		Run("wait 0.9");
		Assert.False(Engine.QuitRequested);
		Run("wait 0.2");
		Assert.True(Engine.QuitRequested);
		Assert.Contains("You are cheater!! gold", Messages());
		NoErrors();
	}

	// Without its lock (hidden in the paid build), 3x triples the speed.
	[Fact]
	public void ThreeTimesSpeedWorksWithoutTheLock()
	{
		NewStoryGame();
		// With the lock texture hidden, Speed3x is allowed.
		Obj("3xButton").transform.FindChild("Texture").gameObject.SetActive(false);
		Run("call LandManager.Speed3x");
		LandManager land = Obj("LandManager").GetComponent<LandManager>();
		Assert.Equal(3 * land.baseSpeed, land.GetSpeed());
		Assert.DoesNotContain("Locked", Messages());
		NoErrors();
	}
}
