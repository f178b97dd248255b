/*
 * Fills the end-of-game summary texts from MainGameCanvas's statistics. On reset it restarts the
 * game, shows the banner on the object named Ads and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchingGameSuccessCanvasScript : MonoBehaviour 
{
	public MainGameCanvas MainGameCanvas;
    public Text TextPairs;
    public Text TextAttempts;
    public Text TextMisses;
    public Text TextAccuracy;
    public Text TextTotalTime;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

    public void OnResetButtonClicked()
    {
        MainGameCanvas.ResetGame();
        GameObject.Find("Ads").GetComponent<AdmobBanner>().ShowAd();
        this.gameObject.SetActive(false);
    }
    
    public void OnGameOver()
   	{
   		TextPairs.text = string.Format("{0}", MainGameCanvas.GetTotalPairs());
   		TextAttempts.text = string.Format("{0}", MainGameCanvas.GetTotalAttempts());
        TextMisses.text = string.Format("{0}", MainGameCanvas.GetTotalMisses());
        // Accuracy shows two integer and two decimal digits, so 7.5 becomes 07.50%.
        TextAccuracy.text = string.Format("{0:00.00}%", MainGameCanvas.GetAccuracyPercentage());
        
        float fTotalTime = MainGameCanvas.GetTotalTime();
        
        // The cast to int comes first, so whole seconds are split into mm:ss: 125.7 s gives 02:05.
        TextTotalTime.text = string.Format("{0:00}:{1:00}", (int)fTotalTime/60, (int)fTotalTime%60);
   	}
}
