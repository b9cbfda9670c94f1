/*
 * Shows edge warnings and a timed boss warning. Small warnings come from a pool of inactive prefab
 * copies under this object, five created at Start and more added on demand. Each Active*Warning
 * call places one at an edge and returns its pool index, which the caller later passes to
 * DeactiveWarning. The boss warning runs as a coroutine counting its duration down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WarningManager : MonoBehaviour {

    public static WarningManager theWarningController;

    public GameObject bossWarning;

    public GameObject SmallWarningPrefab;

    List<GameObject> theWarningPool = new List<GameObject>();

    public GameObject theLeftPos, theRightPos, TheBotPos, theTopPos;

    private float bossWarningDuration;

    private void Awake()
    {
        // The static reference points to the last instance that ran Awake.
        theWarningController = this;
    }

    // Use this for initialization
    void Start () {
        for (int i = 0; i < 5; i++)
            MakeObjectPoolWarning();
	}

    GameObject MakeObjectPoolWarning()
    {
        GameObject theReturned = Instantiate(SmallWarningPrefab, transform);
        theWarningPool.Add(theReturned);
        theReturned.SetActive(false);

        return theReturned;
    }

    /// <summary>
    /// Returns the first inactive pooled object; when all are active a new one is appended, so the
    /// pool only grows and indices stay stable.
    /// </summary>
    GameObject TakeWarningObject()
    {
        for (int i = 0; i < theWarningPool.Count; i++)
        {
            if (!theWarningPool[i].activeInHierarchy)
            {
                return theWarningPool[i];
            }
        }

        return MakeObjectPoolWarning();
    }

    /// <summary>
    /// Restarting by name makes a new call replace any countdown in progress with the new duration.
    /// </summary>
    public void ActivateBossWarning(float duration)
    {
        bossWarningDuration = duration;
        StopCoroutine("BossWarning");
        StartCoroutine("BossWarning");
    }

    public void ActivateBossWarning()
    {
        bossWarning.SetActive(true);
        SoundManager.theSoundManager.PlaySfx(TheSFXSounClipList.WARNINGBOSS);
    }

    void DeactivateBossWarning()
    {
        bossWarning.SetActive(false);
    }

    IEnumerator BossWarning()
    {
        ActivateBossWarning();

        // Counts down in 1/15 s steps: a duration of 1.0 takes about 15 waits before the warning
        // is hidden.
        while(bossWarningDuration > 0)
        {
            bossWarningDuration -= 0.0666666666f;
            yield return new WaitForSeconds(0.0666666666f);
        }

        DeactivateBossWarning();
    }

    void DeactiveAllWarning()
    {
        // Acts only while a boss countdown has time left; small warnings are not touched.
        if (bossWarningDuration > 0)
        {
            bossWarningDuration = 0;
            StopCoroutine("BossWarning");
            DeactivateBossWarning();
        }
    }

    public int ActiveLeftWarning(float theY)
    {
        SoundManager.theSoundManager.PlaySfx(TheSFXSounClipList.WARNINGFLYIN);

        GameObject temp = TakeWarningObject();
        temp.SetActive(true);
        // Left and right warnings take the edge marker's x and the given y; top and bottom take
        // the marker's y and the given x.
        temp.transform.position = new Vector2(theLeftPos.transform.position.x, theY);

        // IndexOf gives the object's position in the pool, the handle for DeactiveWarning.
        return theWarningPool.IndexOf(temp);
    }

    public int ActiveRightWarning(float theY)
    {
        SoundManager.theSoundManager.PlaySfx(TheSFXSounClipList.WARNINGFLYIN);

        GameObject temp = TakeWarningObject();
        temp.SetActive(true);
        temp.transform.position = new Vector2(theRightPos.transform.position.x, theY);

        return theWarningPool.IndexOf(temp);
    }

    public int ActiveTopWarning(float theX)
    {
        SoundManager.theSoundManager.PlaySfx(TheSFXSounClipList.WARNINGFLYIN);

        GameObject temp = TakeWarningObject();
        temp.SetActive(true);
        temp.transform.position = new Vector2(theX, theTopPos.transform.position.y);

        return theWarningPool.IndexOf(temp);
    }

    public int ActiveBotWarning(float theX)
    {
        SoundManager.theSoundManager.PlaySfx(TheSFXSounClipList.WARNINGFLYIN);

        GameObject temp = TakeWarningObject();
        temp.SetActive(true);
        temp.transform.position = new Vector2(theX, TheBotPos.transform.position.y);

        return theWarningPool.IndexOf(temp);
    }

    public void DeactiveWarning(int thecode)
    {
        theWarningPool[thecode].SetActive(false);
    }
}
