/*
 * Moves a pickup whose rigidbody falls until its local y reaches -200, then switches off gravity
 * and glides toward the mana potion button; within 8 units it adds one potion, returns itself to
 * the pool and plays a sound.
 */
using UnityEngine;

public class ManaPotionManager : MonoBehaviour {
	private bool bToPotion;
	private Vector3 targetPos;

	void Start () {
		targetPos = GameObject.Find("ManaPotionButton").transform.localPosition;
	}
	
	void Update () {
		if(this.bToPotion)
		{
			// Lerping by 8 * deltaTime covers part of the remaining gap each frame, so it slows
			// near the target and is unlikely to land on it exactly; that is why arrival uses a
			// distance threshold.
			transform.localPosition = Vector3.Lerp(transform.localPosition,targetPos, 8 * Time.deltaTime);
			if (Vector3.Distance(transform.localPosition, targetPos) < 8)
            {
				CharacterManager.Instance.AddManaPotion(1);
                StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.manaPotionPool, gameObject, 0.0f));
				bToPotion = false;
				SoundManager.Instance.Play_Effect_Sound("sfx_se_get_potion_01",false);

            }
		}
		else
		{
			if(transform.localPosition.y <= -200.0f)
			{
				rigidbody.velocity = Vector3.zero;
				rigidbody.useGravity = false;
				bToPotion = true;
			}
		}
	}

	public void Init()
	{
		bToPotion = false;
	}

	public void DeactivePotion()
	{
		StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.manaPotionPool, gameObject, 0.0f));
	}
}
