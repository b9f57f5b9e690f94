/*
 * Turns each analytics call into a method name and a flat string array, and hands both to
 * NativeCaller.sendDataToTalkingData through send. Numbers are converted with ToString before
 * sending, so the receiving side sees only strings. The array carries the arguments in the order
 * each call lists them.
 */
using System.Collections.Generic;

namespace K0.Native
{
    /// <summary>
    /// The game's analytics (TalkingData): each call goes to the device SDK as its name and string
    /// arguments; onEvent's values go as "key=value".
    /// </summary>
    public class GameDataStatistics
    {
        public const string EVENTID_CREATE_BUILDING = "create_building";
        public const string EVENTID_GAIN_HERO = "gain_hero";

        /// <summary>
        /// params lets each caller list its strings directly, and the array reaches NativeCaller in
        /// that argument order.
        /// </summary>
        private static void send(string methodName, params string[] data)
        {
            NativeCaller.sendDataToTalkingData(methodName, data);
        }

        public static void setAccountId(string accountId)
        {
            send("setAccountId", accountId);
        }

        public static void setAccountName(string accountName)
        {
            send("setAccountName", accountName);
        }

        public static void setGameServer(string gameServer)
        {
            send("setGameServer", gameServer);
        }

        public static void setLevel(int level)
        {
            send("setLevel", level.ToString());
        }

        public static void onBegin(string missionId)
        {
            send("onBegin", missionId);
        }

        public static void onCompleted(string missionId)
        {
            send("onCompleted", missionId);
        }

        public static void onFailed(string missionId, string cause)
        {
            send("onFailed", missionId, cause);
        }

        public static void onUse(string item, int number)
        {
            send("onUse", item, number.ToString());
        }

        public static void onChargeRequest(string orderId, string productId, float price, string priceUnit, int quantity, string paymentType)
        {
            // float.ToString follows the current culture. A price of 6.5 goes as "6.5", or as
            // "6,5" under a culture that uses a comma for decimals.
            send("onChargeRequest", orderId, productId, price.ToString(), priceUnit, quantity.ToString(), paymentType);
        }

        public static void onChargeSuccess(string orderId)
        {
            send("onChargeSuccess", orderId);
        }

        /// <summary>
        /// The array is eventId followed by one "key=value" per pair, in the dictionary's
        /// enumeration order. For eventId "gain_hero" and {"heroId": 12} it is ["gain_hero",
        /// "heroId=12"]. A null value gives "key=", and a null dictionary throws in the foreach.
        /// </summary>
        public static void onEvent(string eventId, Dictionary<string, object> values)
        {
            List<string> data = new List<string>();
            data.Add(eventId);
            foreach (KeyValuePair<string, object> pair in values)
            {
                data.Add(pair.Key + "=" + pair.Value);
            }
            send("onEvent", data.ToArray());
        }
    }
}
