/*
 * Controls the painting scene's UI. Start reads the saved PaintingGameImageId and shows the
 * matching Resources sprite as ImgMain, or hides ImgMain when the id is -1, then selects the first
 * brush. Each of the fourteen brush handlers animates its brush together with its neighbours,
 * passes the brush colour to PaintingGameDrawManager, shows the matching star sprite and records
 * the brush index in brushNo. Escape and the previous button start the draw manager's
 * SaveTexture2D coroutine with the image name and return to the PaintingGameMenu scene; reset and
 * forward go to the draw manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintingGameUICanvasScript : MonoBehaviour {

	public PaintingGameDrawManager PaintingGameDrawManager;
					
	/// <summary>
	/// One colour per brush handler; only the red, green and blue channels are used.
	/// </summary>
	public Color Brush1Color;
	public Color Brush2Color;
	public Color Brush3Color;
	public Color Brush4Color;
	public Color Brush5Color;
	public Color Brush6Color;
	public Color Brush7Color;
	public Color Brush8Color;
	public Color Brush9Color;
	public Color Brush10Color;
	public Color Brush11Color;
	public Color Brush12Color;
	public Color Brush13Color;
	public Color Brush14Color;

	public Image ImgMain;

	public GameObject Star;

	/// <summary>
	/// Brush handler n uses index n-1 in both arrays, so each array needs at least 14 entries.
	/// </summary>
	public GameObject[] PaintBrushes;
	public Sprite[] Stars;
	
	/// <summary>
	/// Because it is static, the last selected zero-based brush index is shared by all instances
	/// and keeps its value across scene loads.
	/// </summary>
	public static int brushNo = 0;

	public GameObject Loading;
	
	/// <summary>
	/// Set only when a stored id exists, so it stays null when Start reads -1.
	/// </summary>
	private string strFilename;
	// Use this for initialization
	void Start () {

		// -1 is both the default when nothing was saved and the value the menu stores for
		// PGID_EMPTY.
		int nImageId = PlayerPrefs.GetInt ("PaintingGameImageId",-1);

		if(nImageId != -1)
		{
			strFilename = PaintingGameMenuScript.GetImageNameForImageID((PaintingGameImageID)nImageId);
			ImgMain.sprite = Resources.Load<Sprite> ("PaintingGameMenuButtonImages/"+strFilename);
			
			Debug.Log("XXXXXXXX = "+ strFilename);
		}
		else{
			ImgMain.enabled = false;
			
			Debug.Log("YYYYYYYYY");
		}

		// Selecting brush 1 at start gives the draw manager an initial colour, shows the first
		// star and sets brushNo to 0.
		OnClickedBrush1 ();
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Debug.Log ("PaintingGameUICanvasScript KeyCode.Escape");
			
			PlayerPrefs.SetInt ("ShowAd",1);
			
			// strFilename is passed as it stands, which is null when no picture was chosen.
			StartCoroutine( PaintingGameDrawManager.SaveTexture2D(strFilename));

			Application.LoadLevel ("PaintingGameMenu");
		}	
	}

	public void OnResetButtonClicked()
	{
		PaintingGameDrawManager.ResetLines ();
	}

	public void OnPrevButtonClicked()
	{
		Debug.Log ("PaintingGameUICanvasScript OnPrevButtonClicked");
		PlayerPrefs.SetInt ("LevelToLoad", 3);
		PlayerPrefs.Save ();
		// Needs an active GameObject named Ads that carries an AdmobBanner; GameObject.Find
		// returns null when there is none.
		GameObject.Find ("Ads").GetComponent<AdmobBanner>().DestroyAd();

		StartCoroutine( PaintingGameDrawManager.SaveTexture2D(strFilename));

		Application.LoadLevel ("PaintingGameMenu");
		
	}
	
	public void OnFwdButtonClicked()
	{
		PaintingGameDrawManager.DisplayNextCharacter ();
	}
	
	public void OnChangeCaseButtonClicked()
	{
	}
	
	
	public void OnClickedBrush1()
	{

		// AnimateBrush receives the chosen brush followed by its previous and next neighbours in
		// PaintBrushes; brush 1 has no previous one, so null is passed.
		GetComponent<PaintBrushAnimation> ().AnimateBrush (PaintBrushes [0], null, PaintBrushes [1]);
		// Building the Color from r, g and b alone sets alpha to 1, whatever alpha the Inspector
		// colour has.
		PaintingGameDrawManager.ChangeColor (new Color (Brush1Color.r, Brush1Color.g, Brush1Color.b));
		Star.GetComponent<Image> ().sprite = Stars [0];
		brushNo = 0;


	}


	public void OnClickedBrush2()
	{
		
		GetComponent<PaintBrushAnimation> ().AnimateBrush (PaintBrushes [1], PaintBrushes [0], PaintBrushes [2]);
		PaintingGameDrawManager.ChangeColor (new Color (Brush2Color.r, Brush2Color.g, Brush2Color.b));
		Star.GetComponent<Image> ().sprite = Stars [1];
		brushNo = 1;
		


	}


	public void OnClickedBrush3()
	{
		
		GetComponent<PaintBrushAnimation> ().AnimateBrush (PaintBrushes [2], PaintBrushes [1], PaintBrushes [3]);
		PaintingGameDrawManager.ChangeColor (new Color(Brush3Color.r, Brush3Color.g, Brush3Color.b));
		Star.GetComponent<Image> ().sprite = Stars [2];
		brushNo = 2;
		


	}

	public void OnClickedBrush4()
	{
		
		GetComponent<PaintBrushAnimation> ().AnimateBrush (PaintBrushes [3], PaintBrushes [2], PaintBrushes [4]);
		PaintingGameDrawManager.ChangeColor (new Color(Brush4Color.r, Brush4Color.g, Brush4Color.b));
		Star.GetComponent<Image> ().sprite = Stars [3];
		brushNo = 3;
		


	}

	public void OnClickedBrush5()
	{
		
		GetComponent<PaintBrushAnimation> ().AnimateBrush (PaintBrushes [4], PaintBrushes [3], PaintBrushes [5]);
		PaintingGameDrawManager.ChangeColor (new Color(Brush5Color.r, Brush5Color.g, Brush5Color.b));
		Star.GetComponent<Image> ().sprite = Stars [4];
		brushNo = 4;



	}
	public void OnClickedBrush6 ()
	{
		GetComponent<PaintBrushAnimation> ().AnimateBrush (PaintBrushes [5], PaintBrushes [4], PaintBrushes [6]);
		PaintingGameDrawManager.ChangeColor (new Color(Brush6Color.r, Brush6Color.g, Brush6Color.b));
		Star.GetComponent<Image> ().sprite = Stars [5];
		brushNo = 5;

	}

	public void OnClickedBrush7()
	{
		GetComponent<PaintBrushAnimation> ().AnimateBrush (PaintBrushes [6], PaintBrushes [5], PaintBrushes [7]);
		PaintingGameDrawManager.ChangeColor (new Color(Brush7Color.r, Brush7Color.g, Brush7Color.b));
		Star.GetComponent<Image> ().sprite = Stars [6];
		brushNo = 6;


	}

	public void OnClickedBrush8()
	{
		GetComponent<PaintBrushAnimation> ().AnimateBrush (PaintBrushes [7], PaintBrushes [6], PaintBrushes [8]);
		PaintingGameDrawManager.ChangeColor (new Color(Brush8Color.r, Brush8Color.g, Brush8Color.b));
		Star.GetComponent<Image> ().sprite = Stars [7];
		brushNo = 7;


	}

	public void OnClickedBrush9 ()
	{
		GetComponent<PaintBrushAnimation> ().AnimateBrush (PaintBrushes [8], PaintBrushes [7], PaintBrushes [9]);
		PaintingGameDrawManager.ChangeColor (new Color(Brush9Color.r, Brush9Color.g, Brush9Color.b));
		Star.GetComponent<Image> ().sprite = Stars [8];
		brushNo = 8;

	}

	public void OnClickedBrush10 ()
	{
		GetComponent<PaintBrushAnimation> ().AnimateBrush (PaintBrushes [9], PaintBrushes [8], PaintBrushes [10]);
		PaintingGameDrawManager.ChangeColor (new Color(Brush10Color.r, Brush10Color.g, Brush10Color.b));
		Star.GetComponent<Image> ().sprite = Stars [9];
		brushNo = 9;

	}

	public void OnClickedBrush11 ()
	{
		GetComponent<PaintBrushAnimation> ().AnimateBrush (PaintBrushes [10], PaintBrushes [9], PaintBrushes [11]);
		PaintingGameDrawManager.ChangeColor (new Color(Brush11Color.r, Brush11Color.g, Brush11Color.b));
		Star.GetComponent<Image> ().sprite = Stars [10];
		brushNo = 10;

	}

	public void OnClickedBrush12 ()
	{
		GetComponent<PaintBrushAnimation> ().AnimateBrush (PaintBrushes [11], PaintBrushes [10], PaintBrushes [12]);
		PaintingGameDrawManager.ChangeColor (new Color(Brush12Color.r, Brush12Color.g, Brush12Color.b));
		Star.GetComponent<Image> ().sprite = Stars [11];
		brushNo = 11;

	}

	public void OnClickedBrush13()
	{
		GetComponent<PaintBrushAnimation> ().AnimateBrush (PaintBrushes [12], PaintBrushes [11], PaintBrushes [13]);
		PaintingGameDrawManager.ChangeColor (new Color(Brush13Color.r, Brush13Color.g, Brush13Color.b));
		Star.GetComponent<Image> ().sprite = Stars [12];
		brushNo = 12;


	}

	public void OnClickedBrush14()
	{
		// As the last brush, 14 has no next neighbour, so null is passed in that slot.
		GetComponent<PaintBrushAnimation> ().AnimateBrush (PaintBrushes [13], PaintBrushes [12], null);
		PaintingGameDrawManager.ChangeColor (new Color(Brush14Color.r, Brush14Color.g, Brush14Color.b));
		Star.GetComponent<Image> ().sprite = Stars [13];
		brushNo = 13;

	}
	
	
	
	
}
