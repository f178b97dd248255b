/*
 * Snaps a horizontal row of buttons so the one nearest a center marker settles in place. Start
 * takes the buttons from MyGlobals.ButtonsArray, measures their spacing and restores the saved
 * index. Each frame Update switches the ScrollRect's horizontal scrolling by the panel's x bounds,
 * finds the nearest button, stores its index in MyGlobals and, when no drag is in progress, calls
 * LerpToBttn. StartDrag and EndDrag set that drag state.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControllerPaint : MonoBehaviour
{
	public int leftOffset;
	public int rightOffset;
	public GameObject m_panel;
	public GameObject m_srcollPanel;
	public RectTransform ScrollPanelRect;
	public Button[] bttn;
	public RectTransform center;
	//Private Variables
	private float[] distance;
	private bool dragging = false;
	private int bttnDistance;
	private int minButtonNum;
	private bool canEnableInertia;

	private bool canCallLerp;
	private bool canCallMethod;


	void Start () 
	{
		
		bttn = MyGlobals.ButtonsArray;
		
		// Right bound comes from the last button's x: an x of 5400 gives -(5400 - 400) = -5000.
		rightOffset = -((int)bttn[26].GetComponent<RectTransform>().anchoredPosition.x - 400);

		int bttnLength = bttn.Length;

		distance = new float[bttnLength];

		//Get Distance between two buttons
		bttnDistance = (int)Mathf.Abs (bttn [1].GetComponent<RectTransform> ().anchoredPosition.x - bttn [0].GetComponent<RectTransform> ().anchoredPosition.x);

				
		// Panel x for a button index: index 3 with spacing 200 gives -600 + 390 = -210. Update
		// uses the same formula.
		float newX_item = ((MyGlobals.currentPositionOfScrollView * -bttnDistance) + 390);

		Vector2 newPosition_item = new Vector2 (newX_item, ScrollPanelRect.anchoredPosition.y);
				
		ScrollPanelRect.anchoredPosition = newPosition_item;

	}

	void resetVariable(){
		canEnableInertia = false;
	}

	void Update ()
	{
			// Checking left and right offset
	
		if ((int)this.m_srcollPanel.GetComponent<RectTransform> ().localPosition.x <= leftOffset
			&& (int)this.m_srcollPanel.GetComponent<RectTransform> ().localPosition.x >= rightOffset) {
				// Horizontal scrolling and inertia turn off once the panel leaves the
				// rightOffset..leftOffset range, and that is what lets LerpToBttn start pulling it
				// toward the nearest button.
				if (this.m_panel.GetComponent<ScrollRect> ().horizontal ==false) {

					this.m_panel.GetComponent<ScrollRect> ().horizontal = true;
					this.m_panel.GetComponent<ScrollRect> ().inertia = true;

				}
		}else{

			if (this.m_panel.GetComponent<ScrollRect> ().horizontal == true) {
				this.m_panel.GetComponent<ScrollRect> ().horizontal = false;
				this.m_panel.GetComponent<ScrollRect> ().inertia = false;

			}
		}

		
		for (int i = 0; i < bttn.Length; i++) {
			distance [i] = Mathf.Abs (center.transform.position.x - bttn [i].transform.position.x);
		}


		float minDistance = Mathf.Min (distance);

		for (int a = 0; a < bttn.Length; a++) {

			// Indices 0, 25 and 26 are never chosen, so when one of them is nearest, minButtonNum
			// keeps its previous value. On a tie the highest index wins.
			if (minDistance == distance [a] && a!=0 && a!=26 && a!=25) {
				minButtonNum = a;
				MyGlobals.currentPositionOfScrollView = minButtonNum;
			}

		}

		if (!dragging) {

			LerpToBttn((minButtonNum * -bttnDistance) + 390);
				
			}else {
				// A new drag cancels the pending one-second timer and stops the running lerp.
				if (canCallLerp && canCallMethod) {
					CancelInvoke ("DelayMethod");

					canCallLerp = false;
					canCallMethod = false;
				}
			}


	}


	/// <summary>
	/// Lerp to the button at the given x position
	/// </summary>
	/// <param name="position">Position.</param>
	void LerpToBttn(int position)
	{
			// A lerp is armed only while horizontal scrolling is off. It then runs until
			// DelayMethod clears both flags one second later, and canCallMethod stops a second
			// Invoke from being queued in the meantime.
			if (this.m_panel.GetComponent<ScrollRect> ().horizontal == false) {
		
		
				canCallLerp = true;
				
				if (canCallMethod == false) {
					Debug.Log (" LerpToBttn ");

					Invoke ("DelayMethod", 1f);
					canCallMethod = true;
				}

			}

			if (canCallLerp) {
			
				// Each frame covers Time.deltaTime * 6 of the remaining gap, for example 0.1 at 60
				// fps, so the panel eases in instead of jumping.
				float newX = Mathf.Lerp (ScrollPanelRect.anchoredPosition.x, position, Time.deltaTime * 6f);
				Vector2 newPosition = new Vector2 (newX, ScrollPanelRect.anchoredPosition.y);
				ScrollPanelRect.anchoredPosition = newPosition;

			}
	}

	void DelayMethod(){
		canCallLerp = false;
		canCallMethod = false;

	}
	public void StartDrag()
	{
		dragging = true;
	}

	public void EndDrag()
	{
		dragging = false;
	}
}
