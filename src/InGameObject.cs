using UnityEngine;

/// <summary>
/// A placeholder in a stage; its name and category pick the prefab spawned under it.
/// </summary>
[System.Serializable]
public class InGameObject
{
    public theCategory theCategory;
    public GameObject theObject;
}
