/*
 * Keeps one TCP connection served by a dedicated worker thread that polls for incoming data and
 * drains outgoing frames every 200 ms with blocking socket calls. sendMessage only builds a
 * length-prefixed CommonThriftContainer frame and queues it; the worker sends it later. Received
 * frames are decoded as MessageWrapper, turned into message objects by MessageUtil.getMessageData
 * and placed on the synchronized RecvQueue. A failure inside the worker closes the socket and
 * pushes a TCP connection event. shutdown interrupts and joins the worker before closing.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.IO;
using System.Threading;
using FennoDex.Log;
using System.Collections.Generic;
using Thrift.Protocol;
using Thrift.Transport;
using FennoDex.Application;
using com.message.thrift;
using FennoDex.Event;
using FennoDex.Util;
using com.fennodex.framework.message.common;

namespace FennoDex.Network.Tcp
{
    /// <summary>
    /// 同步接收消息，同步发送消息
    /// </summary>
    class SyncConnector : IConnector
    {
        private string ip;
        private int port;
        private Socket socket = null;
        /// <summary>
        /// The worker running run; connect and shutdown stop it with Interrupt and Join before
        /// replacing or closing the socket.
        /// </summary>
        private Thread thread = null;

        private Queue recvQueue;
        private Queue sendQueue;

        // 数据buffer
        private byte[] byteBuffer = new byte[1024];
        /// <summary>
        /// Bytes received but not yet consumed as whole frames; read and replaced only on the
        /// worker thread.
        /// </summary>
        private MemoryStream msgBuffer = new MemoryStream();
        int lastSecond = DateTime.Now.Second;
        /// <summary>
        /// 构造函数
        /// </summary>
        public SyncConnector()
        {
            recvQueue = Queue.Synchronized(new Queue());
            sendQueue = Queue.Synchronized(new Queue());
        }

        #region 网络连接、关闭、重连相关操作

        public void sendMessage(TBase msg)
        {
            TMemoryBuffer msgMemoryBuffer = new TMemoryBuffer();
            TProtocol msgProtocol = new TBinaryProtocol(msgMemoryBuffer);
            msg.Write(msgProtocol);
            byte[] msgBuff = msgMemoryBuffer.GetBuffer();
            string msgType = msg.GetType().FullName;
            CommonThriftContainer container = new CommonThriftContainer();
            container.Parameters = new Dictionary<string, string>();
            container.Data = new List<MessageWrapper>();
            MessageWrapper mw = new MessageWrapper();
            mw.MsgTypeName = msgType;
            mw.MsgBody = msgBuff;
            container.Data.Add(mw);
            object varValue = null;
            if (FennoDexApplication.Instance.Variables.TryGetValue("WorldId", out varValue))
            {
                container.Parameters.Add("WorldId", varValue.ToString());
            }
            if (FennoDexApplication.Instance.Variables.TryGetValue("Token", out varValue))
            {
                container.Parameters.Add("Token", varValue.ToString());
            }
            if (FennoDexApplication.Instance.Variables.TryGetValue("AccountId", out varValue))
            {
                container.Parameters.Add("AccountId", varValue.ToString());
            }

            TMemoryBuffer memBuffer = new TMemoryBuffer();
            TProtocol tProtocol = new TBinaryProtocol(memBuffer);
            container.Write(tProtocol);
            byte[] buffer = memBuffer.GetBuffer();
            // The frame is a 4-byte length, byte-reversed from BitConverter order, followed by the
            // container bytes; recvData reads it back the same way.
            int len = buffer.Length;
            byte[] lenBuffer = BitConverter.GetBytes(len);
            Array.Reverse(lenBuffer);
            byte[] sendBuffer = new byte[len + 4];
            lenBuffer.CopyTo(sendBuffer, 0);
            buffer.CopyTo(sendBuffer, 4);

            // Nothing is sent here; the worker's sendData writes queued frames on its next pass,
            // up to about 200 ms later.
            sendQueue.Enqueue(sendBuffer);
        }

        /// <summary>
        /// 连接到服务器
        /// </summary>
        public bool connect(String ip, int port)
        {
            // Same endpoint while connected keeps the socket and returns true; another endpoint
            // stops the worker and closes the socket first.
            if(IsRunning) {
                if (this.ip.Equals(ip) && this.port == port) {					
				} else {
					this.shutdown();
				}
			}

			if(IsRunning == false) {
                // A worker left from a connection that was closed on its side is stopped before
                // a new socket is set, so two workers never share one socket and buffer.
                if (thread != null) {
                    thread.Interrupt();
                    thread.Join();
                    thread = null;
                }
                this.ip = ip;
                this.port = port;
                IPAddress ipAddress = IPAddress.Parse(this.ip);
                IPEndPoint ipe = new IPEndPoint(ipAddress, port);
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // 设置nodelay、dontlinger
                socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.NoDelay, true);
                // DontLinger means Close does not block on queued outgoing data.
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, true);
                try {
                    // On failure IsRunning stays false, because it also requires Connected.
                    socket.Connect(ipe);
                }
                catch (Exception e) {
                    Logger.d(e.Message);
                    return false;
                }
                this.ip = ip;
                this.port = port;
                // Each successful connect starts a new worker.
                thread = new Thread(new ThreadStart(run));
                thread.Start();                
            }

            return true;
        }

        public void reconnect()
        {
            
        }

        #endregion

        #region 发送，接收，异步线程
        public void run()
        {
            try {
                // Each pass reads whatever is ready, flushes the send queue, then sleeps;
                // Thread.Sleep is a point where an Interrupt raises ThreadInterruptedException.
                while (true) {
                    int sec = DateTime.Now.Second;
                    lastSecond = sec;
                    recvData();
                    sendData();
                    Thread.Sleep(200);
                }
            } catch (ThreadInterruptedException) {
            } catch (Exception e) {
                // Other failures, such as a Send that throws, close the socket and end the worker;
                // a later connect joins the finished thread at once.
                Logger.e(e.Message);
                close();
            }
        }
        public Queue RecvQueue
        {
            get
            {
                return recvQueue;
            }
        }

        public bool IsRunning
        {
            get
            {
                // Connected reflects the last socket operation, so a peer that has gone is seen
                // only after a send or receive fails.
                return socket != null && socket.Connected;
            }
        }

        public void shutdown()
        {
            // Interrupt takes effect once the worker waits, as in Sleep; Join then waits for run
            // to return before close touches the socket.
            thread.Interrupt();
            thread.Join();
            thread = null;
            close();
        }
        private void sendData()
        {
            // Each frame is dequeued only after Send returns, so a frame whose Send throws stays
            // at the head.
            while (sendQueue.Count != 0 && IsRunning) {
                object item = sendQueue.Peek();
                if (IsRunning) {
                    byte[] bytes = (byte[])item;
                    socket.Send(bytes);
                    sendQueue.Dequeue();
                }
            }
        }

        /// <summary>
        /// 接收数据
        /// </summary>
        private void recvData()
        {
            try{
                // Poll with a 1 microsecond wait is true when data is ready or the peer has
                // closed; in the latter case Receive returns 0 and the socket is closed.
                if (IsRunning && socket.Poll(1, SelectMode.SelectRead)) {
                    int recvBytes = 0;
                    recvBytes = socket.Receive(byteBuffer, 0, byteBuffer.Length, 0);
                    if (recvBytes > 0) {
                        msgBuffer.Write(byteBuffer, 0, recvBytes);
                        if (msgBuffer.Length > int.MaxValue)
                            throw new Exception("the tcp msg length bigger than max integer.");
                        
                        // After Write the position is at the end; rewinding lets the loop read the
                        // prefix from offset 0.
                        if (msgBuffer.Length >= 4)
                            msgBuffer.Seek(0, SeekOrigin.Begin);

                        while (msgBuffer.Length >= 4) {
                            byte[] lenBuf = new byte[4];
                            msgBuffer.Read(lenBuf, 0, 4);
                            Array.Reverse(lenBuf);
                            int len = BitConverter.ToInt32(lenBuf, 0);
                            // The upper bound keeps len + 4 from overflowing; a negative prefix
                            // drops the buffered bytes and closes the connection.
                            if (len < 0 || len > int.MaxValue - 4) {
                                Logger.e("invalid tcp msg length: " + len);
                                msgBuffer.Dispose();
                                msgBuffer = new MemoryStream();
                                close();
                                return;
                            }
                            if (msgBuffer.Length >= len + 4) {
                                byte[] msgLoad = new byte[len];
                                msgBuffer.Read(msgLoad, 0, len);

                                MemoryStream ms = new MemoryStream(msgLoad);
                                var ioProtocol = new Thrift.Protocol.TBinaryProtocol(new TMemoryBuffer(msgLoad));
                                // The payload here is a single MessageWrapper rather than a
                                // container, and the queued item is the message object built from
                                // it.
                                MessageWrapper thriftMsg = new MessageWrapper();
                                thriftMsg.Read(ioProtocol);

                                TBase msgBody = MessageUtil.getMessageData(thriftMsg);
                                recvQueue.Enqueue(msgBody);

                                // Leftover bytes after this frame move to a fresh stream, which is
                                // rewound when a full prefix is present so the loop can decode the
                                // next frame.
                                long remains = msgBuffer.Length - len - 4;
                                byte[] remainBuff = null;

                                if (remains > 0) {
                                    remainBuff = new byte[remains];
                                    msgBuffer.Read(remainBuff, 0, (int)remains);
                                }

                                msgBuffer.Dispose();
                                msgBuffer = new MemoryStream();
                                if (remainBuff!=null && remains>0)
                                    msgBuffer.Write(remainBuff,0,(int)remains);
                                if (msgBuffer.Length >= 4)
                                    msgBuffer.Seek(0, SeekOrigin.Begin);
                            } else {
                                // Seeking to the end makes the next Write append to the partial
                                // frame.
                                msgBuffer.Seek(0, SeekOrigin.End);
                                break;
                            }
                        }
                    } else {
                        close();
                    }
                }
            }catch(Exception e) {
                // Any receive or decode failure discards the buffered bytes and closes the
                // connection.
                Logger.e(e.Message);
                msgBuffer.Dispose();
                msgBuffer = new MemoryStream();
                close();
            }
        }

        #endregion
        private void close()
        {
            // Acts only while a socket is held, so the event is pushed at most once per connection.
            if (socket != null) {
                try {
                    socket.Shutdown(SocketShutdown.Both);
                } catch {
                }
                socket.Close();
                socket = null;

                // Every close that finds a socket is reported here, including one from shutdown,
                // with the message key error.client.tcpConnection.
                FrameworkEvent e = new FrameworkEvent(FrameworkEventType.TCP_CONNECTION);
                e.Param.Add("message", "error.client.tcpConnection");
                EventManager.Instance.pushEvent(e, FennoDexApplication.Instance.gameObject);
            }
        }
    }
}
