/*
 * Static logging helpers over Unity's Debug console: d writes only when the application's debug
 * flag is on, i writes as a warning and e as an error. The flag is read once, on the first call to
 * any of them.
 */
using FennoDex.Application;
using FennoDex.Util;
using UnityEngine;
using System.Diagnostics;

namespace FennoDex.Log
{
	public class Logger
	{
        private static bool isDebug;
        private static bool inited;
        private static void init()
        {
            if (!inited)
            {
                // With no constants loaded the flag stays off and inited is still set, so
                // constants loaded later are never read.
                if (FennoDexApplication.Instance.Constant == null)
                {
                    isDebug = false;
                }
                else
                {
                    isDebug = (bool)FennoDexApplication.Instance.Constant["debug"];
                }
                inited = true;
            }
        }

        public static void d(object msg)
        {
            init();
            if (isDebug)
			{
				UnityEngine.Debug.Log(msg);
			}
        }

		public static void i(object msg)
		{
            init();
            UnityEngine.Debug.LogWarning(msg);
		}

		public static void e(object msg)
		{
            init();
            UnityEngine.Debug.LogError (msg);
		}

    }
}
