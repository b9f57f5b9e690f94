/*
 * Forwards each scroll row refresh to PvpController.updateThumbs. The controller is looked up once
 * from the "PvpSceneRoot" object and then cached.
 */
using FennoDex.Controller;
using FennoDex.Cache;
using FennoDex.Util;
using FennoDex.Application;
using UnityEngine;

public class PvpLayoutController : ScrollVicBackgroundController
{
    PvpController sceneCtrl;

    protected override void onUpdateItem(Transform item)
    {
        // Resolved on first use; if the root has no PvpController, the lookup is repeated on the
        // next row.
        if (sceneCtrl == null)
        {
            GameObject root = FennoDexApplication.Instance.Variables["PvpSceneRoot"] as GameObject;
            sceneCtrl = root.GetComponent<PvpController>();
        }
        if (sceneCtrl != null)
        {
			sceneCtrl.updateThumbs (item);
        }
    }
}
