/*
 * Builds a grid of picture buttons, 2 rows by 27 columns, for choosing a painting, and scales
 * every size from a 1920x1080 layout to the current screen. Start instantiates each cell,
 * positions it and parents it under m_panel. It gives picture cells an image id, an audio clip and
 * a texture, and sizes their children from two per-cell tables. Update records where the mouse
 * went down, and OnButtonClicked uses that point to tell a tap from a drag before passing the
 * choice through OnImageSelected to PaintingGameMenuScript. The scroll methods share velocity and
 * displacement state and move this object sideways between the two ends of the grid.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PaintingGameMenuPanelScript : MonoBehaviour {

	public GameObject m_panel;
	public GameObject m_GameController;
	public GameObject PaintingGameMenuButtonPrefab;
	public GameObject PaintingGameMenuMoreToComePrefab;
	public PaintingGameMenuScript PaintingGameMenuScript;

	private Vector2 ScreenSize;
	private Vector2 ScreenCenter;
	private float xScalingFactor;
	private float yScalingFactor;

	private Vector2 posFirstButton;

	private float fButtonHeight;
	private float fButtonWidth;
	private float fVerticalSpacing;
	private float fHorizontalSpacing;

	private Vector3 vecTranslate;

	/// <summary>
	/// Holds every instantiated cell as [row, column]; OnDestroy walks it to destroy each one.
	/// </summary>
	private GameObject[,] aMenuButtons;

	private int nRows;
	private int nColumns;

	private int nButtonWidth;
	private int nButtonHeight;
	
	private int nButtonWidthScaled;
	private int nButtonHeightScaled;
	
	private float fButtonWidthMultiplier;
	private float fButtonHeightMultiplier;
	private int nXPadding;
	private int nYPadding;
	private int nHorizontalSpacing;
	private int nVerticalSpacing;
	
	/// <summary>
	/// nScrollDisplacement stays within 0..nTotalScrollLength and starts at nTotalScrollLength;
	/// fScrollVelocity is in pixels per second, and its sign gives the direction.
	/// </summary>
	private bool bIsScrolling;
	private int nTotalScrollLength;
	private int nScrollDisplacement;
	private float fScrollVelocity;

	/// <summary>
	/// Start overwrites both values from the screen width, so values set in the Inspector are not
	/// kept.
	/// </summary>
	public float fScrollDecelaraion;
	public float fScrollAccelarationUnit;

	public List<Sprite> aSpriteResources;
	public List<AudioClip> ImageAudios;

	bool bIsMouseDown;
	Vector3 prevMousePos;
	Vector3 mouseDownPosition;

	Vector3 vecButtonScale;
	WWW www;

	/// <summary>
	/// Passes the selection straight on to the menu script, which stores it and loads the painting
	/// scene.
	/// </summary>
	public void OnImageSelected(PaintingGameImageID imgId, AudioClip AudioToPlay)
	{
		PaintingGameMenuScript.OnPictureSelected(imgId, AudioToPlay);
	}

	// Use this for initialization
	void Start () {

		// The sizes, paddings and spacings below are pixels of a 1920x1080 layout and are scaled
		// to the screen further down.
		nButtonWidth = 370;
		nButtonHeight = 370;

		nXPadding = 210;
		nYPadding = 200;
		
		nHorizontalSpacing = 40;
		nVerticalSpacing = 20;

		
		ScreenSize = new Vector2 (Screen.width, Screen.height);
		
		ScreenCenter = new Vector2 (Screen.width / 2, Screen.height / 2);
		
		// On a 1280x720 screen both factors are 0.667, so a 370 px button becomes 246 px and the
		// 210 px padding becomes 140 px.
		xScalingFactor = Screen.width / 1920f;
		yScalingFactor = Screen.height / 1080f;
		
		RectTransform BtnTransform = PaintingGameMenuButtonPrefab.GetComponent<RectTransform> ();
		
		// Combines the screen scale with the ratio of the 370 px target to the prefab's own rect,
		// so the localScale applied later gives the target size; a 185 px prefab on a 1920 screen
		// gives 2.0.
		fButtonWidthMultiplier = xScalingFactor * (nButtonWidth / BtnTransform.rect.width);
		fButtonHeightMultiplier = yScalingFactor * (nButtonHeight /BtnTransform.rect.height);
		

		nButtonWidthScaled = (int)(nButtonWidth * xScalingFactor);
		nButtonHeightScaled = (int)(nButtonHeight * yScalingFactor);
		

		nXPadding = (int)(xScalingFactor * nXPadding);
		nYPadding = (int)(yScalingFactor * nYPadding);
		
		nHorizontalSpacing = (int)(xScalingFactor * nHorizontalSpacing);
		nVerticalSpacing = (int)(yScalingFactor * nVerticalSpacing);

		LoadImageResources();
		nRows = 2;
		nColumns = 27;

		aMenuButtons = new GameObject[nRows, nColumns];

		// Half a scaled button is added to the padding, so on a 1920x1080 screen the first column
		// sits at x 395 and the first row at y 695, with columns 410 px apart and rows 390 px
		// apart.
		int nXStart = nXPadding + nButtonWidthScaled / 2;
		int nYStart = Screen.height - (nYPadding + nButtonHeightScaled / 2);
        
        vecButtonScale = new Vector3(fButtonWidthMultiplier, fButtonHeightMultiplier, 1);

		int nXSpacing = nButtonWidthScaled + nHorizontalSpacing;
		int nYSpacing = nButtonHeightScaled + nVerticalSpacing;
		Vector3 vecButtonPosition = new Vector3();

		for (int i = 0; i < nRows; ++i) 
		{
			// Screen y grows upward, so subtracting places each later row lower than the one
			// before.
			int nYPos = nYStart - i * nYSpacing;

			for (int j = 0; j < nColumns; ++j) 
			{
				GameObject go = null;

				// Only the final cell of the last row gets the more-to-come prefab; every other
				// cell is a picture button.
				if (i == nRows - 1 && j == nColumns -1 )
				{
					go = (GameObject)Instantiate(PaintingGameMenuMoreToComePrefab);
				}
				else
				{
					go = (GameObject)Instantiate(PaintingGameMenuButtonPrefab);
				}

				int nXPos = nXStart + j * nXSpacing;

				vecButtonPosition.x = nXPos;
				vecButtonPosition.y = nYPos;

				go.transform.position = vecButtonPosition;
                go.transform.localScale = vecButtonScale;
                // With the default worldPositionStays of true, SetParent keeps the world position
                // just assigned and adjusts local scale to preserve world scale.
                go.transform.SetParent (m_panel.transform);

				// Only first-row buttons are stored, at index j from 0 to 26, so
				// MyGlobals.ButtonsArray needs room for 27 entries.
				if (i == 0 )
				{
					MyGlobals.ButtonsArray[j] = go.GetComponent<Button>();
				}

				PaintingGameImageButtonScript ImageButtonScript = go.GetComponent<PaintingGameImageButtonScript>();

				// Cells whose prefab has no PaintingGameImageButtonScript get no id, audio or
				// image.
				if ((ImageButtonScript != null) )
				{
					ImageButtonScript.PaintingGameMenuPanelScript = this;
					// The id is the flat grid index, so row 1, column 0 gives 27. The same index
					// picks the audio clip, so ImageAudios needs an entry at every index reached,
					// for example 52 for row 1, column 25.
					ImageButtonScript.ImageId = (PaintingGameImageID)(i * nColumns + j);
					ImageButtonScript.ImageAudio = ImageAudios[i * nColumns + j];

					RawImage ImageRenderer = ImageButtonScript.Image.GetComponent< RawImage>();

					string strImageName =  PaintingGameMenuScript.GetImageNameForImageID(ImageButtonScript.ImageId);

					// A texture from LoadPNG takes priority; the Resources image below is loaded
					// only when this returns nothing.
					Texture2D tex = PaintingGameDrawManager.LoadPNG(strImageName);
					ImageRenderer.texture = tex;

	                foreach (Transform child in go.transform)
	                {
	                    // ImageDimension returns a nonzero size on every path, so this size is
	                    // always applied to each child first.
	                    Vector2 vec = ImageDimension(i, j);

	                    if (vec.x != 0 && vec.y != 0)
	                    {
	                        child.GetComponent<RectTransform>().sizeDelta = vec;
	                    }

						// When a loaded texture exists, the after-drawn table overrides that size;
						// a zero entry there instead widens the child's current rect by 100 px and
						// keeps its height.
						if (ImageRenderer.texture)
						{
							Vector2 vec1 = ImageDimensionAfterDrawn(i, j);

							if (vec1.x != 0 && vec1.y != 0)
							{
								child.GetComponent<RectTransform>().sizeDelta = vec1;
							}
							else
							{
								child.GetComponent<RectTransform>().sizeDelta = new Vector2(child.GetComponent<RectTransform>().rect.width +100, child.GetComponent<RectTransform>().rect.height);
							}
						}
	                }
					
					if (!ImageRenderer.texture)
					{
						// Falls back to the image with the same name under the
						// PaintingGameMenuButtonImages Resources path.
						ImageRenderer.texture = Resources.Load<Texture>("PaintingGameMenuButtonImages/" + strImageName);
					}
					
				}

				aMenuButtons[i,j] = go;
			}
		}
		
		prevMousePos = new Vector2 (0, 0);
		mouseDownPosition = new Vector2 (0, 0);
		bIsScrolling = false;
		
		// This is the full grid width plus both paddings minus the screen width, which is how far
		// the panel can shift; on 1280x720 it is 27*246 + 26*26 - 1280 + 2*140 = 6318.
		nTotalScrollLength = (nColumns * nButtonWidthScaled) + ((nColumns - 1) * nHorizontalSpacing) - ((int)ScreenSize.x) + 2 * nXPadding;
		// Because displacement starts at the maximum, only moves that reduce it have any effect
		// until it has decreased.
		nScrollDisplacement = nTotalScrollLength;
		fScrollVelocity = 0;
		
		vecTranslate = new Vector3 ();
		
		// On a 1920-wide screen the unit is 640 px/s and the deceleration 3840 px/s², and
		// UpdateScroll caps speed at five units, 3200 px/s.
		fScrollAccelarationUnit = ScreenSize.x / 3;
		fScrollDecelaraion = 6 * fScrollAccelarationUnit;
		
		bIsMouseDown = false;

	}

	/// <summary>
	/// nRows and nColumns are set in Start, so if Start never ran both are 0 and the loops do
	/// nothing.
	/// </summary>
	void OnDestroy()
	{
		for (int i = 0; i < nRows; ++i) 
		{
			for (int j = 0; j < nColumns; ++j) 
			{
				Destroy(aMenuButtons[i, j]);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// The press position is kept for OnButtonClicked, which compares it with the pointer at
		// click time to tell taps from drags.
		if (Input.GetMouseButtonDown (0)) {
			bIsMouseDown = true;
			prevMousePos = Input.mousePosition;
			
			mouseDownPosition = Input.mousePosition;
			
		}
		else if	(Input.GetMouseButtonUp(0))
		{
			bIsMouseDown = false;
		}
	}

	void LoadImageResources()
	{
	}
	


	/// <summary>
	/// A delta opposing the current velocity stops scrolling at once. Otherwise velocity grows by
	/// unit * delta * frame time * 1000, so a 0.01 delta at 640 px/s over a 0.016 s frame adds
	/// about 102 px/s.
	/// </summary>
	void CheckScrollStop (float fDelta) {
		if ((fScrollVelocity > 0 && fDelta < 0) || (fScrollVelocity < 0 && fDelta > 0)) {
			fScrollVelocity = 0;
			bIsScrolling = false;
		} else {
			fScrollVelocity += fScrollAccelarationUnit * fDelta * Time.deltaTime * 1000;
			bIsScrolling = true;
		}
	}
	
	/// <summary>
	/// Replaces the velocity outright instead of adding to it, with delta acting as a multiple of
	/// the acceleration unit.
	/// </summary>
	void UpdateScrollVelocity(float fDelta)
	{
		fScrollVelocity = (fScrollAccelarationUnit * fDelta);
		bIsScrolling = true;
	}
	
	/// <summary>
	/// Each frame clamps speed, moves by the whole-pixel part of velocity * frame time and clamps
	/// displacement into 0..nTotalScrollLength. It then translates only by the distance actually
	/// applied, so the panel never passes either end.
	/// </summary>
	void UpdateScroll() {
		if (bIsScrolling) {
			
			fScrollVelocity = Mathf.Clamp (fScrollVelocity, -(fScrollAccelarationUnit * 5), (fScrollAccelarationUnit * 5));
			
			float fMove = fScrollVelocity * Time.deltaTime;
			// The cast truncates toward zero, so a speed under 1 px per frame moves nothing that
			// frame.
			int nMove = (int)fMove;
			
			int nMoveFinal = nScrollDisplacement + nMove;
			
			nMoveFinal = Mathf.Clamp (nMoveFinal, 0, nTotalScrollLength);
			
			int nPos = nMoveFinal - nScrollDisplacement;
			
			nScrollDisplacement += nPos;
			vecTranslate.x = nPos;
			
			gameObject.transform.Translate (vecTranslate);

			// Reaching either end stops scrolling even if some velocity remains.
			if (nScrollDisplacement <= 0 || nScrollDisplacement >= nTotalScrollLength) {
				bIsScrolling = false;
			}
			
			// Deceleration takes fScrollDecelaraion * frame time off the speed's magnitude and
			// keeps its sign; if that would reach zero, velocity is zeroed instead of reversing.
			// At 3840 px/s² and 60 fps each frame removes 64 px/s.
			float fScrollVelocityDecrease = Mathf.Abs (fScrollVelocity);
			fScrollVelocityDecrease -= (fScrollDecelaraion * Time.deltaTime);
			
			if (fScrollVelocityDecrease <= 0) {
				fScrollVelocity = 0;
				bIsScrolling = false;
			}
			else{
				fScrollVelocity = fScrollVelocity - (((fScrollVelocity) / Mathf.Abs (fScrollVelocity)) * fScrollDecelaraion * Time.deltaTime);
				
			}		
		}
		
	}

	/// <summary>
	/// Clicks on the more-to-come cell are ignored.
	/// </summary>
	public void OnButtonClicked(PaintingGameImageID imgId, AudioClip AudioToPlay)
	{
		if(imgId == PaintingGameImageID.PGID_MORE_TO_COME)
		{
			return;
		}

		bool bScrollMove = true;

		Vector3 vecMousePos = Input.mousePosition;
		
		// Horizontal travel since the press, as a fraction of screen width, must be at most 0.01
		// to count as a tap; on a 1920-wide screen a 20 px drag already cancels the selection.
		float fDifference = vecMousePos.x - mouseDownPosition.x;
		float fDelta = fDifference / ScreenSize.x;

		if (Mathf.Abs (fDelta) > 0.01f) {
			bScrollMove = false;
		}

		if (bScrollMove == true) {
			OnImageSelected (imgId, AudioToPlay);
		}

	}

    /// <summary>
    /// The default child size is 300x300 and only listed cells differ. Row 0 is keyed by column and
    /// any other row by column + 27, which in row 1 equals the cell's image id.
    /// </summary>
    private Vector2 ImageDimension(int row, int column)
    {
        Vector2 imgSize = new Vector2(300, 300);
		if (row==0) {
			switch (column) {
			case 1:
				{
					   imgSize.x = 300;
					   imgSize.y = 300;

					   break;
				}
			case 2:
				{
					   imgSize.x = 300;
					   imgSize.y = 300;

					   break;
				}
			
			case 3:
				{
					   imgSize.x = 370;
					   imgSize.y = 350;

					   break;
				}

			case 4:
				{
					   imgSize.x = 300;
					   imgSize.y = 270;

					   break;
				}
			case 5:
				{
					   imgSize.x = 300;
					   imgSize.y = 270;

					   break;
				}
			case 7:
				{
					   imgSize.x = 300;
					   imgSize.y = 280;

					   break;
				}
			case 8:
				{
					   imgSize.x = 250;
					   imgSize.y = 300;

					   break;
				}
			case 9:
				{
					   imgSize.x = 350;
					   imgSize.y = 200;

					   break;
				}
			case 14:
				{
					   imgSize.x = 400;
					   imgSize.y = 300;

					   break;
				}
			case 17:
				{
					   imgSize.x = 350;
					   imgSize.y = 250;

					   break;
				}
			case 20:
				{
					   imgSize.x = 350;
					   imgSize.y = 350;

					   break;
				}
			case 21:
				{
					   imgSize.x = 300;
					   imgSize.y = 300;

					   break;
				}
			case 22:
				{
					   imgSize.x = 300;
					   imgSize.y = 350;

					   break;
				}
			case 23:
				{
					   imgSize.x = 300;
					   imgSize.y = 300;

					   break;
				}
			case 24:
				{
					   imgSize.x = 300;
					   imgSize.y = 300;

					   break;
				}

			}

			return imgSize;
		
		
		
		}


		else {
			switch (column + 27) {

			case 31:
				{
					imgSize.x = 300;
					imgSize.y = 300;

					break;
				}
			case 38:
				{
					imgSize.x = 300;
					imgSize.y = 300;

					break;
				}
			case 39:
				{
					imgSize.x = 200;
					imgSize.y = 300;

					break;
				}
			case 42:
				{
					imgSize.x = 250;
					imgSize.y = 300;

					break;
				}
			case 43:
				{
					imgSize.x = 400;
					imgSize.y = 250;

					break;
				}
			case 47:
				{
					imgSize.x = 350;
					imgSize.y = 250;

					break;
				}
			case 49:
				{
					imgSize.x = 350;
					imgSize.y = 400;

					break;
				}
			case 50:
				{
					imgSize.x = 400;
					imgSize.y = 300;

					break;
				}
			case 51:
				{
					imgSize.x = 300;
					imgSize.y = 350;

					break;
				}
			case 52:
				{
					imgSize.x = 160;
					imgSize.y = 350;

					break;
				}

			}
			return imgSize;
		}
       

        
    }


	/// <summary>
	/// Uses the same keying as ImageDimension, but unlisted cells return 0x0, which Start treats as
	/// the signal to widen the child by 100 px instead.
	/// </summary>
	private Vector2 ImageDimensionAfterDrawn(int row, int column)
	{
		Vector2 imgSizeAfterDrawn = new Vector2(0, 0);
		if (row==0) {
			switch (column) {
			case 1:
				{
					imgSizeAfterDrawn.x = 400;
					imgSizeAfterDrawn.y = 250;
					
					break;
				}
			case 2:
				{
					imgSizeAfterDrawn.x = 400;
					imgSizeAfterDrawn.y = 250;
					
					break;
				}
			case 4:
				{
					imgSizeAfterDrawn.x = 450;
					imgSizeAfterDrawn.y = 300;
					
					break;
				}
			case 5:
				{
					imgSizeAfterDrawn.x = 450;
					imgSizeAfterDrawn.y = 310;
					
					break;
				}
			case 6:
				{
					imgSizeAfterDrawn.x = 450;
					imgSizeAfterDrawn.y = 350;
					
					break;
				}
			case 7:
				{
					imgSizeAfterDrawn.x = 400;
					imgSizeAfterDrawn.y = 250;
					
					break;
				}
			case 8:
				{
					imgSizeAfterDrawn.x = 400;
					imgSizeAfterDrawn.y = 250;
					
					break;
				}
			case 9:
				{
					imgSizeAfterDrawn.x = 350;
					imgSizeAfterDrawn.y = 200;
					
					break;
				}
			case 14:
				{
					imgSizeAfterDrawn.x = 400;
					imgSizeAfterDrawn.y = 300;
					
					break;
				}
			case 17:
				{
					imgSizeAfterDrawn.x = 400;
					imgSizeAfterDrawn.y = 250;
					
					break;
				}
			
			}
			
			return imgSizeAfterDrawn;
			
			
			
		}
		
		
		else {
			switch (column + 27) {
			
			case 39:
				{
					imgSizeAfterDrawn.x = 450;
					imgSizeAfterDrawn.y = 350;
					
					break;
				}
			case 43:
				{
					imgSizeAfterDrawn.x = 400;
					imgSizeAfterDrawn.y = 250;
					
					break;
				}
			case 47:
				{
					imgSizeAfterDrawn.x = 400;
					imgSizeAfterDrawn.y = 250;
					
					break;
				}
			case 50:
				{
					imgSizeAfterDrawn.x = 400;
					imgSizeAfterDrawn.y = 300;
					
					break;
				}
			case 52:
				{
					imgSizeAfterDrawn.x = 470;
					imgSizeAfterDrawn.y = 350;
					
					break;
				}
				
			}
			return imgSizeAfterDrawn;
		}
		
		
	}

}
