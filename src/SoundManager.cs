/*
 * Singleton that loads every AudioClip under the Resources folder Sounds into a dictionary keyed
 * by clip name, then plays clips by name. Effects and ambient loops use this object's own
 * AudioSource, while music uses the AudioSource on the GameObject named Camera. LoadSounds must
 * run first: effect and ambient calls return early while the dictionary is empty. Mute state
 * follows OptionManager's BGM and SFX settings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour 
{
	enum Fade 
	{
		In = 0,
		Out
	}

	// Singleton
	static private volatile SoundManager instance;

	/// <summary>
	/// If no SoundManager exists in the scene, this instantiates the Prefab/SoundManager prefab and
	/// adds a SoundManager component to it.
	/// </summary>
	public static SoundManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;

				if( instance == null )
				{
					UnityEngine.Object soundManager = Resources.Load("Prefab/SoundManager");
					GameObject go = (GameObject)GameObject.Instantiate( soundManager );
					instance = go.AddComponent(typeof(SoundManager)) as SoundManager;
				}					
			}			
			
			return instance;
		}
	}	

	private AudioSource bgmsrc;
	private Dictionary<string, AudioClip> soundLocalRes = new Dictionary<string, AudioClip>();


	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad( this );
		ApplySFXOption();
	}
	
	void Awake () 
	{		
	
			
	}

	void OnApplicationQuit()
	{
		instance = null;		
	}

	public void LoadSounds()
	{
		// Runs only once; later calls return early. Two clips sharing a name would make Add throw.
		if( soundLocalRes.Count > 0 )
			return;

		Object[] localObj = Resources.LoadAll( "Sounds", typeof(AudioClip) );
		foreach( AudioClip obj in localObj )
		{			
			soundLocalRes.Add( obj.name, obj );
		}		
	}

	public void Play_Effect_Sound (string name, bool bLoop=false) 
	{
		if( soundLocalRes.Count == 0 )
			return;

		// The dictionary indexer throws KeyNotFoundException for an unknown name, so the null
		// branch only catches a stored null clip.
		AudioClip clip = soundLocalRes[name];
		if( clip != null )
		{
            if (bLoop)
            {
                // A looping effect takes over the shared source, replacing any ambient loop
                // already playing on it.
                audio.clip = clip;
                audio.loop = true;
                audio.Play();
            }
            else
            {
                audio.PlayOneShot(clip);
            }
		}
		else
		{
		}		
	}

	public void PlayAmbient( string name )
	{
		if( soundLocalRes.Count == 0 )
			return;

		AudioClip clip = soundLocalRes[name];
		if( clip != null )
		{
			audio.clip = clip;			
			audio.loop = true;
			audio.Play();
		}
		else
		{
		}
	}
	
	public void StopAmbient()
	{
		audio.Stop();
	}

	/// <summary>
	/// Does not check that sounds are loaded. Finds the Camera source on every call, and
	/// ApplyBGMOption mutes it again afterwards if music is switched off.
	/// </summary>
	public void PlayBGM( string name, float volumeScale = 1.0f )
	{	
		AudioClip clip = soundLocalRes[name];
		
		if( clip )
		{
			bgmsrc = GameObject.Find("Camera").GetComponent<AudioSource>();
			bgmsrc.clip = clip;
			bgmsrc.volume = volumeScale;
			bgmsrc.loop = true;
			bgmsrc.Play ();
			ApplyBGMOption();
		}
	}

	/// <summary>
	/// Needs a prior PlayBGM, since bgmsrc is only assigned there.
	/// </summary>
	public void StopBGM()
	{
		bgmsrc.Stop ();
	}
	
	public void FadeIn( float time )
	{
		StartCoroutine(FadeAudio(time, Fade.In));
	}
	
	public void FadeOut( float time )
	{
		StartCoroutine(FadeAudio(time, Fade.Out));
	}

	/// <summary>
	/// Fades this object's own source, not the music source. step is the fraction of the fade per
	/// second, so timer 2 gives 0.5 per second and the loop ends after about two seconds. Volume
	/// runs 0→1 for In and 1→0 for Out.
	/// </summary>
	private IEnumerator FadeAudio(float timer, Fade fadeType) {
		float start = fadeType == Fade.In ? 0.0f : 1.0f;
		float end = fadeType == Fade.In ? 1.0f : 0.0f;
		float i = 0.0f;
		float step = 1.0f / timer;
		
		while (i <= 1.0f) {
			i += step * Time.deltaTime;
			audio.volume = Mathf.Lerp(start, end, i);
			yield return new WaitForSeconds(step * Time.deltaTime);
		}
	}

	public void OffBGM()
	{
		bgmsrc.mute = true;
	}
	public void OnBGM()
	{
		bgmsrc.mute = false;
	}
	public void OnSFX()
	{
		audio.mute = false;
	}
	public void OffSFX()
	{
		audio.mute = true;
	}

	/// <summary>
	/// Only ever mutes: a nonzero option leaves the current mute state unchanged. Does nothing when
	/// OptionManager is absent.
	/// </summary>
	public void ApplyBGMOption()
	{
		if( OptionManager.Instance && OptionManager.Instance.GetBGMOption() == 0)
		{
			Instance.OffBGM();			
		}		
	}
	
	public void ApplySFXOption()
	{
		if( OptionManager.Instance && OptionManager.Instance.GetSFXOption() == 0)
		{
			Instance.OffSFX();
		}
	}
}
