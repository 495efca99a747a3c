/*
 * Runs one play session of a scrolling stage as a scene-wide singleton. It builds object pools,
 * parses the monster, item and character CSV tables, restores saved progress through
 * EncryptedPlayerPrefs, and spawns scenery, chests, monsters, bonfires and loot as the land
 * scrolls. Awake prepares pools and textures. Start loads mode, data, artifacts, tutorials and
 * language in a fixed order. FixedUpdate drives spawning from distance counters, and Update
 * handles slow motion, camera shake and the Escape key. Gold, score and monster level are only
 * consistent when written through their checksum-keeping setters, and a repeating Autosave
 * persists progress every two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// SetState is the only writer here. PAUSE is paired with Time.timeScale 0 by the tutorial,
	/// option and pause methods. Entering SHOP records the previous value in stateBeforeShop so
	/// CloseShop can return to it.
	/// </summary>
	public enum GameState { PLAY, SHOP, GAMEOVER, BREAKTIME, PAUSE, GETARTIFACT};

	/// <summary>
	/// Assigned in Awake, so other components can use Instance from their own Start onward. Nothing
	/// in this class clears it again.
	/// </summary>
	private static GameManager instance;

	public static GameManager Instance
	{
		get
		{
			return instance;
		}
	}

	public GameState gameState = GameState.PLAY;
	/// <summary>
	/// Written by OpenShop just before switching to SHOP, and read by CloseShop to decide which
	/// state to restore.
	/// </summary>
	private GameState stateBeforeShop;
	
	/// <summary>
	/// Gate for all spawning and distance counting in FixedUpdate. Set through SetScroll; for
	/// example ActiveBreakTime turns it off.
	/// </summary>
	private bool bScroll = false;

	public ArtifactAbility artifactAbility;
	public ArtifactLevel artifactLevel;

	public GameObject stagePool;
	public GameObject objectPool;

	/// <summary>
	/// Each pool is created in Awake with an initial size and a factory that instantiates the
	/// matching prefab inactive under objectPool or stagePool. Objects taken with pop are handed
	/// back with push; for damage numbers, messages and used keys that happens through the PushGO
	/// coroutine.
	/// </summary>
	public ObjectPool<GameObject> damagePool;
	public ObjectPool<GameObject> decoPool;
	public ObjectPool<GameObject> monsterPool;
	public ObjectPool<GameObject> coinPool;
	public ObjectPool<GameObject> gemPool;
	public ObjectPool<GameObject> keyPool;
	public ObjectPool<GameObject> potionPool;
	public ObjectPool<GameObject> manaPotionPool;
	public ObjectPool<GameObject> treasurePool;
	public ObjectPool<GameObject> usedKeyPool;
	public ObjectPool<GameObject> messagePool;
	public ObjectPool<GameObject> foodPool;
	public ObjectPool<GameObject> bonfirePool;
	public ObjectPool<GameObject> fireballPool;

	/// <summary>
	/// Each public prefab is the template the pool factory instantiates. The private objTemp field
	/// beside it only holds the object most recently popped, so the Pickup method can configure it
	/// before activating it.
	/// </summary>
	public GameObject objDamage;
	private GameObject objTempDamage;

	public GameObject objDeco;
	private GameObject objTempDeco;

	public GameObject objMonster;
	private GameObject objTempMonster;

	public GameObject objCoin;
	private GameObject objTempCoin;

	public GameObject objGem;
	private GameObject objTempGem;

	public GameObject objKey;
	private GameObject objTempKey;

	public GameObject objPotion;
	private GameObject objTempPotion;

	public GameObject objManaPotion;
	private GameObject objTempManaPotion;

	public GameObject objTreasure;
	private GameObject objTempTreasure;

	public GameObject objBonfire;
	private GameObject objTempBonfire;

	public GameObject objFireball;
	private GameObject objTempFireball;

	public GameObject objUsedKey;
	private GameObject objTempUsedKey;

	public GameObject objMessage;
	private GameObject objTempMessage;

	public GameObject objFood;
	private GameObject objTempFood;

	public GameObject objShop;
	public GameObject objGameover;
	public GameObject objBreaktime;

	public GameObject objBossButton;

	public GameObject objTutorial;
	public GameObject objCharacterUp;
	public GameObject objItemUp;
	public GameObject objTipAbility;
	public GameObject objTipPotion;
	public GameObject objTipAngel;
	public GameObject objTipAir;
	public GameObject objTipChest;
	public GameObject objTipTooltip;
	public GameObject objTipShop;
	public GameObject objTipDeco;
	public GameObject objViral1;
	public GameObject objViral2;
	public GameObject objViral3;
	public GameObject objViral4;

	public int tutorialStart;
	public int tutorialCharacter;
	public int tutorialItem;
	public int tutorialTipAbility;
	public int tutorialTipPotion;
	public int tutorialTipAngel;
	public int tutorialTipAir;
	public int tutorialTipChest;
	public int tutorialTipTooltip;
	public int tutorialTipShop;
	public int tutorialTipDeco;
	public int tutorialViral1;
	public int tutorialViral2;
	public int tutorialViral3;
	public int tutorialViral4;
	
	public GameObject objBuyPotion;

	/// <summary>
	/// Distance the land moves per FixedUpdate step, read from LandManager in Start and again in
	/// UpdateSpeed. Every spawn counter and the distance total advance by this amount once per
	/// physics step, not per second.
	/// </summary>
	private float updateUnit;

	private Object[] decoTexture;
	/// <summary>
	/// decoUpdateCount counts up and triggers a spawn roll once it passes 20. monsterUpdateCount
	/// counts down from 81 before the first group check.
	/// </summary>
	private float decoUpdateCount = 0;
	private float monsterUpdateCount = 81;
	private Object[] monsterTexture;

	public bool isEndlessMode = false;
	public bool isEliteMode = false;
	public GameObject objMonsterTab;

	/// <summary>
	/// One icon per artifact number, stored at index number minus one, loaded in Awake from
	/// texture/artifact/1 through 20.
	/// </summary>
	private Object[] artifactTexture = new Object[20];
	
	private Object[] mapTexture;
	private Object[] treasureTexture;
	public TextAsset monDB;
	/// <summary>
	/// Filled in Start by LoadMonsterData. Indexed by monster level minus one in GetMonsterTexture
	/// and DropTreasure, and by id minus 1000 in UpMonster.
	/// </summary>
	public MonsterProperty[] monsterArray;
	public TextAsset itemDB;
	public ITEM[] itemArray;
	
	public TextAsset characterDB;
	public CharacterProperty[] charArray;
	
	public TextAsset foodDB;
	public FoodProperty[] foodArray;

	public ResultData resultData;

	/// <summary>
	/// Must be written through SetMonsterLevel. A direct write to this public field leaves
	/// MonsterLevelCheckSum stale, so GetMonsterLevel reports a mismatch and the application quits.
	/// </summary>
	public int MonsterLevel = 1;
	private int MonsterLevelCheckSum;
	/// <summary>
	/// 30 in the story mode; SetDataMode raises it to 63 for endless mode.
	/// </summary>
	public int MonsterMaxLevel = 30;

	/// <summary>
	/// Scale presets assigned to pooled objects: ObjectSize for ordinary stage objects and
	/// monsters, OneHalfSize for elites, DoubleSize for dragons and the boss, Size40 for gems, keys
	/// and potions.
	/// </summary>
	private Vector3 ObjectSize = new Vector3(128, 128, 5);
	private Vector3 OneHalfSize = new Vector3(192, 192, 1);
	private Vector3 DoubleSize = new Vector3(256, 256, 1);
	private Vector3 CoinSize = new Vector3(32, 32, 1);
	private Vector3 Size64 = new Vector3(64, 64, 64);
	private Vector3 Size40 = new Vector3(40, 40, 1);
	private Vector3 Size1 = new Vector3(1, 1, 1);

	/// <summary>
	/// Shared scratch vector reused by the Pickup methods and DisplayError. Vector3 is a struct, so
	/// copying a caller's pos into it and editing z leaves the caller's vector untouched.
	/// </summary>
	private Vector3 temp = new Vector3(0, 0, 0);

	/// <summary>
	/// cirticalColor and orangeColor hold the same RGBA value.
	/// </summary>
	private Color cirticalColor = new Color32(255, 174, 0, 255);
	private Color whiteColor = new Color32(255, 255, 255, 255);
	private Color orangeColor = new Color32(255, 174, 0, 255);
	private Color redColor = new Color32(193, 16, 27, 255);
	private Color greenColor = new Color32(140, 255, 9, 255);

	/// <summary>
	/// Screen positions of the four action buttons, read in Start before any layout is applied.
	/// TypeOne and TypeTwo treat them as four fixed slots.
	/// </summary>
	private Vector3 buttonSlot1;
	private Vector3 buttonSlot2;
	private Vector3 buttonSlot3;
	private Vector3 buttonSlot4;

	public UILabel coinLabel;
	/// <summary>
	/// Like MonsterLevel, only consistent when written through SetHaveGold, which keeps
	/// coinAmountCheckSum in step.
	/// </summary>
	public long coinAmount = 0;
	private long coinAmountCheckSum = 0;
	
	/// <summary>
	/// Time of the previous call to GetDecoDropRate, GetMonsterKillCount and GetMonsterHitCount,
	/// used to decide whether the next call continues a streak.
	/// </summary>
	private float timeDrop;
	private float timeKill;
	private float timeHit;
	public UILabel killLabel;
	public UILabel hitLabel;
	public GameObject objGotoMenu;
	/// <summary>
	/// isBossReady is set by CheckReadyBoss and stops level-ups in PickupMonster. isBossStage is
	/// set when a boss spawns and makes PickupMonster return at once.
	/// </summary>
	private bool isBossReady;
	private bool isBossStage;
	public GameObject objWarning;

	/// <summary>
	/// timeTerm is the slow-motion time still remaining. Update lowers it and restores normal speed
	/// when it drops below zero.
	/// </summary>
	private bool isTimeSlow = false;
	private float timeTerm;

	/// <summary>
	/// Starts as a fixed word and is replaced with localized text by UpdateGrade at threshold
	/// counts. GradeCount is only loaded from prefs when a saved game is continued.
	/// </summary>
	private string Grade = "Farmer";
	private int GradeCount = 0;

	/// <summary>
	/// Same checksum rule as coinAmount: write through SetCurScore and SetHighscore only.
	/// </summary>
	public int curScore = 0;
	private int curScoreCheckSum;
	private int highScore = 0;
	private int highScoreCheckSum;
	public UILabel labelScore;

	public GameObject objMainUI;
	public GameObject objEnding;
	public GameObject objCredit;
	public GameObject objWinLabel;
	public GameObject objResult;
	public GameObject objRealEnding;
	public GameObject objBadEnding;

	public GameObject objOptionWindow;

	public GameObject objGoButton;
	public GameObject objPause;
	public GameObject objItemPanel;
	public GameObject objPotionPanel;
	public GameObject objCharPanel;
	public GameObject objChar2Panel;
	public GameObject objRemoveAds;

	public GameObject objFireballButton;

	public Font pickupFont;
	public Font unicodeFont;
	public Font krFont;
	public Font enFont;
	public Font jaFont;
	public Font chFont;
	public Font ruFont;
	public Font vnFont;

	public UILabel labelHp;
	public UILabel labelMp;
	public UILabel labelArtifact;
	public UILabel labelShop;
	public UILabel labelBoss;
	public UILabel labelCharacter;
	public UILabel labelItem;
	public UILabel labelMonster;
	public UILabel labelPotion;
	public UILabel labelTooltip;
	public UILabel labelStr;
	public UILabel labelDex;
	public UILabel labelInt;
	public UILabel labelHPPotion;
	public UILabel labelManaPotion;
	public UILabel labelEnd;
	public UILabel labelArmor;
	public UILabel labelHelmet;
	public UILabel labelPatns;
	public UILabel labelShield;
	public UILabel labelWeapon;
	public UILabel labelShoes;

    /// <summary>
    /// Update subtracts shake_decay from shake_intensity each frame until it is no longer positive.
    /// originPosition is the camera's resting position, captured in Start.
    /// </summary>
    private float shake_decay;
    private float shake_intensity;

    private Vector3 originPosition;
	
	/// <summary>
	/// Counters and flags for story artifacts earned by special events. Each flag is persisted
	/// under a Have...Artifact key and restored by LoadFindArtifactState.
	/// </summary>
	public int countDestoryDeco;
	private int countAppearChest;
	private bool bHaveDecoArtifact;
	private bool bHaveSkyArtifact;
	private bool bHaveChestArtifact;
	private bool bHaveTechnicArtifact;
	private bool bHaveDeathArtifact;
	private bool bHavePotionArtifact;
	/// <summary>
	/// One character per artifact number 1 to 20, '1' owned and '0' not. GetArtifact draws from
	/// positions 1 to 10, GetArtifactForEndless from 11 to 20. Saved under "artifact" by
	/// SetArtifact.
	/// </summary>
	public string artifact = "00000000000000000000";
	/// <summary>
	/// Number of artifacts EndGame has granted. EndGame only grants another while this is below
	/// four.
	/// </summary>
	private int countDragonArtifact;
	/// <summary>
	/// Artifact numbers equipped in three slots, loaded from charArtifact1 to 3; 0 marks an empty
	/// slot.
	/// </summary>
	private int[] charArtifact = new int[3];
	
	public GameObject objArtifact;
	public GameObject objEffectArtifact1;
	public GameObject objEffectArtifact2;
	public GameObject objEffectArtifact3;
	
	public GameObject objPrincess;
	public GameObject objAngel;
	/// <summary>
	/// When true, the monster level rises with distance in PickupMonster, GameOverSetData lowers it
	/// again, and Start hides the monster tab.
	/// </summary>
	public bool isLevelupMode = true;
	/// <summary>
	/// monsterLevelupCount gives one level per 2000 units. monsterEliteCount is reset to 1500 and
	/// fires at 500, so an elite appears every 1000 units. angelUpdateCount rolls for an angel
	/// every 300 units.
	/// </summary>
	private float monsterLevelupCount = 2000f;
	private float monsterEliteCount = 1500f;

	private float angelUpdateCount = 300f;

	/// <summary>
	/// Distance left until the next bonfire. Deco and monster spawns pause within 100 units before
	/// it reaches zero and within 100 units after it is reset to bonfireMaxCount.
	/// </summary>
	private float bonfireUpdateCount = 2000f;

	private float bonfireMaxCount = 2000f;
	private Vector3 bonfirePos;

	private Vector3 fireballPos;
	
	public bool isAdmob = false;

	private int weatherState;
	
	/// <summary>
	/// Values at the last autosave. Autosave only writes gold or score when the current value
	/// differs from these.
	/// </summary>
	private int prevScore;
	private long prevGold;

	private int clearTime = 0;
	/// <summary>
	/// Total scrolled units. DistanceProceed shows it as meters (units divided by 5), and Autosave
	/// persists it as "distance".
	/// </summary>
	private float varDistance;
	public GameObject objDistance;	
	private Transform mainCameraTransform;

	public int selectedChar = 1;

	Vector3 decoPos;
	Vector3 monPos;
	Vector3 monRotation;

	Vector3 foodPos;

	/// <summary>
	/// Set one second after the bad ending appears, so OnClick ignores taps on that screen until
	/// then.
	/// </summary>
	bool isCanEndingTouch = false;

	/// <summary>
	/// Starts true. EndGame clears it only when all ten story artifacts are owned.
	/// </summary>
	public bool isBadEnding = true;
	
	/// <summary>
	/// Raised by UpdateGrade and consumed by CloseShop, which then calls GradeChangedMessage.
	/// </summary>
	private bool isChangedGrade = false;

	int tempHitCount = 0;

	/// <summary>
	/// Single list returned by both target queries. Each call clears and refills this same list, so
	/// a caller holding the earlier result sees it change.
	/// </summary>
	private List<GameObject> objList = new List<GameObject>();
	
	/// <summary>
	/// Runs before any Start, so the singleton, pools and textures exist when other components
	/// start. It fills each pool with inactive instances, loads textures before the pools whose
	/// factories read them, initialises the checked values, and hides the fireball button for the
	/// default character.
	/// </summary>
	void Awake()
	{
		instance = this;
		
		// Keys are assigned only when no key array exists yet; an existing array is reused as is.
		if (EncryptedPlayerPrefs.keys == null)
		{
			EncryptedPlayerPrefs.keys = new string[5];
			EncryptedPlayerPrefs.keys[0] = "PREFS_KEY_1";
			EncryptedPlayerPrefs.keys[1] = "PREFS_KEY_2";
			EncryptedPlayerPrefs.keys[2] = "PREFS_KEY_3";
			EncryptedPlayerPrefs.keys[3] = "PREFS_KEY_4";
			EncryptedPlayerPrefs.keys[4] = "PREFS_KEY_5";
		}
		
		damagePool = new ObjectPool<GameObject>(50, () =>
		{
			GameObject obj = Instantiate(objDamage) as GameObject;
			obj.transform.parent = objectPool.transform;
			obj.SetActive(false);
			return obj;
		});
		
		// Loaded before decoPool is built because the deco factory picks a random texture from
		// this array. PickupDeco replaces that texture on every use.
		decoTexture = Resources.LoadAll("texture/deco", typeof(Texture));
		
		decoPool = new ObjectPool<GameObject>(10, () =>
		{
			GameObject obj = Instantiate(objDeco) as GameObject;
			obj.renderer.material.mainTexture = decoTexture[Random.Range(0, decoTexture.Length)] as Texture;
			obj.transform.parent = stagePool.transform;
			obj.transform.localScale = ObjectSize;
			obj.SetActive(false);
			return obj;
		});
		
		monsterPool = new ObjectPool<GameObject>(20, () =>
		{
			GameObject obj = Instantiate(objMonster) as GameObject;
			obj.transform.parent = stagePool.transform;
			obj.transform.localScale = ObjectSize;
			obj.SetActive(false);
			return obj;
		});
		
		coinPool = new ObjectPool<GameObject>(200, () =>
		{
			GameObject obj = Instantiate(objCoin) as GameObject;
			obj.transform.parent = objectPool.transform;
			obj.transform.localScale = Size1;
			obj.SetActive(false);
			return obj;
		});
		
		mapTexture = Resources.LoadAll("texture/map", typeof(Texture));
		
		gemPool = new ObjectPool<GameObject>(15, () =>
		{
			GameObject obj = Instantiate(objGem) as GameObject;
			obj.transform.parent = objectPool.transform;
			obj.transform.localScale = Size40;
			obj.SetActive(false);
			return obj;
		});
		
		keyPool = new ObjectPool<GameObject>(5, () =>
		{
			GameObject obj = Instantiate(objKey) as GameObject;
			obj.transform.parent = objectPool.transform;
			obj.transform.localScale = Size40;
			obj.SetActive(false);
			return obj;
		});
		
		potionPool = new ObjectPool<GameObject>(10, () =>
		{
			GameObject obj = Instantiate(objPotion) as GameObject;
			obj.transform.parent = objectPool.transform;
			obj.transform.localScale = Size40;
			obj.SetActive(false);
			return obj;
		});
		
		manaPotionPool = new ObjectPool<GameObject>(10, () =>
		{
			GameObject obj = Instantiate(objManaPotion) as GameObject;
			obj.transform.parent = objectPool.transform;
			obj.transform.localScale = Size40;
			obj.SetActive(false);
			return obj;
		});
		
		treasureTexture = Resources.LoadAll("texture/chest", typeof(Texture));
		
		treasurePool = new ObjectPool<GameObject>(5, () =>
		{
			GameObject obj = Instantiate(objTreasure) as GameObject;
			obj.transform.parent = stagePool.transform;
			obj.transform.localScale = ObjectSize;
			obj.SetActive(false);
			return obj;
		});
		
		usedKeyPool = new ObjectPool<GameObject>(5, () =>
		{
			GameObject obj = Instantiate(objUsedKey) as GameObject;
			obj.transform.parent = objectPool.transform;
			obj.transform.localScale = Size1;
			obj.SetActive(false);
			return obj;
		});

		messagePool = new ObjectPool<GameObject>(20, () =>
		{
			GameObject obj = Instantiate(objMessage) as GameObject;
			obj.transform.parent = objectPool.transform;
			obj.transform.localScale = Size1;
			obj.SetActive(false);
			return obj;
		});
		
		bonfirePool = new ObjectPool<GameObject>(1, () =>
		{
			GameObject obj = Instantiate(objBonfire) as GameObject;
			obj.transform.parent = objectPool.transform;
			obj.transform.localScale = ObjectSize;
			obj.SetActive(false);
			return obj;
		});
		
		fireballPool = new ObjectPool<GameObject>(15, () =>
		{
			GameObject obj = Instantiate(objFireball) as GameObject;
			obj.transform.parent = objectPool.transform;
			obj.transform.localScale = Size64;
			obj.SetActive(false);
			return obj;
		});
		
		// Fills indices 0 to 19 from files named 1 to 20, matching the artifact number minus one
		// used everywhere else.
		for (int i = 0; i < 20; i++)
		{
			artifactTexture[i] = Resources.Load("texture/artifact/" + (i + 1).ToString(), typeof(Texture));
		}
		
		// Aims for 60 frames per second and stops the device screen from dimming during play.
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		mainCameraTransform = UICamera.mainCamera.transform;
		
		// Sets the four checked values through their setters so each checksum matches before any
		// getter runs. With the field defaults (for example coinAmount 0 and checksum 0), a getter
		// would otherwise report a mismatch and quit.
		SetMonsterLevel(1);
		SetHaveGold(0);
		SetCurScore(0);
		SetHighscore(0);
		
        useGUILayout = false;
        
        // Character 1 is the default and has no fireball button.
        selectedChar = EncryptedPlayerPrefs.GetInt("SelectCharacter", 1);
        
        if (selectedChar == 1)
        {
        	objFireballButton.SetActive(false);
        }
	}
	
	/// <summary>
	/// Order matters here. LoadMode must precede SetDataMode and LoadData, which branch on
	/// isEndlessMode. LoadArtifact loads artifact levels before LoadData applies equipped artifacts
	/// through ApplyArtfact. The CSV tables must exist before PickupMonster reads monsterArray. The
	/// button slots must be read before TypeOne or TypeTwo moves the buttons.
	/// </summary>
	void Start ()
	{
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);		
        Vungle.init(string.Empty, "YOUR_VUNGLE_APP_ID");

        LoadMode();
 		SetDataMode();
		OptionManager.Instance.LoadOption();
		SoundManager.Instance.ApplySFXOption();
		// CSVReader turns each TextAsset into a [column, row] grid that the Load...Data methods
		// parse.
		LoadMonsterData(CSVReader.SplitCsvGrid(monDB.text));
		LoadItemData(CSVReader.SplitCsvGrid(itemDB.text));
		LoadCharacterData(CSVReader.SplitCsvGrid(characterDB.text));
		FxManager.Instance.LoadFx();
		LoadArtifact();
		LoadTutorialState();
		LoadData();
		ShopManager.Instance.CharacterUpdate();
		ShopManager.Instance.InitItemPanel();
		ShopManager.Instance.ItemUpdate();
		ShopManager.Instance.PotionUpdate();
		ShopManager.Instance.SelectedItemUpdate("weapon");
		// updateUnit is read once here and refreshed by UpdateSpeed when the land speed changes.
		updateUnit = GameObject.Find("LandManager").GetComponent<LandManager>().GetSpeed();

		buttonSlot1 = objMainUI.transform.FindChild("HPPotionButton").localPosition;
		buttonSlot2 = objMainUI.transform.FindChild("ManaPotionButton").localPosition;
		buttonSlot3 = objMainUI.transform.FindChild("WSkillButton").localPosition;
		buttonSlot4 = objMainUI.transform.FindChild("SkillButton").localPosition;
	
		if (OptionManager.Instance.GetButtonOption() == 1)
		{
			TypeOne();
		}
		else
		{
			TypeTwo();
		}
		
		SoundManager.Instance.LoadSounds();
		
		// Endless mode uses a different music track and hides the shop button on the game-over
		// panel.
		if (isEndlessMode)
		{
			SoundManager.Instance.PlayBGM("sfx_bgm_endless_01");
		}
		
		else
		{
			SoundManager.Instance.PlayBGM("sfx_bgm_stage_01");
		}
		
		if (isEndlessMode)
		{
			objGameover.transform.FindChild("ShopButton").gameObject.SetActive(false);
		}
		
		PickupMap();
		PickupMonster();

		// Adding 0 only refreshes the coin label; a zero amount is not counted as acquired gold.
		AddGold(0);
		// Seeds timeDrop so the first GetDecoDropRate call measures from the start of the scene.
		timeDrop = Time.time;
		
		DisplayGrade();
		
		// Resting camera position that Update returns to after each shake.
		originPosition = mainCameraTransform.position;
		
		if (isLevelupMode)
		{
			objMonsterTab.SetActive(false);
		}

		LoadDragonArtifactCount();
		LoadFindArtifactState();
		SetLanguage();
		
		// Writes the current gold, acquired gold and score once, then schedules Autosave
		// immediately and every two seconds after.
		SaveGold();
		SaveAcquiredGold();
		SaveScore();
		InvokeRepeating("Autosave", 0, 2);
		
		// Without isAdmob, the texture on the 3x speed button is hidden.
		if (!isAdmob)
		{	
			DisableSpeedLock();
		}
	}

	void Update()
	{
		// deltaTime is scaled, so play time stops while timeScale is 0 and runs at half rate
		// during slow motion.
		if (GetState() != GameState.PAUSE) resultData.playTime += Time.deltaTime;
		CheckTutorialViral();

		// timeTerm is lowered by scaled time, so at timeScale 0.5 a TimeSlow(1) lasts about two
		// real seconds. When it ends, timeScale is forced back to 1.
		if (isTimeSlow)
		{
			timeTerm -= Time.deltaTime;

			if (timeTerm < 0)
			{
				timeTerm = 0;
				isTimeSlow = false;
				Time.timeScale = 1.0f;
			}
		}
		
		// Each frame the camera jumps to a random point within shake_intensity of its rest
		// position, and intensity drops by shake_decay per frame. For example Shake(0.2, 0.02)
		// lasts 10 frames; after that the camera is placed back at rest every frame.
		if (shake_intensity > 0.0f)
		{
			mainCameraTransform.position = originPosition + Random.insideUnitSphere * shake_intensity;
			shake_intensity -= shake_decay;
		}
		else 
		{
			mainCameraTransform.position = originPosition;
		}

		// Any click or tap closes the tooltip tip, which is the only tip that does not pause the
		// game.
		if (Input.GetMouseButtonDown(0))
		{
			if (objTipTooltip.activeSelf)
			{
				DeactiveTutorialTipTooltip();
			}
		}

		// Escape is handled by priority: option window first, then the pause overlay, the shop,
		// pausing from PLAY, and finally the main-menu prompt. Only the first match runs.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (OptionManager.Instance.IsOpend())
			{
				CloseOption();
			}
			
			else if (objPause.activeSelf)
			{
				DisablePause();
				SetState(GameState.PLAY);
			}
			
			else if (GetState() == GameState.SHOP)
			{
				CloseShop();
			}
			
			else if (GetState() == GameState.PLAY)
			{
				ActivePause();
			}
			
			else if (objGotoMenu.activeSelf)
			{
				CancelMainMenu();
			}
		}
	}
	
	/// <summary>
	/// Spawning runs on physics steps, so every distance counter moves by updateUnit per step.
	/// Nothing spawns and distance does not grow while scrolling is off. PickupDeco and
	/// PickupMonster read bonfireUpdateCount before PickupBonfire lowers it in the same step.
	/// </summary>
	void FixedUpdate()
	{
		if (IsScroll())
		{
			PickupDeco();
			PickupMonster();
			PickupBonfire();
			DistanceProceed(updateUnit);
		}
	}
	
	/// <summary>
	/// Maps the device language name to a Localization language and a font, then applies them with
	/// LocalizeProceed. Unlisted languages fall back to English with enFont, and "Chinese" is
	/// mapped to the traditional variant.
	/// </summary>
	void SetLanguage()
	{
		string lang = Application.systemLanguage.ToString();
		
		switch(lang)
		{
		case "Korean":
			Localization.language = "Korean";
			pickupFont = krFont;
            LocalizeProceed();
			break;
			
		case "Japanese":
			Localization.language = "Japanese";
			pickupFont = jaFont;
			LocalizeProceed();
			break;
			
		case "Chinese":
			Localization.language = "ChineseTraditional";
			pickupFont = chFont;
			LocalizeProceed();
			break;
			
		case "Portuguese":
			Localization.language = "Portuguese";
			pickupFont = enFont;
			LocalizeProceed();
			break;
			
		case "German":
			Localization.language = "German";
			pickupFont = enFont;
			LocalizeProceed();
			break;
			
		case "Russian":
			Localization.language = "Russian";
			pickupFont = ruFont;
			LocalizeProceed();
			break;
			
		case "Vietnamese":
			Localization.language = "Vietnamese";
			pickupFont = vnFont;
			LocalizeProceed();
			break;
			
		case "Spanish":
			Localization.language = "Spanish";
			pickupFont = enFont;
			LocalizeProceed();
			break;

		case "Italian":
			Localization.language = "Italian";
			pickupFont = enFont;
			LocalizeProceed();
			break;

		default:
			Localization.language = "English";
			pickupFont = enFont;
			LocalizeProceed();
			break;
		}
	}

	/// <summary>
	/// Applies pickupFont to a fixed set of labels reached by child name. Every path must exist in
	/// the scene, because FindChild returns null for a missing child and the next GetComponent call
	/// then throws. Non-English languages also get fixed font sizes.
	/// </summary>
	void LocalizeProceed()
	{
		labelHp.trueTypeFont = pickupFont;
		labelMp.trueTypeFont = pickupFont;
		
		if (Localization.language != "English")
		{
			labelHp.fontSize = 30;
			labelMp.fontSize = 30;
			labelShop.fontSize = 40;
			labelBoss.fontSize = 40;
			labelTooltip.fontSize = 35;
			labelArtifact.fontSize = 30;
			objTutorial.transform.FindChild("Move").FindChild("Label").gameObject.GetComponent<UILabel>().fontSize = 35;
			objTutorial.transform.FindChild("Potion").FindChild("Label").gameObject.GetComponent<UILabel>().fontSize = 35;
			objTutorial.transform.FindChild("Shop").FindChild("Label").gameObject.GetComponent<UILabel>().fontSize = 35;
			objTutorial.transform.FindChild("Skill").FindChild("Label").gameObject.GetComponent<UILabel>().fontSize = 35;
			objTutorial.transform.FindChild("Key").FindChild("Label").gameObject.GetComponent<UILabel>().fontSize = 35;
			objTutorial.transform.FindChild("Record").FindChild("Label").gameObject.GetComponent<UILabel>().fontSize = 35;
		}
		
		labelArtifact.trueTypeFont = pickupFont;
		
		// Lays the three equipped-artifact icons out after the label's printed width: the first
		// sits 20 units right of it, each next one 80 further. For example, a printed width of 150
		// puts the icons at x 170, 250 and 330.
		GameObject objArtifact = GameObject.Find("Artifact");
		Vector2 labelSize = objArtifact.transform.FindChild("Label").GetComponent<UILabel>().printedSize;
		Vector3 iconPos = objArtifact.transform.FindChild("1").transform.localPosition;
		iconPos.x = labelSize.x + 20;
		objArtifact.transform.FindChild("1").transform.localPosition = iconPos;
		iconPos.x = iconPos.x + 80;
		objArtifact.transform.FindChild("2").transform.localPosition = iconPos;
		iconPos.x = iconPos.x + 80;
		objArtifact.transform.FindChild("3").transform.localPosition = iconPos;

		labelShop.trueTypeFont = pickupFont;
		labelBoss.trueTypeFont = pickupFont;
		labelCharacter.trueTypeFont = pickupFont;
		labelItem.trueTypeFont = pickupFont;
		labelMonster.trueTypeFont = pickupFont;
		labelPotion.trueTypeFont = pickupFont;
		labelTooltip.trueTypeFont = pickupFont;
		labelArmor.trueTypeFont = pickupFont;
		labelHelmet.trueTypeFont = pickupFont;
		labelPatns.trueTypeFont = pickupFont;
		
		// In endless mode this slot's label switches to a different localization key.
		if (isEndlessMode)
		{
			labelPatns.gameObject.GetComponent<UILocalize>().key = "glovesLabel";
		}

		labelShield.trueTypeFont = pickupFont;
		labelWeapon.trueTypeFont = pickupFont;
		labelShoes.trueTypeFont = pickupFont;
		labelStr.trueTypeFont = pickupFont;
		labelDex.trueTypeFont = pickupFont;
		labelInt.trueTypeFont = pickupFont;
		labelEnd.trueTypeFont = pickupFont;
		labelHPPotion.trueTypeFont = pickupFont;
		labelManaPotion.trueTypeFont = pickupFont;
		
		objItemPanel.transform.FindChild("UpgradeItemLabel").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objItemPanel.transform.FindChild("AddOptionLabel").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objItemPanel.transform.FindChild("Button").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objItemPanel.transform.FindChild("OptionButton").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objPotionPanel.transform.FindChild("hpLabel").FindChild("Button").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objPotionPanel.transform.FindChild("manaLabel").FindChild("Button").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objCharPanel.transform.FindChild("strLabel").FindChild("Button").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objCharPanel.transform.FindChild("intLabel").FindChild("Button").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objCharPanel.transform.FindChild("hpLabel").FindChild("Button").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objCharPanel.transform.FindChild("dexLabel").FindChild("Button").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objChar2Panel.transform.FindChild("strLabel").FindChild("Button").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objChar2Panel.transform.FindChild("intLabel").FindChild("Button").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objChar2Panel.transform.FindChild("hpLabel").FindChild("Button").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objChar2Panel.transform.FindChild("dexLabel").FindChild("Button").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objBadEnding.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objBadEnding.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objRealEnding.GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		GameObject objTemp = objResult.transform.FindChild("Result").gameObject;
		objTemp.transform.FindChild("Title").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTemp.transform.FindChild("Save Kingdom").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTemp.transform.FindChild("Clear Time").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTemp.transform.FindChild("Kill Monster").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTemp.transform.FindChild("Acquired Gold").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTemp.transform.FindChild("Max Kill").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTemp.transform.FindChild("Death").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objTutorial.transform.FindChild("Move").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTutorial.transform.FindChild("Move").FindChild("Accept").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTutorial.transform.FindChild("Potion").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTutorial.transform.FindChild("Shop").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTutorial.transform.FindChild("Skill").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTutorial.transform.FindChild("Key").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTutorial.transform.FindChild("Record").FindChild("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objMainUI.transform.FindChild("GameOver").FindChild("MainMenuButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objMainUI.transform.FindChild("GameOver").FindChild("RetryButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objMainUI.transform.FindChild("GameOver").FindChild("ShopButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objMainUI.transform.FindChild("GameOver").FindChild("WatchButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objMainUI.transform.FindChild("BreakTime").FindChild("MainMenuButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objMainUI.transform.FindChild("BreakTime").FindChild("ShopButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objMainUI.transform.FindChild("BreakTime").FindChild("KeeponButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objMainUI.transform.FindChild("BreakTime").FindChild("WatchButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objMainUI.transform.FindChild("SpeedPanel").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objGotoMenu.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objGotoMenu.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objGotoMenu.transform.Find("Cancel").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objGoButton.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objPause.transform.Find("QuitButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objPause.transform.Find("ResumeButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objShop.transform.Find("CloseButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objCharacterUp.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objCharacterUp.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objCharacterUp.transform.Find("Cancel").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objItemUp.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objItemUp.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objItemUp.transform.Find("Cancel").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objTipAbility.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipAbility.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipPotion.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipPotion.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipPotion.transform.Find("Cancel").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipAngel.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipAngel.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipAir.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipAir.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipChest.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipChest.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipTooltip.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipShop.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipShop.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;;
		objTipDeco.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipDeco.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;;
		objViral1.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral1.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral1.transform.Find("Cancel").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral2.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral2.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral2.transform.Find("Cancel").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral3.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral3.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral3.transform.Find("Cancel").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral4.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral4.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral4.transform.Find("Cancel").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objBuyPotion.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objBuyPotion.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objBuyPotion.transform.Find("Cancel").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objOptionWindow.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.FindChild("labelWeather").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.FindChild("labelMusic").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.FindChild("labelSound").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.FindChild("labelVibrate").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.FindChild("labelButton").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.FindChild("CloseButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		CharacterManager.Instance.objCharacterDialogue.transform.FindChild("text").GetComponent<UILabel>().trueTypeFont = pickupFont;
	}

	#region "Init"

	/// <summary>
	/// Zeroes the run statistics except saveKingdom, which keeps counting across new games.
	/// </summary>
	void InitResultData()
	{
		resultData.deathCount = 0;
		resultData.goldAmount = 0;
		resultData.maxKill = 0;
		resultData.killTotal = 0;
		resultData.playTime = 0;
	}

	/// <summary>
	/// Defaults: hpRecoveRate 50 and every other listed bonus 0; chanceProtect is not reset here.
	/// It must run before the equipped artifacts are re-applied, because ApplyArtfact only assigns
	/// bonuses and never removes one.
	/// </summary>
	void InitArtifactAbility()
	{
		artifactAbility.hpRecoveRate = 50;
		artifactAbility.criticalRate = 0;
		artifactAbility.meleeAttackRate = 0;
		artifactAbility.skillAttackRate = 0;
		artifactAbility.defenceRate = 0;
		artifactAbility.hpMaxRate = 0;
		artifactAbility.getGoldRate = 0;
		artifactAbility.kockbackRate = 0;
		artifactAbility.manaRecoverRate = 0;
		artifactAbility.manaMaxRate = 0;
		artifactAbility.chanceManaRecover = 0;
		artifactAbility.rateManaRecover = 0;
		artifactAbility.chanceDropGem = 0;
		artifactAbility.chanceAirSkill = 0;
		artifactAbility.chanceAddSkill = 0;
		artifactAbility.numAddSkill = 0;
		artifactAbility.chanceHPRecover = 0;
		artifactAbility.rateHPRecover = 0;
		artifactAbility.chanceManaPotionRecover = 0;
		artifactAbility.chanceCriticalKnockback = 0;
		artifactAbility.rateTreasureReward = 0;
		artifactAbility.chanceExplosion = 0;
	}
	
	void InitArtifactLevel()
	{
		artifactLevel.NecklaceManaLevel = 0;
		artifactLevel.NecklaceTreasureLevel = 0;
		artifactLevel.JewelProtectectionLevel = 0;
		artifactLevel.SpellBookRecluseLevel = 0;
		artifactLevel.SpellBookDestroyerLevel = 0;
		artifactLevel.RingHealthLevel = 0;
		artifactLevel.RingManaLevel = 0;
		artifactLevel.FeatherGriffonLevel = 0;
		artifactLevel.CandlestickLuckLevel = 0;
		artifactLevel.LampMagicLevel = 0;
	}

	#endregion

	#region DataProceed

	/// <summary>
	/// Writes the run statistics under the same keys that LoadResultData reads.
	/// </summary>
	void SaveResultData()
	{
		EncryptedPlayerPrefs.SetInt("deathCount", resultData.deathCount);
		EncryptedPlayerPrefs.SetLong("goldAmount", resultData.goldAmount);
		EncryptedPlayerPrefs.SetInt("maxKill", resultData.maxKill);
		EncryptedPlayerPrefs.SetInt("killTotal", resultData.killTotal);
		EncryptedPlayerPrefs.SetInt("saveKingdom", resultData.saveKingdom);
		EncryptedPlayerPrefs.SetFloat("playTime", resultData.playTime);		
	}

	/// <summary>
	/// Each read falls back to the value already in memory when the key has never been saved.
	/// </summary>
	void LoadResultData()
	{
		resultData.deathCount = EncryptedPlayerPrefs.GetInt("deathCount", resultData.deathCount);
		resultData.goldAmount = EncryptedPlayerPrefs.GetLong("goldAmount", resultData.goldAmount);
		resultData.maxKill = EncryptedPlayerPrefs.GetInt("maxKill", resultData.maxKill);
		resultData.killTotal = EncryptedPlayerPrefs.GetInt("killTotal", resultData.killTotal);
		resultData.saveKingdom = EncryptedPlayerPrefs.GetInt("saveKingdom", resultData.saveKingdom);
		resultData.playTime = EncryptedPlayerPrefs.GetFloat("playTime", resultData.playTime);
	}

	/// <summary>
	/// Levels stay at their in-memory value (0 on a fresh install) when no key exists. ApplyArtfact
	/// reads these, so they must be loaded before equipped artifacts are applied.
	/// </summary>
	void LoadArtifactLevel()
	{
		artifactLevel.NecklaceManaLevel = EncryptedPlayerPrefs.GetInt("NecklaceManaLevel", artifactLevel.NecklaceManaLevel);
		artifactLevel.NecklaceTreasureLevel = EncryptedPlayerPrefs.GetInt("NecklaceTreasureLevel", artifactLevel.NecklaceTreasureLevel);
		artifactLevel.JewelProtectectionLevel = EncryptedPlayerPrefs.GetInt("JewelProtectectionLevel", artifactLevel.JewelProtectectionLevel);
		artifactLevel.SpellBookRecluseLevel = EncryptedPlayerPrefs.GetInt("SpellBookRecluseLevel", artifactLevel.SpellBookRecluseLevel);
		artifactLevel.SpellBookDestroyerLevel = EncryptedPlayerPrefs.GetInt("SpellBookDestroyerLevel", artifactLevel.SpellBookDestroyerLevel);
		artifactLevel.RingHealthLevel = EncryptedPlayerPrefs.GetInt("RingHealthLevel", artifactLevel.RingHealthLevel);
		artifactLevel.RingManaLevel = EncryptedPlayerPrefs.GetInt("RingManaLevel", artifactLevel.RingManaLevel);
		artifactLevel.FeatherGriffonLevel = EncryptedPlayerPrefs.GetInt("FeatherGriffonLevel", artifactLevel.FeatherGriffonLevel);
		artifactLevel.CandlestickLuckLevel = EncryptedPlayerPrefs.GetInt("CandlestickLuckLevel", artifactLevel.CandlestickLuckLevel);
		artifactLevel.LampMagicLevel = EncryptedPlayerPrefs.GetInt("LampMagicLevel", artifactLevel.LampMagicLevel);
	}
	
	void LoadArtifactAbility()
	{
		artifactAbility.chanceManaRecover = EncryptedPlayerPrefs.GetInt("chanceManaRecover", artifactAbility.chanceManaRecover);
		artifactAbility.rateManaRecover = EncryptedPlayerPrefs.GetInt("rateManaRecover", artifactAbility.rateManaRecover);
		artifactAbility.chanceDropGem = EncryptedPlayerPrefs.GetInt("chanceDropGem", artifactAbility.chanceDropGem);
		artifactAbility.chanceProtect = EncryptedPlayerPrefs.GetInt("chanceProtect", artifactAbility.chanceProtect);
		artifactAbility.chanceAirSkill = EncryptedPlayerPrefs.GetInt("chanceAirSkill", artifactAbility.chanceAirSkill);
		artifactAbility.chanceAddSkill = EncryptedPlayerPrefs.GetInt("chanceAddSkill", artifactAbility.chanceAddSkill);
		artifactAbility.numAddSkill = EncryptedPlayerPrefs.GetInt("numAddSkill", artifactAbility.numAddSkill);
		artifactAbility.chanceHPRecover = EncryptedPlayerPrefs.GetInt("chanceHPRecover", artifactAbility.chanceHPRecover);
		artifactAbility.rateHPRecover = EncryptedPlayerPrefs.GetInt("rateHPRecover", artifactAbility.rateHPRecover);
		artifactAbility.chanceManaPotionRecover = EncryptedPlayerPrefs.GetInt("chanceManaPotionRecover", artifactAbility.chanceManaPotionRecover);
		artifactAbility.chanceCriticalKnockback = EncryptedPlayerPrefs.GetInt("chanceCriticalKnockback", artifactAbility.chanceCriticalKnockback);
		artifactAbility.rateTreasureReward = EncryptedPlayerPrefs.GetInt("rateTreasureReward", artifactAbility.rateTreasureReward);
		artifactAbility.chanceExplosion = EncryptedPlayerPrefs.GetInt("chanceExplosion", artifactAbility.chanceExplosion);
	}
	
	#endregion
	
	#region Scroll Function

	public void SetScroll(bool scroll)
	{
		bScroll = scroll;
	}
	
	public bool IsScroll()
	{
		return bScroll;
	}
	
	#endregion
	
	#region Pickup Functions
	
	/// <summary>
	/// Uses one random map texture for both background halves so the two copies match, and picks a
	/// random tile. There is a 20% chance of weather, split evenly between rain and snow, so each
	/// has 10%. weatherState is recorded even when the weather option is off, so OnWeather can show
	/// it later.
	/// </summary>
	void PickupMap()
	{
		GameObject map_1 = GameObject.Find("Map1");
		int type = Random.Range(0, mapTexture.Length);
		map_1.renderer.material.mainTexture = mapTexture[type] as Texture;
		
		GameObject map_2 = GameObject.Find("Map2");
		map_2.renderer.material.mainTexture = map_1.renderer.material.mainTexture;
		
		// Only the map texture at index 7 enables the SecretSpot children on both map halves.
		if (type == 7)
		{
			map_1.transform.FindChild("SecretSpot").gameObject.SetActive(true);
			map_2.transform.FindChild("SecretSpot").gameObject.SetActive(true);
		}
		
		PickupTile();
		
		if (IsChance(20))
		{
			if (IsChance(50))
			{
				weatherState = 1;
				
				if (OptionManager.Instance.GetWeatherOption() == 1)
				{
					GameObject.Find("WeatherPanel").transform.FindChild("Rainfall").gameObject.SetActive(true);
					SoundManager.Instance.PlayAmbient("sfx_se_ambient_rain");
				}
			}
			else
			{
				weatherState = 2;
				
				if (OptionManager.Instance.GetWeatherOption() == 1)
				{
					GameObject.Find("WeatherPanel").transform.FindChild("Snowfall").gameObject.SetActive(true);
				}
			}
		}
	}
	
	void PickupTile()
	{
		UISprite tile_1 = GameObject.Find("Land1").GetComponent<UISprite>();
		UISprite tile_2 = GameObject.Find("Land2").GetComponent<UISprite>();
		
		// The integer Random.Range excludes its upper bound, giving tiles 1 through 10.
		int type = Random.Range(1, 11); // 1~10 tiles
		tile_1.spriteName = "tile" + type.ToString();
		tile_2.spriteName = "tile" + type.ToString();
	}
	
	/// <summary>
	/// Nothing spawns near a bonfire (see bonfireUpdateCount). In story mode the counter is never
	/// reset, so after counting down from 2000 it goes negative. The exclusion then only applies
	/// from 2000 to 1900 and from 100 to 0.
	/// </summary>
	void PickupDeco()
	{
		if (bonfireUpdateCount >= 0 && bonfireUpdateCount < 100)
		{
			return;
		}
		
		if (bonfireUpdateCount > bonfireMaxCount - 100 & bonfireUpdateCount <= bonfireMaxCount)
		{
			return;
		}
		
		decoUpdateCount += updateUnit;

		int rand = 0;

		// After every 20 or more units there is one roll: values 81 to 99 (19%) spawn something.
		// Of those, 91 to 99 (9%) make a chest and the rest a deco, so about 1.7% chest and 17.3%
		// deco per roll. The counter resets whether or not anything spawned.
		if (decoUpdateCount > 20)
		{
			rand = Random.Range(0, 100);
			
			if (rand > 80)
			{
				rand = Random.Range(0, 100);
				
				if (rand > 90)
				{
					objTempTreasure = treasurePool.pop();
					// Chests and decos both enter at x 800 on the ground line. Decos are placed at
					// z -1, one step in front of chests.
					decoPos = objTempTreasure.transform.localPosition;
					decoPos.x = 800;
					decoPos.y = -155;
					decoPos.z = 0;
					objTempTreasure.transform.localPosition = decoPos;
					objTempTreasure.renderer.material.mainTexture = treasureTexture[0] as Texture;
					objTempTreasure.GetComponent<TreasureManager>().UpdateSpeed();
					objTempTreasure.GetComponent<TreasureManager>().SetIsOpend(false);
					objTempTreasure.GetComponent<TreasureManager>().SetState(TreasureManager.TreasureState.MOVE);
					objTempTreasure.SetActive(true);
					
					// Counts chests only while the chest artifact is not owned. CheckChestArtifact
					// compares this count with exactly 11.
					if (!HaveChestArtifact())
					{
						countAppearChest++;
					}
				}
				else
				{
					objTempDeco = decoPool.pop();
					decoPos = objTempDeco.transform.localPosition;
					decoPos.x = 800;
					decoPos.y = -155;
					decoPos.z = -1;
					objTempDeco.transform.localPosition = decoPos;
					rand = Random.Range(0, decoTexture.Length);
					objTempDeco.renderer.material.mainTexture = decoTexture[rand] as Texture;
					objTempDeco.GetComponent<DecoManager>().UpdateSpeed();
					objTempDeco.GetComponent<DecoManager>().DisableEnter();
					// The deco type is the texture index just chosen, so DecoManager can tell
					// which deco it is showing.
					objTempDeco.GetComponent<DecoManager>().SetDecoType(rand);
					objTempDeco.SetActive(true);
				}
			}
			
			decoUpdateCount = 0;
		}
	}
	
	/// <summary>
	/// Spawns regular monster groups, elites, level-ups and angel rolls from distance counters. It
	/// does nothing during a boss stage or near a bonfire. The monster index is drawn from the
	/// seven levels below the current level, so lower indices bring larger groups.
	/// </summary>
	void PickupMonster()
	{
		if (isBossStage)
		{
			return;
		}
		
		if (bonfireUpdateCount >= 0 && bonfireUpdateCount < 100)
		{
			return;
		}

		if (bonfireUpdateCount > bonfireMaxCount - 100 & bonfireUpdateCount <= bonfireMaxCount)
		{
			return;
		}

		monsterUpdateCount -= updateUnit;

		angelUpdateCount -= updateUnit;
		
		if (isEliteMode)
		{
			monsterEliteCount -= updateUnit;
		}

		if (isLevelupMode)
		{
			monsterLevelupCount -= updateUnit;
		}

		int rand = 0;
		int standard = 0;

		// One level per 2000 units unless the boss is ready. If the level passes the maximum it is
		// clamped and CheckReadyBoss runs; that only acts at level 30, so it does nothing in
		// endless mode. Once isBossReady is set, further increments stop, so the clamp happens
		// only once.
		if (monsterLevelupCount <= 0 && isLevelupMode)
		{
			if (!isBossReady)
			{
				SetMonsterLevel(GetMonsterLevel() + 1);
				SaveMonsterLv();
			}
			
			if (GetMonsterLevel() > MonsterMaxLevel)
			{
				SetMonsterLevel(MonsterMaxLevel);
				SaveMonsterLv();
				CheckReadyBoss();
			}

			monsterLevelupCount = 2000f;
		}

		// Elite roll: standard is the level minus 7, floored at 0, or at 30 in endless mode. The
		// upper bound is exclusive. At the story maximum it drops one more, so level 30 yields
		// indices 23 to 28. Indices are capped at 58. Elites get 1.5x scale, data flag 1 and no HP
		// bar.
		if (monsterEliteCount <= 500 && isEliteMode)
		{
			standard = GetMonsterLevel() - 7;
			
			if (standard < 0)
			{
				standard = 0;
			}
			
			if (isEndlessMode && standard < 30)
			{
				standard = 30;
			}
			
			if (isEndlessMode)
			{
				rand = Random.Range(standard, GetMonsterLevel());
			}

			else if (GetMonsterLevel() < MonsterMaxLevel)
			{
				rand = Random.Range(standard, GetMonsterLevel());
			}

			else
			{
				rand = Random.Range(standard, GetMonsterLevel() - 1);
			}

			if (rand >= 59)
			{
				rand = 58;
			}

			// Because this is an if/else-if chain, a step that spawns an elite does not also spawn
			// a regular group.
			objTempMonster = monsterPool.pop();
			monPos = objTempMonster.transform.localPosition;
			monPos.x = Random.Range(750, 950);
			monPos.y = -125;
			monPos.z = -2;
			objTempMonster.transform.localPosition = monPos;
			monRotation = objTempMonster.transform.localEulerAngles;
			monRotation.z = -180;
			objTempMonster.transform.localEulerAngles = monRotation;
			objTempMonster.rigidbody.velocity = Vector3.zero;
			objTempMonster.GetComponent<MonsterManager>().SetData(monsterArray[rand], 1);
			objTempMonster.GetComponent<MonsterManager>().UpdateSpeed();
			objTempMonster.transform.localScale = OneHalfSize;
			objTempMonster.SetActive(true);
			objTempMonster.GetComponent<MonsterManager>().DisableHpBar();
			monsterEliteCount = 1500f;
		}

		else if (monsterUpdateCount <= 0)
		{
			standard = GetMonsterLevel() - 7;
			
			if (standard < 0)
			{
				standard = 0;
			}
			
			if (isEndlessMode && standard < 30)
			{
				standard = 30;
			}
			
			// Example at level 10: standard is 3, so rand is 3 to 9 and number = 10 - rand is 1 to
			// 7. Index 3 can bring up to seven monsters; index 9 brings exactly one.
			rand = Random.Range(standard, GetMonsterLevel());
			
			// While a live dragon is on stage, 90% of picks are capped three levels lower; at
			// level 10 that gives 3 to 6.
			if ((IsThereDragon() && IsChance(90)))
			{
				rand = Random.Range(standard, GetMonsterLevel() - 3);
			}
			
			int number = GetMonsterLevel() - rand;
			
			if (number > 7)
			{
				number = 7;
			}
			
			// Both branches set 2, so indices above 59 always come in groups of one or two.
			if (rand > 59)
			{
				if (IsChance(80))
				{
					number = 2;
				}

				else 
				{
					number = 2;
				}
			}
			
			// Random.Range(1, number + 1) gives 1 to number monsters.
			int monsterCount = Random.Range(1, number + 1);

			for (int i = 0; i < monsterCount; i++)
			{
				objTempMonster = monsterPool.pop();
				monPos = objTempMonster.transform.localPosition;
				// Each extra group member is placed 50 to 99 units further right than the lead
				// position.
				monPos.x = 750 + Random.Range(50, 100) * i;
				monPos.y = -155;
				monPos.z = -2;
				objTempMonster.transform.localPosition = monPos;
				monRotation = objTempMonster.transform.localEulerAngles;
				monRotation.z = -180;
				objTempMonster.transform.localEulerAngles = monRotation;
				objTempMonster.transform.localScale = ObjectSize;
				objTempMonster.rigidbody.velocity = Vector3.zero;
				objTempMonster.GetComponent<MonsterManager>().SetData(monsterArray[rand], 0);
				objTempMonster.GetComponent<MonsterManager>().UpdateSpeed();
				
				// The "Red Dragon" entry starts the boss fight: double size, raised to y -90,
				// warning, boss music, and isBossStage, which stops further PickupMonster spawns.
				// Other names ending in "Dragon" only change size and height.
				if (monsterArray[rand].name == "Red Dragon")
				{
					objTempMonster.transform.localScale = DoubleSize;
					monPos.y = -90;
					objTempMonster.transform.localPosition = monPos;
					isBossStage = true;
					objWarning.SetActive(true);
					SoundManager.Instance.Play_Effect_Sound("sfx_se_boss_appearance_effect_01");
					SoundManager.Instance.PlayBGM("sfx_bgm_stage_boss_01");
				}
				else if (monsterArray[rand].name.Length >= 6 && monsterArray[rand].name.Substring(monsterArray[rand].name.Length - 6) == "Dragon")
				{
					objTempMonster.transform.localScale = DoubleSize;
					monPos.y = -90;
					objTempMonster.transform.localPosition = monPos;
				}
				
				objTempMonster.SetActive(true);
				objTempMonster.GetComponent<MonsterManager>().UpdateHpBar();
				
			}
			
			// The next group comes after 41 to 51 units (10% of the time) or 41 to 322 units.
			if (IsChance(10))
			{
				monsterUpdateCount = Random.Range(41.0f, 51.0f);
			}
			
			else
			{
				monsterUpdateCount = Random.Range(41.0f, 322.0f);
			}
		}
		
		// Every 300 units there is a 10% roll. The sound plays immediately and the angel appears
		// 1.5 seconds later through ActiveAngel.
		if (angelUpdateCount <= 0)
		{
			angelUpdateCount = 300f;
			
			if (IsChance(10))
			{
				SoundManager.Instance.Play_Effect_Sound("sfx_se_angel_appear");
				Invoke ("ActiveAngel", 1.5f);					
			}
		}
	}
	
	void ActiveAngel()
	{
		objAngel.SetActive(true);
		// Picks one of animations angel_pattern_1 to angel_pattern_4.
		objAngel.animation.Play("angel_pattern_" + Random.Range(1, 5));
	}
	
	/// <summary>
	/// The counter is lowered in every mode, but only endless mode places bonfires and resets it.
	/// The new interval is Random.Range(2000, 4000 + level / 30 * 3000) with integer division:
	/// level 31 gives 2000 to 7000, level 60 gives 2000 to 10000. From level 63 it is 7000 to
	/// 20000. bonfireMaxCount keeps the value for the spawn exclusion window.
	/// </summary>
	public void PickupBonfire()
	{
		bonfireUpdateCount -= updateUnit;

		if (bonfireUpdateCount <= 0 && isEndlessMode)
		{
			objTempBonfire = bonfirePool.pop();
			bonfirePos = objTempBonfire.transform.localPosition;
			bonfirePos.x = 800;
			bonfirePos.y = -155;
			bonfirePos.z = 0;
			objTempBonfire.transform.localPosition = bonfirePos;
			objTempBonfire.GetComponent<BonfireManager>().UpdateSpeed();
			objTempBonfire.GetComponent<BonfireManager>().isPass = false;
			objTempBonfire.SetActive(true);
			bonfireUpdateCount = Random.Range(2000f, 4000f + GetMonsterLevel() / 30 * 3000);
			
			if (GetMonsterLevel() >= 63)
			{
				bonfireUpdateCount = Random.Range(7000f, 20000f);
			}
			
			bonfireMaxCount = bonfireUpdateCount;
		}
	}
	
	/// <summary>
	/// Places a pooled fireball at a fixed start point and refreshes its speed before activating
	/// it.
	/// </summary>
	public void PickupFireball()
	{
		objTempFireball = fireballPool.pop();
		fireballPos = objTempFireball.transform.localPosition;
		fireballPos.x = -130;
		fireballPos.y = -150;
		fireballPos.z = -2;
		objTempFireball.transform.localPosition = fireballPos;
		objTempFireball.GetComponent<FireballManager>().UpdateSpeed();
		objTempFireball.SetActive(true);
	}
	
	public void PickupFood(Vector3 pos, int type, int subType = 0)
	{
	}
	
	/// <summary>
	/// Maps a food type to a zero-based table index, computed as id minus 3001. Types 1 to 3 pick a
	/// random id from their block of ten; for example type 2 draws 3011 to 3020, giving 10 to 19.
	/// Type 4 caps subType at 10, so subType 12 gives 3040, index 39. Type 5 adds subType to 3040.
	/// Any other type leaves rand 0 and returns -3001.
	/// </summary>
	int GetFoodID(int type, int subType)
	{
		int min = 0;
		int max = 0;
		int rand = 0;
		
		switch(type)
		{
		case 1:
			min = 3001;
			max = 3010;
			rand = Random.Range(min, max + 1);
			break;
		case 2:
			min = 3011;
			max = 3020;
			rand = Random.Range(min, max + 1);
			break;
		case 3:
			min = 3021;
			max = 3030;
			rand = Random.Range(min, max + 1);
			break;
		case 4:
			if (subType > 10)
			{
				subType = 10;
			}
			rand = 3030 + subType;
			break;
		case 5:
			rand = 3040 + subType;
			break;
		}
		
		return (rand - 3001); // because array
	}
	
	/// <summary>
	/// Shows a damage number at the target's position, with z -10 to draw in front. Critical hits
	/// get a "CRITICAL" line and the orange color. Numbers over the Character drift left, others
	/// right. The popup returns to its pool after 0.6 real seconds.
	/// </summary>
	public void PickupDamage(int dmg, GameObject tempObj, bool bCritical = false)
	{
		objTempDamage = damagePool.pop();
		
		if (bCritical)
		{
			objTempDamage.GetComponent<UILabel>().text = "CRITICAL\n" + dmg.ToString();
			objTempDamage.GetComponent<UILabel>().color = cirticalColor;
		}
		
		else
		{
			objTempDamage.GetComponent<UILabel>().text = dmg.ToString();
			objTempDamage.GetComponent<UILabel>().color = Color.white;
		}

		temp = tempObj.transform.localPosition;
		temp.z = -10;
		objTempDamage.rigidbody.velocity = Vector3.zero;
		objTempDamage.transform.localPosition = temp;
		objTempDamage.transform.localScale = Size1;
		objTempDamage.SetActive(true);
		
		if (tempObj.name == "Character")
		{
			objTempDamage.rigidbody.AddForce(Random.Range(-10, -30), Random.Range(80, 150), 0);
		}
		
		else
		{
			objTempDamage.rigidbody.AddForce(Random.Range(20, 40), Random.Range(80, 150), 0);
		}
		
		StartCoroutine(PushGO(damagePool, objTempDamage, 0.6f));
	}
	
	/// <summary>
	/// Waits on realtimeSinceStartup, so a pause (timeScale 0) or slow motion does not delay the
	/// return. The outer loop runs exactly once because of the break.
	/// </summary>
	public IEnumerator PushGO(ObjectPool<GameObject> pool, GameObject obj, float waitSecond)
	{
		while(true)
		{
            float pauseEndTime = Time.realtimeSinceStartup + waitSecond;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }
			
			// Deactivates before pushing so pooled objects always sit inactive until popped again.
			obj.SetActive(false);
			pool.push(obj);
			
			break;
		}
	}
	
	/// <summary>
	/// The grid is indexed [column, row]. Rows 0 through GetUpperBound(1) - 1 are read, so the row
	/// at the highest index is not. Columns are read in fixed order, from id to up_money. int.Parse
	/// throws on non-numeric cells. Two textures per monster are loaded by name with _1 and _2
	/// suffixes.
	/// </summary>
	void LoadMonsterData(string[,] grid)
	{
		monsterArray = new MonsterProperty[grid.GetUpperBound(1)];

		int x = 0;

		for(int y = 0; y < grid.GetUpperBound(1); y++)
		{
			x = 0;

			monsterArray[y].id = int.Parse(grid[x++, y]);
			monsterArray[y].name = grid[x++, y];
			monsterArray[y].level = int.Parse(grid[x++, y]);
			monsterArray[y].atk = int.Parse(grid[x++, y]);
			monsterArray[y].p_def = int.Parse(grid[x++, y]);
			monsterArray[y].m_def = int.Parse(grid[x++, y]);
			monsterArray[y].hp = int.Parse(grid[x++, y]);
			monsterArray[y].drop_money = int.Parse(grid[x++, y]);
			monsterArray[y].up_money = int.Parse(grid[x++, y]);
			monsterArray[y].texture1 = Resources.Load("texture/monster/" + monsterArray[y].name + "_1") as Texture;
			monsterArray[y].texture2 = Resources.Load("texture/monster/" + monsterArray[y].name + "_2") as Texture;
		}
	}

	/// <summary>
	/// Same row scheme as LoadMonsterData; columns from id to price, plus an icon loaded by the
	/// item name.
	/// </summary>
	void LoadItemData(string[,] grid)
	{
		itemArray = new ITEM[grid.GetUpperBound(1)];
		
		int x = 0;
		
		for(int y = 0; y < grid.GetUpperBound(1); y++)
		{
			x = 0;
			
			itemArray[y].id = int.Parse(grid[x++, y]);
			itemArray[y].name = grid[x++, y];
			itemArray[y].type = int.Parse(grid[x++, y]);
			itemArray[y].subtype = int.Parse(grid[x++, y]);
			itemArray[y].data1 = int.Parse(grid[x++, y]);
			itemArray[y].data2 = int.Parse(grid[x++, y]);
			itemArray[y].data3 = int.Parse(grid[x++, y]);
			itemArray[y].data4 = int.Parse(grid[x++, y]);
			itemArray[y].data5 = int.Parse(grid[x++, y]);
			itemArray[y].data6 = int.Parse(grid[x++, y]);
			itemArray[y].price = int.Parse(grid[x++, y]);
			itemArray[y].itemTexture = Resources.Load("texture/item/" + itemArray[y].name) as Texture;
		}
	}

	/// <summary>
	/// Same row scheme; nine numeric columns per character level and no textures.
	/// </summary>
	void LoadCharacterData(string[,] grid)
	{
		charArray = new CharacterProperty[grid.GetUpperBound(1)];
		
		int x = 0;
		
		for(int y = 0; y < grid.GetUpperBound(1); y++)
		{
			x = 0;
			
			charArray[y].level = int.Parse(grid[x++, y]);
			charArray[y].p_atk = int.Parse(grid[x++, y]);
			charArray[y].strMoney = int.Parse(grid[x++, y]);
			charArray[y].speed = int.Parse(grid[x++, y]);
			charArray[y].dexMoney = int.Parse(grid[x++, y]);
			charArray[y].m_atk = int.Parse(grid[x++, y]);
			charArray[y].intMoney = int.Parse(grid[x++, y]);
			charArray[y].hp = int.Parse(grid[x++, y]);
			charArray[y].hpMoney = int.Parse(grid[x++, y]);
		}
	}

	/// <summary>
	/// Same row scheme for the food table; the texture is loaded by food name.
	/// </summary>
	void LoadFoodData(string[,] grid)
	{
		foodArray = new FoodProperty[grid.GetUpperBound(1)];

		int x = 0;

		for (int y = 0; y < grid.GetUpperBound(1); y++)
		{
			x = 0;

			foodArray[y].id = int.Parse(grid[x++, y]);
			foodArray[y].name = grid[x++, y];
			foodArray[y].createType = int.Parse(grid[x++, y]);
			foodArray[y].dropType = int.Parse(grid[x++, y]);
			foodArray[y].score = int.Parse(grid[x++, y]);
			foodArray[y].foodTexture = Resources.Load("texture/food/" + foodArray[y].name) as Texture;
		}
	}
	
	/// <summary>
	/// Returns localized line Dialogue1 to Dialogue31. With isAdmob set there is a 5% chance of
	/// Dialogue99 instead.
	/// </summary>
	public string PickupDialogue()
	{
		int num = Random.Range(1, 32);
		
		if (isAdmob && IsChance(5))
		{
			return Localization.Get("Dialogue" + 99.ToString());
		}
		return Localization.Get("Dialogue" + num.ToString());
	}
	
	/// <summary>
	/// Level N uses table entry N - 1, so level 1 shows the first monster.
	/// </summary>
	Texture GetMonsterTexture()
	{
		return monsterArray[GetMonsterLevel() - 1].texture1;
	}
	
	/// <summary>
	/// Splits the boosted total into coins by decimal digit. With getGoldRate 0 and amount 205, the
	/// digits "2","0","5" drop two coins worth 100, none worth 10 and five worth 1. That is seven
	/// coins summing to 205. A getGoldRate of 30 adds 30% before truncation to int.
	/// </summary>
	public void DropCoin(int amount, Vector3 pos)
	{
		float rate = (100 + artifactAbility.getGoldRate) * 0.01f;
		int total = (int)(amount * rate);
		string strsplit = total.ToString();
		int maxlen = strsplit.Length;
		
		for(int i = 0; i < maxlen; i ++ )
		{
			// Stores the digit as the number of coins for that place value; type maxlen - 1 - i is
			// the power of ten.
			int.TryParse (strsplit.Substring( i, 1) , out coin_count[i]);
			
			for(int j=0; j<coin_count[i]; j++)
			{
				PickupCoin(maxlen - 1 - i, pos);
			}
		}
	}
	
	/// <summary>
	/// One slot per decimal digit, so totals are limited to nine digits.
	/// </summary>
	private int[] coin_count = new int[9];
	
	/// <summary>
	/// Coin type t shows sprite coin_(t+1) and is worth 10^t; for example type 2 is worth 100. Each
	/// coin is launched upward with a random sideways push.
	/// </summary>
	public void PickupCoin(int type, Vector3 pos)
	{
		objTempCoin = coinPool.pop();
		
		temp = pos;
		temp.z = -3;
		objTempCoin.transform.localPosition = temp;
		objTempCoin.GetComponent<UISprite>().spriteName = "coin_" + (type + 1).ToString();
		objTempCoin.rigidbody.velocity = Vector3.zero;
		objTempCoin.rigidbody.useGravity = true;
		objTempCoin.GetComponent<CoinManager>().SetCoinAmount((int)Mathf.Pow(10, type));
		objTempCoin.SetActive(true);
		power.x = Random.Range(-100f, 100f);
		power.y = Random.Range(100f, 300f);
		objTempCoin.rigidbody.AddForce(power);
	}

	/// <summary>
	/// Shared force vector reused by the drop methods; each drop overwrites its x and y before
	/// AddForce.
	/// </summary>
	private Vector3 power = new Vector3(0, 0, 0);
	
	/// <summary>
	/// Drops amount separate gem objects at the same position.
	/// </summary>
	public void DropGem(int amount, Vector3 pos)
	{
		for(int i = 0; i < amount; i++)
		{
			PickupGem(pos);
		}
	}
	
	public void PickupGem(Vector3 pos)
	{
		objTempGem = gemPool.pop();
		temp = pos;
		temp.z = -3;
		objTempGem.transform.localPosition = temp;
		objTempGem.rigidbody.velocity = Vector3.zero;
		objTempGem.rigidbody.useGravity = true;
		objTempGem.SetActive(true);
		power.x = Random.Range(-100f, 100f);
		power.y = Random.Range(100f, 250f);
		objTempGem.rigidbody.AddForce(power);
	}
	
	public void PickupKey(Vector3 pos)
	{
		objTempKey = keyPool.pop();
		temp = pos;
		temp.z = -3;
		objTempKey.transform.localPosition = temp;
		objTempKey.rigidbody.velocity = Vector3.zero;
		objTempKey.rigidbody.useGravity = true;
		objTempKey.SetActive(true);
		power.x = Random.Range(-100f, 100f);
		power.y = Random.Range(100f, 250f);
		objTempKey.rigidbody.AddForce(power);
	}
	
	public void PickupPotion(Vector3 pos)
	{
		objTempPotion = potionPool.pop();
		temp = pos;
		temp.z = -3;
		objTempPotion.transform.localPosition = temp;
		objTempPotion.rigidbody.velocity = Vector3.zero;
		objTempPotion.rigidbody.useGravity = true;
		objTempPotion.GetComponent<PotionManager>().Init();
		objTempPotion.SetActive(true);
		power.x = Random.Range(-100f, 100f);
		power.y = Random.Range(100f, 250f);
		objTempPotion.rigidbody.AddForce(power);
	}

	public void PickupManaPotion(Vector3 pos)
	{
		objTempPotion = manaPotionPool.pop();
		temp = pos;
		temp.z = -3;
		objTempPotion.transform.localPosition = temp;
		objTempPotion.rigidbody.velocity = Vector3.zero;
		objTempPotion.rigidbody.useGravity = true;
		objTempPotion.GetComponent<ManaPotionManager>().Init();
		objTempPotion.SetActive(true);
		power.x = Random.Range(-100f, 100f);
		power.y = Random.Range(100f, 250f);
		objTempPotion.rigidbody.AddForce(power);
	}
	
	/// <summary>
	/// Shows the key being used; it floats up briefly and returns to its pool after 0.5 real
	/// seconds.
	/// </summary>
	public void PickupUsedKey(Vector3 pos)
	{
		objTempUsedKey = usedKeyPool.pop();
		temp = pos;
		temp.z = -3;
		objTempUsedKey.transform.localPosition = temp;
		objTempUsedKey.rigidbody.velocity = Vector3.zero;
		objTempUsedKey.SetActive(true);
		power.y = 30;
		objTempUsedKey.rigidbody.AddForce(power);
		StartCoroutine(PushGO(usedKeyPool, objTempUsedKey, 0.5f));
	}
	
	/// <summary>
	/// type 0 is a white message on a background, using krFont for Korean and pickupFont otherwise.
	/// type 1 is orange and type 2 is larger red text, both without a background. type 3 is a green
	/// score popup; its data must be integer text. The message returns to its pool after time real
	/// seconds.
	/// </summary>
	public void PickupMessage(Vector3 pos, string data, int type = 0, float time = 1)
	{
		objTempMessage = messagePool.pop();
		temp = pos;
		temp.z = -3;
		objTempMessage.transform.localPosition = temp;
		objTempMessage.rigidbody.velocity = Vector3.zero;
		objTempMessage.SetActive(true);
		UILabel label = objTempMessage.transform.FindChild("Label").GetComponent<UILabel>();
		label.text = data;
		label.fontSize = 30;
		objTempMessage.GetComponent<UIPanel>().depth = 7;
		
		if (type == 0)
		{
			if (Localization.language == "Korean")
			{
				label.trueTypeFont = krFont;
			}
			else
			{
				label.trueTypeFont = pickupFont;
			}
			
			label.color = whiteColor;
			objTempMessage.transform.FindChild("background").gameObject.SetActive(true);
		}
		
		else if (type == 1)
		{
			label.color = orangeColor;
			objTempMessage.transform.FindChild("background").gameObject.SetActive(false);
		}
		
		else if (type == 2)
		{
			label.color = redColor;
			label.fontSize = 40;
			objTempMessage.transform.FindChild("background").gameObject.SetActive(false);
		}
		
		else if (type == 3)
		{
			int force = 10;
			label.depth = 4;
			objTempMessage.transform.localPosition = temp;
			
			// Size and rise speed scale with the score: "1500" gives size 40 and force 20, "12000"
			// gives 50 and 30, smaller scores keep 30 and 10.
			if (int.Parse(data) >= 10000)
			{
				label.fontSize = 50;
				force = 30;
			}
			
			else if (int.Parse(data) >= 1000)
			{
				label.fontSize = 40;
				force = 20;
			}
			
			label.color = greenColor;
			objTempMessage.transform.FindChild("background").gameObject.SetActive(false);
			objTempMessage.rigidbody.AddForce(Vector3.up * force);
		}

		StartCoroutine(PushGO(messagePool, objTempMessage, time));
	}

	#endregion

	/// <summary>
	/// Negative amounts are spending and are not counted as acquired gold. The "#,###" format
	/// prints nothing for zero, so zero is written as "0 G" separately; 1234567 becomes "1,234,567
	/// G". Gold is saved at once when the character is dead or the shop is open; otherwise Autosave
	/// picks up the change within two seconds.
	/// </summary>
	public void AddGold(long amount)
	{
		SetHaveGold(GetHaveGold() + amount);
		
		if (amount > 0)
		{
			AddAcquiredGold(amount);
		}
		
		if (GetHaveGold() == 0)
		{
			coinLabel.text = "0 G";
		}
		
		else
		{
			coinLabel.text = string.Format("{0:#,###} G", GetHaveGold());
		}

		if (CharacterManager.Instance.GetState() == CharacterManager.CharState.DEAD)
		{
			SaveGold();
		}

		if (gameState == GameState.SHOP)
		{
			SaveGold();
		}
	}

	/// <summary>
	/// A cost of 0 returns false without a message. Insufficient gold shows the NoGold message and
	/// returns false. Only a nonzero, affordable cost is deducted.
	/// </summary>
	public bool SpendMoney(long money)
	{
		if (GetHaveGold() - money >= 0 && money != 0)
		{
			AddGold(-money);
			return true;
		}

		else if (money != 0)
		{
			DisplayError(Localization.Get("NoGold"), 1);
			return false;
		}

		return false;
	}

	/// <summary>
	/// Same test as SpendMoney, but it deducts nothing and shows no message.
	/// </summary>
	public bool CheckMoney(int money)
	{
		if (GetHaveGold() - money >= 0 && money != 0)
		{
			return true;
		}
		
		else if (money != 0)
		{
			return false;
		}

		return false;
	}
	
	/// <summary>
	/// Unlike SpendMoney, an amount of 0 succeeds. Insufficient gems show the NoGem message.
	/// </summary>
	public bool SpendGem(int amount)
	{
		if (CharacterManager.Instance.GetGem() - amount >= 0)
		{
			CharacterManager.Instance.AddGem(-amount);
			return true;
		}
		
		else
		{
			DisplayError(Localization.Get("NoGem"), 1);
			return false;
		}
	}
	
	/// <summary>
	/// Fails silently when there are too few keys.
	/// </summary>
	public bool SpendKey(int amount)
	{
		if (CharacterManager.Instance.GetKey() - amount >= 0)
		{
			CharacterManager.Instance.AddKey(-amount);
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Monster ids start at 1000, so id 1004 is monsterArray[4]. After paying up_money, the next id
	/// is unlocked when it exists and the monster level rises by one.
	/// </summary>
	public bool UpMonster(int id)
	{
		//index = id - 1000
		
		if (SpendMoney(monsterArray[id - 1000].up_money))
		{
			ShopManager.Instance.EnableMonster(id.ToString());
			ShopManager.Instance.DisableUpButton(id.ToString());
			
			if ((id - 1000) + 1 < monsterArray.Length)
			{
				ShopManager.Instance.UnlockMonster((id + 1).ToString());
			}
			
			SetMonsterLevel(GetMonsterLevel() + 1);
			SaveMonsterLv();
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Refused while an artifact is being received or while the game-over or break-time panel is
	/// animating. The current state is stored before switching to SHOP.
	/// </summary>
	public void OpenShop()
	{
		if (gameState == GameState.GETARTIFACT)
		{
			return;
		}
		
		if (objGameover.animation.isPlaying)
		{
			return;
		}
		
		if (objBreaktime.animation.isPlaying)
		{
			return;
		}
		
		objShop.SetActive(true);
		stateBeforeShop = gameState;
		SetState(GameState.SHOP);
	}
	
	/// <summary>
	/// Play resumes only when the shop was opened from PLAY. Otherwise it returns to BREAKTIME in
	/// endless mode and GAMEOVER in the story mode. A grade change raised meanwhile is announced
	/// here.
	/// </summary>
	public void CloseShop()
	{
		objShop.SetActive(false);
		
		if (stateBeforeShop == GameState.PLAY)
		{
			SetState(GameState.PLAY);
		}
		else if (isEndlessMode)
		{
			SetState(GameState.BREAKTIME);
		}
		else
		{
			SetState(GameState.GAMEOVER);
		}

		if (isChangedGrade)
		{
			isChangedGrade = false;
			GradeChangedMessage();
		}
	}
	
	/// <summary>
	/// Linear search by id; returns a new default ITEM when no entry matches.
	/// </summary>
	public ITEM FindItem(int id)
	{
		for(int i = 0; i < itemArray.Length; i++)
		{
			if (id == itemArray[i].id)
			{
				return itemArray[i];
			}
		}
		
		return new ITEM();
	}

	/// <summary>
	/// Only active children are found, because GetComponentsInChildren skips inactive objects by
	/// default. Pooled objects therefore get their speed from the UpdateSpeed call made when they
	/// are spawned. Objects are matched by their "(Clone)" instance names.
	/// </summary>
	public void UpdateSpeed()
	{
		Transform[] objs = GameObject.Find("StagePool").GetComponentsInChildren<Transform>();
		
		foreach(Transform obj in objs)
		{
			if (obj.name == "Monster(Clone)")
			{
				obj.GetComponent<MonsterManager>().UpdateSpeed();
			}
			
			if (obj.name == "Deco(Clone)")
			{
				obj.GetComponent<DecoManager>().UpdateSpeed();
			}
			
			if (obj.name == "Treasure(Clone)")
			{
				obj.GetComponent<TreasureManager>().UpdateSpeed();
			}
			
			if (obj.name == "Food(Clone)")
			{
				obj.GetComponent<FoodManager>().UpdateSpeed();
			}
		}

		updateUnit = GameObject.Find("LandManager").GetComponent<LandManager>().GetSpeed();
	}
	
	/// <summary>
	/// Removes every active monster and deco on the stage through their own managers.
	/// </summary>
	private void DeactiveAll()
	{
		Transform[] objs = GameObject.Find("StagePool").GetComponentsInChildren<Transform>();
		
		foreach(Transform obj in objs)
		{
			if (obj.name == "Monster(Clone)")
			{
				obj.GetComponent<MonsterManager>().DeactiveMonster();
			}
			
			if (obj.name == "Deco(Clone)")
			{
				obj.GetComponent<DecoManager>().DeactiveDeco();
			}
		}
	}
	
	/// <summary>
	/// Finds the leftmost active monster, then collects live monsters within 100 units of it that
	/// are left of x 630, plus decos within 100 units. The result is the shared objList.
	/// </summary>
	public List<GameObject> GetSkillTargetMonster()
	{
		GameObject objTmp = null;
		
		Transform[] objs = GameObject.Find("StagePool").GetComponentsInChildren<Transform>();
		
		foreach(Transform obj in objs)
		{
			if (obj.name == "Monster(Clone)")
			{
				objTmp = obj.gameObject;
				break;
			}
		}

		foreach(Transform obj in objs)
		{
			if (obj.name == "Monster(Clone)")
			{
				if (obj.localPosition.x < objTmp.transform.localPosition.x)
				{
					objTmp = obj.gameObject;
				}
			}
		}
		
		objList.Clear();
		
		foreach(Transform obj in objs)
		{
			if (obj.name == "Monster(Clone)" && Vector3.Distance(obj.localPosition, objTmp.transform.localPosition) < 100 && obj.gameObject.GetComponent<MonsterManager>().GetState() != MonsterManager.MonState.DEAD)
			{
				if (obj.localPosition.x < 630)
				{
					objList.Add(obj.gameObject);
				}
			}
			
			if (objTmp == null)
			{
				break;
			}
			
			if (obj.name == "Deco(Clone)" && Vector3.Distance(obj.localPosition, objTmp.transform.localPosition) < 100)
			{
				objList.Add(obj.gameObject);
			}
		}

		return objList;
	}
	
	/// <summary>
	/// Like GetSkillTargetMonster, but centred on the given object. The distance-0 test leaves the
	/// centre monster itself out of the list.
	/// </summary>
	public List<GameObject> GetExplosionTargetMonster(GameObject objTmp)
	{
		Transform[] objs = GameObject.Find("StagePool").GetComponentsInChildren<Transform>();
		
		objList.Clear();
		
		foreach(Transform obj in objs)
		{
			if (obj.name == "Monster(Clone)" && Vector3.Distance(obj.localPosition, objTmp.transform.localPosition) < 100 && obj.gameObject.GetComponent<MonsterManager>().GetState() != MonsterManager.MonState.DEAD)
			{
				if (obj.localPosition.x < 630 && Vector3.Distance(obj.localPosition, objTmp.transform.localPosition) != 0)
				{
					objList.Add(obj.gameObject);			
				}
			}
			
			if (objTmp == null)
			{
				break;
			}
			
			if (obj.name == "Deco(Clone)" && Vector3.Distance(obj.localPosition, objTmp.transform.localPosition) < 100)
			{
				objList.Add(obj.gameObject);
			}
		}

		return objList;
	}
	
	/// <summary>
	/// True when any active, living monster has lv 60 or higher; PickupMonster uses this to weaken
	/// picks.
	/// </summary>
	public bool IsThereDragon()
	{
		Transform[] objs = GameObject.Find("StagePool").GetComponentsInChildren<Transform>();
		
		foreach(Transform obj in objs)
		{			
			if (obj.name == "Monster(Clone)" && obj.GetComponent<MonsterManager>().GetState() != MonsterManager.MonState.DEAD && obj.GetComponent<MonsterManager>().lv >= 60)
			{
				return true;
			}
		}
		
		return false;
	}
	
	void SaveMonsterLv()
	{
		EncryptedPlayerPrefs.SetInt("monLv", GetMonsterLevel());
	}
	
	void SaveGold()
	{
		EncryptedPlayerPrefs.SetLong("gold", GetHaveGold());
	}
	
	/// <summary>
	/// "GameState" defaults to "new", and any other saved value continues a run. A new run resets
	/// distance and statistics, initialises items and gives 3 potions of each kind in endless mode
	/// or 1 in the story mode. A continued run restores score, level and gold, and in endless mode
	/// schedules the first bonfire 2000 to 7000 units away.
	/// </summary>
	void LoadData()
	{
		string gameState = EncryptedPlayerPrefs.GetString("GameState", "new");
		
		LoadResultData();
		
		// Bonuses are reset before LoadCharArtifact applies the equipped artifacts, so only
		// equipped ones count.
		InitArtifactAbility();
		
		LoadCharArtifact();
		
		if (gameState == "new")
		{
            // Resets the distance and refreshes its label through a zero-length step.
            varDistance = 0;
            DistanceProceed(0);
			InitResultData();
			SaveResultData();

			SaveMonsterLv();

			if (isEndlessMode)
			{
				CharacterManager.Instance.InitEndlessMode();
			}
			
			else
			{
				CharacterManager.Instance.ItemInit();
			}

			CharacterManager.Instance.SaveItemAll();
			CharacterManager.Instance.SaveCharacterAll();
			
			if (isEndlessMode)
			{
				CharacterManager.Instance.SetHPPotion(3);
				CharacterManager.Instance.SetManaPotion(3);
			}
			else
			{
				CharacterManager.Instance.SetHPPotion(1);
				CharacterManager.Instance.SetManaPotion(1);
			}
			
			CharacterManager.Instance.LoadData();
		}

		else // continue
		{
			if (isEndlessMode)
			{
				ShopManager.Instance.ChangePanelForEndless();
				bonfireUpdateCount = Random.Range(2000f, 7000f);
				bonfireMaxCount = bonfireUpdateCount;
			}
			
			LoadGradeCount();
			GameContinueGetData();
		}
		
		LoadHighscore();
	}
	
	void SaveData()
	{
		SaveGold();
		SaveMonsterLv();
		CharacterManager.Instance.SaveCharacterAll();
	}

	public void SetState(GameState state)
	{
		gameState = state;
	}
	
	public GameState GetState()
	{
		return gameState;
	}
	
	/// <summary>
	/// minAmount is drop_money * 1.5 + 1. With drop_money 20 that is 31, and the amount is 31 to
	/// 62. A rateTreasureReward of 20 turns 40 into 48. Then there is a 40% gem chance and 10% for
	/// each potion.
	/// </summary>
	public void DropTreasure(Vector3 pos)
	{
		PickupUsedKey(pos);

		int minAmount = (int)(monsterArray[GetMonsterLevel() - 1].drop_money * 1.5f) + 1;
		int amount = Random.Range(minAmount, minAmount * 2 + 1);
		amount = amount + (int)(amount * artifactAbility.rateTreasureReward / 100f);
		DropCoin(amount, pos);

		if (IsChance(40))
		{
			DropGem(1, pos);
		}

		if (IsChance(10))
		{
			PickupPotion(pos);
		}

		if (IsChance(10))
		{
			PickupManaPotion(pos);
		}
	}
	
	/// <summary>
	/// Random.Range(0, 100) yields 0 to 99, so rate 10 means a 10% chance. Rates of 0 or below are
	/// never true, and 100 or above always are.
	/// </summary>
	public bool IsChance(int rate, int type = 0)
	{
		if (Random.Range(0, 100) < rate)
		{
			return true;
		}
		
		return false;
	}
	
	public Texture GetTreasureTexure(int index)
	{
		return treasureTexture[index] as Texture;
	}

	private int countDecoDrop = 1;
	
	/// <summary>
	/// Counts calls that come less than 0.5 s after the previous call. Calls at 10.0, 10.3, 10.7
	/// and 11.5 s return 1, 2, 3 and 1. The window is measured from the last call, not the first.
	/// </summary>
	public int GetDecoDropRate()
	{
		if (Time.time - timeDrop < 0.5f)
		{
			countDecoDrop++;
		}
		else
		{
			countDecoDrop = 1;
		}
		
		timeDrop = Time.time;
		
		return countDecoDrop;
	}
	
	private int killCount = 1;
	private int hitCount = 1;
	
	/// <summary>
	/// Same streak rule with a one-second window, used for multi-kills.
	/// </summary>
	public int GetMonsterKillCount()
	{
		if (Time.time - timeKill < 1.0f)
		{
			killCount++;
		}

		else
		{
			killCount = 1;
		}

		timeKill = Time.time;

		return killCount;
	}

	/// <summary>
	/// Same one-second streak. DisappearHitCount resets hitCount to 0 when the combo label times
	/// out.
	/// </summary>
	public int GetMonsterHitCount()
	{
		if (Time.time - timeHit < 1.0f)
		{
			hitCount++;
		}
		
		else
		{
			hitCount = 1;
		}
		
		timeHit = Time.time;
		
		return hitCount;
	}
	
	/// <summary>
	/// Blocked in the shop and while the game-over or break-time panel is animating. Progress is
	/// autosaved before the menu scene loads.
	/// </summary>
	public void GotoMainMenu()
	{
		if (GetState() == GameState.SHOP)
		{
			return;
		}
		
		if (objGameover.animation.isPlaying)
		{
			return;
		}
		
		if (objBreaktime.animation.isPlaying)
		{
			return;
		}
		
		System.GC.Collect();
		Autosave();
		
		DisablePause();
		SoundManager.Instance.StopAmbient();
		
		Application.LoadLevel("MenuScene");
	}
	
	public void CancelMainMenu()
	{
		objGotoMenu.SetActive(false);
		SetState(GameState.PLAY);
	}
	
	/// <summary>
	/// Endless mode marks the save as a new run. The story mode resets only the score. Current HP
	/// is saved as the maximum so the reloaded scene starts at full health.
	/// </summary>
	public void Retry()
	{
		if (objGameover.animation.isPlaying)
		{
			return;
		}
		
		System.GC.Collect();
		
		DisablePause();
		SoundManager.Instance.StopAmbient();
		
		if (isEndlessMode)
		{
			EncryptedPlayerPrefs.SetString("GameState", "new");
		}
		
		else
		{
			SetCurScore(0);
			SaveScore();
		}
		
		CharacterManager.Instance.SaveCharacter("curHp", CharacterManager.Instance.GetHPMax());
		
		Application.LoadLevel("MainScene");
	}
	
	/// <summary>
	/// Leaves break time and restarts running, unless the panel is still animating or the shop is
	/// open.
	/// </summary>
	public void Keepon()
	{
		if (objBreaktime.animation.isPlaying)
		{
			return;
		}

		if (GetState() == GameState.SHOP)
		{
			return;
		}
		
		objBreaktime.SetActive(false);
		SetState(GameState.PLAY);
		CharacterManager.Instance.OnPressGo();
		SoundManager.Instance.PlayBGM("sfx_bgm_stage_01");
	}

	/// <summary>
	/// Clears ownership in memory only; nothing is saved here.
	/// </summary>
	public void InitArtifact()
	{
		artifact = "00000000000000000000";
	}
	
	public void InitCharArtifact()
	{
		charArtifact[0] = 0;
		charArtifact[1] = 0;
		charArtifact[2] = 0;
	}
	
	/// <summary>
	/// Applies each equipped artifact's bonus, then packs the icons to the left so empty slots
	/// leave no gaps. For example [3, 0, 9] shows icon 3 in slot 1, icon 9 in slot 2 and leaves
	/// slot 3 empty. The label is hidden when nothing is equipped.
	/// </summary>
	void LoadCharArtifact()
	{
		charArtifact[0] = EncryptedPlayerPrefs.GetInt("charArtifact1", 0);
		charArtifact[1] = EncryptedPlayerPrefs.GetInt("charArtifact2", 0);
		charArtifact[2] = EncryptedPlayerPrefs.GetInt("charArtifact3", 0);
		
		ApplyArtfact(charArtifact[0]);
		ApplyArtfact(charArtifact[1]);
		ApplyArtfact(charArtifact[2]);
		
		GameObject objArtifact = GameObject.Find("Artifact");
		
		objArtifact.transform.FindChild("1").GetComponent<UITexture>().mainTexture = null;
		objArtifact.transform.FindChild("2").GetComponent<UITexture>().mainTexture = null;
		objArtifact.transform.FindChild("3").GetComponent<UITexture>().mainTexture = null;
		
		if (charArtifact[0] == 0 && charArtifact[1] == 0 && charArtifact[2] == 0)
		{
			objArtifact.transform.FindChild("Label").gameObject.SetActive(false);
		}
		
		if (charArtifact[0] != 0)
		{
			objArtifact.transform.FindChild("1").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[0] - 1] as Texture;
		}
		
		if (charArtifact[0] == 0 && charArtifact[1] != 0)
		{
			objArtifact.transform.FindChild("1").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[1] - 1] as Texture;
		}
		
		if (charArtifact[0] != 0 && charArtifact[1] != 0)
		{
			objArtifact.transform.FindChild("2").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[1] - 1] as Texture;
		}
		
		if (charArtifact[0] == 0 && charArtifact[1] == 0 && charArtifact[2] != 0)
		{
			objArtifact.transform.FindChild("1").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[2] - 1] as Texture;
		}
		
		if (charArtifact[1] == 0 && charArtifact[2] != 0)
		{
			objArtifact.transform.FindChild("2").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[2] - 1] as Texture;
		}
		
		if (charArtifact[1] != 0 && charArtifact[2] != 0)
		{
			objArtifact.transform.FindChild("2").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[1] - 1] as Texture;
			objArtifact.transform.FindChild("3").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[2] - 1] as Texture;
		}
		
		if (charArtifact[0] == 0 && charArtifact[1] != 0 && charArtifact[2] != 0)
		{
			objArtifact.transform.FindChild("1").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[1] - 1] as Texture;
			objArtifact.transform.FindChild("2").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[2] - 1] as Texture;
		}
	}
	
	/// <summary>
	/// Numbers 1 to 10 set fixed bonuses. Numbers 11 to 20 scale as base + (level - 1) * step:
	/// NecklaceManaLevel 3 gives chance 9 and rate 14, and SpellBookDestroyerLevel 3 gives
	/// numAddSkill ceil(1.5) = 2. An index of 0 changes nothing.
	/// </summary>
	void ApplyArtfact(int index)
	{
		switch(index)
		{
		case 1: // critical
			artifactAbility.criticalRate = 20;
			break;
		case 2: // hp potion
			artifactAbility.hpRecoveRate = 100;
			break;
		case 3: // attack
			artifactAbility.meleeAttackRate = 30;
			break;
		case 4: // magic
			artifactAbility.skillAttackRate = 30;
			break;
		case 5: // defence
			artifactAbility.defenceRate = 30;
			break;
		case 6: // hp
			artifactAbility.hpMaxRate = 30;
			break;
		case 7: // gold
			artifactAbility.getGoldRate = 30;
			break;
		case 8: // knockback
			artifactAbility.kockbackRate = 10;
			break;
		case 9: // mana potion
			artifactAbility.manaRecoverRate = 30;
			break;
		case 10: // mana
			artifactAbility.manaMaxRate = 30;
			break;
		case 11: // mana recover
			artifactAbility.chanceManaRecover = 5 + (artifactLevel.NecklaceManaLevel - 1) * 2;
			artifactAbility.rateManaRecover = 10 + (artifactLevel.NecklaceManaLevel - 1) * 2;
			break;
		case 12: // gem up
			artifactAbility.chanceDropGem = 10 + (artifactLevel.NecklaceTreasureLevel - 1) * 3;
			break;
		case 13:
			artifactAbility.chanceProtect = 5 + (artifactLevel.JewelProtectectionLevel - 1) * 2;
			break;
		case 14:
			artifactAbility.chanceAirSkill = 10 + (artifactLevel.SpellBookRecluseLevel - 1) * 2;
			break;
		case 15:
			artifactAbility.chanceAddSkill = 10 + (artifactLevel.SpellBookDestroyerLevel - 1) * 2;
			artifactAbility.numAddSkill = Mathf.CeilToInt(artifactLevel.SpellBookDestroyerLevel * 0.5f);
			break;
		case 16:
			artifactAbility.chanceHPRecover = 5 + (artifactLevel.RingHealthLevel - 1) * 2;
			artifactAbility.rateHPRecover = 10 + (artifactLevel.RingHealthLevel - 1) * 2;
			break;
		case 17:
			artifactAbility.chanceManaPotionRecover = 10 + (artifactLevel.RingManaLevel - 1) * 3;
			break;
		case 18:
			artifactAbility.chanceCriticalKnockback = 20 + (artifactLevel.FeatherGriffonLevel - 1) * 4;
			break;
		case 19:
			artifactAbility.rateTreasureReward = 20 + (artifactLevel.CandlestickLuckLevel - 1) * 4;
			break;
		case 20:
			artifactAbility.chanceExplosion = 15 + (artifactLevel.LampMagicLevel - 1) * 2;
			break;
		}
	}
	
	/// <summary>
	/// num is 1-based: num 3 on an all-zero string gives "0010000000...". The result is persisted
	/// immediately.
	/// </summary>
	public void SetArtifact(int num)
	{
		string temp = artifact.Remove(num - 1, 1);
		temp = temp.Insert(num - 1, "1");
		artifact = temp;
		EncryptedPlayerPrefs.SetString("artifact", artifact);
	}

	// on endless
	public void UpgradeArtifact(int num)
	{
		switch(num)
		{
		case 11:
			artifactLevel.NecklaceManaLevel++;
			
			if (artifactLevel.NecklaceManaLevel > 10)
			{
				artifactLevel.NecklaceManaLevel = 10;
				Invoke("DisplayArtifactMessageForMaxLevel", 5.5f);
			}
			
			else
			{
				EncryptedPlayerPrefs.SetInt("NecklaceManaLevel", artifactLevel.NecklaceManaLevel);
				
				if (artifactLevel.NecklaceManaLevel > 1)
				{
					Invoke("DisplayArtifactMessageForUpgrade", 5.5f);
				}
			}
			
			break;
		case 12:
			artifactLevel.NecklaceTreasureLevel++;
			
			if (artifactLevel.NecklaceTreasureLevel > 10)
			{
				artifactLevel.NecklaceTreasureLevel = 10;
				Invoke("DisplayArtifactMessageForMaxLevel", 5.5f);
			}
			
			else
			{
				EncryptedPlayerPrefs.SetInt("NecklaceTreasureLevel", artifactLevel.NecklaceTreasureLevel);
				
				if (artifactLevel.NecklaceTreasureLevel > 1)
				{
					Invoke("DisplayArtifactMessageForUpgrade", 5.5f);
				}
			}
			
			break;
		case 13:
			artifactLevel.JewelProtectectionLevel++;
			
			if (artifactLevel.JewelProtectectionLevel > 10)
			{
				artifactLevel.JewelProtectectionLevel = 10;
				Invoke("DisplayArtifactMessageForMaxLevel", 5.5f);
			}
			
			else
			{
				EncryptedPlayerPrefs.SetInt("JewelProtectectionLevel", artifactLevel.JewelProtectectionLevel);
				
				if (artifactLevel.JewelProtectectionLevel > 1)
				{
					Invoke("DisplayArtifactMessageForUpgrade", 5.5f);
				}
			}
			
			break;
		case 14:
			artifactLevel.SpellBookRecluseLevel++;
			
			if (artifactLevel.SpellBookRecluseLevel > 10)
			{
				artifactLevel.SpellBookRecluseLevel = 10;
				Invoke("DisplayArtifactMessageForMaxLevel", 5.5f);
			}
			
			else
			{
				EncryptedPlayerPrefs.SetInt("SpellBookRecluseLevel", artifactLevel.SpellBookRecluseLevel);
				
				if (artifactLevel.SpellBookRecluseLevel > 1)
				{
					Invoke("DisplayArtifactMessageForUpgrade", 5.5f);
				}
			}
			
			break;
		case 15:
			artifactLevel.SpellBookDestroyerLevel++;
			
			if (artifactLevel.SpellBookDestroyerLevel > 10)
			{
				artifactLevel.SpellBookDestroyerLevel = 10;
				Invoke("DisplayArtifactMessageForMaxLevel", 5.5f);
			}
			
			else
			{
				EncryptedPlayerPrefs.SetInt("SpellBookDestroyerLevel", artifactLevel.SpellBookDestroyerLevel);
				
				if (artifactLevel.SpellBookDestroyerLevel > 1)
				{
					Invoke("DisplayArtifactMessageForUpgrade", 5.5f);
				}
			}
			
			break;
		case 16:
			artifactLevel.RingHealthLevel++;
			
			if (artifactLevel.RingHealthLevel > 10)
			{
				artifactLevel.RingHealthLevel = 10;
				Invoke("DisplayArtifactMessageForMaxLevel", 5.5f);
			}
			
			else
			{
				EncryptedPlayerPrefs.SetInt("RingHealthLevel", artifactLevel.RingHealthLevel);
				
				if (artifactLevel.RingHealthLevel > 1)
				{
					Invoke("DisplayArtifactMessageForUpgrade", 5.5f);
				}
			}
			
			break;
		case 17:
			artifactLevel.RingManaLevel++;
			
			if (artifactLevel.RingManaLevel > 10)
			{
				artifactLevel.RingManaLevel = 10;
				Invoke("DisplayArtifactMessageForMaxLevel", 5.5f);
			}
			
			else
			{
				EncryptedPlayerPrefs.SetInt("RingManaLevel", artifactLevel.RingManaLevel);
				
				if (artifactLevel.RingManaLevel > 1)
				{
					Invoke("DisplayArtifactMessageForUpgrade", 5.5f);
				}
			}
			
			break;
		case 18:
			artifactLevel.FeatherGriffonLevel++;
			
			if (artifactLevel.FeatherGriffonLevel > 10)
			{
				artifactLevel.FeatherGriffonLevel = 10;
				Invoke("DisplayArtifactMessageForMaxLevel", 5.5f);
			}
			
			else
			{
				EncryptedPlayerPrefs.SetInt("FeatherGriffonLevel", artifactLevel.FeatherGriffonLevel);
				
				if (artifactLevel.FeatherGriffonLevel > 1)
				{
					Invoke("DisplayArtifactMessageForUpgrade", 5.5f);
				}
			}
			
			break;
		case 19:
			artifactLevel.CandlestickLuckLevel++;
			
			if (artifactLevel.CandlestickLuckLevel > 10)
			{
				artifactLevel.CandlestickLuckLevel = 10;
				Invoke("DisplayArtifactMessageForMaxLevel", 5.5f);
			}
			
			else
			{
				EncryptedPlayerPrefs.SetInt("CandlestickLuckLevel", artifactLevel.CandlestickLuckLevel);
				
				if (artifactLevel.CandlestickLuckLevel > 1)
				{
					Invoke("DisplayArtifactMessageForUpgrade", 5.5f);
				}
			}
			
			break;
		case 20:
			artifactLevel.LampMagicLevel++;
			
			if (artifactLevel.LampMagicLevel > 10)
			{
				artifactLevel.LampMagicLevel = 10;
				Invoke("DisplayArtifactMessageForMaxLevel", 5.5f);
			}
			
			else
			{
				EncryptedPlayerPrefs.SetInt("LampMagicLevel", artifactLevel.LampMagicLevel);
				
				if (artifactLevel.LampMagicLevel > 1)
				{
					Invoke("DisplayArtifactMessageForUpgrade", 5.0f);
				}
			}
			
			break;
		}
		
		ApplyArtfact(charArtifact[0]);
		ApplyArtfact(charArtifact[1]);
		ApplyArtfact(charArtifact[2]);
		CharacterManager.Instance.ApplyData();
		SocialManager.Instance.UnlockProgressArtifactMasterAchievement();
	}

	/// <summary>
	/// True only when that artifact's level is exactly 10; numbers outside 11 to 20 give false.
	/// </summary>
	private bool IsArftifactMaxLevel(int num)
	{
		switch(num)
		{
		case 11:
			if (artifactLevel.NecklaceManaLevel == 10)
			{
				return true;
			}
			break;
		case 12:
			if (artifactLevel.NecklaceTreasureLevel == 10)
			{
				return true;
			}
			break;
		case 13:
			if (artifactLevel.JewelProtectectionLevel == 10)
			{
				return true;
			}
			break;
		case 14:
			if (artifactLevel.SpellBookRecluseLevel == 10)
			{
				return true;
			}
			break;
		case 15:
			if (artifactLevel.SpellBookDestroyerLevel == 10)
			{
				return true;
			}
			break;
		case 16:
			if (artifactLevel.RingHealthLevel == 10)
			{
				return true;
			}
			break;
		case 17:
			if (artifactLevel.RingManaLevel == 10)
			{
				return true;
			}
			break;
		case 18:
			if (artifactLevel.FeatherGriffonLevel == 10)
			{
				return true;
			}
			break;
		case 19:
			if (artifactLevel.CandlestickLuckLevel == 10)
			{
				return true;
			}
			break;
		case 20:
			if (artifactLevel.LampMagicLevel == 10)
			{
				return true;
			}
			break;
		}
		
		return false;
	}

	/// <summary>
	/// Levels are capped at 10 by UpgradeArtifact, so a sum of 100 means all ten are at the
	/// maximum.
	/// </summary>
	public bool IsAllArifactMaxLevel()
	{
		int cnt = artifactLevel.CandlestickLuckLevel
					+ artifactLevel.FeatherGriffonLevel
					+ artifactLevel.JewelProtectectionLevel
					+ artifactLevel.LampMagicLevel
					+ artifactLevel.NecklaceManaLevel
					+ artifactLevel.NecklaceTreasureLevel
					+ artifactLevel.RingHealthLevel
					+ artifactLevel.RingManaLevel
					+ artifactLevel.SpellBookDestroyerLevel
					+ artifactLevel.SpellBookRecluseLevel;
		
		if (cnt == 100)
		{
			return true;			
		}
		
		return false;
	}
	
	private void DisplayArtifactMessageForUpgrade()
	{
		DisplayError(Localization.Get("UpgradeArtifactMsg"), 2);
	}
	
	private void DisplayArtifactMessageForMaxLevel()
	{
		DisplayError(Localization.Get("NoMoreUpgradeArtifact"), 2f);
	}
	
	/// <summary>
	/// Parses the character at position num - 1; 1 means owned.
	/// </summary>
	public int GetArtifactState(int num)
	{
		return int.Parse(artifact.Substring(num - 1, 1));
	}
	
	/// <summary>
	/// Counts owned artifacts among the first cnt positions: 10 covers GetArtifact's range, 20
	/// includes the endless range.
	/// </summary>
	public int GetArtifactCount(int cnt = 10)
	{
		int count = 0;
		
		for(int i = 0; i < cnt; i++)
		{
			if (GetArtifactState(i + 1) == 1)
			{
				count++;
			}
		}

		return count;
	}
	
	public void IncreaseDragonArtifact()
	{
		countDragonArtifact++;
		
		EncryptedPlayerPrefs.SetInt("countDragonArtifact", countDragonArtifact);
	}
	
	void LoadDragonArtifactCount()
	{
		countDragonArtifact = EncryptedPlayerPrefs.GetInt("countDragonArtifact", countDragonArtifact);
	}
	
	public int GetDragonArtifactCount()
	{
		return countDragonArtifact;
	}
	
	/// <summary>
	/// Saves that hold only ten characters are padded to twenty so positions 11 to 20 can be read
	/// and written. Artifact levels are loaded here, before LoadData applies them.
	/// </summary>
	void LoadArtifact()
	{
		artifact = EncryptedPlayerPrefs.GetString("artifact", artifact);
		
		if (artifact.Length == 10)
		{
			artifact += "0000000000";
		}
		
		LoadArtifactLevel();
		
		if (GetArtifactCount(20) >= 10)
		{
			SocialManager.Instance.UnlockProgressArtifactAchievements(GetArtifactCount(20));
		}
	}
	
	/// <summary>
	/// Shows the boss button and message End1 for 3 seconds, then End2 three seconds later.
	/// </summary>
	void ReadyCallBoss()
	{
		objBossButton.SetActive(true);
		Vector3 temp = transform.localPosition;
		temp.Set (0, 0, 0);
		PickupMessage(temp, Localization.Get("End1"), 0, 3);
		
		Invoke ("SecondMessage", 3f);
	}
	
	void SecondMessage()
	{
		Vector3 temp = transform.localPosition;
		temp.Set (0, 0, 0);
		PickupMessage(temp, Localization.Get("End2"), 0, 3);
	}
	
	/// <summary>
	/// Spawns monsterArray[29] at a fixed spot at double size, with a heal effect, boss music and a
	/// camera shake. isBossStage stops regular spawns.
	/// </summary>
	public void ClickCallBoss()
	{
		isBossStage = true;
		
		objBossButton.SetActive(false);
		
		objTempMonster = monsterPool.pop();
		monPos = objTempMonster.transform.localPosition;
		monPos.x = 500;
		monPos.y = -90;
		monPos.z = -2;
		objTempMonster.transform.localPosition = monPos;
		monRotation = objTempMonster.transform.localEulerAngles;
		monRotation.z = -180;
		objTempMonster.transform.localEulerAngles = monRotation;
		objTempMonster.rigidbody.velocity = Vector3.zero;
		objTempMonster.GetComponent<MonsterManager>().SetData(monsterArray[29], 0);
		objTempMonster.GetComponent<MonsterManager>().UpdateSpeed();
		objTempMonster.transform.localScale = DoubleSize;
		objTempMonster.SetActive(true);
		
		GameObject objFx = FxManager.Instance.Play_Fx("FX_Heal", objTempMonster.transform.localPosition);
		Vector3 temp = objTempMonster.transform.localPosition;
		temp.z = -5;
		objFx.transform.localPosition = temp;
		StartCoroutine(FxManager.Instance.PushGO("FX_Heal", objFx, 1.1f));
		
		SoundManager.Instance.PlayBGM("sfx_bgm_stage_boss_01");
		
		Shake(0.2f, 0.005f);
	}
	
	/// <summary>
	/// Only stores the values; Update applies and decays the shake each frame.
	/// </summary>
	public void Shake(float intensity = 0.2f, float decay = 0.02f)
	{
		shake_intensity = intensity;
		shake_decay = decay;
	}
	
	public void DisplayError(string data, float time = 1f)
	{
		temp.Set (0, 0, 0);
		PickupMessage(temp, data, 0, time);
	}
	
	/// <summary>
	/// Ignored while a longer slow is still running: with 2 s left, TimeSlow(1) does nothing and
	/// TimeSlow(3) replaces it. The game then runs at half speed for time scaled seconds.
	/// </summary>
	public void TimeSlow(float time)
	{
		if (timeTerm > time)
		{
			return;
		}
		
		isTimeSlow = true;
		Time.timeScale = 0.5f;
		timeTerm = time;
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time. Up to four endings grant an artifact. The save is marked
	/// new and Autosave is cancelled before the run data is reset, so the reset values are not
	/// overwritten.
	/// </summary>
	public IEnumerator EndGame(float waitSecond)
	{
		yield return new WaitForSeconds(waitSecond);
		
		if (GetDragonArtifactCount() < 4)
		{
			GetArtifact();
			IncreaseDragonArtifact();
		}
		
		EncryptedPlayerPrefs.SetString("GameState", "new");
		CancelInvoke("Autosave");
		
		EndingSetData();
		AddSaveKingdom();
		
		SoundManager.Instance.StopBGM();
		SoundManager.Instance.Play_Effect_Sound("sfx_bgm_stage_clear_01", false);
		
		yield return new WaitForSeconds(8);
		
		// The good ending needs all ten story artifacts; otherwise isBadEnding stays true.
		if (GetArtifactCount( 10) >= 10)
		{
			isBadEnding = false;
		}

		if (!isBadEnding)
		{
			objBadEnding.SetActive(false);
			objRealEnding.SetActive(true);
			objPrincess.SetActive(true);
			objPrincess.GetComponent<PrincessManager>().Jump();

			SoundManager.Instance.PlayBGM("sfx_bgm_good_ending_01");
			SocialManager.Instance.UnlockProgressPrincessAchievement();
		}
		
		else
		{
			
			objEnding.SetActive(true);
			objEnding.animation.Play();
			
			Invoke("EnableEndingTouch", 1f);
			
			// Random.Range(1, 8) gives 1 to 7. Values 1 to 6 show hint text, and 7 keeps the
			// label's existing text.
			int rand = Random.Range(1, 8);
			
			if (rand != 7)
			{
				objBadEnding.transform.Find("Label").GetComponent<UILabel>().text = Localization.Get("Hint" + rand.ToString());
			}
		}

		objMainUI.SetActive(false);
	}
	
	void EnableEndingTouch()
	{
		isCanEndingTouch = true;
	}
	
	public void AddGradeCount()
	{
	}
	
	public int GetGradeCount()
	{
		return GradeCount;
	}
	
	void LoadGradeCount()
	{
		GradeCount = EncryptedPlayerPrefs.GetInt("gradeCount", GradeCount);
	}
	
	/// <summary>
	/// Thresholds: below 10 Grade1, then 10, 20, 30, 45, 60, 80 and 103 each start the next grade,
	/// up to Grade8.
	/// </summary>
	string GetGrade()
	{
		string tmp = Localization.Get("Grade1"); // Farmer
		
		if (GradeCount < 10)
		{
			tmp = Localization.Get("Grade1"); // Farmer
		}

		else if (GradeCount >= 10 && GradeCount < 20)
		{
			tmp = Localization.Get("Grade2"); // Recruit
		}
		
		else if (GradeCount >= 20 && GradeCount < 30)
		{
			tmp = Localization.Get("Grade3"); // Squire
		}
		
		else if (GradeCount >= 30 && GradeCount < 45)
		{
			tmp = Localization.Get("Grade4"); // Cadet Knight
		}

		else if (GradeCount >= 45 && GradeCount < 60)
		{
			tmp = Localization.Get("Grade5"); // Knight
		}

		else if (GradeCount >= 60 && GradeCount < 80)
		{
			tmp = Localization.Get("Grade6"); // Knight Bachelor
		}

		else if (GradeCount >= 80 && GradeCount < 103)
		{
			tmp = Localization.Get("Grade7"); // Knight Captain
		}

		else if (GradeCount >= 103)
		{
			tmp = Localization.Get("Grade8"); // Knight Commander
		}
		
		return tmp;
	}

	/// <summary>
	/// The grade only changes when GradeCount equals one of the thresholds exactly.
	/// </summary>
	void UpdateGrade()
	{
		switch(GradeCount)
		{
		case 10:
			Grade = Localization.Get("Grade2"); // Recruit
			isChangedGrade = true;
			break;
		case 20:
			Grade = Localization.Get("Grade3"); // Squire
			isChangedGrade = true;
			break;
		case 30:
			Grade = Localization.Get("Grade4"); // Cadet Knight
			isChangedGrade = true;
			break;
		case 45:
			Grade = Localization.Get("Grade5"); // Knight
			isChangedGrade = true;
			break;
		case 60:
			Grade = Localization.Get("Grade6"); // Knight Bachelor
			isChangedGrade = true;
			break;
		case 80:
			Grade = Localization.Get("Grade7"); // Knight Captain
			isChangedGrade = true;
			break;
		case 103:
			Grade = Localization.Get("Grade8"); // Knight Commander
			isChangedGrade = true;
			break;
		}

		DisplayGrade();
	}

	void DisplayGrade()
	{
	}
	
	void GradeChangedMessage()
	{
	}

	/// <summary>
	/// Raises the high score along with the current score and shows a type 3 score popup at pos.
	/// </summary>
	public void AddScore(int score, Vector3 pos)
	{
		SetCurScore(GetCurScore() + score);
		
		if (GetCurScore() > GetHighscore())
		{
			SetHighscore(GetCurScore());
		}
		
		UpdateScore();
		
		PickupMessage(pos, score.ToString(), 3, 1);
	}
	
	void SaveScore()
	{
		EncryptedPlayerPrefs.SetInt("curscore", GetCurScore());
	}
	
	void UpdateScore()
	{
		labelScore.text = GetCurScore().ToString();
	}
	
	/// <summary>
	/// Stores the score together with a checksum equal to the score plus a fixed offset.
	/// GetHighscore compares the two.
	/// </summary>
	public void SetHighscore(int data)
	{
		highScore = data;
		highScoreCheckSum = highScore + 9317002;
	}
	
	/// <summary>
	/// On a mismatch it reports through ProceedCheatUser, which quits after a second, and returns 0
	/// meanwhile.
	/// </summary>
	public int GetHighscore()
	{
		if (highScore + 9317002 != highScoreCheckSum)
		{
			ProceedCheatUser ("highscore");
			return 0;
		}

		return highScore;
	}
	
	void LoadHighscore()
	{
		SetHighscore(EncryptedPlayerPrefs.GetInt("highscore", highScore));
	}
	
	void LoadCurScore()
	{
		SetCurScore(EncryptedPlayerPrefs.GetInt("curscore", curScore));
		
		UpdateScore();
	}

	/// <summary>
	/// Each pass hides and then shows the renderer for term seconds, so the object always ends
	/// visible. The end time is only checked after a full pair, so the effect can run up to two
	/// terms past waitTime.
	/// </summary>
	public IEnumerator BlinkEffect(GameObject obj, float waitTime, float term)
	{
		float endTime = Time.time + waitTime;
		
		while(Time.time < endTime)
		{
			obj.renderer.enabled = false;
			yield return new WaitForSeconds(term);
			obj.renderer.enabled = true;
			yield return new WaitForSeconds(term);
		}
	}
	
	/// <summary>
	/// Taps advance the ending: bad ending to results, results to credits, credits to the menu
	/// scene. The first step waits for isCanEndingTouch.
	/// </summary>
	public void OnClick()
	{
		if (objEnding.activeSelf && isCanEndingTouch)
		{
			objEnding.SetActive (false);
			objResult.SetActive(true);
			UpdateResult();
		}
		
		else if (objResult.activeSelf)
		{
			objResult.SetActive (false);
			objCredit.SetActive(true);
		}
		
		else if (objCredit.activeSelf)
		{
			Application.LoadLevel("MenuScene");
		}
	}
	
	/// <summary>
	/// Labels are found by global object name. The clear time is also posted to the leaderboard and
	/// saved in milliseconds.
	/// </summary>
	public void UpdateResult()
	{
		GameObject.Find("Acquired Gold").GetComponent<UILabel>().text = Localization.Get("AcquiredGold") + " " + resultData.goldAmount.ToString();
		GameObject.Find("Clear Time").GetComponent<UILabel>().text = Localization.Get("ClearTime") + " " + GetSringClearTime(resultData.playTime);
		GameObject.Find("Save Kingdom").GetComponent<UILabel>().text = Localization.Get("SaveKingdom") + " " + resultData.saveKingdom.ToString();
		
		GameObject.Find("Death").GetComponent<UILabel>().text = Localization.Get("Death") + " " + resultData.deathCount.ToString();
		
		GameObject.Find("Kill Monster").GetComponent<UILabel>().text = Localization.Get("KillMonster") + " " + resultData.killTotal.ToString();
		GameObject.Find("Max Kill").GetComponent<UILabel>().text = Localization.Get("MaxKill") + " " + resultData.maxKill.ToString();
		
		clearTime = GetIntClearTime(resultData.playTime);
		SocialManager.Instance.PostToLeaderboardCleartime(clearTime, false);
		EncryptedPlayerPrefs.SetInt("clearTime", clearTime);
	}
	
	/// <summary>
	/// Formats as hours:minutes:seconds, for example 3725 s as "01:02:05". TimeSpan.Hours excludes
	/// whole days, so 90000 s shows "01:00:00".
	/// </summary>
	string GetSringClearTime(float data)
    {
        System.TimeSpan t = System.TimeSpan.FromSeconds(data);
        return string.Format("{0:D2}:{1:D2}:{2:D2}",
                        t.Hours,
                        t.Minutes,
                        t.Seconds);
    }
	
	/// <summary>
	/// Converts seconds to whole milliseconds: 3725.5 becomes 3725500.
	/// </summary>
	int GetIntClearTime(float data)
	{
		return (int)System.TimeSpan.FromSeconds(data).TotalMilliseconds;
	}
	
	/// <summary>
	/// Memory only; SaveAcquiredGold or Autosave persists it.
	/// </summary>
	public void AddAcquiredGold(long gold)
	{
		resultData.goldAmount += gold;
	}
	
	void SaveAcquiredGold()
	{
		EncryptedPlayerPrefs.SetLong("goldAmount", resultData.goldAmount);
	}
	
	public void AddSaveKingdom()
	{
		resultData.saveKingdom++;
		EncryptedPlayerPrefs.SetInt("saveKingdom", resultData.saveKingdom);
		SocialManager.Instance.UnlockProgressBeginningAchievement();
	}
	
	public void AddDeath()
	{
		resultData.deathCount++;
		EncryptedPlayerPrefs.SetInt("deathCount", resultData.deathCount);
		if (resultData.deathCount >= 100) SocialManager.Instance.UnlockProgressNotAfraidAchievement();
	}
	
	public void AddKillMonster()
	{
		resultData.killTotal++;
		EncryptedPlayerPrefs.SetInt("killTotal", resultData.killTotal);
		
		if (resultData.killTotal >= 100) SocialManager.Instance.UnlockProgressNotAfraidAchievement();
	}
	
	public void SetMaxKill(int count)
	{
		resultData.maxKill = count;
		EncryptedPlayerPrefs.SetInt ("maxKill", resultData.maxKill);
	}
	
	public int GetMaxKill()
	{
		return resultData.maxKill;
	}
	
	/// <summary>
	/// Reads the field directly. Only level 30 readies the boss, so endless levels never do.
	/// </summary>
	void CheckReadyBoss()
	{
		if (MonsterLevel == 30)
		{
			isBossReady = true;
			ReadyCallBoss();
		}
	}
	
	/// <summary>
	/// Acts only on exactly the tenth destroyed deco, and only once at least one story artifact is
	/// owned. Otherwise the count moves past 10 and this does not fire again until InitDestroyDeco
	/// resets it.
	/// </summary>
	public void IncreaseDestroyDeco()
	{
		countDestoryDeco++;
		
		if (countDestoryDeco == 10)
		{
			if (GetArtifactCount( 10) == 0)
			{
				return;
			}
			
			bHaveDecoArtifact = true;
			EncryptedPlayerPrefs.SetInt("HaveDecoArtifact", 1);
			GetArtifact();
		}
	}
	
	public void InitDestroyDeco()
	{
		countDestoryDeco = 0;
	}
	
	public bool HaveDecoArtifact()
	{
		return bHaveDecoArtifact;
	}
	
	/// <summary>
	/// Like the other event artifacts, this needs at least one story artifact already owned.
	/// </summary>
	public void SetDeathArtifact()
	{
		if (GetArtifactCount( 10) == 0)
		{
			return;
		}
		
		bHaveDeathArtifact = true;
		EncryptedPlayerPrefs.SetInt("HaveDeathArtifact", 1);
		GetArtifact();
	}
	
	public bool HaveDeathArtifact()
	{
		return bHaveDeathArtifact;
	}
	
	private bool bFirstOpenChest = true;
	
	/// <summary>
	/// Grants the artifact when exactly 11 chests have appeared and bFirstOpenChest is still set.
	/// </summary>
	public void CheckChestArtifact()
	{
		if (countAppearChest == 11 && bFirstOpenChest)
		{
			if (GetArtifactCount( 10) == 0)
			{
				return;
			}
			
			bHaveChestArtifact = true;
			EncryptedPlayerPrefs.SetInt("HaveChestArtifact", 1);
			GetArtifact();
		}
	}
	
	public void DisableFirstOpenChest()
	{
		bFirstOpenChest = false;
	}
	
	public bool HaveChestArtifact()
	{
		return bHaveChestArtifact;
	}
	
	public void CheckPotionArtifact()
	{
		if (GetArtifactCount( 10) == 0)
		{
			return;
		}
		
		bHavePotionArtifact = true;
		EncryptedPlayerPrefs.SetInt("HavePotionArtifact", 1);
		GetArtifact();
	}
	
	public bool HavePotionArtifact()
	{
		return bHavePotionArtifact;
	}
	
	public void SetTechicArtifact()
	{
		if (GetArtifactCount( 10) == 0)
		{
			return;
		}
		
		bHaveTechnicArtifact = true;
		EncryptedPlayerPrefs.SetInt("HaveTechnicArtifact", 1);
		GetArtifact();
	}
	
	public bool HaveTechnicArtifact()
	{
		return bHaveTechnicArtifact;
	}
	
	/// <summary>
	/// The hidden spot on the special map grants the sky artifact once.
	/// </summary>
	public void ClickSecretSpot()
	{
		if (!HaveSkyArtifact())
		{
			SetSkyArtifact();
		}
	}
	
	public void SetSkyArtifact()
	{
		if (GetArtifactCount( 10) == 0)
		{
			return;
		}
		
		bHaveSkyArtifact = true;
		EncryptedPlayerPrefs.SetInt("HaveSkyArtifact", 1);
		GetArtifact();
	}
	
	public bool HaveSkyArtifact()
	{
		return bHaveSkyArtifact;
	}
	
	/// <summary>
	/// With all ten story artifacts owned, it only updates the achievement. Otherwise it draws
	/// numbers 1 to 10 until it finds an unowned one; the loop ends because at least one position
	/// is still 0.
	/// </summary>
	public void GetArtifact()
	{
		if (GetArtifactCount( 10) >= 10)
		{
			SocialManager.Instance.UnlockProgressArtifactAchievements(GetArtifactCount( 10));
			return;
		}
		
		while (true)
		{
			int num = Random.Range(1 , 11);
			
			if (GetArtifactState(num) == 0)
			{
				SetArtifact(num);
				FindArtifactMessage();
				GetArtifactEffect(num);
				break;
			}
		}
	}
	
	/// <summary>
	/// Draws 11 to 20. If that artifact is maxed, the first non-maxed one in order 11 to 20 is used
	/// instead. 0 means all are maxed and nothing happens. Ownership is set on the first find, then
	/// the level is raised.
	/// </summary>
	public void GetArtifactForEndless()
	{
		int num = Random.Range(11, 21);
		
		if (IsArftifactMaxLevel(num))
		{
			num = GetArtfactNotMaxNum();
		}
		
		if (num == 0)
		{
			return;
		}
		
		FindArtifactMessage();
		
		if (GetArtifactState(num) == 0)
		{
			SetArtifact(num);
		}
		
		UpgradeArtifact(num);
		
		GetArtifactEffect(num);
		
		SocialManager.Instance.UnlockProgressArtifactAchievements(GetArtifactCount( 20));
	}
	
	/// <summary>
	/// Returns the first artifact from 11 to 20 below level 10, or 0 when all are at 10.
	/// </summary>
	int GetArtfactNotMaxNum()
	{
		if (artifactLevel.NecklaceManaLevel != 10)
		{
			return 11;
		}
		if (artifactLevel.NecklaceTreasureLevel != 10)
		{
			return 12;
		}
		if (artifactLevel.JewelProtectectionLevel != 10)
		{
			return 13;
		}
		if (artifactLevel.SpellBookRecluseLevel != 10)
		{
			return 14;
		}
		if (artifactLevel.SpellBookDestroyerLevel != 10)
		{
			return 15;
		}
		if (artifactLevel.RingHealthLevel != 10)
		{
			return 16;
		}
		if (artifactLevel.RingManaLevel != 10)
		{
			return 17;
		}
		if (artifactLevel.FeatherGriffonLevel != 10)
		{
			return 18;
		}
		if (artifactLevel.CandlestickLuckLevel != 10)
		{
			return 19;
		}
		if (artifactLevel.LampMagicLevel != 10)
		{
			return 20;
		}
		
		return 0;
	}

	/// <summary>
	/// Restores the event-artifact flags; only a stored value of 1 sets a flag.
	/// </summary>
	void LoadFindArtifactState()
	{
		if (EncryptedPlayerPrefs.GetInt("HaveDecoArtifact") == 1)
		{
			bHaveDecoArtifact = true;
		}
		
		if (EncryptedPlayerPrefs.GetInt("HaveDeathArtifact") == 1)
		{
			bHaveDeathArtifact = true;
		}
		
		if (EncryptedPlayerPrefs.GetInt("HaveChestArtifact") == 1)
		{
			bHaveChestArtifact = true;
		}
		
		if (EncryptedPlayerPrefs.GetInt("HavePotionArtifact") == 1)
		{
			bHavePotionArtifact = true;
		}
		
		if (EncryptedPlayerPrefs.GetInt("HaveTechnicArtifact") == 1)
		{
			bHaveTechnicArtifact = true;
		}
		
		if (EncryptedPlayerPrefs.GetInt("HaveSkyArtifact") == 1)
		{
			bHaveSkyArtifact = true;
		}
	}
	
	void FindArtifactMessage()
	{
		temp.Set (0, 0, 0);
		PickupMessage(temp, Localization.Get("GetArtifact"), 0, 3);
	}
	
	/// <summary>
	/// Shows the icon and plays a 3.4-second effect at y 100. The artifact panel appears at 3.3 s
	/// through MoveArtifact.
	/// </summary>
	void GetArtifactEffect(int num)
	{
		objArtifact.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = artifactTexture[num - 1] as Texture;
		temp.Set(0, 0, -3);

		GameObject objFx = FxManager.Instance.Play_Fx("FX_Artifact", temp);
		temp.Set(0, 100, -5);
		objFx.transform.localPosition = temp;
		StartCoroutine(FxManager.Instance.PushGO("FX_Artifact", objFx, 3.4f));
		
		Invoke("MoveArtifact", 3.3f);
		SoundManager.Instance.Play_Effect_Sound("sfx_se_get_artifact_event_01", false);
	}
	
	void MoveArtifact()
	{
		objArtifact.SetActive(true);
	}
	
	/// <summary>
	/// Closes the artifact panel and returns to PLAY.
	/// </summary>
	public void DisableArtifact()
	{
		Vibrate();
		SetState(GameState.PLAY);
		objArtifact.SetActive(false);
		SoundManager.Instance.Play_Effect_Sound("sfx_se_get_artifact_01", false);
	}

	/// <summary>
	/// Autosave runs before the state becomes GAMEOVER, because Autosave skips gold and score in
	/// that state. In level-up mode the level drops by two, with a floor of 31 in endless mode and
	/// 1 otherwise: level 12 becomes 10, endless 32 becomes 31.
	/// </summary>
	public void GameOverSetData()
	{
		Autosave();
		
		SetState(GameState.GAMEOVER);
		objGameover.SetActive(true);
		
		if (instance.isEndlessMode)
		{
			EncryptedPlayerPrefs.SetString("GameState", "new");
			EncryptedPlayerPrefs.SetFloat("distance", 0f);
		}
		else
		{
			EncryptedPlayerPrefs.SetInt("curscore", 0);
			EncryptedPlayerPrefs.SetInt("key", 0);
			CharacterManager.Instance.SetHPPotion(1);
			EncryptedPlayerPrefs.SetInt("hpPotion", CharacterManager.Instance.GetHPPotion());
			CharacterManager.Instance.SetManaPotion(1);
			EncryptedPlayerPrefs.SetInt("manaPotion", CharacterManager.Instance.GetManaPotion());
			ShopManager.Instance.PotionUpdate();
		}

		if (Instance.isLevelupMode)
		{
			SetMonsterLevel(GetMonsterLevel() - 2);

			if (isEndlessMode)
			{
				if (GetMonsterLevel() < 31)
				{
					SetMonsterLevel(31);
				}
			}
			
			else
			{
				if (GetMonsterLevel() < 1)
				{
					SetMonsterLevel(1);
				}
			}

			EncryptedPlayerPrefs.SetInt("monLv", GetMonsterLevel());
		}
	}
	
	/// <summary>
	/// Persists a fresh run after an ending: score, keys and gold 0, starting potions and monster
	/// level 1.
	/// </summary>
	void EndingSetData()
	{
		EncryptedPlayerPrefs.SetInt("curscore", 0);
		EncryptedPlayerPrefs.SetInt("key", 0);
		EncryptedPlayerPrefs.SetInt("hpPotion", 1);
		EncryptedPlayerPrefs.SetInt("manaPotion", 2);
		EncryptedPlayerPrefs.SetInt("gold", 0);
		CharacterManager.Instance.ItemInit();
		CharacterManager.Instance.SaveItemAll();
		EncryptedPlayerPrefs.SetInt("monLv", 1);
	}
	
	/// <summary>
	/// Restores the saved score, level and gold; each falls back to the in-memory value when no key
	/// exists.
	/// </summary>
	void GameContinueGetData()
	{
		LoadCurScore();
		SetMonsterLevel(EncryptedPlayerPrefs.GetInt("monLv", MonsterLevel));
		SetHaveGold(EncryptedPlayerPrefs.GetLong("gold", coinAmount));
		CharacterManager.Instance.LoadData();
	}
	
    /// <summary>
    /// Only the stored mode "Endless" turns on both endless and elite spawning; any other value
    /// turns both off.
    /// </summary>
    void LoadMode()
    {
        string gameMode = EncryptedPlayerPrefs.GetString("GameMode");

        if (gameMode == "Endless")
        {
            isEndlessMode = true;
            isEliteMode = true;
        }
		
        else
        {
            isEndlessMode = false;
            isEliteMode = false;
        }
    }

	/// <summary>
	/// Each flag keeps its in-memory value when no key exists. A stored 1 means the tip has been
	/// shown.
	/// </summary>
	void LoadTutorialState()
	{
		tutorialStart = EncryptedPlayerPrefs.GetInt("tutorialStart", tutorialStart);
		tutorialCharacter = EncryptedPlayerPrefs.GetInt("tutorialCharacter", tutorialCharacter);
		tutorialItem = EncryptedPlayerPrefs.GetInt("tutorialItem", tutorialItem);
		tutorialTipAbility = EncryptedPlayerPrefs.GetInt("tutorialTipAbility", tutorialTipAbility);
		tutorialTipPotion = EncryptedPlayerPrefs.GetInt("tutorialTipPotion", tutorialTipPotion);
		tutorialTipAngel = EncryptedPlayerPrefs.GetInt("tutorialTipAngel", tutorialTipAngel);
		tutorialTipAir = EncryptedPlayerPrefs.GetInt("tutorialTipAir", tutorialTipAir);
		tutorialTipChest = EncryptedPlayerPrefs.GetInt("tutorialTipChest", tutorialTipChest);
		tutorialTipTooltip = EncryptedPlayerPrefs.GetInt("tutorialTipTooltip", tutorialTipTooltip);
		tutorialTipShop = EncryptedPlayerPrefs.GetInt("tutorialTipShop", tutorialTipShop);
		tutorialTipDeco = EncryptedPlayerPrefs.GetInt("tutorialTipDeco", tutorialTipDeco);
		tutorialViral1 = EncryptedPlayerPrefs.GetInt("tutorialViral1", tutorialViral1);
		tutorialViral2 = EncryptedPlayerPrefs.GetInt("tutorialViral2", tutorialViral2);
		tutorialViral3 = EncryptedPlayerPrefs.GetInt("tutorialViral3", tutorialViral3);
		tutorialViral4 = EncryptedPlayerPrefs.GetInt("tutorialViral4", tutorialViral4);
	}

	/// <summary>
	/// Unlike most tips, this one has no state guard. It pauses the game with timeScale 0.
	/// </summary>
	public void ActiveTutorialStart()
	{
		objTutorial.SetActive(true);
		tutorialStart = 1;
		EncryptedPlayerPrefs.SetInt("tutorialStart", 1);
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}

	/// <summary>
	/// Refused while paused, at game over or during break time, so two dialogs cannot stack. The
	/// flag is saved as 1 so the tip is shown once, then the game pauses.
	/// </summary>
	public void ActiveTutorialCharacter()
	{
		if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER|| GetState() == GameState.BREAKTIME)
		{
			return;
		}
		
		objCharacterUp.SetActive(true);
		tutorialCharacter = 1;
		EncryptedPlayerPrefs.SetInt("tutorialCharacter", 1);
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}

	public void ActiveTutorialItem()
	{
		if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER|| GetState() == GameState.BREAKTIME)
		{
			return;
		}
		
		objItemUp.SetActive(true);
		tutorialItem = 1;
		EncryptedPlayerPrefs.SetInt("tutorialItem", 1);
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}

	public void ActiveTutorialTipAbility()
	{
		if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER|| GetState() == GameState.BREAKTIME)
		{
			return;
		}
		
		objTipAbility.SetActive(true);
		tutorialTipAbility = 1;
		EncryptedPlayerPrefs.SetInt("tutorialTipAbility", 1);
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}

	public void ActiveTutorialTipPotion()
	{
		if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER|| GetState() == GameState.BREAKTIME)
		{
			return;
		}
		
		objTipPotion.SetActive(true);
		tutorialTipPotion = 1;
		EncryptedPlayerPrefs.SetInt("tutorialTipPotion", 1);
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}

	public void ActiveTutorialTipAngel()
	{
		if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER|| GetState() == GameState.BREAKTIME)
		{
			return;
		}
		
		objTipAngel.SetActive(true);
		tutorialTipAngel = 1;
		EncryptedPlayerPrefs.SetInt("tutorialTipAngel", 1);
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}
	
	public void ActiveTutorialTipAir()
	{
		if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER || GetState() == GameState.BREAKTIME)
		{
			return;
		}
		
		objTipAir.SetActive(true);
		tutorialTipAir = 1;
		EncryptedPlayerPrefs.SetInt("tutorialTipAir", 1);
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}
	
	public void ActiveTutorialTipChest()
	{
		if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER || GetState() == GameState.BREAKTIME)
		{
			return;
		}
		
		objTipChest.SetActive(true);
		tutorialTipChest = 1;
		EncryptedPlayerPrefs.SetInt("tutorialTipChest", 1);
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Does not pause; Update closes this tip on the next click.
	/// </summary>
	public void ActiveTutorialTipTooltip()
	{
		objTipTooltip.SetActive(true);
		tutorialTipTooltip = 1;
		EncryptedPlayerPrefs.SetInt("tutorialTipTooltip", 1);
	}
	
	/// <summary>
	/// Has no state guard; DeactiveTutorialShop returns to GAMEOVER instead of PLAY.
	/// </summary>
	public void ActiveTutorialTipShop()
	{
		objTipShop.SetActive(true);
		tutorialTipShop = 1;
		EncryptedPlayerPrefs.SetInt("tutorialTipShop", 1);
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}

	public void ActiveTutorialTipDeco()
	{
		if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER || GetState() == GameState.BREAKTIME)
		{
			return;
		}
		
		objTipDeco.SetActive(true);
		tutorialTipDeco = 1;
		EncryptedPlayerPrefs.SetInt("tutorialTipDeco", 1);
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}
	
	public void ActiveTutorialViral1()
	{
		objViral1.SetActive(true);
		tutorialViral1 = 1;
		EncryptedPlayerPrefs.SetInt("tutorialViral1", 1);
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}
	
	public void ActiveTutorialViral2()
	{
		objViral2.SetActive(true);
		tutorialViral2 = 1;
		EncryptedPlayerPrefs.SetInt("tutorialViral2", 1);
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}
	
	public void ActiveTutorialViral3()
	{
		objViral3.SetActive(true);
		tutorialViral3 = 1;
		EncryptedPlayerPrefs.SetInt("tutorialViral3", 1);
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Only shown when isAdmob is set.
	/// </summary>
	public void ActiveTutorialViral4()
	{
		if (!isAdmob)
		{
			return;
		}
		
		objViral4.SetActive(true);
		tutorialViral4 = 1;
		EncryptedPlayerPrefs.SetInt("tutorialViral4", 1);
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Each Deactive method closes its dialog, returns to PLAY and restores timeScale 1.
	/// </summary>
	public void DeactiveTutorialStart()
	{
		objTutorial.SetActive(false);
		SetState(GameState.PLAY);
		Time.timeScale = 1;
	}

	public void DeactiveTutorialCharacter()
	{
		objCharacterUp.SetActive(false);
		SetState(GameState.PLAY);
		Time.timeScale = 1;
	}

	public void DeactiveTutorialItem()
	{
		objItemUp.SetActive(false);
		SetState(GameState.PLAY);
		Time.timeScale = 1;
	}
	
	public void DeactiveTutorialTipAbility()
	{
		objTipAbility.SetActive(false);
		SetState(GameState.PLAY);
		Time.timeScale = 1;
	}
	
	public void DeactiveTutorialTipPotion()
	{
		objTipPotion.SetActive(false);
		SetState(GameState.PLAY);
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Also restarts the angel's movement, looked up by the object name "Angel".
	/// </summary>
	public void DeactiveTutorialTipAngel()
	{
		objTipAngel.SetActive(false);
		SetState(GameState.PLAY);
		Time.timeScale = 1;
		GameObject.Find("Angel").GetComponent<AngelManager>().ActiveSpeed();
	}
	
	public void DeactiveTutorialTipAir()
	{
		objTipAir.SetActive(false);
		SetState(GameState.PLAY);
		Time.timeScale = 1;
	}
	
	public void DeactiveTutorialTipChest()
	{
		objTipChest.SetActive(false);
		SetState(GameState.PLAY);
		Time.timeScale = 1;
	}
	
	public void DeactiveTutorialTipTooltip()
	{
		objTipTooltip.SetActive(false);
	}
	
	public void DeactiveTutorialShop()
	{
		objTipShop.SetActive(false);
		SetState(GameState.GAMEOVER);
		Time.timeScale = 1;
	}
	
	public void DeactiveTutorialDeco()
	{
		objTipDeco.SetActive(false);
		SetState(GameState.PLAY);
		Time.timeScale = 1;
	}
	
	public void DeactiveTutorialViral1()
	{
		objViral1.SetActive(false);
		SetState(GameState.PLAY);
		Time.timeScale = 1;
	}
	
	public void DeactiveTutorialViral2()
	{
		objViral2.SetActive(false);
		SetState(GameState.PLAY);
		Time.timeScale = 1;
	}
	
	public void DeactiveTutorialViral3()
	{
		objViral3.SetActive(false);
		SetState(GameState.PLAY);
		Time.timeScale = 1;
	}
	
	public void DeactiveTutorialViral4()
	{
		objViral4.SetActive(false);
		SetState(GameState.PLAY);
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// The tip is closed first so the state is PLAY when OpenShop records it, and closing the shop
	/// resumes play.
	/// </summary>
	public void AcceptTutorialCharacter()
	{
		DeactiveTutorialCharacter();
		OpenShop();
		ShopManager.Instance.ClickCharTab();
	}
	
	public void CancelTutorialCharacter()
	{
		DeactiveTutorialCharacter();
	}
	
	public void AcceptTutorialItem()
	{
		DeactiveTutorialItem();
		OpenShop();
		ShopManager.Instance.ClickItemTab();
		ItemTabManager.Instance.AutoItemSelect();
	}
	
	public void CancelTutorialItem()
	{
		DeactiveTutorialItem();
	}
	
	public void AcceptTutorialPotion()
	{
		DeactiveTutorialTipPotion();
		CharacterManager.Instance.ClickHPPotion();
	}
	
	/// <summary>
	/// Viral rewards: one gem here, three in AcceptTutorialViral2, and 200 coins in
	/// AcceptTutorialViral4, before the gold rate is applied.
	/// </summary>
	public void AcceptTutorialViral1()
	{
		DeactiveTutorialViral1();
		temp.Set (0,0,0);
		DropGem(1, temp);
	}
	
	public void AcceptTutorialViral2()
	{
		DeactiveTutorialViral2();
		temp.Set (0,0,0);
		DropGem(3, temp);
	}
	
	public void AcceptTutorialViral3()
	{
		// Opens a store page that depends on isAdmob, then closes the dialog.
		if (isAdmob)
		{
			Application.OpenURL("itms-apps://itunes.apple.com/us/app/buff-knight-rpg-runner/idYOUR_FREE_APP_ID?l=ko&ls=1&mt=8");
		}
		
		else
		{
			Application.OpenURL("itms-apps://itunes.apple.com/us/app/buff-knight-rpg-runner/idYOUR_APP_ID?l=ko&ls=1&mt=8");
		}
		
		DeactiveTutorialViral3();
		temp.Set (0,0,0);
	}
	
	public void AcceptTutorialViral4()
	{
		DeactiveTutorialViral4();
		temp.Set (0,0,0);
		DropCoin(200, temp);
	}
	
	public void DisableAngel()
	{
	}
	
	/// <summary>
	/// Runs every Update outside PAUSE, GAMEOVER and BREAKTIME. Tips unlock at monster levels 5, 7,
	/// 10 and 15, each once because of its saved flag.
	/// </summary>
	void CheckTutorialViral()
	{
		if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER || GetState() == GameState.BREAKTIME)
		{
			return;
		}
		
		if (GetMonsterLevel() >= 5 && tutorialViral1 == 0)
		{
			ActiveTutorialViral1();
		}
		
		if (GetMonsterLevel() >= 7 && tutorialViral2 == 0)
		{
			ActiveTutorialViral2();
		}
		
		if (GetMonsterLevel() >= 10 && tutorialViral3 == 0)
		{
			ActiveTutorialViral3();
		}
		
		if (GetMonsterLevel() >= 15 && tutorialViral4 == 0)
		{
			ActiveTutorialViral4();
		}
	}
	
	/// <summary>
	/// Runs every two seconds from Start. Gold is saved when changed, except at game over or break
	/// time; score also skips the shop. Play time and high score are written every time. Distance
	/// is not written at game over, so the reset to 0 in GameOverSetData stays.
	/// </summary>
	void Autosave()
	{
		if (prevGold != GetHaveGold() && GetState() != GameState.GAMEOVER && GetState() != GameState.BREAKTIME)
		{
			SaveGold();
			SaveAcquiredGold();
			prevGold = GetHaveGold();
		}
		
		if (prevScore != GetCurScore() && GetState() != GameState.GAMEOVER && GetState() != GameState.BREAKTIME && GetState() != GameState.SHOP)
		{
			SaveScore();
			prevScore = GetCurScore();
		}
		
		EncryptedPlayerPrefs.SetFloat("playTime", resultData.playTime);
		EncryptedPlayerPrefs.SetInt("highscore", GetHighscore());
		
		if (GetState() != GameState.GAMEOVER)
		{
			EncryptedPlayerPrefs.SetFloat("distance", varDistance);
		}
	}
	
	/// <summary>
	/// Opens only from PLAY or GETARTIFACT. It hides the main UI and pauses.
	/// </summary>
	public void OpenOption()
	{
		if (GetState() == GameState.GAMEOVER || GetState() == GameState.SHOP || GetState() == GameState.PAUSE || GetState() == GameState.BREAKTIME)
		{
			return;
		}
		
		objMainUI.SetActive(false);
		OptionManager.Instance.OpenOption();
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Always returns to PLAY at normal speed, whatever state the option window was opened from.
	/// </summary>
	public void CloseOption()
	{
		OptionManager.Instance.CloseOption();
		objMainUI.SetActive(true);
		SetState(GameState.PLAY);
		Time.timeScale = 1;
	}

	public void ActiveBuyPotion()
	{
		SetState(GameState.PAUSE);
		objBuyPotion.SetActive(true);
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Costs two gems; on success an HP potion drops at the origin, and on failure SpendGem shows
	/// NoGem.
	/// </summary>
	public void AcceptBuyPotion()
	{
		SetState(GameState.PLAY);
		objBuyPotion.SetActive(false);
		
		if (SpendGem(2))
		{
			temp.Set (0,0,0);
			PickupPotion(temp);
		}

		Time.timeScale = 1;
	}
	
	public void CancelBuyPotion()
	{
		SetState(GameState.PLAY);
		objBuyPotion.SetActive(false);
		Time.timeScale = 1;
	}

	public void EnablePlauButton()
	{
		objGoButton.SetActive(true);
	}
	
	public void DisablePlayButton()
	{
		objGoButton.SetActive(false);
	}
	
	public void EnableShopButton()
	{
		labelShop.transform.parent.gameObject.SetActive(true);
	}
	
	public void DisableShopButton()
	{
		labelShop.transform.parent.gameObject.SetActive(false);
	}

	public void ActivePause()
	{
		if (GetState() == GameState.GAMEOVER || GetState() == GameState.SHOP || GetState() == GameState.BREAKTIME)
		{
			return;
		}
		
		System.GC.Collect();
		objPause.SetActive(true);
		SetState(GameState.PAUSE);
		Time.timeScale = 0;
	}
	
	public void DisablePause()
	{
		objPause.SetActive(false);
		Time.timeScale = 1;
		SetState(GameState.PLAY);
	}

	/// <summary>
	/// Plays both close animations, then deactivates the buttons after 0.5 s.
	/// </summary>
	public void CloseGoAndShop()
	{
		objGoButton.animation.Play("GoButton_Close");
		labelShop.transform.parent.gameObject.animation.Play("ShopButton_Close");
		Invoke("DisablePlayButton", 0.5f);
		Invoke("DisableShopButton", 0.5f);
	}

	/// <summary>
	/// Shows the weather picked in PickupMap; weatherState 0 shows nothing.
	/// </summary>
	public void OnWeather()
	{
		if (weatherState == 1)
		{
			GameObject.Find("WeatherPanel").transform.FindChild("Rainfall").gameObject.SetActive(true);
			SoundManager.Instance.PlayAmbient("sfx_se_ambient_rain");
		}
		
		else if (weatherState == 2)
		{
			GameObject.Find("WeatherPanel").transform.FindChild("Snowfall").gameObject.SetActive(true);
		}
	}
	
	public void OffWeather()
	{
		if (weatherState == 1)
		{
			GameObject.Find("WeatherPanel").transform.FindChild("Rainfall").gameObject.SetActive(false);
			SoundManager.Instance.StopAmbient();
		}
		
		else if (weatherState == 2)
		{
			GameObject.Find("WeatherPanel").transform.FindChild("Snowfall").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Slots 1 to 4 are fixed screen positions. This layout puts the HP potion, mana potion, W
	/// skill and skill buttons in slots 1 to 4. Re-reading the slots afterwards leaves their values
	/// unchanged.
	/// </summary>
	public void TypeOne()
	{
		// potion
		objMainUI.transform.FindChild("HPPotionButton").localPosition = buttonSlot1;
		
		// mana potion
		objMainUI.transform.FindChild("ManaPotionButton").localPosition = buttonSlot2;
		
		// skill
		objMainUI.transform.FindChild("WSkillButton").localPosition = buttonSlot3;
		
		// attack
		objMainUI.transform.FindChild("SkillButton").localPosition = buttonSlot4;
		
		// potion
		buttonSlot1 = objMainUI.transform.FindChild("HPPotionButton").localPosition;
		
		// mana potion
		buttonSlot2 = objMainUI.transform.FindChild("ManaPotionButton").localPosition;
		
		// skill
		buttonSlot3 = objMainUI.transform.FindChild("WSkillButton").localPosition;
		
		// attack
		buttonSlot4 = objMainUI.transform.FindChild("SkillButton").localPosition;
	}
	
	/// <summary>
	/// Swaps the pairs: skill buttons go to slots 1 and 2, potions to slots 3 and 4. The slots are
	/// then re-read from the buttons now sitting in them, so the positions stay the same.
	/// </summary>
	public void TypeTwo()
	{
		// potion
		objMainUI.transform.FindChild("HPPotionButton").localPosition = buttonSlot3;
		
		// mana potion
		objMainUI.transform.FindChild("ManaPotionButton").localPosition = buttonSlot4;
		
		// skill
		objMainUI.transform.FindChild("WSkillButton").localPosition = buttonSlot1;
		
		// attack
		objMainUI.transform.FindChild("SkillButton").localPosition = buttonSlot2;
		
		// skill
		buttonSlot1 = objMainUI.transform.FindChild("WSkillButton").localPosition;
		
		// attack
		buttonSlot2 = objMainUI.transform.FindChild("SkillButton").localPosition;
		
		// potion
		buttonSlot3 = objMainUI.transform.FindChild("HPPotionButton").localPosition;
		
		// mana potion
		buttonSlot4 = objMainUI.transform.FindChild("ManaPotionButton").localPosition;
	}
	
	/// <summary>
	/// Toggles timeScale between 1 and 0.
	/// </summary>
	public void ScreenshotPause()
	{
		Time.timeScale = 1 - Time.timeScale;
	}
	
	private StringBuilder sb = new StringBuilder();
	
	/// <summary>
	/// Reuses one StringBuilder; 3 hits show "3HIT". Each hit restarts the one-second hide timer,
	/// so the label stays while hits continue.
	/// </summary>
	public void DisplayHitCombo()
	{
		sb.Length = 0;
		
		tempHitCount = GetMonsterHitCount();
		hitLabel.text = sb.AppendFormat("{0}HIT", tempHitCount.ToString()).ToString();

		if (hitLabel.gameObject.activeSelf)
		{
			hitLabel.gameObject.SetActive(false);
			CancelInvoke("DisappearHitCount");
		}
		
		hitLabel.gameObject.SetActive(true);
		Invoke("DisappearHitCount", 1f);
		
		SocialManager.Instance.UnlockProgressAirAchievements(tempHitCount);
	}
	
	/// <summary>
	/// Awards 100 points per hit, so five hits give 500 at the label's parent position, then resets
	/// the count.
	/// </summary>
	void DisappearHitCount()
	{
		int score = 100 * hitCount;
		AddScore(score, hitLabel.gameObject.transform.parent.localPosition);
		hitCount = 0;
		hitLabel.gameObject.SetActive(false);
	}
	
	public void Vibrate()
	{
		if (OptionManager.Instance.GetVibrateOption() == 1)
		{
			Handheld.Vibrate();
		}
	}
	
	/// <summary>
	/// Lets the button anchors reposition once more after the app resumes.
	/// </summary>
	void OnApplicationPause()
	{
		objMainUI.transform.FindChild("HPPotionButton").GetComponent<UIAnchor>().runOnlyOnce = false;
		objMainUI.transform.FindChild("ManaPotionButton").GetComponent<UIAnchor>().runOnlyOnce = false;
		objMainUI.transform.FindChild("WSkillButton").GetComponent<UIAnchor>().runOnlyOnce = false;
		objMainUI.transform.FindChild("SkillButton").GetComponent<UIAnchor>().runOnlyOnce = false;
	}
	
	/// <summary>
	/// Re-reads the slot positions from whichever buttons occupy them in the current layout,
	/// re-applies that layout, and locks the anchors again.
	/// </summary>
	void OnApplicationFocus()
	{
		if (OptionManager.Instance.GetButtonOption() == 1)
		{
			buttonSlot1 = objMainUI.transform.FindChild("HPPotionButton").localPosition;
			buttonSlot2 = objMainUI.transform.FindChild("ManaPotionButton").localPosition;
			buttonSlot3 = objMainUI.transform.FindChild("WSkillButton").localPosition;
			buttonSlot4 = objMainUI.transform.FindChild("SkillButton").localPosition;
			TypeOne();
		}
		else
		{
			buttonSlot3 = objMainUI.transform.FindChild("HPPotionButton").localPosition;
			buttonSlot4 = objMainUI.transform.FindChild("ManaPotionButton").localPosition;
			buttonSlot1 = objMainUI.transform.FindChild("WSkillButton").localPosition;
			buttonSlot2 = objMainUI.transform.FindChild("SkillButton").localPosition;
			TypeTwo();
		}
		
		objMainUI.transform.FindChild("HPPotionButton").GetComponent<UIAnchor>().runOnlyOnce = true;
		objMainUI.transform.FindChild("ManaPotionButton").GetComponent<UIAnchor>().runOnlyOnce = true;
		objMainUI.transform.FindChild("WSkillButton").GetComponent<UIAnchor>().runOnlyOnce = true;
		objMainUI.transform.FindChild("SkillButton").GetComponent<UIAnchor>().runOnlyOnce = true;
	}
	
	/// <summary>
	/// Endless mode starts at level 31 with maximum 63 and restores the saved distance. LoadData
	/// may later replace the level when a run is continued.
	/// </summary>
	void SetDataMode()
	{
		if (isEndlessMode)
		{
			SetMonsterLevel(31);
			MonsterMaxLevel = 63;
			objDistance.SetActive(true);
			varDistance = EncryptedPlayerPrefs.GetFloat("distance");
			DistanceProceed(0);
		}
	}
	
	/// <summary>
	/// Stops the character and scrolling, restores HP and mana, and plays break-time music.
	/// </summary>
	public void ActiveBreakTime()
	{
		System.GC.Collect();
		CharacterManager.Instance.Stop();
		Instance.SetScroll(false);
		SetState(GameState.BREAKTIME);
		
		objBreaktime.SetActive(true);
		
		CharacterManager.Instance.HealHP(100);
		CharacterManager.Instance.HealMana(100);
		
		SoundManager.Instance.PlayBGM("sfx_bgm_breaktime");
	}
	
	void DisableSpeedLock()
	{
		objMainUI.transform.FindChild("SpeedPanel").FindChild("3xButton").FindChild("Texture").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Flashes the effect for every equipped slot holding artifact num, for one second each.
	/// </summary>
	public void PlayEffectUseArtifact(int num)
	{
		for(int i = 0; i < 3; i++)
		{
			if (charArtifact[i] == num)
			{
				if (i == 0)
				{
					objEffectArtifact1.SetActive(true);
					Invoke("DisableEffectUseArtifact1", 1f);
				}
				
				else if (i == 1)
				{
					objEffectArtifact2.SetActive(true);
					Invoke("DisableEffectUseArtifact2", 1f);
				}
				
				else
				{
					objEffectArtifact3.SetActive(true);
					Invoke("DisableEffectUseArtifact3", 1f);
				}
			}
		}
	}
	
	void DisableEffectUseArtifact1()
	{
		objEffectArtifact1.SetActive(false);
	}
	
	void DisableEffectUseArtifact2()
	{
		objEffectArtifact2.SetActive(false);
	}
	
	void DisableEffectUseArtifact3()
	{
		objEffectArtifact3.SetActive(false);
	}
	
	/// <summary>
	/// Shows the message, then quits the application after one second.
	/// </summary>
	public void ProceedCheatUser(string valueName)
	{
		DisplayError("You are cheater!! " + valueName, 1);
		Invoke ("Quit", 1f);
	}
	
	void Quit()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Stores the gold together with a checksum equal to the gold plus a fixed offset; GetHaveGold
	/// compares the two.
	/// </summary>
	public void SetHaveGold(long amount)
	{
		coinAmount = amount;
		coinAmountCheckSum = coinAmount + 9317002;
	}
	
	/// <summary>
	/// On a mismatch, for example after a direct write to coinAmount, it starts ProceedCheatUser
	/// and returns 0.
	/// </summary>
	public long GetHaveGold()
	{
		if (coinAmount + 9317002 != coinAmountCheckSum)
		{
			ProceedCheatUser ("gold");
			return 0;
		}
		
		return coinAmount;
	}

	public void SetCurScore(int score)
	{
		curScore = score;
		curScoreCheckSum = score + 9317002;
	}
	
	public int GetCurScore()
	{
		if (curScore + 9317002 != curScoreCheckSum)
		{
			ProceedCheatUser ("curScore");
			return 0;
		}
		
		return curScore;
	}
	
	public void SetMonsterLevel(int lv)
	{
		MonsterLevel = lv;
		MonsterLevelCheckSum = MonsterLevel + 9317002;
	}
	
	public int GetMonsterLevel()
	{
		if (MonsterLevel + 9317002 != MonsterLevelCheckSum)
		{
			ProceedCheatUser ("monLevel");
			return 0;
		}

		return MonsterLevel;
	}
	
	public bool IsItBeginning()
	{
		if (resultData.saveKingdom > 0)
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsGoldStone()
	{
		return bFirstOpenChest;
	}
	
	private bool bAngelStone = true;
	
	public bool IsAngelStone()
	{
		return bAngelStone;
	}
	
	/// <summary>
	/// Meters are units divided by 5, truncated: 1234 units show "246m".
	/// </summary>
	void DistanceProceed(float dist)
	{
		varDistance += dist;
		int meters = (int)(varDistance / 5);
		objDistance.GetComponent<UILabel>().text = meters.ToString() + "m";
	}
	
	public void DisableAngelStone()
	{
		bAngelStone = false;
	}
	
	/// <summary>
	/// Blocked in the shop and during panel animations. Unity Ads is tried first, with its reward
	/// given in the result callback: watch buttons hidden and five gems added and saved. Otherwise
	/// Vungle plays, and its reward arrives through onAdEndedEvent.
	/// </summary>
	public void ShowUnityAds()
	{
		if (GetState() == GameState.SHOP)
		{
			return;
		}
		
		if (objGameover.animation.isPlaying)
		{
			return;
		}
		
		if (objBreaktime.animation.isPlaying)
		{
			return;
		}
		
		if (Advertisement.isReady())
		{
            Advertisement.Show("rewardedVideoZone", new ShowOptions
            {
                pause = true,
                resultCallback = result =>
                {
                    objGameover.transform.FindChild("WatchButton").gameObject.SetActive(false);
                    objBreaktime.transform.FindChild("WatchButton").gameObject.SetActive(false);
                    CharacterManager.Instance.AddGem(5);
                    CharacterManager.Instance.SaveItem("gem", CharacterManager.Instance.GetGem());
                    DisplayError(Localization.Get("GetGems"), 2);
                }
            });
		}

        else if (Vungle.isAdvertAvailable())
        {
            Vungle.playAd(false, string.Empty);
        }
	}

    void onAdEndedEvent()
    {
        objGameover.transform.FindChild("WatchButton").gameObject.SetActive(false);
        objBreaktime.transform.FindChild("WatchButton").gameObject.SetActive(false);
        CharacterManager.Instance.AddGem(5);
        CharacterManager.Instance.SaveItem("gem", CharacterManager.Instance.GetGem());
        DisplayError(Localization.Get("GetGems"), 2);
    }

    /// <summary>
    /// Subscribes while enabled and unsubscribes in OnDisable, so the handler does not stay
    /// registered after this object is disabled.
    /// </summary>
    void OnEnable()
    {
        Vungle.onAdEndedEvent += onAdEndedEvent;
    }

    void OnDisable()
    {
        Vungle.onAdEndedEvent -= onAdEndedEvent;
    }
}
