/*
 * Resets the dungeon challenge of the current city after the user confirms. onClick only opens the
 * confirmation dialog; its callback posts a reset request carrying the city id from the shared
 * variables. The response handler applies each returned part only when present, then tells the
 * world controller to reset its levels and hides the waiting indicator.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.battle;
using FennoDex.Util;
using FennoDex.UI;

public class ResetDungeonChallenageDelegate : UIDelegate {

    public UIWorldController uiRootCtrl;

    public void onClick(GameObject obj)
    {
        UIManager.Instance.popConfirmDlg("ui.confirm.text.are you sure to reset the challenage", new PopConfirmDlgAction.callBack(resetDungeonChallenage), null, "CommonConfirm-2");
    }

    private void resetDungeonChallenage()
    {
        com.model.thrift.game.DCity city = FennoDexApplication.Instance.Variables["DCity"] as com.model.thrift.game.DCity;
        HttpRequest req = HttpRequest.createInstance(typeof(MLevelOperation));
        req.HandleMessage = new RequestCallback(handleMessage);
        MLevelOperation param = req.RequestData as MLevelOperation;
        param.OpType = MLevelOperationConstants.RESET_DUNGEON_CHALLENAGE;
        param.CityId = city.Id_I;
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    private void handleMessage(IRequest req)
    {
        MLevelOperation param = MessageUtil.getResponseData(req) as MLevelOperation;
        if (param.ResCityProfile != null)
        {
            K0Util.instance.updatePlayerData(param.ResCityProfile);
        }
        if (param.ResHeroList != null)
        {
            K0Util.instance.updatePlayerDataList("HeroList", param.ResHeroList);
        }
        if (param.ResLevel != null)
        {
            // A returned level is written into WorldLevelList, while every level in ResLevelList
            // is removed from that same list.
            K0Util.instance.updatePlayerData("WorldLevelList", param.ResLevel);
        }
        if (param.ResLevelList != null)
        {
            foreach (com.model.thrift.game.DLevel level in param.ResLevelList)
            {
                K0Util.instance.removePlayerData("WorldLevelList", level);
            }
        }
        K0Util.instance.checkMessageExtension(param);
        // Runs whether or not any part of the response was returned.
        uiRootCtrl.worldCtrl.resetLevel();
        UIManager.waiting.hide();
        
    }

}
