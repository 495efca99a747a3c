/*
 * Drives the NGUI shop screen. Four tabs switch between matching panels. Refresh methods copy
 * state from CharacterManager and GameManager into labels, textures and buttons, which are found
 * by child name. Item lookups scan GameManager.Instance.itemArray in order by id or name, and a
 * slot's next upgrade is taken to be the item whose id is one higher, when IsSameType accepts it.
 * Monster entries are cloned from one prefab into a grid and found again by their clone name
 * "<id>(Clone)". Awake must run before other scripts use Instance, and potion prices can only be
 * read back once PotionUpdate has filled their labels.
 */
using UnityEngine;


public class ShopManager : MonoBehaviour 
{//This script controls all UI buttons and labels about shop
 //스크롤 뷰를 이용한 상점 및 UI 제어
	
	private static ShopManager instance;//singleton 사용
	public GameObject objShopUI;
	public GameObject objCharPanel;
	/// <summary>
	/// After ChangePanelForEndless, objCharPanel holds this same object.
	/// </summary>
	public GameObject objChar2Panel;//extra character panel for endless mode
	public GameObject objItemPanel;
	public GameObject objMonsterPanel;
   public GameObject objPotionPanel;

	public GameObject objCharTab;
	public GameObject objItemTab;
	public GameObject objMonsterTab;
   public GameObject objPotionTab;
	
	public GameObject gridMonster;
	public GameObject monsterPrefab;

	/// <summary>
	/// Last tab chosen: 0 character, 1 item, 2 potion, 3 monster, matching the ChangeTab cases.
	/// </summary>
	public int tabType;
	
	/// <summary>
	/// Tint for the selected tab button; disableColor tints the other three.
	/// </summary>
	Color activeColor = new Color32(83,167,171,255);
	Color disableColor = new Color32(98,95,95,255);
	/// <summary>
	/// Tint given to each earned level pip in CharacterUpdate.
	/// </summary>
	Color32 LvUpColor = new Color32(19,249,0,255);
	
	public static ShopManager Instance
	{//instance 반환 getter
		get { return instance; }
	}
	
	void Awake () 
	{//Initialize
		instance = this;
	}
	
	/// <summary>
	/// Initial fill: stat upgrade costs, equipped item textures, and weapon as the selected slot.
	/// SelectedItemUpdate plays its select sound only if the shop object is already active.
	/// </summary>
	void Start () {
	//게임이 실행될 때 ugui를 update한다.
		CharacterUpdate();
		ItemUpdate();
		SelectedItemUpdate("weapon");
		// Any system language other than English gets the pickupFont through LocalizeProceed.
		if(Application.systemLanguage.ToString() != "English"){	
			LocalizeProceed();
		}
	}
	
	void Update () {
	
	}
	
	public void ClickCharTab()
	{//페이지를 캐릭터 탭으로 바꿔준다.
		tabType = 0;
		ChangeTab(tabType);
	}
	
	public void ClickItemTab()
	{//페이지를 템탭으로 바꿔준다.
		tabType = 1;
		ChangeTab(tabType);
	}
	
	public void ClickMonsterTab()
	{//몬스터 페이지를 보여준다.
		tabType = 3;
		ChangeTab(tabType);
	}
	
	public void ClickPotionTab()
	{//포션 페이지를 보여준다.
		tabType = 2;
		ChangeTab(tabType);
	}
	
