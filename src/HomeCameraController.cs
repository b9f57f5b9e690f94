/*
 * Drives a scrolling scene camera from one-finger touch drags, or from held left-mouse drags in
 * the editor, turning pointer axis deltas into a new local position plus horizontal and vertical
 * velocities. While a drag is active, moveCamera moves the transform directly and records
 * velocities. When no drag input arrives, updateCamera spends those velocities over time, so the
 * camera coasts sideways and glides vertically back toward origPos.y, ep or -sceneSize.y.
 * LateUpdate then clamps the horizontal view inside sceneSize and copies the camera's x onto the
 * home controller's underground root. Start must run before the others, since it caches the
 * transform, the UI camera and the HomeController.
 */
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Scene;
using UnityEngine;
using System;
using LitJson;

public class HomeCameraController : SceneCamera
{
    private bool inClickCheck = false;
    /// <summary>
    /// Only cleared by reset; nothing shown here reads it.
    /// </summary>
    private float timer = 0.0f;
    /// <summary>
    /// 鼠标按下的位置
    /// </summary>
    private Vector3 mouseDownPosition;
    /// <summary>
    /// 屏幕滑动水平速度
    /// </summary>
    private float velocityX = 0f;
    /// <summary>
    /// Vertical glide velocity. moveCamera sets it from how far the drag has gone past a boundary,
    /// and updateCamera spends it once dragging stops.
    /// </summary>
    private float velocityResetY = 0f;
    /// <summary>
    /// Its sign is chosen per vertical zone in moveCamera so that it opposes velocityResetY; it is
    /// zeroed when a glide ends.
    /// </summary>
    private float accelerateY = 0f;
    /// <summary>
    /// Only the magnitude stays fixed. moveCamera flips the sign whenever it matches velocityX, so
    /// the coast always decelerates.
    /// </summary>
    private float accelerateX = -4000f;
    /// <summary>
    /// Copies CheckButton on each updateCamera call. While it is false, Update returns early
    /// whenever the UI camera raycast hits something.
    /// </summary>
    private bool isupdate = false;
    private GameObject actionObject;
    private HomeController homeCtrl;
    public Vector3 origPos
    {
        get;
        set;
    }
    /// <summary>
    /// 点击ui 按钮的时候时候间速度为0
    /// </summary>
    public bool CheckButton
    {
        get;
        set;
    }
    public bool isMoveHero
    {
        get;
        set;
    }
    /// <summary>
    /// 偏移多少px
    /// </summary>
    private float padY = 287; // 720 - 433
    /// <summary>
    /// Vertical drag added up before vertical movement is let through; it is cleared when the glide
    /// back to origPos.y finishes.
    /// </summary>
    private float _lock = 0;
    private string isRetina = "false";
    private Camera uiCamera;
    private Transform myTrans;
    private Vector3 cameraSize = Vector3.zero;
    public bool hScroll = true;
    public Vector2 top
    {
        get;
        set;
    }
    /// <summary>
    /// 最大 y 速度
    /// </summary>
    private float MAX_VELOCITY_REBACK_Y = 1000f;
    private float ACCELERATE_Y = 250f;
    /// <summary>
    /// 最大可以锁定的纵向位移
    /// </summary>
    private float lockCache = 10f;
    private MoveCameraFSM _fsm;
    /// <summary>
    /// Created lazily on first read, with its ctrl pointed back at this camera.
    /// </summary>
    public MoveCameraFSM fsm
    {
        get
        {
            if (_fsm == null)
            {
                _fsm = new MoveCameraFSM();
                _fsm.ctrl = this; 
            }
            return _fsm;
        }
        set
        {
            _fsm = value;
        }
    }
    public bool hLock
    {
        get;
        set;
    }
    public Vector3 sceneSize
    {
        get;
        set;
    }
    void Start()
    {
        GameObject root = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        actionObject = root;
        homeCtrl = actionObject.GetComponent<HomeController>();
        uiCamera = GameObject.Find("UIRoot/Camera").GetComponent<Camera>();
        myTrans = transform;
    }
    public float getBottomAnchor()
    {
        return ep;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // The UI raycast test runs while updates are off or while NewbFSM is running, so a pointer
        // over UI leaves the camera untouched.
        if (!isupdate || NewbFSM.instance.isRunning)
        {
            RaycastHit hit;
            if (LuaUtil.cameraRaycast(uiCamera, out hit))
            {
                return;
            }
        }
        float deltaTime = Time.deltaTime;
        Vector3 tempPos = myTrans.localPosition;
        // isDraging is cleared each frame and set again only if moveCamera runs, so updateCamera's
        // clamps and glides resume as soon as input stops.
        if (DragSwitch)
        {
            isDraging = false;
            // With one touch the camera moves only in the Moved phase; other phases neither move
            // nor coast the camera that frame.
            if (LuaUtil.getTouchCount() == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    CheckButton = false;
                    moveCamera(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
                }
                else
                {
                }
            }
            else if (Input.GetMouseButton(0) && LuaUtil.isEditor())
            {
                CheckButton = false;
                moveCamera(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
            }
            else
            {
                // No drag input, so the stored velocities are spent.
                updateCamera();
            }
        }
    }

    public void updateCamera()
    {
        if (CheckButton)
        {
            isupdate = true;
        }
        else
        {
            isupdate = false;
        }

        float deltaTime = Time.deltaTime;
        Vector3 tempPos = myTrans.localPosition;
        //水平方向速度
        tempPos = myTrans.localPosition;
        // Horizontal coast. For example, with velocityX 800, accelerateX -4000 and deltaTime 0.02,
        // x grows by 16 and velocity drops to 720. While CheckButton is set, x is held but the
        // velocity still decays.
        if (velocityX != 0)
        {
            float x = tempPos.x;
            x += velocityX * deltaTime;
            x = Mathf.CeilToInt(x);
            if (CheckButton)
            {
                x = tempPos.x;
            }
            myTrans.localPosition = new Vector3(x, tempPos.y, tempPos.z);

            float _ad = velocityX + accelerateX * deltaTime;
            // If the product is zero or negative, the next step would reverse direction, so the
            // coast stops at zero instead.
            if (_ad * velocityX <= 0)
            {
                //加速度反向 相乘小于0
                velocityX = 0f;
            }
            else
            {
                velocityX = _ad;
            }
        }
        // moveCamera lets a drag run 100 units past the first or last building. Once released,
        // this snaps x back onto that building and kills the coast.
        if (isMoveHero && !isDraging)
        {
            ///到头或者到尾
            float x = tempPos.x;
            if (x < homeCtrl.buildingTable[0].transform.position.x)
            {
                velocityX = 0;
                x = homeCtrl.buildingTable[0].transform.position.x;
                myTrans.localPosition = new Vector3(x, tempPos.y, tempPos.z);
            }
            if (x > homeCtrl.buildingTable[homeCtrl.buildingTable.Count - 1].transform.position.x)
            {
                velocityX = 0;
                x = homeCtrl.buildingTable[homeCtrl.buildingTable.Count - 1].transform.position.x;
                myTrans.localPosition = new Vector3(x, tempPos.y, tempPos.z);
            }
        }
        // Re-read, because the steps above may have moved the transform.
        tempPos = myTrans.localPosition;
        if (!isDraging && velocityResetY != 0)
        {
            ///反弹纵向速度
            float y = tempPos.y;
            // Glide up toward origPos.y. Reaching it, or velocity falling below 0.01, snaps there
            // and also clears _lock so vertical locking starts over.
            if (hScroll)
            {
                if (y <= origPos.y)
                {
                    y += velocityResetY * deltaTime;
                    y = Mathf.CeilToInt(y);
                    velocityResetY = velocityResetY + accelerateY * deltaTime;
                    if (y >= origPos.y || velocityResetY < 0.01)
                    {
                        velocityResetY = 0;
                        accelerateY = 0;
                        y = origPos.y;
                        _lock = 0;
                    }
                }
                else if (y > origPos.y)
                {
                    // Above origPos.y: no glide, just snap back.
                    velocityResetY = 0;
                    accelerateY = 0;
                    y = origPos.y;
                    _lock = 0;
                }
            }
            else
            {
                // Below the floor -sceneSize.y: rise toward it and snap once it is reached or the
                // velocity fades.
                if (y <= -1f * sceneSize.y)
                {
                    y += velocityResetY * deltaTime;
                    y = Mathf.CeilToInt(y);
                    velocityResetY = velocityResetY + accelerateY * deltaTime;
                    if (y >= -1f * sceneSize.y || velocityResetY < 0.01)
                    {
                        velocityResetY = 0;
                        y = -1f * sceneSize.y;
                    }
                }
                else
                {
                    // Between ep and origPos.y: snaps to ep once y is at or below ep, or once
                    // velocityResetY exceeds 0.01.
                    if (y >= ep && y < origPos.y)
                    {
                        y += velocityResetY * deltaTime;
                        y = Mathf.CeilToInt(y);
                        velocityResetY += accelerateY * deltaTime;
                        if (y <= ep || velocityResetY > 0.01)
                        {
                            velocityResetY = 0;
                            y = ep;
                        }
                    }
                    else
                    {
                        // Anywhere else the glide runs freely, with the same sign-change stop used
                        // for velocityX.
                        y += velocityResetY * deltaTime;
                        y = Mathf.CeilToInt(y);
                        if (CheckButton)
                        {
                            y = tempPos.y;
                        }
                        myTrans.localPosition = new Vector3(tempPos.x, y, tempPos.z);
                        float _ad = velocityResetY + accelerateY * deltaTime;
                        if (_ad * velocityResetY <= 0)
                        {
                            //加速度反向 相乘小于0
                            velocityResetY = 0f;
                        }
                        else
                        {
                            velocityResetY = _ad;
                        }
                    }
                }
            }

            // In every branch above, y has been chosen, so one write is enough.
            myTrans.localPosition = new Vector3(tempPos.x, y, tempPos.z);
        }
    }

    /// <summary>
    /// Moves the camera.
    /// </summary>
    /// <param name="MouseX">Mouse X.</param>
    /// <param name="MouseY">Mouse Y.</param>
    public void moveCamera(float MouseX, float MouseY)
    {
        float deltaTime = Time.deltaTime;
        // A zero frame time would divide by zero in the velocity formulas below.
        if (deltaTime == 0)
        {
            return;
        }
        Vector3 tempPos = myTrans.localPosition;
        float x = tempPos.x;
        float y = tempPos.y;
		// Stays true unless the last vertical branch clears it, which keeps updateCamera's clamps
		// and glides out of the way.
		isDraging = true;
        //水平方向速度
        if (hScroll)
        {
            if (CheckButton)
            {
                // With CheckButton set, the argument is used as an absolute x instead of a delta.
                x = MouseX;
            }
            else
            {
                // Subtracts the scaled delta, so a positive MouseX lowers x.
                x -= MouseX * xSpeed * 0.5f;
                x = Mathf.CeilToInt(x);
                // Speed from this frame's step: moving from 100 to 112 in 0.02 s gives 600.
                velocityX = (x - tempPos.x) / deltaTime;
                if (accelerateX * velocityX > 0)
                {
                    //速度反向
                    accelerateX = -1f * accelerateX;
                }
                ///回滚
                if (isMoveHero)
                {
                    // Allows 100 units of overshoot past each end building, zeroing velocity at
                    // the limit.
                    if (x < homeCtrl.buildingTable[0].transform.position.x - 100)
                    {
                        velocityX = 0;
                        x = homeCtrl.buildingTable[0].transform.position.x - 100;
                    }
                    if (x > homeCtrl.buildingTable[homeCtrl.buildingTable.Count - 1].transform.position.x + 100)
                    {
                        velocityX = 0;
                        x = homeCtrl.buildingTable[homeCtrl.buildingTable.Count - 1].transform.position.x + 100;
                    }
                }
                myTrans.localPosition = new Vector3(x, y, tempPos.z);
            }
        }
        //纵向滚动
        float v = MouseY;
        float h = MouseX;
        //得到偏移量
        if (Mathf.Abs(_lock) < lockCache)
        {
            if (Mathf.Abs(v) > Mathf.Abs(h))
            {
                _lock += v;
                if (Mathf.Abs(_lock) >= lockCache)
                {
                    v += _lock;
                }
                else
                {
                    v = 0;
                }
            }
            else
            {
                v = 0;
            }
        }

        // The vertical zone is picked from the position before this drag step.
        if (!isMoveHero)
        {
            if (y > origPos.y)
            {
                accelerateY = 0;
                velocityResetY = 0;
                myTrans.localPosition = new Vector3(x, origPos.y, tempPos.z);
            }
            else if (y <= origPos.y && y >= 0)
            {
                // Zone [0, origPos.y]. The position is written only if the result is not above
                // origPos.y, so dragging past the top leaves y unchanged.
                hScroll = true;
                //下拉卡到边线
                y -= v * ySpeed;
                if (y <= origPos.y)
                {
                    accelerateY = -1f * ACCELERATE_Y;
                    // Glide speed is proportional to distance: 143.5 below origPos.y with padY 287
                    // gives 500.
                    velocityResetY = MAX_VELOCITY_REBACK_Y * (origPos.y - y) / padY;
                    if (CheckButton)
                    {
                        y = MouseY;
                    }
                    else
                    {
                        y = Mathf.CeilToInt(y);
                    }

                    myTrans.localPosition = new Vector3(x, y, tempPos.z);
                }
            }
            else if (y < 0 && y >= ep)
            {
                // Zone [ep, 0). The velocity is negative and proportional to y - ep, and the
                // positive acceleration works against it.
                hScroll = false;
                y -= v * ySpeed;
                accelerateY = ACCELERATE_Y;
                velocityResetY = -1f * MAX_VELOCITY_REBACK_Y * (y - ep) / padY;
                if (CheckButton)
                {
                    y = MouseY;
                }
                else
                {
                    y = Mathf.CeilToInt(y);
                }

                myTrans.localPosition = new Vector3(x, y, tempPos.z);
            }
            else if (y <= -1f * sceneSize.y)
            {

                // Drag damping below the floor: 1 at the floor, 0.5 at 143.5 below and 0 at padY
                // below, with padY 287.
                float v1 = 1f - (-1f * sceneSize.y - y) / padY;
                if (v1 > 1f) v1 = 1f;
                y -= ((v * ySpeed) * v1);
                accelerateY = -1f * ACCELERATE_Y;
                velocityResetY = MAX_VELOCITY_REBACK_Y * (-1f * sceneSize.y - y) / padY;
                // Hard stop padY below the floor, with no glide.
                if (y < -1f * sceneSize.y - padY)
                {
                    y = -1f * sceneSize.y - padY;
                    accelerateY = 0;
                    velocityResetY = 0;
                }
                if (CheckButton)
                {
                    y = MouseY;
                }
                else
                {
                    y = Mathf.CeilToInt(y);
                }

                myTrans.localPosition = new Vector3(x, y, tempPos.z);
            }
            else
            {
                //超出下线
                if (y < ep && y > -1f * sceneSize.y)
                {
                    hScroll = false;
                    // The local ySpeed hides the inherited one, so this zone drags at half speed.
                    float ySpeed = this.ySpeed;
                    ySpeed = this.ySpeed / 2;
                    y -= v * ySpeed;
                    // Half the frame speed becomes the glide speed, and accelerateY is set against
                    // it below.
                    velocityResetY = (y - tempPos.y) / deltaTime / 2f;

                    if (CheckButton)
                    {
                        y = MouseY;
                    }
                    else
                    {
                        y = Mathf.CeilToInt(y);
                    }
                    myTrans.localPosition = new Vector3(x, y, tempPos.z);

                    if (velocityResetY > 0)
                    {
                        accelerateY = -4000f;
                    }
                    else
                    {
                        accelerateY = 4000f;
                    }
                }
                else
                {
					// No zone matched, so the drag is treated as ended.
					isDraging = false;
                }
            }
        }
    }
    void LateUpdate()
    {
        if (tkCamera != null)
        {
            // A zero vector means the size has not been computed yet. It is computed once, from
            // target resolution divided by pixels per meter.
            if (cameraSize == Vector3.zero)
            {
                if (isRetina.Equals("true"))
                {
                    cameraSize = new Vector3(tkCamera.TargetResolution.x / tkCamera.CameraSettings.orthographicPixelsPerMeter,
                        tkCamera.TargetResolution.y / tkCamera.CameraSettings.orthographicPixelsPerMeter, 0);

                }
                else
                {
                    cameraSize = new Vector3(tkCamera.TargetResolution.x / tkCamera.CameraSettings.orthographicPixelsPerMeter,
                        tkCamera.TargetResolution.y / tkCamera.CameraSettings.orthographicPixelsPerMeter, 0);
                }

            }
            Vector3 temp = myTrans.localPosition;
            // The view rectangle is centred on the camera position.
            Rect viewRect = new Rect(temp.x - cameraSize.x / 2f, temp.y - cameraSize.y / 2f, cameraSize.x, cameraSize.y);

            if (viewRect.xMin < 0f)
            {
                // Moves right so the left edge sits at 0.
                myTrans.Translate(Mathf.CeilToInt(-viewRect.xMin), 0, 0);
            }
            else if (viewRect.xMax > sceneSize.x)
            {
                // Moves left by the overshoot, but never past the left edge. With sceneSize.x
                // 2000, width 800 and x 1700: xMax is 2100, so the shift is max(-100, -1300) =
                // -100.
                myTrans.Translate(Mathf.CeilToInt(Mathf.Max(sceneSize.x - viewRect.xMax, -viewRect.xMin)), 0, 0);
            }
            // Only x is copied; the root keeps its own y and z.
            homeCtrl.undergroundRoot.localPosition = new Vector3(myTrans.localPosition.x, homeCtrl.undergroundRoot.localPosition.y, homeCtrl.undergroundRoot.localPosition.z);
        }
    }

    public void reset()
    {
        // Only the timer is reset; position and velocities are left as they are.
        timer = 0;
    }
}
