using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prefabs of one category, looked up by name.
/// </summary>
[System.Serializable]
public class InGameObjectCatalouge
{
    public theCategory theCategory;
    public List<GameObject> theObjectList;
}
