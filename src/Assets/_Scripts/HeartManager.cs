/*
 * Passes a heart-disable request to the PrincessManager on the object named Princess, looking it
 * up by name on every call.
 */
using UnityEngine;

public class HeartManager : MonoBehaviour 
{
	void Start () 
    {
	
    }

	void Update () 
    {
	
	}

    public void DisableHeart()
    {
        GameObject.Find("Princess").GetComponent<PrincessManager>().DisableHeart();
    }
}
