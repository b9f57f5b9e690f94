/*
 * Base for file loaders chosen by extension. The static load and loadFromLocal turn the last dot
 * segment of a file name into a class name and create that class by reflection; for example,
 * "cfg.json" gives "JsonLoader". load posts an HTTP file request, and the response handler writes
 * the bytes under persistentDataPath/download/. It then parses them through loadFromFile, or
 * through loadFromStream for ".xml", and finally calls the callback with the file name. Subclasses
 * override only the two parse hooks.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Log;
using FennoDex.Util;
using FennoDex.Network.Http;
using System.IO;
namespace FennoDex.Loader{
	/*
	 * 加载文件，然后执行脚本
	 */
	public abstract class BaseLoader : ILoader{
		protected Callback callback;
		protected string luaFunc;
		protected string url;
		protected string fileName;
		//通过FennoDex的Network的机制加载文件
		public void loadByFramework(string path,string fileName,Callback callback){
			// The request state lives in instance fields, so each request needs its own loader,
			// which load creates.
			this.callback = callback;
			url = path;
			this.fileName = fileName;
			
			Network.Http.Request.FileRequest req = Network.Http.Request.FileRequest.createInstance();
			req.Url = path;
			Dictionary<string,string> ht = req.RequestData as Dictionary<string,string>;
			ht.Add("fileName" , fileName);
			req.HandleMessage = hanleMessage;
			HttpTransport.Instance.post(req);
		}
		
		private void hanleMessage(Network.Http.Request.IRequest req)
		{
			// A null response only logs an error; the callback is not invoked, so the caller is
			// never notified.
			if(req.ResponseData != null){
				using(MemoryStream ms = req.ResponseData as MemoryStream){
					if(!fileName.EndsWith(".xml")){
						//save to disk
						byte[] fileContent = ms.ToArray();
						FileUtil.CreateBinaryFile(UnityEngine.Application.persistentDataPath + "/download/" , fileName , fileContent);
						loadFromFile(UnityEngine.Application.persistentDataPath + "/download/",fileName);
						if(callback != null){
							callback(fileName);
						}
					}else{
						byte[] fileContent = ms.ToArray();
						//save to disk
						FileUtil.CreateBinaryFile(UnityEngine.Application.persistentDataPath + "/download/" , fileName , fileContent);
						using(MemoryStream ms2 = new MemoryStream(fileContent)){
							loadFromStream(ms2);
						}
						if(callback != null){
							callback(fileName);
						}
					}
				}
			}else
			{
				Logger.e("config file content is empty.");
				return;
			}
		}
		//执行脚本
		public virtual void loadFromFile(string path, string file){}
		//load from stream
		public virtual void loadFromStream(Stream stream){}
		//load from local storage
		public static ILoader loadFromLocal(string fileName){
			string[] ps = fileName.Split('.');
			ILoader loader = null;
			// Type.GetType with a name lacking an assembly qualifier searches only the calling
			// assembly and mscorlib; the loaders shown here sit in the global namespace, which
			// matches the bare name.
			string clazzName = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(ps[ps.Length-1])+"Loader";
			loader = Activator.CreateInstance(Type.GetType(clazzName)) as ILoader;
			loader.loadFromFile(UnityEngine.Application.persistentDataPath + "/download/" , fileName);
			return loader;
		}
		//通过FennoDex的Network的机制加载文件
		public static ILoader load(string path,string fileName,Callback callback){
			string[] ps = fileName.Split('.');
			ILoader loader = null;
			string clazzName = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(ps[ps.Length-1])+"Loader";
			loader = Activator.CreateInstance(Type.GetType(clazzName)) as ILoader;
			loader.loadByFramework(path,fileName,callback);
			return loader;
		}
		
	}
}
