/*
 * Camera component for the king scene. initBK turns an instance into the background camera: it
 * fetches the tk2d and Unity cameras on the same object and sets pixels-per-meter from the target
 * height. Start caches the transform and finds the UI camera by its path in the hierarchy.
 */
using UnityEngine;
using FennoDex.Scene;
using FennoDex.Util;
using FennoDex.UI;

public class KingdomCameraController: SceneCamera {
	public Vector3 sceneSize {get;set;}
	public Vector3 origPos {get;set;}
	private Vector3 cameraSize = Vector3.zero;

	private float accelerateX = -4000f;
	private float padY = 287f;
	private float MAX_VELOCITY_REBACK_Y = 1000f;
	private float ACCELERATE_Y = 250f;

	private bool inClickCheck;
	private float timer;
	private Vector3 mouseDownPosition;
	private float velocityX;
	private string isRetina = "false";
	private float velocityResetY;
	private float accelerateY;
	private float _lock;
	private float lockCache = 10f;

	private Camera uiCamera;

	private Transform myTrans;

	private bool isBK;

	/// <summary>
	/// Called by KingSceneController before it reads the main camera's settings.
	/// </summary>
	public void initBK(){
		tkCamera = base.gameObject.GetComponent<tk2dCamera>();
		unityCamera = base.gameObject.GetComponent<Camera>();
		isRetina = PlayerPrefs.GetString ("IsRetina");
		string system = PlayerPrefs.GetString ("System");
		// Scales pixels-per-meter with screen height: a 640-pixel target gives 640 / 639 * 2 ≈
		// 2.003.
		tkCamera.CameraSettings.orthographicPixelsPerMeter = tkCamera.TargetResolution.y/639*2;
		isBK = true;
	}

	void Start () {
		myTrans = transform;
		// Throws if no object exists at "UIRoot/Camera" when this starts.
		uiCamera = GameObject.Find("UIRoot/Camera").GetComponent<Camera>();	
	}

	// Update is called once per frame
	void Update () {}

	void LateUpdate () {
		return;
	}

	private void reset(){
		timer = 0f;
	}
}
