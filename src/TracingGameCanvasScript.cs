using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// The Escape key, which is the Android back button, returns from tracing to the tracing menu.
/// </summary>
public class TracingGameCanvasScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("TracingGameMenu");
        }
    }
}
