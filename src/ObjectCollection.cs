using System;
using System.Collections.Generic;

/// <summary>
/// Named assets set in the inspector (the audio maps): values[i] belongs to keys[i].
/// </summary>
[Serializable]
public class ObjectCollection
{
    public List<string> keys = new List<string>();
    public List<UnityEngine.Object> values = new List<UnityEngine.Object>();

    /// <summary>
    /// The value of key, or null.
    /// </summary>
    public UnityEngine.Object getValue(string key)
    {
        int i = keys.IndexOf(key);
        return i < 0 ? null : values[i];
    }
}
