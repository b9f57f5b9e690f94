/*
 * A Thrift message request: createInstance uses the message type's full name as the id the
 * transport matches responses against and builds the payload through MessageUtil, and
 * getMessageData decodes the response through MessageUtil.
 */
using System;
using Thrift.Protocol;
using UnityEngine;
using FennoDex.Application;
using com.fennodex.framework.message.common;
using FennoDex.Util;


namespace FennoDex.Network.Http.Request
{
    public class HttpRequest:AbstractRequest
    {
        public static HttpRequest createInstance(Type msgType)
        {
            HttpRequest request = new HttpRequest();
            request.id = msgType.FullName;
            request.RequestData = MessageUtil.createRequestData(msgType);
            return request;
           
        }

        public TBase getMessageData()
        {
            return MessageUtil.getResponseData(this);
        }
    }
}
