/*
 * HTTP request contract: a URL, read-only request data, settable response data, an identifier, and
 * a callback that receives the request.
 */
using UnityEngine;
using LitJson;

namespace FennoDex.Network.Http.Request
{
    /**
     * 请求回调函数
     */
    public delegate void RequestCallback(IRequest req);

    /**
     * Request接口
     */
    public interface IRequest
    {
        RequestCallback HandleMessage { get; set;}
		
        string Url { get; set;}

        object RequestData { get;}

        object ResponseData { get; set;}
		
        string getId();
    }
}
