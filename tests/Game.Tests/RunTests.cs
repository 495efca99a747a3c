// The run in MainScene (GameManager, CharacterManager and the stage) through the host's commands.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays MainScene runs through the host's commands. It starts a game, places monsters, treasures
/// and decorations at x offsets from the hero, advances time with waits and then checks hero and
/// game states, HUD labels, button captions, monster HP bars and saved prefs. Expected amounts are
/// traced from the data the tests observe, such as a Slime's 30 HP and its 5 gold drop.
/// </summary>
public class RunTests : GameTest
{
	/// <summary>
	/// The tests read the HP bar's x scale as remaining HP over maximum HP; for example, a
	/// 10-damage skill on a 30-HP Slime leaves 20f/30.
	/// </summary>
	static float Bar(MonsterManager m) { return m.transform.Find("HpBar").localScale.x; }
	static string Caption(string button) { return Obj(button).transform.Find("Label").GetComponent<UILabel>().text; }

	[Fact]
	public void Run_GoSetsTheHeroRunningScrollsMapAndLandAndBringsMonstersAndDecorations()
	{
		NoTips();
		NewStoryGame();
		float land = Obj("Land1").transform.localPosition.x;
		Run("wait 1");
		// Before Go, the hero stays idle and the land does not move.
		Assert.Equal(CharacterManager.CharState.IDLE, Hero.GetState());
		Assert.Equal(land, Obj("Land1").transform.localPosition.x);
		Go();
		Run("wait 1");
		Assert.Equal(CharacterManager.CharState.RUN, Hero.GetState());
		Hidden("GoButton");
		Assert.True(Obj("Land1").transform.localPosition.x < land);
		Assert.True(Obj("Map1").renderer.material.GetTextureOffset("_MainTex").x > 0);
		bool monster = false, deco = false;
		// Thirty one-second samples must show at least one monster and one decoration; every
		// monster's level stays between 1 and the current monster level.
		for (int i = 0; i < 30; i++)
		{
			Run("wait 1");
			monster |= Active("Monster(Clone)");
			Assert.All(GM.stagePool.GetComponentsInChildren<MonsterManager>(), m => Assert.InRange(m.lv, 1, GM.GetMonsterLevel()));
			deco |= Active("Deco(Clone)");
		}
		Assert.True(monster && deco, monster + " " + deco);
		NoErrors();
	}

	[Fact]
	public void Weather_RainOrSnowByChanceAndOnlyWithTheOptionOn()
	{
		NewStoryGame();
		int rainSeed = 0, snow = 0, clear = 0;
		// Each seed fixes the weather roll for one load of MainScene, and the last seed that gave
		// rain is kept for the second half of the test.
		for (int seed = 1; seed <= 12; seed++)
		{
			Random.seed = seed;
			Application.LoadLevel("MainScene");
			Run("wait 0.02");
			if (Active("Rainfall")) rainSeed = seed;
			else if (Active("Snowfall")) snow++;
			else clear++;
		}
		// Across the 12 loads there must be rain and snow at least once each, and more clear loads
		// than snowy ones.
		Assert.True(rainSeed > 0 && snow > 0 && clear > snow, rainSeed + " " + snow + " " + clear);
		// With the weather option off, the same rain seed shows no rain.
		EncryptedPlayerPrefs.SetInt("optionWeather", 0);
		Random.seed = rainSeed;
		Application.LoadLevel("MainScene");
		Run("wait 0.02");
		Hidden("Rainfall");
		NoErrors();
	}

	[Fact]
	public void Endless_CountsTheDistanceRunAndAContinueResumesIt()
	{
		NoTips();
		EncryptedPlayerPrefs.SetInt("saveKingdom", 1);
		Run("call MainMenuManager.ClickNewGame", "call MainMenuManager.EndlessNewGame", "call MainMenuManager.SelectKnight", "wait 0.1");
		Assert.Equal("0m", Label("DistanceLabel"));
		Go();
		Run("wait 2");
		Shown("DistanceLabel");
		string metres = Label("DistanceLabel");
		// Two seconds of running cover between 5 and 20 metres.
		Assert.InRange(int.Parse(metres.TrimEnd('m')), 5, 20);
		// Continue resumes the Endless run with the same distance still shown.
		Run("call GameManager.GotoMainMenu", "call MainMenuManager.ClickContinue", "wait 0.1");
		Assert.True(GM.isEndlessMode);
		Assert.Equal(metres, Label("DistanceLabel"));
		NoErrors();
	}

