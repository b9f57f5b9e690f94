/*
 * Closes every open dialog through UIManager.popAllUI when clicked.
 */
using UnityEngine;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Network.Http;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Event;
public class CloseToChipDelegate : FennoDex.Delegate.UIDelegate {
	
	public void onClick(GameObject obj) {
		UIManager.Instance.popAllUI();
	}
}
