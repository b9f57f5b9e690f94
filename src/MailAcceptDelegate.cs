/*
 * Acts on the mail open in the popup according to its Type: types 0 and 2 claim the mail's
 * resources, type 1 accepts a friend request, and type 3 sends an OPEN_BED operation. Each branch
 * posts an MMail request with the mail id and the server bag id from shared variables. One handler
 * serves all of them, merging returned awards into local data, removing the mail from the mailbox
 * list and closing the popup. Types other than 0 to 3 send nothing and leave the popup open.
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

public class MailAcceptDelegate : UIDelegate
{
    public UIMailPopupController uiRootCtrl;

    private DMail mailData;

    public void onClick(GameObject obj)
    {
        // The mail is kept in a field because the handler needs it to remove the same mail from
        // the mailbox list.
        mailData = uiRootCtrl.mailData;
        DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        // The bag id sent with every request comes from the shared "DBag" variable, whereas the
        // claim-all delegate reads it from the city.
        DBag serverBag = FennoDexApplication.Instance.Variables["DBag"] as DBag;

        // Types 0 and 2 build identical requests; types 1 and 3 differ by sending the mail owner's
        // id in place of the local player's.
        if (mailData.Type == 0)//资源类型邮件
        {
            HttpRequest request = HttpRequest.createInstance(typeof(MMail));
            request.HandleMessage = handleMessage;

            MMail message = request.RequestData as MMail;
            message.OpType = MMailConstants.GAIN_MAIL_RES;
            message.PlayerId = playerProfile.Id_I;
            message.MailId = mailData.Id_I;
            message.BagId = serverBag.Id_I;

            HttpTransport.Instance.post(request);
            UIManager.waiting.show();
        }
        else if (mailData.Type == 1)
        {
            HttpRequest request = HttpRequest.createInstance(typeof(MMail));
            request.HandleMessage = handleMessage;

            MMail message = request.RequestData as MMail;
            message.OpType = MMailConstants.ACCEPT_FRIEND;
            message.PlayerId = mailData.OwnerId_K;//对方的ID
            message.MailId = mailData.Id_I;
            message.BagId = serverBag.Id_I;

            HttpTransport.Instance.post(request);
            UIManager.waiting.show();
        }
        else if (mailData.Type == 2) //领取好友礼品邮件
        {
            HttpRequest request = HttpRequest.createInstance(typeof(MMail));
            request.HandleMessage = handleMessage;

            MMail message = request.RequestData as MMail;
            message.OpType = MMailConstants.GAIN_MAIL_RES;
            message.PlayerId = playerProfile.Id_I;
            message.MailId = mailData.Id_I;
            message.BagId = serverBag.Id_I;

            HttpTransport.Instance.post(request);
            UIManager.waiting.show();
        }
        else if (mailData.Type == 3)//领取快速开箱的邮件
        {
            HttpRequest request = HttpRequest.createInstance(typeof(MMail));
            request.HandleMessage = handleMessage;

            MMail message = request.RequestData as MMail;
            message.OpType = MMailConstants.OPEN_BED;
            // As with friend acceptance, PlayerId carries the mail's owner id rather than the
            // local player's.
            message.PlayerId = mailData.OwnerId_K;
            message.MailId = mailData.Id_I;
            message.BagId = serverBag.Id_I;

            HttpTransport.Instance.post(request);
            UIManager.waiting.show();
        }
    }

    private void handleMessage(IRequest req)
    {
        MMail rsp = MessageUtil.getResponseData(req) as MMail;

        // Awards are applied the same way as in GainAllMailResDelegate, with bag profile changes
        // handled as well.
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
                    // Hero bag entries go under the key "HeroBagList".
                    K0Util.instance.updatePlayerDataList("HeroBagList", awardWrapper.BagHeroList);
                }

                if (awardWrapper.HeroChipList != null)
                {
                    K0Util.instance.updatePlayerDataList("HeroChipList", awardWrapper.HeroChipList);
                }

                if (awardWrapper.PlayerProfile != null)
                {
                    K0Util.instance.updatePlayerData(awardWrapper.PlayerProfile);
                }

                if (awardWrapper.BagProfile != null)
                {
                    // Bag profile changes use the same updatePlayerData call as the player
                    // profile.
                    K0Util.instance.updatePlayerData(awardWrapper.BagProfile);
                }
            }
        }

        // The mail is removed from the mailbox's local list and the list is redrawn, without
        // waiting for a fresh list from the server.
        uiRootCtrl.mailBoxController.mailList.Remove(mailData);
        uiRootCtrl.mailBoxController.showMailList();
        UIManager.Instance.popUI(1);//返回到邮箱
        UIManager.waiting.hide();
    }

}
