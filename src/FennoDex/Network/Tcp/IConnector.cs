/*
 * TCP connector contract: connect, shut down, reconnect, send Thrift messages, report running
 * state and expose a receive queue.
 */
using System;
using System.Collections;

using Thrift.Protocol;

namespace FennoDex.Network.Tcp
{
    /**
     * å·²ç»è¿žæŽ¥å¥½çš„è¿žæŽ¥å™¨
     */
    public interface IConnector
    {
        bool connect(String ip, int port);

        void shutdown();

        bool IsRunning { get; }

        Queue RecvQueue { get; }

        void reconnect();

        void sendMessage(TBase msg);
    }
}
