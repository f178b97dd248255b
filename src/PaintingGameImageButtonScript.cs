/*
 * Forwards a click on a picture button to PaintingGameMenuPanelScript, together with the button's
 * image id and audio clip.
 */
using UnityEngine;

public class PaintingGameImageButtonScript : MonoBehaviour 
{
    public PaintingGameImageID ImageId;
    public PaintingGameMenuPanelScript PaintingGameMenuPanelScript;
    public GameObject Image;
    public AudioClip ImageAudio;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void OnPaintingGameMenuButtonClicked()
    {
    	Debug.Log("OnPaintingGameMenuButtonClicked");
    	PaintingGameMenuPanelScript.OnButtonClicked(ImageId, ImageAudio);
    }
}
