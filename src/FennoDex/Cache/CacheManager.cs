/*
 * Pools instantiated GameObjects per bundle and asset name so they can be hidden and reused
 * instead of destroyed. loadGameObject takes an idle entry from the front of the matching list or
 * instantiates a new one. unloadGameObject resets the entry's Cacheable components, parents it
 * under the cache anchor, hides it and moves it back to the front. FixedUpdate destroys idle
 * entries older than 30 * 1000 time units. The "RA" asset is served only from a separate list of
 * preloaded instances filled by preloadRoleAvator. That method parents its instances under the
 * anchor field, which stays null until Start has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Resource;
using FennoDex.Loader;
using FennoDex.Util;
using FennoDex.Application;
namespace FennoDex.Cache{
	/// <summary>
	/// Each list keeps idle entries at the front and in-use entries behind them: releases go to the
	/// front and new or handed-out entries go to the back. That is why lookups only inspect First.
	/// </summary>
	public class CacheManager : MonoBehaviour{
		// 根据asset name索取cache物件
		private static Dictionary<string,Dictionary<string,LinkedList<CacheObject>>> cacheMap = 
			new Dictionary<string, Dictionary<string, LinkedList<CacheObject>>>();
		//角色专用Cache
		private static LinkedList<CacheObject> cachRole = new LinkedList<CacheObject>();
		
		/// <summary>
		/// Assigned in Start; any object parented to it before then ends up at the scene root.
		/// </summary>
		private static Transform cacheAnchor;
		//目前看到的地址
		public static Transform CacheAnchor {
			// Falls back to a scene search for the object named "Cache" without storing the
			// result, so every call made before Start repeats the search.
			get {
				if(cacheAnchor != null){
					return cacheAnchor;
				}
				return GameObject.Find("Cache").transform;
			}
		}
		
		/// <summary>
		/// Set before the loop runs, so a failed bundle load still blocks every later preload
		/// attempt.
		/// </summary>
		private static bool preload = false;
		//预载角色模板
		public static void preloadRoleAvator(){
			if(preload) return;
			preload = true;
			// Only registers an empty "Global" bundle map; the role instances themselves go into
			// cachRole.
			if(!cacheMap.ContainsKey("Global")){
				Dictionary<string,LinkedList<CacheObject>> m = new Dictionary<string, LinkedList<CacheObject>> ();
				cacheMap.Add("Global" , m);
			}
			for(int i = 0;i < 30;i++){
				UnityEngine.Object pObj = ResourceManager.Instance.loadFromBundle ("Global", "RA");
				// Stops early if the "RA" asset cannot be loaded, keeping any instances already
				// created, so the role list may hold fewer than 30 entries.
				if (pObj == null) {
					return;
				}
				GameObject ra = UnityEngine.Object.Instantiate (pObj) as GameObject;
				ra.name = "RA";
				//对象放到标准位置
				ra.transform.parent = cacheAnchor;
				//激活
				ra.SetActive(false);
				Cacheable[] controllers = ra.GetComponents<Cacheable>();
				CacheObject co = new CacheObject();
				co.obj = ra;
				co.timeStamp = FennoDexApplication.Instance.getLocalTime();
				co.inUse = false;
				co.controllers = controllers;
				cachRole.AddLast(co);
				//方便复用  执行一次init
				ra.GetComponent<RoleAvatorController>().init();
			}
			
		}
		
		/// <summary>
		/// Returns an active, unparented instance marked in use, or null when the asset fails to
		/// load or, for "RA", when no preloaded instance is idle. The bundle map and asset list are
		/// created first, even when nothing is returned.
		/// </summary>
		public static GameObject loadGameObject(string bundle,string asset){
			LinkedList<CacheObject> q = null;
			//已经载入的asset
			if (cacheMap.ContainsKey(bundle)) {
				Dictionary<string,LinkedList<CacheObject>> m = cacheMap[bundle];
				if(m.ContainsKey(asset)){
					q = m[asset];
				}else{
					q = new LinkedList<CacheObject>();
					m.Add(asset , q);
				}
			}else{
				Dictionary<string,LinkedList<CacheObject>> m = new Dictionary<string, LinkedList<CacheObject>> ();
				cacheMap.Add(bundle , m);
				q = new LinkedList<CacheObject>();
				m.Add(asset , q);
			}
			GameObject obj = null;
			//还在cache里的
			if(q.Count != 0 && ! q.First.Value.inUse ){
				// The idle head moves to the tail so the next idle entry, if there is one, becomes
				// First.
				CacheObject co = q.First.Value;
				co.obj.transform.parent = null;
				co.obj.SetActive(true);
				co.inUse = true;
				co.timeStamp = FennoDexApplication.Instance.getLocalTime();
				q.AddLast(co);
				q.RemoveFirst();
				obj = co.obj;
				
			}else{
				//RoleAvator特殊处理
				if(asset.Equals("RA") ){
					//查看cache是否空闲
					if( cachRole.First != null && !cachRole.First.Value.inUse ){
						// RA instances are never instantiated on demand; once every preloaded
						// instance is in use, the caller gets null.
						CacheObject co = cachRole.First.Value;
						co.obj.transform.parent = null;
						co.obj.SetActive(true);
						co.inUse = true;
						co.timeStamp = FennoDexApplication.Instance.getLocalTime();
						cachRole.AddLast(co);
						cachRole.RemoveFirst();
						obj = co.obj;
						
					}else{
						//cache忙,返回null
						return null;
					}
					//新载入的asset
				}else{
					// Any other asset is instantiated fresh and appended already marked in use; it
					// becomes reusable only after unloadGameObject releases it.
					UnityEngine.Object pObj = ResourceManager.Instance.loadFromBundle(bundle,asset);
					if( pObj == null){
						return null;
					}
					obj = UnityEngine.Object.Instantiate(pObj) as GameObject;
					CacheObject co = new CacheObject();
					co.obj = obj;
					co.timeStamp = FennoDexApplication.Instance.getLocalTime();
					co.inUse = true;
					Cacheable[] controllers =  obj.GetComponents<Cacheable>();
					co.controllers = controllers;
					q.AddLast(co);
				}
			}
			
			return obj;
		}
		
		/// <summary>
		/// Matches obj by reference, and an object that is not in the matching list is ignored. The
		/// loop breaks right after moving the entry because the list has been modified during
		/// enumeration.
		/// </summary>
		public static void unloadGameObject(string bundle,string asset,GameObject obj){
			
			//RoleAvator
			if( asset.Equals("RA")){
				foreach(CacheObject co in cachRole){
					if(co.obj == obj){
						co.inUse = false;
						//执行reset
						for(int i = 0;i < co.controllers.Length;i++){
							// Each Cacheable component is reset before the object is hidden, so a
							// reused object starts from its post-init state.
							co.controllers[i].reset();
						}
						co.obj.transform.parent = cacheAnchor;
						//隐藏
						co.obj.SetActive(false);
						// Moving the entry to the front lets the next loadGameObject for this
						// asset pick it first.
						cachRole.Remove(co);
						cachRole.AddFirst(co);
						break;
					}
				}
			}else{
				Dictionary<string,LinkedList<CacheObject>> m;
				LinkedList<CacheObject> q;
				if(cacheMap.TryGetValue(bundle,out m) && m.TryGetValue(asset,out q)){
					foreach(CacheObject co in q){
						if(co.obj == obj){
							co.inUse = false;
							//执行reset
							for(int i = 0;i < co.controllers.Length;i++){
								co.controllers[i].reset();
							}
							co.obj.transform.parent = cacheAnchor;
							//隐藏
							co.obj.SetActive(false);
							q.Remove(co);
							q.AddFirst(co);
							break;
						}
					}
				}
			}
			
		}
		
		//卸载所有资源
		public static void unloadBundleSets(){
			// Destroys every pooled object, including ones still in use, but leaves the role list
			// untouched.
			foreach(Dictionary<string,LinkedList<CacheObject>> m in cacheMap.Values){
				foreach(LinkedList<CacheObject> q in m.Values){
					foreach(CacheObject co in q){
						UnityEngine.Object.Destroy(co.obj);
					}
					q.Clear();
				}
			}
			cacheMap.Clear();
		}
		//卸载一个资源集合
		public static void unloadBundleSet(string bundle){
			// Works like unloadBundleSets for a single bundle; unknown bundle names are ignored.
			Dictionary<string,LinkedList<CacheObject>> m;
			if(cacheMap.TryGetValue(bundle,out m)){
				foreach(LinkedList<CacheObject> q in m.Values){
					foreach(CacheObject co in q){
						UnityEngine.Object.Destroy(co.obj);
					}
					q.Clear();
				}
				cacheMap.Remove(bundle);
			}
		}
		
		public static void onReceiveMemoryWarnning(){

		}
		
		protected void Start(){
			cacheAnchor = GameObject.Find("Cache").transform;
		}
		//检查cache对象，决定是否清除，或者执行reset操作
		//类似独立进程
		protected void FixedUpdate(){
			#region cache清理工作
			// Only cacheMap is scanned, so preloaded role instances never expire. Age counts from
			// the timestamp set when an entry was created or last handed out, not from its
			// release. For example, an object handed out at 10 000 and released at 50 000 is
			// destroyed on the first tick after release.
			foreach(Dictionary<string,LinkedList<CacheObject>> m in cacheMap.Values){
				foreach(LinkedList<CacheObject> q in m.Values){
					LinkedList<CacheObject>.Enumerator e = q.GetEnumerator();
					// Matches are collected first and removed after enumeration, because a
					// LinkedList cannot be changed while it is being enumerated.
					List<CacheObject> del = new List<CacheObject>();
					while(e.MoveNext()){
						CacheObject co = e.Current;
						if(!co.inUse && FennoDexApplication.Instance.getLocalTime() - co.timeStamp > (long)30*1000){
							UnityEngine.Object.Destroy(co.obj);
							co.obj = null;
							del.Add(co);
						}
					}
					if(del.Count != 0){
						for(int i = 0;i < del.Count;i++){
							q.Remove(del[i]);
						}
					}
				}
			}
			#endregion
			
		}
		
		/// <summary>
		/// Destroys the objects in both the bundle map and the role list. cacheMap keeps its bundle
		/// and asset keys with empty lists, and the preload flag stays set.
		/// </summary>
		protected void OnDestroy(){
			//卸载所有资源
			foreach(Dictionary<string,LinkedList<CacheObject>> m in cacheMap.Values){
				foreach(LinkedList<CacheObject> q in m.Values){
					foreach(CacheObject co in q){
						UnityEngine.Object.Destroy(co.obj);
					}
					q.Clear();
				}
			}
			foreach(CacheObject co in cachRole){
				UnityEngine.Object.Destroy(co.obj);
			}
			cachRole.Clear();
		}
		
		/// <summary>
		/// Searches only cacheMap, so preloaded role instances report false.
		/// </summary>
		public static bool isCacheObject(GameObject obj)
		{
			foreach(Dictionary<string, LinkedList<CacheObject>> m in cacheMap.Values){
				foreach(LinkedList<CacheObject> q in m.Values){
					foreach(CacheObject co in q){
						if(co.obj == obj) return true;
					}
				}
			}
			return false;
		}
	}
}
