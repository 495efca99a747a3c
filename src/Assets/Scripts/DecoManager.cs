/*
 * Moves a decoration with the land while the stage scrolls, and breaks it when the running
 * character reaches its x minus 40 or when a strike hits it. Breaking adds SCORE.Deco times the
 * drop rate, counts toward the deco artifact until that artifact is owned, may show a tip, and
 * returns the object to the pool. bEnter stops a second break until DisableEnter clears it.
 */
using UnityEngine;

public class DecoManager : MonoBehaviour 
{
	private float speed;

	// 캐릭터가 부딪혀 부서졌나 확인
	private bool bEnter;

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
			DeactiveDeco();
			return;
		}

		if (!bEnter && CharacterManager.Instance.GetState() == CharacterManager.CharState.RUN
			&& myTransform.localPosition.x <= CharacterManager.Instance.transform.localPosition.x + 40)
		{
			BreakDeco();
		}
	}

	public void UpdateSpeed()
	{
		speed = GameObject.Find("LandManager").GetComponent<LandManager>().GetSpeed();
	}

	public void DisableEnter()
	{
		bEnter = false;
	}

	public void SetDecoType(int type)
	{
	}

	public void DeactiveDeco()
	{
		StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.decoPool, gameObject, 0f));
	}

	public void BreakDeco()
	{
		if (bEnter)
		{
			return;
		}

		bEnter = true;
		GameManager.Instance.AddScore(SCORE.Deco * GameManager.Instance.GetDecoDropRate(), myTransform.localPosition);

		if (!GameManager.Instance.HaveDecoArtifact())
		{
			GameManager.Instance.IncreaseDestroyDeco();
		}

		if (GameManager.Instance.tutorialTipDeco == 0)
		{
			GameManager.Instance.ActiveTutorialTipDeco();
		}

		DeactiveDeco();
	}
}
