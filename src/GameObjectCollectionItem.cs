using System;
using UnityEngine;

/// <summary>
/// One key-object pair; GameObjectCollection.getValue returns obj of the first item matching key.
/// </summary>
[Serializable]
public class GameObjectCollectionItem
{
    public string key;
    public GameObject obj;
}
