using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named GameObjects set in the inspector.
/// </summary>
[Serializable]
public class GameObjectCollection
{
    public List<GameObjectCollectionItem> param = new List<GameObjectCollectionItem>();

    /// <summary>
    /// The object of the first item named key, or null.
    /// </summary>
    public GameObject getValue(string key)
    {
        foreach (GameObjectCollectionItem item in param)
        {
            if (item.key == key)
            {
                return item.obj;
            }
        }
        return null;
    }
}
