/*
 * Closes the gift code panel: the king detail controller, reached through rootCtrl of the assigned
 * gift controller, rebuilds its gift view with initGift.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.UI;
using FennoDex.Network;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Event;
using FennoDex.Util;
using LitJson;
using com.model.bean.game.spec;
using com.model.thrift.game;
using com.message.thrift.city;

public class HideConvertGiftDelegate: UIDelegate
{
    public UIGiftController uiRoot;
    public void onClick(GameObject obj)
    {
        UIKingDetailController ctrl = uiRoot.rootCtrl;
        ctrl.initGift();
    }
}
