/*
 * Buys a monster when its grid button is clicked, allowing only the entry whose id minus 1000
 * equals the current monster level.
 */
using UnityEngine;

public class ShopMonsterManager : MonoBehaviour {

	


	void Start () {
	
	}

	void Update () {
	
	}
	
	public void ClickUp()
	{//몬스터를 구매한다.
		// Strips the clone suffix from the object's name to recover the id, so a clone named
		// "1002(Clone)" gives 1002.
		int id = int.Parse(name.Replace("(Clone)",string.Empty));	

		if((id - 1000) != GameManager.Instance.GetMonsterLevel())
		{
			GameManager.Instance.DisplayError(Localization.Get("Locked"),1.0f);
			return; 
		}
		GameManager.Instance.UpMonster(id);
	}
}
