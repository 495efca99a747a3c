/*
 * Flies an angel leftward from x = 700 each time it is enabled. Tapping it during PLAY gives
 * either 1–3 gems or a 30% heal, then hides it. Flying past x = -700 untouched reports to
 * SocialManager instead. The first angel seen stops near x = 400 for a tip until ActiveSpeed
 * starts it again.
 */
using UnityEngine;

public class AngelManager : MonoBehaviour 
{
	private const float FLY_SPEED = 0.4f;

	private float speed;

	void OnEnable () 
	{
		Vector3 pos = transform.localPosition;
		pos.x = 700;
		transform.localPosition = pos;
		speed = FLY_SPEED;
	}

	void Update () 
	{
		transform.Translate(Vector3.left * speed * Time.deltaTime);

		// 처음 보는 천사: 팁을 띄우고 멈춘다 (ActiveSpeed 로 다시 출발)
		if (GameManager.Instance.tutorialTipAngel == 0 && transform.localPosition.x < 400)
		{
			GameManager.Instance.ActiveTutorialTipAngel();

			// Speed is zeroed only if the tip call set the flag to 1.
			if (GameManager.Instance.tutorialTipAngel == 1)
			{
				speed = 0;
			}
		}

		// 건드리지 않고 지나감
		if (transform.localPosition.x < -700)
		{
			SocialManager.Instance.UnlockProgressAngelStoneAchievements();
			gameObject.SetActive(false);
			GameManager.Instance.DisableAngel();
		}
	}

	public void ActiveSpeed()
	{
		speed = FLY_SPEED;
	}

	void OnPress(bool isDown)
	{
		if (!isDown || GameManager.Instance.GetState() != GameManager.GameState.PLAY)
		{
			return;
		}

		if (Random.Range(0, 2) == 0)
		{
			GameManager.Instance.DropGem(Random.Range(1, 4), transform.localPosition);
		}
		else
		{
			CharacterManager.Instance.HealHP(30);
		}

		GameManager.Instance.DisableAngelStone();
		AchievementsManager.Instance.AddAngel();

		gameObject.SetActive(false);
		GameManager.Instance.DisableAngel();
	}
}
