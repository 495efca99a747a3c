using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

using System.Text;

#if UNITY_WINRT_8_0 && !UNITY_EDITOR
using ArrayList = System.Collections.Generic.List<System.Object>;
using Hashtable = System.Collections.Generic.Dictionary<System.Object, System.Object>;
#else

#endif
#if UNITY_WSA && !UNITY_EDITOR
using UnityEngine.Windows;
#elif UNITY_WP8
using System.IO.IsolatedStorage;
#endif
public class MainMenuManager : MonoBehaviour {
	public UILabel labelTitle;

	public GameObject objMap1;
	public GameObject objMap2;
	public GameObject objContinue;
	public GameObject objDialogNew;
	public GameObject objDialogExit;
	public GameObject objArtifactPanel;
	public GameObject objCredit;
	public GameObject objMenu;
	public GameObject objPrologue;
	public GameObject objArtifactItem;
    public GameObject objArtifactLabel;
	public GameObject objOptionWindow;
	public GameObject objOptionPanel;
	public GameObject objCharacterPanel;

	public UILabel labelTooltip;
	public UILabel labelErrorLock;
	public UILabel labelErrorEndless;
	public UILabel labelErrorCheat;
	
	private int charArtifact1;
	private int charArtifact2;
	private int charArtifact3;

	public UITexture textureArtifact1;
	public UITexture textureArtifact2;
	public UITexture textureArtifact3;

	public UILabel lvArtfact1;
	public UILabel lvArtfact2;
	public UILabel lvArtfact3;

	private UnityEngine.Object[] artifactTexture = new UnityEngine.Object[20];
	private Color32 lerpedColor;
	private Color32 originColor;
	private Color32 targetColor;

	private float colorOffset;

	public string gameState = "new";
	public string gameMode = "Story";
	public string prevGameMode;

	public UILabel gameStateLabel;
	public Font krFont;
	public Font enFont;
	public Font jaFont;
	public Font chFont;
	public Font ruFont;
	public Font vnFont;
	public Font pickupFont;
	public Font unicodeFont;
	
	public UILabel labelArtifact;
	public UILabel labelEquip;
	public UILabel labelPrologue;
	public UILabel labelTouch;
	public UILabel labelArtifactOk;
	public UILabel labelArtifactCancel;

	private Texture mapTexture;

	public GameObject exitGame;
	public GameObject newGame;
	public GameObject objModePanel;
	public GameObject objArtifactLock;

	public GameObject objGooglePanel;

	public GameObject gridArtifact;
	public GameObject prefabArtifact;

	private string artifact = "00000000000000000000";

	public bool bInit = false;

	private int highscore;
	private int highscoreCheckSum;
	private int clickType;

	public bool isAdmob = false;

	void Awake () {
		EncryptedPlayerPrefs.keys = new string[5];
		EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_1";
		EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_2";
		EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_3";
		EncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_4";
		EncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_5";
       
		if(bInit)
			PlayerPrefs.DeleteAll();
		
		StartCoroutine(SignIn());
	}

	// The connection probe runs on another thread, so a slow network does not freeze the menu.
	IEnumerator SignIn()
	{
		bool connected = false, probed = false;
		new System.Threading.Thread(() => { connected = HasConnection(); probed = true; }) { IsBackground = true }.Start();
		while(!probed)
			yield return null;

		if(connected)
		{
			//	authenticate user:
			GameCenterManager.dispatcher.addEventListener("game_center_player_authenticated", OnSigned);
			GameCenterManager.init();
			//	fetch achievements metadata:
			SocialManager.Instance.RegisterAchivements(isAdmob);          
		}
	}
	
	void Start () {
		originColor = new Color32(GetRandColor(),GetRandColor(),GetRandColor(),255);
		targetColor = new Color32(GetRandColor(),GetRandColor(),GetRandColor(),255);
		labelTitle.color = targetColor;

		LoadArtifactResources();
		LoadMap();
		LoadGameState();
		LoadArtifact();
		SetLanguage();
		UpdateArtifact();
		UpdateHighscore();

		OptionManager.Instance.LoadOption();
		SoundManager.Instance.ApplySFXOption();
		SoundManager.Instance.LoadSounds();
		SoundManager.Instance.PlayBGM("sfx_bgm_title_01",1.0f);
	}

	public static bool HasConnection()
	{
		try
		{
			using (var client = new System.Net.WebClient())
			using (var stream = client.OpenRead("http://www.google.com")){
				return true;
		 	}
		 }
		catch
		{ 
		  return false;
		}
	}

