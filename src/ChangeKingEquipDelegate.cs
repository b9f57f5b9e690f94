/*
 * Equips the item shown in the king equipment detail panel. It finds the first owned equipment
 * whose RefId matches the panel's spec id and posts a change-equip kingdom operation with the bag,
 * player and equipment ids. On response it merges the returned kingdom and equipment list, then
 * pops UI and hides the waiting overlay.
 */
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Event;
using FennoDex.UI;
using com.message.thrift.city;
using com.model.thrift.game;


public class ChangeKingEquipDelegate : UIDelegate
{
    public GameObject uiRoot;

    DEquip equipData;

    public void onClick(GameObject obj)
    {
        UIKingEquipDetailInfoController detailInfoCtrl = uiRoot.GetComponent<UIKingEquipDetailInfoController>();

        List<DEquip> equipList = FennoDexApplication.Instance.Variables["EquipList"] as List<DEquip>;

        equipData = null;
        // This is a linear search over the shared "EquipList"; when several owned copies share the
        // same spec, only the first is used.
        foreach (DEquip data in equipList)
        {
            if (data.RefId == detailInfoCtrl.equipInfo.Id)
            {
                equipData = data;
                break;
            }
        }

        if (equipData == null)
        {
            return;
        }

        // The bag and profile are read only after a match is found, so an unowned item stops at
        // the list lookup.
        DBag bagData = FennoDexApplication.Instance.Variables["DBag"] as DBag;

        DPlayerProfile playerData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;

        HttpRequest httpRequest = HttpRequest.createInstance(typeof(MKingdomOperation));
        httpRequest.HandleMessage = handleHttpMessage;

        MKingdomOperation mKingdom = httpRequest.RequestData as MKingdomOperation;
        mKingdom.OpType = MKingdomOperationConstants.CHANGE_EQUIP;
        mKingdom.BagId = bagData.Id_I;
        mKingdom.PlayerId = playerData.Id_I;
        // equipData is cleared on each tap, and nothing is sent when no owned item matches.
        mKingdom.EquipId = equipData.Id_I;
        HttpTransport.Instance.post(httpRequest);
        UIManager.waiting.show();
    }

    private void handleHttpMessage(IRequest req)
    {
        MKingdomOperation mKingdom = MessageUtil.getResponseData(req) as MKingdomOperation;
        K0Util.instance.updatePlayerData(mKingdom.ResKingdom);
        K0Util.instance.updatePlayerDataList("EquipList", mKingdom.ResEquipList);
        K0Util.instance.checkMessageExtension(mKingdom);
        UIManager.Instance.popUI(3, false);
        UIManager.waiting.hide();
    }
}
