/*
 * Runs the main menu. Start restores the sound and music volumes from PlayerPrefs and hides the
 * settings canvas. Each game button starts one scene load through the DisplayLevel coroutine, and
 * bHasStartedLoadingLevel lets only the first such click take effect. ShowSettingsPane opens or
 * closes the settings canvas while hiding or showing MenuBtns, and Update closes it when a click
 * lands outside SettingsImage. The volume callbacks apply a slider value and store it under the
 * same keys that Start reads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuScreenCanvasScript : MonoBehaviour {

	public GameObject GOSettingsCanvas;
	private bool IsSettingsActive;
	/// <summary>
	/// Set true by the first game button and not reset in this class, so further loads and the
	/// settings pane stay blocked until the scene changes.
	/// </summary>
	private bool bHasStartedLoadingLevel;
	public AdmobBanner AdBanner;
	public RectTransform SettingsImage;
	public AudioSource AudioSource;
	public Slider MusicSlider;
	public Slider SoundSlider;
	public GameObject BGMusic;
	public Image Loading;

	[SerializeField]
	private Button[] MenuBtns;
	// Use this for initialization
	void Start () 
	{
		IsSettingsActive = false;
		bHasStartedLoadingLevel = false;
		GOSettingsCanvas.SetActive (false);
		// Both keys default to 0.5 until a slider has stored a value.
		GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("SoundVolume", 0.5f);
		BGMusic.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("MusicVolume", 0.5f);
	}

	// Update is called once per frame
	void Update () 
	{
		// if escape button is pressed, just quit
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{ 
			Application.Quit ();
		}

		// Only presses outside the settings image close the pane; the clamped point from
		// SanitizePosition is not used here.
		if (IsSettingsActive && Input.GetMouseButtonDown (0)) 
		{
			Vector3 MousePosition = Input.mousePosition;
			Vector3 outMousePosition;
			if (!SanitizePosition (SettingsImage, MousePosition, out outMousePosition)) 
			{
				ShowSettingsPane (false);
			}
		}
	}

	bool SanitizePosition(RectTransform rect, Vector3 pos, out Vector3 outPos)
	{
		float minX, maxX, minY, maxY;	
		bool bIsWithInCorners = true;

		outPos = new Vector3 ();

		Vector3[] corners = new Vector3[4];
		SettingsImage.GetWorldCorners (corners);

		// Corners are stored clockwise – bottom left, top left, top right and bottom right
		var size = RectTransformUtility.WorldToScreenPoint (Camera.main, corners[2]);

		// Screen bounds come from corner 0 (min x and y), corner 2 (max x) and corner 1 (max y).
		// If these map to (100,50) and (500,400), a click at (520,200) returns false.
		minX = (RectTransformUtility.WorldToScreenPoint (Camera.main, corners [0]).x);
		minY = (RectTransformUtility.WorldToScreenPoint (Camera.main, corners [0]).y);
		maxX = (RectTransformUtility.WorldToScreenPoint (Camera.main, corners [2]).x);
		maxY = (RectTransformUtility.WorldToScreenPoint (Camera.main, corners [1]).y);


		// If the point is not within the screen area, ignore it.
		if (pos.x < minX || pos.x > maxX || pos.y < minY || pos.y > maxY) 
		{
			bIsWithInCorners = false;
		}

		// The clamp keeps a 20-pixel inset on the left, right and top and 40 on the bottom. With
		// the bounds above, (520,200) becomes (480,200) before it is converted to world space.
		outPos.x = Mathf.Clamp (pos.x, minX+20, maxX-20);
		outPos.y = Mathf.Clamp (pos.y, minY+40, maxY-20);

		outPos = Camera.main.ScreenToWorldPoint (outPos);

		return bIsWithInCorners;
	}

	public void OnTracingGameButtonClicked()
	{		
		if (!bHasStartedLoadingLevel) 
		{
			AudioSource.Play ();
			bHasStartedLoadingLevel = true;
			// Only the tracing path sets ShowAd. The other two game paths destroy the banner on
			// the object named Ads instead.
			PlayerPrefs.SetInt ("ShowAd", 1);
			Loading.gameObject.SetActive (true);
			StartCoroutine (DisplayLevel("TracingGameMenu"));
		}
	}

	IEnumerator DisplayLevel(string levelName)
	{
		// The half-second wait lets the click sound and the Loading image show before the scene
		// loads.
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel (levelName);
	}

	public void OnMatchingGameButtonClicked()
	{		
		if (!bHasStartedLoadingLevel) 
		{
			AudioSource.Play ();
			bHasStartedLoadingLevel = true;
			GameObject.Find("Ads").GetComponent<AdmobBanner>().DestroyAd();
			Loading.gameObject.SetActive (true);
			StartCoroutine (DisplayLevel("MatchingGame"));
		}
	}

	public void OnPaintingGameButtonClicked()
	{		
		if (!bHasStartedLoadingLevel) 
		{
			AudioSource.Play ();
			bHasStartedLoadingLevel = true;
			GameObject.Find("Ads").GetComponent<AdmobBanner>().DestroyAd();
			Loading.gameObject.SetActive (true);
			StartCoroutine (DisplayLevel("PaintingGameMenu"));
		}
	}

	public void OnSettingsButtonClicked()
	{
		if (!bHasStartedLoadingLevel) 
		{
			// The sliders are synced to the live volumes before the pane opens. Music is read from
			// the object named BackgroundMusic.
			MusicSlider.value = GameObject.Find ("BackgroundMusic").GetComponent<AudioSource> ().volume;
			SoundSlider.value = GetComponent<AudioSource> ().volume;
			AudioSource.Play ();
			ShowSettingsPane (true);
		}
	}

	public void OnMusicVolumeChanged(float fVolume)
	{
		GameObject.Find ("BackgroundMusic").GetComponent<AudioSource> ().volume = fVolume;
		PlayerPrefs.SetFloat ("MusicVolume", fVolume);
	}

	public void OnSoundVolumeChanged(float fVolume)
	{
		GetComponent<AudioSource> ().volume = fVolume;
		PlayerPrefs.SetFloat ("SoundVolume", fVolume);
	}

	void ShowSettingsPane(bool bShow)
	{
		if (bShow) 
		{
			disableMenuButton ();
			GOSettingsCanvas.SetActive (true);	
		} 
		else 
		{
			enableMenuButton ();
			GOSettingsCanvas.SetActive (false);
		}

		IsSettingsActive = bShow;
	}

	void disableMenuButton()
	{		
		foreach (Button btnMenu in MenuBtns) {
			btnMenu.gameObject.SetActive (false);
		}
	}

	void enableMenuButton()
	{		
		foreach (Button btnMenu in MenuBtns) {
			btnMenu.gameObject.SetActive (true);
		}
	}
}
