// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject, with the device SDK behind K0.Native: it answers a
// sign-in with no account, a log-out as done, a quit by asking the game (onQuit) and a payment as unpaid (a frame later, as UnitySendMessage would) and does nothing else.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "login") SdkAnswer.Send("onLoginSuccessed", "none:null");
            else if (methodName == "pay") SdkAnswer.Send("onPayFailed", "unpaid");
            else if (methodName == "logout") SdkAnswer.Send("onLogoutSuccessed", string.Empty);
            else if (methodName == "quit") SdkAnswer.Send("onQuit", string.Empty);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public FieldType GetStatic<FieldType>(string fieldName) { return (FieldType)(object)new AndroidJavaObject(); }
    }

    // One answer, sent next frame to the object holding K0.Native.NativeCallback.
    internal class SdkAnswer : MonoBehaviour
    {
        string method, message;

        internal static void Send(string method, string message)
        {
            SdkAnswer a = new GameObject("SdkAnswer").AddComponent<SdkAnswer>();
            a.method = method;
            a.message = message;
        }

        void Update()
        {
            foreach (GameObject g in Player.objects.ToArray())
                if (g != null && g.GetComponent("NativeCallback") != null) { g.SendMessage(method, message); break; }
            Destroy(gameObject);
        }
    }
}
