/*
 * Keeps one TCP connection to a server and moves length-prefixed Thrift frames over it without
 * blocking the caller. sendMessage wraps a message and the session parameters in a
 * CommonThriftContainer, prefixes the length and queues the frame. At most one BeginSend is
 * outstanding at a time. sendData is the completion callback: it dequeues the head and starts the
 * next frame. recvData re-arms BeginReceive after each read and assembles whole frames from
 * msgBuffer into CommonThriftContainer objects on the synchronized RecvQueue, which another thread
 * drains. sendLocker serialises the send state and close, and close pushes a connection event
 * unless shutdown requested it.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.IO;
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
    /// 异步接收消息，异步发送消息
    /// </summary>
    class AsyncConnector : IConnector
    {
        /// <summary>
        /// Endpoint of the current connection; connect compares against it to decide whether the
        /// existing socket can be kept.
        /// </summary>
        private string ip;
        private int port;
        /// <summary>
        /// Null whenever not connected; IsRunning tests only this, and close sets it back to null.
        /// </summary>
        private Socket socket = null;

        private Queue recvQueue;
        /// <summary>
        /// Holds whole length-prefixed frames; the head stays queued until every byte of it has
        /// gone out, so sendData can resume a partial send from it.
        /// </summary>
        private Queue sendQueue;

        /// <summary>
        /// True while a BeginSend is outstanding; read and written only under sendLocker, so a
        /// second sendMessage queues its frame instead of starting a parallel send that could
        /// interleave bytes.
        /// </summary>
        private bool isSending = false;
        private bool isRecving = false;
        /// <summary>
        /// Set by shutdown and cleared after a successful connect; close reads it to choose between
        /// logging and pushing the connection event.
        /// </summary>
        private bool isManualClosed = false;

        // 发送的锁，只允许同时发送一条消息
        private object sendLocker = new object();

        // 数据buffer
        private byte[] byteBuffer = new byte[1024];
        public byte[] l = new byte[4];
        /// <summary>
        /// Bytes received but not yet consumed as whole frames; recvData replaces it with a fresh
        /// stream holding only the leftover bytes after each frame.
        /// </summary>
        private MemoryStream msgBuffer = new MemoryStream();

        /// <summary>
        /// 未成功发送字节数
        /// </summary>
        public int sendMark = 0;
        /// <summary>
        /// 已发送字节
        /// </summary>
        private int sendBits = 0;

        /// <summary>
        /// 构造函数
        /// </summary>
        public AsyncConnector()
        {
            // The receive callback enqueues on a pool thread while the consumer dequeues
            // elsewhere, hence the synchronized wrappers.
            recvQueue = Queue.Synchronized(new Queue());
            sendQueue = Queue.Synchronized(new Queue());
        }

        #region 网络连接、关闭、重连相关操作

        /// <summary>
        /// 连接到服务器
        /// </summary>
        public bool connect(String ip, int port)
        {
            // Same endpoint while connected: nothing is done and true is returned; a different
            // endpoint closes the current socket first, which pushes the connection event because
            // the close is not manual.
            if(IsRunning) {
                if (this.ip.Equals(ip) && this.port == port) {					
				} else {
					this.close();
				}
			}

			if(!IsRunning) {
                this.ip = ip;
                this.port = port;
                // IPAddress.Parse accepts only a literal address and throws FormatException
                // otherwise, outside the try below, so that reaches the caller; the InterNetwork
                // socket means IPv4 only.
                IPAddress ipAddress = IPAddress.Parse(this.ip);
                IPEndPoint ipe = new IPEndPoint(ipAddress, port);
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // 设置nodelay、dontlinger
                socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.NoDelay, true);
                // Linger off (DontLinger) makes Close return without waiting for unsent data to drain.
                socket.LingerState = new LingerOption(false, 0);
                try {
                    // Connect blocks the calling thread until the handshake succeeds or fails; on
                    // failure the socket is closed and left null, so IsRunning stays false.
                    socket.Connect(ipe);
                }
                catch (Exception e) {
                    socket.Close();
                    socket = null;
                    Logger.d(e.Message);
                    return false;
                }

                isManualClosed = false;
                this.ip = ip;
                this.port = port;
                // Starts the receive loop; recvData re-arms it after each completed read, so one
                // receive is pending at a time.
                socket.BeginReceive(byteBuffer, 0, byteBuffer.Length, 0, recvData, null);
            }

            return true;
        }

        /// <summary>
        /// Closes the socket and, since isManualClosed is not set here, pushes the connection
        /// event; no new connection is opened.
        /// </summary>
        public void reconnect()
        {
            close();
        }

        #endregion

        #region get/set



        public Queue RecvQueue
        {
            get
            {
                return recvQueue;
            }
        }

        /// <summary>
        /// Reflects only whether a socket is held, not whether the peer is still there.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                return socket != null;
            }
        }
        #endregion
        #region 发送，接收，异步线程

        public void shutdown()
        {
            // Setting the flag before close makes close log the closing instead of pushing the
            // connection event.
            isManualClosed = true;
            close();
        }
        /// <summary>
        /// 发送Thrift结构体消息
        /// </summary>
        public void sendMessage(TBase msg)
        {
            TMemoryBuffer msgMemoryBuffer = new TMemoryBuffer();
            TProtocol msgProtocol = new TBinaryProtocol(msgMemoryBuffer);
            // The message is serialised alone first; its bytes and full type name go into a
            // MessageWrapper so the receiver can choose the type to decode it as.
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
            // Session values are attached only when present in the application variables, each as
            // its ToString text.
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
            // Frame layout is a 4-byte length followed by the container bytes. For 300 bytes,
            // BitConverter gives 2C 01 00 00 on a little-endian host, and the reverse gives 00 00
            // 01 2C, a big-endian prefix, in a 304-byte array.
            int len = buffer.Length;
            byte[] lenBuffer = BitConverter.GetBytes(len);
            Array.Reverse(lenBuffer);
            byte[] sendBuffer = new byte[len + 4];
            lenBuffer.CopyTo(sendBuffer, 0);
            buffer.CopyTo(sendBuffer, 4);

            // Enqueue and the isSending check share one lock with sendData, so a send completing
            // at the same moment cannot see an empty queue and miss this frame.
            lock (sendLocker)
            {
                sendQueue.Enqueue(sendBuffer);

                // If not connected, the frame stays queued and goes out once a later call finds
                // the socket running with nothing in flight; the head is sent, not necessarily
                // this frame, to keep order.
                if (isSending == false && IsRunning && sendQueue.Count != 0)
                {
                    isSending = true;
                    object item = sendQueue.Peek();
                    byte[] bytes = (byte[])item;
                    try
                    {
                        socket.BeginSend(bytes, 0, bytes.Length, 0, sendData, null);
                    }
                    catch
                    {
                        // A BeginSend that throws closes the connection, and close resets
                        // isSending.
                        reconnect();
                    }

                }
            }
        }

        /// <summary>
        /// 发送数据方法
        /// </summary>
        /// <param name="iar"></param>
        private void sendData(IAsyncResult iar)
        {
            // Runs on a pool thread; holding sendLocker keeps the queue head, sendBits and
            // isSending consistent with sendMessage and close.
            lock (sendLocker)
            {
                // EndSend reports the bytes written by this call only, which can be fewer than
                // requested. A send that was in flight when the socket closed, or that failed, ends
                // here and closes the socket as a failing BeginSend does.
                int bits;
                try
                {
                    bits = socket.EndSend(iar);
                }
                catch
                {
                    reconnect();
                    return;
                }

                /// <summary>
                /// 发起发送请求时，采用了队列数据结构，
                ///   只处理队头的消息，处理完成则出队，
                ///   这样保证消息有序；
                /// </summary>
                object item = sendQueue.Peek();
                byte[] msgbuf = (byte[])item;
                // Trace for a 100-byte head: EndSend returns 60, so sendBits becomes 60 and the
                // rest goes from offset 60 with length 40. The next callback returns 40, sendBits
                // reaches 100, resets to 0 and the head is dequeued.
                if (bits < msgbuf.Length)
                {
                    // 只发送了部分数据
                    sendBits += bits;
                    if (sendBits == msgbuf.Length)
                    {
                        sendBits = 0;
                        sendQueue.Dequeue();
                        // 检查是否有后续消息需要发送；
                        if (sendQueue.Count != 0)
                        {
                            isSending = true;
                            object item1 = sendQueue.Peek();
                            byte[] bytes = (byte[])item1;
                            try
                            {
                                socket.BeginSend(bytes, 0, bytes.Length, 0, sendData, null);
                            }
                            catch
                            {
                                reconnect();
                            }

                        }
                        else
                        {
                            isSending = false;
                        }
                    }
                    else
                    {
                        // 没有发送完成本条消息，则继续发送；
                        isSending = true;
                        try
                        {
                            socket.BeginSend(msgbuf, sendBits, msgbuf.Length - sendBits, 0, sendData, null);
                        }
                        catch
                        {
                            reconnect();
                        }
                    }
                }
                else
                {
                    // The whole head went in one call; sendBits is nonzero only while a frame is
                    // being resumed, and a resumed frame always finishes in the branch above.
                    sendQueue.Dequeue();
                    // 检查是否有后续消息需要发送；
                    if (sendQueue.Count != 0)
                    {
                        isSending = true;
                        object item1 = sendQueue.Peek();
                        byte[] bytes = (byte[])item1;
                        try
                        {
                            socket.BeginSend(bytes, 0, bytes.Length, 0, sendData, null);
                        }
                        catch
                        {
                            reconnect();
                        }
                    }
                    else
                    {
                        isSending = false;
                    }
                }// else
            }

        }



        /// <summary>
        /// 接收数据
        /// </summary>
        /// <param name="iar"></param>
        private void recvData(IAsyncResult iar)
        {
            try
            {
                int recvBytes = 0;
                // EndReceive returns how many bytes landed in byteBuffer, at most its 1024.
                recvBytes = socket.EndReceive(iar);
                if (recvBytes > 0)
                {
                    msgBuffer.Write(byteBuffer, 0, recvBytes);
                    if (msgBuffer.Length > int.MaxValue)
                        throw new Exception("the tcp msg length bigger than max integer.");
                    // Each pass decodes at most one frame from the start of msgBuffer; several
                    // frames from one read are handled by looping, and a partial frame waits for
                    // more data.
                    while (msgBuffer.Length >= 4)
                    {
                        msgBuffer.Seek(0, SeekOrigin.Begin);
                        byte[] lenBuf = new byte[4];
                        msgBuffer.Read(lenBuf, 0, 4);
                        Array.Reverse(lenBuf);
                        int len = BitConverter.ToInt32(lenBuf, 0);
                        // The upper bound keeps len + 4 from overflowing; a negative prefix means
                        // the stream is out of step, so buffered bytes are dropped and the
                        // connection closed.
                        if (len < 0 || len > int.MaxValue - 4) {
                            Logger.d("invalid tcp msg length: " + len);
                            msgBuffer.Dispose();
                            msgBuffer = new MemoryStream();
                            close();
                            return;
                        }
                        // The check includes the 4 prefix bytes; the position is now 4, so Read
                        // takes exactly the payload.
                        if (msgBuffer.Length >= len + 4) {							
                            byte[] msgLoad = new byte[len];
                            msgBuffer.Read(msgLoad, 0, len);

                            MemoryStream ms = new MemoryStream(msgLoad);
                            var ioProtocol = new Thrift.Protocol.TBinaryProtocol(new TMemoryBuffer(msgLoad));
                            CommonThriftContainer thriftMsg = new CommonThriftContainer();
                            thriftMsg.Read(ioProtocol);

                            // Containers are only queued here; TcpTransport.Update unpacks and
                            // dispatches them on its own thread.
                            recvQueue.Enqueue(thriftMsg);
                            
                            // Example: 20 buffered bytes holding a 10-byte frame leave 20 - 10 - 4
                            // = 6 bytes, which are copied into a new stream so the next pass
                            // starts at offset 0.
                            long remains = msgBuffer.Length - len - 4;
                            byte[] remainBuff = null;

                            if (remains > 0) {
                                remainBuff = new byte[remains];
                                msgBuffer.Read(remainBuff, 0, (int)remains);
                            }

                            msgBuffer.Dispose();
                            msgBuffer = new MemoryStream();
                            if (remainBuff != null && remains > 0) {
                                msgBuffer.Write(remainBuff, 0, (int)remains);
                            }
                        } else {
                            // Moving to the end makes the next Write append after the partial
                            // frame instead of overwriting it.
                            msgBuffer.Seek(0, SeekOrigin.End);
                            break;
                        }
                    }
                } else {
                    // A zero-byte receive means the server closed the connection.
                    close();
                    return;
                }

                // Re-arming only after processing keeps reads in order, since no new callback can
                // fill byteBuffer before this one has consumed it.
                socket.BeginReceive(byteBuffer, 0, byteBuffer.Length, 0, recvData, null);
            }
            catch (Exception) {				
                // Any failure in receiving or decoding ends here; the receive is re-armed only
                // while a socket is held, and the lock keeps close from nulling it in between.
                lock (sendLocker) { if (IsRunning) socket.BeginReceive(byteBuffer, 0, byteBuffer.Length, 0, recvData, null); }
            }
        }

        #endregion
        private void close()
        {
            // Same lock as sendMessage and sendData, which use socket and isSending, so closing
            // cannot interleave with them.
            lock (sendLocker) {
                isSending = false;

                if (socket != null) {
                    try {
                        // Shutdown can throw when the connection is already gone; that is ignored
                        // so Close still runs.
                        socket.Shutdown(SocketShutdown.Both);
                    } catch {
                    }
                    socket.Close();
                    socket = null;

                    // Only a close that was not requested is reported, as a framework event on the
                    // application's game object.
                    if (isManualClosed) {
                        Logger.d("tcp is closed by manual.");
                    } else {
                        IEvent netEvt = LuaUtil.createFrameworkEvent("Framework.TcpConnection");
                        EventManager.Instance.pushEvent(netEvt, FennoDexApplication.Instance.gameObject);
                    }
                }
            }
        }
    }
}
