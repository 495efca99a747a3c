/*
 * Wraps GameCenterManager leaderboards and achievements behind a singleton MonoBehaviour that is
 * created on first use. Posts, unlocks and UI calls are all gated on a static signed-in flag, and
 * only SetSigned turns that flag on; until then those calls do nothing. IDs get a "_free" suffix
 * when the bAdmob argument or GameManager.Instance.isAdmob is set. The progress methods compare a
 * counter against threshold tables in Achievements and pass each matching entry to
 * UnlockAchievement.
 */
using UnityEngine;

public class SocialManager : MonoBehaviour 
{
	// SocialManager Instance	
	static private volatile SocialManager instance = null;
    /// <summary>
    /// Looks for the cached instance first, then for the first SocialManager in the scene. If
    /// neither exists, it creates a GameObject named SocialManager and adds the component, so this
    /// getter never returns null.
    /// </summary>
    static public SocialManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(SocialManager)) as SocialManager;
				if( instance == null )
				{
                    GameObject go = new GameObject( "SocialManager" );
					instance = go.AddComponent(typeof(SocialManager)) as SocialManager;
				}					
			}			
			
			return instance;
		}
	}
	/// <summary>
	/// Static, so the signed-in state survives when the instance is cleared or recreated; nothing
	/// in this class sets it back to false.
	/// </summary>
	static private bool mAuthenticated = false;
	/// <summary>
	/// Sized to 30 to match the loop bound in RegisterAchivements; only SetStringAchievements fills
	/// it.
	/// </summary>
	private string[]	strAchievements = new string[30];
	private bool mAuthenticating = false;

	void Awake()
    {
    }

	/// <summary>
	/// Drops the static reference on quit; a later Instance access searches the scene again or
	/// builds a fresh object.
	/// </summary>
	void OnApplicationQuit()
	{
		instance = null;		
	}

	// Use this for initialization
	void Start () 
	{
        // Keeps the owning GameObject across scene loads so the same instance serves every scene.
        DontDestroyOnLoad( this );		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Same effect as ShowLeaderboardUI: opens the leaderboard view only when signed in.
    /// </summary>
    public void ShowRanking()
    {
        if (Authenticated)
        {
            GameCenterManager.showLeaderBoards();
        }
    }

	public bool Authenticated 
	{
		get {				
			return mAuthenticated;
		}
	}
	
	public void ShowLeaderboardUI () 
    {
	
		if (Authenticated) {
			GameCenterManager.showLeaderBoards ();
		}
	
	}
	
	/// <summary>
	/// Single gate for all score reports. Calls made before sign-in are dropped, not queued, so
	/// those scores are never sent later.
	/// </summary>
	public void PostToLeaderboard (int score, string id) {
	
		if (Authenticated) {
			GameCenterManager.reportScore (score, id);
		}
	}

	public void PostToLeaderboardAll () {

	}

    /// <summary>
    /// type 0 selects the story board and any other value the endless board; bAdmob picks the _free
    /// variant. Example: (1200, 1, true) posts 1200 to endless_highscore_free.
    /// </summary>
    public void PostToLeaderboardHighscore(int data, int type = 0, bool bAdmob = false)
    {
        if (type == 0)
        {
            if (bAdmob)
            {                
                PostToLeaderboard(data, "story_highscore_free");
            }
            else
            {
                PostToLeaderboard(data, "story_highscore");
            }            
        }
        else
        {
            if (bAdmob)
            {
                PostToLeaderboard(data, "endless_highscore_free");
            }
            else
            {
                PostToLeaderboard(data, "endless_highscore");


            }                        
        }
    }

    /// <summary>
    /// Posts the value as given to story_cleartime, or to story_cleartime_free when bAdmob is true;
    /// no conversion is applied.
    /// </summary>
    public void PostToLeaderboardCleartime(int data, bool bAdmob = false)
    {
        if (bAdmob)
        {
            PostToLeaderboard(data, "story_cleartime_free");
        }
        else
        {
            PostToLeaderboard(data, "story_cleartime");
        }        
    }

    /// <summary>
    /// Same pattern as the clear-time post, targeting the story_savekingdom boards.
    /// </summary>
    public void PostToLeaderboardSavetime(int data, bool bAdmob = false)
    {
        if (bAdmob)
        {
            PostToLeaderboard(data, "story_savekingdom_free");
        }
        else
        {
            PostToLeaderboard(data, "story_savekingdom");
        }        
    }

	/// <summary>
	/// The only write that enables every gated call in this class.
	/// </summary>
	public void SetSigned ()
	{
		mAuthenticated = true;
	}

    /// <summary>
    /// Shows a native popup and leaves the flag unchanged, so gated calls stay disabled.
    /// </summary>
    public void SignFailed()
    {
        IOSNativePopUpManager.showMessage("Fail", "Autherntification was failed");
    }

    /// <summary>
    /// Writes artifact01 through artifact30 into slots 0–29; calling it again just overwrites the
    /// same values.
    /// </summary>
    private void SetStringAchievements()
    { 
        strAchievements[0] = "artifact01";
        strAchievements[1] = "artifact02";
        strAchievements[2] = "artifact03";
        strAchievements[3] = "artifact04";
        strAchievements[4] = "artifact05";
        strAchievements[5] = "artifact06";
        strAchievements[6] = "artifact07";
        strAchievements[7] = "artifact08";
        strAchievements[8] = "artifact09";
        strAchievements[9] = "artifact10";
        strAchievements[10] = "artifact11";
        strAchievements[11] = "artifact12";
        strAchievements[12] = "artifact13";
        strAchievements[13] = "artifact14";
        strAchievements[14] = "artifact15";
        strAchievements[15] = "artifact16";
        strAchievements[16] = "artifact17";
        strAchievements[17] = "artifact18";
        strAchievements[18] = "artifact19";
        strAchievements[19] = "artifact20";
        strAchievements[20] = "artifact21";
        strAchievements[21] = "artifact22";
        strAchievements[22] = "artifact23";
        strAchievements[23] = "artifact24";
        strAchievements[24] = "artifact25";
        strAchievements[25] = "artifact26";
        strAchievements[26] = "artifact27";
        strAchievements[27] = "artifact28";
        strAchievements[28] = "artifact29";
        strAchievements[29] = "artifact30";
    }

    /// <summary>
    /// Fills the ID list first, then registers all 30 IDs, each suffixed with _free when bAdmob is
    /// true. Unlike the other calls here, registration is not gated on Authenticated.
    /// </summary>
    public void RegisterAchivements(bool bAdmob)
    {
        SetStringAchievements();

        for (int i = 0; i < 30; i++)
        {
            if (bAdmob)
            {
                GameCenterManager.registerAchievement(strAchievements[i] + "_free");
            }
            else
            {
                GameCenterManager.registerAchievement(strAchievements[i]);
            }
        }
    }

    /// <summary>
    /// Uses &gt;=, so every threshold already reached is submitted on each call, including ones
    /// unlocked before. ForDragon and DragonRequired are read at the same index, so DragonRequired
    /// must be at least as long. Example: with thresholds 1, 5, 10 and num 7, the first two are
    /// submitted.
    /// </summary>
    public void UnlockProgressDragonAchievements(int num)
    {
        int required;
        for (int i = 0; i < Achievements.ForDragon.Length; ++i)
        {
            required = Achievements.DragonRequired[i];

            if (num >= required)
            {
                UnlockAchievement(Achievements.ForDragon[i]);
            }                
        }        
    }

    /// <summary>
    /// Same &gt;= rule as the dragon check, over ForArtifact and ArtifactRequired.
    /// </summary>
    public void UnlockProgressArtifactAchievements(int num)
    {
        int required;
        for (int i = 0; i < Achievements.ForArtifact.Length; ++i)
        {
            required = Achievements.ArtifactRequired[i];

            if (num >= required)
            {
                UnlockAchievement(Achievements.ForArtifact[i]);
            }                
        }         
    }

    /// <summary>
    /// Unlocks only when GameManager reports every artifact at max level.
    /// </summary>
    public void UnlockProgressArtifactMasterAchievement()
    {
        if (GameManager.Instance.IsAllArifactMaxLevel())
        {
            UnlockAchievement(Achievements.ArtifactMaster);
        }        
    }

    /// <summary>
    /// Uses == rather than &gt;=, so an entry unlocks only when called with exactly its threshold.
    /// A counter that jumps past a value never unlocks that entry.
    /// </summary>
    public void UnlockProgressOptionAchievements(int num)
    {
        int required;
        for (int i = 0; i < Achievements.ForOption.Length; ++i)
        {
            required = Achievements.OptionRequired[i];

            if (num == required)
            {
                UnlockAchievement(Achievements.ForOption[i]);
            }                
        }        
    }

    /// <summary>
    /// Conditional on GameManager.IsItBeginning; the other single-achievement methods follow the
    /// same check-then-unlock shape.
    /// </summary>
    public void UnlockProgressBeginningAchievement()
    {
        if (GameManager.Instance.IsItBeginning())
        {
            UnlockAchievement(Achievements.ItsBeginning);
        }        
    }

    /// <summary>
    /// Unconditional; the caller decides when the condition has been met.
    /// </summary>
    public void UnlockProgressPrincessAchievement()
    {
        UnlockAchievement(Achievements.MeetPrincess);        
    }
    
    /// <summary>
    /// Exact-match rule as in the option check; the air, kill, angel and candle methods below
    /// repeat it with their own tables.
    /// </summary>
    public void UnlockProgressMagicAchievements(int num)
    {
        int required;
        for (int i = 0; i < Achievements.ForMagic.Length; ++i)
        {
            required = Achievements.MagicRequired[i];

            if (num == required)
            {
                UnlockAchievement(Achievements.ForMagic[i]);
            }                
        }        
    }

    public void UnlockProgressAirAchievements(int num)
    {
        int required;
        for (int i = 0; i < Achievements.ForAir.Length; ++i)
        {
            required = Achievements.AirRequired[i];

            if (num == required)
            {
                UnlockAchievement(Achievements.ForAir[i]);
            }                
        }         
    }

    public void UnlockProgressMonsterKillAchievements(int num)
    {
        int required;
        for (int i = 0; i < Achievements.ForKill.Length; ++i)
        {
            required = Achievements.KillRequired[i];

            if (num == required)
            {
                UnlockAchievement(Achievements.ForKill[i]);
            }                
        }       
    }

    /// <summary>
    /// Unconditional, like the princess unlock.
    /// </summary>
    public void UnlockProgressPacifistAchievement()
    {
        UnlockAchievement(Achievements.Pacifist);        
    }


    /// <summary>
    /// Unlocks only while GameManager.IsGoldStone returns true.
    /// </summary>
    public void UnlockProgressGoldStoneAchievement()
    {
        if (GameManager.Instance.IsGoldStone())
        {
            UnlockAchievement(Achievements.GoldStone);
        }        
    }

    public void UnlockProgressAngelAchievements(int num)
    {
        int required;
        for (int i = 0; i < Achievements.ForAngel.Length; ++i)
        {
            required = Achievements.AngelRequired[i];

            if (num == required)
            {
                UnlockAchievement(Achievements.ForAngel[i]);
            }                
        }        
    }

    /// <summary>
    /// Unlocks only while GameManager.IsAngelStone returns true.
    /// </summary>
    public void UnlockProgressAngelStoneAchievements()
    {
        if (GameManager.Instance.IsAngelStone())
        {
            UnlockAchievement(Achievements.AngelStone);
        }        
    }

    public void UnlockProgressCandleAchievements(int num)
    {
        int required;
        for (int i = 0; i < Achievements.ForCandle.Length; ++i)
        {
            required = Achievements.CandleRequired[i];

            if (num == required)
            {
                UnlockAchievement(Achievements.ForCandle[i]);
            }                
        }        
    }

    /// <summary>
    /// Unconditional, like the princess and pacifist unlocks.
    /// </summary>
    public void UnlockProgressNotAfraidAchievement()
    {
        UnlockAchievement(Achievements.NotAfraid);        
    }

    /// <summary>
    /// Submits 100 as the progress value. The _free choice comes from GameManager.Instance.isAdmob
    /// rather than a parameter, so this depends on GameManager being reachable. Nothing happens
    /// when not signed in.
    /// </summary>
    public void UnlockAchievement(string achId)
    {
        if (Authenticated)
        {
            if (GameManager.Instance.isAdmob)
            {                
                GameCenterManager.submitAchievement(100, achId + "_free");
            }
            else
            {                                
                GameCenterManager.submitAchievement(100, achId);
            }        
        }
    }
    
    /// <summary>
    /// Opens the achievements view only when signed in.
    /// </summary>
    public void ShowAchievementsUI () 
    {
    	if (Authenticated) 
		{
			GameCenterManager.showAchievements ();
		}
	}
}
