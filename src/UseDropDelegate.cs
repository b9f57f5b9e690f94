/*
 * Uses an item from a backpack slot by asking the server to give the player power, then shows the
 * updated profile. onClick ignores empty slots and every prop except the one with RefId prop-8;
 * only then does it post the request and show the waiting indicator. handleHttpMessage stores the
 * returned profile, refreshes the main UI's resources and hides the indicator.
 */
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

/// <summary>
/// 使用行动果
/// </summary>
	public class UseDropDelegate: UIDelegate
{
    public GameObject uiRoot;

    override public void onClick(GameObject obj)
    {

        UIBackItemController itemCtrl = uiRoot.GetComponent<UIBackItemController>();

        /*空道具，不能使用真正空的道具已经过滤，这里是空格子*/
        if (itemCtrl.ItemData == null) { return; }

        DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        HttpRequest request = HttpRequest.createInstance(typeof(MPlayerProfileOperation));
        request.HandleMessage = handleHttpMessage;
        MPlayerProfileOperation messageRequest = request.RequestData as MPlayerProfileOperation;

        // ItemData is expected to be a DProp; the RefId check below uses the cast result directly.
        DProp prop = itemCtrl.ItemData as DProp;

        //只允许使用行动果
        if (prop.RefId == "prop-8")
        {
            messageRequest.OpType = MPlayerProfileOperationConstants.GIVE_POWER;
        }
        else
        {
            // Any other prop returns before the request built above is posted, so nothing is sent
            // and no waiting indicator appears.
            return;
        }

        messageRequest.PlayerId = playerProfile.Id_I;
        HttpTransport.Instance.post(request);
        UIManager.waiting.show();
    }


    private void handleHttpMessage(IRequest req)
    {

        MPlayerProfileOperation upDate = MessageUtil.getResponseData(req) as MPlayerProfileOperation;
        // The returned profile replaces the stored player profile and is also handed to the main
        // UI controller.
        K0Util.instance.updatePlayerData(upDate.PlayerProfile);

        UIMainController ctrl = UIMainController.Instance;
        ctrl.playerProfileData = upDate.PlayerProfile;
        ctrl.updateRes();

        K0Util.instance.checkMessageExtension(upDate);
        UIManager.waiting.hide();

    }
}
