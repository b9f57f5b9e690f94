/*
 * Plays one step of a guided bubble dialogue. init picks the left or right side, spawns either a
 * character prefab or a monster root under that side's anchor, names the speaker and wires
 * animation-event callbacks. For a character, its animation event calls handleAnimationEvent to
 * show the bubble. The bubble animation's event then calls bubbleAnimationEvent to fill in the
 * localized text, and that calls OnFinish to put the character back to idle. A monster has no such
 * event, so init shows the bubble itself and Update repeats that once after a delay. With isDelete
 * nonzero, init reuses what an earlier call spawned and only replays the bubble.
 */
using UnityEngine;
using LitJson;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Resource;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Event;
using com.model.thrift.game;
using com.model.bean.game.spec;
/**
 * 新手引导气泡对话
 * 
 */ 
public class UINewbBubbleController : UIController
{
	
	public Transform leftAnchor;
	public Transform rightAnchor;
	
	public Transform leftMonsterAnchor;
	public Transform rightMonsterAnchor;
	
	public UILabel leftName;
	public UILabel rightName;
	
	public UILabel leftContent;
	public UILabel rightContent;
	
	public GameObject bubbleObjLeft;
	public GameObject bubbleObjectRight;
	
	/// <summary>
	/// Monster root created by init for "m-" roles; a later call with isDelete nonzero does not
	/// replace it.
	/// </summary>
	public GameObject prefabObj {
		get;
		set;	
	}	
	
	public IMonster monsterSpec {
		get;
		set;	
	}
    
    public Transform uiCamera;
	
	/// <summary>
	/// Holds init's isLeft: 1 means the left side, any other value the right; the event handlers
	/// read it to pick which bubble and label to use.
	/// </summary>
	private int isVer;//判断角色显示在左边或者右边

	/// <summary>
	/// Character prefab from the last init with isDelete 0; later calls with isDelete nonzero and
	/// OnFinish drive its animator.
	/// </summary>
	private GameObject dlg;//角色

    /// <summary>
    /// Id as passed to init, before the nickname remapping; the remapping only changes the local
    /// used for loading and naming, and OnFinish checks just this field's prefix.
    /// </summary>
    private string roleId;

