/*
 * Shows one tutorial dialogue bubble as a step of the NewbFSM. The constructor reads role, talk,
 * head name, side, delete and pause values from the spec's Param array. processImpl either reuses
 * an existing UIxinshouyindao child under maskRoot or instantiates it from the Global bundle, then
 * hands those values to UINewbBubbleController.init. It is reached from run under an after-run
 * trigger or a cleared custom Waiting trigger, or from processEvent when the event type matches
 * the trigger type; any other NET_CLICK_UI event advances the FSM. In Battle the time scale may
 * drop to 0 and onExit restores it to 1.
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

public class NewbStepDialogue : NewbStep
{
	
	private string roleId;
	private string talkId;
	private string headName;
	private int isLeft;
	private bool isShow;
	private GameObject dlg;
	private int isDelete;
	private int transDel;
	private int isPause;
	private bool canPause = false;
	
	/// <summary>
	/// Param must hold at least six entries; indices 3 to 5 go through int.Parse, so a non-numeric
	/// value throws here.
	/// </summary>
	public NewbStepDialogue(INewb s, NewbFSM fsm) : base(s,fsm)
	{
		roleId = s.Param[0];
		talkId = s.Param[1];
		headName = s.Param[2];
		isLeft = int.Parse(s.Param[3]);
		isDelete = int.Parse(s.Param[4]);
		isPause = int.Parse(s.Param[5]);
	}
	
	public override void onEnter()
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
		// For roles whose id starts with "m-", the pause waits until the bubble exists and its
		// monster avatar child is found. The animator switches to unscaled time so it keeps
		// animating after timeScale drops to 0. canPause stops this block from repeating on every
		// frame.
		if (roleId.StartsWith("m-") && !canPause && isPause == 1 && dlg != null) {
			UINewbBubbleController ctrl = dlg.GetComponent<UINewbBubbleController>();
			if (ctrl.monsterSpec != null && ctrl.prefabObj != null) {
				Transform t = ctrl.prefabObj.transform.FindChild(ctrl.monsterSpec.Type);
				if (t != null) {
					RoleAvatorController avator = t.GetComponent<RoleAvatorController>();
					Animator m_animator = avator.getAnimator();
					m_animator.updateMode = AnimatorUpdateMode.UnscaledTime;
					string curScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
					if (curScene.Equals("Battle")) {
						if (fsm.isNewB && isPause == 1) {
							Time.timeScale = 0f;
							canPause = true;
						}
					}
				}
			}
		}
	}
	
	public override void onExit()
	{
		base.onExit();
		// isDelete 0 destroys the bubble at once; any other value leaves it under maskRoot, where
		// the next dialogue step's processImpl finds and reuses it with transDel 1.
		if (dlg != null && isDelete == 0) {
			// 销毁对话框
			UnityEngine.Object.DestroyImmediate(dlg);
		}
		
		UIManager.interactionMask.hide();
		
		string curScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
		if (curScene.Equals("Battle")) {
			Time.timeScale = 1f;
			canPause = false;
		}
	}
	
	public override void processEvent(NewbFSM.NewbEvent eve)
	{
		base.processEvent(eve);
		if (triggerType != TRIGGER_TYPE_0_AFTER_RUN && triggerType == (int)eve.type) {
			processImpl();
		} else if (eve.type == NewbFSM.NewbEventType.NET_CLICK_UI) {
			// 如果触发的不是当前事件，则认为当前步骤完成
			fsm.executeNextStep(true);
		}
	}
	
	private void processImpl()
	{
		// run keeps calling this on every frame while its trigger condition holds, so isShow
		// limits the setup to one pass.
		if (isShow) {
			return ;
		}
		isShow = true;
		UIManager.interactionMask.show();
		// 通过触发，显示出来
		Transform obj = UIManager.maskRoot.transform.FindChild("UIxinshouyindao");
		if (obj == null) {
			UnityEngine.Object asset = ResourceManager.Instance.loadFromBundle ("Global", "UIxinshouyindao.prefab");
			dlg = UnityEngine.Object.Instantiate (asset) as GameObject;
			LuaUtil.initGameObject(dlg, UIManager.maskRoot.transform, "UIxinshouyindao");
			transDel = 0;
		} else {
			dlg =  obj.gameObject;
			transDel = 1;
		}
		
		UINewbBubbleController ctrl = dlg.GetComponent<UINewbBubbleController>();
		ctrl.init(talkId, roleId, headName, isLeft, transDel);
		
		// Other roles set the time scale right away: 0 when the FSM is in newb mode with isPause
		// 1, and 1 when isPause is 0 or the FSM is not in newb mode. Any other isPause value in
		// newb mode leaves it unchanged.
		if (!roleId.StartsWith("m-")) {
			string curScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
			if (curScene.Equals("Battle")) {
				if (fsm.isNewB && isPause == 1) {
					Time.timeScale = 0f;
				}
				if (curScene.Equals("Battle") && fsm.isNewB  && isPause == 0) {
					Time.timeScale = 1f;
				}else if (curScene.Equals("Battle") && !fsm.isNewB) {
					Time.timeScale = 1f;
				}
			}
		}
	}
}
