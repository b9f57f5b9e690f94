/*
 * Routes game-side requests to AndroidNativeCallerImpl. Where the callee takes a string array,
 * dictionaries are converted into arrays of "key=value" strings. sdkPay passes its argument
 * through that conversion. submitLoginGameRole first assembles role details from the player
 * profile and world stored in FennoDexApplication Variables. The remaining calls forward their
 * arguments directly with no conversion.
 */
using System;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Log;
using FennoDex.UI;
using UnityEngine;
using com.model.thrift.game;
using com.model.thrift.global;

namespace K0.Native
{
    public class NativeCaller
    {
        public NativeCaller()
        {
        }

        //初始化设备信息
        public static  void loadDeviceInfo()
        {
            AndroidNativeCallerImpl.loadDeviceInfo();
        }

        public static void sdkLogin()
        {
            AndroidNativeCallerImpl.login();
        }

        //支付接口
        public static void  sdkPay(Dictionary<string, string> payInfo)
        {
            // A null pay dictionary is ignored, while an empty one sends an empty array.
            if (payInfo == null)
            {
                return;
            }

            string[] keyPairs = new string[payInfo.Count];
            int index = 0;
            foreach (string key in payInfo.Keys)
            {
                string value = payInfo[key];
                // Order follows the dictionary's key enumeration, e.g. {amount:6, id:p1} becomes
                // ["amount=6", "id=p1"].
                keyPairs[index++] = key + "=" + value;
            }

            AndroidNativeCallerImpl.pay(keyPairs);
        }

        public static void logout()
        {
            AndroidNativeCallerImpl.logout();
        }

        public static void accountSwitch()
        {
            AndroidNativeCallerImpl.accountSwitch();
        }

        public static void quit()
        {
            AndroidNativeCallerImpl.quit();
        }

        public static void requestProducts()
        {
            
        }

        public static void showToolBar()
        {
            AndroidNativeCallerImpl.showToolBar();
        }

        public static void hideToolBar()
        {
            AndroidNativeCallerImpl.hideToolBar();
        }

        public static void submitLoginGameRole(string dataType)
        {
            DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
            DWorld world = FennoDexApplication.Instance.Variables["world"] as DWorld;
            // Without a stored profile nothing is sent; a profile stored with no world throws at
            // world.Id_I.
            if (player == null)
            {
                return;
            }
            Dictionary<string, string> keyPairs = new Dictionary<string, string>();
            keyPairs.Add("dataType", dataType);
            keyPairs.Add("roleId", player.Id_I);
            keyPairs.Add("roleName", player.NickName_K);
            keyPairs.Add("roleLevel", player.Level.ToString());
            keyPairs.Add("zoneId", world.Id_I);
            keyPairs.Add("zoneName", world.Name);
            keyPairs.Add("balance", player.CurRes[1].ToString());
            keyPairs.Add("partyName", string.Empty);
            keyPairs.Add("vipLevel", player.VipLevel.ToString());
            keyPairs.Add("roleCTime", (player.RegisterTime/1000).ToString());

            // Only dataType "3" stamps roleLevelMTime with the current local time divided by 1000,
            // matching how roleCTime is derived; every other type sends "-1".
            if (dataType.Equals("3"))
            { 
                string cTime = (FennoDexApplication.Instance.getLocalTime() / 1000).ToString();
                keyPairs.Add("roleLevelMTime", cTime);
            }
            else
            {
                keyPairs.Add("roleLevelMTime", "-1");
            }

            // Flattened the same way as in sdkPay, giving eleven "key=value" entries, one per key
            // added above.
            string[] keyPairValues = new string[keyPairs.Count];
            int index = 0;
            foreach (string key in keyPairs.Keys)
            {
                string value = keyPairs[key];
                keyPairValues[index++] = key + "=" + value;
            }

            AndroidNativeCallerImpl.submitLoginGameRole(keyPairValues);
        }

        /// <summary>
        /// The method name and data are forwarded unchanged.
        /// </summary>
        public static void sendDataToTalkingData(string methodName, string[] data)
        {
           AndroidNativeCallerImpl.sendDataToTalkingData(methodName, data);
        }

    }
}
