/*
 * When clicked, calls DestroyAd on the Ads banner and shows the loading object, then waits half a
 * second in a coroutine before MainGameCanvas.OnBackButtonClicked loads the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MatchingGameBackButton : MonoBehaviour
{
	public MainGameCanvas MainGameCanvas;
	public GameObject Loading;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void OnClicked()
	{
		GameObject.Find("Ads").GetComponent<AdmobBanner>().DestroyAd();
		Loading.gameObject.SetActive(true);
		StartCoroutine(DisplayLevel("menu"));
	}
	
	IEnumerator DisplayLevel(string levelName)
	{
		yield return new WaitForSeconds(0.5f);
		MainGameCanvas.OnBackButtonClicked();
	}
}
