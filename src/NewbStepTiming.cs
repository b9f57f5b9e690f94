/*
 * Waits for a timer and, depending on Param[1] to Param[3], for a click, a UI opening or a UI
 * closing before advancing the tutorial FSM. Param[0] is the wait in seconds, parsed with the
 * invariant culture so "1.5" reads the same in any locale. onEnter either pushes a Game.PopUI
 * event for UIKingSelect or shows the interaction mask, which onExit hides. The timer only
 * advances under an after-run trigger or a cleared custom Waiting trigger.
 */
using System;
using UnityEngine;

using com.model.bean.game.spec;
using FennoDex;
using FennoDex.Log;
using FennoDex.Event;
using FennoDex.Resource;
using FennoDex.Controller;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;

public class NewbStepTiming : NewbStep
{
	private float time;
	private float timer;
	
	//! 自定义指令一，当指令为”UIKingSelect”时可展开指定GUI
	private string specParam1;
	//! 自定义指令二，用于等待关闭指定GUI
	private string specParam2;
	//! 自定义指令三，用于等待打开指定GUI
	private string specParam3;
	
	
	public NewbStepTiming(INewb s, NewbFSM fsm) : base(s,fsm)
	{
		time = float.Parse(s.Param[0], System.Globalization.CultureInfo.InvariantCulture);
		specParam1 = s.Param[1];
		specParam2 = s.Param[2];
		specParam3 = s.Param[3];
	}
	
	public override void onEnter()
	{
		base.onEnter();
		if (specParam1.Equals("UIKingSelect"))
		{
			GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
			evt.Param.Add("uiName", "UIKingSelect");
			evt.Param.Add("bundleName", "Home");
			EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);
		}else{
			UIManager.interactionMask.show();
		}
		
	}
	
	public override void onExit()
	{
		base.onExit();
		UIManager.interactionMask.hide();
	}
	
	public override void run()
	{
		base.run();
		if (!canBeRun) {
			return;
		}
		if ((triggerType == TRIGGER_TYPE_3_CUSTOM && spec.TriggerParam[0].Equals("Waiting") && !UIManager.waiting.isShow) || triggerType == TRIGGER_TYPE_0_AFTER_RUN) {
			timer += Time.deltaTime;
		}
		// With Param[1] "null" the step advances on time alone. With a wait of 2 and counted
		// frames of 0.5 seconds, it advances on the fourth frame.
		if (timer >= time && specParam1.Equals("null")) {
			fsm.executeNextStep(true);
		}
		// For these three Param[1] values, the newb mask is deactivated on every frame while the
		// step runs.
		if (specParam1.Equals("UIKingSelect") || specParam1.Equals("lv-2-1-1")||specParam1.Equals("lv-2-2-1")) {
			UIManager.newbMask.gameObject.SetActive(false);
		}
	}
	
	public override void processEvent(NewbFSM.NewbEvent eve)
	{
		// Returning before base.processEvent means the base class also sees no events until the
		// wait has passed.
		if (timer < time) {
			return ;
		}
		base.processEvent(eve);
		if (eve.type == NewbFSM.NewbEventType.NET_CLICK_UI && specParam1.Equals("clickScreen")) {
			fsm.executeNextStep(true);
		} else if (eve.type == NewbFSM.NewbEventType.NET_OPEN_UI) {
			// Only names starting with UI are waited for; the event's first param is taken as the
			// opened GameObject and matched by its name.
			if (specParam3.StartsWith("UI")) {
				GameObject evtObj = eve.param[0] as GameObject;
				if (evtObj.name.Equals(specParam3))
				{
					fsm.executeNextStep(true);
				}
			}
		} else if (eve.type == NewbFSM.NewbEventType.NET_CLOSE_UI && specParam2.StartsWith("UI")) {
			GameObject evtObj = eve.param[0] as GameObject;
			if (evtObj.name.Equals(specParam2))
			{
				fsm.executeNextStep(true);
			}
		}
	}
}
