/*
 * Holds a script name and inspector-assigned GameObject and string parameter collections; Awake
 * returns early when the name is null or empty, and OnDestroy cancels every Invoke scheduled on
 * this component.
 */
using System;
using UnityEngine;
using FennoDex.Util;
using FennoDex.Application;

namespace FennoDex.Lua
{
	public class LuaWrapper : MonoBehaviour
	{
        public string luaName;
		
        public GameObjectCollection gameObjectParam;
        public StringCollection stringParam;

		private void Awake()
		{
            long time = 0;
            if(FennoDexApplication.Instance != null)
            { 
                time = FennoDexApplication.Instance.getLocalTime();
            }

            if (luaName == null || luaName.Equals(string.Empty))
            {
                return;
            }
		}

        protected virtual void OnDestroy()
        {
            CancelInvoke();
        }
		
		protected void OnEnable()
		{
            
		}
	}
}
