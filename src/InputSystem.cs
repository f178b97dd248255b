using UnityEngine;

/// <summary>
/// Tracks whether the left mouse button is held and records the pointer position as it moves.
/// </summary>
public class InputSystem : MonoBehaviour
{

    bool bLeftButtonDown;
    Vector3 vec3PrevMousePos;

    // Use this for initialization
    void Start()
    {
        bLeftButtonDown = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is set on press and cleared on release, so tracking stops after release.
        if (Input.GetMouseButtonDown(0) && (bLeftButtonDown == false))
        {
            bLeftButtonDown = true;
        }
        else if (Input.GetMouseButtonUp(0) && bLeftButtonDown)
        {
            bLeftButtonDown = false;
        }
        // The stored position is updated only when the pointer actually moves while the flag is
        // set.
        if (bLeftButtonDown && Input.mousePosition != vec3PrevMousePos)
        {
            vec3PrevMousePos = Input.mousePosition;
        }
    }
}