	/// <summary>
	/// Exactly one tab is tinted active and its panel shown. A value outside 0 to 3 matches no
	/// case, so the UI stays as it was, but the tab sound still plays. Once ChangePanelForEndless
	/// has run, objCharPanel is the endless panel.
	/// </summary>
	private void ChangeTab(int tab)
	{//인자에 따라 페이지를 변경해준다.
		switch(tab)
		{
			case 0:
				objCharTab.GetComponent<UISprite>().color = activeColor;
				objItemTab.GetComponent<UISprite>().color = disableColor;
				objMonsterTab.GetComponent<UISprite>().color = disableColor;
            objPotionTab.GetComponent<UISprite>().color = disableColor;
				
				objCharPanel.SetActive(true);
				objItemPanel.SetActive(false);
				objMonsterPanel.SetActive(false);
            objPotionPanel.SetActive(false);
				break;
				
			case 1:
				objCharTab.GetComponent<UISprite>().color = disableColor;
				objItemTab.GetComponent<UISprite>().color = activeColor;
				objMonsterTab.GetComponent<UISprite>().color = disableColor;
            objPotionTab.GetComponent<UISprite>().color = disableColor;
				
				objCharPanel.SetActive(false);
				objItemPanel.SetActive(true);
				objMonsterPanel.SetActive(false);
            objPotionPanel.SetActive(false);
				break;
				
			case 2:
				objCharTab.GetComponent<UISprite>().color = disableColor;
				objItemTab.GetComponent<UISprite>().color = disableColor;
				objMonsterTab.GetComponent<UISprite>().color = disableColor;
            objPotionTab.GetComponent<UISprite>().color = activeColor;
				
				objCharPanel.SetActive(false);
				objItemPanel.SetActive(false);
				objMonsterPanel.SetActive(false);
            objPotionPanel.SetActive(true);
				break;
				
			case 3:
				objCharTab.GetComponent<UISprite>().color = disableColor;
				objItemTab.GetComponent<UISprite>().color = disableColor;
				objMonsterTab.GetComponent<UISprite>().color = activeColor;
            objPotionTab.GetComponent<UISprite>().color = disableColor;
				
				objCharPanel.SetActive(false);
				objItemPanel.SetActive(false);
				objMonsterPanel.SetActive(true);
            objPotionPanel.SetActive(false);
				break;
		}
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01",false);
	}
	
	/// <summary>
	/// Builds one grid entry per monsterArray element by reconfiguring the shared prefab and
	/// cloning it, so each clone keeps the texture, price and name set in its own pass. Clones
	/// start with the monster picture and the button label hidden. Then every monster below the
	/// current level is shown with its buy button hidden, and the one after it is unlocked.
	/// Example: level 3 shows entries 0 to 2 and unlocks 1 to 3.
	/// </summary>
	public void InitMonster()
	{//몬스터를 초기화한다.
		int count = GameManager.Instance.monsterArray.Length;
	
		for(int i =0; i < count; i++)
		{
			// Edits the prefab asset itself, not a clone; the clone made at the end of the pass
			// copies these settings.
			GameObject mtex = monsterPrefab.transform.FindChild("MonsterTexture").gameObject;
			mtex.GetComponent<UITexture>().mainTexture = GameManager.Instance.monsterArray[i].texture1;
			mtex.SetActive(false);
			GameObject mprice = monsterPrefab.transform.FindChild("Money").gameObject;
			mprice = mprice.transform.FindChild("Label").gameObject;
			mprice.GetComponent<UILabel>().text = GameManager.Instance.monsterArray[i].up_money.ToString() + " G";
			GameObject locklabel = monsterPrefab.transform.FindChild("Button").gameObject;
			locklabel = locklabel.transform.FindChild("Label").gameObject;
			locklabel.SetActive(false);
			// Unity appends "(Clone)" to instantiated copies, so this name becomes "<id>(Clone)",
			// the key every later lookup in gridMonster uses.
			monsterPrefab.name = GameManager.Instance.monsterArray[i].id.ToString();
			NGUITools.AddChild(gridMonster,monsterPrefab);
		}
		for(int i=0; i < GameManager.Instance.GetMonsterLevel(); i++)
		{
			DisableUpButton(GameManager.Instance.monsterArray[i].id.ToString());
			EnableMonster(GameManager.Instance.monsterArray[i].id.ToString());
			// Keeps i+1 at most 29, so the unlock never reads past index 29 of monsterArray.
			if(i<29)
				UnlockMonster(GameManager.Instance.monsterArray[i+1].id.ToString());
			
		}
	}
	
	/// <summary>
	/// Each monster helper below finds its entry by clone name. Transform lookups return null for
	/// an unknown name, so reading .gameObject then throws.
	/// </summary>
	private void EnableUpButton(string id)
	{
		GameObject tar = gridMonster.transform.FindChild(id + "(Clone)").gameObject;
		GameObject tarbutton = tar.transform.FindChild("Button").gameObject;
		tarbutton.SetActive(true);
	}
	
