using UnityEngine;

public enum IOSDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
}

/// <summary>
/// Values are pinned explicitly, so reordering the members does not change what each one stands
/// for.
/// </summary>
public enum GCCollectionType {
	GLOBAL = 1,
	FRIENDS  = 0
}

/// <summary>
/// The explicit values stay fixed whatever the member order.
/// </summary>
public enum GCBoardTimeSpan {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}

public enum FadeInOutStatus
{
	In,
	Out,
	InOut,
	In_OutAfterCollision,
	InAfterCollision,
	OutAfterCollision,
	InOutAfterCollision
}

public enum iAdGravity
{
	TOP,
	BOTTOM
}

public enum RandomMoveCoordinates
{
	None,
	XY,
	XZ,
	YZ,
	XYZ
}


public struct CharacterProperty
{
	public int level;
	public int p_atk;
	public int strMoney;

	public int speed;
	public int dexMoney;

	public int m_atk;
	public int intMoney;

	public int hp;
	public int hpMoney;

};

public struct ResultData
{
	public int      deathCount;
	public long     goldAmount;
    public int      maxKill;
    public int      killTotal;
    public float    playTime;
    public int      saveKingdom;
	
};

public struct MonsterProperty
{
	public int id;
	public string name;
	public int level;
	public int atk;
	public int p_def;
	public int m_def;
	public int hp;
	public int drop_money;
	public int up_money;
	public Texture texture1;
	public Texture texture2;
};

public struct ITEM
{
	public int id;
	public string name;
	public int type;
	public int subtype;
	public int data1;
	public int data2;
	public int data3;
    public int data4;
    public int data5;
    public int data6;
    public int price;
	public int option1;
    public int option2;
	public Texture itemTexture;
};

public struct FoodProperty
{
	public int id;
	public string name;
	public int createType; // 1:자연발생 2:몬스터드랍 
	public int dropType; // 1:20% 2:30% 3: 40%
	public int score;
	public Texture foodTexture;	
};

public struct ArtifactAbility 
{	
	public int   hpRecoveRate;  // 목걸이 HP
	public int   criticalRate; // 보옥 치명
	public int   meleeAttackRate;
	public int   skillAttackRate;
    public int   defenceRate; // 반지 방어력
    public int   hpMaxRate; // 반지 HP +
	public int   getGoldRate;
    public int   kockbackRate;
    public int   manaRecoverRate; // 목걸이 MP
    public int   manaMaxRate;
    public int   chanceManaRecover; // 마법책 MP 지속회복 확률
    public int   rateManaRecover; // 마법책 MP 지속회복 량
    public int   chanceDropGem; // 보옥 보석 낙하 확률
    public int   chanceProtect; // 보옥 임시 보호막 확률
    public int   chanceAirSkill; // 마법지팡이 공중부양 확률
    public int   chanceAddSkill; // 마법지팡이 추가스킬 확률
    public int   numAddSkill; // 마법지팡이 추가스킬 갯수
    public int   chanceHPRecover; // 반지 HP 지속회복 확률
    public int   rateHPRecover; // 반지 HP 지속회복 량
    public int   chanceManaPotionRecover; // 양초 MP 포션 획득 확률
    public int   chanceCriticalKnockback; // 깃털 치명적공격 넉백 확률
    public int   rateTreasureReward; // 램프 보물상자 보상 향상
    public int   chanceExplosion; // 깃털 폭발 확률
};

public struct ArtifactLevel
{
	public int NecklaceManaLevel; // 마나회담주
	public int NecklaceTreasureLevel; // 금은보화 목걸이
	public int JewelProtectectionLevel; // 수호보옥
	public int SpellBookRecluseLevel; // 은둔의 마법서
	public int SpellBookDestroyerLevel; // 파괴자의 마법서
	public int RingHealthLevel; // 치유의 반지
	public int RingManaLevel; // 마력의 반지
	public int FeatherGriffonLevel; // 그리폰 깃털
	public int CandlestickLuckLevel; // 행운의 촛대
	public int LampMagicLevel; // 마법의 램프
};

namespace AnimationOrTween
{
	/// <summary>
	/// Tween direction -- either forward or reverse.
	/// </summary>
	
	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are -1 and 1, the same values DisableCondition uses, so the two can
		/// be matched by integer value.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do if the tweened object is disabled when the tween gets activated?
	/// </summary>
	
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}

	/// <summary>
	/// Additional actions to perform when the tween finishes.
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// Mirrors Direction: -1 pairs with Reverse, 1 with Forward, and 0 disables nothing.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
	
	/// <summary>
	/// Which event will trigger the tween calls to Play().
	/// </summary>
	
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
