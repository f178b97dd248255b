using UnityEngine;

/// <summary>
/// A menu item that carries its image id and audio clip up to the owning menu panel.
/// </summary>
public class TracingGameImageButtonScript : MonoBehaviour
{
    public TracingGameImageID ImageId;
    public TracingGameMenuPanelScript TracingGameMenuPanelScript;
    public AudioClip ImageAudio;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Hook this to the button's OnClick in the inspector; TracingGameMenuPanelScript must be
    /// assigned or this call throws.
    /// </summary>
    public void OnTracingGameMenuButtonClicked()
    {
         TracingGameMenuPanelScript.OnImageSelected(ImageId, ImageAudio);
    }
}