	public void DisableUpButton(string id)
	{
		GameObject tar = gridMonster.transform.FindChild(id + "(Clone)").gameObject;
		GameObject tarbutton = tar.transform.FindChild("Button").gameObject;
		tarbutton.SetActive(false);
	}
	
	/// <summary>
	/// Shows the monster picture and hides the "Undefined" placeholder; DisableMonster does the
	/// reverse.
	/// </summary>
	public void EnableMonster(string id)//몬스터를 보이게 한다.
	{
		GameObject tar = gridMonster.transform.FindChild(id + "(Clone)").gameObject;
		GameObject tarm = tar.transform.FindChild("MonsterTexture").gameObject;
		tarm.SetActive(true);
		tarm = tar.transform.FindChild("Undefined").gameObject;
		tarm.SetActive(false);
	}
	
	private void DisableMonster(string id)
	{//몬스터를 비활성화시킨다.
		GameObject tar = gridMonster.transform.FindChild(id + "(Clone)").gameObject;
		GameObject tarm = tar.transform.FindChild("MonsterTexture").gameObject;
		tarm.SetActive(false);
		tarm = tar.transform.FindChild("Undefined").gameObject;
		tarm.SetActive(true);
	}
	
	/// <summary>
	/// Unlocked state: the button text is visible and the lock image "Texture" is hidden;
	/// LockMonster sets the opposite pair.
	/// </summary>
	public void UnlockMonster(string id)
	{//잠금 해제
		GameObject tar = gridMonster.transform.FindChild(id + "(Clone)").gameObject;
		GameObject btn = tar.transform.FindChild("Button").gameObject;
		GameObject tarlb = btn.transform.FindChild("Label").gameObject;
		tarlb.SetActive(true);
		GameObject tarlock = btn.transform.FindChild("Texture").gameObject;
		tarlock.SetActive(false);
		
	}
	
	private void LockMonster(string id)
	{//잠근다.
		GameObject tar = gridMonster.transform.FindChild(id + "(Clone)").gameObject;
		GameObject btn = tar.transform.FindChild("Button").gameObject;
		GameObject tarlb = btn.transform.FindChild("Label").gameObject;
		tarlb.SetActive(false);
		GameObject tarlock = btn.transform.FindChild("Texture").gameObject;
		tarlock.SetActive(true);
		
	}
	
	/// <summary>
	/// Resets the grid to a fresh start. Every entry gets its buy button, placeholder art and lock.
	/// Then the first monster is shown as owned and the second is unlocked. Needs monsterArray to
	/// hold at least two entries and InitMonster to have built the grid.
	/// </summary>
	public void MonsterInit()
	{//초기화한다.
		int count = GameManager.Instance.monsterArray.Length;
		for(int i=0;i<count;i++)
		{//다 잠근다.
			EnableUpButton(GameManager.Instance.monsterArray[i].id.ToString());
			DisableMonster(GameManager.Instance.monsterArray[i].id.ToString());
			LockMonster(GameManager.Instance.monsterArray[i].id.ToString());
		}
		DisableUpButton(GameManager.Instance.monsterArray[0].id.ToString());
		EnableMonster(GameManager.Instance.monsterArray[0].id.ToString());
		UnlockMonster(GameManager.Instance.monsterArray[1].id.ToString());
	}
	
