/*
 * Static fields shared across scenes. GameControllerPaint reads ButtonsArray's 27 slots and keeps
 * currentPositionOfScrollView at the centered button's index.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyGlobals : MonoBehaviour {
	public static Button[] ButtonsArray = new Button[27];

	public static int currentPositionOfScrollView = 1;

	public static int currentPositionOfScrollViewAlphabets = 0;
	public static int currentPositionOfScrollViewDigits = 0;

	public static int currentSceneAlphabetOrDigits = 0;
	// Use this for initialization
	void Start () {
		
	}
}
