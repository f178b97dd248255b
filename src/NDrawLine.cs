using UnityEngine;

/// <summary>
/// Empty behaviour; it has no effect beyond being attached to an object.
/// </summary>
public class NDrawLine : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
