/*
 * Handles the tracing game's toolbar buttons. Reset, previous, sound, next and case buttons
 * forward straight to the DrawManager. Each brush button animates the picked brush along with its
 * neighbours in PaintBrushes, sets the draw color, and records the brush index in the static
 * brushNo. Start selects the first brush.
 */
using UnityEngine;
using UnityEngine.UI;

public class TraceGameUICanvasScript : MonoBehaviour
{
    public DrawManager MainGameDrawManager;

    /// <summary>
    /// The attribute covers only Brush1Color; the other public colors are serialized by Unity
    /// anyway because they are public.
    /// </summary>
    [SerializeField]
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

    /// <summary>
    /// Must hold at least 14 brushes, since the handlers index up to 13; array order decides which
    /// brushes count as neighbours.
    /// </summary>
    public GameObject[] PaintBrushes;

    /// <summary>
    /// Zero-based index of the selected brush, always one less than the handler's number. Being
    /// static, it is shared by all instances and outlives this object.
    /// </summary>
    public static int brushNo=0;

    void Start()
    {
        for (int i = 0; i < PaintBrushes.Length; ++i)
        {
            Vector3 v1 = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height));
            Vector3 v2 = Camera.main.ScreenToWorldPoint(new Vector2(0, 0));
            float h = v2.y - v1.y;
        }

        // Picks the first brush at startup so a color is set before any drawing.
        OnClickedBrush1();
    }

    // Update is called once per frame
    void Update()
    {

    }

   public void OnResetButtonClicked()
    {
        MainGameDrawManager.ResetLines();
    }

    public void OnPrevButtonClicked()
    {
        MainGameDrawManager.DisplayPreviousCharacter();
    }

    public void OnSoundButtonClicked()
    {
        MainGameDrawManager.PlayCurrentCharacterSound();
    }

    public void OnFwdButtonClicked()
    {
        MainGameDrawManager.DisplayNextCharacter();
    }

    public void OnChangeCaseButtonClicked()
    {
        MainGameDrawManager.ChangeCharacterCase();
    }

    public void OnClickedBrush1()
    {
        // The first brush has no previous neighbour, so null is passed in that slot.
        gameObject.GetComponent<PaintBrushAnimation>().AnimateBrush(PaintBrushes[0], null, PaintBrushes[1]);
        // Only r, g and b are copied, so the new color's alpha is 1 whatever alpha is set in the
        // inspector.
        MainGameDrawManager.ChangeColor(new Color(Brush1Color.r, Brush1Color.g, Brush1Color.b));
        brushNo = 0;
    }

    public void OnClickedBrush2()
    {
        // Arguments are the chosen brush, then the previous and next brushes in the array; the
        // handlers below follow the same pattern.
        gameObject.GetComponent<PaintBrushAnimation>().AnimateBrush(PaintBrushes[1], PaintBrushes[0], PaintBrushes[2]);
        MainGameDrawManager.ChangeColor(new Color(Brush2Color.r, Brush2Color.g, Brush2Color.b));
        brushNo = 1;
    }

    public void OnClickedBrush3()
    {
        gameObject.GetComponent<PaintBrushAnimation>().AnimateBrush(PaintBrushes[2], PaintBrushes[1], PaintBrushes[3]);
        MainGameDrawManager.ChangeColor(new Color(Brush3Color.r, Brush3Color.g, Brush3Color.b));
        brushNo = 2;
    }

    public void OnClickedBrush4()
    {
        gameObject.GetComponent<PaintBrushAnimation>().AnimateBrush(PaintBrushes[3], PaintBrushes[2], PaintBrushes[4]);
        MainGameDrawManager.ChangeColor(new Color(Brush4Color.r, Brush4Color.g, Brush4Color.b));
        brushNo = 3;
    }

    public void OnClickedBrush5()
    {
        gameObject.GetComponent<PaintBrushAnimation>().AnimateBrush(PaintBrushes[4], PaintBrushes[3], PaintBrushes[5]);
        MainGameDrawManager.ChangeColor(new Color(Brush5Color.r, Brush5Color.g, Brush5Color.b));
        brushNo = 4;
    }

    public void OnClickedBrush6()
    {
        gameObject.GetComponent<PaintBrushAnimation>().AnimateBrush(PaintBrushes[5], PaintBrushes[4], PaintBrushes[6]);
        MainGameDrawManager.ChangeColor(new Color(Brush6Color.r, Brush6Color.g, Brush6Color.b));
        brushNo = 5;
    }

    public void OnClickedBrush7()
    {
        gameObject.GetComponent<PaintBrushAnimation>().AnimateBrush(PaintBrushes[6], PaintBrushes[5], PaintBrushes[7]);
        MainGameDrawManager.ChangeColor(new Color(Brush7Color.r, Brush7Color.g, Brush7Color.b));
        brushNo = 6;
    }

    public void OnClickedBrush8()
    {
        gameObject.GetComponent<PaintBrushAnimation>().AnimateBrush(PaintBrushes[7], PaintBrushes[6], PaintBrushes[8]);
        MainGameDrawManager.ChangeColor(new Color(Brush8Color.r, Brush8Color.g, Brush8Color.b));
        brushNo = 7;
    }
    public void OnClickedBrush9()
    {
        gameObject.GetComponent<PaintBrushAnimation>().AnimateBrush(PaintBrushes[8], PaintBrushes[7], PaintBrushes[9]);
        MainGameDrawManager.ChangeColor(new Color(Brush9Color.r, Brush9Color.g, Brush9Color.b));
        brushNo = 8;
    }

    public void OnClickedBrush10()
    {
        gameObject.GetComponent<PaintBrushAnimation>().AnimateBrush(PaintBrushes[9], PaintBrushes[8], PaintBrushes[10]);
        MainGameDrawManager.ChangeColor(new Color(Brush10Color.r, Brush10Color.g, Brush10Color.b));
        brushNo = 9;
    }
    public void OnClickedBrush11()
    {
        gameObject.GetComponent<PaintBrushAnimation>().AnimateBrush(PaintBrushes[10], PaintBrushes[9], PaintBrushes[11]);
        MainGameDrawManager.ChangeColor(new Color(Brush11Color.r, Brush11Color.g, Brush11Color.b));
        brushNo = 10;
    }

    public void OnClickedBrush12()
    {
        gameObject.GetComponent<PaintBrushAnimation>().AnimateBrush(PaintBrushes[11], PaintBrushes[10], PaintBrushes[12]);
        MainGameDrawManager.ChangeColor(new Color(Brush12Color.r, Brush12Color.g, Brush12Color.b));
        brushNo = 11;
    }

    public void OnClickedBrush13()
    {
        gameObject.GetComponent<PaintBrushAnimation>().AnimateBrush(PaintBrushes[12], PaintBrushes[11], PaintBrushes[13]);
        MainGameDrawManager.ChangeColor(new Color(Brush13Color.r, Brush13Color.g, Brush13Color.b));
        brushNo = 12;
    }

    public void OnClickedBrush14()
    {
        // The last brush has no next neighbour, so null is passed.
        gameObject.GetComponent<PaintBrushAnimation>().AnimateBrush(PaintBrushes[13], PaintBrushes[12], null);
        MainGameDrawManager.ChangeColor(new Color(Brush14Color.r, Brush14Color.g, Brush14Color.b));
        brushNo = 13;
    }
}