	/// <summary>
	/// For each of the four stats, the cost label shows the charArray entry at stat+1 when stat+1
	/// is within GetMaxLevel(). At max level the cost reads "0" and the buy button is hidden.
	/// Example: Str 3 with max 10 reads charArray[4].strMoney; Str 10 reads "0". This method only
	/// hides buttons and only tints pips; pips above the stat value and hidden buttons are left as
	/// they are.
	/// </summary>
	public void CharacterUpdate()
	{//캐릭터의 정보를 현재 정보에 맞게 변경한다.
		int MaxLevel = CharacterManager.Instance.GetMaxLevel();
		GameObject Str = objCharPanel.transform.FindChild("strLabel").gameObject;
		GameObject Dex = objCharPanel.transform.FindChild("dexLabel").gameObject;
		GameObject Int = objCharPanel.transform.FindChild("intLabel").gameObject;
		GameObject Hp = objCharPanel.transform.FindChild("hpLabel").gameObject;
	
		GameObject StrMoney = Str.transform.FindChild("Money").gameObject;
		StrMoney = StrMoney.transform.FindChild("Label").gameObject;
		int nextLevel = CharacterManager.Instance.GetStr() +1;
			 
		if(nextLevel <= MaxLevel)
		{
			StrMoney.GetComponent<UILabel>().text = GameManager.Instance.charArray[nextLevel].strMoney.ToString();
		}
		else
		{
			StrMoney.GetComponent<UILabel>().text = "0";
			GameObject st = Str.transform.FindChild("Button").gameObject;
			st.SetActive(false);
		}
		GameObject DexMoney = Dex.transform.FindChild("Money").gameObject;
		DexMoney = DexMoney.transform.FindChild("Label").gameObject;
		nextLevel = CharacterManager.Instance.GetDex() +1;
		if(nextLevel <= MaxLevel)
		{
			DexMoney.GetComponent<UILabel>().text = GameManager.Instance.charArray[nextLevel].dexMoney.ToString();
		}
		else
		{
			DexMoney.GetComponent<UILabel>().text = "0";
			GameObject st = Dex.transform.FindChild("Button").gameObject;
			st.SetActive(false);
		}
		
		GameObject IntMoney = Int.transform.FindChild("Money").gameObject;
		IntMoney = IntMoney.transform.FindChild("Label").gameObject;
		nextLevel = CharacterManager.Instance.GetInt() + 1;
		if(nextLevel <= MaxLevel)
		{
			IntMoney.GetComponent<UILabel>().text = GameManager.Instance.charArray[nextLevel].intMoney.ToString();
		}
		else
		{		
			IntMoney.GetComponent<UILabel>().text = "0";
			GameObject st = Int.transform.FindChild("Button").gameObject;
			st.SetActive(false);
		}
		GameObject HpMoney = Hp.transform.FindChild("Money").gameObject;
		HpMoney = HpMoney.transform.FindChild("Label").gameObject;
		nextLevel = CharacterManager.Instance.GetEnd() + 1;
		if(nextLevel <= MaxLevel)
		{
			HpMoney.GetComponent<UILabel>().text  = GameManager.Instance.charArray[nextLevel].hpMoney.ToString();
		}
		else
		{
			HpMoney.GetComponent<UILabel>().text  = "0";
			GameObject st = Hp.transform.FindChild("Button").gameObject;
			st.SetActive(false);
		}
		
		// Pip names run from "1" up to the stat value, so a stat of 0 tints none and a stat of 4
		// tints "1" to "4".
		for(int i=0; i < CharacterManager.Instance.GetStr() ; i++)
		{
			StrMoney = Str.transform.FindChild((i+1).ToString()).gameObject;
			StrMoney.GetComponent<UISprite>().color = LvUpColor;
		}
		for(int i=0; i < CharacterManager.Instance.GetDex() ; i++)
		{
			StrMoney = Dex.transform.FindChild((i+1).ToString()).gameObject;
			StrMoney.GetComponent<UISprite>().color = LvUpColor;
		}
		for(int i=0; i < CharacterManager.Instance.GetInt() ; i++)
		{
			StrMoney = Int.transform.FindChild((i+1).ToString()).gameObject;
			StrMoney.GetComponent<UISprite>().color = LvUpColor;
		}
		for(int i=0; i < CharacterManager.Instance.GetEnd() ; i++)
		{
			StrMoney = Hp.transform.FindChild((i+1).ToString()).gameObject;
			StrMoney.GetComponent<UISprite>().color = LvUpColor;
		}
	}
	
