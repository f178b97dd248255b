/*
 * Runs the tracing game menu. Start shows the alphabets or digits view according to
 * MyGlobals.currentSceneAlphabetOrDigits, which GameController.Start sets. The switch methods flip
 * the same set of objects and play a matching clip. Choosing a picture stores its id and the
 * ShowAd flag in PlayerPrefs, plays its clip, shows the loading object and loads TracingGame after
 * short delays. Escape or back sets ShowAd to 0 and loads MenuScreen the same way. Two static
 * lookups map image ids to image names and characters.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;


public class TracingGameMenuScript : MonoBehaviour {
    public GameObject Panel;
    /// <summary>
    /// Screen size in pixels, filled in Start.
    /// </summary>
    public Vector2 ScreenSize;
    public Vector2 ScreenCenter;
    public TracingGameMenuPanelScript MenuPanelAlphabets;
    public TracingGameMenuPanelScript MenuPanelDigits;

    public GameObject GOSwitchToAlphabets;
    public GameObject GOSwitchToDigits;

    public AudioClip AlphabetsAudio;
    public AudioClip DigitsAudio;

    public GameObject GameControllerAlphabets;
    public GameObject GameControllerDigits;

    public GameObject Loading;

    public GameObject AlphabelsPanel;
    public GameObject DigitsPanel;

    // Use this for initialization
    void Start()
    {
        // Uses the saved SoundVolume, or 0.5 when the key has never been set.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SoundVolume", 0.5f);

        ScreenSize = new Vector2(Screen.width, Screen.height);
        // A 1920x1080 screen gives (960, 540).
        ScreenCenter = new Vector2(Screen.width / 2f, Screen.height / 2f);

        // Only 0 picks the alphabets view; any other value shows digits.
        if (MyGlobals.currentSceneAlphabetOrDigits == 0)
        {
            AlphabelsPanel.SetActive(true);
            DigitsPanel.SetActive(false);
            GameControllerAlphabets.SetActive(true);
            GameControllerDigits.SetActive(false);
            MenuPanelAlphabets.gameObject.SetActive(true);
            // The switch button for the view already showing is hidden, and the button for the
            // other view is shown.
            GOSwitchToAlphabets.SetActive(false);
            MenuPanelDigits.gameObject.SetActive(false);
            GOSwitchToDigits.SetActive(true);
        }
        else
        {
            AlphabelsPanel.SetActive(false);
            DigitsPanel.SetActive(true);
            GameControllerAlphabets.SetActive(false);
            GameControllerDigits.SetActive(true);
            MenuPanelAlphabets.gameObject.SetActive(false);
            GOSwitchToAlphabets.SetActive(true);
            MenuPanelDigits.gameObject.SetActive(true);
            GOSwitchToDigits.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // ShowAd is 0 when going back to the main menu and 1 when entering the tracing game.
            PlayerPrefs.SetInt("ShowAd", 0);
            // Loading is shown before the delayed load so the wait isn't blank.
            Loading.gameObject.SetActive(true);
            StartCoroutine(DisplayLevel("MenuScreen"));
        }
    }
    /// <summary>
    /// Shared delayed scene load used by back, escape and picture selection.
    /// </summary>
    IEnumerator DisplayLevel(string levelName)
    {
        // Half a second passes before the load call, which blocks until the new scene replaces
        // this one.
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(levelName);
    }

    /// <summary>
    /// Matches the zero branch of Start object for object; keep the two in step when adding panels.
    /// </summary>
    public void SwitchToAlphabets()
    {
        AlphabelsPanel.SetActive(true);
        DigitsPanel.SetActive(false);

        GameControllerAlphabets.SetActive(true);
        GameControllerDigits.SetActive(false);
        MenuPanelAlphabets.gameObject.SetActive(true);
        GOSwitchToAlphabets.SetActive(false);
        MenuPanelDigits.gameObject.SetActive(false);
        GOSwitchToDigits.SetActive(true);
        // The clip is set before Play, so the switch sound always starts from the beginning.
        GetComponent<AudioSource>().clip = AlphabetsAudio;
        GetComponent<AudioSource>().Play();
    }

    public void SwitchToDigits()
    {
        AlphabelsPanel.SetActive(false);
        DigitsPanel.SetActive(true);

        GameControllerAlphabets.SetActive(false);
        GameControllerDigits.SetActive(true);
        MenuPanelAlphabets.gameObject.SetActive(false);
        GOSwitchToAlphabets.SetActive(true);
        MenuPanelDigits.gameObject.SetActive(true);
        GOSwitchToDigits.SetActive(false);
        GetComponent<AudioSource>().clip = DigitsAudio;
        GetComponent<AudioSource>().Play();
    }

    public void OnBackButtonClicked()
    {
        PlayerPrefs.SetInt("ShowAd", 0);
        Loading.gameObject.SetActive(true);
        StartCoroutine(DisplayLevel("MenuScreen"));
    }

    public void OnPictureSelected(TracingGameImageID imgId, AudioClip AudioToPlay)
    {
        // The id is stored as its integer enum value.
        PlayerPrefs.SetInt("TracingingGameImageId", (int)imgId);
        PlayerPrefs.SetInt("ShowAd", 1);
        // The clip is set here but played inside the coroutine, before its wait.
        GetComponent<AudioSource>().clip = AudioToPlay;
        StartCoroutine(ButtonClicked_Coroutine());
    }

    /// <summary>
    /// Timeline: the clip starts, 0.5 s later loading appears, and DisplayLevel waits another 0.5
    /// s, so the scene loads about 1 s after the click.
    /// </summary>
    IEnumerator ButtonClicked_Coroutine()
    {
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        Loading.gameObject.SetActive(true);
        StartCoroutine(DisplayLevel("TracingGame"));
    }

    public void OnHorizontalSwipe(float fVal)
    {

    }

    void OnSwipeLeft(float fVal)
    {        
    }

    void OnRightSwipe(float fVal)
    {
    }

    /// <summary>
    /// Starts the game straight from a button's GameObject; unlike OnPictureSelected it plays no
    /// clip and loads after 0.5 s.
    /// </summary>
    public void OnImageButtonClicked(GameObject go)
    {
        Debug.Log("********* OnImageButtonClicked **********");
        TracingGameImageButtonScript TracingGameImageButtonScript = go.GetComponent<TracingGameImageButtonScript>();
        // A GameObject without the button script is only logged, and nothing loads.
        if (TracingGameImageButtonScript != null)
        {
            // Only ids TGID_A to TGID_10 are accepted, which covers 36 entries: 26 letters and 10 digits.
            if (TracingGameImageButtonScript.ImageId >= TracingGameImageID.TGID_A && TracingGameImageButtonScript.ImageId <= TracingGameImageID.TGID_10)
            {
                PlayerPrefs.SetInt("TracingingGameImageId", (int)TracingGameImageButtonScript.ImageId);
                PlayerPrefs.SetInt("ShowAd", 1);
                Loading.gameObject.SetActive(true);
                StartCoroutine(DisplayLevel("TracingGame"));
            }
            else
            {
                // Ids outside the range are rejected before anything is written to PlayerPrefs.
                Debug.Log("Invalid image id");
            }
        }
        else
        {
            Debug.Log("ImageID not set for PaintingGameImageButton");
        }
    }

    /// <summary>
    /// Letters map to carousel_001 through 026 and digits to 101 through 110; for example TGID_C
    /// gives carousel_003.
    /// </summary>
    public static string GetImageNameForImageID(TracingGameImageID imageID)
    {
        switch (imageID)
        {
            case TracingGameImageID.TGID_A: return "carousel_001";
            case TracingGameImageID.TGID_B: return "carousel_002";
            case TracingGameImageID.TGID_C: return "carousel_003";
            case TracingGameImageID.TGID_D: return "carousel_004";
            case TracingGameImageID.TGID_E: return "carousel_005";
            case TracingGameImageID.TGID_F: return "carousel_006";
            case TracingGameImageID.TGID_G: return "carousel_007";
            case TracingGameImageID.TGID_H: return "carousel_008";
            case TracingGameImageID.TGID_I: return "carousel_009";
            case TracingGameImageID.TGID_J: return "carousel_010";
            case TracingGameImageID.TGID_K: return "carousel_011";
            case TracingGameImageID.TGID_L: return "carousel_012";
            case TracingGameImageID.TGID_M: return "carousel_013";
            case TracingGameImageID.TGID_N: return "carousel_014";
            case TracingGameImageID.TGID_O: return "carousel_015";
            case TracingGameImageID.TGID_P: return "carousel_016";
            case TracingGameImageID.TGID_Q: return "carousel_017";
            case TracingGameImageID.TGID_R: return "carousel_018";
            case TracingGameImageID.TGID_S: return "carousel_019";
            case TracingGameImageID.TGID_T: return "carousel_020";
            case TracingGameImageID.TGID_U: return "carousel_021";
            case TracingGameImageID.TGID_V: return "carousel_022";
            case TracingGameImageID.TGID_W: return "carousel_023";
            case TracingGameImageID.TGID_X: return "carousel_024";
            case TracingGameImageID.TGID_Y: return "carousel_025";
            case TracingGameImageID.TGID_Z: return "carousel_026";
            case TracingGameImageID.TGID_1: return "carousel_101";
            case TracingGameImageID.TGID_2: return "carousel_102";
            case TracingGameImageID.TGID_3: return "carousel_103";
            case TracingGameImageID.TGID_4: return "carousel_104";
            case TracingGameImageID.TGID_5: return "carousel_105";
            case TracingGameImageID.TGID_6: return "carousel_106";
            case TracingGameImageID.TGID_7: return "carousel_107";
            case TracingGameImageID.TGID_8: return "carousel_108";
            case TracingGameImageID.TGID_9: return "carousel_109";
            case TracingGameImageID.TGID_10: return "carousel_110";
        }
        // Ids with no matching case fall through to string.Empty.
        return string.Empty;
    }

    /// <summary>
    /// Maps each image id to the character it shows; letters are uppercase.
    /// </summary>
    public static char GetCharForImageID(TracingGameImageID imageID)
    {
        switch (imageID)
        {
            case TracingGameImageID.TGID_A: return 'A';
            case TracingGameImageID.TGID_B: return 'B';
            case TracingGameImageID.TGID_C: return 'C';
            case TracingGameImageID.TGID_D: return 'D';
            case TracingGameImageID.TGID_E: return 'E';
            case TracingGameImageID.TGID_F: return 'F';
            case TracingGameImageID.TGID_G: return 'G';
            case TracingGameImageID.TGID_H: return 'H';
            case TracingGameImageID.TGID_I: return 'I';
            case TracingGameImageID.TGID_J: return 'J';
            case TracingGameImageID.TGID_K: return 'K';
            case TracingGameImageID.TGID_L: return 'L';
            case TracingGameImageID.TGID_M: return 'M';
            case TracingGameImageID.TGID_N: return 'N';
            case TracingGameImageID.TGID_O: return 'O';
            case TracingGameImageID.TGID_P: return 'P';
            case TracingGameImageID.TGID_Q: return 'Q';
            case TracingGameImageID.TGID_R: return 'R';
            case TracingGameImageID.TGID_S: return 'S';
            case TracingGameImageID.TGID_T: return 'T';
            case TracingGameImageID.TGID_U: return 'U';
            case TracingGameImageID.TGID_V: return 'V';
            case TracingGameImageID.TGID_W: return 'W';
            case TracingGameImageID.TGID_X: return 'X';
            case TracingGameImageID.TGID_Y: return 'Y';
            case TracingGameImageID.TGID_Z: return 'Z';
            case TracingGameImageID.TGID_1: return '1';
            case TracingGameImageID.TGID_2: return '2';
            case TracingGameImageID.TGID_3: return '3';
            case TracingGameImageID.TGID_4: return '4';
            case TracingGameImageID.TGID_5: return '5';
            case TracingGameImageID.TGID_6: return '6';
            case TracingGameImageID.TGID_7: return '7';
            case TracingGameImageID.TGID_8: return '8';
            case TracingGameImageID.TGID_9: return '9';
            // The tenth digit id displays as '0', not as a two-character 10.
            case TracingGameImageID.TGID_10: return '0';
        }
        // Ids with no matching case give a space.
        return ' ';
    }
}
