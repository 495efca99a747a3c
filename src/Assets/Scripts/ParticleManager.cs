/*
 * Stops the child waterfall particle system, with its children, when this object moves outside the
 * x range of -1.94 to 1.94, and restarts it once the object is back inside. The check runs every
 * frame.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.x > 1.94f || transform.position.x < -1.94f)
		{
			Transform trans = transform.FindChild("XP_8BTWaterfallA_1A_0000");
			if(trans.particleSystem.isPlaying)
			{
				trans.particleSystem.Stop(true);
			}
		}
		else
		{
			Transform trans = transform.FindChild("XP_8BTWaterfallA_1A_0000");
			if(trans.particleSystem.isStopped)
			{
				trans.particleSystem.Play(true);
			}
		}
	}
}
