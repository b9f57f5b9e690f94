/*
 * Scroll background for the Skyland scene: each item update is passed to the SkylandController,
 * which is found once through SkyRoot and then cached.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Network.Http;
using com.model.thrift.game;

public class SkylandLayoutController : ScrollBackgroundController {

	SkylandController sceneCtrl;
	protected override void onUpdateItem(Transform item) {
		if(sceneCtrl == null) {
			GameObject root = FennoDexApplication.Instance.Variables["SkyRoot"] as GameObject;
			sceneCtrl = root.GetComponent<SkylandController>();
		}
		if(sceneCtrl != null) {
			sceneCtrl.updateThumbs(item);
		}
	}
}
