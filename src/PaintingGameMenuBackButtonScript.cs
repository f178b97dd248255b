using UnityEngine;

/// <summary>
/// Works out the screen size as a share of 1920 by 1080.
/// </summary>
public class PaintingGameMenuBackButtonScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
        float fPercentageWidth = ((float)Screen.width / 1920f);
        float fPercentageHeight = ((float)Screen.height / 1080f);
	}
		
	// Update is called once per frame
	void Update () 
	{
		
	}
}
