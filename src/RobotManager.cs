/*
 * Unity behaviour that boots the robot test. Start downloads the root config. rootCallback loads
 * each listed config from local storage when the version stored in PlayerPrefs matches, and
 * otherwise queues and downloads it. configCallback records the new version and removes the file
 * from the pending list. When nothing is pending, startSystem creates groupNum groups of groupSize
 * robots each and starts their threads; OnDestroy interrupts them.
 */
using System.Threading;
using System.Collections.Generic;
using FennoDex.Loader;
using FennoDex.Log;
using FennoDex.Util;
using FennoDex.Application;
using UnityEngine;
using Thrift.Transport;
using com.model.thrift.global;

/// <summary>
/// Robot manager.
/// </summary>
public class RobotManager : MonoBehaviour 
{
		public string[] components;
		private bool inited = false;
		public int groupNum = 10;
		public int groupSize = 1;
		private List<Group> groupList = new List<Group>();

		public RobotManager ()
		{

		}
		/// <summary>
		/// The launch IP.
		/// </summary>
		public static string launchIP = "http://203.0.113.10:8080/master/entry/file/service/config/downloadRoot";
		/// <summary>
		/// Interlocked.Increment returns the new value, so the first robot gets 101, the second
		/// 102, and so on, with no repeats across threads.
		/// </summary>
		private static int num = 100;
		public static int getNextNum()
		{
				return Interlocked.Increment(ref num);
		}
		// Use this for initialization
		void Start () 
		{
				//加载资源，加载配置
				BaseLoader.load(launchIP,"com.model.thrift.global.DRootConfig.bin",this.rootCallback);
				
		}

		void OnDestroy ()
		{
				for (int i=0; i<groupList.Count; ++i)
				{
						Group group = groupList[i];
						group.stop();
				}
		}
	
		private List<string> downloadList = new List<string>();
		/// <summary>
		/// 下载资源配置表回调
		/// </summary>
		/// <param name="fileName">File name.</param>
		private void rootCallback(string fileName){
				DRootConfig root = FennoDexApplication.Instance.Config["DRootConfig"] as DRootConfig;
				for(int i=0;i<root.Text.Count;i++){
						DRootConfigText text = root.Text[i];
						string name = text.Name;
						long ver = text.Ver;
						if (PlayerPrefs.HasKey(name))
						{
								int v = PlayerPrefs.GetInt(name);
								if (v == ver)
								{
										BaseLoader.loadFromLocal (name) ;
										continue;
								}
						}
						string download = text.Name;
						downloadList.Add(download);
						//无缓存重新下载资源
						string configUrl=root.Url+text.Url;
						BaseLoader.load(configUrl,text.Name,this.configCallback);
				}
				// When every config was already cached, no download callback will arrive, so the
				// system has to start here.
				if(downloadList.Count == 0)
				{
						this.startSystem();
				}
		}
		/// <summary>
		/// 资源配置表下载完成回调
		/// </summary>
		/// <param name="fileName">File name.</param>
		private void configCallback(string fileName){
				DRootConfig root = FennoDexApplication.Instance.Config["DRootConfig"] as DRootConfig;
				List<DRootConfigText> textList = root.Text;
				for (int i=0; i<textList.Count; ++i)
				{
						DRootConfigText item = textList[i];
						if (item.Name.Equals(fileName))
						{
								// The stored version is what rootCallback compares on the next
								// launch to decide whether to skip the download.
								PlayerPrefs.SetInt(fileName, (int)item.Ver);
								break;
						}
				}
				// startSystem runs when the last pending name is removed. A callback for a name
				// not in the list leaves the count unchanged.
				downloadList.Remove(fileName);
				if(downloadList.Count == 0)
				{
						this.startSystem();
				}
		}
		/// <summary>
		/// 资源配置下载完成开始系统
		/// </summary>
		private void startSystem(){
				this.inited = true;
				for (int i=0; i<groupNum; ++i)
				{
						Group group = new Group(groupSize, components);
						group.start();
						groupList.Add(group);
				}
		}
}
