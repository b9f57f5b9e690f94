/*
 * Scrolls the world camera sideways by drag with inertia and keeps its view inside the scene
 * width. Update turns a one-finger drag, or a held mouse button in the editor, into velocityX,
 * then moves the camera by that velocity while slowing it down. A frame in which
 * LuaUtil.cameraRaycast hits through the UI camera does nothing. LateUpdate then clamps the view
 * rectangle to 0..sceneSize.x. After initBK runs, neither update moves the camera.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Scene;

public class WorldCameraController : SceneCamera {

  private bool inClickCheck = false;
  private float timer = 0;
  public Vector3 sceneSize { get; set; }
  public Vector3 origPos{ get; set; }
  private Vector3 mouseDownPosition = Vector3.zero;
		
  private float velocityX = 0f;								
  private float velocityResetY = 0f;
  private float accelerateY = 0f;
		
  private float accelerateX = -4000f;
  private float padY = 287f;
  private float MAX_VELOCITY_REBACK_Y = 1000f;
  private float ACCELERATE_Y = 250f;
  private float bottomAnchor = -414f;
  private float lockCache = 10.0f;
  private float _lock = 0f;

  private Camera uiCamera;
  private Transform myTrans;
  private bool isBK = false;
  private Vector3 cameraSize = Vector3.zero;
  private string isRetina = "false";
  
  public void initBK() {
    tkCamera = gameObject.GetComponent<tk2dCamera>();
    unityCamera = gameObject.GetComponent<Camera>();
    isRetina = PlayerPrefs.GetString("IsRetina");
    string os = PlayerPrefs.GetString("System");
    // Example: a target height of 1280 gives 2.
    tkCamera.CameraSettings.orthographicPixelsPerMeter = tkCamera.TargetResolution.y / 640;
    isBK = true;
  }

  void Start() {
    myTrans = transform;
    uiCamera = GameObject.Find("UIRoot/Camera").GetComponent<Camera>();
  }
  
  void Update() {
    if (isBK) {
      return;
    }
    RaycastHit rayHit;
    if (LuaUtil.cameraRaycast(uiCamera, out rayHit)) {
      return;
    }
    
    float deltaTime = Time.deltaTime;
    Vector3 pos = myTrans.localPosition;
    if (DragSwitch) {
      isDraging = false;
      if (LuaUtil.getTouchCount() == 1) {
        float x = pos.x;
        float y = pos.y;
        // A drag only sets velocityX from this frame's offset; the position itself changes in the
        // inertia step below.
        if (Input.GetTouch(0).phase == TouchPhase.Moved) {
          isDraging = true;
          x = x - Input.GetAxis("Mouse X") * xSpeed * 0.5f;
          x = Mathf.CeilToInt(x);
          velocityX = (x - pos.x) / deltaTime;
          // accelerateX is kept opposite to the drag direction so that it slows the motion.
          if (accelerateX * velocityX > 0) {
            accelerateX = accelerateX * -1;
          }
        }else {
          isDraging = false;
        }
      }else if (Input.GetMouseButton(0) && LuaUtil.isEditor()) {
        float x = pos.x;
        float y = pos.y;
        isDraging = true;
        x = x - Input.GetAxis("Mouse X") * xSpeed * 0.5f;
        x = Mathf.CeilToInt(x);
        velocityX = (x - pos.x) / deltaTime;
        if (accelerateX * velocityX > 0) {
          accelerateX = accelerateX * -1;
        }
      }
    }   

    pos = myTrans.localPosition;
    if (velocityX != 0) {
      float x = pos.x;
      x = x + velocityX * deltaTime;
      x = Mathf.CeilToInt(x);
      myTrans.localPosition = new Vector3(x, pos.y, pos.z);
      float v1 = velocityX + accelerateX * deltaTime;
      // Example: velocityX 800, accelerateX -4000 and 0.1 s frames give 400 and then 0. A step
      // that would reverse the sign stops the camera.
      if (v1 * velocityX <= 0) {
        velocityX = 0;
      }else {
        velocityX = v1;
      }
    }
  }

  void LateUpdate() {
    if (isBK) {
      return;
    }
    if (tkCamera != null) {
      // Computed once, on the first frame tkCamera exists, as the target resolution divided by
      // pixels per meter.
      if (cameraSize == Vector3.zero) {
        if (isRetina.Equals("true")) {
          cameraSize = new Vector3(tkCamera.TargetResolution.x / tkCamera.CameraSettings.orthographicPixelsPerMeter, 
                                   (tkCamera.TargetResolution.y) / tkCamera.CameraSettings.orthographicPixelsPerMeter, 
                                     0);
        }else {
          cameraSize = new Vector3(tkCamera.TargetResolution.x / tkCamera.CameraSettings.orthographicPixelsPerMeter, 
                                   (tkCamera.TargetResolution.y) / tkCamera.CameraSettings.orthographicPixelsPerMeter, 
                                   0);
        }
      }
      
      Vector3 pos=myTrans.localPosition;
      Rect rect= new Rect(pos.x - cameraSize.x / 2, pos.y - cameraSize.y / 2, cameraSize.x, cameraSize.y);
      if(rect.xMin<0) {
        myTrans.Translate(Mathf.CeilToInt(0 - rect.xMin), 0, 0);
      } else if(rect.xMax > sceneSize.x) {
        // Example: a scene 1000 wide and a view 1200 wide at x 600 give xMin 0 and xMax 1200.
        // Max(-200, 0) then keeps the left edge at 0 when the scene is narrower than the view.
        myTrans.Translate(Mathf.CeilToInt(Mathf.Max(sceneSize.x - rect.xMax, 0 - rect.xMin)),0,0);
      }
    }
  }

  private void reset() {
    timer = 0.0f;
  }
}
