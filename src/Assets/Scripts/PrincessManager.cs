/*
 * Alternates two princess textures every 0.3 seconds while the jump animation is not playing. Jump
 * starts the ending sequence: hearts play, and five seconds later GameManager's ending object is
 * shown.
 */
using UnityEngine;

public class PrincessManager : MonoBehaviour {

	private float delayTime = 0;
	private int aniKey = 0;

	private Texture[] aniTexture = new Texture[2];
	private float aniSpeed = 0.3f;

	public GameObject objHeart1;
	public GameObject objHeart2;
	
	// Use this for initialization
	void Start () {
		aniTexture[0] = Resources.Load("texture/character/Princess_1") as Texture;
		aniTexture[1] = Resources.Load("texture/character/Princess_2") as Texture;
	}
	
	// Update is called once per frame
	void Update () {
		if(!animation.IsPlaying("princess_jump"))
		{
			PlayAni();
		}
	}

	void PlayAni()
	{
		if(delayTime <= 0)
		{
			// The post-increment picks index 0 or 1, and the wrap keeps aniKey cycling 0, 1, 0.
			renderer.material.mainTexture = aniTexture[aniKey++];
			if(aniKey > 1) aniKey = 0;
			delayTime = aniSpeed;
		}
		else
		{
			delayTime -= Time.deltaTime;
		}
	}

	public void Jump()
	{
		animation.Play("princess_jump");
		// Hearts start at once and repeat every 1.4 seconds, so they fire at 0, 1.4, 2.8 and 4.2
		// seconds, four times, before EndGame cancels them at 5.
		InvokeRepeating("PlayHeart1", 0, 1.4f);
		Invoke("EndGame", 5f);
	}

	void PlayHeart1()
	{
		objHeart1.SetActive(true);
		objHeart1.animation.Play();
	}

	public void DisableHeart()
	{
		objHeart1.SetActive(false);
	}

	void EndGame()
	{
		CancelInvoke("PlayHeart1");

		GameManager.Instance.objEnding.SetActive(true);
		GameManager.Instance.objEnding.animation.Play();

		// Touch on the ending is enabled one second after the ending animation starts.
		GameManager.Instance.Invoke("EnableEndingTouch", 1f);
	}
}
