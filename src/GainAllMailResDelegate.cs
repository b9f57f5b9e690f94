/*
 * Claims the attachments of every mail at once: the click posts a GAIN_All_RES mail request with
 * the player's id and the city's bag id, and the handler merges each returned award into local
 * player data before replacing the mailbox's list with the server's. Each award's lists are
 * applied independently, so an award may carry any mix of them.
 */
using com.fennodex.framework.message.common;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

public class GainAllMailResDelegate : UIDelegate
{
    public UIMailBoxController uiRootCtrl;

    public void onClick(GameObject obj)
    {
        // The profile is read from the application's shared variables, so it must be set before
        // this click.
        DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;

        HttpRequest request = HttpRequest.createInstance(typeof(MMail));
        request.HandleMessage = handleMessage;

        MMail message = request.RequestData as MMail;
        message.OpType = MMailConstants.GAIN_All_RES;
        message.PlayerId = playerProfile.Id_I;
        message.BagId = HomeController.getCity().BagId;

        HttpTransport.Instance.post(request);
        UIManager.waiting.show();
    }


    private void handleMessage(IRequest req)
    {
        MMail rsp = MessageUtil.getResponseData(req) as MMail;

        // With no awards the loop is skipped, but the mail list is still refreshed.
        if (rsp.Award != null)
        {
            foreach (AwardWrapper awardWrapper in rsp.Award)
            {
                if (awardWrapper.EquipChipList != null)
                {
                    K0Util.instance.updatePlayerDataList("EquipChipList", awardWrapper.EquipChipList);
                }
                if (awardWrapper.EquipList != null)
                {
                    K0Util.instance.updatePlayerDataList("EquipList", awardWrapper.EquipList);
                }
                if (awardWrapper.GemList != null)
                {
                    K0Util.instance.updatePlayerDataList("GemList", awardWrapper.GemList);
                }
                if (awardWrapper.MedicaList != null)
                {
                    K0Util.instance.updatePlayerDataList("MedicaList", awardWrapper.MedicaList);
                }
                if (awardWrapper.PropList != null)
                {
                    K0Util.instance.updatePlayerDataList("PropList", awardWrapper.PropList);
                }

                if (awardWrapper.BagHeroList != null)
                {
                    // Hero bag entries are stored under the key "HeroBagList", not the field's own
                    // name.
                    K0Util.instance.updatePlayerDataList("HeroBagList", awardWrapper.BagHeroList);
                }

                if (awardWrapper.HeroChipList != null)
                {
                    K0Util.instance.updatePlayerDataList("HeroChipList", awardWrapper.HeroChipList);
                }

                if (awardWrapper.PlayerProfile != null)
                {
                    // Profile changes go through updatePlayerData rather than the list update.
                    K0Util.instance.updatePlayerData(awardWrapper.PlayerProfile);
                }
            }
        }

        // The server's list replaces the local one wholesale, so claimed mails disappear as soon
        // as showMailList redraws.
        uiRootCtrl.mailList = rsp.MailList;
        uiRootCtrl.showMailList();
        UIManager.waiting.hide();
    }

 
}
