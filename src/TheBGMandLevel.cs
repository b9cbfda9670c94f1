using UnityEngine;

/// <summary>
/// The music that plays from the given level on.
/// </summary>
[System.Serializable]
public class TheBGMandLevel
{
    public AudioClip theBGM;
    public int theLevel;
}
