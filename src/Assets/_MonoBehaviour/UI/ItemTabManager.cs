/*
 * Runs an equipment tab for seven slots (armor, helmet, pants, gloves, shield, shoes, weapon)
 * inside the shop panel that ShopManager exposes. Selecting a slot lights that slot's SelectedBox,
 * stores the slot in selectedType, builds a stat text from the item shown on the slot's label, and
 * passes the text and the slot to ShopManager. ClickUp and AddOption work on the last selected
 * slot: they spend money through GameManager, change the slot's item ID or options on
 * CharacterManager, then call the slot's select method again so the highlight and text show the
 * new state. AutoItemSelect selects the first slot whose next item the player can afford, checking
 * slots in a fixed order. Awake publishes the instance through a static property, and Start
 * selects the weapon slot when ShopManager is present.
 */
using UnityEngine;

public class ItemTabManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and returned by Instance; it is null until an Awake has run, and if several of
	/// these components exist, the last one to wake replaces the others.
	/// </summary>
	private static ItemTabManager	instance;
	/// <summary>
	/// Scratch text shared between methods. SetDescription rebuilds it, and the select method that
	/// called it passes it straight to ShopManager.SetItemInfo.
	/// </summary>
	private string	description;
	/// <summary>
	/// ClickUp and AddOption switch on this key, so it must hold one of their seven case strings
	/// exactly. With any other value both switches match nothing. The default "weapon" matches the
	/// slot that Start selects.
	/// </summary>
	private string	selectedType = "weapon";
	
	// Use this for initialization
	void Start ()
	{
		// Every select method goes through ShopManager.Instance, so the first selection is skipped
		// when no ShopManager exists yet. In that case no box is lit and no text is set, but
		// selectedType is still "weapon".
		if(ShopManager.Instance != null)
			SelectWeapon();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Turns off every slot's SelectedBox except armor's, so exactly one box stays lit. It then
	/// runs the fixed sequence the other six select methods share: tell ShopManager the slot,
	/// record it in selectedType, build the description, show it, and update the option price.
	/// FindChild returns null when a child name is missing, and the chained call then throws. The
	/// label names must therefore match the panel's hierarchy exactly.
	/// </summary>
	public void SelectArmor()
	{
		ShopManager.Instance.objItemPanel.transform.FindChild("armorLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(true);
		ShopManager.Instance.objItemPanel.transform.FindChild("helmetLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("pantsLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("glovesLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("shieldLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("shoesLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("weaponLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.SelectedItemUpdate("armor");
		selectedType = "armor";
		// The item is found from the name of the texture currently on the label's Texture child.
		// The text therefore describes whatever item the panel shows at this point, after
		// SelectedItemUpdate has run.
		SetDescription(ShopManager.Instance.objItemPanel.transform.FindChild("armorLabel").FindChild("Texture").gameObject);
		// The description must be built first, or SetItemInfo would receive the text left over
		// from the previously selected slot.
		ShopManager.Instance.SetItemInfo(description);
		ShopManager.Instance.SelectedOptionMoney("armor");
	}

	/// <summary>
	/// Same sequence as SelectArmor, with the helmet box lit and "helmet" used as the slot key.
	/// </summary>
	public void SelectHelmet()
	{
		ShopManager.Instance.objItemPanel.transform.FindChild("armorLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("helmetLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(true);
		ShopManager.Instance.objItemPanel.transform.FindChild("pantsLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("glovesLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("shieldLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("shoesLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("weaponLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.SelectedItemUpdate("helmet");
		selectedType = "helmet";
		SetDescription(ShopManager.Instance.objItemPanel.transform.FindChild("helmetLabel").FindChild("Texture").gameObject);
		ShopManager.Instance.SetItemInfo(description);
		ShopManager.Instance.SelectedOptionMoney("helmet");
	}

	/// <summary>
	/// Same sequence as SelectArmor, for the pants label and the "pants" key.
	/// </summary>
	public void SelectPants()
	{
		ShopManager.Instance.objItemPanel.transform.FindChild("armorLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("helmetLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("pantsLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(true);
		ShopManager.Instance.objItemPanel.transform.FindChild("glovesLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("shieldLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("shoesLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("weaponLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.SelectedItemUpdate("pants");
		selectedType = "pants";
		SetDescription(ShopManager.Instance.objItemPanel.transform.FindChild("pantsLabel").FindChild("Texture").gameObject);
		ShopManager.Instance.SetItemInfo(description);
		ShopManager.Instance.SelectedOptionMoney("pants");
	}
	
	/// <summary>
	/// Same sequence as SelectArmor, for the gloves label and the "gloves" key.
	/// </summary>
	public void SelectGloves()
	{
		ShopManager.Instance.objItemPanel.transform.FindChild("armorLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("helmetLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("pantsLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("glovesLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(true);
		ShopManager.Instance.objItemPanel.transform.FindChild("shieldLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("shoesLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("weaponLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.SelectedItemUpdate("gloves");
		selectedType = "gloves";
		SetDescription(ShopManager.Instance.objItemPanel.transform.FindChild("glovesLabel").FindChild("Texture").gameObject);
		ShopManager.Instance.SetItemInfo(description);
		ShopManager.Instance.SelectedOptionMoney("gloves");
	}

	/// <summary>
	/// Same sequence as SelectArmor, for the shield label and the "shield" key.
	/// </summary>
	public void SelectShield()
	{
		ShopManager.Instance.objItemPanel.transform.FindChild("armorLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("helmetLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("pantsLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("glovesLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("shieldLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(true);
		ShopManager.Instance.objItemPanel.transform.FindChild("shoesLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("weaponLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.SelectedItemUpdate("shield");
		selectedType = "shield";
		SetDescription(ShopManager.Instance.objItemPanel.transform.FindChild("shieldLabel").FindChild("Texture").gameObject);
		ShopManager.Instance.SetItemInfo(description);
		ShopManager.Instance.SelectedOptionMoney("shield");
	}
	
	/// <summary>
	/// Same sequence as SelectArmor, for the shoes label and the "shoes" key.
	/// </summary>
	public void SelectShoes()
	{
		ShopManager.Instance.objItemPanel.transform.FindChild("armorLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("helmetLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("pantsLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("glovesLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("shieldLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("shoesLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(true);
		ShopManager.Instance.objItemPanel.transform.FindChild("weaponLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.SelectedItemUpdate("shoes");
		selectedType = "shoes";
		SetDescription(ShopManager.Instance.objItemPanel.transform.FindChild("shoesLabel").FindChild("Texture").gameObject);
		ShopManager.Instance.SetItemInfo(description);
		ShopManager.Instance.SelectedOptionMoney("shoes");
	}

	/// <summary>
	/// Same sequence as SelectArmor, for the weapon label and the "weapon" key. Start and
	/// AutoItemSelect also call it.
	/// </summary>
	public void SelectWeapon()
	{
		ShopManager.Instance.objItemPanel.transform.FindChild("armorLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("helmetLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("pantsLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("glovesLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("shieldLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("shoesLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(false);
		ShopManager.Instance.objItemPanel.transform.FindChild("weaponLabel").gameObject.transform.FindChild("SelectedBox").gameObject.SetActive(true);
		ShopManager.Instance.SelectedItemUpdate("weapon");
		selectedType = "weapon";
		SetDescription(ShopManager.Instance.objItemPanel.transform.FindChild("weaponLabel").FindChild("Texture").gameObject);
		ShopManager.Instance.SetItemInfo(description);
		ShopManager.Instance.SelectedOptionMoney("weapon");
	}

	/// <summary>
	/// Upgrades the selected slot to the next item ID. The upgrade happens only when IsSameType
	/// says ID+1 is still the same kind of item and SpendMoney accepts that item's price. For
	/// example, if the weapon ID is 5 and IsSameType(5, 6) is true, the price is
	/// FindRequireMoney(6). If the payment goes through, the weapon ID becomes 6, the shop lists
	/// and grade count are updated, a sound plays, options are re-initialised, and SelectWeapon
	/// redraws the tab.
	/// </summary>
	public void ClickUp()
	{
		// This stays 0 when the next ID is not the same type or when selectedType matches no case,
		// and that 0 triggers the message at the end. If SpendMoney refuses the payment, this
		// already holds the price, so no message is shown here for that case.
		int		requireMoney = 0;
		int		ID = 0;
		
		switch(selectedType)
		{
		case "armor":
			ID = CharacterManager.Instance.GetArmorID();
			// ID+1 is the candidate next item. This check stops the slot from moving into an ID
			// that belongs to a different kind of item.
			if(ShopManager.Instance.IsSameType(ID, ID+1) == true)
			{
				requireMoney = ShopManager.Instance.FindRequireMoney(ID+1);
				// Nothing below runs unless SpendMoney returns true. On false, the ID, the lists
				// and the selection are left untouched.
				if(GameManager.Instance.SpendMoney(requireMoney) == true)
				{
					CharacterManager.Instance.SetArmorID(ID+1);
					ShopManager.Instance.ItemUpdate();
					ShopManager.Instance.SelectedItemUpdate("armor");

					GameManager.Instance.AddGradeCount();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01");
					// Runs after the ID has changed and before SelectArmor, so the rebuilt
					// description reads the armor option values as they stand once this call is
					// done.
					CharacterManager.Instance.InitArmorOption();
					// Calling the select method last refreshes the highlight, the price and the
					// stat text for the new armor ID.
					SelectArmor();
				}
			}
			break;
		// The helmet case and each case below repeat the armor steps with that slot's getter,
		// setter, option initialiser and select method.
		case "helmet":
			ID = CharacterManager.Instance.GetHelmetID();
			if(ShopManager.Instance.IsSameType(ID, ID+1) == true)
			{
				requireMoney = ShopManager.Instance.FindRequireMoney(ID+1);
				if(GameManager.Instance.SpendMoney(requireMoney) == true)
				{
					CharacterManager.Instance.SetHelmetID(ID+1);
					ShopManager.Instance.ItemUpdate();
					ShopManager.Instance.SelectedItemUpdate("helmet");

					GameManager.Instance.AddGradeCount();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01");
					CharacterManager.Instance.InitHelmetOption();
					SelectHelmet();
				}
			}
			break;
		case "pants":
			ID = CharacterManager.Instance.GetPantsID();
			if(ShopManager.Instance.IsSameType(ID, ID+1) == true)
			{
				requireMoney = ShopManager.Instance.FindRequireMoney(ID+1);
				if(GameManager.Instance.SpendMoney(requireMoney) == true)
				{
					CharacterManager.Instance.SetPantsID(ID+1);
					ShopManager.Instance.ItemUpdate();
					ShopManager.Instance.SelectedItemUpdate("pants");

					GameManager.Instance.AddGradeCount();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01");
					CharacterManager.Instance.InitPantstOption();
					SelectPants();
				}
			}
			break;
		case "gloves":
			ID = CharacterManager.Instance.GetGlovesID();
			if(ShopManager.Instance.IsSameType(ID, ID+1) == true)
			{
				requireMoney = ShopManager.Instance.FindRequireMoney(ID+1);
				if(GameManager.Instance.SpendMoney(requireMoney) == true)
				{
					CharacterManager.Instance.SetGlovesID(ID+1);
					ShopManager.Instance.ItemUpdate();
					ShopManager.Instance.SelectedItemUpdate("gloves");

					GameManager.Instance.AddGradeCount();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01");
					CharacterManager.Instance.InitGlovesOption();
					SelectGloves();
				}
			}
			break;
		case "shield":
			ID = CharacterManager.Instance.GetShieldID();
			if(ShopManager.Instance.IsSameType(ID, ID+1) == true)
			{
				requireMoney = ShopManager.Instance.FindRequireMoney(ID+1);
				if(GameManager.Instance.SpendMoney(requireMoney) == true)
				{
					CharacterManager.Instance.SetShieldID(ID+1);
					ShopManager.Instance.ItemUpdate();
					ShopManager.Instance.SelectedItemUpdate("shield");

					GameManager.Instance.AddGradeCount();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01");
					CharacterManager.Instance.InitShieldOption();
					SelectShield();
				}
			}
			break;
		case "shoes":
			ID = CharacterManager.Instance.GetShoesID();
			if(ShopManager.Instance.IsSameType(ID, ID+1) == true)
			{
				requireMoney = ShopManager.Instance.FindRequireMoney(ID+1);
				if(GameManager.Instance.SpendMoney(requireMoney) == true)
				{
					CharacterManager.Instance.SetShoesID(ID+1);
					ShopManager.Instance.ItemUpdate();
					ShopManager.Instance.SelectedItemUpdate("shoes");

					GameManager.Instance.AddGradeCount();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01");
					CharacterManager.Instance.InitShoesOption();
					SelectShoes();
				}
			}
			break;
		case "weapon":
			ID = CharacterManager.Instance.GetWeaponID();
			if(ShopManager.Instance.IsSameType(ID, ID+1) == true)
			{
				requireMoney = ShopManager.Instance.FindRequireMoney(ID+1);
				if(GameManager.Instance.SpendMoney(requireMoney) == true)
				{
					CharacterManager.Instance.SetWeaponID(ID+1);
					ShopManager.Instance.ItemUpdate();
					ShopManager.Instance.SelectedItemUpdate("weapon");

					GameManager.Instance.AddGradeCount();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01");
					CharacterManager.Instance.InitWeaponOption();
					SelectWeapon();
				}
			}
			break;
		}

		// A price of 0 is read as "no further item for this slot" and shows the localised
		// NoMoreItem message for one second. An unmatched selectedType also reaches this path.
		if(requireMoney == 0)
		{
			GameManager.Instance.DisplayError(Localization.Get("NoMoreItem"), 1.0f);
		}
	}

	/// <summary>
	/// Selects the first slot whose next item (current ID + 1) passes CheckMoney. The order is
	/// weapon, shield, helmet, armor, pants, then shoes, and gloves are not among the slots
	/// checked. Only affordability is tested here, with no IsSameType check, and no money is spent.
	/// If none pass, the current selection and selectedType stay as they were.
	/// </summary>
	public void AutoItemSelect()
	{

		int		requireMoney = 0;
		int		ID = 0;

		// For example, with a weapon ID of 5 the price checked is FindRequireMoney(6). If
		// CheckMoney accepts it, the weapon slot is selected and the later slots are never looked
		// at.
		ID = CharacterManager.Instance.GetWeaponID();
		requireMoney = ShopManager.Instance.FindRequireMoney(ID+1);
		if(GameManager.Instance.CheckMoney(requireMoney) == true)
		{
			SelectWeapon();
			return;
		}

		ID = CharacterManager.Instance.GetShieldID();
		requireMoney = ShopManager.Instance.FindRequireMoney(ID+1);
		if(GameManager.Instance.CheckMoney(requireMoney) == true)
		{
			SelectShield();
			return;
		}

		ID = CharacterManager.Instance.GetHelmetID();
		requireMoney = ShopManager.Instance.FindRequireMoney(ID+1);
		if(GameManager.Instance.CheckMoney(requireMoney) == true)
		{
			SelectHelmet();
			return;
		}

		ID = CharacterManager.Instance.GetArmorID();
		requireMoney = ShopManager.Instance.FindRequireMoney(ID+1);
		if(GameManager.Instance.CheckMoney(requireMoney) == true)
		{
			SelectArmor();
			return;
		}

		ID = CharacterManager.Instance.GetPantsID();
		requireMoney = ShopManager.Instance.FindRequireMoney(ID+1);
		if(GameManager.Instance.CheckMoney(requireMoney) == true)
		{
			SelectPants();
			return;
		}

		ID = CharacterManager.Instance.GetShoesID();
		requireMoney = ShopManager.Instance.FindRequireMoney(ID+1);
		if(GameManager.Instance.CheckMoney(requireMoney) == true)
		{
			SelectShoes();
			return;
		}
	}

	/// <summary>
	/// Builds the stat text for the item whose texture is shown on the given label. The first line
	/// comes from the item's data1 (and data2 for weapons). Option lines come from
	/// CharacterManager's current option values for that slot type, not from the looked-up item. An
	/// option line is added only when its value is above 0 and this object's parent is not named
	/// "UpgradeItem". If the item type matches no case, the text stays empty.
	/// </summary>
	private void SetDescription(GameObject obj)
	{
		ITEM	itemInfoNow;

		// This assumes the object has a UITexture with a texture assigned, since the item is
		// looked up by that texture's name.
		itemInfoNow = ShopManager.Instance.FindItem(obj.GetComponent<UITexture>().mainTexture.name);
		
		// Reset first because every line below is appended with +=. Without the reset, texts from
		// earlier selections would pile up.
		description = string.Empty;
		switch(itemInfoNow.type)
		{
		case ITEMTYPE.WEAPON:
			// Weapons show both values joined by " - ". For example, data1 10 and data2 15 give
			// the localised Atk label followed by " : 10 - 15".
			description += Localization.Get("Atk")+" : "+itemInfoNow.data1+" - "+itemInfoNow.data2;
			// The check uses the parent of the object this component sits on. Under a parent named
			// "UpgradeItem", only the base stat line is shown.
			if(transform.parent.name != "UpgradeItem")
			{
				// Each option is shown as a whole percent on its own line. For example,
				// weaponOption1 = 5 and weaponOption2 = 0 add just one line: the Knockback label
				// followed by " +5%".
				if(CharacterManager.Instance.weaponOption1 > 0)
					description += "\n"+Localization.Get("Knockback")+" +"+CharacterManager.Instance.weaponOption1+"%";
				if(CharacterManager.Instance.weaponOption2 > 0)
					description += "\n"+Localization.Get("CriticalChance")+" +"+CharacterManager.Instance.weaponOption2+"%";
			}
			break;
		case ITEMTYPE.ARMOR:
			// Every non-weapon type shows only data1 as defence. Each type pairs its two option
			// fields with its own labels, as listed in the cases below.
			description += Localization.Get("Def")+" : "+itemInfoNow.data1;
			if(transform.parent.name != "UpgradeItem")
			{
				if(CharacterManager.Instance.armorOption1 > 0)
					description += "\n"+Localization.Get("Health")+" +"+CharacterManager.Instance.armorOption1+"%";
				if(CharacterManager.Instance.armorOption2 > 0)
					description += "\n"+Localization.Get("Mana")+" +"+CharacterManager.Instance.armorOption2+"%";
			}
			break;
		case ITEMTYPE.HELMET:
			description += Localization.Get("Def")+" : "+itemInfoNow.data1;
			if(transform.parent.name != "UpgradeItem")
			{
				if(CharacterManager.Instance.helmetOption1 > 0)
					description += "\n"+Localization.Get("SkillAttack")+" +"+CharacterManager.Instance.helmetOption1+"%";
				if(CharacterManager.Instance.helmetOption2 > 0)
					description += "\n"+Localization.Get("DamageAbsorption")+" +"+CharacterManager.Instance.helmetOption2+"%";
			}
			break;
		case ITEMTYPE.PANTS:
			description += Localization.Get("Def")+" : "+itemInfoNow.data1;
			if(transform.parent.name != "UpgradeItem")
			{
				if(CharacterManager.Instance.pantsOption1 > 0)
					description += "\n"+Localization.Get("Knockback")+" +"+CharacterManager.Instance.pantsOption1+"%";
				if(CharacterManager.Instance.pantsOption2 > 0)
					description += "\n"+Localization.Get("SkillAttack")+" +"+CharacterManager.Instance.pantsOption2+"%";
			}
			break;
		case ITEMTYPE.SHIELD:
			description += Localization.Get("Def")+" : "+itemInfoNow.data1;
			if(transform.parent.name != "UpgradeItem")
			{
				if(CharacterManager.Instance.shieldOption1 > 0)
					description += "\n"+Localization.Get("CriticalChance")+" +"+CharacterManager.Instance.shieldOption1+"%";
				if(CharacterManager.Instance.shieldOption2 > 0)
					description += "\n"+Localization.Get("Mana")+" +"+CharacterManager.Instance.shieldOption2+"%";
			}
			break;
		case ITEMTYPE.SHOES:
			description += Localization.Get("Def")+" : "+itemInfoNow.data1;
			if(transform.parent.name != "UpgradeItem")
			{
				if(CharacterManager.Instance.shoesOption1 > 0)
					description += "\n"+Localization.Get("Health")+" +"+CharacterManager.Instance.shoesOption1+"%";
				if(CharacterManager.Instance.shoesOption2 > 0)
					description += "\n"+Localization.Get("DamageAbsorption")+" +"+CharacterManager.Instance.shoesOption2+"%";
			}
			break;
		case ITEMTYPE.GLOVES:
			description += Localization.Get("Def")+" : "+itemInfoNow.data1;
			if(transform.parent.name != "UpgradeItem")
			{
				if(CharacterManager.Instance.glovesOption1 > 0)
					description += "\n"+Localization.Get("Knockback")+" +"+CharacterManager.Instance.glovesOption1+"%";
				if(CharacterManager.Instance.glovesOption2 > 0)
					description += "\n"+Localization.Get("SkillAttack")+" +"+CharacterManager.Instance.glovesOption2+"%";
			}
			break;
		}
	}

	/// <summary>
	/// Adds an option to the current item of the selected slot. The cost is twice the price
	/// FindRequireMoney gives for the current ID, not ID+1. For example, if the helmet ID is 6 and
	/// FindRequireMoney(6) returns 300, SpendMoney is asked for 600. On success, CharacterManager
	/// changes the option, the select method redraws the text so the new option line appears, and
	/// the option sound plays.
	/// </summary>
	public void AddOption()
	{
		// Declared as long here, so the doubled price is passed to SpendMoney as a long.
		long	requireMoney = 0;
		int		ID = 0;

		switch(selectedType)
		{
		case "armor":
			ID = CharacterManager.Instance.GetArmorID();
			requireMoney = ShopManager.Instance.FindRequireMoney(ID) * 2;
			if(GameManager.Instance.SpendMoney(requireMoney) == true)
			{
				CharacterManager.Instance.AddOptionArmor(ID);
				// The redraw must come after AddOptionArmor so that SetDescription reads the
				// updated armorOption values.
				SelectArmor();
				SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_addoption_01");
			}
			break;
		case "helmet":
			ID = CharacterManager.Instance.GetHelmetID();
			requireMoney = ShopManager.Instance.FindRequireMoney(ID) * 2;
			if(GameManager.Instance.SpendMoney(requireMoney) == true)
			{
				CharacterManager.Instance.AddOptionHelmet(ID);
				SelectHelmet();
				SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_addoption_01");
			}
			break;
		case "pants":
			ID = CharacterManager.Instance.GetPantsID();
			requireMoney = ShopManager.Instance.FindRequireMoney(ID) * 2;
			if(GameManager.Instance.SpendMoney(requireMoney) == true)
			{
				CharacterManager.Instance.AddOptionPants(ID);
				SelectPants();
				SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_addoption_01");
			}
			break;
		case "gloves":
			ID = CharacterManager.Instance.GetGlovesID();
			requireMoney = ShopManager.Instance.FindRequireMoney(ID) * 2;
			if(GameManager.Instance.SpendMoney(requireMoney) == true)
			{
				CharacterManager.Instance.AddOptionGloves(ID);
				SelectGloves();
				SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_addoption_01");
			}
			break;
		case "shield":
			ID = CharacterManager.Instance.GetShieldID();
			requireMoney = ShopManager.Instance.FindRequireMoney(ID) * 2;
			if(GameManager.Instance.SpendMoney(requireMoney) == true)
			{
				CharacterManager.Instance.AddOptionShield(ID);
				SelectShield();
				SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_addoption_01");
			}
			break;
		case "shoes":
			ID = CharacterManager.Instance.GetShoesID();
			requireMoney = ShopManager.Instance.FindRequireMoney(ID) * 2;
			if(GameManager.Instance.SpendMoney(requireMoney) == true)
			{
				CharacterManager.Instance.AddOptionShoes(ID);
				SelectShoes();
				SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_addoption_01");
			}
			break;
		case "weapon":
			ID = CharacterManager.Instance.GetWeaponID();
			requireMoney = ShopManager.Instance.FindRequireMoney(ID) * 2;
			if(GameManager.Instance.SpendMoney(requireMoney) == true)
			{
				CharacterManager.Instance.AddOptionWeapon(ID);
				SelectWeapon();
				SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_addoption_01");
			}
			break;
		}

		// Runs after every call, whether or not money was spent or a case matched. It passes
		// AchievementsManager's current countAddOption to SocialManager.
		SocialManager.Instance.UnlockProgressOptionAchievements(AchievementsManager.Instance.countAddOption);
	}
	
	/// <summary>
	/// Gives other scripts access to the instance stored in Awake. It returns null until Awake has
	/// run.
	/// </summary>
	public static ItemTabManager Instance
	{
		get
		{
			return instance;
		}
	}
	
	/// <summary>
	/// Awake runs before any Start, so other scripts can use Instance from their own Start methods.
	/// </summary>
	void Awake()
	{
		instance = this;
	}
}