	/// <summary>
	/// Clears the selection frame on every slot and puts it back on weapon.
	/// </summary>
	public void InitItemPanel()
	{//아이템 패널을 보여준다.
		GameObject selectedItem = objItemPanel.transform.FindChild("armorLabel").gameObject;
		selectedItem = selectedItem.transform.FindChild("SelectedBox").gameObject;
		selectedItem.SetActive(false);
		selectedItem = objItemPanel.transform.FindChild("helmetLabel").gameObject;
		selectedItem = selectedItem.transform.FindChild("SelectedBox").gameObject;
		selectedItem.SetActive(false);
		selectedItem = objItemPanel.transform.FindChild("pantsLabel").gameObject;
		selectedItem = selectedItem.transform.FindChild("SelectedBox").gameObject;
		selectedItem.SetActive(false);
		selectedItem = objItemPanel.transform.FindChild("glovesLabel").gameObject;
		selectedItem = selectedItem.transform.FindChild("SelectedBox").gameObject;
		selectedItem.SetActive(false);
		
		// Endless mode hides the pants slot and normal mode hides the gloves slot, the same split
		// ItemUpdate uses.
		if(GameManager.Instance.isEndlessMode)
		{
		   objItemPanel.transform.FindChild("pantsLabel").gameObject.SetActive(false);
		}
	    else
		{
		  objItemPanel.transform.FindChild("glovesLabel").gameObject.SetActive(false);
		}
		selectedItem = objItemPanel.transform.FindChild("shieldLabel").gameObject;
		selectedItem = selectedItem.transform.FindChild("SelectedBox").gameObject;
		selectedItem.SetActive(false);
		selectedItem = objItemPanel.transform.FindChild("shoesLabel").gameObject;
		selectedItem = selectedItem.transform.FindChild("SelectedBox").gameObject;
		selectedItem.SetActive(false);
		selectedItem = objItemPanel.transform.FindChild("weaponLabel").gameObject;
		selectedItem = selectedItem.transform.FindChild("SelectedBox").gameObject;
		selectedItem.SetActive(true);
		
		
	}
	
	/// <summary>
	/// Scans in order by id and returns null when no item matches, which leaves the target
	/// UITexture empty.
	/// </summary>
	public Texture FindItemTexture(int id)
	{//사용할 아이템 텍스쳐 리턴
		int count = GameManager.Instance.itemArray.Length;
		for(int i=0; i< count;i++)
		{
			if(id == GameManager.Instance.itemArray[i].id)
				return GameManager.Instance.itemArray[i].itemTexture;
		}
		return null;
	}
	

    /// <summary>
    /// Looks up both ids in one pass. The starting values 98 and 99 differ, so two ids that are
    /// never found compare unequal and the method returns false. The loop stops early once type1
    /// and type2 have both moved off their starting values. Normal mode requires both type and
    /// subtype to match; endless mode compares type only.
    /// </summary>
    public bool IsSameType(int id1,int id2)
    {//장비 착용시 같은 장비인지 확인 id에 아이템 id가 들어감.
        int count = GameManager.Instance.itemArray.Length;
        int type1 = 98;
        int type2 = 99;
        int subtype1 = 98;
        int subtype2 = 99;

        for (int i = 0; i < count; i++)
        {
            if (id1 == GameManager.Instance.itemArray[i].id)
            {
                type1 = GameManager.Instance.itemArray[i].type;
                subtype1 = GameManager.Instance.itemArray[i].subtype;
            }
            if (id2 == GameManager.Instance.itemArray[i].id)
            {
                type2 = GameManager.Instance.itemArray[i].type;
                subtype2 = GameManager.Instance.itemArray[i].subtype;
            }
            if (type1 != 98 && type2 != 99)
                break;
        }
        if (!GameManager.Instance.isEndlessMode)
        {
            if (type1 == type2 && subtype1 == subtype2)
            {
                return true;
            }
            else
                return false;
        }
        else
        {
            if (type1 == type2)
                return true;

            return false;
        }
    }
	
	/// <summary>
	/// Price of the item with this id, or 0 if no item has it.
	/// </summary>
	public int FindRequireMoney(int id)
	{//업그레이드 시 필요한 돈을 리턴한다.
		int count = GameManager.Instance.itemArray.Length;
		for(int i=0; i< count;i++)
		{
			if(id == GameManager.Instance.itemArray[i].id)
				return GameManager.Instance.itemArray[i].price;
		}
		return 0;
	}
	
	/// <summary>
	/// First item whose name equals the argument; otherwise a newly constructed default ITEM.
	/// </summary>
	public ITEM FindItem(string name)
	{//이름에 따른 구조체를 반환한다.
		int count = GameManager.Instance.itemArray.Length;
		for(int i=0; i < count; i++)
		{
			if(name == GameManager.Instance.itemArray[i].name)
				return GameManager.Instance.itemArray[i];
		}
		return new ITEM();
	}
	
