/*
 * Sends a binary request body by synchronous HTTP POST, unzips the gzip response, decodes it as a
 * Thrift CommonThriftContainer and passes the decoded messages to the caller's handler. When the
 * container's "code" parameter is "200", the handler is called once per wrapped message, or once
 * with null when there is no data. Any other code, a missing code, or an exception while
 * dispatching ends with a call with null. The caller blocks on this method for the whole round
 * trip, with a 20-second request timeout.
 */
using System.IO;
using System.Net;
using FennoDex.Application;
using FennoDex.Log;
using com.model.thrift.global;
using Thrift.Protocol;
using Thrift.Transport;
using com.fennodex.framework.message.common;
using FennoDex.Util;
using ICSharpCode.SharpZipLib.GZip;


namespace FennoDex.Network.Http
{
/// <summary>
/// Http utils.
/// </summary>
public class HttpUtils
{
		/// <summary>
		/// Every failure path below calls the handler with null, so a handler must accept null and
		/// treat it as a failed request.
		/// </summary>
		public delegate void HandleMessage(Thrift.Protocol.TBase msg);
		public static void PostHttp(string url, byte[] body ,HandleMessage handler)
		{ 
				HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
				httpWebRequest.Method = "POST"; 
				httpWebRequest.Timeout = 20000; 
				httpWebRequest.ContentType = "application/x-www-form-urlencoded"; 
				httpWebRequest.ContentLength = body.Length; 
				Stream reqStream = httpWebRequest.GetRequestStream(); 
				reqStream.Write(body, 0, body.Length); 
				
				HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse(); 
				System.IO.Stream resStream=httpResponse.GetResponseStream();

				MemoryStream ms = null;

				// The response body is always read as gzip. Failures while reading or unzipping
				// happen before the try below, so they reach the caller instead of the handler.
				GZipInputStream gzip = new GZipInputStream(resStream);
				ms=new MemoryStream();
				byte[] bs=new byte[1024];
				int i=0;
				while((i=gzip.Read(bs,0,bs.Length))!=0){ 
						ms.Write(bs,0,i);
				}
				ms.Seek(0,SeekOrigin.Begin);
				// GetBuffer returns the whole backing array, which can be longer than the bytes
				// written. The binary reader stops at the end of the container struct, so any
				// extra bytes are not read.
				TProtocol proto1 = new TBinaryProtocol(new TMemoryBuffer(ms.GetBuffer()));
				CommonThriftContainer container = new CommonThriftContainer();
				container.Read(proto1);

				string code;
				
				if(container.Parameters.TryGetValue("code",out code))
				{
						// Exceptions from decoding a wrapper, or from the handler itself, are
						// caught below. The handler may therefore have received earlier messages
						// and then receive one more call with null.
						try
						{
								if(code.Equals("200"))
								{
										
										if(container.Data == null || container.Data.Count == 0)
										{
												handler(null);
										}
										else
										{
												for (int i1 = 0; i1 < container.Data.Count; i1++)
												{
														MessageWrapper wrapper = container.Data[i1];		
														// A nested container carries its own code and
														// message and is only logged, not passed on. If
														// every item is such an error report, the handler is
														// never called.
														if(wrapper.MsgTypeName.Contains("CommonThriftContainer"))
														{
																CommonThriftContainer cf = MessageUtil.getMessageData(wrapper) as CommonThriftContainer;
																Logger.e("error code : "+cf.Parameters["code"]+" message : "+cf.Parameters["message"]);
														}
														else
														{
																TBase data = MessageUtil.getMessageData(wrapper);
																handler(data);
														}
												}
										}
									
								}
								else
								{
										Logger.e("error code : "+container.Parameters["code"]+" message : "+container.Parameters["message"]);
										handler(null);
								}
						}
						catch(System.Exception e)
						{
								Logger.e(e.Message+"\n"+e.StackTrace);
								handler(null);
						}
				}
				else
				{
						Logger.e("error code : unknown , message : null");
						handler(null);
				}

				// 资源关闭
				httpResponse.Close();
				resStream.Close();
				gzip.Close();
				ms.Close();
			 
				httpWebRequest.Abort();
				httpResponse.Close();
		}
}
}