	/**
	 * 初始化ui
	 * 人名 
	 * 左右边
	 * 文本data
	 */
	public void init (string content, string roleId, string roleName, int isLeft, int isDelete)
	{
		JsonData jsonData = FennoDexApplication.Instance.Config ["string"] as JsonData;
		DPlayerProfile player = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
        DKingdom kingdom = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;

		// content is a string-table key, looked up only once the bubble animation fires its event.
		this.content = content;
		this.roleId = roleId;
		
        this.isVer = isLeft;

        // When the player has a nickname (neither empty nor the literal text "null"), either of
        // the two XSYD ids is swapped for the one matching KingdomImage: 1 picks XSYD-guowangtou,
        // 2 picks XSYD-wanghoutou, and other values leave it as it is.
        if (!player.NickName_K.Equals("null") && !player.NickName_K.Equals(string.Empty))
        {
            if (kingdom.KingdomImage == 1)
            {
                if (roleId.Equals("XSYD-guowangtou") || roleId.Equals("XSYD-wanghoutou"))
                {
                    roleId = "XSYD-guowangtou";
                }
            }

            if (kingdom.KingdomImage == 2)
            {
                if (roleId.Equals("XSYD-guowangtou") || roleId.Equals("XSYD-wanghoutou"))
                {
                    roleId = "XSYD-wanghoutou";
                }
            }
        }

		var leftBubbleAnchor = bubbleObjLeft.GetComponent<UIAnchor>();
		var rightBubbleAnchor = bubbleObjectRight.GetComponent<UIAnchor>();
		
		// Mirrored offsets: the left bubble sits 140 px right of its anchor, the right one 140 px
		// left, and both sit 40 px up.
		leftBubbleAnchor.pixelOffset.x = 140;
		leftBubbleAnchor.pixelOffset.y = 40;
		
		rightBubbleAnchor.pixelOffset.x = -140;
		rightBubbleAnchor.pixelOffset.y = 40;
		
		// 不包含怪兽
		if (!roleId.StartsWith("hero-") && !roleId.StartsWith("m-")) {
			
			// Ids starting with "hero-" match neither this branch nor the "m-" one, so for them
			// init only sets the fields and the bubble offsets.
			if (isLeft == 1) {
				
				// isDelete 0 starts a new speaker: both content labels stay hidden until
				// bubbleAnimationEvent fills one, and the prefab named after roleId is loaded from
				// the Global bundle.
				if (isDelete == 0) {
                    
					leftContent.text = string.Empty;
					bubbleObjLeft.SetActive (true);
					bubbleObjectRight.SetActive (false);
					
					leftContent.gameObject.SetActive (false);
					
					rightContent.gameObject.SetActive (false);

					var prefab = ResourceManager.Instance.loadFromBundle ("Global", roleId + ".prefab");
					
					dlg = Object.Instantiate(prefab) as GameObject;
					
					LuaUtil.initGameObject(dlg, leftAnchor, null);

                    if ((roleId.Equals("XSYD-guowangtou") || roleId.Equals("XSYD-wanghoutou")) && !player.NickName_K.Equals("null") && !player.NickName_K.Equals(string.Empty))
                    {
                        leftName.text = player.NickName_K;
                    }
                    else
                    {
                        leftName.text = JsonUtil.getString(jsonData, roleName);
                    }
					
					// The animator on the prefab's donghua/1 child drives the speaker, and its
					// event listener is wired to handleAnimationEvent, which reveals the bubble.
					AnimationEventListener aceListener = dlg.transform.FindChild("donghua").FindChild("1").gameObject.GetComponent<AnimationEventListener>();
					
					Animator dongHuaAnimator = aceListener.gameObject.GetComponent<Animator>();
					
					// Unscaled time keeps the animation running even when Time.timeScale is 0.
					dongHuaAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
					
					aceListener.callback = handleAnimationEvent;
					
					Animator bubbleAnimator = bubbleObjLeft.transform.FindChild ("XSYDrenwu1-qipao").gameObject.GetComponent<Animator>();
					
					AnimationEventListener bubbleAceListener = bubbleAnimator.GetComponent<AnimationEventListener> ();
					
					// The bubble's own animation event later fills in the text through
					// bubbleAnimationEvent.
					bubbleAceListener.callback = bubbleAnimationEvent;
					
					// 显示动作
					dongHuaAnimator.SetBool ("isSay", true);
					dongHuaAnimator.SetBool ("isIdle", false);
					
				} else {
					// isDelete nonzero keeps the prefab spawned by an earlier call and restarts
					// the left bubble animation from its named state, whose event then shows the
					// new content.
					leftContent.text = string.Empty;
					leftContent.gameObject.SetActive(false);
					rightContent.gameObject.SetActive(false);
					
					Animator bubbleAnimator = bubbleObjLeft.transform.FindChild ("XSYDrenwu1-qipao").gameObject.GetComponent<Animator>();
				
					bubbleAnimator.Play ("XSYDrenwu1-qipaoAnimation");

                    // The player's nickname stands in for the name only for the two XSYD ids;
                    // every other speaker uses the string-table entry keyed by roleName.
                    if ((roleId.Equals("XSYD-guowangtou") || roleId.Equals("XSYD-wanghoutou")) && !player.NickName_K.Equals("null") && !player.NickName_K.Equals(string.Empty))
                    {
                        leftName.text = player.NickName_K;
                    }
                    else
                    {
                        leftName.text = JsonUtil.getString(jsonData, roleName);
                    }
					
					Animator dongHuaAnimator = null;
					if (dlg != null) {
						dongHuaAnimator = dlg.transform.FindChild("donghua").FindChild("1").gameObject.GetComponent<Animator>();
					}
					
					dongHuaAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;

					AnimationEventListener bubbleAceListener = bubbleAnimator.GetComponent<AnimationEventListener> ();

					bubbleAceListener.callback = bubbleAnimationEvent;
					
					dongHuaAnimator.SetBool ("isSay", true);
					dongHuaAnimator.SetBool ("isIdle", false);
				}
				
				
			} else {
				
				// The right side mirrors the left branch, using rightAnchor, rightName,
				// rightContent and the XSYDrenwu2 bubble.
				if (isDelete == 0) {
					
					rightContent.text = string.Empty;
					
					bubbleObjLeft.SetActive (false);
					bubbleObjectRight.SetActive (true);
					
					
					leftContent.gameObject.SetActive (false);
					rightContent.gameObject.SetActive (false);

					var prefab = ResourceManager.Instance.loadFromBundle ("Global", roleId + ".prefab");
					
					dlg = Object.Instantiate(prefab) as GameObject;
					
					LuaUtil.initGameObject(dlg, rightAnchor, null);
					
                    if ((roleId.Equals("XSYD-guowangtou") || roleId.Equals("XSYD-wanghoutou")) && !player.NickName_K.Equals("null") && !player.NickName_K.Equals(string.Empty))
                    {
                        rightName.text = player.NickName_K;
                    }
                    else
                    {
                        rightName.text = JsonUtil.getString(jsonData, roleName);
                    }

					AnimationEventListener aceListener = dlg.transform.FindChild("donghua").FindChild("1").gameObject.GetComponent<AnimationEventListener>();
					
					Animator dongHuaAnimator = aceListener.gameObject.GetComponent<Animator>();
					
					aceListener.callback = handleAnimationEvent;

                    dongHuaAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
					
					Animator bubbleAnimator = bubbleObjectRight.transform.FindChild ("XSYDrenwu2-qipao").gameObject.GetComponent<Animator>();
					
					AnimationEventListener bubbleAceListener = bubbleAnimator.GetComponent<AnimationEventListener> ();

					bubbleAceListener.callback = bubbleAnimationEvent;
					
					// 显示动作
					dongHuaAnimator.SetBool ("isSay", true);
					dongHuaAnimator.SetBool ("isIdle", false);
					
				} else {
					
					rightContent.text = string.Empty;
					
					leftContent.gameObject.SetActive(false);
					rightContent.gameObject.SetActive(false);

					Animator bubbleAnimator = bubbleObjectRight.transform.FindChild ("XSYDrenwu2-qipao").gameObject.GetComponent<Animator>();
				
					bubbleAnimator.Play ("XSYDrenwu2-qipaoAnimation");
					
                    if ((roleId.Equals("XSYD-guowangtou") || roleId.Equals("XSYD-wanghoutou")) && !player.NickName_K.Equals("null") && !player.NickName_K.Equals(string.Empty))
                    {
                        rightName.text = player.NickName_K;
                    }
                    else
                    {
                        rightName.text = JsonUtil.getString(jsonData, roleName);
                    }
					
					Animator dongHuaAnimator = null;
					if (dlg != null) {
						dongHuaAnimator = dlg.transform.FindChild("donghua").FindChild("1").gameObject.GetComponent<Animator>();
					}
					
					dongHuaAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;

					AnimationEventListener bubbleAceListener = bubbleAnimator.GetComponent<AnimationEventListener> ();

					bubbleAceListener.callback = bubbleAnimationEvent;

					dongHuaAnimator.SetBool ("isSay", true);
					dongHuaAnimator.SetBool ("isIdle", false);
				}
			}
			
		} else if (roleId.StartsWith("m-")) {
			
			
			/// 怪兽表现
			if (isDelete == 0) {
				
				// Monster speakers are built from the shared UIMonsterRoot prefab rather than a
				// prefab per id; the spec is looked up by roleId and handed to the controller with
				// setData.
				var prefab = ResourceManager.Instance.loadFromBundle ("Global", "UIMonsterRoot.prefab");
			
				prefabObj = Object.Instantiate(prefab) as GameObject;
				
				if (isLeft == 1) {
					
					leftContent.text = string.Empty;
					leftContent.gameObject.SetActive (false);
					
					rightContent.gameObject.SetActive (false);
					
					LuaUtil.initGameObject(prefabObj, leftMonsterAnchor, roleId);
					
					UIMonsterController ctrl = prefabObj.GetComponent<UIMonsterController>();	
					
					monsterSpec = FennoDexApplication.getSpecItem<IMonster>(roleId);
					
					// The controller gets the mask camera root as its camera reference, and its
					// reload keys the avatar cache by the spec's Type.
					ctrl.refCameraTrans = UIManager.Instance.uiMaskCameraRoot;	
					ctrl.setData(monsterSpec);
					
					bubbleObjLeft.SetActive (true);
					bubbleObjectRight.SetActive (false);
					
					// No character animation event exists here, so the bubble is shown directly;
					// the argument is ignored.
					handleAnimationEvent(string.Empty);
					
					// Monster names come from the "ui.monster.name." prefix plus roleName.
					leftName.text = JsonUtil.getString(jsonData, "ui.monster.name." + roleName);
					
					Animator bubbleAnimator = bubbleObjLeft.transform.FindChild ("XSYDrenwu1-qipao").gameObject.GetComponent<Animator>();
					
					AnimationEventListener bubbleAceListener = bubbleAnimator.GetComponent<AnimationEventListener> ();
					
					bubbleAceListener.callback = bubbleAnimationEvent;
					
					// A left-side monster is turned right and a right-side one left, then put on
					// its idle base animation.
					ctrl.turnRight();
					
					ctrl.setBaseAnimation("idle", 1);
					
				} else {
					
					rightContent.text = string.Empty;
					
					leftContent.gameObject.SetActive(false);
					
					rightContent.gameObject.SetActive(false);

					LuaUtil.initGameObject(prefabObj, rightMonsterAnchor, roleId);

					UIMonsterController ctrl = prefabObj.GetComponent<UIMonsterController>();	
					
					monsterSpec = FennoDexApplication.getSpecItem<IMonster>(roleId);
					
					ctrl.refCameraTrans = UIManager.Instance.uiMaskCameraRoot;	
					ctrl.setData(monsterSpec);
					
					bubbleObjLeft.SetActive(false);
					bubbleObjectRight.SetActive(true);
					
					handleAnimationEvent(string.Empty);
					
					rightName.text = JsonUtil.getString(jsonData, "ui.monster.name." + roleName);
					
					Animator bubbleAnimator = bubbleObjectRight.transform.FindChild ("XSYDrenwu2-qipao").gameObject.GetComponent<Animator>();
					
					AnimationEventListener bubbleAceListener = bubbleAnimator.GetComponent<AnimationEventListener> ();

					bubbleAceListener.callback = bubbleAnimationEvent;
					
					ctrl.turnLeft();
					
					ctrl.setBaseAnimation("idle", 1);
				}
				
			} else {
			
				// Replay for a monster: no new root is made; only the bubble animation restarts
				// and the name is set again.
				if (isLeft == 1) {
				
					leftContent.text = string.Empty;
					leftContent.gameObject.SetActive(false);
				
					rightContent.gameObject.SetActive(false);
				
					Animator bubbleAnimator = bubbleObjLeft.transform.FindChild ("XSYDrenwu1-qipao").gameObject.GetComponent<Animator>();
				
					bubbleAnimator.Play ("XSYDrenwu1-qipaoAnimation");
				
					leftName.text = JsonUtil.getString(jsonData, "ui.monster.name." + roleName);
					
					AnimationEventListener bubbleAceListener = bubbleAnimator.GetComponent<AnimationEventListener> ();
					
					bubbleAceListener.callback = bubbleAnimationEvent;
				
				} else {
				
					rightContent.text = string.Empty;
				
					leftContent.gameObject.SetActive(false);
					rightContent.gameObject.SetActive(false);
					
					Animator bubbleAnimator = bubbleObjectRight.transform.FindChild ("XSYDrenwu2-qipao").gameObject.GetComponent<Animator>();
				
					bubbleAnimator.Play ("XSYDrenwu2-qipaoAnimation");
					
					rightName.text = JsonUtil.getString(jsonData, "ui.monster.name." + roleName);
					
					AnimationEventListener bubbleAceListener = bubbleAnimator.GetComponent<AnimationEventListener> ();
					
					bubbleAceListener.callback = bubbleAnimationEvent;
				}
			
			}
			
			// Set on both monster paths so that Update calls handleAnimationEvent once more.
			isMonster = true;
		}
		
	}
	
	
	/// <summary>
	/// Shows the bubble on the isVer side, hides the other one and switches the shown one to
	/// unscaled time; eve is not read.
	/// </summary>
	public void handleAnimationEvent (string eve)
	{
		if (isVer == 1) {
			var widget = bubbleObjLeft.transform.FindChild ("XSYDrenwu1-qipao").gameObject;
			widget.SetActive (true);
				
			Animator bubbleAnimator = widget.GetComponent<Animator>();
			bubbleAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
				
			bubbleObjectRight.transform.FindChild ("XSYDrenwu2-qipao").gameObject.SetActive (false);
				
		} else {
			bubbleObjLeft.transform.FindChild ("XSYDrenwu1-qipao").gameObject.SetActive (false);
				
			var widget = bubbleObjectRight.transform.FindChild ("XSYDrenwu2-qipao").gameObject;
			widget.SetActive (true);
				
			Animator bubbleAnimator = widget.GetComponent<Animator>();
			bubbleAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;				
		}
	}
	
