using UnityEngine;

namespace K0.Native
{
    /// <summary>
    /// NativeCaller's calls on the device: each goes to the SDK on the game's activity, which answers
    /// through NativeCallback.
    /// </summary>
    public class AndroidNativeCallerImpl
    {
        private static void call(string methodName, params object[] args)
        {
            using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                player.GetStatic<AndroidJavaObject>("currentActivity").Call(methodName, args);
            }
        }

        // The SDK keeps the device info where the game reads it (PlayerPrefs DeviceId, System, ...).
        public static void loadDeviceInfo()
        {
            call("loadDeviceInfo");
        }

        public static void login()
        {
            call("login");
        }

        public static void logout()
        {
            call("logout");
        }

        public static void accountSwitch()
        {
            call("accountSwitch");
        }

        public static void quit()
        {
            call("quit");
        }

        public static void showToolBar()
        {
            call("showToolBar");
        }

        public static void hideToolBar()
        {
            call("hideToolBar");
        }

        public static void pay(string[] keyPairs)
        {
            call("pay", (object)keyPairs);
        }

        public static void submitLoginGameRole(string[] keyPairs)
        {
            call("submitLoginGameRole", (object)keyPairs);
        }

        public static void sendDataToTalkingData(string methodName, string[] data)
        {
            call("sendDataToTalkingData", methodName, data);
        }
    }
}