	/// <summary>
	/// Puts every slot's equipped item texture onto the item panel: pants in normal mode, gloves in
	/// endless mode.
	/// </summary>
	public void ItemUpdate()
	{//캐릭터 슬롯에 아이템을 알맞게 착용시킨다.
		
		GameObject tar = objItemPanel.transform.FindChild("armorLabel").gameObject;
		tar = tar.transform.FindChild("Texture").gameObject;		
		tar.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.armorID);	
		
		tar = objItemPanel.transform.FindChild("helmetLabel").gameObject;
		tar = tar.transform.FindChild("Texture").gameObject;		
		tar.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.helmetID);
		
		if(!GameManager.Instance.isEndlessMode)
		{
		   	tar = objItemPanel.transform.FindChild("pantsLabel").gameObject;
		   	tar = tar.transform.FindChild("Texture").gameObject;		
		   	tar.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.pantsID);
		}
		else
		{
		  	tar = objItemPanel.transform.FindChild("glovesLabel").gameObject;
		   	tar = tar.transform.FindChild("Texture").gameObject;		
		   	tar.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.glovesID);
		}
		
		tar = objItemPanel.transform.FindChild("shoesLabel").gameObject;
		tar = tar.transform.FindChild("Texture").gameObject;		
		tar.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.shoesID);
		
		tar = objItemPanel.transform.FindChild("shieldLabel").gameObject;
		tar = tar.transform.FindChild("Texture").gameObject;		
		tar.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.shieldID);
		
		tar = objItemPanel.transform.FindChild("weaponLabel").gameObject;
		tar = tar.transform.FindChild("Texture").gameObject;		
		tar.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.weaponID);
	}

	/// <summary>
	/// Shows the chosen slot's equipped item and, as its upgrade, the item with the next id if
	/// IsSameType accepts it. Example: weapon 205 checks 206. A match shows 206's texture and its
	/// price, so 12000 reads "12,000 G". Otherwise the upgrade texture is cleared and the cost
	/// reads "0 G". An unlisted type string changes none of the three targets.
	/// </summary>
	public void SelectedItemUpdate(string type)
	{//선택한 슬롯에 따라 아이템 정보를 갱신한다.
		GameObject selectedItem = objItemPanel.transform.FindChild("SelectedItem").gameObject;
		selectedItem = selectedItem.transform.FindChild("Texture").gameObject;		
		GameObject upgradeItem = objItemPanel.transform.FindChild("UpgradeItem").gameObject;
		upgradeItem = upgradeItem.transform.FindChild("Texture").gameObject;		
		GameObject Money = objItemPanel.transform.FindChild("Money").gameObject;
		Money = Money.transform.FindChild("Label").gameObject;
		switch(type)
		{
			case "armor":
				selectedItem.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.armorID);
            if (IsSameType(CharacterManager.Instance.armorID, CharacterManager.Instance.armorID + 1))
            {
					upgradeItem.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.armorID+1);
					Money.GetComponent<UILabel>().text = string.Format("{0:#,###} G",FindRequireMoney(CharacterManager.Instance.armorID+1));
				}
				else
				{
					upgradeItem.GetComponent<UITexture>().mainTexture = null;
					Money.GetComponent<UILabel>().text = "0 G";
				}
				break;
				
			case "helmet":
				selectedItem.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.helmetID);				
				
				if(IsSameType(CharacterManager.Instance.helmetID,CharacterManager.Instance.helmetID+1))
				{
					upgradeItem.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.helmetID+1);
					Money.GetComponent<UILabel>().text = string.Format("{0:#,###} G",FindRequireMoney(CharacterManager.Instance.helmetID+1));
				}
				else
				{
					upgradeItem.GetComponent<UITexture>().mainTexture = null;
					Money.GetComponent<UILabel>().text = "0 G";
				}
				break;
				
			case "pants":
				selectedItem.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.pantsID);
                // targetId is scoped to the whole switch block, so the gloves case assigns it
                // without declaring it again.
                int targetId = CharacterManager.Instance.pantsID;
				
				if(IsSameType(targetId,targetId+1))
				{
					upgradeItem.GetComponent<UITexture>().mainTexture = FindItemTexture(targetId+1);
					Money.GetComponent<UILabel>().text = string.Format("{0:#,###} G",FindRequireMoney(targetId+1));
				}
				else
				{
					upgradeItem.GetComponent<UITexture>().mainTexture = null;
					Money.GetComponent<UILabel>().text = "0 G";
				}
				break;
				
			case "gloves":
				selectedItem.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.glovesID);
                targetId = CharacterManager.Instance.glovesID;
				
				if(IsSameType(targetId,targetId+1))
				{
					upgradeItem.GetComponent<UITexture>().mainTexture = FindItemTexture(targetId+1);
					Money.GetComponent<UILabel>().text = string.Format("{0:#,###} G",FindRequireMoney(targetId+1));
				}
				else
				{
					upgradeItem.GetComponent<UITexture>().mainTexture = null;
					Money.GetComponent<UILabel>().text = "0 G";
				}
				break;
				
			case "shield":
				selectedItem.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.shieldID);
				
				if(IsSameType(CharacterManager.Instance.shieldID,CharacterManager.Instance.shieldID+1))
				{
					upgradeItem.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.shieldID+1);
					Money.GetComponent<UILabel>().text = string.Format("{0:#,###} G",FindRequireMoney(CharacterManager.Instance.shieldID+1));
				}
				else
				{
					upgradeItem.GetComponent<UITexture>().mainTexture = null;
					Money.GetComponent<UILabel>().text = "0 G";
				}
				break;
				
			case "shoes":
				selectedItem.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.shoesID);
				if(IsSameType(CharacterManager.Instance.shoesID,CharacterManager.Instance.shoesID+1))
				{
					upgradeItem.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.shoesID+1);
					Money.GetComponent<UILabel>().text = string.Format("{0:#,###} G",FindRequireMoney(CharacterManager.Instance.shoesID+1));
				}
				else
				{
					upgradeItem.GetComponent<UITexture>().mainTexture = null;
					Money.GetComponent<UILabel>().text = "0 G";
				}
				break;
				
			case "weapon":
				selectedItem.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.weaponID);
				if(IsSameType(CharacterManager.Instance.weaponID,CharacterManager.Instance.weaponID+1))
				{
					upgradeItem.GetComponent<UITexture>().mainTexture = FindItemTexture(CharacterManager.Instance.weaponID+1);
					Money.GetComponent<UILabel>().text = string.Format("{0:#,###} G",FindRequireMoney(CharacterManager.Instance.weaponID+1));
				}
				else
				{
					upgradeItem.GetComponent<UITexture>().mainTexture = null;
					Money.GetComponent<UILabel>().text = "0 G";
				}
				break;
		}
		// Plays the sound only while the shop object is active, so refreshes made while it is
		// hidden stay silent.
		if(GameManager.Instance.objShop.activeSelf)
			SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_item_select_01",false);
	}
	
    /// <summary>
    /// Writes the HP and mana potion counts into their labels, then parses them back to set prices
    /// of 3 per HP potion and 2 per mana potion. Example: 4 HP potions give a price of "12".
    /// </summary>
    public void PotionUpdate()
    {//포션 가격을 초기화한다.
        GameObject HpPotion = objPotionPanel.transform.FindChild("hpLabel").gameObject;
        GameObject ManaPotion = objPotionPanel.transform.FindChild("manaLabel").gameObject;
        GameObject lbl = HpPotion.transform.FindChild("HPPotion").FindChild("Label").gameObject;
        lbl.GetComponent<UILabel>().text = CharacterManager.Instance.GetHPPotion().ToString();
        lbl = ManaPotion.transform.FindChild("ManaPotion").FindChild("Label").gameObject;
        lbl.GetComponent<UILabel>().text = CharacterManager.Instance.GetManaPotion().ToString();

        lbl = HpPotion.transform.FindChild("HPPotion").FindChild("Label").gameObject;
        int val = int.Parse(lbl.GetComponent<UILabel>().text);
        lbl = HpPotion.transform.FindChild("Money").FindChild("Label").gameObject;
        lbl.GetComponent<UILabel>().text = (val * 3).ToString();
        lbl = ManaPotion.transform.FindChild("ManaPotion").FindChild("Label").gameObject;
        int val2 = int.Parse(lbl.GetComponent<UILabel>().text);
        lbl = ManaPotion.transform.FindChild("Money").FindChild("Label").gameObject;
        lbl.GetComponent<UILabel>().text = (val2 * 2).ToString();
    }
	
    /// <summary>
    /// Parses the price text that PotionUpdate wrote; int.Parse throws if the label holds anything
    /// but an integer.
    /// </summary>
    public int GetRequiredGemHPPotion()
    {//HP포션을 구매하기 위한 돈을 리턴한다.
        GameObject HpPotion = objPotionPanel.transform.FindChild("hpLabel").gameObject;
        GameObject money = HpPotion.transform.FindChild("Money").FindChild("Label").gameObject;
        return int.Parse(money.GetComponent<UILabel>().text);
    }
	
    /// <summary>
    /// Reads the mana price label the same way as the HP one, with the same parsing rule.
    /// </summary>
    public int GetRequiredGemManaPotion()
    {//MP포션 구매에 필요한 돈을 리턴한다.
        GameObject ManaPotion = objPotionPanel.transform.FindChild("manaLabel").gameObject;
        GameObject money = ManaPotion.transform.FindChild("Money").FindChild("Label").gameObject;
        return int.Parse(money.GetComponent<UILabel>().text);
    }

    /// <summary>
    /// Hides the normal panel, shows the endless one, and points objCharPanel at it, so later
    /// CharacterUpdate and ChangeTab calls work on the endless panel. The reference to the original
    /// panel is not kept.
    /// </summary>
    public void ChangePanelForEndless()
    {//엔드리스 모드에서는 캐릭터 패널을 교체한다.
        objCharPanel.SetActive(false);
        objChar2Panel.SetActive(true);
        objCharPanel = objChar2Panel;
    }
	
    /// <summary>
    /// Sets pickupFont on the item info label and on the four stat labels of objChar2Panel. It uses
    /// objChar2Panel directly rather than going through objCharPanel.
    /// </summary>
    void LocalizeProceed()
    {//현지화 폰트를 적용한다.

        objItemPanel.transform.FindChild("ItemInfo").FindChild("Label").GetComponent<UILabel>().trueTypeFont = GameManager.Instance.pickupFont;

        objChar2Panel.transform.FindChild("strLabel").GetComponent<UILabel>().trueTypeFont = GameManager.Instance.pickupFont;
        objChar2Panel.transform.FindChild("intLabel").GetComponent<UILabel>().trueTypeFont = GameManager.Instance.pickupFont;
        objChar2Panel.transform.FindChild("hpLabel").GetComponent<UILabel>().trueTypeFont = GameManager.Instance.pickupFont;
        objChar2Panel.transform.FindChild("dexLabel").GetComponent<UILabel>().trueTypeFont = GameManager.Instance.pickupFont;
    }
	
    public void SetItemInfo(string infoText)
    {//아이템에 관한 정보를 업데이트 해준다.
        objItemPanel.transform.FindChild("ItemInfo").FindChild("Label").GetComponent<UILabel>().text = infoText;
    }
	
    /// <summary>
    /// The cost label uses the equipped item's own price doubled, computed as a long. Example: a
    /// price of 5000 shows "10,000 G". An unlisted type leaves ID at 0, and the price for id 0 is
    /// looked up.
    /// </summary>
    public void SelectedOptionMoney(string type)
    {//업그레이드 시 필요한 돈을 업데이트해준다.
        GameObject option = objItemPanel.transform.FindChild("OptionMoney").gameObject;
        option = option.transform.FindChild("Label").gameObject;
        int ID = 0;
        long reqMoney = 0;
        switch (type)
        {
            case "armor":
                ID = CharacterManager.Instance.GetArmorID();
                break;
            case "helmet":
                ID = CharacterManager.Instance.GetHelmetID();
                break;
            case "pants":
                ID = CharacterManager.Instance.GetPantsID();
                break;
            case "gloves":
                ID = CharacterManager.Instance.GetGlovesID();
                break;
            case "shield":
                ID = CharacterManager.Instance.GetShieldID();
                break;
            case "shoes":
                ID = CharacterManager.Instance.GetShoesID();
                break;
            case "weapon":
                ID = CharacterManager.Instance.GetWeaponID();
                break;
        }
        reqMoney = Instance.FindRequireMoney(ID) * 2L;
 
        option.GetComponent<UILabel>().text = string.Format("{0:#,###} G",reqMoney);
    }
	
}
