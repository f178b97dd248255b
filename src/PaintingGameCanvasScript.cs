/*
 * Restores the saved picture id for the painting screen. On Escape or the back button it returns
 * to the PaintingGameMenu scene, setting ShowAd to 1 first.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintingGameCanvasScript : MonoBehaviour 
{
   public PaintingGameImageID ImageId;
   public PaintingGameDrawManager DrawManager;
   public UnityEngine.UI.Image ImageSelected;
	
	// Use this for initialization
	void Start () 
	{
		this.DrawManager = this.GetComponent<PaintingGameDrawManager>();
		
		int nSavedImageId = PlayerPrefs.GetInt("PaintingGameImageId", -1);
		// A missing key yields the -1 default, which falls back to picture 0.
		if(nSavedImageId == -1)
		{
            nSavedImageId = 0;
        }
        
        ImageId = (PaintingGameImageID)nSavedImageId;
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (Input.GetKeyDown(KeyCode.Escape))
        {
		    Debug.Log("PaintingGameCanvasScript KeyCode.Escape");

            PlayerPrefs.SetInt("ShowAd", 1);
		    Application.LoadLevel("PaintingGameMenu");
        }
	}

	public void OnBackButtonClicked()
    {
        Debug.Log("PaintingGameCanvasScript OnBackButtonClicked");
        // Only the back button records the sender and saves the prefs explicitly.
        PlayerPrefs.SetString("Sender","PaintingGame");
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("ShowAd", 1);
		Application.LoadLevel("PaintingGameMenu");
	}
	
	public void OnResetButtonClicked()
	{
	}
}
