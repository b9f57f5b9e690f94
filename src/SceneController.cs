/*
 * Turns single-touch or editor mouse input into picks of tagged scene objects, and skips frames
 * where LuaUtil.cameraRaycast reports a hit on the UI camera. checkClick works across frames. A
 * press on a tagged object stores the object, its tag and the pointer position, and timer runs
 * while the press is pending. The release reports the object only if the pointer stayed close and
 * the press was short. It must be called every frame, because touch phases and mouse button-down
 * or button-up flags last one frame. getMouseMoveDistance also writes mouseDownPosition, so it can
 * move the press point that checkClick measures from.
 */
using UnityEngine;
using System;

using FennoDex.Util;
using FennoDex.Controller;

public class SceneController : FrameController
{

    /// <summary>
    /// Tag from the pending press; empty means no press is pending, and a release is never reported
    /// with an empty tag.
    /// </summary>
    private string checkTag = string.Empty;
    public Transform cameraTrans;
    public GameObject cameraObject;
    public ObjectCollection audioMap;
    /// <summary>
    /// True from a press on a tagged object until reset(); only then does checkClick add frame time
    /// to timer.
    /// </summary>
    private bool inClickCheck;
    private float timer;
    private Camera uiCamera;
    private Vector3 mouseDownPosition;
    private GameObject checkObj;
    private bool isMousePress;
    private AudioSource curSecencAudioSource;
    /// <summary>
    /// Returns true only on the release frame that completes a click, with clickedObj set; on every
    /// other frame clickedObj is null.
    /// </summary>
    public bool checkClick(Camera camera, out GameObject clickedObj)
    {
        clickedObj = null;
        if (uiCamera == null)
        {
            uiCamera = GameObject.Find("UIRoot/Camera").GetComponent<Camera>();
        }
        // Time is added before the phase checks, so the release frame's own delta counts toward
        // the limit.
        if (inClickCheck)
        {
            timer += Time.deltaTime;
        }
        RaycastHit outHit;
        if (LuaUtil.getTouchCount() == 1 && !LuaUtil.cameraRaycast(uiCamera, out outHit))
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    Ray ray = camera.ScreenPointToRay(Input.mousePosition);
                    RaycastHit outInfo;
                    if (Physics.Raycast(ray, out outInfo))
                    {
                        // Objects tagged "Untagged" are ignored, so only tagged colliders can
                        // start a click.
                        if (!outInfo.transform.gameObject.tag.Equals("Untagged"))
                        {
                            inClickCheck = true;
                            mouseDownPosition = Input.mousePosition;
                            checkObj = outInfo.transform.gameObject;
                            checkTag = checkObj.tag;
                        }
                    }
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    // A click needs the LuaUtil.getSqrMagnitude result below 3600 (60 squared), at
                    // most 1 second on touch, and a stored tag; a touch held 1.2 seconds fails
                    // even without moving.
                    if (inClickCheck && LuaUtil.getSqrMagnitude(Input.mousePosition, mouseDownPosition) < 60.0f * 60.0f && timer <= 1.0f && !checkTag.Equals(string.Empty))
                    {
                        clickedObj = checkObj;
                        reset();
                        return true;
                    }
                    else
                    {
                        reset();
                    }
                }
            }
        }
        else if (LuaUtil.isEditor() && !LuaUtil.cameraRaycast(uiCamera, out outHit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit outInfo;
                if (Physics.Raycast(ray, out outInfo))
                {
                    if (!outInfo.transform.gameObject.tag.Equals("Untagged"))
                    {
                        inClickCheck = true;
                        mouseDownPosition = Input.mousePosition;
                        checkObj = outInfo.transform.gameObject;
                        checkTag = checkObj.tag;
                    }
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // The mouse path allows 10 seconds instead of 1, so a slow editor click still
                // counts.
                if (inClickCheck && LuaUtil.getSqrMagnitude(Input.mousePosition, mouseDownPosition) < 60.0f * 60.0f && timer <= 10.0f && !checkTag.Equals(string.Empty))
                {
                    clickedObj = checkObj;
                    reset();
                    return true;
                }
                else
                {
                    reset();
                }
            }
        }
        else
        {
            // Reached when the UI camera check hits, or outside the editor without exactly one
            // touch; any pending press is dropped.
            reset();
        }
        return false;
    }

    /// <summary>
    /// Keeps no state and checks no phase: returns the first tagged object under the pointer on any
    /// frame with one touch, or on every editor frame whether or not the button is held.
    /// </summary>
    public bool checkMouseDown(Camera camera, out GameObject clickedObj)
    {
        clickedObj = null;
        if (uiCamera == null)
        {
            uiCamera = GameObject.Find("UIRoot/Camera").GetComponent<Camera>();
        }
        RaycastHit outHit;
        if (LuaUtil.getTouchCount() == 1 && !LuaUtil.cameraRaycast(uiCamera, out outHit))
        {
            foreach (Touch touch in Input.touches)
            {
                Ray ray = camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit outInfo;
                if (Physics.Raycast(ray, out outInfo))
                {
                    if (!outInfo.transform.gameObject.tag.Equals("Untagged"))
                    {
                        clickedObj = outInfo.transform.gameObject;
                        return true;
                    }
                }
            }
        }
        else if (LuaUtil.isEditor() && !LuaUtil.cameraRaycast(uiCamera, out outHit))
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit outInfo;
            if (Physics.Raycast(ray, out outInfo))
            {
                if (!outInfo.transform.gameObject.tag.Equals("Untagged"))
                {
                    clickedObj = outInfo.transform.gameObject;
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// The result uses the state at entry, before this frame's press or release is applied: on the
    /// press frame it is 0 unless a press was already active, and on the release frame it is still
    /// measured from the press point.
    /// </summary>
    public float getMouseMoveDistance()
    {
        float sqrMagnitude = 0;
        if (isMousePress)
        {
            sqrMagnitude = LuaUtil.getSqrMagnitude(Input.mousePosition, mouseDownPosition);
        }
        if (LuaUtil.getTouchCount() == 1)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    isMousePress = true;
                    mouseDownPosition = Input.mousePosition;
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    isMousePress = false;
                }
            }
        }
        else if (LuaUtil.isEditor() )
        {
            if (Input.GetMouseButtonDown(0))
            {
                isMousePress = true;
                mouseDownPosition = Input.mousePosition;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                isMousePress = false;
            }
        }
        return sqrMagnitude;
    }
    /// <summary>
    /// Stateless: true on the frame the single touch ends or is canceled, or the left button is
    /// released in the editor.
    /// </summary>
    public bool getMouseUp()
    {
        if (LuaUtil.getTouchCount() == 1)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    return true;
                }
            }
        }
        else if (LuaUtil.isEditor())
        {
            if (Input.GetMouseButtonUp(0))
            {
                return true;
            }
        }
        return false;
    }
    public bool getMouseDown()
    {
        if (LuaUtil.getTouchCount() == 1)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    return true;
                }
            }
        }
        else if (LuaUtil.isEditor())
        {
            if (Input.GetMouseButtonDown(0))
            {
                return true;
            }
        }
        return false;
    }
    private void reset()
    {
        timer = 0.0f;
        inClickCheck = false;
        checkObj = null;
        checkTag = string.Empty;
    }

    public virtual void blurScreen(RenderTexture rt)
    {
    }

    public virtual void clearBlur()
    {
    }
}
