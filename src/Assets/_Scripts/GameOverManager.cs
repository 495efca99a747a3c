/*
 * Asks the shared game manager to show the shop tutorial tip, but only while its tutorialTipShop
 * flag is still zero.
 */
using UnityEngine;

public class GameOverManager : MonoBehaviour 
{
	void Start () 
    {
	
	}
	
	void Update ()
    {
	
	}

    public void ActiveTutorialTipShop()
    {
        if (GameManager.Instance.tutorialTipShop == 0)
        {
            GameManager.Instance.ActiveTutorialTipShop();
        }
    }
}
