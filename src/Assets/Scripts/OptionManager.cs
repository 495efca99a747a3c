/*
 * Keeps six integer option flags, shows them as colored button pairs in the option panel, forwards
 * changes to SoundManager and GameManager, and stores them through EncryptedPlayerPrefs. Each
 * button handler sets one flag, recolors every pair through UpdateOption, applies the change where
 * needed and plays a click sound. Changes are written only when CloseOption or SaveOption runs.
 * LoadOption reads them back but does not recolor buttons or reapply sound settings, so callers
 * must do that themselves.
 */
using UnityEngine;

public class OptionManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so it is null until an OptionManager has woken, and if two exist the later one
	/// wins.
	/// </summary>
	private static OptionManager instance;

	/// <summary>
	/// The value 1 means on or the first choice, and any other value selects the second. These
	/// starting values are also the fallbacks LoadOption uses when a key has never been saved.
	/// </summary>
	private int optionBGM = 1;
	private int optionSFX = 1;
	private int optionMove = 0;
	private int optionWeather = 1;
	private int optionButton = 1;
	private int optionVibrate = 0;

	/// <summary>
	/// The background tint for the selected button of a pair, and for the unselected one.
	/// </summary>
	private Color OnColor = new Color32(255,174,0,255);
	private Color OffColor = new Color32(98,95,95,255);

	public GameObject objOptionPanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static OptionManager Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// The panel is activated before UpdateOption runs because GameObject.Find only returns active
	/// objects, so the buttons must be visible when they are looked up.
	/// </summary>
	public void OpenOption()
	{
		objOptionPanel.SetActive(true);

		UpdateOption();
	}

	/// <summary>
	/// Closing the panel is the point where the option changes are saved.
	/// </summary>
	public void CloseOption()
	{
		objOptionPanel.SetActive(false);

		SaveOption();
	}

	/// <summary>
	/// The flag and button colors are updated first, then SoundManager turns the music on.
	/// </summary>
	public void OnBGM()
	{
		optionBGM = 1;

		UpdateOption();

		SoundManager.Instance.OnBGM();
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01", false);
	}

	public void OffBGM()
	{
		optionBGM = 0;

		UpdateOption();

		SoundManager.Instance.OffBGM();
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01", false);
	}

	public void OnSFX()
	{
		optionSFX = 1;

		UpdateOption();

		SoundManager.Instance.OnSFX();
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01", false);
	}

	public void OffSFX()
	{
		optionSFX = 0;

		UpdateOption();

		SoundManager.Instance.OffSFX();
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01", false);
	}

	/// <summary>
	/// The move flag has no button pair in UpdateOption, so these two handlers change only the
	/// stored value and play the click.
	/// </summary>
	public void MovePress()
	{
		optionMove = 1;

		UpdateOption();

		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01", false);
	}

	public void MoveToggle()
	{
		optionMove = 0;

		UpdateOption();

		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01", false);
	}

	/// <summary>
	/// The GameManager check lets this run when no GameManager exists; in that case only the flag
	/// and colors change.
	/// </summary>
	public void OnWeather()
	{
		optionWeather = 1;

		UpdateOption();

		if(GameManager.Instance)
		{
			GameManager.Instance.OnWeather();
		}

		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01", false);
	}

	public void OffWeather()
	{
		optionWeather = 0;

		UpdateOption();

		if(GameManager.Instance)
		{
			GameManager.Instance.OffWeather();
		}

		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01", false);
	}

	public void OnVibrate()
	{
		optionVibrate = 1;

		UpdateOption();

		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01", false);
	}

	public void OffVibrate()
	{
		optionVibrate = 0;

		UpdateOption();

		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01", false);
	}


	/// <summary>
	/// TypeOne stores 1 and TypeTwo stores 0, so that UpdateOption highlights LPRSButton for
	/// TypeOne and LSRPButton for TypeTwo.
	/// </summary>
	public void TypeOne()
	{
		optionButton = 1;

		UpdateOption();

		if(GameManager.Instance)
		{
			GameManager.Instance.TypeOne();
		}

		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01", false);
	}

	public void TypeTwo()
	{
		optionButton = 0;

		UpdateOption();

		if(GameManager.Instance)
		{
			GameManager.Instance.TypeTwo();
		}

		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01", false);
	}

	/// <summary>
	/// For each pair except move, the On-side button gets OnColor when the flag is 1, and the Off
	/// side gets it otherwise. Each named button must be active and have a child called Background
	/// with a UISprite, or the chained lookup throws a NullReferenceException.
	/// </summary>
	void UpdateOption()
	{
		if(optionBGM == 1)
		{
			GameObject.Find("BGMOnButton").transform.FindChild("Background").GetComponent<UISprite>().color = OnColor;
			GameObject.Find("BGMOffButton").transform.FindChild("Background").GetComponent<UISprite>().color = OffColor;
		}
		else
		{
			GameObject.Find("BGMOnButton").transform.FindChild("Background").GetComponent<UISprite>().color = OffColor;
			GameObject.Find("BGMOffButton").transform.FindChild("Background").GetComponent<UISprite>().color = OnColor;
		}

		if(optionSFX == 1)
		{
			GameObject.Find("SFXOnButton").transform.FindChild("Background").GetComponent<UISprite>().color = OnColor;
			GameObject.Find("SFXOffButton").transform.FindChild("Background").GetComponent<UISprite>().color = OffColor;
		}
		else
		{
			GameObject.Find("SFXOnButton").transform.FindChild("Background").GetComponent<UISprite>().color = OffColor;
			GameObject.Find("SFXOffButton").transform.FindChild("Background").GetComponent<UISprite>().color = OnColor;
		}

		if(optionWeather == 1)
		{
			GameObject.Find("WeatherOnButton").transform.FindChild("Background").GetComponent<UISprite>().color = OnColor;
			GameObject.Find("WeatherOffButton").transform.FindChild("Background").GetComponent<UISprite>().color = OffColor;
		}
		else
		{
			GameObject.Find("WeatherOnButton").transform.FindChild("Background").GetComponent<UISprite>().color = OffColor;
			GameObject.Find("WeatherOffButton").transform.FindChild("Background").GetComponent<UISprite>().color = OnColor;
		}

		if(optionButton == 1)
		{
			GameObject.Find("LPRSButton").transform.FindChild("Background").GetComponent<UISprite>().color = OnColor;
			GameObject.Find("LSRPButton").transform.FindChild("Background").GetComponent<UISprite>().color = OffColor;
		}
		else
		{
			GameObject.Find("LPRSButton").transform.FindChild("Background").GetComponent<UISprite>().color = OffColor;
			GameObject.Find("LSRPButton").transform.FindChild("Background").GetComponent<UISprite>().color = OnColor;
		}

		if(optionVibrate == 1)
		{
			GameObject.Find("VibrateOnButton").transform.FindChild("Background").GetComponent<UISprite>().color = OnColor;
			GameObject.Find("VibrateOffButton").transform.FindChild("Background").GetComponent<UISprite>().color = OffColor;
		}
		else
		{
			GameObject.Find("VibrateOnButton").transform.FindChild("Background").GetComponent<UISprite>().color = OffColor;
			GameObject.Find("VibrateOffButton").transform.FindChild("Background").GetComponent<UISprite>().color = OnColor;
		}
	}

	/// <summary>
	/// The key names must match those in LoadOption, or saved values will not be found.
	/// </summary>
	public void SaveOption()
	{
		EncryptedPlayerPrefs.SetInt("optionBGM", optionBGM);
		EncryptedPlayerPrefs.SetInt("optionSFX", optionSFX);
		EncryptedPlayerPrefs.SetInt("optionMove", optionMove);
		EncryptedPlayerPrefs.SetInt("optionWeather", optionWeather);
		EncryptedPlayerPrefs.SetInt("optionButton", optionButton);
		EncryptedPlayerPrefs.SetInt("optionVibrate", optionVibrate);
	}

	/// <summary>
	/// Each stored value is read with the current field as its default, so a missing key leaves
	/// that field unchanged. For example, on a first run optionMove stays 0.
	/// </summary>
	public void LoadOption()
	{
		optionBGM = EncryptedPlayerPrefs.GetInt("optionBGM", optionBGM);
		optionSFX = EncryptedPlayerPrefs.GetInt("optionSFX", optionSFX);
		optionMove = EncryptedPlayerPrefs.GetInt("optionMove", optionMove);
		optionWeather = EncryptedPlayerPrefs.GetInt("optionWeather", optionWeather);
		optionButton = EncryptedPlayerPrefs.GetInt("optionButton", optionButton);
		optionVibrate = EncryptedPlayerPrefs.GetInt("optionVibrate", optionVibrate);
	}

	/// <summary>
	/// The getters return the raw integers, so callers compare against 1 rather than reading a
	/// bool.
	/// </summary>
	public int GetBGMOption()
	{
		return optionBGM;
	}

	public int GetSFXOption()
	{
		return optionSFX;
	}

	public int GetMoveType()
	{
		return optionMove;
	}

	public int GetWeatherOption()
	{
		return optionWeather;
	}

	public int GetButtonOption()
	{
		return optionButton;
	}

	public int GetVibrateOption()
	{
		return optionVibrate;
	}

	/// <summary>
	/// activeSelf reports only the panel's own flag, so this can be true while a parent is hidden.
	/// </summary>
	public bool IsOpend()
	{
		return objOptionPanel.activeSelf;
	}
}
