/*
 * Logs the player out through the native layer when the button is clicked.
 */
using UnityEngine;
using FennoDex.Delegate;
using K0.Native;

public class BackLoginDelegate:UIDelegate
{
    public BackLoginDelegate ()
    {
        
    }

    public void onClick(GameObject obj)
    {
        
        NativeCaller.logout();        
    }
}
