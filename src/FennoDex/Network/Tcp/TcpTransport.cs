/*
 * Exposes one process-wide TCP transport as a Unity component that owns an AsyncConnector and
 * delivers server messages on the main thread. While connected, each Update sends an MPing every 5
 * seconds of frame time. It then drains the connector's RecvQueue, decodes every MessageWrapper in
 * each container with MessageUtil.getMessageData and passes the result to the MessageHandler
 * registered under the message's full type name. registerHandler callers must pass a full type
 * name to match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Network;
using FennoDex.Network.Tcp.Handler;
using FennoDex.Application;
using com.message.thrift;
using FennoDex.Event;
using com.fennodex.framework.message.common;

namespace FennoDex.Network.Tcp
{
    public class TcpTransport : MonoBehaviour
    {
        private class LuaHandler
        {
            public string func;
        }

        private static TcpTransport _instance = null;
        public static TcpTransport Instance
        {
            get
            {
                // Created on first access as a new game object named _TcpTransport and recorded in
                // the application's Singletons map; later accesses reuse it.
                if (_instance == null) {
                    GameObject go = new GameObject("_TcpTransport");
                    _instance = go.AddComponent<TcpTransport>();
                    FennoDexApplication.Instance.Singletons.Add("TcpTransport", _instance);
                }
                return _instance;
            }
        }

        public bool IsRunning
        {
            get
            {
                if (connector != null)
                    return connector.IsRunning;
                else
                    return false;
            }
        }

        private IConnector connector = new AsyncConnector();
        private Dictionary<string, MessageHandler> msgHandler = new Dictionary<string, MessageHandler>();
        private Dictionary<string, LuaHandler> msgLuaHandler = new Dictionary<string, LuaHandler>();
        float timer = 0;
        void Update()
        {
            if (connector == null)
                return;

            if (connector.IsRunning) {
                timer += Time.deltaTime;
                // timer grows only while connected, so pings are spaced by about 5 seconds of
                // connected frame time.
                if (timer >= 5f) {
                    MPing msgPing = new MPing();
                    msgPing.TimeStamp = FennoDexApplication.Instance.getLocalTime();
                    TcpTransport.Instance.sendMessage(msgPing);
                    timer = 0f;
                }
            }

            if (connector.RecvQueue.Count == 0)
                return;

            // All queued messages are handled within this frame, so a burst is dispatched before
            // Update returns.
            while (connector.RecvQueue.Count != 0)
            {
                object msg = connector.RecvQueue.Dequeue();
                CommonThriftContainer cmsg = msg as CommonThriftContainer;
                for (int i=0;i< cmsg.Data.Count ; i++) {
                    Thrift.Protocol.TBase msgData = FennoDex.Util.MessageUtil.getMessageData(cmsg.Data[i].MsgTypeName, cmsg.Data[i].MsgBody);
                    MessageHandler handler = null;
                    // A message type with no registered handler is decoded and then dropped.
                    if (msgHandler.TryGetValue(msgData.GetType().FullName, out handler)) {
                        handler.processMessage(msgData);
                    }
                    LuaHandler luaHandler = null;
                    if (msgLuaHandler.TryGetValue(msgData.GetType().FullName, out luaHandler)) {
                    
                    }
                }
                
            }
        }

        void OnDestroy()
        {
            // Going through shutdown marks the close as manual, so destroying the object pushes no
            // connection event.
            shutdown();
        }

        ///<summary>
        /// 注册消息处理handler
        /// param 消息类型
        /// param handler 消息处理Handler
        /// </summary>
        public void registerHandler(String msgType, MessageHandler handler)
        {
            MessageHandler item = null;
            // The first handler registered for a name wins; later registrations for the same name
            // are ignored.
            if (msgHandler.TryGetValue(msgType, out item)) {
                return;
            }
            msgHandler.Add(msgType, handler);
        }

        ///<summary>
        /// 移除消息handler
        /// param 消息类型
        /// </summary>
        public void removeHandler(System.Type msgType)
        {
            // FullName is the same key Update uses to look up handlers.
            msgHandler.Remove(msgType.FullName);
        }

        public void removeLuaHandler(String msgType)
        {
            msgLuaHandler.Remove(msgType);
        }

        public bool connectToServer(String ip, int port)
        {
            return connector.connect(ip, port);
        }

        public void sendMessage(Thrift.Protocol.TBase msg)
        {
            connector.sendMessage(msg);
        }

        public void shutdown()
        {
            connector.shutdown();
        }
    }
}
