/*
 * Handles a click on a summon item by its root object's name. The names "1", "2" and "3" post an
 * MTimeRecruitOperation with OpType ADJUST_STATE, AcType 1 and the matching TimeRecruitName, and
 * the UIPubHeroExtraction popup opens only after the reply. Any other name sets the shared
 * "isTime" flag to false and opens the popup at once. The reply handler sets "isTime" to true
 * before opening the same popup, so the popup reads from Variables which route led to it. Both
 * routes pass root as the popup's "param".
 */
using System;
using UnityEngine;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;
using K0.Native;
namespace K0{
/// <summary>
/// 扭蛋消耗
/// </summary>
public class PubHeroSummonInDelegate:UIDelegate
{

	

	/// <summary>
	/// The summon item whose GameObject name picks the branch in onClick and which becomes the
	/// popup's "param". It must be assigned before the first click.
	/// </summary>
	public UIPubHeroSummonItemController root;

	public void onClick(GameObject obj) { 
		HttpRequest RQ = HttpRequest.createInstance(typeof (MTimeRecruitOperation));
		RQ.HandleMessage = new RequestCallback (handleMessage);
		MTimeRecruitOperation operation = RQ.RequestData as MTimeRecruitOperation;
		operation.OpType = MTimeRecruitOperationConstants.ADJUST_STATE;
	
		// The names are compared exactly with Equals, so "1" matches but "01" or "1 " falls
		// through to the local popup branch.
		string name= this.root.name;
		if(name.Equals("1")){
			operation.TimeRecruitName ="activity-1"; 
			operation.AcType =1;
			HttpTransport.Instance.post (RQ);
		}else if(name.Equals("2")){
			operation.TimeRecruitName ="activity-2"; 
			operation.AcType =1;
			HttpTransport.Instance.post (RQ);
		}else if(name.Equals("3")){
			operation.TimeRecruitName ="activity-3"; 
			operation.AcType =1;
			HttpTransport.Instance.post (RQ);
		}else{
			LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "isTime", false);
			GameObject homeRoot = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
			GameEvent popEvent = LuaUtil.createGameEvent ("Game.PopUI");
			popEvent.Param.Add("uiName","UIPubHeroExtraction");
			popEvent.Param.Add("bundleName","Home");
			popEvent.Param.Add("param",this.root);
			EventManager.Instance.pushEvent (popEvent, homeRoot);
		}
		
	}
	
	private void handleMessage(IRequest req)
	{
		MTimeRecruitOperation resp = MessageUtil.getResponseData(req) as MTimeRecruitOperation;
		// Only state 1 opens the popup; any other state leaves the UI as it is, but the broadcast
		// check below still runs.
		if(resp.TimeRecruit.State==1){
			LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "isTime", true);
			GameObject homeRoot = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
			GameEvent popEvent = LuaUtil.createGameEvent ("Game.PopUI");
			popEvent.Param.Add("uiName","UIPubHeroExtraction");
			popEvent.Param.Add("bundleName","Home");
			popEvent.Param.Add("param",this.root);
			EventManager.Instance.pushEvent (popEvent, homeRoot);
		}
		//检查全局广播
		K0Util.instance.checkMessageExtension(resp);
		
	}

}
}
