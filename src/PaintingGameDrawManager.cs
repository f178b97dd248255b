/*
 * Records finger or mouse strokes inside DrawArea as line objects and keeps every stroke of the
 * current picture in three parallel lists: x coordinates, y coordinates and an r,g,b triple, where
 * index i in each list is the same stroke. After each stroke all three lists are written through
 * SaveLoad to files whose names end in CurrentImage. LoadLineRenderersFromFile rebuilds the lines
 * from those files at start and when the picture changes. Releasing inside the area also spawns a
 * short particle burst, and SaveTexture2D and LoadPNG store and read a PNG of MainImage's screen
 * area.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text;

[Serializable]
public class PaintingGameDrawManager : MonoBehaviour 
{
    public Transform DrawLinePrefab;
    public RectTransform DrawArea;
    public Canvas DrawCanvas;
    GameObject CurrentLine;
    public Color ColorSelected;
    public string CurrentImage;
    public List<List<float>> DrawnLinesXposition;
    public List<List<float>> DrawnLinesYposition;
    public List<List<float>> DrawnLinesColor;
    List<float> CurrentLineXpositions;
    List<float> CurrentLineYpositions;
    List<GameObject> LineRenderersList;
    /// <summary>
    /// Line objects on screen, grouped by picture name. DestroyLineRenderersForCurrentCharacter and
    /// ResetLines use this map to remove them.
    /// </summary>
    public Dictionary<string, List<GameObject>> CharToLineRenderersMap;
    bool LocalMouseDown;
    public RectTransform MainImage;
    
    public ParticleSystem StarPartciles;
    public Material[] paticleMaterial;
    ParticleSystem newParticleSystem;
    bool show = false;
    public float ParticleEffectTimer = 2f;

	// Use this for initialization
	void Start () 
	{
		LocalMouseDown = false;
        LineRenderersList = new List<GameObject>();
        CharToLineRenderersMap = new Dictionary<string, List<GameObject>>();
        
        string sender = PlayerPrefs.GetString("Sender");

        // first load begins with the image passed through the save settings
        int nImageId = PlayerPrefs.GetInt("PaintingGameImageId", -1);
        if(nImageId != -1)
        {
        	// The picture name selects the file names for every save, load and delete, so it has
        	// to be set before LoadLineRenderersFromFile runs.
        	CurrentImage = PaintingGameMenuScript.GetImageNameForImageID((PaintingGameImageID)nImageId);
        }
        else
        {
        	CurrentImage = string.Empty;
        }
        
        ColorSelected = new Color(1f, 0.30196f, 0.30196f);    // default brush colour
        LoadLineRenderersFromFile();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(show) {
            // While a burst is alive, its emission rate drops by 0.5 every frame.
            float newRate = newParticleSystem.emissionRate - .5f;
            newParticleSystem.emissionRate = newRate;
        }
		// This release check must come before the stroke-ending block below, which clears
		// LocalMouseDown. It fires only when the press began inside DrawArea and the release is
		// also inside it.
		if(Input.GetMouseButtonUp(0) && LocalMouseDown)
        {
            if(RectTransformUtility.RectangleContainsScreenPoint(DrawArea, Input.mousePosition, Camera.main))
            {

                Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                showParticleEffect(PaintingGameUICanvasScript.brushNo, position);
            }
        }
        if (Input.GetMouseButtonDown(0)) 
        {
            if(RectTransformUtility.RectangleContainsScreenPoint(DrawArea, Input.mousePosition, Camera.main))
            {
                // A press inside DrawArea starts a new stroke. The DrawLine component on the new
                // object is told the button is down and which area to draw in, and LocalMouseDown
                // marks that a stroke is open.
                Transform NewLinePrefab = (Transform)Instantiate(DrawLinePrefab, Vector3.zero , Quaternion.identity);
                CurrentLine = NewLinePrefab.gameObject;
                CurrentLine.name = "tempLine";
                CurrentLine.GetComponent<DrawLine>().IsMousePressed = true;
                CurrentLine.GetComponent<DrawLine>().DrawArea = DrawArea;
                CurrentLine.GetComponent<LineRenderer>().SetColors(ColorSelected, ColorSelected);
                LocalMouseDown = true;
                Debug.Log("Touched Started");
            }
        }
        if(Input.GetMouseButtonUp(0) && LocalMouseDown)
        {
            Debug.Log("Touched Ended.");
            LocalMouseDown = false;
            CurrentLine.GetComponent<DrawLine>().HasLineEnded = true;
            
            CurrentLineXpositions = new List<float>();
            CurrentLineYpositions = new List<float>();
            
            // The stroke's point coordinates are copied as floats into fresh lists, so the stored
            // stroke no longer depends on DrawLine's pointsList.
            for(int i=0; i<CurrentLine.GetComponent<DrawLine>().pointsList.Count; i++)
            {
                CurrentLineXpositions.Add(CurrentLine.GetComponent<DrawLine>().pointsList[i].x);
                CurrentLineYpositions.Add(CurrentLine.GetComponent<DrawLine>().pointsList[i].y);
            }
            
    		DrawnLinesXposition.Add(CurrentLineXpositions);
            DrawnLinesYposition.Add(CurrentLineYpositions);
            
            // Only r, g and b are stored, so alpha is lost. Reloaded lines get the alpha of 1 that
            // the three-value Color constructor sets.
            List<float> ColorList = new List<float>();
            ColorList.Add(ColorSelected.r);
            ColorList.Add(ColorSelected.g);
            ColorList.Add(ColorSelected.b);
            
            DrawnLinesColor.Add(ColorList);
            
            if(!CharToLineRenderersMap.ContainsKey(CurrentImage))
            {
            	CharToLineRenderersMap.Add(CurrentImage, new List<GameObject>());
            }
            
            CharToLineRenderersMap[CurrentImage].Add(CurrentLine);
            
            // The picture's whole stroke history is rewritten on every stroke, not just the new
            // one.
            SavePointsListToFile();
        }        
	}
	
    public void ChangeColor(Color newColor)
    {
        ColorSelected = newColor;
    }
    
    public void OnColorChanged(GameObject go)
    {
        // Copies only the colour channels and leaves ColorSelected's alpha unchanged.
        ColorSelected.r = go.GetComponent<BrushButtonScript>().BrushColor.r;
        ColorSelected.g = go.GetComponent<BrushButtonScript>().BrushColor.g;
        ColorSelected.b = go.GetComponent<BrushButtonScript>().BrushColor.b;
    }
    
    public void OnChangeCaseButtonClicked()
    {
    }
    
    /// <summary>
    /// Removes the strokes of every picture from the screen; the stored files are left as they are.
    /// </summary>
    void DestroyLineRenderersForCurrentCharacter()
    {
    	foreach(List<GameObject> Lines in CharToLineRenderersMap.Values)
        {
            //Destroy all the rendered lines from the screen here
            foreach(GameObject Line in Lines)
            {
                Destroy(Line);
            }
        }
    }
    
    public void ResetLines()
    {
        // Each pass replaces the three lists with empty ones, saves them and destroys one line.
        // The files are then deleted outright, so the picture starts blank on the next load. When
        // no lines are registered for CurrentImage, only the deletion runs.
        if(CharToLineRenderersMap.ContainsKey(CurrentImage))
        {
            List<GameObject> Lines = CharToLineRenderersMap[CurrentImage];
            //Destroy all the rendered lines from the screen here
            foreach(GameObject Line in Lines)
            {
                DrawnLinesXposition.Clear();
                DrawnLinesXposition.Clear();
                DrawnLinesColor.Clear();
                
                DrawnLinesXposition = new List<List<float>>();
                DrawnLinesYposition = new List<List<float>>();
                DrawnLinesColor = new List<List<float>>();
                SavePointsListToFile();
                Destroy(Line);
            }
        }
        
        DeleteFilesForCurrentCharacter();
    }
    
    public void DisplayNextCharacter()
    {
    	// Both directions behave the same: every displayed line is destroyed and the drawing is
    	// reloaded for whatever CurrentImage holds, so the caller has to set the new picture name
    	// first.
    	DestroyLineRenderersForCurrentCharacter();
        LoadLineRenderersFromFile();
    }

    public void DisplayPreviousCharacter()
    {
    	DestroyLineRenderersForCurrentCharacter();
        LoadLineRenderersFromFile();
    }
    
    
    void DeleteFilesForCurrentCharacter()
    {
        SaveLoad.DeleteFile(Application.persistentDataPath + "/LineDataX" + CurrentImage);
        SaveLoad.DeleteFile(Application.persistentDataPath + "/LineDataY" + CurrentImage);
        SaveLoad.DeleteFile(Application.persistentDataPath + "/LineColor" + CurrentImage);
    }
    
    void SavePointsListToFile() 
    {
        Debug.Log("SavePointsListToFile");

        SaveLoad.SaveFile(Application.persistentDataPath + "/LineDataX" + CurrentImage, DrawnLinesXposition);
        SaveLoad.SaveFile(Application.persistentDataPath + "/LineDataY" + CurrentImage, DrawnLinesYposition);
        SaveLoad.SaveFile(Application.persistentDataPath + "/LineColor" + CurrentImage, DrawnLinesColor);
    }

    void LoadLineRenderersFromFile()
    {
        Debug.Log("LoadLineRenderersFromFile");

        // Starting from empty lists means a picture without saved files still accepts new strokes,
        // which Update appends to these lists.
        DrawnLinesXposition = new List<List<float>>();
        DrawnLinesYposition = new List<List<float>>();
        DrawnLinesColor = new List<List<float>>();
        
        // Loading happens only when all three files return data. Each file is read once here and
        // again below.
        bool areFilesToBeLoaded = (SaveLoad.LoadFile(Application.persistentDataPath + "/LineDataX" + CurrentImage) != null) && (SaveLoad.LoadFile(Application.persistentDataPath + "/LineDataY" + CurrentImage) != null) && (SaveLoad.LoadFile(Application.persistentDataPath + "/LineColor" + CurrentImage) != null);


        if (areFilesToBeLoaded == true)
        {
            DrawnLinesXposition = (List<List<float>>)SaveLoad.LoadFile(Application.persistentDataPath + "/LineDataX" + CurrentImage);
            DrawnLinesYposition = (List<List<float>>)SaveLoad.LoadFile(Application.persistentDataPath + "/LineDataY" + CurrentImage);
            DrawnLinesColor = (List<List<float>>)SaveLoad.LoadFile(Application.persistentDataPath + "/LineColor" + CurrentImage);

            if(DrawnLinesXposition.Count>0){
                for (int i = 0; i < DrawnLinesXposition.Count; i++)
                {
                    // Each saved stroke becomes a finished line. Its vertex count is the number of
                    // x values, its colour comes from the r,g,b triple, and each point is set at z
                    // 0. This relies on the y and colour lists being at least as long as the x
                    // list, which Update keeps by appending all three together.
                    Transform NewLinePrefab = (Transform)Instantiate(DrawLinePrefab, Vector3.zero, Quaternion.identity);
                    NewLinePrefab.GetComponent<DrawLine>().HasLineEnded = true;
                    NewLinePrefab.GetComponent<LineRenderer>().SetVertexCount(DrawnLinesXposition[i].Count);
                    Color tempcolor = new Color(DrawnLinesColor[i][0], DrawnLinesColor[i][1], DrawnLinesColor[i][2]);
                    NewLinePrefab.GetComponent<LineRenderer>().SetColors(tempcolor, tempcolor);
                    for (int j = 0; j < DrawnLinesXposition[i].Count; j++)
                    {
                        Vector3 NewLinePrefabPosition = new Vector3(DrawnLinesXposition[i][j], DrawnLinesYposition[i][j], 0.0f);
                        NewLinePrefab.GetComponent<LineRenderer>().SetPosition(j, NewLinePrefabPosition);
                    }
                    
                    if(!CharToLineRenderersMap.ContainsKey(CurrentImage))
                    {
                       CharToLineRenderersMap.Add(CurrentImage, new List<GameObject>());
                    }
                    CharToLineRenderersMap[CurrentImage].Add(NewLinePrefab.gameObject);
                }
            }
        }
    }
    
    private void showParticleEffect(int i, Vector3 pos)
    {
        // Stopping coroutines cancels a pending WaitAndKill, so an earlier timer cannot destroy
        // the new burst early. Objects tagged ParticleSystem are removed before the new burst is
        // created.
        StopAllCoroutines();
        GameObject[] objs = GameObject.FindGameObjectsWithTag("ParticleSystem");
        foreach(GameObject obj in objs)
        {
            Destroy(obj);
        }
        // The brush number indexes paticleMaterial and has to be within its length. The material
        // is set on the StarPartciles prefab itself before it is instantiated.
        StarPartciles.GetComponent<Renderer>().material = paticleMaterial[i];
        newParticleSystem = Instantiate(StarPartciles, new Vector3(pos.x, pos.y, -9), Quaternion.identity) as ParticleSystem;
        show = true;
        newParticleSystem.GetComponent<Renderer>().sortingLayerName = "Layer3";
        newParticleSystem.GetComponent<Renderer>().sortingOrder = 10;
        StartCoroutine(WaitAndKill(ParticleEffectTimer));
    }
    
    private System.Collections.IEnumerator WaitAndKill(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        
        show = false;
        Destroy(newParticleSystem.gameObject);
    }

    
    public IEnumerator SaveTexture2D(string filename)
    {
        // ReadPixels reads the frame being drawn, so waiting for the end of the frame captures the
        // finished picture. This method runs only when started with StartCoroutine.
        yield return new WaitForEndOfFrame();
        
        Debug.Log("SaveTexture2D");
        Vector3[] corners = new Vector3[4];
        // GetWorldCorners fills the corners in the order bottom-left, top-left, top-right,
        // bottom-right.
        MainImage.GetWorldCorners(corners);

        Vector2[] corners2D = new Vector2[4];
        for (int i = 0; i < corners.Length; i++)
        {
            corners2D[i] = RectTransformUtility.WorldToScreenPoint(Camera.main, corners[i]);
        }

        // Width is top-right x minus top-left x, and height is top-left y minus bottom-left y.
        // Corners at (100,50), (100,450) and (700,450) give a 600 x 400 rect at (100,50).
        Rect adjustedDrawRect = new Rect(corners2D[0].x, corners2D[0].y, corners2D[2].x-corners2D[1].x, corners2D[1].y-corners2D[0].y);

        Texture2D tex = new Texture2D((int)(corners2D[2].x-corners2D[1].x), (int)(corners2D[1].y-corners2D[0].y));
        tex.ReadPixels(adjustedDrawRect, 0, 0);
        byte[] rawPixelsData = tex.EncodeToPNG();
        Destroy(tex);

        // FileMode.Create overwrites any earlier PNG of the same name.
        System.IO.FileStream file = System.IO.File.Open(Application.persistentDataPath + "/" + filename + ".png", FileMode.Create);
        BinaryWriter writer = new BinaryWriter(file);
        writer.Write(rawPixelsData);
        file.Close();
    }
    
    public static Texture2D LoadPNG(string filename) {

        Texture2D tex = null;
        byte[] fileData;

        string filePath = Application.persistentDataPath + "/" + filename + ".png";
        // Returns null when no PNG of that name exists.
        if (System.IO.File.Exists(filePath)) {
            fileData = System.IO.File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
        }
        return tex;
    }
}
