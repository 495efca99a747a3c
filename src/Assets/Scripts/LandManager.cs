/*
 * Scrolls two land tiles leftward while GameManager reports scrolling. At start it puts Land2 one
 * tile width (1136) right of Land1, and it moves a tile behind the other once it reaches -1136.
 * Speed is baseSpeed times a rate of 1, 2 or 3, and every rate change calls
 * GameManager.UpdateSpeed.
 */
using UnityEngine;

public class LandManager : MonoBehaviour 
{
	public float baseSpeed = 0.5f;
	private float landWidth = 1136f;

	// 1x, 2x, 3x
	private float speedRate = 1f;

	private Transform land1;
	private Transform land2;

	void Start () 
	{
		land1 = GameObject.Find("Land1").transform;
		land2 = GameObject.Find("Land2").transform;

		Vector3 pos = land1.localPosition;
		pos.x += landWidth;
		land2.localPosition = pos;
	}

	void Update () 
	{
		if (GameManager.Instance.IsScroll())
		{
			land1.Translate(Vector3.left * GetSpeed() * Time.deltaTime);
			land2.Translate(Vector3.left * GetSpeed() * Time.deltaTime);
			WrapLand(land1, land2);
			WrapLand(land2, land1);
		}
	}

	// 화면 왼쪽으로 나간 타일을 다른 타일 오른쪽에 붙인다
	void WrapLand(Transform land, Transform other)
	{
		if (land.localPosition.x <= -landWidth)
		{
			Vector3 pos = land.localPosition;
			// Placing the tile from the other tile's x, not from its own, keeps the pair exactly
			// 1136 apart: a tile at -1140 with the other at -4 goes to 1132.
			pos.x = other.localPosition.x + landWidth;
			land.localPosition = pos;
		}
	}

	public float GetSpeed()
	{
		return baseSpeed * speedRate;
	}

	public void Speed1x()
	{
		SetSpeedRate(1f);
	}

	public void Speed2x()
	{
		SetSpeedRate(2f);
	}

	public void Speed3x()
	{
		// The 3x rate is refused with a "Locked" error while the button's Texture child is active.
		if (GameManager.Instance.objMainUI.transform.FindChild("SpeedPanel").FindChild("3xButton").FindChild("Texture").gameObject.activeSelf)
		{
			GameManager.Instance.DisplayError(Localization.Get("Locked"), 1f);
			return;
		}

		SetSpeedRate(3f);
	}

	void SetSpeedRate(float rate)
	{
		speedRate = rate;
		GameManager.Instance.UpdateSpeed();
	}
}
