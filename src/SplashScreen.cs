	/*
	 * Waits delay seconds after start, then loads the MenuScreen scene through a delayed Invoke.
	 */
	using UnityEngine;
public class SplashScreen:MonoBehaviour
{

    public float delay;
    void Start()
    {
        Invoke("nextScene", delay);
    }

    void Update()
    {

    }

    void nextScene()
    {
        Application.LoadLevel("MenuScreen");
    }
}
