/*
 * Animates a matching-game card in two ways: a flip that squeezes its x scale to a tenth and back,
 * and a timed glide between two positions. TurnUp or TurnDown starts the flip, and Update plays it
 * in two halves. SetInitialPosition starts the glide, which Update advances only while no flip is
 * running. Clicks are passed on to MainGameCanvas.
 */
using UnityEngine;

public class MatchingGameButtonScript : MonoBehaviour 
{
    public MainGameCanvas mainGameCanvas;

    public int nRow;
    
    public int nCol;

    public Vector3 InitialScale;
    
    public Vector3 ScaleChange;

    private float TimeStarted;
    
    private float TimeElapsed;
    
    private float TotalTime;
    
    private bool bIsScalingUp;
    
    private bool bIsScalingDown;

    private Vector3 vecStartPos;
    
    private Vector3 vecEndPos;
    
    private float fTimeToSetPos;
    
    private float fTimePosStarted;
    
    private float fTimePosElapsed;
    
    private bool bIsSettingPos;
    
    // Use this for initialization
    void Start () 
    {
	    bIsScalingUp = false;
	    bIsScalingDown = false;
	    InitialScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
	    // The squeezed scale keeps y and z and shrinks x to 10%, so an x of 2 becomes 0.2.
	    ScaleChange = new Vector3(this.transform.localScale.x * 0.1f, this.transform.localScale.y, this.transform.localScale.z);
    }
	
	// Update is called once per frame
	void Update () 
	{
		if(bIsScalingDown)
		{
	 		TimeElapsed += Time.deltaTime;
			// t = 2·elapsed/total reaches 1 at half the total time, so each half takes total/2.
			// For example, fTime 0.5 gives two 0.25 s phases. Vector3.Lerp clamps t, so
			// overshooting on the last frame still lands on the target scale.
			this.transform.localScale = Vector3.Lerp(InitialScale, ScaleChange, (2f * TimeElapsed) / TotalTime);
			if(TimeElapsed >= TotalTime/2f)
			{
				bIsScalingDown = false;
				TimeElapsed = 0f;
				bIsScalingUp = true;
			}
		}
		// Scaling Up
		else if(bIsScalingUp)
		{
	 		TimeElapsed += Time.deltaTime;
			this.transform.localScale = Vector3.Lerp(ScaleChange, InitialScale, (2f * TimeElapsed) / TotalTime);
			if(TimeElapsed >= TotalTime/2f)
			{
				bIsScalingUp = false;
			}
		}
		else if(bIsSettingPos)
		{
			fTimePosElapsed += Time.deltaTime;
			// Once the duration has passed, the card is placed exactly on the end position, so the
			// glide never stops short. A zero duration snaps on the first frame.
			if(fTimePosElapsed >= fTimeToSetPos)
			{
				this.gameObject.transform.position = vecEndPos;
				bIsSettingPos = false;
			}
			else
			{
				this.gameObject.transform.position = Vector3.Lerp(vecStartPos, vecEndPos, fTimePosElapsed/fTimeToSetPos);
			}
		}
	}

	public void OnButtonClicked()
	{
		mainGameCanvas.OnButtonClicked(this);
	}

	public void TurnUp(float fTime)
	{
		// A call that arrives mid-flip is ignored and is not queued.
		if(!bIsScalingDown && !bIsScalingUp)
		{
			TimeStarted = Time.time;
			TimeElapsed = 0f;
			TotalTime = fTime;
			bIsScalingDown = true;
		}
	}

	public void TurnDown(float fTime)
	{
		if(!bIsScalingDown && !bIsScalingUp)
		{
			TimeStarted = Time.time;
			TimeElapsed = 0f;
			TotalTime = fTime;
			bIsScalingDown = true;
		}
	}
	
	public void SetInitialPosition(Vector3 startPos, Vector3 endPos, float fDuration)
	{
		vecStartPos = startPos;
		vecEndPos = endPos;
		fTimeToSetPos = fDuration;
		fTimePosStarted = Time.time;
		fTimePosElapsed = 0f;
		bIsSettingPos = true;
	}
}
