/*
 * Runs a short splash. After 1.5 s it hides the logo, turns the camera background black and asks
 * PlatformManager to log in, then shows the loading label 0.5 s later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlatformPPLogin : MonoBehaviour {

    public Camera camera;
    public UILabel LabelLoading;
    public UITexture logo;

	// Use this for initialization
	void Start () 
    {
        LabelLoading.gameObject.SetActive(false);
        StartCoroutine(ShowLogin());
	}

    private IEnumerator ShowLogin()
    {
        yield return new WaitForSeconds(1.5f);

        logo.gameObject.SetActive(false);
        camera.backgroundColor = Color.black;
        PlatformManager.Instance.ShowLogin();

        yield return new WaitForSeconds(0.5f);
        LabelLoading.gameObject.SetActive(true);
    }
}
