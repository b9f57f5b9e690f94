/*
 * Sends a kingdom matching request when clicked and, from the reply, either starts the matching
 * countdown or raises a no-enemy event. The reply handler stores the enemy list and VIP levels in
 * the shared Variables dictionary, fills the scene controller with the enemies and sets its
 * matching flag. Update reads that flag each frame to redraw the countdown label, then ends
 * matching after about five seconds. Animation events reported by the controller come back through
 * handleAnimationEvent, which OnEnable registers.
 */
using UnityEngine;
using com.model.thrift.game;
using com.message.thrift.city;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Delegate;
using LitJson;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Event;
using System;
using System.Collections.Generic;


public class KingMatchingDelegate : UIDelegate
{
	public UIKingSceneController ctrl;
	private float time;
	/// <summary>
	/// Holds the spec constant read when the reply arrives; Update divides by its Value, so it must
	/// be set before ctrl.matching turns true.
	/// </summary>
	IConstant constInfo;

	private void OnEnable() {
		// Plain assignment replaces any callback already set on the controller, so only this
		// delegate receives animation events.
		ctrl.animationCallback = this.handleAnimationEvent;
	}

	public override void onClick(GameObject obj)
	{
		//matching fighting
		DKingdom kingdomData = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
		HttpRequest req = HttpRequest.createInstance(typeof(MKingdomOperation));
		req.HandleMessage = this.handleHttpMessage;
		MKingdomOperation msg = req.RequestData as MKingdomOperation;
		msg.OpType = MKingdomOperationConstants.COMPETITION_MATCHING;

		//专属默认为1，压力测试为2
		msg.MatchingType = "1";
		// The reply arrives in handleHttpMessage, which hides the waiting indicator shown on the
		// next line.
		HttpTransport.Instance.post(req);
		UIManager.waiting.show();
	}

	private void handleHttpMessage(IRequest req)
	{
		MKingdomOperation msg = MessageUtil.getResponseData(req)as MKingdomOperation;

		// The kingdom data is updated only when the reply carries it, so a reply without it keeps
		// the old values.
		if (msg.ResKingdom != null) {
			K0Util.instance.updatePlayerData (msg.ResKingdom);
		}

		if (msg.ResEnemyKings != null) {

			//敌人列表
			List<DKingdom> kingdomsData = msg.ResEnemyKings;

			// ListCompare returns 1 when left has the higher KingFighting, so the list is sorted
			// weakest first.
			kingdomsData.Sort(this.ListCompare);
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "RandEnemyKings", kingdomsData);
			LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "RandEnemyVips", msg.ResVipLvList);

			ctrl.setEnemyInfo(kingdomsData);
			ctrl.playAnimation ("king-2Animation");

			ctrl.changeState ("wait");
			constInfo = FennoDexApplication.getSpecItem<IConstant> ("constant-29");
			// The constant's Value is shown as minutes and seconds, so a value of 90 reads
			// "01:30".
			ctrl.timeL.text = string.Format ("{0:00}:{1:00}", (int)constInfo.Value / 60, constInfo.Value % 60);
			// Setting this flag is what makes Update start the countdown.
			ctrl.matching = true;
		} else {
			
			GameEvent evt = LuaUtil.createGameEvent ("Game.NoEnemy");
			GameObject uiRoot = FennoDexApplication.Instance.Variables ["KingSceneRoot"] as GameObject;
			EventManager.Instance.pushEventAndExcute (evt, uiRoot);
		}
		// Runs on both branches, after the enemy or no-enemy handling.
		K0Util.instance.checkMessageExtension (msg);
		UIManager.waiting.hide();
	}

	void Update()
	{
		if (ctrl.matching)
		{
			// The label is written before time is advanced, so each frame shows the whole seconds
			// elapsed before it; with Value 90 and time 3.2, 90 - 3 % 90 = 87, which shows
			// "01:27".
			ctrl.timeL.text = string.Format ("{0:00}:{1:00}",
				(int)(constInfo.Value - (int)time % constInfo.Value) / 60,
				(constInfo.Value - (int)time % constInfo.Value) % 60);

			time += Time.unscaledDeltaTime;
			// Once more than five seconds have passed, the state changes to "star", matching stops
			// and the timer resets, so the next match starts counting from zero.
			if (time > 5) {
				ctrl.changeState ("star");
				ctrl.matching = false;
				time = 0;
			}
		}
	}

	//处理动画情况
	public void handleAnimationEvent(string eve)
	{
		// An event containing "overBack" also contains "over", so both checks match and both plays
		// are issued, king-3 first and then king-2.
		if (eve.Contains ("over")) {
			ctrl.playAnimation ("king-3Animation");
		}
		if (eve.Contains ("overBack")) {
			ctrl.playAnimation ("king-2Animation");
		}
	}

	/// <summary>
	/// Gives ascending order by KingFighting and returns 0 on equal values, so List.Sort may place
	/// equally strong kingdoms in any order.
	/// </summary>
	protected int ListCompare(DKingdom left,DKingdom right)
	{
		if (left.KingFighting > right.KingFighting)
		{
			return 1;
		}
		if (left.KingFighting == right.KingFighting)
		{
			return 0;
		}
		return -1;
	}


}
