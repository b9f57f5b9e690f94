/*
 * Stands in for the device SDK calls inside the Unity editor: it writes placeholder device details
 * to PlayerPrefs, and logout raises the same Game.backLogin event that NativeCallback raises after
 * a logout message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using FennoDex.Application;
using System.Text;
using com.model.thrift.game;
using FennoDex.Event;
using FennoDex.Util;
using com.model.thrift.global;

namespace K0.Native
{
    public class EditorNativeCallerImpl 
    {
        public EditorNativeCallerImpl()
        {
        }

        public static void loadDeviceInfo()
        {
            // Each call makes a new GUID, so DeviceId and MAC change on every load instead of
            // staying the same across runs.
            PlayerPrefs.SetString("DeviceId", Guid.NewGuid().ToString());
            PlayerPrefs.SetString("System", "UnityEditor");
            PlayerPrefs.SetString("Version", Application.unityVersion);
            PlayerPrefs.SetString("Model", "Unity");
            PlayerPrefs.SetString("MAC", Guid.NewGuid().ToString());
            PlayerPrefs.SetString("IDFA", string.Empty);
        }

        public static void sendDataToTalkingData(string methodName, string[] data)
        {
        }

        public static void login()
        {
        }

        public static void pay(System.Collections.Generic.Dictionary<string, string> payData)
        {
        }

        public static void logout()
        {
            // The event carries the WorldId, account and password last saved in PlayerPrefs; a key
            // that was never saved reads as an empty string.
            GameEvent gEvent = LuaUtil.createGameEvent("Game.backLogin");
            gEvent.Param.Add("WorldId", PlayerPrefs.GetString("WorldId"));
            gEvent.Param.Add("account", PlayerPrefs.GetString("account"));
            gEvent.Param.Add("password", PlayerPrefs.GetString("password"));
            EventManager.Instance.pushEvent(gEvent, FennoDexApplication.Instance.gameObject);
        }

        public static void accountSwitch()
        {
        }

        public static void quit()
        {
        }
    }
}
