/*
 * Animates a dropped coin. Once it falls to y = -200 its physics stops and it glides toward the
 * coin label, covering 8 × deltaTime of the remaining distance each frame. Within 5 units it adds
 * coinAmount gold and goes back to the coin pool.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour 
{
	bool bToCoin = false;
	int coinAmount;
	Vector3 targetPos;

	void Start () 
	{
		targetPos = GameManager.Instance.coinLabel.transform.localPosition;
	}

	void Update () 
	{
		if (bToCoin)
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, 8.0f * Time.deltaTime);

			if (Vector3.Distance(transform.localPosition, targetPos) < 5.0f)
			{
				GameManager.Instance.AddGold(coinAmount);
				StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.coinPool, gameObject, 0.0f));
				bToCoin = false;
			}
		}
		else
		{
			if (transform.localPosition.y <= -200.0f)
			{
				rigidbody.velocity = Vector3.zero;
				rigidbody.useGravity = false;
				bToCoin = true;
			}
		}
	}

	public void SetCoinAmount(int amount)
	{
		coinAmount = amount;
		bToCoin = false;
	}
}
