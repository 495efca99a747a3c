/*
 * Runs one pooled monster. SetData resets it from a MonsterProperty and raises the stats for type
 * 1 (elite). UpdateSpeed sets its speed from LandManager, and speed stays 0 until that is called.
 * Each frame, Update moves it, hits the hero every 1.2 seconds while within 100 units, and returns
 * it to GameManager's monsterPool once it is past x -700. At 0 hp, Dead pays out coins, chance
 * drops, score, kill combo and achievements. The DEAD state stops both Update and Damage.
 */
using UnityEngine;
using System.Collections;

public class MonsterManager : MonoBehaviour 
{
	public enum MonState
	{
		MOVE,
		ATTACK,
		DEAD,
	};

	private MonState monState;

	public int lv;
	public MonsterProperty monData;

	private int type;
	private int hp;
	private float speed;
	private float attackTime;
	private float walkTime;

	private Transform hpBar;
	private float hpBarWidth;

	void Update () 
	{
		if (monState == MonState.DEAD)
		{
			return;
		}

		float dist = transform.localPosition.x - CharacterManager.Instance.transform.localPosition.x;
		bool bHeroAlive = CharacterManager.Instance.GetState() != CharacterManager.CharState.DEAD;
		bool bPlay = GameManager.Instance.GetState() == GameManager.GameState.PLAY;
		bool bReach = bHeroAlive && dist < 100 && dist > -100;

		// 회전되어 있으므로 right 가 왼쪽
		if (GameManager.Instance.IsScroll())
		{
			transform.Translate(Vector3.right * speed * Time.deltaTime);
		}
		else if (bHeroAlive && bPlay && !bReach)
		{
			// With the land stopped, a living hero and play on, a monster out of reach still
			// closes in at half speed.
			transform.Translate(Vector3.right * speed * 0.5f * Time.deltaTime);
		}

		if (bReach)
		{
			monState = MonState.ATTACK;

			if (bPlay)
			{
				attackTime += Time.deltaTime;

				// The timer runs only during PLAY while in reach and is cleared when the monster
				// leaves reach.
				if (attackTime >= 1.2f)
				{
					attackTime = 0;
					CharacterManager.Instance.Hit(monData.atk);
				}
			}
		}
		else
		{
			monState = MonState.MOVE;
			attackTime = 0;

			walkTime += Time.deltaTime;

			if (walkTime >= 0.25f)
			{
				walkTime = 0;
				renderer.material.mainTexture = renderer.material.mainTexture == monData.texture1 ? monData.texture2 : monData.texture1;
			}
		}

		if (transform.localPosition.x < -700)
		{
			// It is marked dead before the pool push, so later frames and hits are ignored.
			// Walking off gives no drops.
			monState = MonState.DEAD;
			StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.monsterPool, gameObject, 0f));
		}
	}

	public MonState GetState()
	{
		return monState;
	}

	public void SetData(MonsterProperty data, int monType)
	{
		monData = data;
		type = monType;

		// 엘리트
		if (type == 1)
		{
			// Example: hp 40, atk 7 and drop 5 become 80, 10 (10.5 truncated) and 15.
			monData.hp *= 2;
			monData.atk = (int)(monData.atk * 1.5f);
			monData.drop_money *= 3;
		}

		lv = monData.level;
		hp = monData.hp;
		monState = MonState.MOVE;
		attackTime = 0;
		walkTime = 0;
		renderer.material.mainTexture = monData.texture1;
	}

	public void UpdateSpeed()
	{
		speed = GameObject.Find("LandManager").GetComponent<LandManager>().GetSpeed();
	}

	Transform HpBar()
	{
		if (hpBar == null)
		{
			hpBar = transform.FindChild("HpBar");
			// The first call caches the child and its starting x scale as the full width.
			hpBarWidth = hpBar.localScale.x;
		}

		return hpBar;
	}

	public void UpdateHpBar()
	{
		HpBar().gameObject.SetActive(true);
		Vector3 scale = hpBar.localScale;
		// Example: hp 30 of 80 gives 0.375 of the width.
		scale.x = hpBarWidth * Mathf.Clamp01((float)hp / monData.hp);
		hpBar.localScale = scale;
	}

	public void DisableHpBar()
	{
		HpBar().gameObject.SetActive(false);
	}

	public void DeactiveMonster()
	{
		monState = MonState.DEAD;
		StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.monsterPool, gameObject, 0f));
	}

	public void Damage(int dmg, bool bCritical, bool bKnockback)
	{
		// Hits on a dead monster are dropped, so drops and score come only once.
		if (monState == MonState.DEAD)
		{
			return;
		}

		hp -= dmg;
		GameManager.Instance.PickupDamage(dmg, gameObject, bCritical);

		if (bKnockback)
		{
			Vector3 pos = transform.localPosition;
			pos.x += 50;
			transform.localPosition = pos;
		}

		if (hp <= 0)
		{
			Dead();
		}
		else if (type == 0)
		{
			UpdateHpBar();
		}
	}

	void Dead()
	{
		GameManager gm = GameManager.Instance;
		Vector3 pos = transform.localPosition;

		monState = MonState.DEAD;
		hp = 0;
		DisableHpBar();

		gm.DropCoin(monData.drop_money, pos);

		if (gm.IsChance(10))
		{
			gm.PickupKey(pos);
		}

		if (gm.IsChance(gm.artifactAbility.chanceDropGem))
		{
			gm.PickupGem(pos);
		}

		if (gm.IsChance(5))
		{
			gm.PickupPotion(pos);
		}

		gm.AddScore(SCORE.Monster, pos);
		gm.AddKillMonster();

		// 연속 처치
		int combo = gm.GetMonsterKillCount();

		if (combo > gm.GetMaxKill())
		{
			gm.SetMaxKill(combo);
		}

		SocialManager.Instance.UnlockProgressMonsterKillAchievements(combo);

		if (monData.name.EndsWith("Dragon"))
		{
			AchievementsManager.Instance.AddKillDragon();

			if (gm.isEndlessMode)
			{
				gm.GetArtifactForEndless();
			}
		}

		// 스토리 보스
		if (monData.name == "Red Dragon")
		{
			gm.StartCoroutine(gm.EndGame(2f));
		}

		// A killed monster waits 0.5 seconds before pooling, while walking off pools it at once.
		StartCoroutine(gm.PushGO(gm.monsterPool, gameObject, 0.5f));
	}
}
