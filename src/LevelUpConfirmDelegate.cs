/*
 * On click, pops a UI layer through UIManager.popUI(1, false); neither uiRoot nor the clicked
 * object is read.
 */
using UnityEngine;
using com.message.thrift.city;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.UI;
using FennoDex.Delegate;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;

public class LevelUpConfirmDelegate : UIDelegate {
	public GameObject uiRoot;
	
	public LevelUpConfirmDelegate() {}
	
	public void onClick(GameObject obj){
		UIManager.Instance.popUI(1, false);
	}
}
