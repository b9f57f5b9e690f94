using System;
using UnityEngine;
using FennoDex.Log;
using FennoDex.LogicConfig;
using FennoDex.Configuration;
using FennoDex.Util;
using FennoDex.Interface;
using FennoDex.Delegate;
using FennoDex.Player;
using FennoDex.Global;
using FennoDex.Lua;
using FennoDex.Flow;
using FennoDex.Event;
using FennoDex.Resource;
using FennoDex.Application;
using FennoDex.Sound;
using FennoDex.Core.Coroutine;

namespace FennoDex.Delegate
{
	/// <summary>
	/// Empty MonoBehaviour base implementing IUIDelegate so subclasses can be attached as
	/// components and used through that interface.
	/// </summary>
	public class AbstractUIDelegate : MonoBehaviour, IUIDelegate
	{
		public AbstractUIDelegate ()
		{
		}
	}
}
