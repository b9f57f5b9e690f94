/*
 * Empty MonoBehaviour base that marks a component as an IUIDelegate and adds nothing beyond a
 * parameterless constructor.
 */
using System;
using UnityEngine;
using FennoDex.Log;
using FennoDex.Util;
using FennoDex.Delegate;
using FennoDex.Lua;
using FennoDex.Event;
using FennoDex.Resource;
using FennoDex.Application;

namespace FennoDex.Delegate
{
	public class AbstractUIDelegate : MonoBehaviour, IUIDelegate
	{
		public AbstractUIDelegate ()
		{
		}
	}
}
