/*
 * Handles one-string messages and turns them into changes to the shared FennoDexApplication
 * Variables, game events and UI. Login success stores the channel and a composed account, and
 * logout clears that account and may send the game back to the login screen. Pay success posts a
 * server request, and the reply refreshes VIP and resource data. Pay failure, pay cancel and the
 * pay-success reply each hide the UIManager waiting indicator. onQuit manages a single
 * quit-confirmation dialog kept in quitDlg. The handlers' one-string shape is the form Unity's
 * SendMessage can call on this component.
 */
using System;
using System.Collections.Generic;
using com.message.thrift.city;
using K0.Native;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Log;
using FennoDex.Network;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using com.model.thrift.game;
using LitJson;

namespace K0.Native
{
    public class NativeCallback : MonoBehaviour
    {
        /// <summary>
        /// Holds the open quit dialog, so a second onQuit call closes it instead of opening another
        /// one.
        /// </summary>
        private GameObject quitDlg;

        private static ConfirmDialogue.CALLBACK em;

        private void onResume(String msg)
        {
            Logger.i("UnityNativeCallback : application resume on " + FennoDexApplication.Instance.getLocalTime());
        }

        private void onPause(String msg)
        {
            Logger.i("UnityNativeCallback : application pause on " + FennoDexApplication.Instance.getLocalTime());
        }

        private void onTerminate(String msg)
        {
            Logger.i("UnityNativeCallback : application terminate on " + FennoDexApplication.Instance.getLocalTime());
        }


