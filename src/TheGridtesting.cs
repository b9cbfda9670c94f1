using UnityEngine;

/// <summary>
/// Empty component that takes no part in behaviour.
/// </summary>
public class TheGridtesting : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
