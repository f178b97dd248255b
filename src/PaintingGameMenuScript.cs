/*
 * Drives the picture menu scene: it sets its AudioSource volume from the saved SoundVolume
 * preference and sends Escape and the back button to the MenuScreen scene. A picture choice
 * becomes a stored PaintingGameImageId before the PaintingGame scene loads. Every scene change
 * first activates the Loading object and then goes through DisplayLevel's half-second delay.
 * GetImageNameForImageID is static and gives the name that the panel and the painting canvas both
 * use to load a picture's image.
 */
using UnityEngine;
using System.Collections;

public class PaintingGameMenuScript : MonoBehaviour {

	public GameObject Panel;
	public Vector2 ScreenSize;
	public Vector2 ScreenCenter;
	public GameObject	Loading;
	// Use this for initialization
	void Start () {

		// 0.5 is used when no volume has been saved.
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SoundVolume", 0.5F);
		ScreenSize = new Vector2 (Screen.width, Screen.height);

		ScreenCenter = new Vector2 (Screen.width / 2f, Screen.height / 2f);
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Debug.Log ("PaintingGameImageID KeyCode.Escape");
			
			Loading.gameObject.SetActive (true);

			StartCoroutine(DisplayLevel("MenuScreen"));
		}
	}

	/// <summary>
	/// Waits half a second after the caller has activated Loading, then loads the named scene.
	/// </summary>
	IEnumerator DisplayLevel(string levelName)
	{
		Debug.Log ("PaintingGameImageID DisplayLevel");
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel (levelName);
	}

	public void OnBackButtonClicked()
	{
		Debug.Log ("PaintingGameImageID OnBackButtonClicked");
		// Going back to the main menu clears the ShowAd flag, while both paths into the painting
		// scene set it to 1.
		PlayerPrefs.SetInt("ShowAd",0);		
		Loading.gameObject.SetActive (true);
		
		StartCoroutine(DisplayLevel("MenuScreen"));
	}

	public void OnPictureSelected(PaintingGameImageID imgId, AudioClip AudioToPlay)
	{
		// PGID_EMPTY is stored as -1, the value the painting canvas reads as no picture and for
		// which it hides its main image.
		if (imgId == PaintingGameImageID.PGID_EMPTY) {
			PlayerPrefs.SetInt ("PaintingGameImageId",-1);
		} else {

			PlayerPrefs.SetInt ("PaintingGameImageId", (int)imgId);
		}
		PlayerPrefs.Save ();
		PlayerPrefs.SetInt ("ShowAd",1);
		
		// The clip is assigned here so that the Play call in the coroutine uses it.
		GetComponent<AudioSource>().clip = AudioToPlay;
		
		StartCoroutine (ButtonClicked_Coroutine());
	}

	/// <summary>
	/// Counting DisplayLevel's delay, the painting scene loads about 1.5 s after the click, and the
	/// clip plays for a second before Loading appears.
	/// </summary>
	IEnumerator ButtonClicked_Coroutine()
	{
		GetComponent<AudioSource>().Play ();
		
		yield return new WaitForSeconds (1f);
		
		Loading.gameObject.SetActive (true);

		StartCoroutine(DisplayLevel("PaintingGame"));
	}

		/// <summary>
		/// Ids with no case, including integers cast to the enum that match no named value, log a
		/// message and return an empty string; PGID_EMPTY maps to None.
		/// </summary>
		public static string GetImageNameForImageID(PaintingGameImageID imageID)
	{
		switch (imageID) 
		{
			case PaintingGameImageID.PGID_EMPTY:			return "None";
			case PaintingGameImageID.PGID_1:				return "airplane";
			case PaintingGameImageID.PGID_2:				return "apple";
			case PaintingGameImageID.PGID_3:				return "bumblebee";
			case PaintingGameImageID.PGID_4:				return "clock";
			case PaintingGameImageID.PGID_5:				return "crown";	
			case PaintingGameImageID.PGID_6:				return "diamond";
			case PaintingGameImageID.PGID_7:				return "donut";
			case PaintingGameImageID.PGID_8:				return "egg";
			case PaintingGameImageID.PGID_9:				return "eye";
			case PaintingGameImageID.PGID_10:				return "flaf";
			case PaintingGameImageID.PGID_11:				return "folder";
			case PaintingGameImageID.PGID_12:				return "gift_box";
			case PaintingGameImageID.PGID_13:				return "glasses";
			case PaintingGameImageID.PGID_14:				return "heart";
			case PaintingGameImageID.PGID_15:				return "house";
			case PaintingGameImageID.PGID_16:				return "ice_cream";
			case PaintingGameImageID.PGID_17:				return "igloo";
			case PaintingGameImageID.PGID_18:				return "jackolantern_0033";
			case PaintingGameImageID.PGID_19:				return "jellyfish";
			case PaintingGameImageID.PGID_20:				return "key";
			case PaintingGameImageID.PGID_21:				return "king";
			case PaintingGameImageID.PGID_22:				return "lighthouse";
			case PaintingGameImageID.PGID_23:				return "lock";
			case PaintingGameImageID.PGID_24:				return "magnet";
			case PaintingGameImageID.PGID_25:				return "mail";
			case PaintingGameImageID.PGID_26:				return "nest";
			case PaintingGameImageID.PGID_27:				return "newspaper";
			case PaintingGameImageID.PGID_28:				return "octopus";
			case PaintingGameImageID.PGID_29:				return "owl";
			case PaintingGameImageID.PGID_30:				return "paint_brush";
			case PaintingGameImageID.PGID_31:				return "pencil";
			case PaintingGameImageID.PGID_32:				return "pig";
			case PaintingGameImageID.PGID_33:				return "queen";
			case PaintingGameImageID.PGID_34:				return "quill";
			case PaintingGameImageID.PGID_35:				return "robot";
			case PaintingGameImageID.PGID_36:				return "rocket";
			case PaintingGameImageID.PGID_37:				return "scissors";
			case PaintingGameImageID.PGID_38:				return "shield";
			case PaintingGameImageID.PGID_39:				return "thermometre";
			case PaintingGameImageID.PGID_40:				return "tooth";
			case PaintingGameImageID.PGID_41:				return "umbrella";
			case PaintingGameImageID.PGID_42:				return "unicucle";
			case PaintingGameImageID.PGID_43:				return "van";
			case PaintingGameImageID.PGID_44:				return "violin";
			case PaintingGameImageID.PGID_45:				return "wallet";
			case PaintingGameImageID.PGID_46:				return "watermelon";
			case PaintingGameImageID.PGID_47:				return "xray";
			case PaintingGameImageID.PGID_48:				return "xylophone_";
			case PaintingGameImageID.PGID_49:				return "yarn";
			case PaintingGameImageID.PGID_50:				return "yoyo";

			case PaintingGameImageID.PGID_51:				return "zebra";
			case PaintingGameImageID.PGID_52:				return "zipper";

			case PaintingGameImageID.PGID_MORE_TO_COME:		return "MoreToCome";
		}
		Debug.Log ("Image ID not found");
		return string.Empty;
	}

	public void OnHorizontalSwipe(float fVal) {
	}

	private void OnSwipeLeft(float fVal)
	{
	}

	private void OnRightSwipe(float fVal)
	{
	}

	/// <summary>
	/// The range check compares underlying enum values, so only ids numbered from PGID_EMPTY
	/// through PGID_52 go ahead. The raw value is stored with no -1 mapping, and the scene loads
	/// without playing any audio.
	/// </summary>
	public void OnImageButtonClicked(GameObject go)
	{
		PaintingGameImageButtonScript ImageButtonScript = go.GetComponent<PaintingGameImageButtonScript> ();

		if (ImageButtonScript != null) {
			if (ImageButtonScript.ImageId >= PaintingGameImageID.PGID_EMPTY 
			    && ImageButtonScript.ImageId <= PaintingGameImageID.PGID_52 ) {
				PlayerPrefs.SetInt("ShowAd",1);
				PlayerPrefs.SetInt ("PaintingGameImageId", (int)ImageButtonScript.ImageId);
				PlayerPrefs.Save();

				Loading.gameObject.SetActive (true);
		
				StartCoroutine(DisplayLevel("PaintingGame"));
			}
		}
		else {
			Debug.Log ("ImageID not set for PaintingGameImageButton");
		}
	}


}
