/*
 * Scrolls a PvP scene camera vertically by dragging, with inertia, and keeps its view inside the
 * scene bounds. Update ignores input whenever a ray from the UI camera hits something. Otherwise
 * it turns a drag's change in y per frame into velocityY and moves the camera by that velocity,
 * while accelerateY, kept opposite in sign, slows it to zero. LateUpdate then clamps the view
 * rectangle against sceneSize after the move. initBK sets isBK, which switches both updates off,
 * and sets the tk2d camera's pixels per meter from its target resolution.
 */
using System;
using UnityEngine;
using FennoDex;
using FennoDex.Log;
using FennoDex.Event;
using FennoDex.Resource;
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Scene;

public class PvpCameraController : FennoDex.Scene.SceneCamera
{
	
	private bool inClickCheck;
	
	//! 计时
	private float timer;
	
	//! 鼠标按下处坐标
	private Vector3 mouseDownPosition;

	//! 拖动后的速度
	private float velocityY;

	private float accelerateX;

	private float velocityResetY;
	
	private float _lock;
	
	//! UI相机
	private Camera uiCamera;
	//! 与速度反向的加速度
	private float accelerateY = -4000f;

	private float padY = 287;
	
	private float MAX_VELOCITY_REBACK_Y = 1000f;
	
	private float ACCELERATE_Y = 250f;
	
	private float bottomAnchor = -414f;
	private float lockCache = 10;

	private Vector3 cameraSize = Vector3.zero;

	public PvpController pvpCtrl { get; set; }
	
	//! 滚动范围
	public Vector3 sceneSize { get; set; }

	public Vector3 origPos { get; set; }

	public bool isOneItem { get; set; }

	public Transform myTrans { get; set; }
	
	private string isRetina = "false";
	private bool isBK = false;
	
	public void initBK() {
		tkCamera = this.gameObject.GetComponent<tk2dCamera>();
		unityCamera = this.gameObject.GetComponent<Camera> ();
		isRetina = PlayerPrefs.GetString("IsRetina");
		string temp = PlayerPrefs.GetString("System");

		// Pixels per meter scales with target height: a height of 1278 gives 1278 / 639 * 2 = 4.
		tkCamera.CameraSettings.orthographicPixelsPerMeter = tkCamera.TargetResolution.y / 639f * 2f;
		
		isBK = true;
	}
	
	// Use this for initialization
	void Start ()
	{
		myTrans = this.transform;
		uiCamera = GameObject.Find("UIRoot/Camera").GetComponent<Camera>();
		GameObject pvpSceneRoot = FennoDexApplication.Instance.Variables["PvpSceneRoot"] as GameObject;
		pvpCtrl = pvpSceneRoot.GetComponent<PvpController>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isBK) {
			return ;
		}
		RaycastHit hit;
		if (LuaUtil.cameraRaycast(uiCamera, out hit)) {
			return;
		}

		// Velocity is the distance moved this frame divided by this time, so a 6 unit drag in a
		// 0.02 second frame gives 300 units per second.
		float time = Time.deltaTime;
		Vector3 pos = myTrans.localPosition;
		if (DragSwitch) {
			isDraging = false;
			if (LuaUtil.getTouchCount()==1) {

				float y = pos.y;
				
				if (Input.GetTouch(0).phase == TouchPhase.Moved) {
					isDraging = true;
					//! 计算出鼠标坐标变化所推算出的y值
					y -= Input.GetAxis("Mouse Y") * ySpeed * 0.5f;					
					// Positions are rounded up to whole units at each step.
					y = Mathf.CeilToInt(y);
					velocityY = (y - pos.y) / time;
					// accelerateY is flipped whenever it shares the velocity's sign, so it always
					// slows the camera down. A velocity of 300 keeps -4000, while a velocity of
					// -300 flips it to 4000.
					if (accelerateY * velocityY > 0) {
						accelerateY = -1 * accelerateY;
					}
				}else {
					isDraging = false;
				}
			}else if (Input.GetMouseButton(0) && LuaUtil.isEditor()) {
				float y = pos.y;
				isDraging = true;
				//! 计算出鼠标坐标变化所推算出的y值
				y -= Input.GetAxis("Mouse Y") * ySpeed * 0.5f;
				
				y = Mathf.CeilToInt(y);
				velocityY = (y - pos.y) / time;
				if (accelerateY * velocityY > 0) {
					accelerateY = -1 * accelerateY;
				}
			}

		}

		pos = myTrans.localPosition;
		if (velocityY != 0) {
			float y = pos.y;
			y = y + velocityY * time;
			y = Mathf.CeilToInt(y);
			myTrans.localPosition = new Vector3(568f,y,pos.z);
			//! 接下来，改变速度，实现减速效果
			float c = velocityY + accelerateY * time;
			//! 考虑到了是反方向加速的情况
			if (c * velocityY <= 0) {
				velocityY = 0;
			} else {
				velocityY = c;
			}
		}
	}

	void LateUpdate() {
		if (isBK) {
			return ;
		}
	if (tkCamera != null)
	{
		Vector3 tempVec = Vector3.zero;
		// cameraSize is worked out on the first LateUpdate that has a tk2d camera and then cached;
		// both branches give the target resolution divided by pixels per meter.
		if (this.cameraSize == Vector3.zero)
		{
			if (isRetina.Equals("true")) {
				tempVec = new Vector3(tkCamera.TargetResolution.x / tkCamera.CameraSettings.orthographicPixelsPerMeter, tkCamera.TargetResolution.y / tkCamera.CameraSettings.orthographicPixelsPerMeter, 0);
			}
			else {
				tempVec = new Vector3(tkCamera.TargetResolution.x / tkCamera.CameraSettings.orthographicPixelsPerMeter, tkCamera.TargetResolution.y / tkCamera.CameraSettings.orthographicPixelsPerMeter, 0);					
			}
			cameraSize = tempVec;
		}
		Vector3 pos = myTrans.localPosition;
		// The view rectangle reaches cameraSize below the camera's y, so that y is its top edge. A
		// bottom below 0 snaps the bottom to 0 for a single item and otherwise snaps the top to
		// sceneSize.y. A top above sceneSize.y is pulled back down to it.
		Rect rect = new Rect(pos.x - cameraSize.x / 2, pos.y - cameraSize.y, cameraSize.x, cameraSize.y);
		if (rect.yMin < 0) {
			if (this.isOneItem) {
				myTrans.Translate (0, Mathf.CeilToInt(0 - rect.yMin), 0);
			} else {
				myTrans.Translate (0, Mathf.CeilToInt(this.sceneSize.y - rect.yMax), 0);
			}
		} else if (rect.yMax > this.sceneSize.y) {
			myTrans.Translate (0, Mathf.CeilToInt(this.sceneSize.y - rect.yMax), 0);
		}
	}
}

private void reset() {
	timer = 0f;
}
}
