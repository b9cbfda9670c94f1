/*
 * Loads the game scene asynchronously while the loading text cycles through one, two and three
 * dots every half second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour {

	[SerializeField] Text loadingText;

	// Use this for initialization
	void Start () {
		StartCoroutine (LoadingSystem ());
	}

	IEnumerator LoadingSystem(){
		UnityEngine.AsyncOperation loading = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync ("GameSceneSelritro");
		StartCoroutine (PlayLoadingText ());
		while(!loading.isDone) {
			yield  return null;
		} 
	}

	IEnumerator PlayLoadingText(){
		bool play = false;
		int progress = 0;
		// play never becomes true, so the dots keep cycling until this object leaves with the old
		// scene.
		while (!play) {
			if (progress == 0) {
				loadingText.text = "Loading .";
				progress++;

			} else if (progress == 1) {
				loadingText.text = "Loading . .";
				progress++;
			} else {
				loadingText.text = "Loading . . .";
				progress = 0;
			}
			yield return new WaitForSeconds (0.5f);
		}
	}
}
