/*
 * Drives a pooled treasure chest that scrolls with the level and opens when touched or pressed.
 * While GameManager reports scrolling, the chest moves at the speed read from LandManager. Once
 * past local x -700 in MOVE state, it returns itself to GameManager.treasurePool. Opening spends a
 * key from CharacterManager, swaps to the opened texture and asks GameManager to drop treasure;
 * without a key it shows the NoKey message.
 */
using UnityEngine;
using System.Collections;

public class TreasureManager : MonoBehaviour 
{
	public enum TreasureState
	{
		READY,
		MOVE,
	};

	/// <summary>
	/// Only a chest in MOVE state is recycled; one left in READY keeps scrolling without ever
	/// returning to the pool.
	/// </summary>
	private TreasureState treasureState;
	
	private float speed;		

	// 상자가 열려져있나 확인
	public bool bOpened;

	private Transform myTransform;

	void Awake () 
	{
		myTransform = transform;
	}

	// Use this for initialization
	void Start () 
	{					
		UpdateSpeed();
	}
	
	// Update is called once per frame
	void Update () 
	{

		if( GameManager.Instance.IsScroll() ) 
		{	
			// Moves along local right by speed per second; the recycle check below relies on the
			// chest travelling toward negative x.
			myTransform.Translate( Vector3.right * speed * Time.deltaTime );
			if( myTransform.localPosition.x < -700 && GetState() == TreasureState.MOVE )
			{
				// Set to READY before the coroutine starts so the frames it waits through cannot
				// start a second push.
				SetState( TreasureState.READY );
                if (GameManager.Instance.IsGoldStone())
                {
                    AchievementsManager.Instance.AddPassTreasure();
                }
				
				StartCoroutine( PushGO( GameManager.Instance.treasurePool, this.gameObject, 0f ) );
			}

			// The tip fires while tutorialTipChest is 0, the player holds a key and the chest is
			// within x 500.
			if (GameManager.Instance.tutorialTipChest == 0)
			{
				if (CharacterManager.Instance.GetKey() > 0)
				{
					if (myTransform.localPosition.x < 500f)
					{
						GameManager.Instance.ActiveTutorialTipChest();
					}
				}				
			}			
		}
	}
	
	public void SetState( TreasureState state )
	{
		treasureState = state;
	}

	TreasureState GetState()
	{
		return treasureState;
	}

	/// <summary>
	/// Waits, then deactivates and pushes. Callers pass 0, which still defers the push by one
	/// yield.
	/// </summary>
	public IEnumerator PushGO( ObjectPool < GameObject > pool, GameObject obj, float waitSecond )
	{
		yield return new WaitForSeconds(waitSecond);

		SetState( TreasureState.READY );
		obj.SetActive(false);
		pool.push(obj);
	}

	public void DeactiveTreasure () 
	{
		StartCoroutine( PushGO( GameManager.Instance.treasurePool, this.gameObject, 0f ) );	
	}

	/// <summary>
	/// Looks up LandManager by name; only Start calls this here, so a later speed change needs
	/// another call.
	/// </summary>
	public void UpdateSpeed()
	{
		speed = GameObject.Find("LandManager").GetComponent<LandManager>().GetSpeed();
	}
	
	
	public bool IsOpend()
	{
		return bOpened;
	}
	public void SetIsOpend( bool opened )
	{
		bOpened = opened;
	}

	/// <summary>
	/// Shop and pause states ignore input; both this touch callback and OnPress end in OpenChest.
	/// </summary>
	void OnTouchEnter(Touch touch)
	{
		if (GameManager.Instance.GetState() == GameManager.GameState.SHOP)
		{
			return;
		}

		if (GameManager.Instance.GetState() == GameManager.GameState.PAUSE)
		{
			return;
		}

		OpenChest();		
	}

	void OnPress(bool isDown)
	{
		if (GameManager.Instance.GetState() == GameManager.GameState.SHOP)
		{
			return;
		}

		if (GameManager.Instance.GetState() == GameManager.GameState.PAUSE)
		{
			return;
		}

		if (isDown)
		{
			OpenChest();
		}
	}	

	/// <summary>
	/// Ignored when the character is dead or the chest is already open, so one chest uses at most
	/// one key.
	/// </summary>
	public void OpenChest()
	{
		if (CharacterManager.Instance.GetState() == CharacterManager.CharState.DEAD)
		{			
			return;
		}

		if (IsOpend())
		{		
			return;
		}
        if (CharacterManager.Instance.GetKey() > 0)
        {
            SoundManager.Instance.Play_Effect_Sound("sfx_se_treasure_chest_01");
            SetIsOpend(true);
            renderer.material.mainTexture = GameManager.Instance.GetTreasureTexure(1);
            CharacterManager.Instance.AddKey(-1);
            GameManager.Instance.DropTreasure(transform.localPosition);
            // The artifact check runs only until GameManager reports that the chest artifact is
            // owned.
            if (!GameManager.Instance.HaveChestArtifact())
            {
                GameManager.Instance.CheckChestArtifact();
            }
            GameManager.Instance.DisableFirstOpenChest();
        }
		else
		{
			// pos is reset to zero, so the no-key message appears at the origin rather than at the
			// chest.
			Vector3 pos = transform.localPosition;
			pos.Set (0, 0, 0);
			GameManager.Instance.PickupMessage( pos, Localization.Get ("NoKey"), MessageItemManager.MessageItemState.START, 1.0f);
		}
	}

	void OnTriggerEnter( Collider collider )
	{				 		

	}
}
