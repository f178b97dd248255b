using UnityEngine;
using System.Collections.Generic;

public class DrawLine : MonoBehaviour {

    private LineRenderer line;
    public bool IsMousePressed;
    public bool HasLineEnded;
    public List<Vector3> pointsList;
    private Vector3 mousePos;
    public RectTransform DrawArea;
    // Screen-space bounds of the draw area
    private float xMin;
    private float xMax;
    private float yMin;
    private float yMax;

    // Use this for initialization
    void Start () {
        // Get line renderer component and set its property
        line = gameObject.GetComponent<LineRenderer>();
        line.sortingLayerName = "Layer2";
        pointsList = new List<Vector3>();
    }

    // Update is called once per frame
    void Update () {
        // HasLineEnded is never reset here, so only one stroke is ever accepted.
        if (Input.GetMouseButtonDown(0) && HasLineEnded == false) {
            IsMousePressed = true;
        }
        if (Input.GetMouseButtonUp(0)) {
            IsMousePressed = false;
            HasLineEnded = true;
        }
        if (IsMousePressed) {
            // Get the mouse position inside the draw area
            Vector3 pos;
            if (SanitizePosition(DrawArea, Input.mousePosition, out pos) == false) {
                IsMousePressed = false;
                HasLineEnded = true;
            }
           // The point is still recorded after leaving the area, so the last vertex is the clamped
           // edge point; the stroke stops taking points from the next frame.
           pos.z = 0;
            // Check for existing of line position point
            if (!pointsList.Contains(pos)) {
                        // Add new position point to the line renderer
                pointsList.Add(pos);
                line.SetVertexCount(pointsList.Count);
                line.SetPosition(pointsList.Count-1, pos);
            }
        }
    }

    private bool SanitizePosition(RectTransform rect, Vector3 pos, out Vector3 outPos) {
        // Check if the vector in the bounds of the rectTransform
        bool retValue = true;
        outPos = new Vector3();
        Vector3[] corners = new Vector3[4];
        DrawArea.GetWorldCorners(corners);
        Vector3 size = RectTransformUtility.WorldToScreenPoint(Camera.main, corners[2]);
        xMin = RectTransformUtility.WorldToScreenPoint(Camera.main, corners[0]).x;
        yMin = RectTransformUtility.WorldToScreenPoint(Camera.main, corners[0]).y;
        xMax = RectTransformUtility.WorldToScreenPoint(Camera.main, corners[2]).x;
        yMax = RectTransformUtility.WorldToScreenPoint(Camera.main, corners[1]).y;

        // Bounds test uses the raw pointer, not the inset margins, so a point between the edge and
        // the inset still counts as inside and is clamped.
        if (pos.x < xMin || pos.x > xMax || pos.y < yMin || pos.y > yMax) {
            retValue = false;
        }

        // The inset is asymmetric: 20 px on left, right and top, 40 px at the bottom. In a 400x300
        // area at the origin, x stays in 20..380 and y in 40..280.
        outPos.x = Mathf.Clamp(pos.x, xMin+20, xMax-20);
        outPos.y = Mathf.Clamp(pos.y, yMin+40, yMax-20);

        outPos = Camera.main.ScreenToWorldPoint(outPos);

        return retValue;
    }

    
}
