/*
 * Lazily created singleton that downloads versioned resource files over HTTP and loads asset
 * bundles. checkVersion and checkPreLoadVersion read DRootConfig and queue each resource for the
 * current platform whose version stored in PlayerPrefs under "[res]"+name differs. They then
 * download the queue one file at a time through requestDownload and handleDownload, calling the
 * callback with an empty string when the queue drains. loadBundle loads bundles through
 * ResourceManagerImpl coroutines and records them in bundleDict, which loadFromBundle, getBundle
 * and unloadBundle read. Both checks share callback, url, downloadList and downloadSum, so a
 * second check started early appends to the same queue and replaces the callback.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Log;
using FennoDex.Util;

namespace FennoDex.Resource
{
	public class ResourceManager
	{
		public delegate void Callback (String ab);
		
		/// <summary>
		/// Component on a "_ResourceManager" GameObject that runs the load coroutines for this
		/// plain class.
		/// </summary>
		private ResourceManagerImpl impl;
		private Callback callback;
		private String func;

		private static ResourceManager _instance;
		
		/// <summary>
		/// Keyed by name with the ".unity3d" suffix; a non-null callback marks a load still in
		/// flight, and a null callback with ab set marks a loaded bundle.
		/// </summary>
		private Dictionary<String, BundleItem> bundleDict;
		/// <summary>
		/// The head of this list is the file currently being downloaded.
		/// </summary>
		private List<String> downloadList;
		/// <summary>
		/// Queue length when the last check finished queuing, used as the denominator in progress.
		/// </summary>
		private int downloadSum;
		private String url;
		
		/// <summary>
		/// Set by init to persistentDataPath + "/download/res/"; downloads are written here and
		/// "Activity.unity3d" is read from here.
		/// </summary>
		private static String localPath = null;

		public ResourceManager ()
		{
		}

		public static ResourceManager Instance {
			get {
				if (_instance == null) {
					// init runs before registration so the stored instance already has its
					// dictionaries and impl.
					_instance = new ResourceManager ();
					_instance.init ();
					FennoDexApplication.Instance.Singletons.Add("ResourceManager", _instance);
				}
				return _instance;
			}
		}
		
		public void printBundleCount ()
		{
			Logger.i("resource bundle count is " + bundleDict.Count);
		}

		public void checkVersion (Callback callback)
		{
			this.callback = callback;

			com.model.thrift.global.DRootConfig cfg = FennoDexApplication.Instance.Config["DRootConfig"] as com.model.thrift.global.DRootConfig;
			url = (String)FennoDexApplication.Instance.Variables["url"];
			
			string platform = string.Empty;
			// On any other platform this stays empty and matches only config entries whose
			// Platform is also empty.
			if(UnityEngine.Application.platform == RuntimePlatform.Android)
			{
				platform = "android";
			}else if(UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
			{
				platform = "ios";
			}else if(UnityEngine.Application.platform == RuntimePlatform.OSXEditor)
			{
				platform = "osx";
			}else if(UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
			{
				platform = "win";
			}
			
			for (int i = 0; i < cfg.Resource.Count; i++) {
				com.model.thrift.global.DRootConfigResource resource = cfg.Resource[i];
				string name = resource.Name;
				long verion = resource.Ver;
				bool pre = resource.Preload;
				
				// Only the first config entry's Url is appended, whether or not that entry is
				// queued, so requests go to the base url plus Resource[0].Url.
				if (i == 0) {
					url += resource.Url;
				}
				
				if(!pre && platform.Equals(resource.Platform))
				{
					// Example: stored 3 and Ver 3 skips the file; Ver 4, or no stored key, queues
					// it.
					if(PlayerPrefs.HasKey("[res]" + name))
					{
						int dbVer = PlayerPrefs.GetInt("[res]" + name);
						if(dbVer == verion)
						{
							continue;
						}
					}
					
					downloadList.Add (name);
				}
			}
			
			downloadSum = downloadList.Count;
			// Unlike checkPreLoadVersion, this branch leaves the callback stored after calling it.
			if (downloadList.Count == 0) {
				if (this.callback != null)
					this.callback (String.Empty);
			} else {
				// Only the head is requested; handleDownload dequeues it and starts the next, so
				// downloads run strictly one at a time.
				String resName = downloadList [0];
				requestDownload (resName);
			}
		}

		/// <summary>
		/// Same flow as checkVersion, but it queues only entries marked Preload.
		/// </summary>
		public void checkPreLoadVersion (Callback callback)
		{
			this.callback = callback;

			com.model.thrift.global.DRootConfig cfg = FennoDexApplication.Instance.Config["DRootConfig"] as com.model.thrift.global.DRootConfig;
			url = (String)FennoDexApplication.Instance.Variables["url"];
			
			string platform = string.Empty;
			if(UnityEngine.Application.platform == RuntimePlatform.Android)
			{
				platform = "android";
			}else if(UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
			{
				platform = "ios";
			}else if(UnityEngine.Application.platform == RuntimePlatform.OSXEditor)
			{
				platform = "osx";
			}else if(UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
			{
				platform = "win";
			}
			
			for (int i = 0; i < cfg.Resource.Count; i++) {
				com.model.thrift.global.DRootConfigResource resource = cfg.Resource[i];
				string name = resource.Name;
				long verion = resource.Ver;
				bool pre = resource.Preload;
				
				if (i == 0) {
					url += resource.Url;
				}
				
				if(pre && platform.Equals(resource.Platform))
				{
					if(PlayerPrefs.HasKey("[res]" + name))
					{
						int dbVer = PlayerPrefs.GetInt("[res]" + name);
						if(dbVer == verion)
						{
							continue;
						}
					}
					
					downloadList.Add (name);
				}
			}
			
			downloadSum = downloadList.Count;
			if (downloadList.Count == 0) {
				if (this.callback != null){
					this.callback (String.Empty);
					this.callback = null;
				}
			} else {
				String resName = downloadList [0];
				requestDownload (resName);
			}

		}
		
		public float progress ()
		{
			// Example: 4 queued and 1 left gives 1 - 1/4 = 0.75. With downloadSum 0 the float
			// division yields NaN.
			return 1.0f - 1.0f * downloadList.Count / downloadSum;
		}
		
		public void loadBundle (String bundle, Callback callback)
		{
			Logger.d("start load bundle " + bundle + " ....");
			if((Boolean)FennoDexApplication.Instance.Constant["load_from_local"])
			{
				// In the editor with load_from_local set, nothing is loaded; the callback gets the
				// name as passed, because loadFromBundle then reads from project assets.
				if(UnityEngine.Application.platform == RuntimePlatform.WindowsEditor || UnityEngine.Application.platform == RuntimePlatform.OSXEditor)
				{
					callback(bundle);
					return;
				}
			}
			if (!bundle.EndsWith (".unity3d")) {
				bundle += ".unity3d";
			}
			// Example: "ui/main" becomes "ui/main.unity3d"; if it is already loaded, the callback
			// gets "ui/main", the text before the first dot.
			if (bundleDict.ContainsKey (bundle) && bundleDict[bundle].callback==null) {
				callback (bundle.Split ('.') [0]);
				return;
			} else if (bundleDict.ContainsKey (bundle) && bundleDict[bundle].callback!=null) {
				// A request for a bundle still loading chains its callback onto the pending one,
				// so a single load serves every caller.
				bundleDict [bundle].callback += callback;
			} else {
				BundleItem item = new BundleItem();
				item.callback = callback;
				if (!bundle.Equals ("Activity.unity3d")) {
					// The entry is added before the load starts, which is what lets concurrent
					// requests find it and chain.
					bundleDict.Add (bundle, item);
					impl.loadFromStreamingAssets (bundle, (loaded) => handleFinished (bundle, loaded));
				} else {
					bundleDict.Add (bundle,item);
					
					// Only "Activity.unity3d" comes from the downloaded files under localPath;
					// every other bundle comes from StreamingAssets.
					byte[] buffer = FileUtil.loadFileAsBinary(localPath, bundle);
					Logger.d("loadFileAsBinary..." + localPath);
					if(buffer == null)
					{
						throw new Exception(bundle + " assetbundle is null");
					}
					impl.loadAssetBundle(bundle, buffer, (loaded) => handleFinished (bundle, loaded));
				}
			}
		}	
		public UnityEngine.Object loadFromBundle (String bundle, String asset)
		{
			//如果是加载的PC资源，直接从文件中加载资源
			if((Boolean)FennoDexApplication.Instance.Constant["load_from_local"])
			{
				if(UnityEngine.Application.platform == RuntimePlatform.WindowsEditor || UnityEngine.Application.platform == RuntimePlatform.OSXEditor)
				{
					// Editor path. Names without an extension get ".prefab", and ".lua" names get
					// ".txt" appended: "hero" becomes "hero.prefab" and "main.lua" becomes
					// "main.lua.txt", loaded from Assets/Export/Bundle/<bundle>/.
					if (asset == null || asset.Equals (String.Empty))
						return null;
					if (!asset.EndsWith (".prefab")) {
						if(!asset.EndsWith(".lua") && !asset.EndsWith(".txt"))
						{
							asset = asset + ".prefab";
						}
						else if(asset.EndsWith(".lua"))
						{
							asset = asset + ".txt";
						}
					}
					return Resources.LoadAssetAtPath("Assets/Export/Bundle/"+bundle + "/" + asset, typeof(UnityEngine.Object));
				}
				
			}
			
			Logger.d("loadFromBundle start");
			
			if (!bundle.EndsWith (".unity3d")) {
				bundle += ".unity3d";
			}
			if (!bundleDict.ContainsKey (bundle)) {
				Logger.d(bundle + " has not been loaded.");
				return null;
			}
			if (asset == null || asset.Equals (String.Empty))
				return null;
			// Bundle assets are looked up by bare name: "ui/panel/login.prefab" is reduced to
			// "login" by stripping the extension and then the directory part.
			if (asset.EndsWith (".prefab")) {
				asset = asset.Substring (0, asset.LastIndexOf ('.'));
			} else if (asset.EndsWith (".txt")) {
				asset = asset.Substring (0, asset.LastIndexOf ('.'));
			}
			
			if (asset.LastIndexOf ('/') != -1) {
				asset = asset.Substring (asset.LastIndexOf ('/') + 1);	
			}
			
			if (!bundleDict[bundle].ab.Contains (asset)) {
				Logger.d(asset + " is not in bundle of " + bundle);
				return null;
			}
			Logger.d("this.bundleDict [bundle].ab.Load : " + asset);
			return bundleDict [bundle].ab.Load (asset);
		}
		
		public UnityEngine.Object loadFromDefault (String asset)
		{
			return Resources.Load (asset);
		}
		
		public void DestroyObject (UnityEngine.Object obj)
		{
			UnityEngine.Object.Destroy (obj);
		}

		public AssetBundle getBundle (String bundle)
		{
			if (!bundle.EndsWith (".unity3d")) {
				bundle += ".unity3d";
			}
			if (bundleDict.ContainsKey (bundle)) {
				// A bundle still loading has an entry whose ab has not been assigned yet.
				return bundleDict [bundle].ab;
			}

			return null;
		}

		public void unloadAsset (UnityEngine.Object asset)
		{
			Resources.UnloadAsset (asset);
		}

		public void unloadBundle (String bundle)
		{
			if (!bundle.EndsWith (".unity3d")) {
				bundle += ".unity3d";
			}
			if (bundleDict.ContainsKey (bundle)) {
				Logger.d ("unload bundle " + bundle);
				// Unload(true) also destroys objects already loaded from the bundle, and removing
				// the entry lets a later loadBundle load it afresh.
				bundleDict [bundle].ab.Unload (true);
				bundleDict.Remove (bundle);
			}
		}
		
		protected void init ()
		{
			localPath = UnityEngine.Application.persistentDataPath + "/download/res/";
			// The impl check keeps the GameObject and collections from being created more than
			// once.
			if (impl == null) {
				GameObject implObject = new GameObject ("_ResourceManager");
				impl = implObject.AddComponent<ResourceManagerImpl> ();
				bundleDict = new Dictionary<String, BundleItem>();
				downloadList = new List<String>();
			}
		}
		
		private void requestDownload (String resName)
		{
			FileRequest req = FileRequest.createInstance ();
			req.Url = url;
			Dictionary<String, String> data = req.RequestData as Dictionary<String, String>;
			data.Add ("resName", resName);
			// The request sends resName plus a platform field; on other platforms the platform
			// field is omitted.
			if(UnityEngine.Application.platform == RuntimePlatform.Android)
			{
				data.Add ("platform", "android");
			}
			else if(UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
			{
				data.Add ("platform", "ios");
			}else if(UnityEngine.Application.platform == RuntimePlatform.OSXEditor)
			{
				data.Add ("platform", "osx");
			}else if(UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
			{
				data.Add ("platform", "win");
			}
			
			
			req.HandleMessage = new RequestCallback (handleDownload);
			HttpTransport.Instance.post (req);
		}

		/// <summary>
		/// A failed download drops the name from the queue; its stored version is not updated, so a
		/// later check queues it again.
		/// </summary>
		private void handleDownload (IRequest req)
		{
			if (req.ResponseData != null) {
				System.IO.MemoryStream content = req.ResponseData as System.IO.MemoryStream;
				Dictionary<String, String> data = req.RequestData as Dictionary<String, String>;
				String resName = data ["resName"];
				// The file is written under localPath, named after resName, before its version is
				// recorded.
				FileUtil.CreateBinaryFile (localPath, resName, content.ToArray ());
				com.model.thrift.global.DRootConfig cfg = FennoDexApplication.Instance.Config["DRootConfig"] as com.model.thrift.global.DRootConfig;
				string platform = string.Empty;
				if(UnityEngine.Application.platform == RuntimePlatform.Android)
				{
					platform = "android";
				}else if(UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
				{
					platform = "ios";
				}else if(UnityEngine.Application.platform == RuntimePlatform.OSXEditor)
				{
					platform = "osx";
				}else if(UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
				{
					platform = "win";
				}
				for (int i = 0; i < cfg.Resource.Count; i++) {
					com.model.thrift.global.DRootConfigResource resource = cfg.Resource[i];
					// The version is saved and the name dequeued only when a config entry for this
					// name and platform is found.
					if (resName.Equals (resource.Name) && platform.Equals (resource.Platform)) {
						long verion = resource.Ver;
						// PlayerPrefs stores ints, so the long version is narrowed here.
						PlayerPrefs.SetInt ("[res]" + resName, (int)verion);
						downloadList.Remove (resName);
						break;
					}
				}
			} else {
				Logger.e ("resource content is empty.");
				Dictionary<String, String> failed = req.RequestData as Dictionary<String, String>;
				downloadList.Remove (failed ["resName"]);
			}
			
			if (downloadList.Count == 0) {
				Logger.d ("download resource finish.");
				if (callback != null) {
					callback(String.Empty);
					// Cleared so a later empty queue cannot fire the same callback twice.
					callback = null;
				}
			} else {
				String resName = downloadList [0];
				requestDownload (resName);
			}
			
		}
		
		/// <summary>
		/// Resolves the pending entry by the requested file name when the load yields no bundle.
		/// </summary>
		private void handleFinished (String bundle, AssetBundle ab)
		{
			if (ab == null) {
				Logger.e (bundle + " resource load failed.");
				BundleItem failed;
				// Removing the entry lets a later loadBundle retry, and every chained callback
				// receives an empty string.
				if (bundleDict.TryGetValue (bundle, out failed)) {
					bundleDict.Remove (bundle);
					if (failed.callback != null) {
						failed.callback (String.Empty);
						failed.callback = null;
					}
				}
				return;
			}
			handleFinished (ab);
		}

		private void handleFinished (AssetBundle ab)
		{
			Logger.d (ab.name + "resource load finish.");
			
			BundleItem item;
			// The lookup relies on ResourceManagerImpl having set the bundle's name to the
			// requested file name.
			bundleDict.TryGetValue(ab.name, out item);
			
			if (item.callback != null) {
				if (ab == null) {
					bundleDict.Remove (ab.name);
					item.callback (String.Empty);
					item.callback = null;
					return;
				}
				item.ab = ab;
				// Every chained caller gets the name before the first dot, and clearing the
				// callback marks the entry as loaded.
				item.callback (ab.name.Split ('.') [0]);
				item.callback = null;
			} else {
				// A bundle that arrives with no pending callback is unloaded and its entry
				// removed.
				unloadBundle(ab.name);
			}
		}

	}
}