	[Fact]
	public void Drops_KeyGemAndPotionFallAndFlyIntoTheirCounts()
	{
		Start();
		Vector3 at = new Vector3(100, -155, 0);
		GM.PickupKey(at);
		GM.PickupGem(at);
		GM.PickupPotion(at);
		GM.PickupManaPotion(at);
		Run("wait 3");
		// Each count rises by one; the potion captions read 2 because the starting single potion
		// is added to the one picked up.
		Assert.Equal(new[] { "1", "1", "2", "2" }, new[] { Label("KeyLabel"), Label("GemLabel"), Caption("HPPotionButton"), Caption("ManaPotionButton") });
		NoErrors();
	}

	[Fact]
	public void Fight_HeroStopsTradesBlowsAndAKillPaysScoreAndGold()
	{
		Start();
		// At x = -60 the Slime is close enough that the hero stops, the land stops scrolling and
		// blows are traded.
		MonsterManager m = Spawn(0, -60);
		Run("wait 0.5");
		Assert.Equal(CharacterManager.CharState.ATTACK, Hero.GetState());
		Assert.False(GM.IsScroll());
		Assert.True(Bar(m) < 1);
		Assert.Contains("Damage(Clone): ", Run("show"));
		// The loop waits at most 15 seconds, in 0.1-second steps, for the kill.
		for (int i = 0; i < 150 && m.GetState() != MonsterManager.MonState.DEAD; i++) Run("wait 0.1");
		Assert.NotEqual("100/100", Label("HPLabel"));
		Assert.Equal(SCORE.Monster, GM.GetCurScore());
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("killTotal"));
		Run("wait 2");
		// The gold paid equals the Slime's drop_money, which the label shows as 5.
		Assert.Equal(GM.monsterArray[0].drop_money, GM.GetHaveGold());
		Assert.Equal("5 G", Label("GoldLabel"));
		NoErrors();
	}

	[Fact]
	public void KillCombo_TwoKillsWithinASecondSetMaxKill()
	{
		Start();
		Run("wait 1");
		Spawn(0, 200, 0, 5);
		Spawn(0, 250, 0, 5);
		// One skill kills both Slimes at once, so the score doubles and maxKill reaches 2.
		Run("call SkillManager.ClickSkill");
		Assert.Equal(2 * SCORE.Monster, GM.GetCurScore());
		Assert.Equal(2, EncryptedPlayerPrefs.GetInt("maxKill"));
		NoErrors();
	}

	[Fact]
	public void MonsterLevel_RisesWithDistanceRunAndIsSaved()
	{
		Start();
		GM.AddGold(1000);
		// Four STR raises and double speed let the hero kill quickly; after 30 seconds the level
		// is still 1, and it must reach 2 within 120 more seconds.
		Run(Enumerable.Repeat("call CharacterManager.ClickStrUp", 4).ToArray());
		Run("call LandManager.Speed2x", "wait 30");
		Assert.Equal(1, GM.GetMonsterLevel());
		for (int i = 0; i < 120 && GM.GetMonsterLevel() == 1; i++) Run("wait 1");
		Assert.Equal(2, GM.GetMonsterLevel());
		Assert.Equal(2, EncryptedPlayerPrefs.GetInt("monLv"));
		NoErrors();
	}

	[Fact]
	public void Skills_CostManaAndHitTheMonsterInFront_NotWithoutOneOrWithoutMana()
	{
		Start();
		// With nothing in front of the hero, the skill is not used and no mana is spent.
		Run("call SkillManager.ClickSkill");
		Assert.Equal("50/50", Label("MPLabel")); // nothing in front: no cost
		MonsterManager m = Spawn(0, 300);
		Run("call SkillManager.ClickSkill");
		// The skill costs 20 MP and does 10 damage (30 to 20 HP); the W skill costs 30 MP and does
		// 15 (20 to 5).
		Assert.Equal("30/50", Label("MPLabel"));
		Assert.Equal(20f / 30, Bar(m), 3);
		Run("call SkillManager.ClickWSkill");
		Assert.Equal("0/50", Label("MPLabel"));
		Assert.Equal(5f / 30, Bar(m), 3);
		Run("call SkillManager.ClickSkill");
		// With 0 MP the skill is refused and the bar stays at 5/30.
		Assert.Equal(5f / 30, Bar(m), 3);
		Assert.Contains("Not enough mana!", Messages());
		NoErrors();
	}

	[Fact]
	public void Skills_TheAirJuggleStrikesEachLiftedMonsterAgain()
	{
		Start();
		MonsterManager m = Spawn(0, 300);
		// A 100% air-juggle chance makes the skill strike a second time: 30 − 10 − 10 leaves
		// 10/30.
		GM.artifactAbility.chanceAirSkill = 100;
		Run("call SkillManager.ClickSkill");
		Assert.Equal(10f / 30, Bar(m), 3);
		NoErrors();
	}

	[Fact]
	public void Fireball_TheSorcerersFliesAndHitsTheFirstMonster()
	{
		// Only the Sorcerer has the fireball; it disappears within 2 seconds after doing 10
		// damage.
		Start("SelectSorcerer");
		MonsterManager m = Spawn(0, 300);
		Run("call GameManager.PickupFireball");
		Shown("Fireball(Clone)");
		Run("wait 2");
		Hidden("Fireball(Clone)");
		Assert.Equal(20f / 30, Bar(m), 3);
		NoErrors();
	}

	[Fact]
	public void Potions_HealAndWhenNoneLeftOneIsBoughtForTwoGemsIfHeHasThem()
	{
		Start();
		MonsterManager m = Spawn(0, -60, 0, 1000, 40);
		Run("wait 3");
		int hp = int.Parse(Label("HPLabel").Split('/')[0]);
		// Three seconds next to the monster bring HP to 50 or below, so the +50 potion cannot be
		// capped at 100.
		Assert.True(hp <= 50, Label("HPLabel"));
		Run("call CharacterManager.ClickHPPotion");
		Assert.Equal(hp + 50 + "/100", Label("HPLabel"));
		Assert.Equal("0", Caption("HPPotionButton"));
		// The first monster is removed and a Slime is placed in front, so the skill can spend mana
		// before the mana potion refills it.
		m.DeactiveMonster();
		Spawn(0, 300);
		Run("call SkillManager.ClickSkill", "call CharacterManager.ClickManaPotion");
		Assert.Equal("50/50", Label("MPLabel"));
		Assert.Equal("0", Caption("ManaPotionButton"));
		// With no HP potions left, the buy prompt opens and pauses the game.
		Run("call CharacterManager.ClickHPPotion");
		Shown("BuyPotion");
		Assert.Equal(0, Time.timeScale);
		// Without gems the purchase is refused, and after 3 seconds play resumes with no potion
		// added.
		Run("call GameManager.AcceptBuyPotion"); // no gems
		Assert.Contains("Not enough gems!", Messages());
		Run("wait 3");
		Assert.Equal("0", Caption("HPPotionButton"));
		Assert.Equal(GameManager.GameState.PLAY, GM.GetState());
		Hero.AddGem(2);
		// Two gems buy one potion, and within 3 seconds it drops and is collected.
		Run("call CharacterManager.ClickHPPotion", "call GameManager.AcceptBuyPotion", "wait 3");
		Hidden("BuyPotion");
		Assert.Equal(0, Hero.GetGem());
		Assert.Equal("1", Caption("HPPotionButton")); // the bought potion dropped and was collected
		NoErrors();
	}

	[Fact]
	public void Chest_WithoutAKeySaysNoKey_WithOneOpensForCoinsAndUsesIt()
	{
		Start();
		// A chest placed at −690 is already behind the hero; it is removed within a second and
		// counted as passed once.
		GameObject passed = Place(GM.treasurePool, -690);
		Run("wait 1");
		Assert.False(passed.activeSelf);
		Assert.Equal(1, typeof(AchievementsManager).GetField("countPassTreasure", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(AchievementsManager.Instance)); // counted once
		GameObject chest = Place(GM.treasurePool, 300);
		Run("press Treasure(Clone)");
		Assert.Equal("You need a key!", Messages());
		Assert.False(chest.GetComponent<TreasureManager>().IsOpend());
		Hero.AddKey(1);
		Run("press Treasure(Clone)");
		// The chest opens only once a key is held, shows texture 1 and uses up the key.
		Assert.Same(GM.GetTreasureTexure(1), chest.renderer.material.mainTexture);
		Assert.Equal("0", Label("KeyLabel"));
		Shown("UsedKey(Clone)");
		Run("wait 3");
		// With drop_money 5, e = (int)7.5 + 1 = 8, so the coins must be worth 8 to 16 gold.
		int e = (int)(GM.monsterArray[0].drop_money * 1.5f) + 1;
		Assert.InRange(GM.GetHaveGold(), e, 2 * e);
		NoErrors();
	}

	[Fact]
	public void Decorations_TenBrokenGiveAnArtifactOnlyWhenOneIsOwned()
	{
		// Ten decorations are placed 15 units apart, starting at −100, in the hero's path; the
		// helper returns how many artifacts the prefs mark as owned.
		System.Func<int> breakTen = () =>
		{
			for (int i = 0; i < 10; i++) Place(GM.decoPool, -100 + 15 * i);
			Run("wait 5");
			return EncryptedPlayerPrefs.GetString("artifact", "").Count(c => c == '1');
		};
		Start();
		// Owning no artifact, ten breaks give none.
		Assert.Equal(0, breakTen());
		Assert.Equal(10, GM.countDestoryDeco);
		Assert.True(GM.GetCurScore() >= 10 * SCORE.Deco); // each broken for score
		Hidden("ArtifactPopup");
		// With one artifact owned, ten breaks give a second one and set HaveDecoArtifact.
		EncryptedPlayerPrefs.SetString("artifact", "00001000000000000000");
		Run("call GameManager.Retry", "wait 0.1");
		Go();
		Assert.Equal(2, breakTen());
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("HaveDecoArtifact"));
		Shown("ArtifactPopup");
		Run("call GameManager.Retry", "wait 0.1");
		Go();
		// A third run gives nothing more: the count stays at 2.
		Assert.Equal(2, breakTen()); // found once
		NoErrors();
	}

	[Fact]
	public void Shop_RaisesStatsUpgradesItemsAndBuysPotions()
	{
		NoTips();
		NewStoryGame();
		GM.AddGold(800);
		Hero.AddGem(3);
		Run("call GameManager.OpenShop");
		Shown("Shop");
		Assert.Equal(GameManager.GameState.SHOP, GM.GetState());
		Run("call CharacterManager.ClickStrUp", "call CharacterManager.ClickDexUp", "call CharacterManager.ClickIntUp", "call CharacterManager.ClickEndUp");
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Hero.GetStr(), Hero.GetDex(), Hero.GetInt(), Hero.GetEnd() });
		// The four stat raises cost 50, 60, 60 and 50, which leaves 580; END 1 raises maximum HP
		// to 145.
		Assert.Equal(800 - 50 - 60 - 60 - 50, GM.GetHaveGold());
		Assert.EndsWith("/145", Label("HPLabel"));
		Run("call ShopManager.ClickItemTab", "call ItemTabManager.SelectArmor", "call ItemTabManager.ClickUp");
		Assert.Equal(2202, Hero.GetArmorID());
		Run("call ItemTabManager.AddOption");
		// The armour upgrade costs 100 and the option 200, which leaves 280.
		Assert.Equal(580 - 100 - 200, GM.GetHaveGold());
		Assert.True(Hero.armorOption1 + Hero.armorOption2 > 0);
		Run("call ShopManager.ClickPotionTab", "call CharacterManager.ClickBuyHPPotion");
		// In this shop the HP potion uses all 3 gems and brings the potion count to 2.
		Assert.Equal(new[] { 2, 0 }, new[] { Hero.GetHPPotion(), Hero.GetGem() });
		Run("call GameManager.CloseShop", "key escape");
		Hidden("Shop");
		// Escape after closing the shop opens Pause, showing the game is back in play.
		Shown("Pause"); // back in play, not game over
		NoErrors();
	}

	[Fact]
	public void Shop_ClosedBeforeGoLeavesTheHeroFightingAfterGo()
	{
		NoTips();
		EncryptedPlayerPrefs.SetInt("tutorialStart", 1); // not the first game: no start tutorial
		NewStoryGame();
		// The shop is opened and closed before Go, and the hero must still attack a monster after
		// Go.
		Run("call GameManager.OpenShop", "call GameManager.CloseShop", "call CharacterManager.OnPressGo");
		MonsterManager m = Spawn(0, -60);
		Run("wait 3");
		Assert.True(Bar(m) < 1, "the hero never struck");
		Assert.NotEqual("100/100", Label("HPLabel"));
		NoErrors();
	}
}
