/*
 * Guides the player to click or swipe during a tutorial step. Param[0] names the gesture
 * (click-rt, rb, lb, lt or slide-up, dw, r, l), Param[1] the object to point at, and Param[2] the
 * object that receives the forwarded click. processImpl instantiates an effect prefab under
 * maskRoot and places it over the target. For clicks, processEvent passes a click on a quan-tagged
 * object on to the real target and advances the FSM. For slides, run feeds pointer deltas to
 * processSlide every frame and advances once the pointer is released after a long enough swipe.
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

public class NewbStepInteraction : NewbStep
{
	private string interactionType;
	private string targetPath;
	private string eventPath;
	
	private GameObject obj;
	private GameObject targetObject;
	private bool isShow;
	private string assetName;
	
	/// <summary>
	/// Accumulated pointer position where the current swipe began; Vector3.zero means no swipe is
	/// in progress.
	/// </summary>
	private Vector3 cachePos = Vector3.zero;
	/// <summary>
	/// Running sum of every axis delta passed to processSlide. It is never reset, so a swipe is
	/// measured as the gap between two points on this sum.
	/// </summary>
	private Vector3 curPos = Vector3.zero;
	
	public NewbStepInteraction(INewb s, NewbFSM fsm) : base(s,fsm)
	{
		interactionType = s.Param[0];
		targetPath = s.Param[1];
		eventPath = s.Param[2];
	}
	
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
		// Slides are polled on every frame. A moving first touch, or a held left mouse button in
		// the editor, feeds axis deltas to processSlide; otherwise the pointer counts as released.
		if (interactionType.StartsWith("slide")) {
			if (LuaUtil.getTouchCount()>=1)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					float m_x = Input.GetAxis("Mouse X");
					float m_y = Input.GetAxis("Mouse Y");
					processSlide(m_x, m_y);
				}
			}else if (Input.GetMouseButton(0)&&LuaUtil.isEditor()) {
				float m_x = Input.GetAxis("Mouse X");
				float m_y = Input.GetAxis("Mouse Y");
				processSlide(m_x, m_y);
				
			} else {
				// The effect is inactive only after processSlide has accepted the direction. On
				// release it is shown again, and the step ends if the swipe covered more than 2
				// units vertically for up/dw or more than 3 units horizontally for -r/-l. For
				// example, a slide-up with cachePos.y 5 and curPos.y 1.5 differs by 3.5, so the
				// FSM advances; a gap of 1.5 clears cachePos and waits for a new swipe.
				if (obj != null && !obj.activeSelf)
				{
					obj.SetActive(true);
					UIManager.interactionMask.gameObject.SetActive(true);
					if ((this.interactionType.EndsWith("up") || this.interactionType.EndsWith("dw")) && Mathf.Abs(this.cachePos.y - this.curPos.y) > 2.0f)
					{
						fsm.executeNextStep(true);
						return;
					} else if ((interactionType.EndsWith("-r") || interactionType.EndsWith("-l")) && Mathf.Abs(this.curPos.x - this.cachePos.x) > 3f)
					{
						fsm.executeNextStep(true);
						return;
					}
					cachePos = Vector3.zero;
				}
			}
		}
	}
	
	public override void onExit()
	{
		
		base.onExit();
		string curScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
		if (curScene.Equals("Battle")) {
			Time.timeScale = 1f;
		}
		if (obj != null)
		{
			// 销毁对话框
			UnityEngine.GameObject.Destroy(obj);
		}

		
		UIManager.interactionMask.hide();
	}
	
	public override void processEvent(NewbFSM.NewbEvent eve)
	{
		base.processEvent(eve);
		// Trigger types 1 and 4 match on event type alone; types 2 and TRIGGER_TYPE_3_CUSTOM need
		// eve.param[0] to be a GameObject whose name equals TriggerParam[0].
		if (triggerType != TRIGGER_TYPE_0_AFTER_RUN) {
			if (triggerType == 1 || triggerType == 4) {
				if (triggerType == (int)eve.type) {
					processImpl();
				}
			} else if (triggerType == 2 || triggerType == TRIGGER_TYPE_3_CUSTOM) {
				GameObject eveObj = eve.param[0] as GameObject;
				if (eveObj != null && eveObj.name.Equals(spec.TriggerParam[0])) {
					processImpl();
				}
			}
		}
		// Only a click on an object tagged quan counts. The FSM advances with false before the
		// click is passed on to the object found at eventPath. When targetPath starts with Scene/,
		// that object's AbstractController.onClick is called; otherwise it receives an OnClick
		// message.
		if (interactionType.StartsWith("click") && (eve.type == NewbFSM.NewbEventType.NET_CLICK_UI)) {
			GameObject eveObj = eve.param[0] as GameObject;
			if (eveObj.tag.Equals("quan")) {
				fsm.executeNextStep(false);
				GameObject eventTarget = GameObject.Find(eventPath);
				if (targetPath.StartsWith("Scene/")) {
					AbstractController ctrl = eventTarget.GetComponent<AbstractController>();
					if (ctrl != null) {
						ctrl.onClick();
					}
				} else {
					// 如果目的压根不存在，应尝试执行关闭的命令
					if (eventTarget == null && eventPath.Contains("CloseButton")) {
						GameObject cur_ui = UIManager.Instance.getCurUI();
						if (cur_ui != null && eventPath.Contains(cur_ui.transform.parent.gameObject.name)) {
							eventTarget = cur_ui.transform.parent.FindChild("CloseButton").gameObject;
						}
					}
					eventTarget.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	/// <summary>
	/// The first call of a swipe stores the accumulated position in cachePos. Later calls check for
	/// movement in the named direction that runs mostly along the matching axis; on a match they
	/// hide the effect and the mask to mark the gesture as accepted. Any other movement clears
	/// cachePos, so the next call starts a new swipe. For "up", y must fall below cachePos.y: a
	/// start of (0,10) followed by (1,7) gives a vertical change of 3 against a horizontal change
	/// of 1, so it is accepted.
	/// </summary>
	private void processSlide(float x, float y)
	{
		this.curPos.x += x;
		this.curPos.y += y;
		x = this.curPos.x;
		y = this.curPos.y;
		if (this.cachePos == Vector3.zero)
		{
			this.cachePos.x = x;
			this.cachePos.y = y;
		} else {
			// Nothing is compared until the effect exists and is visible, so an accepted swipe is
			// not checked again before release.
			if (obj == null || !obj.activeSelf) return;
			if (interactionType.EndsWith("up")) {
				// 关闭滑动， 执行
				if (y < this.cachePos.y && (Mathf.Abs(y - this.cachePos.y) > Mathf.Abs(x - this.cachePos.x)))
				{
					obj.SetActive(false);
					UIManager.interactionMask.gameObject.SetActive(false);
				} else {
					cachePos = Vector3.zero;
				}
			} else if (interactionType.EndsWith("dw")) {
				if (y > this.cachePos.y && (Mathf.Abs(y - this.cachePos.y) > Mathf.Abs(x - this.cachePos.x)))
				{
					obj.SetActive(false);
					UIManager.interactionMask.gameObject.SetActive(false);
				} else {
					cachePos = Vector3.zero;
				}
			} else if (interactionType.EndsWith("-r")){
				if (x > this.cachePos.x && (Mathf.Abs(y - this.cachePos.y) < Mathf.Abs(x - this.cachePos.x)))
				{
					obj.SetActive(false);
					UIManager.interactionMask.gameObject.SetActive(false);
				} else {
					cachePos = Vector3.zero;
				}
			} else if (interactionType.EndsWith("-l")){
				if (x < this.cachePos.x && (Mathf.Abs(y - this.cachePos.y) < Mathf.Abs(x - this.cachePos.x)))
				{
					obj.SetActive(false);
					UIManager.interactionMask.gameObject.SetActive(false);
				} else {
					cachePos = Vector3.zero;
				}
			}
		}
	}
	
	private void processImpl()
	{
		// isShow is cleared at the end when a non-Scene target cannot be found, so a later trigger
		// retries the placement.
		if (isShow)
		{
			return ;
		}
		isShow = true;
		// obj survives a failed placement, so a retry only moves the existing effect without
		// pausing or loading again.
		if (obj == null) {
			UIManager.interactionMask.show();
			string curScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
			if (curScene.Equals("Battle")) {
				GameObject tempObj = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
				BattleController ctrl = tempObj.GetComponent<BattleController>();
				// The pause applies only after BattleController reports that the battle has
				// started.
				if (ctrl.isStarted) {
					Time.timeScale = 0f;
				}
			}
			// All four click variants share one prefab and differ only in which of shouzhi1 to
			// shouzhi4 under xinshou stays active: rt keeps 3, rb keeps 1, lb keeps 2 and lt keeps
			// 4.
			if (interactionType.Equals("click-rt")) {
				assetName = "UIxinshouyindaotexiao1";
				//! 通过触发，显示出来
				UnityEngine.Object asset = ResourceManager.Instance.loadFromBundle ("Global", assetName);
				obj = UnityEngine.Object.Instantiate (asset) as GameObject;
				LuaUtil.initGameObject(obj, UIManager.maskRoot.transform, null);
				Transform ziTrans = this.obj.transform.FindChild("xinshou");
				for (int i = 1; i <= 4; i++)
				{
					if (i != 3)
					{
						ziTrans.FindChild("shouzhi" + i).gameObject.SetActive(false);
					}
					else
					{
						ziTrans.FindChild("shouzhi" + i).gameObject.SetActive(true);
					}
				}
			} else if (interactionType.Equals("click-rb")) {
				assetName = "UIxinshouyindaotexiao1";
				UnityEngine.Object asset = ResourceManager.Instance.loadFromBundle ("Global", assetName);
				obj = UnityEngine.Object.Instantiate (asset) as GameObject;
				LuaUtil.initGameObject(obj, UIManager.maskRoot.transform, null);
				Transform ziTrans = this.obj.transform.FindChild("xinshou");
				for (int i = 1; i <= 4; i++)
				{
					if (i != 1)
					{
						ziTrans.FindChild("shouzhi" + i).gameObject.SetActive(false);
					}
					else
					{
						ziTrans.FindChild("shouzhi" + i).gameObject.SetActive(true);
					}
				}
			} else if (interactionType.Equals("click-lb")) {
				assetName = "UIxinshouyindaotexiao1";
				UnityEngine.Object asset = ResourceManager.Instance.loadFromBundle ("Global", assetName);
				obj = UnityEngine.Object.Instantiate (asset) as GameObject;
				LuaUtil.initGameObject(obj, UIManager.maskRoot.transform, null);
				Transform ziTrans = this.obj.transform.FindChild("xinshou");
				for (int i = 1; i <= 4; i++)
				{
					if (i != 2)
					{
						ziTrans.FindChild("shouzhi" + i).gameObject.SetActive(false);
					}
					else
					{
						ziTrans.FindChild("shouzhi" + i).gameObject.SetActive(true);
					}
				}
			} else if (interactionType.Equals("click-lt")) {
				assetName = "UIxinshouyindaotexiao1";
				UnityEngine.Object asset = ResourceManager.Instance.loadFromBundle ("Global", assetName);
				obj = UnityEngine.Object.Instantiate (asset) as GameObject;
				LuaUtil.initGameObject(obj, UIManager.maskRoot.transform, null);
				Transform ziTrans = this.obj.transform.FindChild("xinshou");
				for (int i = 1; i <= 4; i++)
				{
					if (i != 4)
					{
						ziTrans.FindChild("shouzhi" + i).gameObject.SetActive(false);
					}
					else
					{
						ziTrans.FindChild("shouzhi" + i).gameObject.SetActive(true);
					}
				}
			} else if (interactionType.Equals("slide-up")) {
				assetName = "UIxinshouyindaotexiao2";
				UnityEngine.Object asset = ResourceManager.Instance.loadFromBundle ("Global", assetName);
				obj = UnityEngine.Object.Instantiate (asset) as GameObject;
				LuaUtil.initGameObject(obj, UIManager.maskRoot.transform, null);
			} else if (interactionType.Equals("slide-dw")) {
				assetName = "UIxinshouyindaotexiao2";
				UnityEngine.Object asset = ResourceManager.Instance.loadFromBundle ("Global", assetName);
				obj = UnityEngine.Object.Instantiate (asset) as GameObject;
				LuaUtil.initGameObject(obj, UIManager.maskRoot.transform, null);
				obj.transform.localRotation = Quaternion.Euler(180f,0f,0f);
			} else if (interactionType.Equals("slide-r")) {
				assetName = "UIxinshouyindaotexiao3";
				UnityEngine.Object asset = ResourceManager.Instance.loadFromBundle ("Global", assetName);
				obj = UnityEngine.Object.Instantiate (asset) as GameObject;
				LuaUtil.initGameObject(obj, UIManager.maskRoot.transform, null);
				obj.transform.localRotation = Quaternion.Euler(0f,180f,0f);
			} else if (interactionType.Equals("slide-l")) {
				assetName = "UIxinshouyindaotexiao3";
				UnityEngine.Object asset = ResourceManager.Instance.loadFromBundle ("Global", assetName);
				obj = UnityEngine.Object.Instantiate (asset) as GameObject;
				LuaUtil.initGameObject(obj, UIManager.maskRoot.transform, null);
			}
		}
		
		// Scene targets live in world space, so their position goes through the scene camera to
		// the screen, back to world space through the UI camera, and then into uiAttach local
		// space.
		if (targetPath.StartsWith("Scene/")) {
			// 1.找到场景中的相应角色
			targetObject = GameObject.Find(targetPath);
			if (targetObject != null) {
				// 2.将该角色在GUI坐标系中的坐标捕获
				string currentSceneName = FennoDexApplication.Instance.Variables["current_scene"] as string;
				GameObject sceneRoot = FennoDexApplication.Instance.Variables[currentSceneName + "Root"] as GameObject;
				SceneController sceneCtrl = sceneRoot.GetComponent<SceneController>();
				Camera mainCamera = sceneCtrl.cameraObject.GetComponent<Camera>();
				
				Vector3 tempVec = mainCamera.WorldToScreenPoint(targetObject.transform.position);

				Vector3 attPos = UINode.uiCamera.ScreenToWorldPoint(tempVec);

				attPos = UIManager.Instance.uiAttach.InverseTransformPoint(attPos);
				// 3.设置触发点的坐标
				obj.transform.localPosition = attPos;
			}
		} else {
			// A CloseButton target that cannot be found falls back to the current UI's CloseButton
			// under the same parent-name condition as in processEvent.
			targetObject = GameObject.Find(targetPath);
			if (targetObject == null && targetPath.Contains("CloseButton")) {
				GameObject cur_ui = UIManager.Instance.getCurUI();
				if (cur_ui != null && targetPath.Contains(cur_ui.transform.parent.gameObject.name)) {
					targetObject = cur_ui.transform.parent.FindChild("CloseButton").gameObject;
				}
			}
			if (targetObject != null) {
				// UI objects share the UI's world space, so converting into uiAttach local space
				// is the only step needed.
				Vector3 pos = targetObject.transform.position;
				pos = UIManager.Instance.uiAttach.InverseTransformPoint(pos);
				obj.transform.localPosition = pos;
			} else {
				isShow = false;
			}
		}
	}
}
