using System;
using System.Collections.Generic;

/// <summary>
/// Named strings set in the inspector: values[i] belongs to keys[i].
/// </summary>
[Serializable]
public class StringCollection
{
    public List<string> keys = new List<string>();
    public List<string> values = new List<string>();

    /// <summary>
    /// The value of key, or an empty string (its callers compare the name found with string.Empty).
    /// </summary>
    public string getValue(string key)
    {
        int i = keys.IndexOf(key);
        return i < 0 ? string.Empty : values[i];
    }
}
