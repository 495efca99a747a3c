/*
 * Waits until the key's local y drops to -200, then stops its rigidbody and eases it toward
 * KeyLabel. Within 5 units it adds one key and is handed to GameManager's PushGO with keyPool.
 */
using UnityEngine;

public class KeyManager : MonoBehaviour 
{
	bool bToKey = false;
	Vector3 targetPos;

	void Start () 
	{
		targetPos = GameObject.Find("KeyLabel").transform.localPosition;
	}

	void Update () 
	{
		if (bToKey)
		{
			// Covers 8 times deltaTime of the remaining gap each frame, so the key slows as it
			// nears the label.
			transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, 8.0f * Time.deltaTime);

			if (Vector3.Distance(transform.localPosition, targetPos) < 5.0f)
			{
				CharacterManager.Instance.AddKey(1);
				StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.keyPool, gameObject, 0.0f));
				bToKey = false;
			}
		}
		else
		{
			if (transform.localPosition.y <= -200.0f)
			{
				rigidbody.velocity = Vector3.zero;
				rigidbody.useGravity = false;
				bToKey = true;
			}
		}
	}
}