	/// <summary>
	/// Called by the bubble animation's event: it looks up content in the string table, shows it on
	/// the isVer side, then calls OnFinish.
	/// </summary>
	public void bubbleAnimationEvent (string eve)
	{
		JsonData jsonData = FennoDexApplication.Instance.Config ["string"] as JsonData;
		
		if (isVer == 1) {
			leftContent.text = JsonUtil.getString (jsonData, content);
			
			leftContent.gameObject.SetActive (true);
			
			OnFinish ();
		} else {
			rightContent.text = JsonUtil.getString (jsonData, content);
			
			rightContent.gameObject.SetActive (true);
			
			OnFinish ();
		}
	}

    private string content;
	
	private float timer=0f;
	
	private bool isMonster=false;
	
	/// <summary>
	/// Only character-prefab speakers are touched, with their animator flipped from saying to idle;
	/// monster and hero- ids skip it.
	/// </summary>
	public void OnFinish ()
	{
        if (!roleId.StartsWith("hero-") && !roleId.StartsWith("m-"))
        {
            Animator dongHuaAnimator = null;

            if (dlg != null)
            {
                dongHuaAnimator = dlg.transform.FindChild("donghua").FindChild("1").gameObject.GetComponent<Animator>();
            }

            dongHuaAnimator.SetBool("isIdle", true);
            dongHuaAnimator.SetBool("isSay", false);
        }
	}
	
	void Update ()
	{
		// timer runs every frame whether or not a monster is showing and resets only when the
		// check fires, so if more than a second has built up, a new monster line triggers
		// handleAnimationEvent on the very next frame.
		timer += Time.deltaTime;
		
		if (timer > 1 && isMonster == true) {
			
			/// 怪物隐藏说话
			
			handleAnimationEvent ("over");
			
			timer = 0;
			
			isMonster = false;
		}
	}
}
