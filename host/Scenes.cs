// The two scenes as Unity's scene files had them: objects, behaviours, the inspector's field values, the active states at start.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		// Each scene name is paired with the method that builds its objects. Program calls this
		// before Engine.LoadScene("MenuScene"), so the name is already registered when the first
		// scene loads.
		Engine.RegisterScene("MenuScene", BuildMenu);
		Engine.RegisterScene("MainScene", BuildMain);
	}

	/// <summary>
	/// The active flag is applied last, after parenting. A child left active under a hidden parent
	/// is not activeInHierarchy, and that is what Commands.Press and Commands.Roots test, so it can
	/// be neither pressed nor listed until its parent is shown.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			// In Unity, assigning parent keeps the world position and scale. Without these two
			// resets, a child of UI Root (scaled 2/640) would get a local scale of 320 instead of
			// taking on the root's scale.
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
		}
		if (!active) go.SetActive(false);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Text defaults to empty, and Commands.Show skips labels with empty text, so such a label
	/// appears in show only once game code fills it.
	/// </summary>
	static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
	{
		UILabel label = Add<UILabel>(Make(name, parent, active));
		label.text = text;
		return label;
	}

	// A button: an object with its caption in a child "Label".
	static GameObject Button(string name, GameObject parent, string text, bool active = true)
	{
		GameObject go = Make(name, parent, active);
		// The caption child is named "Label", one of Commands' plain names, so show prints it with
		// its parents. For example, the mode panel's close caption becomes
		// ModePanel/CloseButton/Label.
		Label("Label", go, text);
		return go;
	}

	// A dialog with a message and Accept/Cancel buttons, hidden at start.
	static GameObject Dialog(string name, GameObject parent, string text, string accept = "Yes", string cancel = "No")
	{
		// Only the dialog itself is hidden. Its message and buttons are active, so activating the
		// dialog object alone makes them visible and pressable.
		GameObject go = Make(name, parent, false);
		Label("Label", go, text);
		Button("Accept", go, accept);
		// A null cancel gives a one-button dialog, as the OK-only tips in BuildMain use.
		if (cancel != null) Button("Cancel", go, cancel);
		return go;
	}

	static GameObject At(GameObject go, float x, float y, float z = 0)
	{
		// Must come after Make, which resets a parented object's local position to zero.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// NGUI root (one local unit = one pixel of a 640-high screen) with its camera.
	static GameObject Root()
	{
		GameObject root = Make("UI Root");
		// UI Root has no parent, so Make leaves its scale alone and it is set here: 320 local
		// units make one world unit, so the HUD's x of -450 lands at -1.40625.
		root.transform.localScale = Vector3.one * (2f / 640f);
		GameObject camera = Make("Camera", root);
		Add<Camera>(camera);
		Add<AudioSource>(camera);
		return root;
	}

	static GameObject Map(string name, GameObject parent, float x)
	{
		// Both maps get the same UVScroll rate, whose y is zero. The second map sits 1136 units
		// right of the first, the same gap as Land2 from Land1.
		GameObject map = At(Make(name, parent), x, 0, 10);
		Add<UVScroll>(map).uvAnimationRate = new Vector2(0.02f, 0f);
		return map;
	}

	static void OptionPanel(OptionManager option, GameObject parent, out GameObject window)
	{
		// The panel is hidden and the window inside it is active, so the option buttons can be
		// reached only once the panel is shown.
		option.objOptionPanel = Make("OptionPanel", parent, false);
		window = Make("Window", option.objOptionPanel);
		Label("Label", window, "Options");
		string[] buttons = { "BGMOnButton", "Music on", "BGMOffButton", "Music off", "SFXOnButton", "Sound on", "SFXOffButton", "Sound off",
			"WeatherOnButton", "Weather on", "WeatherOffButton", "Weather off", "LPRSButton", "Potions left", "LSRPButton", "Skills left",
			"VibrateOnButton", "Vibrate on", "VibrateOffButton", "Vibrate off" };
		// The array holds name/caption pairs, so stepping by two makes ten buttons. Each also gets
		// a "Background" child with a UISprite beside its caption.
		for (int i = 0; i < buttons.Length; i += 2)
			Add<UISprite>(Make("Background", Button(buttons[i], window, buttons[i + 1])));
		Button("CloseButton", window, "Close");
	}

	static void BuildMenu()
	{
		GameObject root = Root();
		MainMenuManager menu = Add<MainMenuManager>(Make("MainMenu", root));
		OptionManager option = Add<OptionManager>(Make("OptionManager", root));
		menu.isAdmob = true; // the free build

		menu.objMap1 = Map("Map1", root, 0);
		menu.objMap2 = Map("Map2", root, 1136);

		GameObject m = menu.objMenu = Make("Menu", root);
		menu.labelTitle = Label("Title", m, "Buff Knight");
		// Menu entries such as NewGame and Credit are bare labels with no field. press NewGame
		// finds them by object name, and because these names are not plain, show lists them under
		// their own names.
		Label("NewGame", m, "New Game");
		menu.objContinue = Label("Continue", m, "Continue").gameObject;
		Label("Credit", m, "Credits");
		Label("Option", m, "Options");
		Button("PlayServies", m, "Game Center");
		Label("HighscoreTitle", m, "Highscore");
		Label("highscoreLabel", m);
		menu.objArtifactLabel = Label("ArtifactLabel", m, "Artifacts").gameObject;
		Label("ArtifactsNum", m);
		menu.labelTooltip = Label("Tooltip", m, "Tap a menu item");
		menu.gridArtifact = Make("ArtifactGrid", m);
		Add<UIGrid>(menu.gridArtifact).cellWidth = 60;
		menu.gameStateLabel = Label("GameState", m);

		// the owned-artifact icon that the grid copies (a prefab: active itself, kept out of the scene)
		GameObject prefabs = Make("Prefabs", root, false);
		menu.prefabArtifact = Make("ArtifactIcon", prefabs);
		Add<UITexture>(menu.prefabArtifact);
		Label("Label", menu.prefabArtifact);

		// Each chained assignment gives two MainMenuManager fields the same dialog object.
		menu.objDialogNew = menu.newGame = Dialog("NewGameDialog", root, "Start a new game? The saved game will be lost.");
		menu.objDialogExit = menu.exitGame = Dialog("ExitDialog", root, "Quit the game?");

		GameObject mode = menu.objModePanel = Make("ModePanel", root, false);
		Label("Label", mode, "Select a mode");
		Label("StoryMode", mode, "Story");
		Label("EndlessMode", mode, "Endless");
		Button("CloseButton", mode, "Close");

		GameObject chars = menu.objCharacterPanel = Make("CharacterPanel", root, false);
		Label("SelectLabel", chars, "Select your hero");
		Button("Knight", chars, "Knight");
		Button("Sorcerer", chars, "Sorcerer");
		Button("CloseButton", chars, "Close");

		GameObject artifacts = menu.objArtifactPanel = Make("ArtifactPanel", root, false);
		menu.labelArtifact = Label("Label", artifacts, "Artifacts you own");
		menu.labelEquip = Label("EquipLabel", artifacts, "Equip up to three");
		// Twenty slots named 1 to 20, each with a Texture child holding its own caption. Both
		// child names are plain, so show names the seventh slot's caption 7/Texture/Label.
		for (int i = 1; i <= 20; i++)
		{
			GameObject texture = Make("Texture", Make(i.ToString(), artifacts));
			Add<UITexture>(texture);
			Label("Label", texture);
		}
		UITexture[] equipped = new UITexture[3];
		UILabel[] levels = new UILabel[3];
		// Three equip slots, Equip1 to Equip3, each with a level label. The arrays only gather
		// them for the numbered fields assigned below.
		for (int i = 0; i < 3; i++)
		{
			equipped[i] = Add<UITexture>(Make("Equip" + (i + 1), artifacts));
			levels[i] = Label("Label", equipped[i].gameObject);
		}
		menu.textureArtifact1 = equipped[0]; menu.textureArtifact2 = equipped[1]; menu.textureArtifact3 = equipped[2];
		menu.lvArtfact1 = levels[0]; menu.lvArtfact2 = levels[1]; menu.lvArtfact3 = levels[2];
		menu.objArtifactLock = Label("Lock", artifacts, "Third slot: Endless mode only").gameObject;
		// GetComponentsInChildren includes the button itself first, but the button has no UILabel,
		// so index 0 is the caption child. The true argument also counts inactive children.
		menu.labelArtifactOk = Button("OK", artifacts, "OK").GetComponentsInChildren<UILabel>(true)[0];
		menu.labelArtifactCancel = Button("Cancel", artifacts, "Cancel").GetComponentsInChildren<UILabel>(true)[0];

		menu.objPrologue = Make("Prologue", root, false);
		menu.labelPrologue = Label("Label", menu.objPrologue, "The Red Dragon has taken the princess. A lone hero sets out to save the kingdom.");
		menu.labelTouch = Label("Touch", menu.objPrologue, "Touch the screen");

		menu.objCredit = Make("CreditPanel", root, false);
		Label("Label", menu.objCredit, "Credits: game design, programming, art and sound by the Buff Knight team");

		GameObject google = menu.objGooglePanel = Make("GameCenterPanel", root, false);
		Button("Ranking", google, "Ranking");
		Button("Achievement", google, "Achievements");
		Button("CloseButton", google, "Close");

		GameObject window;
		OptionPanel(option, root, out window);
		// OptionPanel has set option.objOptionPanel, so the menu and the OptionManager share one
		// panel object.
		menu.objOptionPanel = option.objOptionPanel;
		menu.objOptionWindow = window;

		// Unlike the dialogs, these labels are hidden themselves, so the label object, not a
		// parent, must be activated for them to show.
		menu.labelErrorLock = Label("ErrorLock", root, "Locked", false);
		menu.labelErrorEndless = Label("ErrorEndless", root, "Save the kingdom in Story mode to open Endless mode", false);
		menu.labelErrorCheat = Label("ErrorCheat", root, "Cheating detected", false);
	}

	static GameObject Prefab(string name)
	{
		// A prefab is a hidden top-level object. With no parent, Make skips the position and scale
		// reset, and Commands.Roots drops inactive roots, so prefabs never turn up in show or in
		// Commands.Find.
		return Make(name, null, false);
	}

	// Stage things are turned half round as the monsters are, so their Translate(right) goes left with the land.
	static GameObject Turned(GameObject go)
	{
		// A turn of 180 degrees about z maps local right (1,0,0) to world (-1,0,0). Translate
		// works in local space by default, so a Translate(Vector3.right) moves these objects
		// toward -x.
		go.transform.localEulerAngles = new Vector3(0, 0, 180);
		return go;
	}

	static void BuildMain()
	{
		// GameManager first, as Unity's script execution order had it
		GameManager gm = Add<GameManager>(Make("GameManager"));
		gm.isAdmob = true; // the free build: the 3x speed lock stays
		// The as cast gives null, instead of throwing, when the loaded object is missing or is not
		// a TextAsset.
		gm.monDB = Resources.Load("DB/monster") as TextAsset;
		gm.itemDB = Resources.Load("DB/item") as TextAsset;
		gm.characterDB = Resources.Load("DB/character") as TextAsset;

		GameObject root = Root();
		Add<FxManager>(Make("FxManager", root));
		Add<AchievementsManager>(Make("AchievementsManager", root));
		Add<LandManager>(Make("LandManager", root));
		OptionManager option = Add<OptionManager>(Make("OptionManager", root));

		// the stage: maps, ground tiles, weather, pools
		GameObject map1 = Map("Map1", root, 0), map2 = Map("Map2", root, 1136);
		Make("SecretSpot", map1, false);
		Make("SecretSpot", map2, false);
		Add<UISprite>(At(Make("Land1", root), 0, -220, 5));
		Add<UISprite>(At(Make("Land2", root), 1136, -220, 5));
		GameObject weather = Make("WeatherPanel", root);
		Make("Rainfall", weather, false);
		Make("Snowfall", weather, false);
		gm.stagePool = Make("StagePool", root);
		gm.objectPool = Make("ObjectPool", root);

		// prefabs (inactive), named as the code compares them
		gm.objMonster = Prefab("Monster");
		// MonsterManager finds this child by the name "HpBar" and takes its first localScale.x (1,
		// from Make) as the full bar width, so renaming or rescaling the child changes the bar.
		Add<MonsterManager>(gm.objMonster);
		Add<UISprite>(Make("HpBar", gm.objMonster));
		// Monster and Message turn gravity off, while Coin and Damage keep the Rigidbody default.
		Add<Rigidbody>(gm.objMonster).useGravity = false;
		gm.objCoin = Prefab("Coin");
		Add<CoinManager>(gm.objCoin);
		Add<UISprite>(gm.objCoin);
		Add<Rigidbody>(gm.objCoin);
		// The prefab is assigned to its GameManager field inside the argument, so Add works on the
		// same object the field holds.
		Add<GemManager>(gm.objGem = Prefab("GemItem"));
		Add<KeyManager>(gm.objKey = Prefab("Key"));
		Add<PotionManager>(gm.objPotion = Prefab("Potion"));
		Add<ManaPotionManager>(gm.objManaPotion = Prefab("ManaPotion"));
		Add<TreasureManager>(gm.objTreasure = Turned(Prefab("Treasure")));
		Add<DecoManager>(gm.objDeco = Turned(Prefab("Deco")));
		Add<FoodManager>(gm.objFood = Turned(Prefab("Food")));
		Add<BonfireManager>(gm.objBonfire = Turned(Prefab("Bonfire")));
		Add<FireballManager>(gm.objFireball = Prefab("Fireball"));
		Add<UsedKeyManager>(gm.objUsedKey = Prefab("UsedKey"));
		gm.objMessage = Prefab("Message");
		Add<MessageItemManager>(gm.objMessage);
		Add<UIPanel>(gm.objMessage);
		Add<Rigidbody>(gm.objMessage).useGravity = false;
		Label("Label", gm.objMessage);
		Make("background", gm.objMessage);
		gm.objDamage = Prefab("Damage");
		Add<UILabel>(gm.objDamage);
		Add<Rigidbody>(gm.objDamage);

		// the hero
		GameObject hero = At(Make("Character", root), -150, -155, -2);
		// The hero stands at x -150. MonsterManager attacks while monster x minus hero x lies
		// strictly between -100 and 100, so a monster attacks from x -250 to -50.
		CharacterManager character = Add<CharacterManager>(hero);
		character.objCharacterDialogue = At(Make("Dialogue", hero, false), 0, 120);
		// The caption is named "text", a plain name, so show lists it as Dialogue/text.
		Label("text", character.objCharacterDialogue);

		// HUD
		GameObject ui = gm.objMainUI = Make("MainUI", root);
		Add<SkillManager>(ui);
		At((gm.labelHp = Label("HPLabel", ui)).gameObject, -450, 280);
		At((gm.labelMp = Label("MPLabel", ui)).gameObject, -450, 250);
		At((gm.coinLabel = Label("GoldLabel", ui, "0 G")).gameObject, 350, 280);
		At((gm.labelScore = Label("ScoreLabel", ui, "0")).gameObject, 0, 280);
		gm.killLabel = Label("KillLabel", ui);
		gm.hitLabel = Label("HitLabel", ui, "", false);
		gm.objDistance = Label("DistanceLabel", ui, "", false).gameObject;
		string[] buttons = { "HPPotionButton", "ManaPotionButton", "WSkillButton", "SkillButton" };
		for (int i = 0; i < 4; i++)
		{
			// x is -450 or 250, plus 100 for odd i: HP potion -450, mana potion -350, WSkill 250,
			// Skill 350, all at y -260. The fireball button sits at 150 between them. Only the two
			// potion buttons get a Label.
			GameObject button = At(Make(buttons[i], ui), (i < 2 ? -450 : 250) + (i % 2) * 100, -260);
			Add<UIAnchor>(button);
			if (i < 2) Label("Label", button);
		}
		gm.objFireballButton = At(Button("FireballButton", ui, "Fireball"), 150, -260);
		GameObject speed = Make("SpeedPanel", ui);
		Label("Label", speed, "Speed");
		Button("1xButton", speed, "1x");
		Button("2xButton", speed, "2x");
		Make("Texture", Button("3xButton", speed, "3x")); // the lock
		gm.objGoButton = Button("GoButton", ui, "Go");
		// The button's caption is the only UILabel under it, so GetComponentInChildren returns it.
		gm.labelShop = Button("ShopButton", ui, "Shop").GetComponentInChildren<UILabel>();
		GameObject artifact = Make("Artifact", ui);
		gm.labelArtifact = Label("Label", artifact, "Artifacts");
		GameObject[] effects = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The slots are named 1 to 3. Each has a hidden Effect child, and the three numbered
			// fields below point to those children.
			GameObject slot = Make((i + 1).ToString(), artifact);
			Add<UITexture>(slot);
			effects[i] = Make("Effect", slot, false);
		}
		gm.objEffectArtifact1 = effects[0]; gm.objEffectArtifact2 = effects[1]; gm.objEffectArtifact3 = effects[2];

		gm.objGameover = Make("GameOver", ui, false);
		Add<GameOverManager>(gm.objGameover);
		gm.objGameover.animation.playAutomatically = true;
		Label("Label", gm.objGameover, "Game Over");
		Button("RetryButton", gm.objGameover, "Retry");
		Button("MainMenuButton", gm.objGameover, "Main Menu");
		// ShopButton, MainMenuButton and WatchButton repeat across MainUI, GameOver and BreakTime.
		// Commands.Press takes the first active object with that name in Engine.Objects order, so
		// while both panels are hidden, press ShopButton reaches the HUD one.
		Button("ShopButton", gm.objGameover, "Shop");
		Button("WatchButton", gm.objGameover, "Watch an ad: +5 gems");
		gm.objBreaktime = Make("BreakTime", ui, false);
		gm.objBreaktime.animation.playAutomatically = true;
		Label("Label", gm.objBreaktime, "Break time");
		Button("MainMenuButton", gm.objBreaktime, "Main Menu");
		Button("ShopButton", gm.objBreaktime, "Shop");
		Button("KeeponButton", gm.objBreaktime, "Keep on");
		Button("WatchButton", gm.objBreaktime, "Watch an ad: +5 gems");
		gm.objBossButton = Make("BossButton", ui, false);
		gm.labelBoss = Label("Label", gm.objBossButton, "Call the boss");
		gm.objArtifact = Make("ArtifactPopup", root, false);
		Add<UITexture>(Make("Texture", gm.objArtifact));
		Label("Label", gm.objArtifact, "New artifact!");

		// shop
		ShopManager shop = Add<ShopManager>(Make("ShopManager", root));
		gm.objShop = shop.objShopUI = Make("Shop", root, false);
		Button("CloseButton", gm.objShop, "Close");
		shop.objCharTab = Make("CharTab", gm.objShop);
		shop.objItemTab = Make("ItemTab", gm.objShop);
		shop.objPotionTab = Make("PotionTab", gm.objShop);
		shop.objMonsterTab = gm.objMonsterTab = Make("MonsterTab", gm.objShop);
		gm.labelCharacter = Label("Label", shop.objCharTab, "Character");
		gm.labelItem = Label("Label", shop.objItemTab, "Item");
		gm.labelPotion = Label("Label", shop.objPotionTab, "Potion");
		gm.labelMonster = Label("Label", shop.objMonsterTab, "Monster");
		// CharPanel starts active and the other panels start hidden, so opening the shop shows the
		// character panel first.
		gm.objCharPanel = shop.objCharPanel = Make("CharPanel", gm.objShop);
		gm.objChar2Panel = shop.objChar2Panel = Make("Char2Panel", gm.objShop, false);
		string[] stats = { "strLabel", "dexLabel", "intLabel", "hpLabel" }, statNames = { "STR", "DEX", "INT", "HP" };
		UILabel[] statLabels = new UILabel[4];
		for (int i = 0; i < 4; i++)
		{
			// Each stat gets a same-named label in both character panels. Only the first panel's
			// labels go to GameManager fields, and index 3 (hpLabel) goes to labelEnd.
			statLabels[i] = Label(stats[i], gm.objCharPanel, statNames[i]);
			Label(stats[i], gm.objChar2Panel, statNames[i]);
		}
		gm.labelStr = statLabels[0]; gm.labelDex = statLabels[1]; gm.labelInt = statLabels[2]; gm.labelEnd = statLabels[3];
		gm.objItemPanel = shop.objItemPanel = Make("ItemPanel", gm.objShop, false);
		Add<ItemTabManager>(Make("SelectedItem", gm.objItemPanel));
		string[] slots = { "weaponLabel", "armorLabel", "helmetLabel", "pantsLabel", "glovesLabel", "shieldLabel", "shoesLabel" };
		string[] slotNames = { "Weapon", "Armor", "Helmet", "Pants", "Gloves", "Shield", "Shoes" };
		UILabel[] slotLabels = new UILabel[7];
		for (int i = 0; i < 7; i++) slotLabels[i] = Label(slots[i], gm.objItemPanel, slotNames[i]);
		gm.labelWeapon = slotLabels[0]; gm.labelArmor = slotLabels[1]; gm.labelHelmet = slotLabels[2]; gm.labelPatns = slotLabels[3];
		gm.labelShield = slotLabels[5]; gm.labelShoes = slotLabels[6];
		Add<UILocalize>(gm.labelPatns.gameObject);
		Label("UpgradeItemLabel", gm.objItemPanel, "Upgrade");
		Label("AddOptionLabel", gm.objItemPanel, "Add option");
		shop.objMonsterPanel = Make("MonsterPanel", gm.objShop, false);
		Add<UIGrid>(shop.gridMonster = Make("Grid", shop.objMonsterPanel));
		gm.objPotionPanel = shop.objPotionPanel = Make("PotionPanel", gm.objShop, false);
		gm.labelHPPotion = Label("hpLabel", gm.objPotionPanel, "HP potion");
		gm.labelManaPotion = Label("manaLabel", gm.objPotionPanel, "Mana potion");
		gm.labelTooltip = Label("Tooltip", gm.objShop, "Tap an item to see it");

		// tutorials, tips and the other dialogs (all hidden at start)
		gm.objTutorial = Make("Tutorial", root, false);
		Label("Label", Make("Move", gm.objTutorial), "Tap Go: the knight runs and fights by himself");
		// transform.Find returns the Move child made on the line before. Its caption shows as
		// Move/Accept/Label, since Label and Accept are both plain names.
		Button("Accept", gm.objTutorial.transform.Find("Move").gameObject, "OK");
		gm.objCharacterUp = Dialog("TipCharacter", root, "Gold to spare: raise your hero in the shop?");
		gm.objItemUp = Dialog("TipItem", root, "Gold to spare: upgrade an item in the shop?");
		gm.objTipAbility = Dialog("TipAbility", root, "Tip: artifacts give abilities", "OK", null);
		gm.objTipPotion = Dialog("TipPotion", root, "Low on health: drink a potion?");
		gm.objTipAngel = Dialog("TipAngel", root, "Tip: touch the angel for a reward", "OK", null);
		gm.objTipAir = Dialog("TipAir", root, "Tip: skills hit monsters in the air", "OK", null);
		gm.objTipChest = Dialog("TipChest", root, "Tip: touch a chest to open it with a key", "OK", null);
		// TipTooltip is a hidden panel with one label rather than a Dialog, so it has no buttons.
		gm.objTipTooltip = Make("TipTooltip", root, false);
		Label("Label", gm.objTipTooltip, "Tip: touch anywhere to close");
		gm.objTipShop = Dialog("TipShop", root, "Tip: the shop makes your hero stronger", "OK", null);
		gm.objTipDeco = Dialog("TipDeco", root, "Tip: run into decorations for score", "OK", null);
		gm.objViral1 = Dialog("Viral1", root, "A gift: take a gem?");
		gm.objViral2 = Dialog("Viral2", root, "A gift: take three gems?");
		gm.objViral3 = Dialog("Viral3", root, "Enjoying the game? Rate it!");
		gm.objViral4 = Dialog("Viral4", root, "A gift: take 200 gold?");
		gm.objBuyPotion = Dialog("BuyPotion", root, "No HP potion left: buy one for 2 gems?");
		gm.objGotoMenu = Dialog("GotoMenu", root, "Go to the main menu?");
		gm.objPause = Make("Pause", root, false);
		Label("Label", gm.objPause, "Paused");
		Button("ResumeButton", gm.objPause, "Resume");
		Button("QuitButton", gm.objPause, "Main Menu");
		gm.objWarning = Label("Warning", root, "WARNING: the Red Dragon!", false).gameObject;
		GameObject window;
		// Unlike in the menu, only the window goes to GameManager. The panel itself is held by
		// option.objOptionPanel.
		OptionPanel(option, root, out window);
		gm.objOptionWindow = window;

		// endings
		gm.objEnding = Make("Ending", root, false);
		// BadEnding and WinLabel are active inside the hidden Ending, while RealEnding is hidden
		// itself, so showing Ending alone shows the bad ending and the win label.
		gm.objBadEnding = Label("BadEnding", gm.objEnding, "The kingdom is saved, but the princess is nowhere to be found...").gameObject;
		Label("Label", gm.objBadEnding);
		gm.objRealEnding = Label("RealEnding", gm.objEnding, "The kingdom is saved and the princess is home!", false).gameObject;
		gm.objWinLabel = Label("WinLabel", gm.objEnding, "Victory!").gameObject;
		gm.objResult = Make("ResultPanel", root, false);
		Label("Title", Make("Result", gm.objResult), "Result");
		gm.objCredit = Make("Credit", root, false);
		Label("Label", gm.objCredit, "Credits: game design, programming, art and sound by the Buff Knight team");
		// The princess stands 90 units right of the hero, at the same y and z.
		gm.objPrincess = At(Make("Princess", root, false), -60, -155, -2);
		PrincessManager princess = Add<PrincessManager>(gm.objPrincess);
		// Only Heart1 carries a HeartManager, and both hearts start hidden.
		princess.objHeart1 = At(Make("Heart1", gm.objPrincess, false), 0, 80);
		Add<HeartManager>(princess.objHeart1);
		princess.objHeart2 = At(Make("Heart2", gm.objPrincess, false), 30, 90);
		gm.objAngel = At(Make("Angel", root, false), 700, 100, -2);
		Add<AngelManager>(gm.objAngel);

		// Called last, after objGameover and objHeart1 have been built and assigned.
		Engine.SetClipEvent(gm.objGameover, "GameOver", 1f, "ActiveTutorialTipShop");
		Engine.SetClipEvent(princess.objHeart1, "Heart", 1f, "DisableHeart");
	}
}
