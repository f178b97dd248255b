/*
 * Draws a red polyline. Start adds a LineRenderer with four fixed points at width 10, raising the
 * vertex count before each new point. Each fresh left-button press in Update then appends one more
 * point, and index names the next free slot.
 */
using UnityEngine;

public class TestDraw : MonoBehaviour 
{
	public LineRenderer lineRenderer;
	int index;
	bool wasLeftMouseButtonDown = false;
	public Camera MainCamera;
	int x;
	int y;

	// Use this for initialization
	void Start () 
	{
		lineRenderer = gameObject.AddComponent<LineRenderer>();
		lineRenderer.SetPosition(0, new Vector3(100,100,0));
		lineRenderer.SetVertexCount(2);
		lineRenderer.SetPosition(1, new Vector3(50,150,0));
		lineRenderer.SetVertexCount(3);
		lineRenderer.SetPosition(2, new Vector3(150,50,0));
		lineRenderer.SetVertexCount(4);
		lineRenderer.SetPosition(3, new Vector3(1000,1050,0));
		lineRenderer.SetWidth(10, 10);
		lineRenderer.SetColors(Color.red, Color.red);
		// Four points are set above, so the first press raises the count to 5 and writes slot 4.
		index = 4;
		x = 150;
		y = 300;
		wasLeftMouseButtonDown = false;
	}

	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			if (!wasLeftMouseButtonDown) 
			{
				// Each press adds the same point at (200,700,0); the flag is cleared on release.
				lineRenderer.SetVertexCount(index+1);
				lineRenderer.SetPosition(index++, new Vector3(200,700,0));
				wasLeftMouseButtonDown = true;
			} 
			else 
			{
				wasLeftMouseButtonDown = true;
			}
		} 
		else if (Input.GetMouseButtonUp(0))
		{
			wasLeftMouseButtonDown = false;
		}
	}
}
