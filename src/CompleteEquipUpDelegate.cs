/*
 * Handles a click on the equipment upgrade result by destroying the whole uiRoot object, children
 * included, in the same frame.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Delegate;
using FennoDex.Util;
using FennoDex.Cache;
using com.model.thrift.game;
using com.message.thrift.global;
using com.model.bean.game.spec;
using Thrift.Protocol;
using Thrift.Transport;
using ICSharpCode.SharpZipLib.Zip;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using com.message.thrift.city;
using LitJson;
using com.jalledex.kings.ui;

/// <summary>
/// Closes the equipment upgrade result by destroying its root immediately.
/// </summary>
public class CompleteEquipUpDelegate : UIDelegate
{
	public GameObject uiRoot;
	public void onClick(GameObject obj) 
	{
		// DestroyImmediate removes uiRoot before the call returns, whereas Destroy would leave it
		// in place until the end of the frame.
		DestroyImmediate(uiRoot);
	}
}
