/*
 * Counts play events toward achievements and passes the totals to SocialManager. Dragon, skill,
 * angel and candle counts persist in EncryptedPlayerPrefs, while the passed-treasure count lives
 * only in this object. Instance is set in Awake.
 */
using UnityEngine;

public class AchievementsManager : MonoBehaviour 
{
	private static AchievementsManager instance;

	public static AchievementsManager Instance
	{
		get
		{
			return instance;
		}
	}

	// 이번 판에 열지 않고 지나친 상자 수
	private int countPassTreasure;

	// 아이템 옵션 추가 횟수 (저장됨)
	public int countAddOption
	{
		get { return EncryptedPlayerPrefs.GetInt("countAddOption", 0); }
		set { EncryptedPlayerPrefs.SetInt("countAddOption", value); }
	}

	void Awake () 
	{
		instance = this;
	}

	/// <summary>
	/// A missing key reads as 0, so the first call stores and returns 1.
	/// </summary>
	int AddCount(string key)
	{
		int count = EncryptedPlayerPrefs.GetInt(key, 0) + 1;
		EncryptedPlayerPrefs.SetInt(key, count);
		return count;
	}

	public void AddPassTreasure()
	{
		countPassTreasure++;

		// From the tenth pass on, every further call asks for the unlock again.
		if (countPassTreasure >= 10)
		{
			SocialManager.Instance.UnlockProgressGoldStoneAchievement();
		}
	}

	public void AddKillDragon()
	{
		SocialManager.Instance.UnlockProgressDragonAchievements(AddCount("countKillDragon"));
	}

	public void AddSkill()
	{
		SocialManager.Instance.UnlockProgressMagicAchievements(AddCount("countSkill"));
	}

	public void AddAngel()
	{
		SocialManager.Instance.UnlockProgressAngelAchievements(AddCount("countAngel"));
	}

	public void AddCandle()
	{
		SocialManager.Instance.UnlockProgressCandleAchievements(AddCount("countCandle"));
	}
}
