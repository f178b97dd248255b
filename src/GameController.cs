/*
 * Drives a horizontal snapping carousel of buttons inside a ScrollRect. Start restores the saved
 * scroll index from MyGlobals (alphabets or digits, picked by this object's name) and records
 * which of the two sets is showing. Each frame, Update allows scrolling only while the content
 * lies between the offsets, finds the button nearest the center marker, and saves its index back
 * to MyGlobals. When no drag is in progress it eases the panel toward that button, grows that
 * button and shrinks the rest. StartDrag and EndDrag toggle the flag that holds snapping off.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Upper bound for the content's local x; scrolling is allowed only while leftOffset &gt;= x
    /// &gt;= rightOffset, so leftOffset must be the larger value.
    /// </summary>
    public float leftOffset;
    public float rightOffset;
    public GameObject m_panel;
    public GameObject m_srcollPanel;

    public RectTransform ScrollPanelRect;
    public Button[] bttn;
    public RectTransform center;

    /// <summary>
    /// Per-button distance to the center, sized in Start and refilled every Update.
    /// </summary>
    private float[] distance;
    private bool dragging = false;
    private int bttnDistance;
    private int minButtonNum;
    private bool canEnableInertia;
    void Start()
    {
        int bttnLength = bttn.Length;
        distance = new float[bttnLength];

        //Get Distance between the buttons
        bttnDistance = (int)Mathf.Abs(bttn[1].GetComponent<RectTransform>().anchoredPosition.x - bttn[0].GetComponent<RectTransform>().anchoredPosition.x);

       
        float currPos=0.0f;
        if (gameObject.name == "GameController")
        {
            // The saved index becomes a negative panel offset; index 2 with a 300 spacing gives
            // -600.
            currPos = MyGlobals.currentPositionOfScrollViewAlphabets * (-bttnDistance);
            MyGlobals.currentSceneAlphabetOrDigits = 0;
        }
         if (gameObject.name == "GameControllerNumbers")
            {
            currPos = MyGlobals.currentPositionOfScrollViewDigits * (-bttnDistance);
            MyGlobals.currentSceneAlphabetOrDigits = 1;
            }
        Vector2 newPos = new Vector2(currPos, ScrollPanelRect.anchoredPosition.y);
        ScrollPanelRect.anchoredPosition = newPos;
    }

    void resetVariable()
    {
        canEnableInertia = false;
    }
    void Update()
    {
        // Outside the offset range, horizontal scrolling and inertia are both turned off; the
        // checks below change them and log only when the state actually flips.
        if (m_srcollPanel.transform.GetComponent<RectTransform>().localPosition.x <= leftOffset
            && m_srcollPanel.transform.GetComponent<RectTransform>().localPosition.x >= rightOffset)
        {
            if (m_panel.GetComponent<ScrollRect>().horizontal == false)
            {
                m_panel.GetComponent<ScrollRect>().horizontal = true;
                m_panel.GetComponent<ScrollRect>().inertia = true;
                Debug.Log("Scrollbar = " + m_panel.GetComponent<ScrollRect>().horizontal);
            }
        }
        else
        {
            if (m_panel.GetComponent<ScrollRect>().horizontal == true)
            {
                m_panel.GetComponent<ScrollRect>().horizontal = false;
                m_panel.GetComponent<ScrollRect>().inertia = false;
                Debug.Log("Scrollbar = " + m_panel.GetComponent<ScrollRect>().horizontal);
            }
        }
            //Detect which buttton is closest to the center
            for (int i = 0; i < bttn.Length; i++)
        {
            // World positions are used, so the center marker and the buttons must share a canvas
            // scale for the distances to compare fairly.
            distance[i] = Mathf.Abs(center.transform.position.x - bttn[i].transform.position.x);
        }

        float minDistance = Mathf.Min(distance);

        for (int a = 0; a < bttn.Length; a++)
        {
            // Exact float equality against the minimum; on a tie the loop keeps overwriting, so
            // the highest index wins.
            if (minDistance == distance[a])
            {
                minButtonNum = a;
                if (gameObject.name == "GameController")
                {
                    MyGlobals.currentPositionOfScrollViewAlphabets = minButtonNum;
                } else if(gameObject.name == "GameControllerNumbers")
                {
                    MyGlobals.currentPositionOfScrollViewDigits = minButtonNum;
                }
            }
        }


        if (!dragging)
        {
            // Target x is the index times the negative spacing, e.g. index 3 with spacing 300
            // gives -900.
            LerpToBttn(minButtonNum * -bttnDistance);
        }

        for (int i = 0; i < bttn.Length; i++)
        {
            if (i == minButtonNum)
            {
                increaseScale(bttn[minButtonNum]);
            }
            else
            {
                decreaseScale(bttn[i]);
            }
        }
    }

    void increaseScale(Button bttn)
    {
        // Each frame moves the scale toward s + 0.25899 by deltaTime*4; at 60 fps that is about
        // 0.017 a frame, stopping once the scale passes about 1.259.
        if (bttn.GetComponent<RectTransform>().localScale.x <= 1.25899f)
        {
            float scale = Mathf.Lerp(bttn.GetComponent<RectTransform>().localScale.x, bttn.GetComponent<RectTransform>().localScale.x + 0.25899f, Time.deltaTime * 4.0f);
            bttn.GetComponent<RectTransform>().localScale = new Vector3(scale, scale, scale);
        }
    }
    void decreaseScale(Button bttn)
    {
        // Mirror of increaseScale; shrinking stops once the scale drops below 1, so it can end
        // slightly under 1.
        if (bttn.GetComponent<RectTransform>().localScale.x >= 1.0f)
        {
            float scale = Mathf.Lerp(bttn.GetComponent<RectTransform>().localScale.x, bttn.GetComponent<RectTransform>().localScale.x - 0.25899f, Time.deltaTime * 4.0f);
            bttn.GetComponent<RectTransform>().localScale = new Vector3(scale, scale, scale);
        }
    }

    void LerpToBttn(int position)
    {
        // The truncated x is compared, so -900.4 truncates to -900 and counts as arrived at -900.
        if ((int)ScrollPanelRect.anchoredPosition.x != position)
        {
            Debug.Log("LerpToBttn");
            // Covers a fixed share of the remaining gap each frame, giving an ease-out that
            // depends on frame rate.
            float newX = Mathf.Lerp(ScrollPanelRect.anchoredPosition.x, position, Time.deltaTime * 3.0f);
            Vector2 newPos = new Vector2(newX, ScrollPanelRect.anchoredPosition.y);
            ScrollPanelRect.anchoredPosition= newPos;
        }
    }

    public void StartDrag()
    {
        // While true, Update skips the snap so the user's drag isn't fought.
        dragging = true;
    }

    public void EndDrag()
    {
        dragging = false;
    }
}
