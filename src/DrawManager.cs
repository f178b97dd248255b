/*
 * Runs a letter and number tracing screen: the player draws strokes over a large displayed
 * character, and each stroke is stored, saved per character and rebuilt from disk later. Update
 * turns mouse presses inside DrawArea into new line objects. On release it copies the stroke's
 * points and colour into three parallel lists, saves them, and shows a short particle burst if the
 * release was inside DrawArea. Moving to the next or previous character, or flipping case, first
 * destroys the current character's lines, then changes CurrentCharacter, refreshes the display
 * text and case button, and reloads that character's saved strokes. The displayed character's font
 * size and vertical position come from fixed per-character tables chosen by screen resolution.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// Needs an AudioSource on the same GameObject: Start, the navigation methods and
/// PlayCurrentCharacterSound all fetch it with GetComponent and use it straight away.
/// </summary>
[Serializable()]
public class DrawManager : MonoBehaviour
{
    //Line renderer prefab, used to spawn the actual renderer
    public Transform DrawLinePrefab;

    public Material renderer;

    //This is our Drawing texture and we need to modify it with our drawings
    public RectTransform DrawArea;

    public Canvas DrawCanvas;

    /// <summary>
    /// Shown only for letters; Start and ChangeCharacterCaseBtnTextAndVisibility toggle it, and its
    /// label shows the other case of the current letter.
    /// </summary>
    public GameObject ChangeCaseButton;

    /// <summary>
    /// Holds the large character the player traces over; its fontSize and anchored position are
    /// rewritten by AdjustScaleForLetters and AdjustPositionForLetters every time the character
    /// changes.
    /// </summary>
    public Text DisplayText;
    public Text ChangeCaseButtonText;

    /// <summary>
    /// Keys CharToLineRenderersMap and forms part of every save file name, so it must still hold
    /// the old character when that character's lines or files are destroyed.
    /// </summary>
    public char CurrentCharacter;

    public char[] ListOfCharacters;

    //Line that is currently being drawn
    private GameObject CurrentLine;
    //We need this for Changing  a color for a selected Color
    public Color ColorSelected;
    //This will store index of character to be displayed
    private int CurrentCharacterIndex = 0;

    //This list will store the x positions for all lines drawn
    public List<List<float>> DrawnLinesXposition;

    //This list will store the y positions for all lines drawn
    public List<List<float>> DrawnLinesYposition;

    //This list will store the colors of lines drawn
    public List<List<float>> DrawnLinesColor;

    //This will store temp x positions used for creating the list
    private List<float> CurrentLineXpositions;

    //This will store temp y positions used for creating the list
    private List<float> CurrentLineYpositions;

    //This will store all lines drawn
    private List<GameObject> LineRenderersList;

    //This will store map for each character for line renderers
    public Dictionary<char, List<GameObject>> CharToLineRenderersMap;

    //Boolean that stores if mouse is pressed
    private bool LocalMouseDown;

    //Audios of each letter
    public AudioClip[] AlphabetAudios;

    //Particle system that gets called after  stroke is completed
    public ParticleSystem StarPartciles;

    //colors of partciles which will be reused again
    public Material[] paticleMaterial;

    /// <summary>
    /// Clone spawned by showParticleEffect; Update lowers its emission rate each frame while show
    /// is true, and WaitAndKill destroys it.
    /// </summary>
    private ParticleSystem newParticleSystem;

    /// <summary>
    /// True from a particle spawn until WaitAndKill runs; it guards the decay in Update, which
    /// dereferences newParticleSystem.
    /// </summary>
    private bool show;

    /// <summary>
    /// Seconds a particle burst lives before WaitAndKill destroys it.
    /// </summary>
    public float ParticleEffectTimer = 2;

    /// <summary>
    /// Base font size in AdjustScaleForLetters for characters at or below 'Z', which covers
    /// upper-case letters; digits also start here before being reset to their own size.
    /// </summary>
    private int normalFontSizeForUpperCase = 920;

    /// <summary>
    /// Base font size for characters above 'Z', which covers the lower-case letters.
    /// </summary>
    private int normalFontSizeForLowerCase = 830;

    /// <summary>
    /// The map must exist before LoadLineRenderersFromFile runs, since loading adds every rebuilt
    /// line to it; that is why the map is created near the end, just before the load.
    /// </summary>
    void Start()
    {
        //Start off with this not being true
        LocalMouseDown = false;

        //Set volume of Audio Source
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SoundVolume", 0.5f);
        // An index of -1, which is also what GetInt returns when the key is absent, leaves
        // CurrentCharacter at its Inspector value and the AudioSource clip unchanged. Any other
        // value picks both the character and its entry in AlphabetAudios, so that array must
        // follow the image ID order.
        CurrentCharacterIndex = PlayerPrefs.GetInt("TracingingGameImageId", -1);
        if (CurrentCharacterIndex != -1)
        {
            CurrentCharacter = TracingGameMenuScript.GetCharForImageID((TracingGameImageID)CurrentCharacterIndex);
            GetComponent<AudioSource>().clip = AlphabetAudios[CurrentCharacterIndex];
        }

        //Set Text properties such that they match TracingGame scene
        DisplayText.fontSize = 830;
        // The 830 font size set just above is replaced by AdjustScaleForLetters on the next call;
        // the line spacing is kept.
        DisplayText.lineSpacing = 0.91f;

        //Adjust sacle for letters according to display size
        AdjustScaleForLetters();

        //Set Text for Display Text GameObject
        if (CurrentCharacter == '0')
        {
            // The '0' character is displayed as the string "10" instead of as a repeated character
            // like the other cases.
            DisplayText.fontSize = 820;
            DisplayText.text = "10";
        }
        else if (CurrentCharacter == 'w' || CurrentCharacter == 'W')
        {
            // 'w' and 'W' are shown twice with no gap, as in "ww", because concatenating
            // string.Empty adds nothing; every other character is shown twice with a space
            // between, as in "a a".
            DisplayText.text = CurrentCharacter.ToString() + string.Empty + CurrentCharacter.ToString();
        }
        else
        {
            DisplayText.text = CurrentCharacter.ToString() + " " + CurrentCharacter.ToString();
        }

        //Set Upper or lower case button visiblity and text
        if (CurrentCharacterIndex >= (int)TracingGameImageID.TGID_A && CurrentCharacterIndex <= (int)TracingGameImageID.TGID_Z)
        {
            // The case button appears only when the stored index lies in the TGID_A..TGID_Z range;
            // a number index or the -1 default hides it.
            ChangeCaseButton.SetActive(true);

            char OppositeCaseChar = CurrentCharacter;
            // Flips case using the ASCII distance of 32 between the cases: 'g' (103) is above 'Z'
            // (90), so 103 - 32 = 71 gives 'G', while 'G' gives 71 + 32 = 103, which is 'g'. The
            // button label becomes that opposite letter.
            if (OppositeCaseChar > 'Z')
            {
                OppositeCaseChar = (char)(OppositeCaseChar - 32);
            }
            else
            {
                OppositeCaseChar = (char)(OppositeCaseChar + 32);
            }
            ChangeCaseButtonText.text = OppositeCaseChar.ToString();
        }
        else
        {
            ChangeCaseButton.SetActive(false);
        }

        //Initilize lin renderers list and map
        LineRenderersList = new List<GameObject>();
        // The map starts empty and receives every line spawned in Update or rebuilt from file from
        // now on.
        CharToLineRenderersMap = new Dictionary<char, List<GameObject>>();

        //Set default color of a line
        //Glowing color: R-255, G-77, B-77
        ColorSelected = new Color(255.0f / 255.0f, 77.0f / 255.0f, 77.0f / 255.0f);

        //Load Line Renderers from File
        LoadLineRenderersFromFile();
    }

    /// <summary>
    /// Polls the left mouse button each frame. The first mouse-up check must come before the block
    /// that clears LocalMouseDown. In the release frame both checks see LocalMouseDown as true, so
    /// the particle burst and the stroke recording run together; with the order reversed, the burst
    /// would never show.
    /// </summary>
    void Update()
    {
        //Display effect untill particles are alive. Fixed showing alot of partciles after image is  completed. 
        if (show)
        {
            // Lowers the burst's emission rate by 0.5 every frame until WaitAndKill clears show;
            // at 60 frames per second the rate drops by 30 for each second that passes.
            float newRate = newParticleSystem.emissionRate - 0.5f;
            newParticleSystem.emissionRate = newRate;
        }
        //Mouse released signals that line drawing has stopped
        if (Input.GetMouseButtonUp(0) && LocalMouseDown)
        {
            // A burst appears only if the release point is still inside DrawArea; a stroke that
            // ends outside is still recorded below but shows no particles.
            if (RectTransformUtility.RectangleContainsScreenPoint(DrawArea, Input.mousePosition, Camera.main) == true)
            {
                // Converts the release point to world space for the spawn; showParticleEffect then
                // forces z to -9, so only x and y of this value are used.
                Vector3 newpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                //Show particle on mouse up with same color as line renderer
                showParticleEffect(TraceGameUICanvasScript.brushNo, newpos);
            }
        }
        //Mouse is pressed and inside the draw area
        if (Input.GetMouseButtonDown(0) && RectTransformUtility.RectangleContainsScreenPoint(DrawArea, Input.mousePosition, Camera.main) == true)
        {
            //Spawn Line
            Transform newLineTransform = Instantiate(
               DrawLinePrefab, Vector3.zero, Quaternion.identity) as Transform;
            // Each press spawns a separate line object named after the character, for example
            // "aLine" for 'a'.
            CurrentLine = newLineTransform.gameObject;
            CurrentLine.name = CurrentCharacter + "Line";

            //Let's Start drawing our line
            CurrentLine.GetComponent<DrawLine>().IsMousePressed = true;
            // The DrawLine component gets the draw area and the pressed flag; the LineRenderer's
            // start and end colour are both set to ColorSelected at press time, so a colour change
            // during a stroke does not affect that stroke.
            CurrentLine.GetComponent<DrawLine>().DrawArea = DrawArea;
            CurrentLine.GetComponent<LineRenderer>().SetColors(ColorSelected, ColorSelected);

            // Marks that this press began inside DrawArea; only such presses are recorded and can
            // show particles on release.
            LocalMouseDown = true;
        }

        //Mouse button released.
        if (Input.GetMouseButtonUp(0) && LocalMouseDown)
        {
            LocalMouseDown = false;

            //We need to tell the line it can stop drawing
            CurrentLine.GetComponent<DrawLine>().HasLineEnded = true;

            // New lists are needed for every stroke because they are added by reference to the
            // outer lists below; reusing one list would change strokes that were already recorded.
            CurrentLineXpositions = new List<float>();
            CurrentLineYpositions = new List<float>();

            //Adds x and y point away from the line temp list            
            for (int j = 0; j < CurrentLine.GetComponent<DrawLine>().pointsList.Count; j++)
            {
                // Copies only x and y of each collected point; z is dropped and comes back as 0
                // when the stroke is rebuilt from file.
                CurrentLineXpositions.Add(CurrentLine.GetComponent<DrawLine>().pointsList[j].x);
                CurrentLineYpositions.Add(CurrentLine.GetComponent<DrawLine>().pointsList[j].y);
            }

            //Add current line values into list for recording previously drawn lines
            DrawnLinesXposition.Add(CurrentLineXpositions);
            // Index i of DrawnLinesXposition, DrawnLinesYposition and DrawnLinesColor describes
            // the same stroke, and LoadLineRenderersFromFile relies on all three lists having the
            // same length.
            DrawnLinesYposition.Add(CurrentLineYpositions);

            // The colour is stored as three floats r, g and b in the 0 to 1 range; alpha is not
            // kept, so rebuilt lines get the Color constructor's default alpha of 1.
            List<float> ColorTemp = new List<float>();
            ColorTemp.Add(ColorSelected.r);
            ColorTemp.Add(ColorSelected.g);
            ColorTemp.Add(ColorSelected.b);
            DrawnLinesColor.Add(ColorTemp);

            //Store the line for the current character
            if (CharToLineRenderersMap.ContainsKey(CurrentCharacter) == false)
            {
                // Creates the character's list on its first stroke, so the Add below always finds
                // the key.
                CharToLineRenderersMap.Add(CurrentCharacter, new List<GameObject>());
            }
            CharToLineRenderersMap[CurrentCharacter].Add(CurrentLine);

            // Rewrites the character's three files with every stroke held in the lists, including
            // strokes loaded from disk earlier, so each save replaces the whole stored drawing
            // rather than appending to it.
            SavePointsListToFile();
        }

    }


    //This function handles when Brush Color is clicked in the UI 
    public void ChangeColor(Color newColor)
    {
       // Takes effect on the next press only, since a line's colour is fixed when Update spawns
       // it.
       ColorSelected = newColor;
    }

    public void OnColorChanged(GameObject go)
    {
        // Copies only r, g and b from the clicked button's BrushButtonScript, so ColorSelected
        // keeps its previous alpha.
        ColorSelected.r = go.GetComponent<BrushButtonScript>().BrushColor.r;
        ColorSelected.g = go.GetComponent<BrushButtonScript>().BrushColor.g;
        ColorSelected.b = go.GetComponent<BrushButtonScript>().BrushColor.b;
    }

    

    public void OnChangeCaseButtonClicked()
    {

    }

    

    /// <summary>
    /// Destroys the scene objects of the current character's strokes without touching the saved
    /// files or the point lists. Callers run it before changing CurrentCharacter, because it looks
    /// the lines up by that key.
    /// </summary>
    private void DestroyLineRenderersForCurrentCharacter()
    {
        Debug.Log("DrawManager DestroyLineRenderersForCurrentCharacter");
        if (CharToLineRenderersMap.ContainsKey(CurrentCharacter))
        {
            List<GameObject> LineRendersForCurrentCharacter = CharToLineRenderersMap[CurrentCharacter];
            foreach (GameObject go in LineRendersForCurrentCharacter)
            {
                Destroy(go);
            }
        }
    }

    /// <summary>
    /// Wipes the current character's drawing: its strokes leave the scene, the in-memory lists end
    /// up empty, and the character's three save files are deleted. When the map has no entry for
    /// the character, or the entry's list is empty, only the file deletion at the end runs.
    /// </summary>
    public void ResetLines()
    {
        if (CharToLineRenderersMap.ContainsKey(CurrentCharacter))
        {
            List<GameObject> LineRendersForCurrentCharacter = CharToLineRenderersMap[CurrentCharacter];
            foreach (GameObject go in LineRendersForCurrentCharacter)
            {
                DrawnLinesXposition.Clear();
                DrawnLinesXposition.Clear();
                DrawnLinesColor.Clear();

                // Replacing the lists with new empty ones means strokes drawn after a reset start
                // a new drawing.
                DrawnLinesXposition = new List<List<float>>();
                DrawnLinesYposition = new List<List<float>>();
                DrawnLinesColor = new List<List<float>>();

                // Writes the now empty lists to the files, which DeleteFilesForCurrentCharacter
                // then removes after the loop.
                SavePointsListToFile();
                Destroy(go);
            }
        }
        DeleteFilesForCurrentCharacter();
    }

    /// <summary>
    /// Steps to the next ID within the group the current index belongs to, letters TGID_A..TGID_Z
    /// or numbers TGID_1..TGID_10, without crossing from one group into the other.
    /// </summary>
    public void DisplayNextCharacter()
    {
        bool setTextForUpdatedImage = false;
        if (CurrentCharacterIndex >= (int)TracingGameImageID.TGID_A && CurrentCharacterIndex <= (int)TracingGameImageID.TGID_Z)
        {
            //Increment character
            int nextValidIndex = Mathf.Clamp(CurrentCharacterIndex + 1, (int)TracingGameImageID.TGID_A, (int)TracingGameImageID.TGID_Z);
            // The clamp stops at the group's last ID: at TGID_Z, TGID_Z + 1 clamps back to TGID_Z,
            // equals the current index, and nothing changes.
            if (nextValidIndex != CurrentCharacterIndex)
            {
                CurrentCharacterIndex = nextValidIndex;
                setTextForUpdatedImage = true;
                GetComponent<AudioSource>().clip = AlphabetAudios[CurrentCharacterIndex];
            }
        }
        else if (CurrentCharacterIndex >= (int)TracingGameImageID.TGID_1 && CurrentCharacterIndex <= (int)TracingGameImageID.TGID_10)
        {
            //Increment character
            int nextValidIndex = Mathf.Clamp(CurrentCharacterIndex + 1, (int)TracingGameImageID.TGID_1, (int)TracingGameImageID.TGID_10);
            // The same clamp for numbers stops at TGID_10.
            if (nextValidIndex != CurrentCharacterIndex)
            {
                CurrentCharacterIndex = nextValidIndex;
                setTextForUpdatedImage = true;
                GetComponent<AudioSource>().clip = AlphabetAudios[CurrentCharacterIndex];                
            }
        }

        // The order matters: old lines are destroyed while CurrentCharacter still names the old
        // character, then the new character and text are set, and only then are that character's
        // strokes loaded and its clip played.
        if (setTextForUpdatedImage)
        {
            DestroyLineRenderersForCurrentCharacter();

            // CurrentCharacter is recomputed from the new ID alone, so a case flip made earlier
            // with ChangeCharacterCase does not carry over.
            CurrentCharacter = TracingGameMenuScript.GetCharForImageID((TracingGameImageID)CurrentCharacterIndex);

            if (CurrentCharacter == '0')
            {
                DisplayText.fontSize = 820;
                DisplayText.text = "10";
            }
            else if (CurrentCharacter == 'w' || CurrentCharacter == 'W')
            {
                // These font sizes are provisional; AdjustScaleForLetters at the end of the method
                // sets the final size.
                DisplayText.fontSize = 830;
                DisplayText.text = CurrentCharacter.ToString() + string.Empty + CurrentCharacter.ToString();
            }
            else
            {
                DisplayText.fontSize = 830;
                DisplayText.text = CurrentCharacter.ToString() + " " + CurrentCharacter.ToString();
            }
            // Unlike Start, which tests the index range, this helper decides visibility by
            // comparing the character with '<', which is false for digits.
            ChangeCharacterCaseBtnTextAndVisibility();

            LoadLineRenderersFromFile();
            GetComponent<AudioSource>().Play();
        }

        // Runs even when the index did not move, reapplying size and position for the same
        // character.
        AdjustScaleForLetters();
    }

    /// <summary>
    /// Mirrors DisplayNextCharacter but steps one ID back; at TGID_A or TGID_1 the clamp returns
    /// the same index and only the layout is refreshed. Here the clip plays before the saved
    /// strokes are loaded.
    /// </summary>
    public void DisplayPreviousCharacter()
    {
        bool setTextForUpdatedImage = false;
        if (CurrentCharacterIndex >= (int)TracingGameImageID.TGID_A && CurrentCharacterIndex <= (int)TracingGameImageID.TGID_Z)
        {
            //Decrement character
            int nextValidIndex = Mathf.Clamp(CurrentCharacterIndex - 1, (int)TracingGameImageID.TGID_A, (int)TracingGameImageID.TGID_Z);
            if (nextValidIndex != CurrentCharacterIndex)
            {
                CurrentCharacterIndex = nextValidIndex;
                setTextForUpdatedImage = true;
                GetComponent<AudioSource>().clip = AlphabetAudios[CurrentCharacterIndex];
            }
        }
        else if (CurrentCharacterIndex >= (int)TracingGameImageID.TGID_1 && CurrentCharacterIndex <= (int)TracingGameImageID.TGID_10)
        {
            //Decrement character
            int nextValidIndex = Mathf.Clamp(CurrentCharacterIndex - 1, (int)TracingGameImageID.TGID_1, (int)TracingGameImageID.TGID_10);
            if (nextValidIndex != CurrentCharacterIndex)
            {
                CurrentCharacterIndex = nextValidIndex;
                setTextForUpdatedImage = true;
                GetComponent<AudioSource>().clip = AlphabetAudios[CurrentCharacterIndex];
            }
        }

        if (setTextForUpdatedImage)
        {
            DestroyLineRenderersForCurrentCharacter();

            CurrentCharacter = TracingGameMenuScript.GetCharForImageID((TracingGameImageID)CurrentCharacterIndex);

            if (CurrentCharacter == '0')
            {
                DisplayText.fontSize = 820;
                DisplayText.text = "10";
            }
            else if (CurrentCharacter == 'w' || CurrentCharacter == 'W')
            {
                DisplayText.fontSize = 830;
                DisplayText.text = CurrentCharacter.ToString() + string.Empty + CurrentCharacter.ToString();
            }
            else
            {
                DisplayText.fontSize = 830;
                DisplayText.text = CurrentCharacter.ToString() + " " + CurrentCharacter.ToString();
            }

            GetComponent<AudioSource>().Play();
            
            ChangeCharacterCaseBtnTextAndVisibility();

            LoadLineRenderersFromFile();
        }

        AdjustScaleForLetters();
    }

    /// <summary>
    /// Replays the AudioSource's current clip, which Start or the navigation methods set from
    /// AlphabetAudios; with index -1 at startup it plays whatever clip the component already held.
    /// </summary>
    public void PlayCurrentCharacterSound()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// '&lt;' is character 60, above the digits '0' to '9' (48 to 57) and below 'A' (65), so the
    /// button is shown for letters and hidden for digits.
    /// </summary>
    private void ChangeCharacterCaseBtnTextAndVisibility()
    {
        char CurrentChar = CurrentCharacter;
        if (CurrentChar > '<')
        {
            ChangeCaseButton.SetActive(true);
        }
        else
        {
            ChangeCaseButton.SetActive(false);
        }

        // Labels the button with the opposite case through the ±32 shift; for a digit such as '3'
        // (51) the label becomes 'S' (83), though the button is hidden in that case.
        if (CurrentChar > 'Z')
        {
            CurrentChar = (char)(CurrentChar - 32);
        }
        else
        {
            CurrentChar = (char)(CurrentChar + 32);
        }
        ChangeCaseButtonText.text = CurrentChar.ToString();
    }
    /// <summary>
    /// Flips the traced character between cases without changing CurrentCharacterIndex, so the
    /// AudioSource clip stays the same. Lines are destroyed before the flip and loaded after it, so
    /// each case keeps its own saved drawing. The button label takes the old character, which is
    /// the opposite case of the new one.
    /// </summary>
    public void ChangeCharacterCase()
    {
        DestroyLineRenderersForCurrentCharacter();

        

        ChangeCaseButtonText.text = CurrentCharacter.ToString();
        // Example: 'b' (98) is above 'Z' (90) and becomes 98 - 32 = 66, which is 'B'. Only letters
        // map to their other case; a digit such as '5' (53) would turn into 'U' (85).
        if (CurrentCharacter > 'Z')
        {
            CurrentCharacter = (char)(CurrentCharacter - 32);
        }
        else
        {
            CurrentCharacter = (char)(CurrentCharacter + 32);
        }

        // No font size is set here; AdjustScaleForLetters below picks it for the new case.
        if (CurrentCharacter == 'w' || CurrentCharacter == 'W')
        {
            DisplayText.text = CurrentCharacter.ToString() + string.Empty + CurrentCharacter.ToString();
        }
        else
        {
            DisplayText.text = CurrentCharacter.ToString() + " " + CurrentCharacter.ToString();
        }

        AdjustScaleForLetters();

        LoadLineRenderersFromFile();
    }

    /// <summary>
    /// Uses the same file naming as SavePointsListToFile: characters from '=' to 'Z', which include
    /// the upper-case letters, repeat the character, so 'A' gives LineDataXAA while 'a' gives
    /// LineDataXa.
    /// </summary>
    private void DeleteFilesForCurrentCharacter()
    {
        if (CurrentCharacter <= 'Z' && CurrentCharacter > '<')
        {
            SaveLoad.DeleteFile(Application.persistentDataPath + "/LineDataX" + CurrentCharacter + CurrentCharacter);
            SaveLoad.DeleteFile(Application.persistentDataPath + "/LineDataY" + CurrentCharacter + CurrentCharacter);
            SaveLoad.DeleteFile(Application.persistentDataPath + "/LineColor" + CurrentCharacter + CurrentCharacter);
        }
        else
        {
            SaveLoad.DeleteFile(Application.persistentDataPath + "/LineDataX" + CurrentCharacter);
            SaveLoad.DeleteFile(Application.persistentDataPath + "/LineDataY" + CurrentCharacter);
            SaveLoad.DeleteFile(Application.persistentDataPath + "/LineColor" + CurrentCharacter);
        }
    }

    /// <summary>
    /// Writes the three parallel lists to three files under Application.persistentDataPath. For 'A'
    /// these are LineDataXAA, LineDataYAA and LineColorAA; for 'a' they are LineDataXa, LineDataYa
    /// and LineColora. The names differ in length, so the two cases stay apart even on file systems
    /// that ignore case.
    /// </summary>
    private void SavePointsListToFile()
    {
        //Upper case letters use the character twice in the file name
        if (CurrentCharacter <= 'Z' && CurrentCharacter > '<')
        {
            SaveLoad.SaveFile(Application.persistentDataPath + "/LineDataX" + CurrentCharacter + CurrentCharacter, DrawnLinesXposition);
            SaveLoad.SaveFile(Application.persistentDataPath + "/LineDataY" + CurrentCharacter + CurrentCharacter, DrawnLinesYposition);
            SaveLoad.SaveFile(Application.persistentDataPath + "/LineColor" + CurrentCharacter + CurrentCharacter, DrawnLinesColor);
        }
        else
        {
            SaveLoad.SaveFile(Application.persistentDataPath + "/LineDataX" + CurrentCharacter, DrawnLinesXposition);
            SaveLoad.SaveFile(Application.persistentDataPath + "/LineDataY" + CurrentCharacter, DrawnLinesYposition);
            SaveLoad.SaveFile(Application.persistentDataPath + "/LineColor" + CurrentCharacter, DrawnLinesColor);
        }
    }

    /// <summary>
    /// Starts with three empty lists, so when no complete saved set exists, new strokes for this
    /// character begin from nothing. Files are loaded only when all three give a non-null result,
    /// and each file is then read a second time for the actual cast.
    /// </summary>
    private void LoadLineRenderersFromFile()
    {
        //Read lists X Points, Y Points and color
        DrawnLinesXposition = new List<List<float>>();
        DrawnLinesYposition = new List<List<float>>();
        DrawnLinesColor = new List<List<float>>();


        bool areFilesToBeLoaded;
        if (CurrentCharacter <= 'Z' && CurrentCharacter > '<')
        {
            areFilesToBeLoaded = SaveLoad.LoadFile(Application.persistentDataPath + "/LineDataX" + CurrentCharacter + CurrentCharacter) != null
             && SaveLoad.LoadFile(Application.persistentDataPath + "/LineDataY" + CurrentCharacter + CurrentCharacter) != null
             && SaveLoad.LoadFile(Application.persistentDataPath + "/LineColor" + CurrentCharacter + CurrentCharacter) != null;
        }
        else
        {
            areFilesToBeLoaded = SaveLoad.LoadFile(Application.persistentDataPath + "/LineDataX" + CurrentCharacter) != null
             && SaveLoad.LoadFile(Application.persistentDataPath + "/LineDataY" + CurrentCharacter) != null
             && SaveLoad.LoadFile(Application.persistentDataPath + "/LineColor" + CurrentCharacter) != null;
        }

        if (areFilesToBeLoaded)
        {
            if (CurrentCharacter <= 'Z' && CurrentCharacter > '<')
            {
                // The stored objects are cast straight to List<List<float>>, so the files must
                // hold exactly what SavePointsListToFile wrote.
                DrawnLinesXposition = (List<List<float>>)SaveLoad.LoadFile(Application.persistentDataPath + "/LineDataX" + CurrentCharacter + CurrentCharacter);
                DrawnLinesYposition = (List<List<float>>)SaveLoad.LoadFile(Application.persistentDataPath + "/LineDataY" + CurrentCharacter + CurrentCharacter);
                DrawnLinesColor = (List<List<float>>)SaveLoad.LoadFile(Application.persistentDataPath + "/LineColor" + CurrentCharacter + CurrentCharacter);
            }
            else
            {
                DrawnLinesXposition = (List<List<float>>)SaveLoad.LoadFile(Application.persistentDataPath + "/LineDataX" + CurrentCharacter);
                DrawnLinesYposition = (List<List<float>>)SaveLoad.LoadFile(Application.persistentDataPath + "/LineDataY" + CurrentCharacter);
                DrawnLinesColor = (List<List<float>>)SaveLoad.LoadFile(Application.persistentDataPath + "/LineColor" + CurrentCharacter);
            }
            

            //If there is a list saved in a file then instatiate line renderers in Awake State
            if (DrawnLinesXposition.Count > 0)
            {
                // Rebuilds one line object per saved stroke. Y and colour entries are read with
                // the same i and j as X, which matches because Update adds to all three lists
                // together.
                for (int i = 0; i < DrawnLinesXposition.Count; i++)
                {
                    Transform newLine = Instantiate(DrawLinePrefab, Vector3.zero, Quaternion.identity) as Transform;
                    // HasLineEnded is set as for a released stroke; unlike lines spawned in
                    // Update, a rebuilt line gets no DrawArea and no IsMousePressed flag.
                    newLine.GetComponent<DrawLine>().HasLineEnded = true;
                    // The vertex count must be set before SetPosition, which takes indexes below
                    // it; a stroke with 3 points gets slots 0 to 2.
                    newLine.GetComponent<LineRenderer>().SetVertexCount(DrawnLinesXposition[i].Count);

                    // Rebuilds the colour from the stored r, g and b; alpha takes the constructor
                    // default of 1.
                    Color temp = new Color(DrawnLinesColor[i][0], DrawnLinesColor[i][1], DrawnLinesColor[i][2]);
                    newLine.GetComponent<LineRenderer>().SetColors(temp, temp);

                    for (int j = 0; j < DrawnLinesXposition[i].Count; j++)
                    {
                        // z is 0 for every rebuilt point, since only x and y were saved.
                        Vector3 temppos = new Vector3(DrawnLinesXposition[i][j], DrawnLinesYposition[i][j], 0.0f);
                        newLine.GetComponent<LineRenderer>().SetPosition(j, temppos);
                    }

                    // Rebuilt lines join the same map entry as drawn ones, so
                    // DestroyLineRenderersForCurrentCharacter and ResetLines remove both kinds.
                    if (CharToLineRenderersMap.ContainsKey(CurrentCharacter) == false)
                    {
                        CharToLineRenderersMap.Add(CurrentCharacter, new List<GameObject>());
                    }
                    CharToLineRenderersMap[CurrentCharacter].Add(newLine.gameObject);
                }
            }

        }
    }

    /// <summary>
    /// Replaces any running burst with a new one at pos. StopAllCoroutines cancels a pending
    /// WaitAndKill so it cannot destroy the new clone early, and every object tagged
    /// "ParticleSystem" is removed. i comes from TraceGameUICanvasScript.brushNo and must be a
    /// valid index into paticleMaterial.
    /// </summary>
    void showParticleEffect(int i, Vector3 pos)
    {
        StopAllCoroutines();
        GameObject[] oldParticles = GameObject.FindGameObjectsWithTag("ParticleSystem");

        foreach (var item in oldParticles)
        {
            Destroy(item);
        }


        // The material is assigned on the StarPartciles template itself before cloning, so the
        // clone carries the brush's material and the template keeps it until the next burst.
        StarPartciles.GetComponent<Renderer>().material = paticleMaterial[i];
        // Spawned at z = -9 whatever the z of pos is.
        newParticleSystem = Instantiate(StarPartciles, new Vector3(pos.x, pos.y, -9), Quaternion.identity) as ParticleSystem;
        show = true;
        StartCoroutine(WaitAndKill(ParticleEffectTimer));
    }

    /// <summary>
    /// Ends a burst after waitTime seconds; show is cleared before the destroy so the decay in
    /// Update stops reading the clone.
    /// </summary>
    IEnumerator WaitAndKill(float waitTime)
    {
        //Wait for the given time
        yield return new WaitForSeconds(waitTime);

        //Destroy particle system
        show = false;
        Destroy(newParticleSystem.gameObject);
    }

    /// <summary>
    /// Captures the screen area under DrawArea into a new texture, shows it on DrawArea's RawImage
    /// and destroys CurrentLine. It waits for the end of the frame because ReadPixels copies from
    /// the rendered screen.
    /// </summary>
    IEnumerator SaveTexture2D()
    {
        yield return new WaitForEndOfFrame();

        //Save current dynamically created line as image and use to to display as character
        Vector3[] corners = new Vector3[4];
        // GetWorldCorners fills the array as bottom-left, top-left, top-right and bottom-right, in
        // that order.
        DrawArea.GetWorldCorners(corners);

        Vector2[] corners2D = new Vector2[4];
        for (int i = 0; i < corners.Length; i++)
        {
            corners2D[i] = RectTransformUtility.WorldToScreenPoint(Camera.main, corners[i]);
        }

        // Width is top-right x minus top-left x and height is top-left y minus bottom-left y, in
        // screen pixels; for a DrawArea covering screen x 100..500 and y 50..350, the rect is
        // (100, 50, 400, 300).
        Rect adjustedDrawRect = new Rect(corners2D[0].x, corners2D[0].y, corners2D[2].x - corners2D[1].x, corners2D[1].y - corners2D[0].y);



        // The texture uses the same width and height truncated to whole pixels; ReadPixels writes
        // the rect at texture position 0,0, and Apply(true) uploads it and rebuilds the mipmaps.
        Texture2D tex = new Texture2D((int)(corners2D[2].x - corners2D[1].x), (int)(corners2D[1].y - corners2D[0].y));
        tex.ReadPixels(adjustedDrawRect, 0, 0);
        tex.Apply(true);
        DrawArea.gameObject.GetComponent<RawImage>().texture = tex;
        Destroy(CurrentLine);
    }

    /// <summary>
    /// Moves the displayed character vertically; x stays 0 and z is fixed at -10.
    /// </summary>
    void setNewYPositionForLetters(float newY)
    {
        DisplayText.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0.0f, newY, -10.0f);
    }


    /// <summary>
    /// Chooses the displayed character's vertical anchored position from fixed per-character
    /// values. The exact resolutions 480x320 and 854x480 have their own tables, and every other
    /// resolution uses the last one. In each table, characters above 'Z' go through the lower-case
    /// chain and all others through the upper-case chain, where digits reach the final else; the
    /// number block at the end then replaces the value for digits.
    /// </summary>
    void AdjustPositionForLetters()
    {
        Debug.Log("AdjustPositionForLetters = (" + Screen.width + "," + Screen.height + ")");
        if (Screen.width == 480 && Screen.height == 320)
        {
            Debug.Log("AdjustPositionForLetters = 480");
            if (CurrentCharacter > 'Z')
            {
                //Moved Down
                if (CurrentCharacter == 'f')
                {
                    setNewYPositionForLetters(63.0f);
                }
                else if (CurrentCharacter == 'h')
                {
                    setNewYPositionForLetters(72.0f);
                }
                else if (CurrentCharacter == 'i' || CurrentCharacter == 'j' || CurrentCharacter == 'w' || CurrentCharacter == 'y')
                {
                    setNewYPositionForLetters(81.0f);
                }
                else if (CurrentCharacter == 'l')
                {
                    setNewYPositionForLetters(65.0f);
                }
                else if (CurrentCharacter == 't')
                {
                    setNewYPositionForLetters(84.0f);
                }
                else if (CurrentCharacter == 'u')
                {
                    setNewYPositionForLetters(83.0f);
                }
                else if (CurrentCharacter == 'v' || CurrentCharacter == 'x')
                {
                    setNewYPositionForLetters(82.0f);
                }
                else if (CurrentCharacter == 'z')
                {
                    setNewYPositionForLetters(91.0f);
                }
                else
                {
                    //Moved Up
                    setNewYPositionForLetters(74.0f);
                }
            }
            else if (CurrentCharacter == 'W')
            {
                setNewYPositionForLetters(87.75f);
            }
            else if (CurrentCharacter == 'T')
            {
                setNewYPositionForLetters(99.42f);
            }
            else if ((CurrentCharacter == 'X' || CurrentCharacter == 'Y' || CurrentCharacter == 'Z'))
            {
                setNewYPositionForLetters(98.76f);
            }
            else if ((CurrentCharacter == 'U' || CurrentCharacter == 'S' || CurrentCharacter == 'Q' || CurrentCharacter == 'O'))
            {
                setNewYPositionForLetters(98.07f);
            }
            else if (CurrentCharacter == 'G' || CurrentCharacter == 'C')
            {
                setNewYPositionForLetters(93.75f);
            }
            else if (CurrentCharacter == 'J')
            {
                setNewYPositionForLetters(102.69f);
            }
            else if (CurrentCharacter == 'I' || CurrentCharacter == 'H')
            {
                setNewYPositionForLetters(97.3f);
            }
            else if (CurrentCharacter == 'B' || CurrentCharacter == 'D')
            {
                setNewYPositionForLetters(98.76f);
            }
            else if (CurrentCharacter == 'E')
            {
                setNewYPositionForLetters(97.98f);
            }
            else if (CurrentCharacter == 'A')
            {
                setNewYPositionForLetters(96.33f);
            }
            else if (CurrentCharacter == 'L')
            {
                setNewYPositionForLetters(96.68f);
            }
            else if (CurrentCharacter == 'P')
            {
                setNewYPositionForLetters(94.57f);
            }
            else if (CurrentCharacter == 'V')
            {
                setNewYPositionForLetters(102.9f);
            }
            else if (CurrentCharacter == 'N' || CurrentCharacter == 'R' || CurrentCharacter == 'B')
            {
                setNewYPositionForLetters(96.0f);
            }
            else
            {
                setNewYPositionForLetters(98.76f);
            }
        }
        else if (Screen.width == 854 && Screen.height == 480)
        {
            Debug.Log("AdjustPositionForLetters = 854");
            if (CurrentCharacter > 'Z')
            {
                //Moved Down
                if (CurrentCharacter == 'a')
                {
                    setNewYPositionForLetters(73.0f);
                }
                else if (CurrentCharacter == 'b')
                {
                    setNewYPositionForLetters(75.55f);
                }
                else if (CurrentCharacter == 'c' || CurrentCharacter == 'e' || CurrentCharacter == 'g' || CurrentCharacter == 'o')
                {
                    setNewYPositionForLetters(74.33f);
                }
                else if (CurrentCharacter == 'f')
                {
                    setNewYPositionForLetters(63.0f);
                }
                else if (CurrentCharacter == 'i')
                {
                    setNewYPositionForLetters(87.00f);
                }
                else if (CurrentCharacter == 'j' || CurrentCharacter == 'w' || CurrentCharacter == 'x')
                {
                    setNewYPositionForLetters(80.0f);
                }
                else if (CurrentCharacter == 'l')
                {
                    setNewYPositionForLetters(65.00f);
                }
                else if (CurrentCharacter == 't')
                {
                    setNewYPositionForLetters(91.0f);
                }
                else if (CurrentCharacter == 'u')
                {
                    setNewYPositionForLetters(83.0f);
                }
                else if (CurrentCharacter == 'v')
                {
                    setNewYPositionForLetters(81.0f);
                }
                else if (CurrentCharacter == 'y')
                {
                    setNewYPositionForLetters(78.0f);
                }
                else if (CurrentCharacter == 'z')
                {
                    setNewYPositionForLetters(89.0f);
                }
                else if (CurrentCharacter == 's')
                {
                    setNewYPositionForLetters(76.03f);
                }
                else if (CurrentCharacter == 'd')
                {
                    setNewYPositionForLetters(74.09f);
                }
                else
                {
                    //Moved Up
                    setNewYPositionForLetters(73.00f);
                }
            }
            else if (CurrentCharacter == 'W')
            {
                setNewYPositionForLetters(105.55f);
            }
            else if (CurrentCharacter == 'T')
            {
                setNewYPositionForLetters(99.42f);
            }
            else if ((CurrentCharacter == 'X' || CurrentCharacter == 'Y' || CurrentCharacter == 'Z'))
            {
                setNewYPositionForLetters(98.76f);
            }
            else if ((CurrentCharacter == 'S' || CurrentCharacter == 'Q' || CurrentCharacter == 'O'))
            {
                setNewYPositionForLetters(98.07f);
            }
            else if (CurrentCharacter == 'G' || CurrentCharacter == 'C')
            {
                setNewYPositionForLetters(93.75f);
            }
            else if (CurrentCharacter == 'J')
            {
                setNewYPositionForLetters(102.69f);
            }
            else if (CurrentCharacter == 'I' || CurrentCharacter == 'H')
            {
                setNewYPositionForLetters(97.3f);
            }
            else if (CurrentCharacter == 'B' || CurrentCharacter == 'D')
            {
                setNewYPositionForLetters(98.76f);
            }
            else if (CurrentCharacter == 'E')
            {
                setNewYPositionForLetters(97.05f);
            }
            else if (CurrentCharacter == 'A')
            {
                setNewYPositionForLetters(96.33f);
            }
            else if (CurrentCharacter == 'L')
            {
                setNewYPositionForLetters(100.7f);
            }
            else if (CurrentCharacter == 'P')
            {
                setNewYPositionForLetters(96.79f);
            }
            else if (CurrentCharacter == 'V')
            {
                setNewYPositionForLetters(102.9f);
            }
            else if (CurrentCharacter == 'U')
            {
                setNewYPositionForLetters(103.28f);
            }
            else if (CurrentCharacter == 'N' || CurrentCharacter == 'R' || CurrentCharacter == 'B')
            {
                setNewYPositionForLetters(96.0f);
            }
            else if (CurrentCharacter == 'K')
            {
                setNewYPositionForLetters(96.0f);
            }
            else
            {
                setNewYPositionForLetters(98.76f);
            }
        }
        else
        {
            Debug.Log("AdjustPositionForLetters = else");
            if (CurrentCharacter > 'Z')
            {
                //Moved Down
                if (CurrentCharacter == 'a')
                {
                    setNewYPositionForLetters(70.0f);
                }
                else if (CurrentCharacter == 'b')
                {
                    setNewYPositionForLetters(73.0f);
                }
                else if (CurrentCharacter == 'c' || CurrentCharacter == 'e' || CurrentCharacter == 'g' || CurrentCharacter == 'o')
                {
                    setNewYPositionForLetters(70.0f);
                }
                else if (CurrentCharacter == 'f')
                {
                    setNewYPositionForLetters(63.0f);
                }
                else if (CurrentCharacter == 'i')
                {
                    setNewYPositionForLetters(87.00f);
                }
                else if (CurrentCharacter == 'j' || CurrentCharacter == 'w' || CurrentCharacter == 'x')
                {
                    setNewYPositionForLetters(80.0f);
                }
                else if (CurrentCharacter == 'l')
                {
                    setNewYPositionForLetters(65.00f);
                }
                else if (CurrentCharacter == 't')
                {
                    setNewYPositionForLetters(88.0f);
                }
                else if (CurrentCharacter == 'u')
                {
                    setNewYPositionForLetters(83.0f);
                }
                else if (CurrentCharacter == 'v')
                {
                    setNewYPositionForLetters(81.0f);
                }
                else if (CurrentCharacter == 'y')
                {
                    setNewYPositionForLetters(78.0f);
                }
                else if (CurrentCharacter == 'z')
                {
                    setNewYPositionForLetters(89.0f);
                }
                else
                {
                    //Moved Up
                    setNewYPositionForLetters(73.00f);
                }
            }
            else if (CurrentCharacter == 'W')
            {
                setNewYPositionForLetters(103.47f);
            }
            else if (CurrentCharacter == 'T')
            {
                setNewYPositionForLetters(99.42f);
            }
            else if ((CurrentCharacter == 'X' || CurrentCharacter == 'Y' || CurrentCharacter == 'Z'))
            {
                setNewYPositionForLetters(98.76f);
            }
            else if ((CurrentCharacter == 'S' || CurrentCharacter == 'Q' || CurrentCharacter == 'O'))
            {
                setNewYPositionForLetters(98.07f);
            }
            else if (CurrentCharacter == 'G' || CurrentCharacter == 'C')
            {
                setNewYPositionForLetters(93.75f);
            }
            else if (CurrentCharacter == 'J')
            {
                setNewYPositionForLetters(102.69f);
            }
            else if (CurrentCharacter == 'I' || CurrentCharacter == 'H')
            {
                setNewYPositionForLetters(97.3f);
            }
            else if (CurrentCharacter == 'B' || CurrentCharacter == 'D')
            {
                setNewYPositionForLetters(98.76f);
            }
            else if (CurrentCharacter == 'E')
            {
                setNewYPositionForLetters(97.98f);
            }
            else if (CurrentCharacter == 'F')
            {
                setNewYPositionForLetters(97.31f);
            }
            else if (CurrentCharacter == 'A')
            {
                setNewYPositionForLetters(94.22f);
            }
            else if (CurrentCharacter == 'L')
            {
                setNewYPositionForLetters(99.44f);
            }
            else if (CurrentCharacter == 'P')
            {
                setNewYPositionForLetters(96.79f);
            }
            else if (CurrentCharacter == 'V')
            {
                setNewYPositionForLetters(102.9f);
            }
            else if (CurrentCharacter == 'U')
            {
                setNewYPositionForLetters(103.28f);
            }
            else if (CurrentCharacter == 'N' || CurrentCharacter == 'R' || CurrentCharacter == 'B')
            {
                setNewYPositionForLetters(96.0f);
            }
            else
            {
                setNewYPositionForLetters(98.76f);
            }
        }

        //Special Cases For Numbers
        string Current = CurrentCharacter.ToString();
        // Digits are below 'Z', so each table has already given them 98.76 through its final else;
        // this block replaces that value. For example, '4' is first set to 98.76 and then to 60.
        if (CurrentCharacter == '3')
        {
            setNewYPositionForLetters(73.0f);
        }
        else if (CurrentCharacter == '4' || CurrentCharacter == '7')
        {
            setNewYPositionForLetters(60.0f);
        }
        else if (CurrentCharacter == '5' || CurrentCharacter == '6')
        {
            setNewYPositionForLetters(72.50f);
        }
        else if (CurrentCharacter == '8')
        {
            setNewYPositionForLetters(68.00f);
        }
        else if (CurrentCharacter == '9')
        {
            setNewYPositionForLetters(69.00f);
        }
        else if (CurrentCharacter == '1')
        {
            setNewYPositionForLetters(62.10f);
        }
        else if (CurrentCharacter == '2')
        {
            setNewYPositionForLetters(61.0f);
        }
        else if (CurrentCharacter == '0')
        {
            // '0' is displayed as "10" and gets its own offset of 70.
            setNewYPositionForLetters(70.0f);
        }
    }


    /// <summary>
    /// Sets the displayed character's font size in layers, with later steps overriding earlier
    /// ones: a base size by case, a fixed size for digits, then per-letter sizes for 480x320 or for
    /// any other resolution, and finally the vertical position through AdjustPositionForLetters.
    /// Example on 480x320: 'T' starts at 920 and ends at 950, while 'a' matches nothing and keeps
    /// 830.
    /// </summary>
    void AdjustScaleForLetters()
    {        
        if (CurrentCharacter > 'Z')
        {
            DisplayText.fontSize = normalFontSizeForLowerCase;
        }
        else
        {
            DisplayText.fontSize = normalFontSizeForUpperCase;
        }

        // Digits are at or below 'Z' and first get the upper-case base of 920; this resets them to
        // 830, or to 820 for '0', which also sets the "10" text.
        if (CurrentCharacter == '0')
        {
            DisplayText.fontSize = 820;
            DisplayText.text = "10";
        }

        else if (CurrentCharacter == '1' || CurrentCharacter == '2' ||
            CurrentCharacter == '3' || CurrentCharacter == '4' ||
            CurrentCharacter == '5' || CurrentCharacter == '6' ||
            CurrentCharacter == '7' || CurrentCharacter == '8' ||
            CurrentCharacter == '9')
        {
            DisplayText.fontSize = 830;
        }

        // Only the exact 480x320 resolution uses this table; 854x480 and every other size share
        // the else table.
        if (Screen.width == 480 && Screen.height == 320)
        {
            if (CurrentCharacter == 'W')
            {
                DisplayText.fontSize = 870;
            }
            else if (CurrentCharacter == 'H' || CurrentCharacter == 'I' || CurrentCharacter == 'K' ||
                    CurrentCharacter == 'M' || CurrentCharacter == 'N' || CurrentCharacter == 'R')
            {
                DisplayText.fontSize = 940;
            }
            else if (CurrentCharacter == 'C' || CurrentCharacter == 'G')
            {
                DisplayText.fontSize = 900;
            }
            else if (CurrentCharacter == 'L')
            {
                DisplayText.fontSize = 930;
            }
            else if (CurrentCharacter == 'O' || CurrentCharacter == 'Q')
            {
                DisplayText.fontSize = 910;
            }
            else if (CurrentCharacter == 'P' || CurrentCharacter == 'U' || CurrentCharacter == 'V')
            {
                DisplayText.fontSize = 930;
            }
            else if (CurrentCharacter == 'S')
            {
                DisplayText.fontSize = 910;
            }
            else if (CurrentCharacter == 'T')
            {
                DisplayText.fontSize = 950;
            }
            else if (CurrentCharacter == 'X' || CurrentCharacter == 'Y' || CurrentCharacter == 'Z')
            {
                DisplayText.fontSize = 945;
            }
            // A separate if rather than else-if: the upper-case and lower-case chains test
            // different characters, so at most one of them changes the size.
            if (CurrentCharacter == 'w')
            {
                DisplayText.fontSize = 870;
            }
            else if (CurrentCharacter == 'i')
            {
                DisplayText.fontSize = 900;
            }
            else if (CurrentCharacter == 'h' || CurrentCharacter == 'u' || CurrentCharacter == 'v')
            {
                DisplayText.fontSize = 860;
            }
            else if (CurrentCharacter == 'k')
            {
                DisplayText.fontSize = 850;
            }
            else if (CurrentCharacter == 'm' || CurrentCharacter == 'n')
            {
                DisplayText.fontSize = 860;
            }
            else if (CurrentCharacter == 'r')
            {
                DisplayText.fontSize = 870;
            }
            else if (CurrentCharacter == 't')
            {
                DisplayText.fontSize = 900;
            }
            else if (CurrentCharacter == 'x')
            {
                DisplayText.fontSize = 880;
            }
            else if (CurrentCharacter == 'z')
            {
                DisplayText.fontSize = 920;
            }
        }
        else
        {
            // This table differs from the 480x320 one: 'W' is 915 rather than 870, 'O' is 900
            // rather than 910, 'U' and 'V' are 920 rather than 930, and 'F' gets 925 where the
            // other table leaves it at the base.
            if (CurrentCharacter == 'W')
            {
                DisplayText.fontSize = 915;
            }
            else if (CurrentCharacter == 'H' || CurrentCharacter == 'I' || CurrentCharacter == 'K' || CurrentCharacter == 'M' || CurrentCharacter == 'N' || CurrentCharacter == 'R')
            {
                DisplayText.fontSize = 940;
            }
            else if (CurrentCharacter == 'C' || CurrentCharacter == 'G' || CurrentCharacter == 'O')
            {
                DisplayText.fontSize = 900;
            }
            else if (CurrentCharacter == 'L')
            {
                DisplayText.fontSize = 935;
            }
            else if (CurrentCharacter == 'Q')
            {
                DisplayText.fontSize = 900;
            }
            else if (CurrentCharacter == 'P')
            {
                DisplayText.fontSize = 930;
            }
            else if (CurrentCharacter == 'S')
            {
                DisplayText.fontSize = 900;
            }
            else if (CurrentCharacter == 'T')
            {
                DisplayText.fontSize = 950;
            }
            else if (CurrentCharacter == 'X' || CurrentCharacter == 'Y' || CurrentCharacter == 'Z')
            {
                DisplayText.fontSize = 945;
            }
            else if (CurrentCharacter == 'U' || CurrentCharacter == 'V')
            {
                DisplayText.fontSize = 920;
            }
            else if(CurrentCharacter == 'F')
            {
                DisplayText.fontSize = 925;
            }
            if (CurrentCharacter == 'w')
            {
                DisplayText.fontSize = 870;
            }
            else if (CurrentCharacter == 'i')
            {
                DisplayText.fontSize = 900;
            }
            else if (CurrentCharacter == 'k')
            {
                DisplayText.fontSize = 850;
            }
            else if (CurrentCharacter == 'h' || CurrentCharacter == 'u' || CurrentCharacter == 'v')
            {
                DisplayText.fontSize = 860;
            }
            else if (CurrentCharacter == 'r')
            {
                DisplayText.fontSize = 870;
            }
            else if (CurrentCharacter == 'x')
            {
                DisplayText.fontSize = 880;
            }
            else if (CurrentCharacter == 't')
            {
                DisplayText.fontSize = 900;
            }
            else if (CurrentCharacter == 'z')
            {
                DisplayText.fontSize = 920;
            }
            else if (CurrentCharacter == 'm' || CurrentCharacter == 'n')
            {
                DisplayText.fontSize = 860;
            }
        }

        // The position is set last and depends only on CurrentCharacter and the screen size, so it
        // stays correct after any font change above.
        AdjustPositionForLetters();
    }
}
