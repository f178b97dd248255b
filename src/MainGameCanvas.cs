/*
 * Runs a card-matching memory game on a UI canvas: it builds a grid of paired card buttons in one
 * of three sizes, deals them onto the screen, flips them on click, and tracks pairs, turns and
 * time for the success screen. InitializeGame sets the grid size, picks and shuffles card types
 * and creates the button objects. Update, paced by fTimeEnableInput, then works through a chain of
 * boolean flags: it deals cards one by one, reveals faces, plays sounds, moves matched cards away,
 * turns mismatched ones back and shows the game-over canvas. OnButtonClicked receives clicks from
 * the cards' MatchingGameButtonScript, and it only sets these flags and blocks input. Input comes
 * back only when Update finds no flag left to handle. aCards holds each slot's logical type and
 * state, and aGOCards holds the matching button objects; both are indexed by row and column in
 * row-major order.
 */
using UnityEngine;
using System;

public class MainGameCanvas : MonoBehaviour
{
	/// <summary>
	/// The order matters because OnDifficultyButtonClicked cycles through it with (value + 1) % 3:
	/// Easy is a 2x3 grid, Medium 3x4, Hard 4x5.
	/// </summary>
	private enum EDifficulty
	{
		ED_EASY,
		ED_MEDIUM,
		ED_HARD
	}
	private enum EGameState
	{
		EGS_RUNNING,
		EGS_WON
	}

	/// <summary>
	/// Logical state of one grid slot; eType picks the face image and animal sound in
	/// GetImageResourceName. ECT_INVALID (0) maps to the face-down "Face" image and is never dealt,
	/// because aCardTypes is filled from ECT_ONE upward.
	/// </summary>
	public struct SCard
	{
		public enum ECardState
		{
			ECS_CLOSED,
			ECS_OPEN,
			ECS_MATCHED
		}

		public enum ECardType
		{
			ECT_INVALID,
			ECT_ONE,
			ECT_TWO,
			ECT_THREE,
			ECT_FOUR,
			ECT_FIVE,
			ECT_SIX,
			ECT_SEVEN,
			ECT_EIGHT,
			ECT_NINE,
			ECT_TEN,
			ECT_ELEVEN,
			ECT_TWELVE
		}

		public ECardType eType;
		public ECardState eState;
	}

	/// <summary>
	/// Layout values are in 1920x1080 reference pixels multiplied by the screen scale; the padding
	/// and size fields below are rewritten only when a difficulty's positions are computed for the
	/// first time.
	/// </summary>
	private Vector2 vecScreenSize;
	private float xScaling;
	private float yScaling;

	private int nFixedHorizontalPadding;
	private int nFixedVerticalPadding;
	private int nHPadding;
	private int nVPadding;
	private int nHPaddingBetweenCards;
	private int nVPaddingBetweenCards;
	private float fHButtonScaleFactor;
	private float fVButtonScaleFactor;
	private int nHButtonSize;
	private int nVButtonSize;

	public GameObject MatchingGameButtonPrefab;

	public GameObject GoMainGameSuccessCanvas;

	// Positions for all cards for all levels.
	private Vector3[,] aVecCardPositions2X3;
	private Vector3[,] aVecCardPositions3X4;
	private Vector3[,] aVecCardPositions4X5;

	/// <summary>
	/// Per-difficulty localScale given to every new card button in CreateCardGameObjects.
	/// </summary>
	private Vector3 vecCardScale2X3;
	private Vector3 vecCardScale3X4;
	private Vector3 vecCardScale4X5;

	// Audio Clips - Order - DealAudio, FlipCardAudio, MatchCorrectAudio, MatchWrongAudio, GameCompleteAudio, 12 audios for animals.
	public AudioClip DealAudio;
	public AudioClip FlipAudio;
	public AudioClip MatchCorrectAudio;
	public AudioClip MatchWrongAudio;
	public AudioClip GameCompleteAudio;
	public AudioClip MatchingGameOneAudio;
	public AudioClip MatchingGameTwoAudio;
	public AudioClip MatchingGameThreeAudio;
	public AudioClip MatchingGameFourAudio;
	public AudioClip MatchingGameFiveAudio;
	public AudioClip MatchingGameSixAudio;
	public AudioClip MatchingGameSevenAudio;
	public AudioClip MatchingGameEightAudio;
	public AudioClip MatchingGameNineAudio;
	public AudioClip MatchingGameTenAudio;
	public AudioClip MatchingGameElevenAudio;
	public AudioClip MatchingGameTwelveAudio;

	/// <summary>
	/// Set as a side effect of GetImageResourceName; Update plays it right after ChangeImage, so it
	/// is always the sound of the card just revealed.
	/// </summary>
	private AudioClip CurrentAnimalAudioClip;


	private EGameState gameState;
	private EDifficulty eDifficulty;
	private int nRows;
	private int nColumns;
	/// <summary>
	/// Logical cards, the button objects and the 12 available types; only the first nTotalPairs
	/// entries of aCardTypes are dealt.
	/// </summary>
	private SCard[,] aCards;
	private GameObject[,] aGOCards;
	private SCard.ECardType[] aCardTypes;

