/*
 * Moves a bonfire with the land while the stage scrolls, at LandManager's speed. Once its x is at
 * most the character's x plus 60, it starts break time, and isPass makes that happen once. Past x
 * = -700 it goes back to the bonfire pool.
 */
using UnityEngine;

public class BonfireManager : MonoBehaviour 
{
	private float speed;

	// 휴식 시간을 이미 시작했나 확인
	public bool isPass;

	private Transform myTransform;

	void Awake () 
	{
		myTransform = transform;
	}

	void Start () 
	{
		UpdateSpeed();
	}

	void Update () 
	{
		if (!GameManager.Instance.IsScroll())
		{
			return;
		}

		myTransform.Translate(Vector3.right * speed * Time.deltaTime);

		if (myTransform.localPosition.x < -700)
		{
			StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.bonfirePool, gameObject, 0f));
			return;
		}

		if (!isPass && myTransform.localPosition.x <= CharacterManager.Instance.transform.localPosition.x + 60)
		{
			isPass = true;
			GameManager.Instance.ActiveBreakTime();
		}
	}

	public void UpdateSpeed()
	{
		speed = GameObject.Find("LandManager").GetComponent<LandManager>().GetSpeed();
	}
}
