/*
 * Waits until CloudSaveLoadController reports DoneLoading, then fades the logo in, holds it, fades
 * it out and loads GameScene asynchronously while animating a loading label. StartSplashScreen
 * polls the flag and hands off to SplashTheScreen; both coroutines are started by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashScreenController : MonoBehaviour {

    [SerializeField]
    private Text loadingText;

    public GameObject theCanvas;

    public SpriteRenderer VELRENIALogo;

    // Use this for initialization
    void Start () {
        StartCoroutine("StartSplashScreen");
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    IEnumerator SplashTheScreen()
    {
        float theTime = 0;

        yield return new WaitForSeconds(0.5f);

        // Alpha rises in 1/30 s steps over 0.2 s, about six frames; the assignment after the loop
        // pins it at exactly 1 whatever the float sum reached.
        while (theTime < 0.2f)
        {
            VELRENIALogo.color = new Vector4(1.0f, 1.0f, 1.0f, (theTime / 0.2f));
            theTime += 0.033333333333333f;

            yield return new WaitForSeconds(0.033333333333333f);
        }
            VELRENIALogo.color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);

        yield return new WaitForSeconds(2.0f);

        theTime = 0;

        while (theTime < 0.2f)
        {
            VELRENIALogo.color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f - (theTime / 0.2f));
            theTime += 0.033333333333333f;

            yield return new WaitForSeconds(0.033333333333333f);
        }
        VELRENIALogo.color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);


        // Loading starts only after the fade-out ends; the canvas holding the loading label is
        // shown from then on.
        AsyncOperation loading = SceneManager.LoadSceneAsync("GameScene");

        theCanvas.SetActive(true);

        int progress = 0;

        // The label cycles one, two, three dots every 0.2 s until isDone.
        while (!loading.isDone)
        {
            if(progress == 0){
                loadingText.text = "Loading .";
                progress++;
            } else if(progress == 1)
            {
                loadingText.text = "Loading . .";
                progress++;
            } else
            {
                loadingText.text = "Loading . . .";
                progress = 0;
            }
            
            yield return new WaitForSeconds(0.2f);
        }
    }

    IEnumerator StartSplashScreen()
    {
        bool startScene = true;

        while (startScene)
        {
            // Checked about 24 times a second; once true the splash starts and the loop exits
            // after one more wait.
            if (CloudSaveLoadController.theCSLCont.DoneLoading)
            {
                StartCoroutine("SplashTheScreen");
                startScene = false;
            }
            yield return new WaitForSeconds(0.041666666666667f);
        }
    }
}
