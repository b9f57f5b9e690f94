/*
 * Opens the gift part of the king detail UI by calling initGift on the UIKingDetailController
 * found on uiRoot.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Application;
using com.model.thrift.game;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using com.model.bean.game.spec;
using com.message.thrift.city;
using FennoDex.Util;

public class OpenConvertGiftDelegate : UIDelegate {

	public GameObject uiRoot;

	public override void onClick(GameObject obj)
	{
		UIKingDetailController kingDetailCtrl = uiRoot.GetComponent <UIKingDetailController> ();
		kingDetailCtrl.initGift ();
	}
}
