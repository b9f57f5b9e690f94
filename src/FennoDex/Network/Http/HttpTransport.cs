/*
 * Queues outgoing requests and sends them from FixedUpdate. Each file request goes out as its own
 * GET through doFileRequest, while all other requests queued in the same step are Thrift-encoded
 * into one CommonThriftContainer and posted together by doMessageRequest. Each posted batch is
 * tracked in coroutineList with its WWW and a timer, and a batch still downloading after 200
 * seconds has its WWW disposed and its request list started again as a new item. Responses are
 * matched back to requests by message type name and delivered through each request's
 * HandleMessage, while error codes raise a COMMON_ERROR framework event and hide the waiting
 * indicator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using FennoDex.Network.Http.Request;
using System.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using com.fennodex.framework.message.common;
using FennoDex.Log;
using FennoDex.Application;
using FennoDex.Util;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using com.model.thrift.@global;
using FennoDex.Event;
using FennoDex.UI;
using Logger = FennoDex.Log.Logger;

namespace FennoDex.Network.Http
{
    public class HttpTransport : UnityEngine.MonoBehaviour
    {
        private static HttpTransport _instance = null;

        /// <summary>
        /// Requests posted since the last fixed step; FixedUpdate drains it completely each time it
        /// runs.
        /// </summary>
        private LinkedList<IRequest> msgList;
        /// <summary>
        /// In-flight message batches; an entry is removed when its response arrives or replaced by
        /// a new item when it times out.
        /// </summary>
        private LinkedList<CoroutineItem> coroutineList = new LinkedList<CoroutineItem>();

        /// <summary>
        /// The first access creates a GameObject named _HttpTransport, adds this component and
        /// registers it in the application's Singletons under "HttpTransport"; AddComponent runs
        /// Awake, so msgList exists before Instance returns.
        /// </summary>
        public static HttpTransport Instance
        {
            get
            {
                if (_instance == null)
                {

                    GameObject gobj = new GameObject("_HttpTransport");

                    _instance = gobj.AddComponent<HttpTransport>();
                    FennoDexApplication.Instance.Singletons.Add("HttpTransport", _instance);
                }
                return _instance;
            }
        }

        

        void Awake()
        {
            // Keeps the transport's GameObject, and so its queue and running coroutines, from
            // being destroyed when a scene changes.
            DontDestroyOnLoad(this);

            msgList = new LinkedList<IRequest>();
        }

        /// <summary>
        /// Only queues the request; nothing is sent until the next FixedUpdate.
        /// </summary>
        public void post(IRequest request)
        {

            msgList.AddLast(request);

        }

        /// <summary>
        /// Drops requests not yet sent; batches already in coroutineList are not touched.
        /// </summary>
        public void clear()
        {
            msgList.Clear();
        }

        void FixedUpdate()
        {

            // Timed-out items are gathered into removelist and addlist and applied after the loop,
            // because changing coroutineList while enumerating it would invalidate the enumerator.
            var em = coroutineList.GetEnumerator();
            var addlist = new LinkedList<CoroutineItem>();
            var removelist = new LinkedList<CoroutineItem>();
            while (em.MoveNext())
            {
                CoroutineItem item = em.Current;
                if (item.www != null)
                {
                    item.timer += Time.fixedDeltaTime;
                    // timer counts seconds, so this fires at 200 seconds, e.g. after 10000 steps
                    // of 0.02 s. Items whose coroutine has not created its WWW yet are not timed,
                    // and finished downloads are never retried.
                    if (item.timer * 1000f >= 200000f && !item.www.isDone)
                    {
                        StopCoroutine(item.coroutine.ToString());
                        item.www.Dispose();

                        removelist.AddLast(item);

                        // The retry reuses the same request list in a fresh item, so its timer
                        // starts from zero and its www is set when the new coroutine builds its
                        // request.
                        CoroutineItem cItem = new CoroutineItem();
                        cItem.reqList = item.reqList;
                        cItem.coroutine = StartCoroutine(doMessageRequest(item.reqList, cItem));

                        addlist.AddLast(cItem);
                    }
                }
            }

            var em1 = removelist.GetEnumerator();
            while (em1.MoveNext())
            {
                coroutineList.Remove(em1.Current);
            }
            removelist.Clear();

            var em2 = addlist.GetEnumerator();
            while (em2.MoveNext())
            {
                coroutineList.AddLast(em2.Current);
            }
            addlist.Clear();

            if (msgList.Count == 0)
                return;

            // File requests start their own coroutine at once; every other request drained in this
            // step goes into one batch.
            List<IRequest> reqList = new List<IRequest>();
            while (msgList.Count > 0)
            {
                IRequest req = msgList.First.Value;
                msgList.RemoveFirst();

                if (req is FileRequest)
                {
                    StartCoroutine(doFileRequest(req));
                }
                else
                {
                    reqList.Add(req);
                }
            }

            if (reqList.Count == 0)
                return;

            try
            {
                CoroutineItem item = new CoroutineItem();
                item.reqList = reqList;
                item.coroutine = StartCoroutine(doMessageRequest(reqList, item));
                coroutineList.AddFirst(item);

            }
            catch (Exception e)
            {
                Logger.e(e.Message);
            }
        }

        /// <summary>
        /// Builds one container whose Data holds one MessageWrapper per request, in list order,
        /// with the request's binary Thrift bytes and its type's full name; Parameters carry device
        /// values from PlayerPrefs and session values from the application's Variables.
        /// </summary>
        IEnumerator doMessageRequest(List<IRequest> reqList, CoroutineItem cItem)
        {
            CommonThriftContainer mutiContainer = new CommonThriftContainer();
            mutiContainer.Data = new List<MessageWrapper>();
            mutiContainer.Parameters = new Dictionary<string, string>();
            mutiContainer.Parameters.Add("id", "id");

            for(int i = 0;i<reqList.Count;i++)
            {
                IRequest req = reqList[i];

                
                // A request whose RequestData is not a TBase stops the whole batch, so none of its
                // requests are sent.
                TBase postData = req.RequestData as TBase;
                if(postData == null)
                {
                    throw new Exception("The data that would be post is not TBase.");
                }

                

                using (TMemoryBuffer stream = new TMemoryBuffer())
                {
                    TProtocol p = new TBinaryProtocol(stream);
                    postData.Write(p);

                    byte[] arr = stream.GetBuffer();


                    // Responses are later matched against getId; HttpRequest sets its id to the
                    // FullName of the type it was created from, so the two agree when RequestData
                    // is an instance of that type.
                    String clsName = postData.GetType().FullName;

                    MessageWrapper wrapper = new MessageWrapper();
                    wrapper.MsgTypeName = clsName;
                    wrapper.MsgBody = arr;
                    mutiContainer.Data.Add(wrapper);
                }
                
            }

            // PlayerPrefs.GetString returns an empty string for an unset key, so these six
            // parameters are always present.
            mutiContainer.Parameters.Add("DeviceId", PlayerPrefs.GetString("DeviceId"));
            mutiContainer.Parameters.Add("System", PlayerPrefs.GetString("System"));
            mutiContainer.Parameters.Add("Version", PlayerPrefs.GetString("Version"));
            mutiContainer.Parameters.Add("Model", PlayerPrefs.GetString("Model"));
            mutiContainer.Parameters.Add("MAC", PlayerPrefs.GetString("MAC"));
            mutiContainer.Parameters.Add("IDFA", PlayerPrefs.GetString("IDFA"));

            // Each session value is added only when set; ToString turns whatever type is stored
            // into text.
            object tmp = null;
            if (FennoDexApplication.Instance.Variables.TryGetValue("WorldId", out tmp))
            {
                mutiContainer.Parameters.Add("WorldId", tmp.ToString());
            }

            if (FennoDexApplication.Instance.Variables.TryGetValue("Token", out tmp))
            {
                mutiContainer.Parameters.Add("Token", tmp.ToString());
            }

            if (FennoDexApplication.Instance.Variables.TryGetValue("AccountId", out tmp))
            {
                mutiContainer.Parameters.Add("AccountId", tmp.ToString());
            }

            if (FennoDexApplication.Instance.Variables.TryGetValue("PlayerId", out tmp))
            {
                mutiContainer.Parameters.Add("PlayerId", tmp.ToString());
            }

            if (FennoDexApplication.Instance.Variables.TryGetValue("ChannelId", out tmp))
            {
                mutiContainer.Parameters.Add("ChannelId", tmp.ToString());
            }

            if (FennoDexApplication.Instance.Variables.TryGetValue("account", out tmp))
            {
                mutiContainer.Parameters.Add("account", tmp.ToString());
            }

            if (FennoDexApplication.Instance.Variables.TryGetValue("NickName", out tmp))
            {
                mutiContainer.Parameters.Add("NickName", tmp.ToString());
            }

            string versionName = PlayerPrefs.GetString("VersionName");
            mutiContainer.Parameters.Add("VersionName", versionName);

            



            // The endpoint is the root URL, or the "url" variable when set, which replaces it,
            // followed by the first server's path: a base of "A/" and a path of "b" give "A/b".
            DRootConfig rootConfig = FennoDexApplication.Instance.Config["DRootConfig"] as DRootConfig;
            string url = rootConfig.Url;
            if (FennoDexApplication.Instance.Variables.ContainsKey("url"))
            {
                url = (string)FennoDexApplication.Instance.Variables["url"];
            }
            url += rootConfig.Server[0].Url;


            WWW www = null;
            using(TMemoryBuffer requestStream =  new TMemoryBuffer())
            {

               
                TProtocol p = new TBinaryProtocol(requestStream);
                mutiContainer.Write(p);
                byte[] ccStream1 = requestStream.GetBuffer();
                

                // Giving WWW a body makes it send a POST; storing it in cItem lets FixedUpdate
                // start timing this batch.
                www = new WWW(url, ccStream1);
                cItem.www = www;
            }

            yield return www;

            // Done before any handling, so FixedUpdate stops timing the batch even if a handler
            // below throws.
            coroutineList.Remove(cItem);
           

            if (www.error == null && www.bytes.LongLength != 0)
            {
                byte[] resBytes = www.bytes;


                TProtocol tResProtocol = new TBinaryProtocol(new TMemoryBuffer(resBytes));
                CommonThriftContainer resContainer = new CommonThriftContainer();

                resContainer.Read(tResProtocol);


                String code = null;


                long timeStamp = resContainer.TimeStamp;
                // The server timestamp updates the application's global time before the code is
                // checked, so error responses set it too.
                FennoDexApplication.Instance.setGlobalTime(timeStamp);

                if (resContainer.Parameters.TryGetValue("code", out code))
                {
                    try
                    {
                        if (code.Equals("200"))

                        {
                            // With no payload, every request's callback still runs with
                            // ResponseData set to null.
                            if (resContainer.Data == null || resContainer.Data.Count == 0)
                            {
                                for (int i = 0; i < reqList.Count; i++)
                                {
                                    IRequest req = reqList[i];
                                    req.ResponseData = null;
                                    req.HandleMessage(req);
                                }
                            }
                            else
                            {
                                for (int j = 0; j < resContainer.Data.Count; j++)
                                {
                                    MessageWrapper wrapper = resContainer.Data[j];
                                    // A nested CommonThriftContainer is decoded and its code and
                                    // message raised as COMMON_ERROR; the batch's other wrappers
                                    // are still handled.
                                    if (wrapper.MsgTypeName.Contains("CommonThriftContainer"))
                                    {
                                        CommonThriftContainer cc = MessageUtil.getMessageData(wrapper) as CommonThriftContainer;

                                        FrameworkEvent e = new FrameworkEvent(FrameworkEventType.COMMON_ERROR);
                                        e.Param.Add("code", cc.Parameters["code"]);
                                        e.Param.Add("message", cc.Parameters["message"]);
                                        EventManager.Instance.pushEventAndExcute(e, FennoDexApplication.Instance.gameObject);
                                        UIManager.waiting.hide();
                                    }
                                    else
                                    {
                                        // A wrapper goes to the first request whose id equals its
                                        // type name, so when two requests share a type every
                                        // matching response reaches the first one, and a wrapper
                                        // with no match is dropped.
                                        for (int i = 0; i < reqList.Count; i++)
                                        {
                                            if (wrapper.MsgTypeName.Equals(reqList[i].getId()))
                                            {
                                                IRequest req = reqList[i];
                                                req.ResponseData = wrapper;
                                                if (req.HandleMessage != null)
                                                {
                                                    req.HandleMessage(req);
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            UIManager.waiting.hide();
                            string message = resContainer.Parameters["message"];
                            FrameworkEvent e = new FrameworkEvent(FrameworkEventType.COMMON_ERROR);
                            e.Param.Add("code", resContainer.Parameters["code"]);
                            e.Param.Add("message", resContainer.Parameters["message"]);
                            EventManager.Instance.pushEventAndExcute(e, FennoDexApplication.Instance.gameObject);
                        }
                    }
                    catch (Exception e)
                    {
                        UIManager.waiting.hide();
                        Logger.i(e.StackTrace + "\n" + e.StackTrace);
                    }

                }
                else
                {
                    // No code parameter at all: COMMON_ERROR is raised with an empty parameter
                    // set.
                    UIManager.waiting.hide();
                    IEvent e = new FrameworkEvent(FrameworkEventType.COMMON_ERROR);
                    EventManager.Instance.pushEventAndExcute(e, FennoDexApplication.Instance.gameObject);
                }

            }
            else
            {
                UIManager.waiting.hide();
                Logger.i(www.error);
            }
        }

        /// <summary>
        /// Sends a GET to req.Url; when RequestData is a non-empty string dictionary its pairs are
        /// appended unescaped, in enumeration order, e.g. a=1 and b=2 give Url?a=1&amp;b=2 once the
        /// trailing &amp; is removed.
        /// </summary>
        IEnumerator doFileRequest(IRequest req)
        {
            string url = req.Url;

            Dictionary<string, String> param = req.RequestData as Dictionary<string, String>;
            if (param != null && param.Keys.Count > 0)
            {
                url += "?";
                foreach (string key in param.Keys)
                {
                    url += key;
                    url += "=";
                    url += param[key];
                    url += "&";
                }
                url = url.Remove(url.LastIndexOf("&"));
            }

            WWW www = new WWW(url);

            yield return www;

            // On iPhone the body is gunzipped in 2048-byte chunks and the result is left
            // positioned after its last byte; on other platforms the stream wraps the raw bytes
            // from position 0.
            if (www.error == null && www.isDone)
            {
                MemoryStream re = null;
                if (www.bytes != null)
                {
                    re = new MemoryStream(www.bytes);
                    if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        GZipInputStream gzi = new GZipInputStream(new MemoryStream(www.bytes));
                        re = new MemoryStream();
                        int count;
                        byte[] data = new byte[2048];
                        while ((count = gzi.Read(data, 0, data.Length)) != 0)
                        {
                            re.Write(data, 0, count);
                        }
                    }
                }
                req.ResponseData = re;
                req.HandleMessage(req);
            }
            else
            {
                // A failed download is only logged; HandleMessage is not called.
                Logger.d("--------------HttpTransport::error");
                Logger.i(www.error);
            }
        }

        /// <summary>
        /// One in-flight batch: www is set once the POST starts, and timer sums fixed-step seconds
        /// toward the 200-second limit.
        /// </summary>
        class CoroutineItem
        {
            public WWW www;
            public List<IRequest> reqList;
            public object param;
            public Coroutine coroutine;
            public float timer;
        }
    }
}