	void OnSigned()
	{
		SocialManager.Instance.SetSigned();
	}

	void OnSignFailed()
	{
		SocialManager.Instance.SignFailed();
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(objDialogNew.activeSelf) CancelNewGame();
			else if(objDialogExit.activeSelf) CancelExit();
			else if(objCredit.activeSelf) { objCredit.SetActive(false); objMenu.SetActive(true); }
			else if(objOptionPanel.activeSelf) { objOptionPanel.SetActive(false); objMenu.SetActive(true); }
			else if(objModePanel.activeSelf) { objModePanel.SetActive(false); }
			else if(objGooglePanel.activeSelf) { objGooglePanel.SetActive(false); }
			else objDialogExit.SetActive(true);
		}
	}

	void FixedUpdate () {
		lerpedColor = Color32.Lerp(originColor, targetColor, colorOffset);
		colorOffset += 0.01f;
		labelTitle.color = lerpedColor;

		if(IsSameColor(lerpedColor,targetColor))
		{
			colorOffset = 0.0f;
			originColor = lerpedColor;
			targetColor = new Color32(GetRandColor(),GetRandColor(),GetRandColor(),255);
		}
	}

	private void SetLanguage(){
		
		switch (Application.systemLanguage.ToString()) {
		
		//Korean	
		case "Korean":
			Localization.language = "Korean";
			pickupFont = krFont;
			LocalizeProceed();
			break;
		//Japanese	
		case "Japanese":
			Localization.language = "Japanese";
			pickupFont = jaFont;
			LocalizeProceed();
			break;
		
		//Chinese Traditional	
		case "Chinese":
			Localization.language = "ChineseTraditional";
			pickupFont = chFont;
			LocalizeProceed();
			break;
		
		//Portuguese	
		case "Portuguese":
			Localization.language = "Portuguese";
			pickupFont = enFont;
			LocalizeProceed();
			break;
		
		//German	
		case "German":
			Localization.language = "German";
			pickupFont = enFont;
			LocalizeProceed();
			break;
		
		//Russian	
		case "Russian":
			Localization.language = "Russian";
			pickupFont = ruFont;
			LocalizeProceed();
			break;
		
		//Vietnamese	
		case "Vietnamese":
			Localization.language = "Vietnamese";
			pickupFont = vnFont;
			LocalizeProceed();
			labelPrologue.spacingY = 25;

			break;
		
		//Spanish	
		case "Spanish":
			Localization.language = "Spanish";
			pickupFont = enFont;
			LocalizeProceed();			
			break;
		
		//Italian	
		case "Italian":
			Localization.language = "Italian";
			pickupFont = enFont;
			LocalizeProceed();			
			break;
		
		//English as Default
		default:
			Localization.language = "English";
			break;
		}
	}

	
	private void LocalizeProceed()
	{
		GameObject.Find("Title").GetComponent<UILabel>().trueTypeFont = pickupFont;
		GameObject.Find("Title").GetComponent<UILabel>().fontSize = 120;
		GameObject.Find("NewGame").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objContinue.GetComponent<UILabel>().trueTypeFont = pickupFont;
		GameObject.Find("Credit").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objArtifactLabel.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objArtifactLabel.GetComponent<UILabel>().fontSize = 30;

		objModePanel.transform.FindChild("StoryMode").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objModePanel.transform.FindChild("EndlessMode").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objModePanel.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objModePanel.transform.FindChild("CloseButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objCharacterPanel.transform.FindChild("SelectLabel").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objCharacterPanel.transform.FindChild("Knight").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objCharacterPanel.transform.FindChild("Sorcerer").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objCharacterPanel.transform.FindChild("CloseButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		labelTooltip.trueTypeFont = pickupFont;
		labelTooltip.fontSize = 35;
		
		labelArtifact.trueTypeFont = pickupFont;
		labelEquip.trueTypeFont = pickupFont;

		labelPrologue.trueTypeFont = pickupFont;
		labelTouch.trueTypeFont = pickupFont;

		labelArtifactOk.trueTypeFont = pickupFont;
		labelArtifactCancel.trueTypeFont = pickupFont;

		labelErrorLock.trueTypeFont = pickupFont;
		labelErrorEndless.trueTypeFont = pickupFont;

		exitGame.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		exitGame.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		exitGame.transform.Find("Cancel").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		newGame.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		newGame.transform.Find("Accept").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		newGame.transform.Find("Cancel").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objOptionWindow.transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.FindChild("labelWeather").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.FindChild("labelMusic").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.FindChild("labelSound").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.FindChild("labelButton").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.FindChild("labelVibrate").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.FindChild("CloseButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objGooglePanel.transform.FindChild("Ranking").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objGooglePanel.transform.FindChild("Achievement").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objGooglePanel.transform.FindChild("CloseButton").FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		GameObject.Find("PlayServies").transform.FindChild("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
	}
	
	
	private bool IsSameColor(Color32 a, Color32 b)
	{
		if((a.r == b.r) && (a.g == b.g) && (a.b == b.b))
			return true;
		return false;
	}
	
	private byte GetRandColor()
	{
		return (byte) UnityEngine.Random.Range(0,256);
	}

	private void LoadMap(){
		int mapNo = UnityEngine.Random.Range(1,13);
		string name = "oryx_16bit_background_";

		if(mapNo<10)
			name = name + "00" + mapNo.ToString();
		else
			name = name + "0" + mapNo.ToString();

		mapTexture = Resources.Load("texture/map_nocolor/"+name) as Texture;
		objMap1.renderer.material.mainTexture = mapTexture;
		objMap2.renderer.material.mainTexture = mapTexture;
	}

	#region NEW GAME
	public void ClickNewGame()
	{
		if(objDialogNew.activeSelf||objDialogExit.activeSelf||objGooglePanel.activeSelf) return;
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_main_menu_select_01",false);
		clickType = 0;

		if(gameState == "continue") objDialogNew.SetActive(true);
		else objModePanel.SetActive(true);
	}

	private void RunNewGame()
	{
		if(GetCountArtifact()>0)
		{
			objMenu.SetActive(false);
			objArtifactPanel.SetActive(true);
			if(gameMode == "Endless") objArtifactLock.SetActive(false);
			else objArtifactLock.SetActive(true);
			UpdateHaveArtifact();
		}
		else
		if(gameMode == "Story")
		{
			objMenu.SetActive(false);
			objPrologue.SetActive(true);
		}
		else NewGame();		
	}

	public void EquipArtifactOK()
	{
		if(clickType == 0)
		{
			if(gameMode != "Endless")
			{
				objArtifactPanel.SetActive(false);
				objPrologue.SetActive(true);
			}
			else NewGame();
		}
		else ContinueGame();
	}

	public void EquipArtifactCancel()
	{
		objArtifactPanel.SetActive(false);
		objModePanel.SetActive(false);
		objMenu.SetActive(true);
		InitCharaterArtifact();
		gameMode = prevGameMode;
	}

	public void NewGame()
	{
		gameState = "new";
		SaveGameState();
		SaveCharArtifact();
		Application.LoadLevel("MainScene");
	}

	public void ContinueGame()
	{
		gameState = "continue";
		SaveGameState();
		SaveCharArtifact();
		Application.LoadLevel("MainScene");
	}
	#endregion


	#region CONTINUE GAME
	public void ClickContinue()
	{
		if(objDialogNew.activeSelf||objDialogExit.activeSelf||objGooglePanel.activeSelf) return;
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_main_menu_select_01",false);
		clickType = 1;
		if(GetCountArtifact()>0)
		{
			objMenu.SetActive(false);
			objArtifactPanel.SetActive(true);
			if(gameMode == "Endless") objArtifactLock.SetActive(false);
			else objArtifactLock.SetActive(true);
			UpdateHaveArtifact();
		}
		else ContinueGame();
	}
	#endregion

	public void ClickCredit()
	{
		if(objDialogNew.activeSelf||objDialogExit.activeSelf||objGooglePanel.activeSelf) return;
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_main_menu_select_01",false);
		objCredit.SetActive(true);
		objMenu.SetActive(false);
	}
	
	public void OnClick()
	{
		if(objCredit.activeSelf)
		{
			objCredit.SetActive(false);
			objMenu.SetActive(true);
		}
		if(objPrologue.activeSelf) NewGame();
	}

	public void StoryNewGame()
	{
		gameState = "new";
		prevGameMode = gameMode;
		gameMode = "Story";
		ActiveSelectCharacter();
	}

	public void EndlessNewGame()
	{
		if(EncryptedPlayerPrefs.GetInt("saveKingdom")<=0)
		{
			DisplayErrorEndless();
			return;
		}
		gameState = "new";
		prevGameMode = gameMode;
		gameMode = "Endless";
		ActiveSelectCharacter();
	}

	public void CancelNewGame()
	{
		objDialogNew.SetActive(false);
	}

	public void AcceptExit()
	{
		Application.Quit();
	}

	public void CancelExit()
	{
		objDialogExit.SetActive(false);
	}

	private void SaveGameState()
	{
		EncryptedPlayerPrefs.SetString("GameState",gameState);
		EncryptedPlayerPrefs.SetString("GameMode",gameMode);
	}

	private void LoadGameState()
	{
		gameState = EncryptedPlayerPrefs.GetString("GameState",gameState);
		gameMode = EncryptedPlayerPrefs.GetString("GameMode",gameMode);
		prevGameMode = gameMode;

		if(gameState == "new") objContinue.SetActive(false);
		else objContinue.SetActive(true);
	}
	
	public void LoadArtifact()
	{
		artifact = EncryptedPlayerPrefs.GetString("artifact",artifact);
		if(artifact.Length == 10) artifact += "0000000000";
	}

	public void SetArtifact(int num)
	{
		string temp = artifact.Remove(num-1,1);
		temp = temp.Insert(num-1,"1");
		artifact = temp;
	}

	public int GetArtifactState(int num)
	{
		return int.Parse(artifact.Substring(num-1,1));
	}

	private void LoadArtifactResources()
	{
		for(int i=0;i<20;i++)
		artifactTexture[i] = Resources.Load("texture/artifact/" + (i+1).ToString(),typeof(Texture));
	}
#region ARTIFACT ON MAIN
	private void UpdateArtifact()
	{
		UILabel label = GameObject.Find("ArtifactsNum").GetComponent<UILabel>();
		label.text = GetCountArtifact().ToString() + "/20";

		for(int i=1;i<=20;i++)
		{
			prefabArtifact.GetComponent<UITexture>().mainTexture = artifactTexture[i-1] as Texture;
			GameObject go = prefabArtifact.transform.FindChild("Label").gameObject;
			if(i>10) go.GetComponent<UILabel>().text = "Lv." + GetArtifactLevel(i).ToString();
			else go.GetComponent<UILabel>().text = string.Empty;
			prefabArtifact.name = i.ToString();
			if(isHaveArtifact(i-1))
			NGUITools.AddChild(gridArtifact,prefabArtifact);
		}
	
		gridArtifact.GetComponent<UIGrid>().Reposition();
	}
#endregion
#region ARTIFACT ON SELECT
	private bool isHaveArtifact(int num)
	{
		if(artifact.Substring(num,1) == "1")
			return true;
		return false;
	}

	private int GetCountArtifact()
	{
		int count = 0;
		for(int i=0;i<artifact.Length;i++)
		{
			if(artifact.Substring(i,1) == "1") count++;
		}
		return count;
	}

	private void UpdateHaveArtifact()
	{
		Transform[] artifactObjects = objArtifactPanel.GetComponentsInChildren<Transform>();
		foreach(Transform tr in artifactObjects)
		{
			for(int i=1;i<=20;i++)
			{
		       if(tr.name == i.ToString())
				{
					if(GetArtifactState(i) == 1)
					{
						tr.transform.FindChild("Texture").gameObject.SetActive(true);
						if(i>10) tr.transform.FindChild("Texture").FindChild("Label").GetComponent<UILabel>().text = "Lv." + GetArtifactLevel(i).ToString();
					}
					else tr.transform.FindChild("Texture").gameObject.SetActive(false);
						
				}
			}
		}
	}

	private UITexture GetArtifactTexture(int num)
	{
		return objArtifactPanel.transform.FindChild(num.ToString()).transform.FindChild("Texture").gameObject.GetComponent<UITexture>();
	}

	private void UpdateCharArtifact()
	{
		if(charArtifact1 > 0)
			textureArtifact1.mainTexture = artifactTexture[charArtifact1-1] as Texture;
		else textureArtifact1.mainTexture = null;

		if(charArtifact2 > 0)
			textureArtifact2.mainTexture = artifactTexture[charArtifact2-1] as Texture;
		else textureArtifact2.mainTexture = null;

		if(charArtifact3 > 0)
			textureArtifact3.mainTexture = artifactTexture[charArtifact3-1] as Texture;
		else textureArtifact3.mainTexture = null;
	}

	public void Click_1(){ CharacterArtifactProcess(1);	}
	public void Click_2(){ CharacterArtifactProcess(2);	}
	public void Click_3(){ CharacterArtifactProcess(3); }
	public void Click_4(){ CharacterArtifactProcess(4);	}
	public void Click_5(){ CharacterArtifactProcess(5);	}
	public void Click_6(){ CharacterArtifactProcess(6);	}
	public void Click_7(){ CharacterArtifactProcess(7); }
	public void Click_8(){ CharacterArtifactProcess(8);	}
	public void Click_9(){ CharacterArtifactProcess(9);	}
	public void Click_10(){ CharacterArtifactProcess(10);	}
	public void Click_11(){	CharacterArtifactProcess(11); }
	public void Click_12(){	CharacterArtifactProcess(12); }
	public void Click_13(){	CharacterArtifactProcess(13); }
	public void Click_14(){	CharacterArtifactProcess(14); }
	public void Click_15(){	CharacterArtifactProcess(15); }
	public void Click_16(){	CharacterArtifactProcess(16); }
	public void Click_17(){	CharacterArtifactProcess(17); }
	public void Click_18(){	CharacterArtifactProcess(18); }
	public void Click_19(){	CharacterArtifactProcess(19); }
	public void Click_20(){	CharacterArtifactProcess(20); }
	
	private void CharacterArtifactProcess(int num)
	{
		if(GetArtifactState(num) == 0)
			return;
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_item_select_01",false);

		if(charArtifact1 == 0)
		{
			charArtifact1 = num;
			if(num > 10) lvArtfact1.text = "Lv." + GetArtifactLevel(num).ToString();
			GetArtifactTexture(num).gameObject.SetActive(false);
		}
		else if(charArtifact2 == 0)
		{
			charArtifact2 = num;
			if(num > 10) lvArtfact2.text = "Lv." + GetArtifactLevel(num).ToString();
			GetArtifactTexture(num).gameObject.SetActive(false);
		}
		else if(charArtifact3 == 0)
		{
			if(!objArtifactLock.activeSelf)
			{
				charArtifact3 = num;
				if(num > 10) lvArtfact3.text = "Lv." + GetArtifactLevel(num).ToString();
				GetArtifactTexture(num).gameObject.SetActive(false);
			}
		}
		UpdateCharArtifact();
	}

	public void ClickCharArtifact_1()
	{
		if(charArtifact1 == 0) return;
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01",false);
		textureArtifact1.mainTexture = null;
		GetArtifactTexture(charArtifact1).gameObject.SetActive(true);
		charArtifact1 = 0;
		lvArtfact1.text = string.Empty;
	}

	public void ClickCharArtifact_2()
	{
		if(charArtifact2 == 0) return;
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01",false);
		textureArtifact2.mainTexture = null;
		GetArtifactTexture(charArtifact2).gameObject.SetActive(true);
		charArtifact2 = 0;
		lvArtfact2.text = string.Empty;
	}

	public void ClickCharArtifact_3()
	{
		if(charArtifact3 == 0) return;
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01",false);
		textureArtifact3.mainTexture = null;
		GetArtifactTexture(charArtifact3).gameObject.SetActive(true);
		charArtifact3 = 0;
		lvArtfact3.text = string.Empty;
	}

	private void SaveCharArtifact()
	{
		EncryptedPlayerPrefs.SetInt("charArtifact1",charArtifact1);
		EncryptedPlayerPrefs.SetInt("charArtifact2",charArtifact2);
		EncryptedPlayerPrefs.SetInt("charArtifact3",charArtifact3);
	}

#endregion
	private void UpdateHighscore()
	{
		SetHighscore(EncryptedPlayerPrefs.GetInt("highscore"));
		UILabel label = GameObject.Find("highscoreLabel").GetComponent<UILabel>();
		label.text = GetHighscore().ToString();
	}

	public void OpenOption()
	{
        objMenu.SetActive(false);
		OptionManager.Instance.OpenOption();        
	}

	public void CloseOption()
	{
		OptionManager.Instance.CloseOption();
        objMenu.SetActive(true);
	}

	private int GetIntClearTime(float data)
	{
		return (int) TimeSpan.FromSeconds(data).TotalMilliseconds;
	}

	public void DisplayErrorLock()
	{
		labelErrorLock.gameObject.SetActive(true);
		CancelInvoke("DisableErrorLock");
		Invoke("DisableErrorLock",1.5f);
	}
	
	private void DisableErrorLock()
	{
		labelErrorLock.gameObject.SetActive(false);
	}

	public void DisplayErrorEndless()
	{
		labelErrorEndless.gameObject.SetActive(true);
		CancelInvoke("DisableErrorEndless");
		Invoke("DisableErrorEndless",1.5f);
	}
	
	private void DisableErrorEndless()
	{
		labelErrorEndless.gameObject.SetActive(false);
	}

	public void ActiveSelectMode()
	{
		objDialogNew.SetActive(false);
		objModePanel.SetActive(true);
	}

	private int GetArtifactLevel(int num)
	{
		int result = 0;
		switch (num) {
			case 11:
				result = EncryptedPlayerPrefs.GetInt("NecklaceManaLevel");
			break;
			case 12:
				result = EncryptedPlayerPrefs.GetInt("NecklaceTreasureLevel");
			break;
			case 13:
				result = EncryptedPlayerPrefs.GetInt("JewelProtectectionLevel");
			break;
			case 14:
				result = EncryptedPlayerPrefs.GetInt("SpellBookRecluseLevel");
			break;
			case 15:
				result = EncryptedPlayerPrefs.GetInt("SpellBookDestroyerLevel");
			break;
			case 16:
				result = EncryptedPlayerPrefs.GetInt("RingHealthLevel");
			break;
			case 17:
				result = EncryptedPlayerPrefs.GetInt("RingManaLevel");
			break;
			case 18:
				result = EncryptedPlayerPrefs.GetInt("FeatherGriffonLevel");
			break;
			case 19:
				result = EncryptedPlayerPrefs.GetInt("CandlestickLuckLevel");
			break;
			case 20:
				result = EncryptedPlayerPrefs.GetInt("LampMagicLevel");
			break;
		}
		return result;
	}

	public void CloseMode()
	{
		objModePanel.SetActive(false);
	}

	private void InitCharaterArtifact()
	{
		charArtifact1 = 0;
		charArtifact2 = 0;
		charArtifact3 = 0;
		lvArtfact1.text = string.Empty;
		lvArtfact2.text = string.Empty;
		lvArtfact3.text = string.Empty;
		UpdateCharArtifact();
	}
	
	private void SetHighscore(int data)
	{
		highscore = data;
		highscoreCheckSum = highscore ^ 932722040;
	}
	
	private int GetHighscore()
	{
		if( (highscore ^ 932722040) != highscoreCheckSum ) 
		{
			ProceedCheatUser("highscore");
			return 0;
		}else
			return highscore;
	}

	private void ProceedCheatUser(string valueName)
	{
		labelErrorCheat.gameObject.SetActive(true);
		Application.Quit();
	}

	public void OpenGooglePlay()
	{
		if(objModePanel.activeSelf || objDialogNew.activeSelf) return;
		objGooglePanel.SetActive(true);
	}

	public void CloseGooglePlay()
	{
		objGooglePanel.SetActive(false);
	}

	public void ClickRanking()
	{
       
		if(gameMode == "Endless")
			SocialManager.Instance.PostToLeaderboardHighscore(GetHighscore(),1,isAdmob);
		else
			SocialManager.Instance.PostToLeaderboardHighscore(GetHighscore(),0,isAdmob);

		int highCleartime = EncryptedPlayerPrefs.GetInt("clearTime",0);
		if(highCleartime != 0)
			SocialManager.Instance.PostToLeaderboardCleartime(highCleartime,isAdmob);

		int highSavetime = EncryptedPlayerPrefs.GetInt("saveKingdom",0);
		if(highSavetime != 0)
			SocialManager.Instance.PostToLeaderboardSavetime(highSavetime,isAdmob);
       
		SocialManager.Instance.ShowRanking();
    }

	public void ClickAchivement()
	{
		SocialManager.Instance.ShowAchievementsUI();
	}

	//Select Character
	public void SelectKnight()
	{
		EncryptedPlayerPrefs.SetInt("SelectCharacter",1);
		CloseSelectCharacter();
		RunNewGame();
	}

	public void SelectSorcerer()
	{
		EncryptedPlayerPrefs.SetInt("SelectCharacter",2);
		CloseSelectCharacter();
		RunNewGame();
	}

	public void CloseSelectCharacter()
	{
		objCharacterPanel.SetActive(false);
	}

	public void ActiveSelectCharacter()
	{
		objModePanel.SetActive(false);
		objCharacterPanel.SetActive(true);
	}
}
