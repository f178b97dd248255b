using UnityEngine;

/// <summary>
/// Works out the screen size as a share of 1920 by 1080.
/// </summary>
public class PaintingGameMenuBackButtonScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
        float fPercentageWidth = Screen.width / 1920f;
        float fPercentageHeight = Screen.height / 1080f;
	}
		
	// Update is called once per frame
	void Update () 
	{
		
	}
}
