/*
 * Runs the player character as a state machine (IDLE, RUN, ATTACK, DEAD) stepped in Update, along
 * with its combat formulas, skills, potions, shop stat upgrades and equipment options. While
 * running, Update looks for the live monster with the smallest x within 100 units; finding one
 * stops the scroll and switches to ATTACK, and losing it resumes RUN. Stat levels index
 * GameManager.charArray, and item stats come from GameManager.FindItem. Changes to HP, MP, gems,
 * keys and potions are followed by Refresh, which clamps HP and MP, redraws the HUD and saves
 * current HP and MP. LoadData fills every field from saves.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterManager : MonoBehaviour 
{
	public enum CharState
	{
		IDLE,
		RUN,
		ATTACK,
		DEAD,
	};

	private static CharacterManager instance;

	public static CharacterManager Instance
	{
		get
		{
			return instance;
		}
	}

	/// <summary>
	/// Starts IDLE. Only RUN and ATTACK make Update seek and hit targets. DEAD makes Hit, skills,
	/// potion clicks, HealHP and OnPressGo return early, and Stop keeps it.
	/// </summary>
	private CharState charState = CharState.IDLE;

	// 말풍선 (자식 "text" UILabel)
	public GameObject objCharacterDialogue;

	// 장착 아이템
	public int weaponID;
	public int armorID;
	public int helmetID;
	public int pantsID;
	public int shieldID;
	public int shoesID;
	public int glovesID;

	// 아이템 옵션 (%)
	public int weaponOption1; // knockback
	public int weaponOption2; // critical
	public int armorOption1; // health
	public int armorOption2; // mana
	public int helmetOption1; // skill attack
	public int helmetOption2; // damage absorption
	public int pantsOption1; // knockback
	public int pantsOption2; // skill attack
	public int shieldOption1; // critical
	public int shieldOption2; // mana
	public int shoesOption1; // health
	public int shoesOption2; // damage absorption
	public int glovesOption1; // knockback
	public int glovesOption2; // skill attack

	/// <summary>
	/// Stat levels are indexes into GameManager.charArray; StatUp raises them only up to
	/// GetMaxLevel.
	/// </summary>
	private int strLv;
	private int dexLv;
	private int intLv;
	private int endLv;

	/// <summary>
	/// Saved under the keys gem, key, hpPotion and manaPotion.
	/// </summary>
	private int gem;
	private int key;
	private int hpPotion;
	private int manaPotion;

	/// <summary>
	/// Refresh keeps the current values within 0..max.
	/// </summary>
	private int curHp;
	private int hpMax;
	private int curMp;
	private int mpMax;

	/// <summary>
	/// attackTime counts seconds since the last swing. dialogueTime counts seconds run without a
	/// target and resets at 15 s and on Go.
	/// </summary>
	private float attackTime;
	private float dialogueTime;

	void Awake () 
	{
		instance = this;
	}

	void Start () 
	{
		HideDialogue();
	}

	void Update () 
	{
		GameManager gm = GameManager.Instance;

		// 출발 전(상점 버튼이 보일 때) 상점 튜토리얼
		if (charState == CharState.IDLE && gm.GetState() == GameManager.GameState.PLAY)
		{
			CheckTutorial(gm);
		}

		// Past the tutorial check, only a running or attacking character goes on.
		if (charState != CharState.RUN && charState != CharState.ATTACK)
		{
			return;
		}

		MonsterManager target = FindTarget();

		if (target == null)
		{
			// The target died or left range mid-fight, so running and scrolling resume.
			if (charState == CharState.ATTACK)
			{
				charState = CharState.RUN;
				gm.SetScroll(true);
			}

			// 달리는 중 가끔 혼잣말
			dialogueTime += Time.deltaTime;

			// Every 15 s of running without a target shows a line, which HideDialogue removes 3 s
			// later.
			if (dialogueTime >= 15f)
			{
				dialogueTime = 0;
				ShowDialogue();
			}

			return;
		}

		// Seconds between swings come from the DEX level's speed. For example, speed 20 gives 10 /
		// 20 = 0.5 s, so a higher speed means faster attacks.
		float interval = 10f / gm.charArray[dexLv].speed;

		if (charState == CharState.RUN)
		{
			charState = CharState.ATTACK;
			gm.SetScroll(false);
			// Setting attackTime to a full interval makes the first swing land on the first PLAY
			// frame in ATTACK instead of after a wait.
			attackTime = interval;
		}

		// Outside PLAY the character stays in ATTACK without swinging or counting time.
		if (gm.GetState() != GameManager.GameState.PLAY)
		{
			return;
		}

		attackTime += Time.deltaTime;

		if (attackTime >= interval)
		{
			attackTime = 0;
			Attack(target);
		}
	}

	// 사정거리 안의 가장 앞쪽 몬스터
	MonsterManager FindTarget()
	{
		MonsterManager target = null;
		float x = transform.localPosition.x;

		// Searches every transform under stagePool, nested ones included, but only those named
		// "Monster(Clone)".
		foreach (Transform obj in GameManager.Instance.stagePool.GetComponentsInChildren<Transform>())
		{
			if (obj.name != "Monster(Clone)")
			{
				continue;
			}

			MonsterManager mon = obj.GetComponent<MonsterManager>();
			float dist = obj.localPosition.x - x;

			// Dead monsters are skipped, and range is strictly inside ±100 of the character's x.
			if (mon.GetState() == MonsterManager.MonState.DEAD || dist >= 100 || dist <= -100)
			{
				continue;
			}

			// Among the monsters in range, the smallest x wins.
			if (target == null || obj.localPosition.x < target.transform.localPosition.x)
			{
				target = mon;
			}
		}

		return target;
	}

	void Attack(MonsterManager mon)
	{
		GameManager gm = GameManager.Instance;
		ArtifactAbility ab = gm.artifactAbility;
		ITEM weapon = gm.FindItem(weaponID);

		// The roll covers data1..data2 inclusive, plus the STR level's p_atk. For example, a roll
		// of 7 with p_atk 3 gives 10; with meleeAttackRate 20 that is 10 * 120 / 100 = 12, and
		// against p_def 4 the result is 8. The integer result is never below 1.
		int dmg = Random.Range(weapon.data1, weapon.data2 + 1) + gm.charArray[strLv].p_atk;
		dmg = Mathf.Max(1, dmg * (100 + ab.meleeAttackRate) / 100 - mon.monData.p_def);

		// Both chances add the artifact rate to the matching item options.
		bool bCritical = gm.IsChance(ab.criticalRate + weaponOption2 + shieldOption1);
		bool bKnockback = gm.IsChance(ab.kockbackRate + weaponOption1 + pantsOption1 + glovesOption1);

		if (bCritical)
		{
			// A critical doubles the damage after defence has been taken off.
			dmg *= 2;
			gm.Shake();

			// The critical-knockback artifact is rolled only when knockback didn't already hit, so
			// its effect shows only when it changes the outcome.
			if (!bKnockback && gm.IsChance(ab.chanceCriticalKnockback))
			{
				bKnockback = true;
				UseArtifact(18);
			}
		}

		// The position is read before Damage; the candle drop below uses this spot.
		Vector3 pos = mon.transform.localPosition;
		mon.Damage(dmg, bCritical, bKnockback);

		// 폭발: 주변 몬스터에게 마법 피해
		if (gm.IsChance(ab.chanceExplosion))
		{
			UseArtifact(20);

			// The loop runs over a copy, so the strikes can't change the collection that
			// GetExplosionTargetMonster returned while it is being walked.
			foreach (GameObject obj in new List<GameObject>(gm.GetExplosionTargetMonster(mon.gameObject)))
			{
				Strike(obj, GetMagicAttack());
			}
		}

		// Each recovery effect is rolled on its own, so one swing can trigger several.
		if (gm.IsChance(ab.chanceManaRecover))
		{
			UseArtifact(11);
			HealMana(ab.rateManaRecover);
		}

		if (gm.IsChance(ab.chanceHPRecover))
		{
			UseArtifact(16);
			HealHP(ab.rateHPRecover);
		}

		if (gm.IsChance(ab.chanceManaPotionRecover))
		{
			UseArtifact(17);
			gm.PickupManaPotion(pos);
			AchievementsManager.Instance.AddCandle();
		}
	}

	// 스킬/폭발 한 대: 몬스터는 마법 피해, 장식은 부순다
	void Strike(GameObject obj, int atk)
	{
		// Anything without a MonsterManager is taken to carry a DecoManager.
		MonsterManager mon = obj.GetComponent<MonsterManager>();

		if (mon == null)
		{
			obj.GetComponent<DecoManager>().BreakDeco();
		}
		else
		{
			// Magic damage is atk minus m_def, at least 1, and never critical or knocking back.
			mon.Damage(Mathf.Max(1, atk - mon.monData.m_def), false, false);
		}
	}

	public void Hit(int atk)
	{
		if (charState == CharState.DEAD)
		{
			return;
		}

		GameManager gm = GameManager.Instance;

		// The protect artifact cancels the whole hit before any damage or vibration.
		if (gm.IsChance(gm.artifactAbility.chanceProtect))
		{
			UseArtifact(13);
			return;
		}

		// Defence sums data1 of the six non-weapon slots.
		int def = gm.FindItem(armorID).data1 + gm.FindItem(helmetID).data1 + gm.FindItem(pantsID).data1
			+ gm.FindItem(glovesID).data1 + gm.FindItem(shieldID).data1 + gm.FindItem(shoesID).data1;
		// Example: atk 30 against def 10, with defenceRate 10 and helmetOption2 5, gives 20 * 85 /
		// 100 = 17. If def exceeds atk the product goes negative, and the result becomes 1.
		int dmg = Mathf.Max(1, (atk - def) * (100 - gm.artifactAbility.defenceRate - helmetOption2 - shoesOption2) / 100);

		curHp -= dmg;
		gm.PickupDamage(dmg, gameObject);
		gm.Vibrate();

		// Death stops the scroll, records the death and saves everything before the game-over
		// screen.
		if (curHp <= 0)
		{
			curHp = 0;
			charState = CharState.DEAD;
			HideDialogue();
			gm.SetScroll(false);
			gm.AddDeath();

			if (!gm.HaveDeathArtifact())
			{
				gm.SetDeathArtifact();
			}

			// Refresh saves curHp as 0, and LoadData refills a zero HP on the next load.
			Refresh();
			SaveCharacterAll();
			SaveItemAll();
			gm.GameOverSetData();
			return;
		}

		// This tip shows below 30% HP with a potion in hand. For hpMax 100 it shows at curHp 29 or
		// lower, since 29 * 10 < 300.
		if (gm.tutorialTipPotion == 0 && hpPotion > 0 && curHp * 10 < hpMax * 3)
		{
			gm.ActiveTutorialTipPotion();
		}

		Refresh();
	}

	void CheckTutorial(GameManager gm)
	{
		// The STR tutorial comes first, when the next level is affordable. Otherwise the item
		// tutorial shows when the next weapon id is affordable and ShopManager reports it as the
		// same type.
		if (gm.tutorialCharacter == 0 && strLv < GetMaxLevel() && gm.CheckMoney(gm.charArray[strLv + 1].strMoney))
		{
			gm.ActiveTutorialCharacter();
		}
		else if (gm.tutorialItem == 0 && gm.CheckMoney(ShopManager.Instance.FindRequireMoney(weaponID + 1))
			&& ShopManager.Instance.IsSameType(weaponID, weaponID + 1))
		{
			gm.ActiveTutorialItem();
		}
	}

	public CharState GetState()
	{
		return charState;
	}

	public void OnPressGo()
	{
		if (charState == CharState.DEAD)
		{
			return;
		}

		// Shop and Go close before PLAY and scrolling start, and the no-target timer restarts.
		GameManager.Instance.CloseGoAndShop();
		GameManager.Instance.SetState(GameManager.GameState.PLAY);
		GameManager.Instance.SetScroll(true);
		charState = CharState.RUN;
		dialogueTime = 0;

		// 출발하면 이어하기(Continue)/재시도 가 이 게임을 이어간다
		EncryptedPlayerPrefs.SetString("GameState", "continue");

		if (GameManager.Instance.tutorialStart == 0)
		{
			GameManager.Instance.ActiveTutorialStart();
		}
		else if (GameManager.Instance.tutorialTipTooltip == 0)
		{
			GameManager.Instance.ActiveTutorialTipTooltip();
		}
	}

	public void Stop()
	{
		// DEAD is kept, so stopping never revives the character.
		if (charState != CharState.DEAD)
		{
			charState = CharState.IDLE;
		}

		GameManager.Instance.SetScroll(false);
		HideDialogue();
	}

	void ShowDialogue()
	{
		objCharacterDialogue.transform.FindChild("text").GetComponent<UILabel>().text = GameManager.Instance.PickupDialogue();
		objCharacterDialogue.SetActive(true);
		// Showing again restarts the 3 s hide timer instead of adding a second one.
		CancelInvoke("HideDialogue");
		Invoke("HideDialogue", 3f);
	}

	void HideDialogue()
	{
		objCharacterDialogue.SetActive(false);
	}

	#region Skill

	public void SkillAttack(int type)
	{// 칼춤
		UseSkill(20, 1f);
	}

	public void SkillAttack2(int type)
	{// 집중 화염
		UseSkill(30, 1.5f);
	}

	/// <summary>
	/// Mana is taken only after the state, mana and target checks pass, so a cast with no targets
	/// is free.
	/// </summary>
	void UseSkill(int cost, float rate)
	{
		GameManager gm = GameManager.Instance;

		if (charState == CharState.DEAD || gm.GetState() != GameManager.GameState.PLAY)
		{
			return;
		}

		if (curMp < cost)
		{
			gm.DisplayError(Localization.Get("NoMana"));
			return;
		}

		List<GameObject> targets = new List<GameObject>(gm.GetSkillTargetMonster());

		if (targets.Count == 0)
		{
			return;
		}

		curMp -= cost;

		// 추가 스킬 (파괴자의 마법서)
		int count = 1;

		// Each extra cast is another pass over every target. For example, numAddSkill 2 gives 3
		// passes.
		if (gm.IsChance(gm.artifactAbility.chanceAddSkill))
		{
			UseArtifact(15);
			count += gm.artifactAbility.numAddSkill;
		}

		// Magic attack is scaled by the skill rate and truncated. For example, 40 * 1.5 = 60.
		int atk = (int)(GetMagicAttack() * rate);

		for (int i = 0; i < count; i++)
		{
			foreach (GameObject obj in targets)
			{
				Strike(obj, atk);
			}
		}

		// 공중부양 (은둔의 마법서): 띄운 몬스터를 연속으로 때린다
		if (gm.IsChance(gm.artifactAbility.chanceAirSkill))
		{
			UseArtifact(14);

			if (gm.tutorialTipAir == 0)
			{
				gm.ActiveTutorialTipAir();
			}

			// The air effect strikes every target once more, with a combo display per hit.
			foreach (GameObject obj in targets)
			{
				Strike(obj, atk);
				gm.DisplayHitCombo();
			}

			if (!gm.HaveTechnicArtifact())
			{
				gm.SetTechicArtifact();
			}
		}

		AchievementsManager.Instance.AddSkill();
		Refresh();
	}

	// 장착한 유물이 발동: 효과 표시, 첫 발동에 유물 능력 팁
	void UseArtifact(int num)
	{
		GameManager.Instance.PlayEffectUseArtifact(num);

		if (GameManager.Instance.tutorialTipAbility == 0)
		{
			GameManager.Instance.ActiveTutorialTipAbility();
		}
	}

	public int GetMagicAttack()
	{
		// Rate is 100 plus the three skill-attack options and the artifact rate. For example,
		// m_atk 40 with 5 + 0 + 3 + 12 gives 40 * 120 / 100 = 48.
		int rate = 100 + helmetOption1 + pantsOption2 + glovesOption2 + GameManager.Instance.artifactAbility.skillAttackRate;
		return GameManager.Instance.charArray[intLv].m_atk * rate / 100;
	}

	#endregion

	#region Potion

	public void ClickHPPotion()
	{
		if (charState == CharState.DEAD || GameManager.Instance.GetState() != GameManager.GameState.PLAY)
		{
			return;
		}

		// With no potion the buy prompt opens. At full HP the click does nothing, so no potion is
		// used.
		if (hpPotion <= 0)
		{
			GameManager.Instance.ActiveBuyPotion();
			return;
		}

		if (curHp >= hpMax)
		{
			return;
		}

		AddHPPotion(-1);
		// Heals artifactAbility.hpRecoveRate percent of max HP.
		HealHP(GameManager.Instance.artifactAbility.hpRecoveRate);

		if (!GameManager.Instance.HavePotionArtifact())
		{
			GameManager.Instance.CheckPotionArtifact();
		}
	}

	public void ClickManaPotion()
	{
		if (charState == CharState.DEAD || GameManager.Instance.GetState() != GameManager.GameState.PLAY)
		{
			return;
		}

		// With no potion or full mana the click returns without a message.
		if (manaPotion <= 0 || curMp >= mpMax)
		{
			return;
		}

		// 기본 50%, 마나 물약 유물이 있으면 +30%
		AddManaPotion(-1);
		HealMana(50 + GameManager.Instance.artifactAbility.manaRecoverRate);
	}

	public void HealHP(int percent)
	{
		if (charState == CharState.DEAD)
		{
			return;
		}

		// The heal is a percent of max in integer steps: hpMax 150 at 30% adds 45. Refresh cuts
		// any overheal back to hpMax.
		curHp += hpMax * percent / 100;
		Refresh();
	}

	public void HealMana(int percent)
	{
		curMp += mpMax * percent / 100;
		Refresh();
	}

	public int GetHPPotion()
	{
		return hpPotion;
	}

	public int GetManaPotion()
	{
		return manaPotion;
	}

	public void SetHPPotion(int num)
	{
		hpPotion = num;
		SaveItem("hpPotion", hpPotion);
		Refresh();
	}

	public void SetManaPotion(int num)
	{
		manaPotion = num;
		SaveItem("manaPotion", manaPotion);
		Refresh();
	}

	public void AddHPPotion(int num)
	{
		SetHPPotion(hpPotion + num);
	}

	public void AddManaPotion(int num)
	{
		SetManaPotion(manaPotion + num);
	}

	#endregion

	#region Shop

	public void ClickStrUp()
	{
		StatUp(ref strLv, c => c.strMoney);
	}

	public void ClickDexUp()
	{
		StatUp(ref dexLv, c => c.dexMoney);
	}

	public void ClickIntUp()
	{
		StatUp(ref intLv, c => c.intMoney);
	}

	public void ClickEndUp()
	{
		StatUp(ref endLv, c => c.hpMoney);
	}

	// 다음 레벨(charArray[lv + 1])의 가격을 내고 능력치를 올린다
	void StatUp(ref int lv, System.Func<CharacterProperty, int> price)
	{
		// The price is the next level's row. For example, at strLv 2 it costs
		// charArray[3].strMoney and leaves strLv at 3. At max level, or when SpendMoney returns
		// false, nothing changes.
		if (lv >= GetMaxLevel() || !GameManager.Instance.SpendMoney(price(GameManager.Instance.charArray[lv + 1])))
		{
			return;
		}

		lv++;
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01");
		ShopManager.Instance.CharacterUpdate();
		// ApplyData recomputes the max values, since the END and INT levels feed them.
		ApplyData();
		SaveCharacterAll();
	}

	public void ClickBuyHPPotion()
	{
		// Potions are bought with gems, and the shop view updates only on success.
		if (GameManager.Instance.SpendGem(ShopManager.Instance.GetRequiredGemHPPotion()))
		{
			AddHPPotion(1);
			ShopManager.Instance.PotionUpdate();
		}
	}

	public void ClickBuyManaPotion()
	{
		if (GameManager.Instance.SpendGem(ShopManager.Instance.GetRequiredGemManaPotion()))
		{
			AddManaPotion(1);
			ShopManager.Instance.PotionUpdate();
		}
	}

	#endregion

	#region Status

	public int GetStr()
	{
		return strLv;
	}

	public int GetDex()
	{
		return dexLv;
	}

	public int GetInt()
	{
		return intLv;
	}

	public int GetEnd()
	{
		return endLv;
	}

	public int GetMaxLevel()
	{
		// Levels range from 0 to the last index of charArray.
		return GameManager.Instance.charArray.Length - 1;
	}

	public int GetHPMax()
	{
		return hpMax;
	}

	public int GetGem()
	{
		return gem;
	}

	public void AddGem(int num)
	{
		gem += num;
		SaveItem("gem", gem);
		Refresh();
	}

	public int GetKey()
	{
		return key;
	}

	public void AddKey(int num)
	{
		key += num;

		// 죽은 뒤에는 저장된 열쇠(0)를 덮어쓰지 않는다
		if (charState != CharState.DEAD)
		{
			SaveItem("key", key);
		}

		Refresh();
	}

	// 최대 HP/MP: END/INT 레벨, 아이템 옵션, 유물
	void CalcMax()
	{
		GameManager gm = GameManager.Instance;
		// Example: an END row hp of 200 with 10 + 5 from options gives 200 * 115 / 100 = 230. Mana
		// is 50 + 10 per INT level, so intLv 3 with 10% gives 80 * 110 / 100 = 88.
		hpMax = gm.charArray[endLv].hp * (100 + armorOption1 + shoesOption1 + gm.artifactAbility.hpMaxRate) / 100;
		mpMax = (50 + 10 * intLv) * (100 + armorOption2 + shieldOption2 + gm.artifactAbility.manaMaxRate) / 100;
	}

	public void ApplyData()
	{
		CalcMax();
		Refresh();
	}

	// HUD 갱신 + 현재 HP/MP 저장
	void Refresh()
	{
		// Clamping here catches overheal, negative HP and a max that drops after gear changes.
		curHp = Mathf.Clamp(curHp, 0, hpMax);
		curMp = Mathf.Clamp(curMp, 0, mpMax);

		GameManager.Instance.labelHp.text = curHp + "/" + hpMax;
		GameManager.Instance.labelMp.text = curMp + "/" + mpMax;
		HUD("GemLabel").text = gem.ToString();
		HUD("KeyLabel").text = key.ToString();
		HUD("HPPotionButton/Label").text = hpPotion.ToString();
		HUD("ManaPotionButton/Label").text = manaPotion.ToString();

		// Current HP and MP are saved on every refresh, so a reload resumes mid-run values.
		SaveCharacter("curHp", curHp);
		SaveCharacter("curMp", curMp);
	}

	UILabel HUD(string name)
	{
		// The label is found by its path under objMainUI on every call.
		return GameManager.Instance.objMainUI.transform.FindChild(name).GetComponent<UILabel>();
	}

	#endregion

	#region Item

	public int GetWeaponID() { return weaponID; }
	public int GetArmorID() { return armorID; }
	public int GetHelmetID() { return helmetID; }
	public int GetPantsID() { return pantsID; }
	public int GetShieldID() { return shieldID; }
	public int GetShoesID() { return shoesID; }
	public int GetGlovesID() { return glovesID; }

	public void SetWeaponID(int id) { SetItem(ref weaponID, "weaponID", id); }
	public void SetArmorID(int id) { SetItem(ref armorID, "armorID", id); }
	public void SetHelmetID(int id) { SetItem(ref helmetID, "helmetID", id); }
	public void SetPantsID(int id) { SetItem(ref pantsID, "pantsID", id); }
	public void SetShieldID(int id) { SetItem(ref shieldID, "shieldID", id); }
	public void SetShoesID(int id) { SetItem(ref shoesID, "shoesID", id); }
	public void SetGlovesID(int id) { SetItem(ref glovesID, "glovesID", id); }

	void SetItem(ref int field, string saveKey, int id)
	{
		// The new id is saved, and ApplyData recomputes max HP and MP.
		field = id;
		SaveItem(saveKey, id);
		ApplyData();
	}

	public void AddOptionWeapon(int id) { AddOption(ref weaponOption1, ref weaponOption2, "weaponOption"); }
	public void AddOptionArmor(int id) { AddOption(ref armorOption1, ref armorOption2, "armorOption"); }
	public void AddOptionHelmet(int id) { AddOption(ref helmetOption1, ref helmetOption2, "helmetOption"); }
	public void AddOptionPants(int id) { AddOption(ref pantsOption1, ref pantsOption2, "pantsOption"); }
	public void AddOptionShield(int id) { AddOption(ref shieldOption1, ref shieldOption2, "shieldOption"); }
	public void AddOptionShoes(int id) { AddOption(ref shoesOption1, ref shoesOption2, "shoesOption"); }
	public void AddOptionGloves(int id) { AddOption(ref glovesOption1, ref glovesOption2, "glovesOption"); }

	// 두 옵션 중 하나에 1~10% 를 새로 붙인다
	void AddOption(ref int option1, ref int option2, string saveKey)
	{
		// One of the two options, chosen at even odds, gets a new 1–10 (the upper bound is
		// exclusive). The other keeps its value, and both are saved.
		if (Random.Range(0, 2) == 0)
		{
			option1 = Random.Range(1, 11);
		}
		else
		{
			option2 = Random.Range(1, 11);
		}

		AchievementsManager.Instance.countAddOption++;
		SaveItem(saveKey + "1", option1);
		SaveItem(saveKey + "2", option2);
		ApplyData();
	}

	public void InitWeaponOption() { InitOption(ref weaponOption1, ref weaponOption2, "weaponOption"); }
	public void InitArmorOption() { InitOption(ref armorOption1, ref armorOption2, "armorOption"); }
	public void InitHelmetOption() { InitOption(ref helmetOption1, ref helmetOption2, "helmetOption"); }
	public void InitPantstOption() { InitOption(ref pantsOption1, ref pantsOption2, "pantsOption"); }
	public void InitShieldOption() { InitOption(ref shieldOption1, ref shieldOption2, "shieldOption"); }
	public void InitShoesOption() { InitOption(ref shoesOption1, ref shoesOption2, "shoesOption"); }
	public void InitGlovesOption() { InitOption(ref glovesOption1, ref glovesOption2, "glovesOption"); }

	void InitOption(ref int option1, ref int option2, string saveKey)
	{
		// Clears both options, in memory and in the save, and recomputes the max values.
		option1 = 0;
		option2 = 0;
		SaveItem(saveKey + "1", 0);
		SaveItem(saveKey + "2", 0);
		ApplyData();
	}

	// 스토리 시작 장비
	public void ItemInit()
	{
		InitKit(2101, 2201, 2301, 2401, 2501, 2601, 0);
	}

	// 엔드리스 시작 장비 (바지 대신 장갑)
	public void InitEndlessMode()
	{
		InitKit(2111, 2211, 2311, 0, 2511, 2611, 2711);
	}

	void InitKit(int weapon, int armor, int helmet, int pants, int shield, int shoes, int gloves)
	{
		// Only sets fields, with no save or HUD update. Gems, levels, potions and HP are left as
		// they are, and key is zeroed.
		weaponID = weapon;
		armorID = armor;
		helmetID = helmet;
		pantsID = pants;
		shieldID = shield;
		shoesID = shoes;
		glovesID = gloves;

		weaponOption1 = weaponOption2 = armorOption1 = armorOption2 = helmetOption1 = helmetOption2 = 0;
		pantsOption1 = pantsOption2 = shieldOption1 = shieldOption2 = shoesOption1 = shoesOption2 = 0;
		glovesOption1 = glovesOption2 = 0;
		key = 0;
	}

	#endregion

	#region Save / Load

	public void SaveItem(string saveKey, int value)
	{
		// SaveItem and SaveCharacter write the same store; only the names differ.
		EncryptedPlayerPrefs.SetInt(saveKey, value);
	}

	public void SaveCharacter(string saveKey, int value)
	{
		EncryptedPlayerPrefs.SetInt(saveKey, value);
	}

	public void SaveItemAll()
	{
		SaveItem("weaponID", weaponID);
		SaveItem("armorID", armorID);
		SaveItem("helmetID", helmetID);
		SaveItem("pantsID", pantsID);
		SaveItem("shieldID", shieldID);
		SaveItem("shoesID", shoesID);
		SaveItem("glovesID", glovesID);

		SaveItem("weaponOption1", weaponOption1);
		SaveItem("weaponOption2", weaponOption2);
		SaveItem("armorOption1", armorOption1);
		SaveItem("armorOption2", armorOption2);
		SaveItem("helmetOption1", helmetOption1);
		SaveItem("helmetOption2", helmetOption2);
		SaveItem("pantsOption1", pantsOption1);
		SaveItem("pantsOption2", pantsOption2);
		SaveItem("shieldOption1", shieldOption1);
		SaveItem("shieldOption2", shieldOption2);
		SaveItem("shoesOption1", shoesOption1);
		SaveItem("shoesOption2", shoesOption2);
		SaveItem("glovesOption1", glovesOption1);
		SaveItem("glovesOption2", glovesOption2);

		SaveItem("key", key);
	}

	public void SaveCharacterAll()
	{
		SaveCharacter("str", strLv);
		SaveCharacter("dex", dexLv);
		SaveCharacter("int", intLv);
		SaveCharacter("end", endLv);
		SaveCharacter("curHp", curHp);
		SaveCharacter("curMp", curMp);
	}

	public void LoadData()
	{
		// Equipment ids fall back to their current field values, such as those set by InitKit, and
		// every other value falls back to 0.
		weaponID = EncryptedPlayerPrefs.GetInt("weaponID", weaponID);
		armorID = EncryptedPlayerPrefs.GetInt("armorID", armorID);
		helmetID = EncryptedPlayerPrefs.GetInt("helmetID", helmetID);
		pantsID = EncryptedPlayerPrefs.GetInt("pantsID", pantsID);
		shieldID = EncryptedPlayerPrefs.GetInt("shieldID", shieldID);
		shoesID = EncryptedPlayerPrefs.GetInt("shoesID", shoesID);
		glovesID = EncryptedPlayerPrefs.GetInt("glovesID", glovesID);

		weaponOption1 = EncryptedPlayerPrefs.GetInt("weaponOption1", 0);
		weaponOption2 = EncryptedPlayerPrefs.GetInt("weaponOption2", 0);
		armorOption1 = EncryptedPlayerPrefs.GetInt("armorOption1", 0);
		armorOption2 = EncryptedPlayerPrefs.GetInt("armorOption2", 0);
		helmetOption1 = EncryptedPlayerPrefs.GetInt("helmetOption1", 0);
		helmetOption2 = EncryptedPlayerPrefs.GetInt("helmetOption2", 0);
		pantsOption1 = EncryptedPlayerPrefs.GetInt("pantsOption1", 0);
		pantsOption2 = EncryptedPlayerPrefs.GetInt("pantsOption2", 0);
		shieldOption1 = EncryptedPlayerPrefs.GetInt("shieldOption1", 0);
		shieldOption2 = EncryptedPlayerPrefs.GetInt("shieldOption2", 0);
		shoesOption1 = EncryptedPlayerPrefs.GetInt("shoesOption1", 0);
		shoesOption2 = EncryptedPlayerPrefs.GetInt("shoesOption2", 0);
		glovesOption1 = EncryptedPlayerPrefs.GetInt("glovesOption1", 0);
		glovesOption2 = EncryptedPlayerPrefs.GetInt("glovesOption2", 0);

		strLv = EncryptedPlayerPrefs.GetInt("str", 0);
		dexLv = EncryptedPlayerPrefs.GetInt("dex", 0);
		intLv = EncryptedPlayerPrefs.GetInt("int", 0);
		endLv = EncryptedPlayerPrefs.GetInt("end", 0);

		gem = EncryptedPlayerPrefs.GetInt("gem", 0);
		key = EncryptedPlayerPrefs.GetInt("key", 0);
		hpPotion = EncryptedPlayerPrefs.GetInt("hpPotion", 0);
		manaPotion = EncryptedPlayerPrefs.GetInt("manaPotion", 0);

		// 저장된 HP 가 없거나 0 이면 (새 게임, 사망) 가득 채운다
		CalcMax();
		curHp = EncryptedPlayerPrefs.GetInt("curHp", 0);
		curMp = EncryptedPlayerPrefs.GetInt("curMp", 0);

		// The refill uses hpMax and mpMax from the CalcMax call above. When HP is 0, any saved MP
		// is replaced by a full bar too.
		if (curHp <= 0)
		{
			curHp = hpMax;
			curMp = mpMax;
		}

		Refresh();
	}

	#endregion
}
