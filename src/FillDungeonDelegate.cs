/*
 * The onClick body is empty, so a click routed here performs no action of its own.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.UI;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.Application;

public class FillDungeonDelegate : UIDelegate
{
		public void onClick (GameObject obj)
		{
		}
}
