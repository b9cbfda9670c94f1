/*
 * Shows one countdown digit object at a time, or the tap prompt instead. Index 0 of theNumber also
 * gets a half-second display through GoSign. The static reference is overwritten by each Awake, so
 * the last instance to wake is the one used.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class CountDownManager : MonoBehaviour 
{
    public static CountDownManager countDownMan;

    public GameObject[] theNumber;
    public GameObject theTapIcon;

	// Use this for initialization
	void Awake () {
        countDownMan = this;
    }
    void Start()
    {
    }
	
	// Update is called once per frame
	void Update () {
    }

    public void SpawnTap()
    {
        setAllNumberInactive();
        theTapIcon.SetActive(true);
    }

    public void DespawnTap()
    {
        theTapIcon.SetActive(false);
    }
    

    public void SpawnNumber(int theNum)
    {
        setAllNumberInactive();
        theTapIcon.SetActive(false);

        // theNum must be a valid index into theNumber.
        theNumber[theNum].SetActive(true);

        if (theNum == 0)
            StartCoroutine("GoSign");
    }

    public void setAllNumberInactive()
    {
        foreach (GameObject temp in theNumber)
        {
            temp.SetActive(false);
        }
    }

    IEnumerator GoSign ()
    {
        theNumber[0].SetActive(true);
        // After half a second the index-0 object is hidden again, even if nothing else hides it.
        yield return new WaitForSeconds(0.5f);
        theNumber[0].SetActive(false);
    }
}