        private void onLoginSuccessed(String message)
        {
            Logger.i("UnityNativeCallback : login successed, msg is " + message);

            // Expects "channelId:openId"; without a colon, strs[1] throws. Only the first two
            // parts are used, so "1:a:b" gives openId "a".
            String[] strs = message.Split(':');
            string channelId = strs[0];
            string openId = strs[1];
            // ChannelId keeps the raw channel, while the account below uses the remapped one:
            // "800004:abc" stores ChannelId "800004" and account "160101_abc".
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "ChannelId", channelId);
            if (channelId.Equals("800004") || channelId.Equals("800021"))
            {
                channelId = "160101";
            }
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "account", channelId + "_" + openId);
        }

        private void onLoginFailed(String msg)
        {
            Logger.i("UnityNativeCallback : login failed, msg is " + msg);
            UIManager.Instance.popErrorDlg("ui.confirm.error." + msg);
        }

        private void onLogoutSuccessed(String msg)
        {
            Logger.i("UnityNativeCallback : logout successed, msg is " + msg);
            if (FennoDexApplication.Instance.Variables.ContainsKey("account"))
            {
                FennoDexApplication.Instance.Variables.Remove("account");
            }

            string curScene = string.Empty;
            if (FennoDexApplication.Instance.Variables.ContainsKey("current_scene"))
            {
                curScene = (string) FennoDexApplication.Instance.Variables["current_scene"];
            }
            // Only an empty message outside the Launch scene returns the game to login; a
            // non-empty message, or being on Launch, only clears the account.
            if (msg.Equals(string.Empty) && curScene != "Launch")
            {
                GameEvent gEvent = LuaUtil.createGameEvent("Game.backLogin");
                gEvent.Param.Add("WorldId", PlayerPrefs.GetString("WorldId"));
                gEvent.Param.Add("account", PlayerPrefs.GetString("account"));
                gEvent.Param.Add("password", PlayerPrefs.GetString("password"));
                EventManager.Instance.pushEvent(gEvent, FennoDexApplication.Instance.gameObject);
            }
            // Runs in every case; submitLoginGameRole returns without sending anything when no
            // DPlayerProfile is stored.
            NativeCaller.submitLoginGameRole("4");
        }

        private void onLogoutFailed(String msg)
        {
            Logger.i("UnityNativeCallback : logout failed, msg is " + msg);
        }

        public void onPaySuccessed(String resStr)
        {
            Logger.i("UnityNativeCallback : onPaySuccessed with resStr: " + resStr);


            // Removing OrderId after reporting it means a repeated success callback reports the
            // charge only once.
            if (FennoDexApplication.Instance.Variables.ContainsKey("OrderId"))
            {
                GameDataStatistics.onChargeSuccess((string) FennoDexApplication.Instance.Variables["OrderId"]);
                FennoDexApplication.Instance.Variables.Remove("OrderId");
            }


            // Requires a DCity in Variables; with none, city is null and city.Id_I throws before
            // the request is posted.
            DCity city = FennoDexApplication.Instance.Variables["DCity"] as DCity;
            HttpRequest req = HttpRequest.createInstance( typeof(MVipOperation));
            // The server reply goes to handlePaySuccessMessage, which is also where the waiting
            // indicator is hidden for this path.
            req.HandleMessage = handlePaySuccessMessage;
            MVipOperation messageObj = req.RequestData as MVipOperation;
            messageObj.OpType = MVipOperationConstants.PAY_SUCCESS;
            // The string from the pay-success message is sent unchanged as the app order id.
            messageObj.AppOrderId = resStr;
            messageObj.CityId = city.Id_I;
            HttpTransport.Instance.post(req);
        }

        /// <summary>
        /// Applies the server's answer to a pay-success report. VIP data and the player profile are
        /// each updated, with their UI refreshed, only when present in the reply. An open VIP
        /// screen is then re-initialised, and the waiting indicator is hidden last.
        /// </summary>
        private void handlePaySuccessMessage( IRequest req)
        {
            MVipOperation mVipOperation = MessageUtil.getResponseData(req) as MVipOperation;
            if (mVipOperation.ResVipData != null)
            {
                Debug.Log("----------has get response---------");
                K0Util.instance.updatePlayerData(mVipOperation.ResVipData);
                UIMainController.Instance.setVipLevel();
            }

            if (mVipOperation.ResPlayerProfile != null)
            {
                K0Util.instance.updatePlayerData(mVipOperation.ResPlayerProfile);
                UIMainController.Instance.updateRes();
            }

            K0Util.instance.checkMessageExtension(mVipOperation);
              GameObject curUi = UIManager.Instance.getCurUI();
            if (curUi != null)
            {
                UIVipController vipCotroller = curUi.GetComponent<UIVipController>();
                if (vipCotroller != null)
                {
                    vipCotroller.initVipInfo();
                }
            }
            UIManager.waiting.hide();
        }

        private void onPayFailed(String msg)
        {
            Logger.i("UnityNativeCallback : pay failed, the msg is " + msg);
            // Failure and cancel only log and hide the waiting indicator; no stored state changes.
            UIManager.waiting.hide();
        }

        private void onPayCanceled(String msg)
        {
            Logger.i("UnityNativeCallback : pay canceled, the msg is " + msg);
            UIManager.waiting.hide();
        }

    

        private void onRequestProductsResult(String productsInfo)
        {
            Logger.i("UnityNativeCallback : request products result is " + productsInfo);
            Dictionary<string, string> productDict = new Dictionary<string, string>();
            // Parses "id:price" pairs separated by '#'. Entries with no colon or with more than
            // one are skipped, so "p1:6#p2:30#bad" gives {p1:6, p2:30}. A repeated id makes Add
            // throw.
            string[] infos = productsInfo.Split('#');
            foreach (string info in infos)
            {
                if (info.Contains(":"))
                {
                    String[] pair = info.Split(':');
                    if (pair.Length == 2)
                    {
                        string id = pair[0];
                        string price = pair[1];
                        productDict.Add(id, price);
                    }
                }
            }
            // The parsed map goes into Variables under ProductInfo.
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "ProductInfo", productDict);
        }

        public void onQuit()
        {
            // WIN APP 会重复调用
            Logger.i("UnityNativeCallback : quit game " );
            // A call while the dialog is open closes it and stops, so pressing quit twice
            // dismisses the prompt.
            if (quitDlg != null)
            { //重复点击取消退出
                Destroy(quitDlg);
                quitDlg = null;
                return;
            }

            // No dialog is offered while resources load, while the scene is empty, "null" or
            // Loading, or during a scene switch.
            if (ResourceLoadAction.isLoading)
            {
                return ;
            }

            if (FennoDexApplication.Instance.Variables.ContainsKey("current_scene"))
            {
                String scene = (String)FennoDexApplication.Instance.Variables["current_scene"];
                if (scene.Equals(string.Empty) || scene.Equals("null") || scene.Equals("Loading"))
                {
                    return ;
                }
               
            }

            if (ReplaceSceneAction.isSwitching)
            {
                return;
            }
            // Tries the Global dialog first and falls back to the Launch version when the Global
            // one cannot be created.
            quitDlg = UINode.create("Global", "CommonConfirm-2", UIManager.Instance.uiMaskRootAttach);
            if (quitDlg == null)
            {
                quitDlg = UINode.create("Launch", "CommonConfirm-2", UIManager.Instance.uiMaskRootAttach);
            }
            if (quitDlg != null)
            {
                ConfirmDialogue confirmDlg = quitDlg.GetComponent<ConfirmDialogue>();
                if (confirmDlg != null)
                {
                    // The prompt text comes from the string table in Config; confirming quits the
                    // application and cancelling destroys the dialog.
                    JsonData data = FennoDexApplication.Instance.Config["string"] as JsonData;
                    confirmDlg.Text = JsonUtil.getString(data, "ui.confirm.context.quit game or not");
                    confirmDlg.confirmCallback = delegate ()
                    {
                        Application.Quit();
                    };
                    confirmDlg.cancelCallback = delegate ()
                    {
                        Destroy(quitDlg);
                    };
                }
            }
        }
    }

}