	private int nTotalPairs;
	private int nSolvedPairs;
	/// <summary>
	/// True between the first and second pick of a turn.
	/// </summary>
	private bool bCardOpen;
	private int []vecLastSelectedCard;	// Contains the row and column index of the recently selected card.
	private int nTotalTurns;	// 1 turn is 2 attempts.
	private float fTimeStarted;
	private float fTimeEnded;
	private float fTimeLastUpdate;

	private float fTimeEnableInput;	// Time when the controls need to be enabled for user input.

	/// <summary>
	/// Clicks are accepted only while this is true; each accepted click and each new deal clear it,
	/// and only EnableInput sets it again.
	/// </summary>
	private bool bProcessInput;

	/// <summary>
	/// The two cards of the current turn, which Update's flag handlers move, flip or reset.
	/// </summary>
	private GameObject goPrevCard;
	private GameObject goCurrCard;


	public GameObject goDifficultyButton;

	private bool bIsCardRotating;

	public float fCardTilt;		// Card tilt during rotation.
	public float fCardRotateDuration;

	/// <summary>
	/// Pending steps that Update consumes one per input delay, in a fixed priority order.
	/// </summary>
	private bool bTurnCardsDown;
	private bool bWait;
	private bool bChangeImage;
	private bool bResetImage;
	private bool bMatchFound;
	private bool bShowGameOver;
	private bool bIsSettingOriginalPos;

	/// <summary>
	/// Row-major index of the next card to deal; the deal ends at nTotalPairs * 2.
	/// </summary>
	private int nCurrentCardBeingPlaced;

	void Start()
	{
		//call the Get method with value and default value
		float vol=PlayerPrefs.GetFloat("SoundVolume", 0.5f);

		// Applies the saved volume preference, or 0.5 if none is stored.
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SoundVolume", 0.5f);
        Debug.Log("SoundVolume " + vol);

		GoMainGameSuccessCanvas.SetActive(false);

		// Initialize the card types.
		aCardTypes = new SCard.ECardType[12];
		// nCard + 1 skips ECT_INVALID, so the entries run from ECT_ONE to ECT_TWELVE.
		for (int nCard = 0; nCard < 12; ++nCard)
			aCardTypes[nCard] = (SCard.ECardType)(nCard + 1);

		// Initialize variables for board.
		InitializeScreenSizeAndScaling();
		
		// The order matters: scaling needs xScaling and yScaling, and InitializeGame needs the
		// card scale vectors that scaling computes.
		eDifficulty = EDifficulty.ED_EASY;
		InitializeScalingBasedOnDifficulty();

		//Init the game
		InitializeGame();

		//Init these vars to say that the card is not rotating / odd cards are to be turned down and the game is not in the wait state
		bIsCardRotating = false;
		bTurnCardsDown = false;
		bWait = false;
		bChangeImage = false;
		bResetImage = false;
		bShowGameOver = false;

	}

