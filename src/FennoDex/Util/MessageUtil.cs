/*
 * Turns Thrift messages into objects. createRequestData builds an empty request of a given type.
 * The getMessageData overloads resolve a type from its name, instantiate it and fill it by reading
 * the body bytes with the Thrift binary protocol. getResponseData is the entry point for HTTP
 * requests: it unwraps the request's MessageWrapper first.
 */
using System;
using FennoDex.Network.Http.Request;
using Thrift.Protocol;
using Thrift.Transport;
using FennoDex.UI;
using com.fennodex.framework.message.common;
using System.IO;

namespace FennoDex.Util
{
	public class MessageUtil
	{
		public MessageUtil ()
		{
		}

		public static TBase createRequestData (Type dataType)
		{
			return Activator.CreateInstance (dataType) as TBase;
		}

		public static TBase getResponseData(IRequest req)
		{
			// A ResponseData that is not a MessageWrapper becomes null here, so the call returns
			// null.
			MessageWrapper msg = req.ResponseData as MessageWrapper;
			return getMessageData(msg);
		}
		
		public static TBase getMessageData(MessageWrapper wrapper)
		{
			if (null == wrapper)
			{
				return null;
			}
			
			// Type.GetType must resolve MsgTypeName. An unresolvable name gives null, which makes
			// Activator.CreateInstance throw.
			TBase msgData = Activator.CreateInstance(Type.GetType(wrapper.MsgTypeName)) as TBase;
			byte[] buffer = wrapper.MsgBody;
			Stream stream = new MemoryStream(buffer);
			// The body is read from an in-memory Thrift buffer, so the whole message must already
			// be in MsgBody.
			TProtocol protocol = new TBinaryProtocol(new TMemoryBuffer(buffer));
			msgData.Read(protocol);
			return msgData;
		}
		
		/// <summary>
		/// A null msgName returns null, but msgData is not checked.
		/// </summary>
		public static TBase getMessageData(string msgName, byte[] msgData)
		{
			if (null == msgName)
			{
				return null;
			}
			
			TBase msg = Activator.CreateInstance(Type.GetType(msgName)) as TBase;
			byte[] buffer = msgData;
			Stream stream = new MemoryStream(buffer);
			TProtocol protocol = new TBinaryProtocol(new TMemoryBuffer(buffer));
			msg.Read(protocol);
			return msg;
		}
	}
}
