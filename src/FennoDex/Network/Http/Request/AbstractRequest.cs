/*
 * Base request holding a URL, a callback, request and response payloads and an id; the transport
 * reads RequestData before sending and sets ResponseData before calling HandleMessage. The id is
 * matched against response message type names; HttpRequest sets it, FileRequest leaves it null.
 */
namespace FennoDex.Network.Http.Request
{
    public abstract class AbstractRequest : IRequest
    {
        private RequestCallback _handleMessage;
        protected string id;
        private string _url;
        public object _reqData;
        private object _resData;
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public RequestCallback HandleMessage
        {
            get { return _handleMessage; }
            set { _handleMessage = value; }
        }

        public object RequestData
        {
            get { return _reqData; }
            set { _reqData = value; }
        }

        public object ResponseData
        {
            get { return _resData; }
            set { _resData = value; }
        }




        public string getId()
        {
            return id;
        }

        
    }
}
