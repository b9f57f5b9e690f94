/*
 * Shows a prefab named by Param[0] from the Global bundle as one tutorial step and fills its
 * IkonController text with the entry that spec.Param[1] selects from the config's "string" JSON.
 * Triggering works as in the other steps: from run under an after-run or cleared custom Waiting
 * trigger, or from processEvent on a matching event type, while other NET_CLICK_UI events advance
 * the FSM. While the prefab is shown in Battle the time scale is 0. onExit destroys the instance,
 * hides the interaction mask and sets the time scale back to 1.
 */
using System;
using UnityEngine;

using FennoDex;
using FennoDex.Log;
using FennoDex.Event;
using FennoDex.Resource;
using FennoDex.Controller;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;

using com.model.bean.game.spec;
using LitJson;

public class NewbStepIkon : NewbStep
{
	
	private string ikonName;
	private bool isShow;
	private GameObject dlg;
	
	public NewbStepIkon(INewb s, NewbFSM fsm) : base(s,fsm)
	{
		ikonName = s.Param[0];
	}

	/// <summary>
	/// Declared virtual rather than override, so this method hides the base onEnter: a call made
	/// through a NewbStep reference runs the base version.
	/// </summary>
	public virtual void onEnter()
	{
		base.onEnter();
	}

	public override void run()
	{
		base.run();
		if (!canBeRun) {
			return;
		}
		if (triggerType == TRIGGER_TYPE_0_AFTER_RUN) {
			processImpl();
		}
		if (triggerType == TRIGGER_TYPE_3_CUSTOM && spec.TriggerParam[0].Equals("Waiting") && !UIManager.waiting.isShow) {
			processImpl();
		}
	}
	
	public override void onExit()
	{
		base.onExit();
		if (dlg != null)
		{
			// 销毁对话框
			UnityEngine.Object.Destroy(dlg);
		}

		UIManager.interactionMask.hide();
		
		string curScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
		if (curScene.Equals("Battle")) {
			Time.timeScale = 1f;
		}
	}
	
	public override void processEvent(NewbFSM.NewbEvent eve)
	{
		base.processEvent(eve);
		if (triggerType != TRIGGER_TYPE_0_AFTER_RUN && triggerType == (int)eve.type) {
			//! 触发的是当前类型
			processImpl();
		} else if (eve.type == NewbFSM.NewbEventType.NET_CLICK_UI) {
			//! 不是当前触发器类型，直接结束当前step
			fsm.executeNextStep(true);
		}
	}
	
	private void processImpl()
	{
		// run can reach this on every frame, so isShow makes the pause, load and text setup happen
		// only once.
		if (!isShow) {
			UIManager.interactionMask.show();
			isShow = true;

			string curScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
			if (curScene.Equals("Battle")) {
				Time.timeScale = 0f;
			}					
			
			UnityEngine.Object asset = ResourceManager.Instance.loadFromBundle ("Global", ikonName);
			dlg = UnityEngine.Object.Instantiate (asset) as GameObject;
			LuaUtil.initGameObject(dlg, null, null);
			object c = null;
			JsonData json = null;
			// If the config has no "string" entry, json stays null when it is passed to
			// JsonUtil.getString.
			if (FennoDexApplication.Instance.Config.TryGetValue("string", out c))
			{
				json = (JsonData)c;
			}
			// 设置提示语
			IkonController ikon = dlg.GetComponent<IkonController>();
			ikon.tm.text = JsonUtil.getString(json, spec.Param[1]);
		}
	}
}
