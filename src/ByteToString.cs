/*
 * Turns a SavedData with coin set to 1000 into JSON, then into ASCII bytes and back into a string,
 * logging each stage. It then sets coin to 0 and reads it back from the decoded JSON.
 */
using UnityEngine;

public class ByteToString : MonoBehaviour
{
    SavedData theTestingData = new SavedData();

	// Use this for initialization
	void Start ()
    {
        theTestingData.coin = 1000;
        string testingString = JsonUtility.ToJson(theTestingData);
        Debug.Log(testingString);
        byte[] testingByte = System.Text.Encoding.ASCII.GetBytes(testingString);
        Debug.Log(testingByte[0]);
        testingString = string.Empty;
        testingString = System.Text.Encoding.ASCII.GetString(testingByte);
        Debug.Log(testingString);
        // Setting coin to 0 first shows that the 1000 logged afterwards comes from parsing the
        // decoded string, not from the old object.
        theTestingData.coin = 0;
        Debug.Log(theTestingData.coin);
        theTestingData = JsonUtility.FromJson<SavedData>(testingString);
        Debug.Log(theTestingData.coin);
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
