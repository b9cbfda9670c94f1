/*
 * Plays UI and gameplay sound effects and background music for the whole game through a single
 * persistent instance. Music uses two AudioSources: currentMusicSource indexes the audible one,
 * and a new clip starts on the other, either at once or through a fade-out coroutine followed by a
 * fade-in. theBGMVolume is the target music level and theTempBGMVolume the level during a fade,
 * and both are scaled by 0.8 when applied. Start restores the saved volumes and mute flag, and the
 * slider handlers, the mute toggle and SaveCurrentVolume keep CloudSaveLoadController's save data
 * in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    public static SoundManager theSoundManager;
    public AudioClip theUISound;

    public TheSounds[] theSoundSFXCatalouge;
    public TheBGMandLevel[] theBGM;

    public AudioSource sfxSource;
    public AudioSource[] musicSource;

    private float theTempBGMVolume;

    private AudioClip currentlyPlayedClip;
    /// <summary>
    /// Index into musicSource, which this code only ever sets to 0 or 1. Both music paths flip it,
    /// so musicSource needs at least two entries.
    /// </summary>
    private sbyte currentMusicSource;
    private float transitionSoundVolume;

    public float theBGMVolume;
    public float theSFXVolume;

    public Slider TheSFXVolumeSlider;
    public Slider theBGMVolumeSlider;

    private const float fadeTime = 2;
    private const float lowFreq= 0.99f;
    private const float highFreq = 1.01f;
    private float randomFreq;
    private bool mute;

    /// <summary>
    /// Filled in Start from the inspector catalogue. Each sound type may appear only once, as
    /// Dictionary.Add throws on a duplicate.
    /// </summary>
    private Dictionary<TheSFXSounClipList, AudioClip> theSFXList = new Dictionary<TheSFXSounClipList, AudioClip>();

    private const float sfxVolumeConst = 0.8f;
    private const float bgmVolumeConst = 0.8f;


    void Awake()
    {
        // The first instance becomes the shared one, and later copies destroy their own object, so
        // one manager outlives scene loads.
        if (theSoundManager == null)
        {
            theSoundManager = this;
        }
        else if (theSoundManager != this)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }

    private void Start()
    {
        foreach (TheSounds anElement in theSoundSFXCatalouge)
        {
            theSFXList.Add(anElement.theType, anElement.theClip);
        }

        // Starts the first catalogue track without fading, on source 1, since currentMusicSource
        // starts at 0.
        PlayBGM(theBGM[0].theBGM);

        // The volume handlers below unmute, so the saved flag is read first and muting is redone
        // after them.
        bool loadedMute = CloudSaveLoadController.theCSLCont.theData.mute;

        // NotVanilla marks that volumes were saved before. On the first run both volumes default
        // to 1 and that choice is written to the save.
        if (CloudSaveLoadController.theCSLCont.theData.NotVanilla)
        {
            theSFXVolume = CloudSaveLoadController.theCSLCont.theData.SFXVolume;
            theTempBGMVolume = theBGMVolume = CloudSaveLoadController.theCSLCont.theData.BMGVolume;

            TheSFXVolumeSlider.value = theSFXVolume;
            theBGMVolumeSlider.value = theBGMVolume;
        }
        else
        {
            theSFXVolume = 1f;
            theBGMVolume = theTempBGMVolume = 1f;

            TheSFXVolumeSlider.value = 1f;
            theBGMVolumeSlider.value = 1f;

            CloudSaveLoadController.theCSLCont.theData.SFXVolume = theSFXVolume;
            CloudSaveLoadController.theCSLCont.theData.BMGVolume = theBGMVolume;
            CloudSaveLoadController.theCSLCont.theData.NotVanilla = true;
        }
        ChangeSFXVolume();
        ChangeBGMVolume();
        if (loadedMute)
        {
            MuteUnmuteTheGame();
        }
    }

    public void PlaySfx(TheSFXSounClipList theSound)
    {
        if(theSound!=TheSFXSounClipList.UNDEFINED)
        {
            // A pitch between 0.99 and 1.01 varies repeated sounds slightly.
            randomFreq = Random.Range(lowFreq, highFreq);

            sfxSource.pitch = randomFreq;

            // A sound type missing from the catalogue throws KeyNotFoundException here.
            sfxSource.PlayOneShot(theSFXList[theSound]);
        }
    }

    private void PlayBGM(AudioClip BGM)
    {
        // Nothing happens when the clip is already on the current source, so a repeated request
        // does not restart the track.
        if (BGM != musicSource[currentMusicSource].clip)
        {
            if (currentMusicSource == 0)
            {

                musicSource[1].clip = BGM;
                musicSource[1].volume = theTempBGMVolume * bgmVolumeConst;
                musicSource[1].Play();

                musicSource[0].volume = 0;
                musicSource[0].Stop();

                currentMusicSource = 1;
                currentlyPlayedClip = BGM;

            }
            else
            {
                musicSource[0].clip = BGM;
                musicSource[0].volume = theTempBGMVolume * bgmVolumeConst;
                musicSource[0].Play();

                musicSource[1].volume = 0;
                musicSource[1].Stop();

                currentMusicSource = 0;
                currentlyPlayedClip = BGM;

            }
        }
    }

    /// <summary>
    /// currentMusicSource flips at once, before the fades run, so it points to the incoming source
    /// while the old one is still fading out.
    /// </summary>
    private void FadePlayBGM(AudioClip BGM)
    {
        if (BGM != musicSource[currentMusicSource].clip)
        {
            if (currentMusicSource == 0)
            {
                musicSource[1].clip = BGM;

                // Starting the coroutine by name passes the fading source as an int. The fade-in
                // only begins when this fade-out ends.
                StartCoroutine("BGMFadeOut", 0);

                currentMusicSource = 1;
            }
            else
            {
                musicSource[0].clip = BGM;

                StartCoroutine("BGMFadeOut", 1);

                currentMusicSource = 0;
            }
        }
    }

    private IEnumerator BGMFadeOut(int theSourceNumber)
    {
        while (musicSource[theSourceNumber].volume > 0)
        {
            // Each step is a share of the full level, so a fade lasts fadeTime seconds at any
            // volume. Example: with theBGMVolume at 1 and 50 frames per second, the level drops
            // 0.01 a frame and reaches 0 after 100 frames.
            theTempBGMVolume -= theBGMVolume * Time.deltaTime / fadeTime;
            if (theTempBGMVolume < 0)
            {
                theTempBGMVolume = 0;
            }

            musicSource[theSourceNumber].volume = theTempBGMVolume * bgmVolumeConst;
            
            yield return null;
        }
        musicSource[theSourceNumber].Stop();

        sbyte theNumber;
        if (theSourceNumber == 0)
            theNumber = 1;
        else
            theNumber = 0;
        StartCoroutine("BGMFadeIn", theNumber);
    }

    private IEnumerator BGMFadeIn(int theSourceNumber)
    {
        musicSource[theSourceNumber].Play();
        // The loop ends on exact float equality, and the else branch sets the volume to exactly
        // the target so the comparison can become true.
        while (musicSource[theSourceNumber].volume != theBGMVolume * bgmVolumeConst)
        {
            float theChangingVolume = theBGMVolume * Time.deltaTime / fadeTime;
            // Adds a full step while more than one step remains, then closes the last, shorter gap
            // by snapping to the target.
            if (Mathf.Abs((theBGMVolume * bgmVolumeConst) - musicSource[theSourceNumber].volume) > theChangingVolume)
            {
                theTempBGMVolume += theChangingVolume;
                musicSource[theSourceNumber].volume = theTempBGMVolume * bgmVolumeConst;
            }
            else
            {
                theTempBGMVolume = theBGMVolume;
                musicSource[theSourceNumber].volume = theBGMVolume * bgmVolumeConst;
            }
            yield return null;
        }
    }

    public void PlayTheBGM(int level)
    {
        // Walks back from the last entry and fades to the first track whose level is not above the
        // given level, so theBGM is read as sorted by ascending level. Example: with levels 0, 5
        // and 10, level 7 picks index 1, and a level below every entry changes nothing.
        for(int i = theBGM.Length - 1; i >= 0; i--)
        {
            if(level>=theBGM[i].theLevel)
            {
                FadePlayBGM(theBGM[i].theBGM);
                break;
            }
        }
    }

    public void ChangeBGMVolume()
    {
        float calculatedMusicVolume;

        mute = false;

        // With no fade in progress the slider value is used directly; during a fade it is scaled
        // by the fade's progress. Example: temp 0.5 of a 1.0 target with the slider at 0.6 gives
        // 0.3, applied as 0.24.
        if(theTempBGMVolume==theBGMVolume)
        {
            musicSource[currentMusicSource].volume = theBGMVolumeSlider.value*bgmVolumeConst;
        }
        else
        {
            Debug.Log(theBGMVolumeSlider.value + " " + theBGMVolume);
            calculatedMusicVolume = (theTempBGMVolume/theBGMVolume) * theBGMVolumeSlider.value;
            musicSource[currentMusicSource].volume = calculatedMusicVolume*bgmVolumeConst;
        }

        CloudSaveLoadController.theCSLCont.theData.mute = mute;
        // Saves theBGMVolume, not the slider value. The slider value only reaches theBGMVolume and
        // the save through SaveCurrentVolume.
        CloudSaveLoadController.theCSLCont.theData.BMGVolume = theBGMVolume;
    }

    public void ChangeSFXVolume()
    {
        mute = false;

        // Moving the SFX slider clears the saved mute flag as well.
        sfxSource.volume = TheSFXVolumeSlider.value * sfxVolumeConst;

        CloudSaveLoadController.theCSLCont.theData.mute = mute;
    }

    public void TheGameisRestarted()
    {
        FadePlayBGM(theBGM[0].theBGM);
    }

    public void PausedTheGame()
    {
        // Only the current source is paused, so a source that is still fading out keeps running.
        musicSource[currentMusicSource].Pause();
    }

    public void ResumeTheGame()
    {
        musicSource[currentMusicSource].UnPause();
    }

    public void MuteUnmuteTheGame()
    {
        if (!mute)
        {
            // The sliders' handlers write the music volume into the save, so they are zeroed
            // while the volumes still hold what unmuting brings back.
            TheSFXVolumeSlider.value = 0f;
            theBGMVolumeSlider.value = 0f;

            CloudSaveLoadController.theCSLCont.theData.SFXVolume = theSFXVolume;
            CloudSaveLoadController.theCSLCont.theData.BMGVolume = theBGMVolume;

            theSFXVolume = 0;
            theTempBGMVolume = theBGMVolume = 0;

            foreach (AudioSource aSource in musicSource)
            {
                aSource.volume = 0;
            }

            sfxSource.volume = 0;
            mute = true;

            CloudSaveLoadController.theCSLCont.theData.mute = mute;
        }
        else
        {
            // Restores the levels that muting stored in the save, and sets every music source,
            // including the inactive one, to the full level.
            theSFXVolume = CloudSaveLoadController.theCSLCont.theData.SFXVolume;
            theTempBGMVolume = theBGMVolume = CloudSaveLoadController.theCSLCont.theData.BMGVolume;

            TheSFXVolumeSlider.value = theSFXVolume;
            theBGMVolumeSlider.value = theBGMVolume;

            foreach (AudioSource aSource in musicSource)
            {
                aSource.volume = theBGMVolume * bgmVolumeConst;
            }

            sfxSource.volume = theSFXVolume * sfxVolumeConst;
            mute = false;

            CloudSaveLoadController.theCSLCont.theData.mute = mute;
        }
    }

    public void SaveCurrentVolume()
    {
        // While muted the save keeps the volumes that unmuting brings back, not the zeroed sliders.
        if (!mute)
        {
            theTempBGMVolume = theBGMVolume = theBGMVolumeSlider.value;
            CloudSaveLoadController.theCSLCont.theData.BMGVolume = theBGMVolume;

            theSFXVolume = TheSFXVolumeSlider.value;
            CloudSaveLoadController.theCSLCont.theData.SFXVolume = theSFXVolume;
        }

        CloudSaveLoadController.theCSLCont.SaveData();
    }
}