	void OnDestroy()
	{
		// Uses the current nRows and nColumns, so it destroys exactly the buttons of the game in
		// progress.
		for(int rowCount = 0; rowCount < nRows; ++rowCount)
		{
			for (int colCount = 0; colCount < nColumns; ++colCount)
			{
				// Destroy the button game object.
				Destroy(aGOCards[rowCount,colCount]);
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		// While input is blocked, each time the delay expires exactly one flag is handled, in this
		// priority: change image, reset image, match found, wait, turn down, game over, deal next
		// card. Input is enabled only when none is set. On a mismatch, the face shows after 0.25s,
		// the wait adds 0.5s, then both cards are turned and reset before input returns.
		if (!bProcessInput)
		{
			if(Time.time > fTimeEnableInput)
			{

				// Reveals the card just clicked; a match waits 1.0s before its cards are sent
				// away, while a miss waits 0.25s.
				if(bChangeImage == true)
				{
					Debug.Log(" bChangeImage ");
					bChangeImage = false;
					ChangeImage();

					if(bMatchFound == true)
					{
						fTimeEnableInput = Time.time + 1.0f;
					}
					else
					{
						fTimeEnableInput = Time.time + 0.25f;
					}

					GetComponent<AudioSource>().clip=CurrentAnimalAudioClip;
					GetComponent<AudioSource>().Play();
				}
				else if(bResetImage == true)
				{
					// Cleared after ResetImage has restored the face-down images and the closed
					// states.
					Debug.Log(" bResetImage ");
					ResetImage();
					bResetImage = false;
					fTimeEnableInput = Time.time + 0.25f;
				}
				else if (bMatchFound == true)
				{
					Debug.Log(" bMatchFound ");

                    // Both matched cards are moved from where they are to x = 3000, which takes
                    // them off the play area.
                    if (goPrevCard != null)
                    {
                        MatchingGameButtonScript matchingGameButtonScript = goPrevCard.GetComponent<MatchingGameButtonScript>();
                        matchingGameButtonScript.SetInitialPosition(goPrevCard.transform.position, new Vector3(3000.0f, 0.0f, 0.0f), 0.25f);

                    }

                    if (goCurrCard != null)
                    {
                        MatchingGameButtonScript matchingGameButtonScript = goCurrCard.GetComponent<MatchingGameButtonScript>();
                        matchingGameButtonScript.SetInitialPosition(goCurrCard.transform.position, new Vector3(3000.0f, 0.0f, 0.0f), 0.25f);

                    }


                    bMatchFound = false;
					fTimeEnableInput = Time.time + 0.25f;

					GetComponent<AudioSource>().clip=MatchCorrectAudio;
					GetComponent<AudioSource>().Play();
				}
				else if (bWait == true)
				{
					// Adds a 0.5s pause: it lets a mismatched pair stay visible, or delays the
					// success screen after the last match.
					Debug.Log(" bWait ");
					fTimeEnableInput = Time.time + 0.5f;
					bWait = false;
				}
				else if(bTurnCardsDown == true)
				{
					Debug.Log(" bTurnCardsDown ");
					// Make the cards facing the wrong way come back to the face down position.
					// Done in the next update.
					bTurnCardsDown = false;
					// Queues bResetImage, so the face-down texture is set 0.25s after the turn
					// animation starts.
					fTimeEnableInput = Time.time + 0.25f;
					bResetImage = true;

					if (goPrevCard != null)
					{
						goPrevCard.GetComponent<MatchingGameButtonScript>().TurnUp(0.5f);
					}

					if (goCurrCard != null)
					{
						goCurrCard.GetComponent<MatchingGameButtonScript>().TurnUp(0.5f);
					}

					GetComponent<AudioSource>().clip=MatchWrongAudio;
					GetComponent<AudioSource>().Play();
				}
				else if (bShowGameOver == true)
				{
					Debug.Log(" bShowGameOver ");
					bShowGameOver = false;
					// Reached only after bWait, which OnButtonClicked sets together with this flag
					// on the final match.
					ShowSuccessScreen();
				}
				else if(bIsSettingOriginalPos == true)
				{
					Debug.Log(" bIsSettingOriginalPos ");
					// Deals one card per 0.20s delay until SetPositionOfNextButton clears the
					// flag.
					SetPositionOfNextButton();
				}
				else
				{
					// Reached only when no step is pending, which reopens the board to clicks.
					EnableInput();
				}
			}
		}

		// Escape works whether input is blocked or not; it destroys the cards before loading the
		// menu scene.
		if ( Input.GetKeyDown(KeyCode.Escape) )
		{
			Cleanup();
			PlayerPrefs.SetInt("ShowAd",0);
			Application.LoadLevel("MenuScreen");
		}
	}

	// Initializes the screen size variables - vecScreenSize, xScaling and yScaling.
	private void InitializeScreenSizeAndScaling()
	{
		// For example, a 1280x720 screen gives xScaling = yScaling = 0.6667.
		vecScreenSize = new Vector2(Screen.width, Screen.height);
		xScaling = vecScreenSize.x / 1920.0f;
		yScaling = vecScreenSize.y / 1080.0f;
	}

	// Initializes the scaling variables for the current difficulty level.
	private void InitializeScalingBasedOnDifficulty()
	{
		// Each grid's positions are computed once and cached; later switches back to a difficulty
		// reuse the array and leave the shared layout fields unchanged.
		switch(eDifficulty)
		{
			case EDifficulty.ED_EASY:
				// Check if already initialized.
				if (aVecCardPositions2X3 == null)
				{
					// Initialize for 2X3
					fHButtonScaleFactor = xScaling;
					fVButtonScaleFactor = yScaling;
					nHButtonSize = (int)(424 * xScaling);
					nVButtonSize = (int)(325 * yScaling);
					nFixedHorizontalPadding = (int)(292 * xScaling);
					nFixedVerticalPadding = (int)(194 * yScaling);
					nHPadding = (int)(24 * xScaling);
					nVPadding = (int)(14 * yScaling);
					nHPaddingBetweenCards = (int)(20 * xScaling);
					nVPaddingBetweenCards = (int)(14 * yScaling);

					aVecCardPositions2X3 = new Vector3[2,3];
					// At 1920x1080: nXBase = 292 + 24 + 212 = 528 and nYBase = 194 + 14 + 162 =
					// 370, so column 1 is at x = 444 + 528 = 972, and row 1 sits 339 below row 0.
					int nXBase = nFixedHorizontalPadding + nHPadding + (int)(0.5f*nHButtonSize);
					int nYBase = nFixedVerticalPadding + nVPadding + (int)(0.5f*nVButtonSize);
					for (int nRow = 0; nRow < 2; ++nRow)
					{
						int nYAdjustment = nRow * (nVButtonSize + nVPaddingBetweenCards);
						for (int nCol = 0; nCol < 3; ++nCol)
						{
							int nX = nCol * (nHButtonSize + nHPaddingBetweenCards) + nXBase;
							int nY = nYBase + nYAdjustment;

							// Y is measured from the top and then flipped, so at 1080 high, row 0
							// gets y = 710 and row 1 gets y = 371.
							aVecCardPositions2X3[nRow,nCol] = new Vector3(nX, vecScreenSize.y - nY, 0.0f);
						}
					}

					vecCardScale2X3 = new Vector3(fHButtonScaleFactor, fVButtonScaleFactor, 1.0f);
				}
				break;
			case EDifficulty.ED_MEDIUM:
				// Check if already initialized.
				if (aVecCardPositions3X4 == null)
				{
					// Initialize for 3X4
					fHButtonScaleFactor = 0.75f * xScaling;
					fVButtonScaleFactor = 0.75f * yScaling;
					// Medium cards are drawn at 0.75 of the reference size, while the outer
					// paddings still scale only with the screen.
					nHButtonSize = (int)(424 * fHButtonScaleFactor);
					nVButtonSize = (int)(325 * fVButtonScaleFactor);
					nFixedHorizontalPadding = (int)(285 * xScaling);
					nFixedVerticalPadding = (int)(160 * yScaling);
					nHPadding = (int)(18 * xScaling);
					nVPadding = (int)(10 * yScaling);
					nHPaddingBetweenCards = (int)(20 * xScaling);
					nVPaddingBetweenCards = (int)(8 * yScaling);

					aVecCardPositions3X4 = new Vector3[3,4];
					int nXBase = nFixedHorizontalPadding + nHPadding + (int)(0.5f*nHButtonSize);
					int nYBase = nFixedVerticalPadding + nVPadding + (int)(0.5f*nVButtonSize);
					for (int nRow = 0; nRow < 3; ++nRow)
					{
						int nYAdjustment = nRow * (nVButtonSize + nVPaddingBetweenCards);
						for (int nCol = 0; nCol < 4; ++nCol)
						{
							int nX = nCol * (nHButtonSize + nHPaddingBetweenCards) + nXBase;
							int nY = nYBase + nYAdjustment;

							aVecCardPositions3X4[nRow,nCol] = new Vector3(nX, vecScreenSize.y - nY, 0.0f);
						}
					}

					vecCardScale3X4 = new Vector3(fHButtonScaleFactor, fVButtonScaleFactor, 1.0f);
				}
				break;
			case EDifficulty.ED_HARD:
				// Check if already initialized.
				if (aVecCardPositions4X5 == null)
				{
					// Initialize for 4X5
					fHButtonScaleFactor = 0.6f * xScaling;
					fVButtonScaleFactor = 0.6f * yScaling;
					// Hard cards are 0.6 of the reference size and have no inner padding, so the
					// 4x5 grid fits.
					nHButtonSize = (int)(424 * fHButtonScaleFactor);
					nVButtonSize = (int)(325 * fVButtonScaleFactor);
					nFixedHorizontalPadding = (int)(284 * xScaling);
					nFixedVerticalPadding = (int)(140 * yScaling);
					nHPadding = (int)(0 * xScaling);
					nVPadding = (int)(0 * yScaling);
					nHPaddingBetweenCards = (int)(20 * xScaling);
					nVPaddingBetweenCards = (int)(6 * yScaling);

					aVecCardPositions4X5 = new Vector3[4,5];
					int nXBase = nFixedHorizontalPadding + nHPadding + (int)(0.5f*nHButtonSize);
					int nYBase = nFixedVerticalPadding + nVPadding + (int)(0.5f*nVButtonSize);
					for (int nRow = 0; nRow < 4; ++nRow)
					{
						int nYAdjustment = nRow * (nVButtonSize + nVPaddingBetweenCards);
						for (int nCol = 0; nCol < 5; ++nCol)
						{
							int nX = nCol * (nHButtonSize + nHPaddingBetweenCards) + nXBase;
							int nY = nYBase + nYAdjustment;

							aVecCardPositions4X5[nRow,nCol] = new Vector3(nX, vecScreenSize.y - nY, 0.0f);
						}
					}

					vecCardScale4X5 = new Vector3(fHButtonScaleFactor, fVButtonScaleFactor, 1.0f);
				}
				break;
		}
	}

	public void OnButtonClicked(MatchingGameButtonScript buttonScript)
	{
		// The flip sound plays before the input check, so it also plays for clicks that are then
		// ignored.
		GetComponent<AudioSource>().clip=FlipAudio;
		GetComponent<AudioSource>().Play();

		// Check that a card has not just been selected.
		if (!bProcessInput)
		{
			return;
		}

		// Check if a match has been found.
		bool bFound = false;
		// Cleared here so only a match made by this click sets it for Update.
		bMatchFound = false;

		// Check to ensure that the indices are valid.
		// And the card has not just been selected.
		if ( (buttonScript.nRow < 0 || buttonScript.nRow > nRows) ||
				(buttonScript.nCol < 0 || buttonScript.nRow > nRows) ||
				(buttonScript.nRow == vecLastSelectedCard[0] && buttonScript.nCol == vecLastSelectedCard[1]) )
		{
			return;
		}

		// Check that the card is still closed.
		if (aCards[buttonScript.nRow, buttonScript.nCol].eState != SCard.ECardState.ECS_CLOSED)
		{
			return;
		}

		// On a second pick this makes goPrevCard the first card of the turn; on a first pick it
		// holds the previous turn's card.
		goPrevCard = goCurrCard;

		// Check if a card has already been selected.
		if (bCardOpen)
		{
			// The last selected card.
			SCard card = aCards[vecLastSelectedCard[0], vecLastSelectedCard[1]];

			// The card selected right now.
			SCard cardNow = aCards[buttonScript.nRow, buttonScript.nCol];
			goCurrCard = aGOCards[buttonScript.nRow, buttonScript.nCol];

			// Check if there is a matching card that has just been selected.
			if (card.eType == cardNow.eType)
			{
				// Set the current card as matched. The last selected card keeps its state.
				aCards[buttonScript.nRow, buttonScript.nCol].eState = SCard.ECardState.ECS_MATCHED;
				bFound = true;
				++nSolvedPairs;
				bMatchFound = true;
			}
			else
			{
				//Show the open card
				aCards[buttonScript.nRow, buttonScript.nCol].eState = SCard.ECardState.ECS_OPEN;
				// Both cards are named explicitly, so the turn-down and reset steps act on this
				// pair.
				goPrevCard = aGOCards[vecLastSelectedCard[0], vecLastSelectedCard[1]];
				goCurrCard = aGOCards[buttonScript.nRow, buttonScript.nCol];
				bProcessInput = false;
				//Let the odd card show for a few seconds and then turn down
				bTurnCardsDown = true;
				bWait = true;
			}

			// Every completed pair of picks counts one turn; the last-selected slot is cleared to
			// -1 so no slot compares equal.
			++nTotalTurns;
			vecLastSelectedCard[0] = -1;
			vecLastSelectedCard[1] = -1;
			bCardOpen = false;
		}
		else
		{
			//Mark the card as selected
			vecLastSelectedCard[0] = buttonScript.nRow;
			vecLastSelectedCard[1] = buttonScript.nCol;
			aCards[buttonScript.nRow, buttonScript.nCol].eState = SCard.ECardState.ECS_OPEN;
			goCurrCard = aGOCards[buttonScript.nRow, buttonScript.nCol];
			bCardOpen = true;
			// A new first pick cancels any pending turn-down.
			bTurnCardsDown = false;
		}

		//Enable the rotation of the card
		buttonScript.TurnUp(0.5f);
		// Every accepted click schedules the face reveal 0.25s later and blocks further clicks
		// until Update finishes.
		fTimeEnableInput = Time.time + 0.25f;
		bProcessInput = false;
		bChangeImage = true;

		//Chekc win condition
		if(bFound == true)
		{
			// Only a match can finish the game; the success screen is queued behind the match and
			// wait steps.
			if (CheckWinCondition())
			{
				bWait = true;
				bShowGameOver = true;
			}
		}
	}

	private void ChangeImage()
	{
		// Always reveals goCurrCard, the card clicked last.
		MatchingGameButtonScript matchingGameButtonScript = goCurrCard.GetComponent<MatchingGameButtonScript>();
		UnityEngine.UI.RawImage ri = goCurrCard.GetComponent<UnityEngine.UI.RawImage>();
		// GetImageResourceName also sets CurrentAnimalAudioClip, which Update plays right after
		// this call.
		ri.texture = Resources.Load("MatchingGameImages/" + GetImageResourceName(aCards[matchingGameButtonScript.nRow, matchingGameButtonScript.nCol].eType)) as Texture;
	}

	private void ResetImage()
	{
		// Turns both cards of the turn face down and closes them again, so a later click on either
		// is accepted.
		UnityEngine.UI.RawImage ri;

		if(goPrevCard != null)
		{
			MatchingGameButtonScript matchingGameButtonScript = goPrevCard.GetComponent<MatchingGameButtonScript>();
			ri = goPrevCard.GetComponent<UnityEngine.UI.RawImage>();
			ri.texture = Resources.Load("MatchingGameImages/" + GetImageResourceName(SCard.ECardType.ECT_INVALID)) as Texture;
			aCards[matchingGameButtonScript.nRow, matchingGameButtonScript.nCol].eState = SCard.ECardState.ECS_CLOSED;
		}

		if(goCurrCard != null)
		{
			MatchingGameButtonScript matchingGameButtonScript = goCurrCard.GetComponent<MatchingGameButtonScript>();
			ri = goCurrCard.GetComponent<UnityEngine.UI.RawImage>();
			ri.texture = Resources.Load("MatchingGameImages/" + GetImageResourceName(SCard.ECardType.ECT_INVALID)) as Texture;
			aCards[matchingGameButtonScript.nRow, matchingGameButtonScript.nCol].eState = SCard.ECardState.ECS_CLOSED;
		}
	}

	private void SetPositionOfNextButton()
	{
		// Row-major: with 3 columns, card 4 goes to row 1, column 1.
		int nRow = nCurrentCardBeingPlaced / nColumns;
		int nCol = nCurrentCardBeingPlaced % nColumns;
		GameObject goButton = aGOCards[nRow,nCol];

		MatchingGameButtonScript matchingGameButtonScript = goButton.GetComponent<MatchingGameButtonScript>();
		matchingGameButtonScript.nRow = nRow;
		matchingGameButtonScript.nCol = nCol;
		// Wires the button back to this canvas and its grid slot before it is placed, so its click
		// reports the right row and column.
		matchingGameButtonScript.mainGameCanvas = this;

		// Play the card deal audio.
		GetComponent<AudioSource>().clip=DealAudio;
		GetComponent<AudioSource>().Play();

		// Set the original position.
		switch (eDifficulty)
		{
			case EDifficulty.ED_EASY:
				// Each card is handed the same deal start point and its own cached grid slot.
				matchingGameButtonScript.SetInitialPosition(new Vector3(-800.0f, -550.0f, 0.0f), aVecCardPositions2X3[nRow,nCol], 0.20f);
				break;
			case EDifficulty.ED_MEDIUM:
				matchingGameButtonScript.SetInitialPosition(new Vector3(-800.0f, -550.0f, 0.0f), aVecCardPositions3X4[nRow,nCol], 0.20f);
				break;
			case EDifficulty.ED_HARD:
				matchingGameButtonScript.SetInitialPosition(new Vector3(-800.0f, -550.0f, 0.0f), aVecCardPositions4X5[nRow,nCol], 0.20f);
				break;
		}

		++nCurrentCardBeingPlaced;
		// Once the last card is dealt, Update falls through to EnableInput.
		if (nCurrentCardBeingPlaced >= nTotalPairs * 2)
		{
			bIsSettingOriginalPos = false;
		}

		// Spaces successive deals 0.20s apart.
		fTimeEnableInput = Time.time + 0.20f;
	}

	private void ShowSuccessScreen()
	{
		// Calls DestroyAd on the banner of the scene object named "Ads", then lets the success
		// canvas read the results before it is shown.
		GameObject.Find("Ads").GetComponent<AdmobBanner>().DestroyAd();
		MatchingGameSuccessCanvasScript script = GoMainGameSuccessCanvas.GetComponent<MatchingGameSuccessCanvasScript>();
		script.OnGameOver();
		GoMainGameSuccessCanvas.SetActive(true);

		GetComponent<AudioSource>().clip=GameCompleteAudio;
		GetComponent<AudioSource>().Play();
	}

	public void EnableInput()
	{
		bProcessInput = true;
	}

	private void InitializeCards()
	{
		// Builds the two halves from the same types: with 3 pairs of types A, B and C the deck
		// starts as A B C A B C before the swaps.
		SCard.ECardType[] tempCards = new SCard.ECardType[2*nTotalPairs];
		for (int nCardTypesCount = 0; nCardTypesCount < nTotalPairs; nCardTypesCount++)
		{
			tempCards[nCardTypesCount] = aCardTypes[nCardTypesCount];
			tempCards[nCardTypesCount+nTotalPairs] = aCardTypes[nCardTypesCount];
		}

		// Shuffle.
		for (int nShuffle = 10; nShuffle > 0; --nShuffle)
		{
			// Picks a split point; the swap takes one index below it and one at or above it.
			// Range(int,int) excludes the maximum, so with 6 cards this gives 1..3.
			int nShuffleStart = UnityEngine.Random.Range(1,2*nTotalPairs-2);
			// For example, with 6 cards and nShuffleStart = 3, nSwapIndex is 0 or 1 and nStart is
			// from 3 to 5.
			int nSwapIndex = UnityEngine.Random.Range(0,nShuffleStart-1);
			int nStart = UnityEngine.Random.Range(nShuffleStart, 2*nTotalPairs);

			// Swap.
			SCard.ECardType swap = tempCards[nSwapIndex];
			tempCards[nSwapIndex] = tempCards[nStart];
			tempCards[nStart] = swap;
		}

		for (int nIndex = 0; nIndex < 2 * nTotalPairs; ++nIndex)
		{
			// Fills the grid row-major, so tempCards index 5 with 3 columns lands at row 1, column
			// 2.
			int nRow = (nIndex) / nColumns;
			int nCol = (nIndex) % nColumns;
			aCards[nRow,nCol].eType = tempCards[nIndex];
		}

		// Creates new button objects each time, so any previous ones must already be destroyed by
		// Cleanup.
		CreateCardGameObjects();
	}

	private void CreateCardGameObjects()
	{
		// Also starts the dealing phase and blocks input until Update has placed every card.
		aGOCards = new GameObject[nRows,nColumns];
		nCurrentCardBeingPlaced = 0;
		bIsSettingOriginalPos = true;
		bProcessInput = false;

		switch(eDifficulty)
		{
			case EDifficulty.ED_EASY:
				for (int nRow = 0; nRow < nRows; ++nRow)
				{
					for (int nCol = 0; nCol < nColumns; ++nCol)
					{
						GameObject goButton = Instantiate(MatchingGameButtonPrefab) as GameObject;
						// New buttons start far to the left, where they stay until Update deals
						// them.
						goButton.transform.position = new Vector3(-2000.0f, 10.0f, 0.0f);
						goButton.transform.localScale = vecCardScale2X3;
						// Parented to this canvas so the button is drawn as part of its UI.
						goButton.transform.SetParent(transform);
						aGOCards[nRow,nCol] = goButton;
					}
				}
				break;
			case EDifficulty.ED_MEDIUM:
				for (int nRow = 0; nRow < nRows; ++nRow)
				{
					for (int nCol = 0; nCol < nColumns; ++nCol)
					{
						GameObject goButton = Instantiate(MatchingGameButtonPrefab) as GameObject;
						goButton.transform.position = new Vector3(-2000.0f, 10.0f, 0.0f);
						goButton.transform.localScale = vecCardScale3X4;
						goButton.transform.SetParent(transform);
						aGOCards[nRow,nCol] = goButton;
					}
				}
				break;
			case EDifficulty.ED_HARD:
				for (int nRow = 0; nRow < nRows; ++nRow)
				{
					for (int nCol = 0; nCol < nColumns; ++nCol)
					{
						GameObject goButton = Instantiate(MatchingGameButtonPrefab) as GameObject;
						goButton.transform.position = new Vector3(-2000.0f, 10.0f, 0.0f);
						goButton.transform.localScale = vecCardScale4X5;
						goButton.transform.SetParent(transform);
						aGOCards[nRow,nCol] = goButton;
					}
				}
				break;
		}

	}


	private bool CheckWinCondition()
	{
		// Checked only after a match, when nSolvedPairs has just been incremented.
		if (nSolvedPairs == nTotalPairs)
		{
			fTimeEnded = Time.time;
			Debug.Log("Start Time : " + fTimeStarted);
			Debug.Log("End Time : " + fTimeEnded);
			return true;
		}

		return false;
	}

	public int GetTotalPairs()
	{
		return nTotalPairs;
	}

	public int GetTotalAttempts()
	{
		return nTotalTurns;
	}

	public int GetTotalMisses()
	{
		// Every turn that did not solve a pair is a miss: 3 pairs in 5 turns gives 2 misses.
		return nTotalTurns - nTotalPairs;
	}

	public float GetAccuracy()
	{
		// 3 pairs in 5 turns gives 0.6, or 60 percent; with zero turns, the float division returns
		// infinity.
		return (float)nTotalPairs / (float)nTotalTurns;
	}

	public float GetAccuracyPercentage()
	{
		return GetAccuracy() * 100.0f;
	}

	public float GetTotalTime()
	{
		// Measured from InitializeGame, which runs while the cards are still being dealt, to the
		// final match.
		return fTimeEnded - fTimeStarted;
	}

	public SCard.ECardType GetCardTypeForIndex(int nRow, int nCol)
	{
		// Out-of-range indices return ECT_INVALID instead of throwing.
		if(nRow < 0 || nRow >= nRows || nCol < 0 || nCol >= nColumns)
		{
			return SCard.ECardType.ECT_INVALID;
		}

		return aCards[nRow,nCol].eType;
	}

	public void OnBackButtonClicked()
	{
		// Stores 0 under the ShowAd preference before returning to the menu scene.
		PlayerPrefs.SetInt("ShowAd",0);
		Application.LoadLevel("MenuScreen");
	}

	public void OnDifficultyButtonClicked()
	{
		Cleanup();
		
		// Change the difficulty level.
		int nDifficulty = (((int)eDifficulty + 1 ) % 3);
		// Easy (0) becomes Medium (1), Medium becomes Hard (2), and Hard wraps back to Easy.
		eDifficulty = (EDifficulty)nDifficulty;
		
		// Scale appropriately.
		InitializeScalingBasedOnDifficulty();

		// Reset the game.
		InitializeGame();
		
		UnityEngine.UI.RawImage ri = goDifficultyButton.GetComponent<UnityEngine.UI.RawImage>();
		// Updates the difficulty button image to match the new level.
		ri.texture = Resources.Load("MatchingGameImages/" + GetDifficultyImageResourceName()) as Texture;
	}
	
	public void OnCardTapped(int nRow, int nCol)
	{
	}

	private void InitializeGame()
	{
		// Initialize based on difficulty.
		switch (eDifficulty)
		{
			// Each size has an even card count, 6, 12 or 20, giving 3, 6 or 10 pairs; Hard uses 10
			// of the 12 types.
			case EDifficulty.ED_EASY:
				nRows = 2;
				nColumns = 3;
				break;
			case EDifficulty.ED_MEDIUM:
				nRows = 3;
				nColumns = 4;
				break;
			case EDifficulty.ED_HARD:
				nRows = 4;
				nColumns = 5;
				break;
		}

		// These would remain constant throughout.
		nTotalPairs = (nRows * nColumns) / 2;
		nSolvedPairs = 0;
		bCardOpen = false;
		vecLastSelectedCard = new int[2];
		vecLastSelectedCard[0] = -1;
		vecLastSelectedCard[1] = -1;
		nTotalTurns = 0;

		// ChooseCardTypes must run before InitializeCards, which deals the first nTotalPairs
		// entries of aCardTypes.
		aCards = new SCard[nRows, nColumns];
		ChooseCardTypes();

		// Initialize the cards.
		InitializeCards();

		fTimeStarted = Time.time;
		Debug.Log("game initialized at : " + fTimeStarted);
		fTimeLastUpdate = Time.time;

		InitializeButtons();
	}

	public void ResetGame()
	{
		// Destroys the current buttons first, because InitializeGame always creates a new set.
		Cleanup();
		InitializeGame();
	}

	private void InitializeButtons()
	{
	}

	private void Cleanup()
	{
		// Remove existing cards.
		
		for(int rowCount = 0; rowCount < nRows; ++rowCount)
		{
			for (int colCount = 0; colCount < nColumns; ++colCount)
			{
				// Destroy the button game object.
				Destroy(aGOCards[rowCount,colCount]);
			}
		}
		// Drops the references and pending reveal and game-over steps, so Update does not act on
		// destroyed cards.
		goCurrCard = null;
		goPrevCard = null;
		bChangeImage = false;
		bShowGameOver = false;
	}

	// This function rotates the card types by a random offset.
	// The iteration number indicates the number of times the code to be run. To make the random shuffle more random.
	private void ChooseCardTypes()
	{
		// aCardTypes is kept between games, so these rotations build on the previous order; cyclic
		// order is preserved, so the dealt types are always a consecutive run of it.
		for (int nIterationNum=3; nIterationNum>0; --nIterationNum)
		{
			// Copy the current card types.
			SCard.ECardType[] tempCardTypes = new SCard.ECardType[12];
			for (int nCard = 0; nCard < 12; ++nCard)
				tempCardTypes[nCard] = aCardTypes[nCard];

			// Pick a random offset.
			int nOffset = UnityEngine.Random.Range(2, 11);
			// Range(2, 11) yields offsets 2 to 10; with offset 3, the type at index 3 moves to
			// index 0 and index 0 moves to index 9.
			for (int nCardTypesCount=0; nCardTypesCount<12; ++nCardTypesCount)
			{
				aCardTypes[nCardTypesCount] = tempCardTypes[(nOffset + nCardTypesCount) % 12];
			}
		}
	}

	private string GetImageResourceName(SCard.ECardType type)
	{
		// Each face type also sets CurrentAnimalAudioClip; ECT_INVALID and the default case leave
		// it unchanged, so ResetImage does not alter the queued sound.
		switch (type)
		{
		case SCard.ECardType.ECT_INVALID:
			return "Face";
		case SCard.ECardType.ECT_ONE:
			CurrentAnimalAudioClip = MatchingGameOneAudio;
			return "MatchingGameOne";
		case SCard.ECardType.ECT_TWO:
			CurrentAnimalAudioClip = MatchingGameTwoAudio;
			return "MatchingGameTwo";
		case SCard.ECardType.ECT_THREE:
			CurrentAnimalAudioClip = MatchingGameThreeAudio;
			return "MatchingGameThree";
		case SCard.ECardType.ECT_FOUR:
			CurrentAnimalAudioClip = MatchingGameFourAudio;
			return "MatchingGameFour";
		case SCard.ECardType.ECT_FIVE:
			CurrentAnimalAudioClip = MatchingGameFiveAudio;
			return "MatchingGameFive";
		case SCard.ECardType.ECT_SIX:
			CurrentAnimalAudioClip = MatchingGameSixAudio;
			return "MatchingGameSix";
		case SCard.ECardType.ECT_SEVEN:
			CurrentAnimalAudioClip = MatchingGameSevenAudio;
			return "MatchingGameSeven";
		case SCard.ECardType.ECT_EIGHT:
			CurrentAnimalAudioClip = MatchingGameEightAudio;
			return "MatchingGameEight";
		case SCard.ECardType.ECT_NINE:
			CurrentAnimalAudioClip = MatchingGameNineAudio;
			return "MatchingGameNine";
		case SCard.ECardType.ECT_TEN:
			CurrentAnimalAudioClip = MatchingGameTenAudio;
			return "MatchingGameTen";
		case SCard.ECardType.ECT_ELEVEN:
			CurrentAnimalAudioClip = MatchingGameElevenAudio;
			return "MatchingGameEleven";
		case SCard.ECardType.ECT_TWELVE:
			CurrentAnimalAudioClip = MatchingGameTwelveAudio;
			return "MatchingGameTwelve";
		default:
			return "Face";
		}
	}

	private string GetDifficultyImageResourceName()
	{
		switch (eDifficulty)
		{
		case EDifficulty.ED_EASY:
			return "DifficultyEasy";
		case EDifficulty.ED_MEDIUM:
			return "DifficultyMedium";
		case EDifficulty.ED_HARD:
			return "DifficultyHard";
		default:
			return string.Empty;
		}
	}
}
