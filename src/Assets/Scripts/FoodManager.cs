/*
 * Stores the land's scroll speed, read from LandManager when UpdateSpeed is called.
 */
using UnityEngine;

public class FoodManager : MonoBehaviour 
{
	private float speed;

	public void UpdateSpeed()
	{
		speed = GameObject.Find("LandManager").GetComponent<LandManager>().GetSpeed();
	}
}
