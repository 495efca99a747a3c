using UnityEngine;

/// <summary>
/// Only holds message type constants; the component itself adds no behaviour.
/// </summary>
public class MessageItemManager : MonoBehaviour 
{
	// GameManager.PickupMessage 의 type (int) 으로 넘긴다: 1 = 주황 글자, 배경 없음
	public static class MessageItemState
	{
		public const int START = 1;
	}
}
