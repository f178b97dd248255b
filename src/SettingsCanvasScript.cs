/*
 * Holds inspector-set start and end x and y values for the music and sound buttons, plus private
 * scaled copies and selection flags. Awake, Start and Update all have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingsCanvasScript : MonoBehaviour {

	public Button BtnMusic;
	public Button BtnSound;
	public int nBtnMusicStartPosX;
	public int nBtnMusicEndPosX;
	public int nBtnMusicPosY;
	public int nBtnSoundStartPosX;
	public int nBtnSoundEndPosX;
	public int nBtnSoundPosY;
	private int nBtnMusicStartPosXScaled;
	private int nBtnMusicEndPosXScaled;
	private int nBtnMusicPosYScaled;
	private int nBtnSoundStartPosXScaled;
	private int nBtnSoundEndPosXScaled;
	private int nBtnSoundPosYScaled;

	private bool bIsBtnMusicSelected;
	private bool bIsBtnSoundSelected;

	// Use this for initialization
	void Awake () 
	{

	}

	void Start () {
	}

	// Update is called once per frame
	void Update () 
	{
  	}
}
