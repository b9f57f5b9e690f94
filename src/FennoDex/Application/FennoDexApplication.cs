/*
 * Scene-wide hub component. Awake stores the instance behind the static Instance property and
 * registers a log callback. The component holds lazily created dictionaries for config, constants,
 * variables and singletons. Update drains a queue of deferred delegates, up to five per frame, and
 * calls the native quit on Escape; FixedUpdate rebuilds LuaUtil's sort table when flagged. The
 * static spec helpers read typed tables from Config["spec"], first by short type name, then by
 * item id. Server time is kept as an offset from the local clock.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FennoDex.Log;
using FennoDex.Util;

namespace FennoDex.Application
{
    /// <summary>
    /// 游戏应用，管理游戏及其资源等。是整个游戏的核心类。
    /// </summary>
    public class FennoDexApplication : MonoBehaviour
    {
		public delegate void EXECUTE();
		/// <summary>
		/// Per-frame budget for ExecutableStack; Update spends it and then restores it to 5.
		/// </summary>
		private int num=5;
		/// <summary>
		/// Update drains the queue only while this is 0; nothing here changes it.
		/// </summary>
		private int times=0;

        /// <summary>
        /// Queued unit of work; Update only calls func and never reads id.
        /// </summary>
        public class FrameExcutable
        {
            public int id;
            public EXECUTE func;
        }

        private static FennoDexApplication _instance = null;

        public FennoDexApplication()			
		{
		}

        public void applicationDidReceiveMemoryWarning()
        {

        }



        private Dictionary<string, object> _variables;
        private Dictionary<string, object> _constant;
        private Dictionary<string, object> _config;
        private Dictionary<string, object> _singletons;
        /// <summary>
        /// Consumed from the front by Update.
        /// </summary>
        private LinkedList<FrameExcutable> _stack = new LinkedList<FrameExcutable>();
		private long _serverTime;//服务器断开链接时间
		private long _timeSpan;//断开链接后时间增量

        public LinkedList<FrameExcutable> ExecutableStack
        {
            get
            {
                return _stack;
            }
        }

        void Awake()
        {
            // A second instance's Awake replaces the one stored here.
            _instance = this;

            _instance.init();

        }

        public void clearExecutableStack()
        {
            ExecutableStack.Clear();
        }

        void Update()
        {
            // 游戏初始化完成后的执行队列
			if(times==0){
				// With eight queued items, five run this frame and three the next; each item is
				// removed only after its call returns.
				while(ExecutableStack.Count!=0 && num>0){
					FrameExcutable f=ExecutableStack.First.Value;
					f.func();
					ExecutableStack.RemoveFirst();
					num--;
				}
				num=5;
			}

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Logger.i("Escape key was pressed!");
                K0.Native.NativeCaller.quit();
            }
        }

        void FixedUpdate()
        {
			if (LuaUtil.needUpdateSortTable)
            {
				LuaUtil.updateSortTable();
            }
        }

        public void releaseResource()
        {
            // Asks Unity to unload unreferenced assets, then forces a managed garbage collection.
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }


        /// <summary>
        /// FennoDexApplication实例
        /// </summary>
        public static FennoDexApplication Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Uses the type name after the last dot, so ISkill in com.model.bean.game.spec gives table
        /// "ISkill", then looks up the row by id. A missing table or row gives default(T), which is
        /// null for reference types.
        /// </summary>
        public static T getSpecItem<T>(string id)
        {
            string cname = typeof(T).ToString();
            string[] clazzs = cname.Split('.');
            cname = clazzs[clazzs.Length - 1];
            // Config must already hold "spec" as a Dictionary<string, Dictionary<string, object>>;
            // unlike getAllSpecItem, this does not check that the key exists.
            Dictionary<string, Dictionary<string, object>> tables = Instance.Config["spec"] as Dictionary<string, Dictionary<string, object>>;
            if (tables.ContainsKey(cname))
            {
                Dictionary<string, object> table = tables[cname];
                if (table.ContainsKey(id))
                {
                    object param = table[id];
                    return (T)param;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Same table lookup as getSpecItem; returns the row ids, or null if there is no table for
        /// T.
        /// </summary>
        public static Dictionary<string, object>.KeyCollection getSpecKeys<T>()
        {
            string cname = typeof(T).ToString();
            string[] clazzs = cname.Split('.');
            cname = clazzs[clazzs.Length - 1];
            Dictionary<string, Dictionary<string, object>> tables = Instance.Config["spec"] as Dictionary<string, Dictionary<string, object>>;
            if (tables.ContainsKey(cname))
            {
                return tables[cname].Keys;
            }
            return null;
        }

        public static Dictionary<string, object>.ValueCollection getAllSpecItem<T>()
        {
            // Returns null when no spec has been loaded.
            if (!Instance.Config.ContainsKey("spec"))
            {
                return null;
            }
            string cname = typeof(T).ToString();
            string[] clazzs = cname.Split('.');
            cname = clazzs[clazzs.Length - 1];
            Dictionary<string, Dictionary<string, object>> tables = Instance.Config["spec"] as Dictionary<string, Dictionary<string, object>>;
            if (tables.ContainsKey(cname))
            {
                return tables[cname].Values;
            }
            return null;
        }

        /// <summary>
        /// 获取 全局配置信息 -> 包含常量定义，资源配置，应用程序启动后的变量信息
        /// </summary>
        /// <value>The config.</value>
        public Dictionary<string, object> Config
        {
            get {
                if (_config == null)
                {
                    _config = new Dictionary<string, object>();
                }
                return _config; }
        }

        /// <summary>
        /// 使用这个集合对整个应用程序中的数据进行操作
        /// </summary>
        /// <value>The constant.</value>
        public Dictionary<string, object> Constant
        {
            get
            {
                // First access creates the constants, with both debug and load_from_local set to
                // true.
                if (_constant == null)
                {
                    _constant = new Dictionary<string, object>();
                    _constant.Add("debug", true);
                    _constant.Add("load_from_local", true);
                }
                return _constant;
            }
        }

        /// <summary>
        /// The variables for something.
        /// </summary>
        public Dictionary<string, object> Variables
        {
            get
            {
                // Seeded with current_scene holding the string "null".
                if (_variables == null)
                {
                    _variables = new Dictionary<string, object>();
                    _variables.Add("current_scene", "null");
                }
                return _variables;
            }
        }

        /// <summary>
        /// 集成管理的各个单例类
        /// </summary>
        /// <value>The singletons.</value>
        public Dictionary<string, object> Singletons
        {
            get
            {
                if (_singletons == null)
                {
                    _singletons = new Dictionary<string, object>();
                }
                return _singletons;
            }
        }

        /// <summary>
        /// 集成管理如Alert消息提示类后的所需资源
        /// </summary>
        /// <value>The strings.</value>
        public Dictionary<string, string> Strings
        {
            get;
            set;
        }

        /// <summary>
        /// 设置游戏当前服务器时间
        /// </summary>
        /// <param name="ms">毫秒时间</param>
        public void setGlobalTime(long ms)
        {
			// Stores the local-minus-server offset: with local 1000500 ms and server 1000000 ms
			// the offset is 500, so getGlobalTime later returns local time minus 500.
			_serverTime = ms;
			_timeSpan = getLocalTime()-_serverTime;
        }
		
		/// <summary>
		/// 获取游戏中当前服务器时间
		/// </summary>
		/// <returns>毫秒时间</returns>
		public long getGlobalTime()
		{
			var localTime = getLocalTime();
			return localTime - _timeSpan;
		}
		
		/// <summary>
		/// 获取本机器（包括模拟器）时间
		/// </summary>
		/// <returns>毫秒时间</returns>
		public long getLocalTime()
		{
			// Milliseconds from 1970-01-01 to DateTime.Now, which is local wall-clock time; only
			// the difference to server time is used.
			return (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds;
		}
		
		/// <summary>
		/// 放在Awake中的初始化方法
		/// </summary>
		protected void init()
		{
			// After this, every Unity log message passes through processException.
			UnityEngine.Application.RegisterLogCallback(processException);
		}

		public void go ()
		{
		}

		/// <summary>
		/// 全局捕获异常
		/// </summary>
        private void processException(string condition, string stackTrace, LogType type)
		{
            // Error and Exception messages reach Logger.e twice; every other log type reaches it
            // once.
            if (type == LogType.Error || type == LogType.Exception)
			{
				Logger.e(condition + "[" + stackTrace + "]");
			}
			Logger.e(condition + "[" + stackTrace + "]");
        }
    }
}
