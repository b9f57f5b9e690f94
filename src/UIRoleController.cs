/*
 * Base for a role drawn in the UI. It keeps facing, animation name, rate and grey state, and
 * passes each change to avatorCtrl once an animation object exists. It can also build a camera
 * that renders the role's head into a 64x64 texture; Update then watches that texture after the
 * first frame.
 */
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.Resource;
using FennoDex.Log;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Controller;

public abstract class UIRoleController : ReloadableController
{
	public static int CS_HERO_HEAD = 45;
	public static int CS_HERO_BODY = 75;
	public static int CS_KING_HEAD = 45;
	public static int CS_MONSTER_BODY = 140;
	
	public RoleAvatorController avatorCtrl{get;set;}
	public GameObject avator{get;set;}
    public bool isRight { get; set;}
	public string baseAnimation{get;set;}
	public float rate{get;set;}
	public SceneController ctrlRoot{get;set;}

    private int frameCount;
	
	private bool _isGray = false;
	public bool isGray
	{
		// The value is stored even when no avatar exists yet.
		set {
			_isGray = value;
			if (avatorCtrl!=null) {
				avatorCtrl.setAvatorGrayState(_isGray);
			}
		}
		get {
			return _isGray;
		}
	}
	
    public virtual void turnRight() {
        // Acts only when facing actually changes. The flag flips even without an animation object,
        // but avatorCtrl is told only when animationObj is set.
        if (!isRight) {
			if (animationObj != null) {
				avatorCtrl.rate = rate;
	        	avatorCtrl.turnRightImpl();
			}
            isRight = true;
        }
    }
    public virtual void turnLeft() {
        if (isRight) {
			if (animationObj != null) {
				avatorCtrl.rate = rate;
	        	avatorCtrl.turnLeftImpl();
			}
            isRight = false;
        }
    }

    public void setBaseAnimation(string name, float rate = 1f) {
        if (isRight) {
            // When facing right, "_L" is appended to the name: "idle" becomes "idle_L".
            name += "_L";
        }
		// A negative rate is replaced with 1. Name and rate are stored even when there is nothing
		// to play yet.
		if (rate<0) {
			rate = 1;
		}
		this.rate = rate;
        baseAnimation = name;
		if (animationObj!=null) {
			avatorCtrl.rate = this.rate;
        	avatorCtrl.baseAnimation = name;
        	avatorCtrl.playAnimation();
		}
    }
	
	protected GameObject animationObj;

    protected RenderTexture generateHeadTexture(int cameraSize) {
        RenderTexture rt = new RenderTexture(64,64,0,RenderTextureFormat.ARGB32);

        // The camera is parented under the cameraAnchor child. It clears to transparent and
        // renders orthographically with the given size into the returned texture.
        GameObject cameraObject = new GameObject(gameObject.name + "-c");
		Transform anchorTrans = transform.FindChild("cameraAnchor");
		LuaUtil.initGameObject(cameraObject,anchorTrans,null);

        Camera cameraCom = cameraObject.AddComponent<Camera>();
        cameraCom.clearFlags = CameraClearFlags.SolidColor;
        cameraCom.backgroundColor = Color.clear;
        cameraCom.cullingMask = 3;

        cameraCom.isOrthoGraphic = true;
        cameraCom.orthographicSize = cameraSize;
        cameraCom.nearClipPlane = -10.0f;
        cameraCom.farClipPlane = 10.0f;
        
        // The viewport height is the screen's width-to-height ratio, at most 1.
        cameraCom.rect = new Rect(0,0,1.0f,Mathf.Clamp01((float)Screen.width/Screen.height));
        cameraCom.targetTexture = rt;

        refCameraTrans = cameraObject.transform;

        // Flags Update to start watching this head texture.
        needHeadTex = true;

        return rt;
    }

	protected bool needHeadTex = false;
    protected bool hasGenerated = false;

    protected static int index = 0;
	protected void Update() {
        // The first Update call always returns, so checks start from the second frame.
        if (frameCount++ < 1) {
            return;
        }
        if (!needHeadTex) {
            return;
        }

        if (hasGenerated) {
            refCameraTrans = null;
            // index is static, so this decrement is shared by every role instance.
            index--;
        }
	}
}
