/*
 * Lets a dropped gem fall by physics until it reaches local y -200, then glides it toward the
 * object named Gem. On arrival it credits one gem, plays the pickup sound and returns itself to
 * the gem pool.
 */
using UnityEngine;

public class GemManager : MonoBehaviour 
{
    bool bToGem = false;
    Vector3 targetPos;

	void Start () 
    {
        targetPos = GameObject.Find("Gem").transform.localPosition;
	}
	
	void Update () 
    {
        if (bToGem)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, 8.0f * Time.deltaTime);

            // Lerp only approaches the target ever more slowly, so a 5-unit distance threshold is
            // what ends the flight.
            if (Vector3.Distance(transform.localPosition, targetPos) < 5.0f)
            {
                CharacterManager.Instance.AddGem(1);
                StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.gemPool, gameObject, 0.0f));
                bToGem = false;

                SoundManager.Instance.Play_Effect_Sound("sfx_se_get_crystal_01", false);
            }
        }
        else
        {
            if (transform.localPosition.y <= -200.0f)
            {
                // Stopping physics here leaves the Lerp in Update to move the gem without gravity
                // pulling against it.
                rigidbody.velocity = Vector3.zero;
                rigidbody.useGravity = false;
                bToGem = true;
            }
        }
	}

    public void DeactiveGem()
    {
        StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.gemPool, gameObject, 0.0f));
    }
}
