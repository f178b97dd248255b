using UnityEngine;

/// <summary>
/// Forwards a difficulty button press to the main game canvas.
/// </summary>
public class MatchingGameDifficultyButton : MonoBehaviour 
{
	public MainGameCanvas MainGameCanvas;
    public GameObject Loading;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void OnClicked()
	{
		this.MainGameCanvas.OnDifficultyButtonClicked();
	}
}
