/*
 * Deletes every saved PlayerPrefs key when clicked.
 */
using UnityEngine;

public class ClearProfile : MonoBehaviour 
{    
    public void onClick()
    {
        PlayerPrefs.DeleteAll();
    }
}
