/*
 * Scrolls a material's texture offset every frame and adds up a travelled distance based on the
 * renderer's width. Without a GameManager it always scrolls; with one, only while IsScroll is
 * true.
 */
using UnityEngine;

public class UVScroll : MonoBehaviour 
{
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public string textureName = "_MainTex";
	public int materialIndex;
	private Vector2 uvOffset = Vector2.zero;

    private Vector2 speed;
    private float distance;
    /// <summary>
    /// Renderer width times the x rate, fixed in Start; later SetSpeed calls change the scroll rate
    /// but not this value.
    /// </summary>
    private float moveUnitDistance;
    
	void LateUpdate() 
	{
        if (GameManager.Instance == null)
        {
            speed = uvAnimationRate * Time.deltaTime;
            uvOffset += speed;
            // Wraps x back to 0 once it passes 1; y is never wrapped.
            if (uvOffset.x > 1f) uvOffset.x = 0f;
            if (this.renderer.enabled)
            {
                this.renderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
            }
            
            distance += moveUnitDistance * Time.deltaTime;
        }
        else
        {
            if ((GameManager.Instance != null) && (GameManager.Instance.IsScroll()))
            {
                speed = uvAnimationRate * Time.deltaTime;
                uvOffset += speed;
                if (uvOffset.x > 1f) uvOffset.x = 0f;
                if (this.renderer.enabled)
                {
                    this.renderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
                }

                distance += moveUnitDistance * Time.deltaTime;
            }
        }
	}

    void Start()
    {        
        moveUnitDistance = Mathf.Abs(GetSpeed());        
    }

    // Update is called once per frame
	void Update () 
	{
	}

	public float GetSpeed() 
	{		
		// Renderer width times the x rate; for example, a width of 20 and a rate of 0.5 give 10
		// per second.
		return this.renderer.bounds.size.x * uvAnimationRate.x;
	}

    public float GetSpeedRate()
    {
        return uvAnimationRate.x;
    }

    public int GetDistance()
    {
        // The cast truncates toward zero.
        return (int)distance;
    }

    public float GetUnitDistance()
    {
        return Mathf.Abs(GetSpeed());
    }

	public void SetSpeed( float x ) 
	{		
		uvAnimationRate.x = x;
	}
}
