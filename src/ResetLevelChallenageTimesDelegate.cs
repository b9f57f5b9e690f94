/*
 * Lets the player reset the challenge count of one combat level after checks and a confirmation.
 * onClick rejects a reset when the level difficulty is 2 or higher and the level's reset counter
 * is negative, then requires at least 20 of the resource at index 1 of CurRes before asking for
 * confirmation. The confirmed callback posts the level id; the handler stores the returned profile
 * and level and refreshes the shown challenge count.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.battle;
using FennoDex.UI;
using FennoDex.Util;
using com.model.thrift.game;

public class ResetLevelChallenageTimesDelegate : UIDelegate
{

    public UICombatLevelsController uiRootCtrl;

    public void onClick(GameObject obj)
    {
        DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        // Both conditions must hold: a difficulty-1 level with a negative counter still passes on
        // to the resource check.
        if (uiRootCtrl.levelInfo.Difficulty >= 2 && uiRootCtrl.lvData.LevelResetTimes < 0)
        {
            UIManager.Instance.popErrorDlg("ui.confirmDlg.error.levelResetTimes is not enough");
            return;
        }
        if (player.CurRes[1] >= 20)
        {
            UIManager.Instance.popConfirmDlg("ui.confirmDlg.confirm.reset level or not", new PopConfirmDlgAction.callBack(resetLevel), null, "CommonConfirm-2");
        }
        else
        {
            UIManager.Instance.popErrorDlg("ui.confirmDlg.error.diamond is not enough");
        }
    }

    private void resetLevel()
    {
        DLevel level = uiRootCtrl.lvData;
        HttpRequest req = HttpRequest.createInstance(typeof(MLevelOperation));
        req.HandleMessage = new RequestCallback(handleMessage);
        MLevelOperation param = req.RequestData as MLevelOperation;
        param.OpType = MLevelOperationConstants.RESET_LEVEL;
        param.LevelId = level.Id_I;
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    private void handleMessage(IRequest req)
    {
        MLevelOperation param = MessageUtil.getResponseData(req) as MLevelOperation;
        if (param.PlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(param.PlayerProfile);
        }
        if (param.ResLevel != null)
        {
            K0Util.instance.updatePlayerData("WorldLevelList", param.ResLevel);
            // The returned level replaces the controller's lvData, so a later reset posts the id
            // of the updated level.
            uiRootCtrl.lvData = param.ResLevel;
            uiRootCtrl.curChallenageTimes.text = param.ResLevel.ChallengeTimes.ToString();
        }
       
        K0Util.instance.checkMessageExtension(param);
        UIManager.waiting.hide();
    }

}
