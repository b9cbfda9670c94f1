/*
 * Keeps the mute button's sprite and a local flag in step with the game's mute state, starting
 * from the saved mute flag. Each press calls SoundManager's MuteUnmuteTheGame in both directions,
 * so the flag only tracks that toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionManager : MonoBehaviour
{
    bool muteCondition;

    public Image theMuteButton;
    public Sprite muteOn;
    public Sprite muteOff;

    // Use this for initialization
    void Start ()
    {
        // The sprite is set to match the stored flag.
        muteCondition = CloudSaveLoadController.theCSLCont.theData.mute;
        theMuteButton.sprite = muteCondition ? muteOn : muteOff;
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void MuteButton()
    {
        if (!muteCondition)
        {
            theMuteButton.sprite = muteOn;
            SoundManager.theSoundManager.MuteUnmuteTheGame();
            muteCondition = true;
        } else
        {
            theMuteButton.sprite = muteOff;
            SoundManager.theSoundManager.MuteUnmuteTheGame();
            muteCondition = false;
        }
    }

    /// <summary>
    /// Resets the sprite and flag without calling SoundManager, so the sound state is left as it
    /// is.
    /// </summary>
    public void MuteSpriteOff ()
    {
        if (muteCondition)
        {
            theMuteButton.sprite = muteOff;
            muteCondition = false;
        }
    }
}
