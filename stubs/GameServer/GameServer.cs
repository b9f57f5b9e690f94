// Stand-in for the game's server (not a rebuilt server): serves the root config and the files of
// data/, and answers each posted CommonThriftContainer through a responder, on 127.0.0.1; its TCP
// listener answers the containers framed as AsyncConnector frames them (a 4-byte big-endian length first).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using com.fennodex.framework.message.common;
using com.model.thrift.global;
using FennoDex.Util;
using Thrift.Protocol;
using Thrift.Transport;

namespace GameServer
{
    public class Server : IDisposable
    {
        public const string RootFile = "com.model.thrift.global.DRootConfig.bin";
        public const string FilePath = "/file/service/config/download";
        public const string MessagePath = "/message/service/entry";

        private readonly HttpListener listener = new HttpListener();
        private readonly TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
        private readonly string dataDir;

        /// <summary>Base URL, e.g. http://127.0.0.1:5123 (what the client gets as GateIp).</summary>
        public string Url { get; private set; }

        /// <summary>The port of the TCP listener on 127.0.0.1.</summary>
        public int TcpPort { get; private set; }

        /// <summary>The reply to one message; the default hands the message back as it came.</summary>
        public Func<TBase, TBase> Responder = m => m;

        /// <summary>The container's "code" and "message" parameters of every reply.</summary>
        public string Code = "200";
        public string Message = string.Empty;

        /// <summary>Every message received, in order.</summary>
        public readonly List<TBase> Received = new List<TBase>();

        public Server(string dataDir, int port = 0)
        {
            this.dataDir = dataDir;
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            listener.BeginGetContext(onContext, null);
            tcp.Start();
            TcpPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.BeginAcceptTcpClient(onAccept, null);
        }

        private void onAccept(IAsyncResult ar)
        {
            TcpClient client;
            try
            {
                client = tcp.EndAcceptTcpClient(ar);
                tcp.BeginAcceptTcpClient(onAccept, null);
            }
            catch (Exception)
            {
                return;
            }
            new Thread(() => serveTcp(client)) { IsBackground = true }.Start();
        }

        /// <summary>Reads framed containers until the client goes, answering each with one framed container.</summary>
        private void serveTcp(TcpClient client)
        {
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    byte[] length;
                    while ((length = readFully(stream, 4)) != null)
                    {
                        Array.Reverse(length);
                        byte[] body = readFully(stream, BitConverter.ToInt32(length, 0));
                        if (body == null) return;
                        byte[] reply = answer(body);
                        byte[] frame = BitConverter.GetBytes(reply.Length);
                        Array.Reverse(frame);
                        stream.Write(frame, 0, 4);
                        stream.Write(reply, 0, reply.Length);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static byte[] readFully(Stream stream, int count)
        {
            byte[] data = new byte[count];
            for (int read = 0, n; read < count; read += n)
            {
                n = stream.Read(data, read, count - read);
                if (n == 0) return null;
            }
            return data;
        }

        private void onContext(IAsyncResult ar)
        {
            HttpListenerContext ctx;
            try
            {
                ctx = listener.EndGetContext(ar);
                listener.BeginGetContext(onContext, null);
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                if (ctx.Request.HttpMethod == "POST")
                {
                    byte[] reply = answer(readAll(ctx.Request.InputStream));
                    ctx.Response.AddHeader("Content-Encoding", "gzip");
                    write(ctx.Response, gzip(reply));
                }
                else
                {
                    byte[] file = serve(ctx.Request.QueryString["fileName"]);
                    if (file == null)
                    {
                        ctx.Response.StatusCode = 404;
                        ctx.Response.Close();
                    }
                    else
                    {
                        write(ctx.Response, file);
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: " + e);
                ctx.Response.StatusCode = 500;
                ctx.Response.Close();
            }
        }

        private byte[] serve(string fileName)
        {
            if (fileName == RootFile)
            {
                return serialize(rootConfig());
            }
            if (fileName == null || fileName.Contains("..") || fileName.Contains("/"))
            {
                return null;
            }
            string path = Path.Combine(dataDir, fileName);
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        /// <summary>The root config: this server's URL, its message path and the files of data/.</summary>
        private DRootConfig rootConfig()
        {
            DRootConfig root = new DRootConfig();
            root.Url = Url;
            DRootConfigServer server = new DRootConfigServer();
            server.Url = MessagePath;
            root.Server = new List<DRootConfigServer> { server };
            root.Text = new List<DRootConfigText>();
            root.Resource = new List<DRootConfigResource>();
            string[] files = Directory.GetFiles(dataDir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                DRootConfigText text = new DRootConfigText();
                text.Name = Path.GetFileName(file);
                text.Url = FilePath;
                text.Ver = BitConverter.ToInt64(SHA256.HashData(File.ReadAllBytes(file)), 0) & long.MaxValue;
                text.Preload = false;
                root.Text.Add(text);
            }
            return root;
        }

        private byte[] answer(byte[] body)
        {
            CommonThriftContainer request = new CommonThriftContainer();
            request.Read(new TBinaryProtocol(new TMemoryBuffer(body)));
            CommonThriftContainer response = new CommonThriftContainer();
            response.Parameters = new Dictionary<string, string>();
            response.Parameters["code"] = Code;
            response.Parameters["message"] = Message;
            response.TimeStamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            response.Data = new List<MessageWrapper>();
            foreach (MessageWrapper wrapper in request.Data)
            {
                TBase message = MessageUtil.getMessageData(wrapper);
                TBase reply;
                lock (Received)
                {
                    Received.Add(message);
                    reply = Responder(message);
                }
                if (reply != null)
                {
                    MessageWrapper answer = new MessageWrapper();
                    answer.MsgTypeName = reply.GetType().FullName;
                    answer.MsgBody = serialize(reply);
                    response.Data.Add(answer);
                }
            }
            return serialize(response);
        }

        private static byte[] serialize(TBase data)
        {
            using (TMemoryBuffer buffer = new TMemoryBuffer())
            {
                data.Write(new TBinaryProtocol(buffer));
                return buffer.GetBuffer();
            }
        }

        private static byte[] readAll(Stream stream)
        {
            MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            return ms.ToArray();
        }

        private static byte[] gzip(byte[] data)
        {
            MemoryStream ms = new MemoryStream();
            using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress))
            {
                gz.Write(data, 0, data.Length);
            }
            return ms.ToArray();
        }

        private static void write(HttpListenerResponse response, byte[] data)
        {
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
            response.Close();
        }

        public void Dispose()
        {
            tcp.Stop();
            listener.Close();
        }
    }
}
