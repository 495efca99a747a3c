/*
 * Moves a fireball rightward at three times the land speed and hands it back to GameManager's
 * fireball pool once its local x passes 700 or it hits a monster. Each frame it scans stagePool's
 * child transforms in hierarchy order and takes the first living one named "Monster(Clone)" that
 * is no more than 30 units ahead.
 */
using UnityEngine;

public class FireballManager : MonoBehaviour 
{
	/// <summary>
	/// Stays 0, so the fireball does not move until UpdateSpeed is called.
	/// </summary>
	private float speed;

	void Update () 
	{
		transform.Translate(Vector3.right * speed * Time.deltaTime);

		float x = transform.localPosition.x;

		if (x > 700)
		{
			StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.fireballPool, gameObject, 0f));
			return;
		}

		// 앞에 있는 첫 몬스터를 맞춘다
		foreach (Transform obj in GameManager.Instance.stagePool.GetComponentsInChildren<Transform>())
		{
			// Monsters behind the fireball also match: with the fireball at 100, monsters at 130
			// or 50 are hit, but one at 131 is not.
			if (obj.name != "Monster(Clone)" || obj.localPosition.x > x + 30)
			{
				continue;
			}

			MonsterManager monster = obj.GetComponent<MonsterManager>();

			if (monster.GetState() == MonsterManager.MonState.DEAD)
			{
				continue;
			}

			// Damage is never below 1: a magic attack of 10 against a defence of 12 still deals 1.
			int dmg = Mathf.Max(1, CharacterManager.Instance.GetMagicAttack() - monster.monData.m_def);
			monster.Damage(dmg, false, false);
			StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.fireballPool, gameObject, 0f));
			// Returning here means at most one monster is hit per fireball.
			return;
		}
	}

	public void UpdateSpeed()
	{
		speed = GameObject.Find("LandManager").GetComponent<LandManager>().GetSpeed() * 3f;
	}
}
