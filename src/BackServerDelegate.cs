/*
 * Returns the login screen to its start view by calling showStart on the LoginController attached
 * to loginRoot.
 */
using UnityEngine;
using FennoDex.Delegate;

public class BackServerDelegate : UIDelegate
{

    public GameObject loginRoot;
    
    public BackServerDelegate()
    {
    }

    public void onClick(GameObject obj)
    {
        LoginController loginCtrl = loginRoot.GetComponent<LoginController>(); 
        
        loginCtrl.showStart();
    }
}
