/*
 * A pooled potion pickup that falls under physics until its local y reaches -200. It then flies to
 * the HP potion button, adds one potion, plays a sound and returns itself to GameManager's potion
 * pool.
 */
using UnityEngine;

public class PotionManager : MonoBehaviour {

	private bool bToPotion = false;
	private Vector3 targetPos;

	// Use this for initialization
	void Start () {
		targetPos = GameObject.Find("HPPotionButton").transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(bToPotion)
		{
			// The lerp factor is 8 times the frame time, so at 60 frames per second each frame
			// closes about 13% of the remaining gap.
			transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, 8*Time.deltaTime);
			// Lerp never quite arrives, so the potion counts as collected within 8 units of the
			// target.
			if(Vector3.Distance(transform.localPosition, targetPos) < 8f)
			{
				CharacterManager.Instance.AddHPPotion(1);
				StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.potionPool, gameObject, 0));
				bToPotion = false;
				SoundManager.Instance.Play_Effect_Sound("sfx_se_get_potion_01", false);
			}
		}
		else
		{
			if(transform.localPosition.y <= -200)
			{
				rigidbody.velocity = Vector3.zero;
				rigidbody.useGravity = false;

				bToPotion = true;
			}
		}
	}

	/// <summary>
	/// Clears the flight flag so a potion reused from the pool falls again instead of flying to the
	/// button at once.
	/// </summary>
	public void Init()
	{
		bToPotion = false;
	}

	public void DeactivePotion()
	{
		StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.potionPool, gameObject, 0));
	}
}
