using UnityEngine;

/// <summary>
/// Holds a colour set in the Inspector for a brush button; it has no behaviour of its own.
/// </summary>
public class BrushButtonScript : MonoBehaviour {

	public Color BrushColor;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
