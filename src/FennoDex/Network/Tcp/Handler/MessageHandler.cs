using UnityEngine;
using FennoDex.Network;
using FennoDex.Network.Tcp;
using FennoDex.Util;
using FennoDex.Application;
using com.message.thrift;

namespace FennoDex.Network.Tcp.Handler
{
    /// <summary>
    /// 消息处理
    /// </summary>
    public class MessageHandler : MonoBehaviour
    {
        public string luaName;

        void Awake ()
        {
        }

        /// <summary>
        /// TcpTransport.Update calls this on the main thread for each decoded message registered
        /// under its type name; the message goes to the function luaName names on this object.
        /// </summary>
        public void processMessage(Thrift.Protocol.TBase msg)
        {
            SendMessage(luaName, msg, SendMessageOptions.DontRequireReceiver);
        }

        void OnDestroy ()
        {
        }
    }
}
