/*
 * Sends a world chat message and appends the chats the server returns. The click strips all
 * whitespace from the label text, rejects empty text or text whose input label is not white, posts
 * SEND_WORLD_CHAT with the kingdom image, and clears the input. The handler sorts returned chats
 * by creation time, skips those up to the last one already shown, and instantiates an item for
 * each new chat, adding it to the main controller's object and chat lists.
 */
using System;
using UnityEngine;
using FennoDex.Application;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;
using System.Text.RegularExpressions;
using FennoDex.UI;
using LitJson;
using FennoDex.Delegate;
using FennoDex.Util;

public class SendChatDelegate : UIDelegate
{
    public UILabel chatToWorld;
    public GameObject talkChatItem;
    public Transform tableTrans;
    public UIInput input;
    private int instanceNum = 0;

    public void onClick(GameObject obj)
    {

        DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        DKingdom kingdom = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
        JsonData stringConfig = FennoDexApplication.Instance.Config["string"] as JsonData;

        string strChatToWorldMax = LuaUtil.stringtLegality(chatToWorld.text);

        string pat = @"\s{1,}";
        Regex regxInput = new Regex(pat, RegexOptions.IgnoreCase);
        // Every run of whitespace is removed, not collapsed, so "hi there" is sent as "hithere"
        // and a spaces-only text becomes empty.
        strChatToWorldMax = regxInput.Replace(strChatToWorldMax, string.Empty);

        // The message is rejected when the cleaned text is empty or the input label's color is not
        // white, whatever the selection state.
        if (!input.isSelected && strChatToWorldMax == string.Empty || (strChatToWorldMax == string.Empty || input.label.color != Color.white))
        {
            UIManager.Instance.popErrorDlg("ui.word.isnull");
            return;
        }

        HttpRequest request = HttpRequest.createInstance(typeof(MChatOperation));
        request.HandleMessage = handleHttpMessage;

        MChatOperation message = request.RequestData as MChatOperation;
        message.OpType = MChatOperationConstants.SEND_WORLD_CHAT;
        message.ChatContent = strChatToWorldMax;
        message.KingHead = kingdom.KingdomImage.ToString();

        HttpTransport.Instance.post(request);
        chatToWorld.GetComponent<UIInput>().value = string.Empty;

    }

    private void handleHttpMessage(IRequest req)
    {
        MChatOperation rsp = MessageUtil.getResponseData(req) as MChatOperation;
        if (rsp.ResChatWorldList.Count != 0)
        {
            instanceNum = 0;

            // Sorting ascending by ChatCreateTime puts the newest chat last, in the same order as
            // the local chat list.
            rsp.ResChatWorldList.Sort((left, right) =>
            {
                return left.ChatCreateTime.CompareTo(right.ChatCreateTime);
            });

            if (UIMainController.Instance.chatList.Count != 0)
            {
                DChat chat = UIMainController.Instance.chatList[UIMainController.Instance.chatList.Count - 1];
                // The start index is the one after the last local chat's match; with five returned
                // chats and a match at index 2, only indexes 3 and 4 are added. Without a match,
                // every chat is added.
                for (int i = 0; i < rsp.ResChatWorldList.Count; i++)
                {
                    if (chat.Id_I.Equals(rsp.ResChatWorldList[i].Id_I))
                    {
                        instanceNum = i + 1;
                    }

                }

            }
            for (int i = instanceNum; i < rsp.ResChatWorldList.Count; i++)
            {
                DChat chat = rsp.ResChatWorldList[i];
                GameObject talkItemObj = Instantiate(talkChatItem) as GameObject;
                LuaUtil.initGameObject(talkItemObj, tableTrans);

                UITalkChatItemController uiTalkItemCtrl = talkItemObj.GetComponent<UITalkChatItemController>();
                uiTalkItemCtrl.setData(chat);

                UIMainController.Instance.ObjList.Add(talkItemObj);
                UIMainController.Instance.chatList.Add(chat);

            }

        }

        tableTrans.gameObject.GetComponent<UITable>().Reposition();
    }
}
