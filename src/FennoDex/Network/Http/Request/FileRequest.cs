/*
 * A request the transport sends as a plain GET; createInstance starts it with an empty string
 * dictionary for query parameters and an empty response stream, which a successful download
 * replaces.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Thrift.Protocol;
using FennoDex.Util;

namespace FennoDex.Network.Http.Request
{
    public class FileRequest : AbstractRequest
    {
        public FileRequest()
            :base()
        {

        }

        public static FileRequest createInstance()
        {
            FileRequest request = new FileRequest();
            request.RequestData = new Dictionary<string, string>();
            request.ResponseData = new MemoryStream();
            return request;
        }
    }
}
