/*
 * Passes an image choice from its buttons on to the menu script, with the id and audio clip
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class TracingGameMenuPanelScript : MonoBehaviour {
    public GameObject TracingGameMenuButtonPrefab;
    public TracingGameMenuScript TracingGameMenuScript;

    public void OnImageSelected(TracingGameImageID imgId, AudioClip AudioToPlay)
    {
        TracingGameMenuScript.OnPictureSelected(imgId, AudioToPlay);
    }
}
