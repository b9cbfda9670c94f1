/*
 * Animates a loading indicator while its object is enabled. The text cycles through one, two and
 * three dots every 0.5 s, and the image alternates between two sprites every 0.3 s. Both loops run
 * only while play is true, which OnEnable sets and OnDisable clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LoadingAds : MonoBehaviour {

    [SerializeField]
    private Text loadingText;
    [SerializeField]
    private Image loadingImg;
    private bool play;
    [SerializeField]
    private Sprite[] loadingSprite = new Sprite[2];


    private void OnEnable()
    {
        play = true;
        StartCoroutine(PlayLoadingText());
        StartCoroutine(PlayLoadingImage());
    }
    private void OnDisable()
    {
        // Deactivating the GameObject stops its coroutines anyway. Clearing play also ends both
        // loops when only this component is disabled.
        play = false;
    }
    IEnumerator PlayLoadingText()
    {
        int textIdx = 0;
        while (play)
        {
            if(textIdx == 0)
            {
                loadingText.text = "Loading .";
                textIdx++;
            }
            else if (textIdx == 1)
            {
                loadingText.text = "Loading . .";
                textIdx++;
            }
            else
            {
                loadingText.text = "Loading . . .";
                textIdx = 0;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
    IEnumerator PlayLoadingImage()
    {
        int imgIdx = 0;
        while (play)
        {
            loadingImg.sprite = loadingSprite[imgIdx];
            if (imgIdx == 1)
            {
                imgIdx = 0;
            }
            else
            {
                imgIdx++;
            }
            yield return new WaitForSeconds(0.3f);
        }
    }


}
