/*
 * Sends a mail of type 3 to a randomly chosen friend asking for a bed slot in a building, unless
 * the player is viewing a friend's home. The bed number comes from the names of ancestor objects,
 * the building id from the controller on uiRoot, and the sender's details from the stored player
 * profile. With no friends, a Game.FriendBed event is raised instead of a request. The response
 * handler only applies message extensions and hides the waiting indicator.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.UI;
using FennoDex;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using com.model.bean.game.spec;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Event;
using FennoDex.Util;

public class RequestFriendOpenBedDelegate : UIDelegate
{
    public GameObject uiRoot;
    HomeController homeCtrl;
    string friendId;
    private List<string> materials = new List<string>();


    public void onClick(GameObject obj)
    {
        bool bl = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
        if (bl)
        {
            return;
        }
        // The page name above this component and the slot name above the clicked object must parse
        // as integers; with page "2" and slot "3" the index is 6 * (2 - 1) + 3 = 9.
        int buildIndex = 6 * (int.Parse(this.transform.parent.parent.parent.parent.gameObject.name) - 1) + int.Parse(obj.transform.parent.parent.parent.name);

        UIBuildingInfoItemController uiCtrl = uiRoot.GetComponent<UIBuildingInfoItemController>();
        UIBuildingInfoItemController bedCtrl = obj.transform.parent.parent.gameObject.GetComponent<UIBuildingInfoItemController>();
        DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;

        List<DFriend> friendList = FennoDexApplication.Instance.Variables["FriendList"] as List<DFriend>;
        if (friendList.Count == 0)
        {
           GameEvent ge = LuaUtil.createGameEvent("Game.FriendBed");
           EventManager.Instance.pushEventAndExcute(ge, uiRoot);
           return;
        }

        // The integer upper bound is exclusive, so any friend from index 0 to Count - 1 can be
        // picked.
        int index = UnityEngine.Random.Range(0, friendList.Count);
        friendId = friendList[index].Id_I;
        IPlayer pspec = FennoDexApplication.getSpecItem<IPlayer>(player.Level.ToString());

        HttpRequest req = HttpRequest.createInstance(typeof(MMail));
        req.HandleMessage = new RequestCallback(handleMessage);
        DMail mail = new DMail();
        mail.Id_I = string.Empty;
        mail.GetMailPlayerId = friendId;
        mail.MailContent = string.Empty;
        mail.NickName_K = player.NickName_K;
        mail.OwnerId_K = player.Id_I;
        mail.Time = string.Empty;
        mail.Type = 3;
        mail.HaveRead = false;
        // The materials list is only initialised in this class, so it is sent empty.
        mail.Materials = materials;
        mail.BedId = buildIndex.ToString();
        mail.BuildingId = uiCtrl.data.buildingData.Id_I;

        MMail param = req.RequestData as MMail;
        param.OpType = MMailConstants.SEND_MAIL;
        param.PlayerId = friendId;
        param.SendMail = mail;

        HttpTransport.Instance.post(req);
        UIManager.waiting.show();

    }

    private void handleMessage(IRequest req)
    {
        MMail param = MessageUtil.getResponseData(req) as MMail;
        K0Util.instance.checkMessageExtension(param);
        UIManager.waiting.hide();

    }
}
