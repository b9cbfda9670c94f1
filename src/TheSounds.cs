using UnityEngine;

/// <summary>
/// One entry of the sound effect catalogue: which effect and its clip.
/// </summary>
[System.Serializable]
public class TheSounds
{
    public TheSFXSounClipList theType;
    public AudioClip theClip;
}
