/*
 * Animates selection in a row of brushes. The chosen brush grows from scale 1.2 to 1.5 while its
 * next neighbour moves down by newY and its previous neighbour moves up. If a brush was already
 * selected, it first shrinks back to 1.2 and its old neighbours return, and OnOldAnimComplete then
 * starts the grow. iTween ValueTo drives each step by calling the named Update or Restore method
 * on this object with the interpolated value. fullAnimComplete stays false from a selection until
 * the grow tween's oncomplete, so AnimateBrush ignores calls in between.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintBrushAnimation : MonoBehaviour {
	public GameObject CurrentBrush;
	public GameObject OldCurrentBrush;
	public GameObject OldNextBrush;
	public GameObject NextBrush;
	public GameObject PreviousBrush;
	public GameObject OldPreviousBrush;
	/// <summary>
	/// World-space y offset applied to the neighbours on selection and reversed on restore.
	/// </summary>
	private float newY=0.3f;
	bool oldAnimComplete;
	bool fullAnimComplete;
	// Use this for initialization
	void Start () { 
		fullAnimComplete = true;
	}

	// Update is called once per frame
	void Update () {
	}
	
	public void AnimateBrush(GameObject selectedBrush,GameObject previousBrush,GameObject nextBrush)
	{
		bool isAlreadyAnimating = (CurrentBrush)?true:CurrentBrush!=selectedBrush;
		if (fullAnimComplete) {
			// A brush already at 1.5, such as the current one clicked again, fails this test and
			// nothing happens.
			if (selectedBrush.transform.localScale.x <= 1.2f) {
				
				fullAnimComplete = false;
				// The outgoing brush and its neighbours move into the Old fields, which only the
				// Restore callbacks touch, before the new ones are stored.
				OldCurrentBrush = CurrentBrush;
				OldPreviousBrush = PreviousBrush;
				OldNextBrush = NextBrush;

				CurrentBrush = selectedBrush;
				NextBrush = nextBrush;
				PreviousBrush = previousBrush;

				if (OldCurrentBrush) { 
					// The shrink runs for 0.075 s. The grow waits for its oncomplete instead of
					// starting here.
					iTween.ValueTo (this.gameObject, iTween.Hash ("to", 1.2, "from", 1.5f, "onupdate", "RestoreBrushAnim", "oncomplete", "OnOldAnimComplete", "time", 0.075f));
					if (OldNextBrush) {
						iTween.ValueTo (this.gameObject, iTween.Hash ("from", OldNextBrush.transform.position.y, "to", OldNextBrush.transform.position.y + newY, "onupdate", "RestoreNextBrushAnim", "time", 0.075f));
					}
					if (OldPreviousBrush) {
						iTween.ValueTo (this.gameObject, iTween.Hash ("from", OldPreviousBrush.transform.position.y, "to", OldPreviousBrush.transform.position.y - newY, "onupdate", "RestorePreviousBrushAnim", "time", 0.075f));
					}
				}
				
				else if (CurrentBrush.transform.localScale.x <= 1.2f) {
					iTween.ValueTo (this.gameObject, iTween.Hash ("from", 1.2, "to", 1.5f, "onupdate", "UpdateBrushAnim", "oncomplete", "OnFullAnimComplete", "time", 0.2f));
					if (NextBrush) {
						iTween.ValueTo (this.gameObject, iTween.Hash ("from", NextBrush.transform.position.y, "to", NextBrush.transform.position.y - newY, "onupdate", "UpdateNextBrushAnim", "time", 0.1f));
					}
					if (PreviousBrush) {
						iTween.ValueTo (this.gameObject, iTween.Hash ("from", PreviousBrush.transform.position.y, "to", PreviousBrush.transform.position.y + newY, "onupdate", "UpdatePreviousBrushAnim", "time", 0.1f));
				
					}
				}
			}
		}

	
	}

	void OnFullAnimComplete()
	{
		fullAnimComplete = true;
	}
	void OnOldAnimComplete()
	{
		
		if (CurrentBrush.transform.localScale.x <= 1.2f) {
			iTween.ValueTo(this.gameObject,iTween.Hash("from",1.2,"to",1.5f,"onupdate","UpdateBrushAnim","oncomplete","OnFullAnimComplete","time",0.2f));
			if (NextBrush) {
				iTween.ValueTo (this.gameObject, iTween.Hash ("from", NextBrush.transform.position.y, "to", NextBrush.transform.position.y - newY, "onupdate", "UpdateNextBrushAnim", "time", 0.1f));
			}
			if (PreviousBrush) {
				iTween.ValueTo (this.gameObject, iTween.Hash ("from", PreviousBrush.transform.position.y, "to", PreviousBrush.transform.position.y + newY, "onupdate", "UpdatePreviousBrushAnim", "time", 0.1f));

			}
		}

	}
	/// <summary>
	/// Position callbacks replace only y and keep the brush's current x and z.
	/// </summary>
	void UpdateNextBrushAnim(float updatedValue)
	{
		if(NextBrush)
		{
			(NextBrush.GetComponent<RectTransform> ()).position = new Vector3 (NextBrush.transform.position.x, updatedValue, NextBrush.transform.position.z);
		}

	}
	void UpdatePreviousBrushAnim(float updatedValue)
	{
		if(PreviousBrush)
		{
			(PreviousBrush.GetComponent<RectTransform> ()).position = new Vector3 (PreviousBrush.transform.position.x, updatedValue, PreviousBrush.transform.position.z);

		}
	}
	void UpdateBrushAnim(float updatedValue)
	{
		CurrentBrush.transform.localScale = new Vector3 (updatedValue, updatedValue, updatedValue);

	}

	/// <summary>
	/// Restore callbacks do nothing when the Old field holds no object.
	/// </summary>
	void RestoreBrushAnim(float updatedValue)
	{
		if(OldCurrentBrush)
		{
			OldCurrentBrush.transform.localScale = new Vector3 (updatedValue, updatedValue,updatedValue);
		}

	}

	void RestoreNextBrushAnim(float updatedValue)
	{
		if(OldNextBrush)
		{
			(OldNextBrush.GetComponent<RectTransform> ()).position = new Vector3 (OldNextBrush.transform.position.x, updatedValue, OldNextBrush.transform.position.z);
		}

	}
	void RestorePreviousBrushAnim(float updatedValue)
	{
		if(OldPreviousBrush)
		{
			(OldPreviousBrush.GetComponent<RectTransform> ()).position = new Vector3 (OldPreviousBrush.transform.position.x, updatedValue, OldPreviousBrush.transform.position.z);

		}
	}
}
