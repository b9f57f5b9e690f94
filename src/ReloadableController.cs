/*
 * Loads and unloads content according to how far a reference camera is from this object. Each
 * FixedUpdate converts the camera position into this object's local space. Inside the
 * distanceX/distanceY box it calls onReload; outside the larger cacheX/cacheY box it calls
 * onUnload; in between nothing changes. Once the camera reference is lost, the object destroys
 * itself, and OnDestroy then runs onUnload.
 */
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Application;
using System.Collections.Generic;

public class ReloadableController : FrameController
{
    private static int id=0;
    public float distanceX;
    public float distanceY;
    public float cacheX;
    public float cacheY;
    private int myId = -1;

    public bool Loaded
    {
        get;
        set;
    }
    public Transform refCameraTrans
    {
        get;
        set;
    }
    private LinkedListNode<FennoDexApplication.FrameExcutable> myNode;
    protected Transform myTrans;


    public void exchangeLayer(GameObject go, int mask)
    {
        go.layer = mask;

        for (int i = go.transform.childCount; i >= 1; i--)
        {
            exchangeLayer(go.transform.GetChild(i - 1).gameObject, mask);
        }
    }

    protected virtual void onReload()
    {

    }
    protected virtual void onUnload()
    {

    }
    void OnDestroy()
    {
        refCameraTrans = null;
        onUnload();
        base.OnDestroy();
    }
    protected void FixedUpdate()
    {
        // A missing camera reference, including one cleared by OnDestroy, means this object is no
        // longer tracked, so it removes itself at once.
        if (refCameraTrans == null)
        {
            DestroyImmediate(base.gameObject);
            return;
        }
        if (myTrans == null)
        {
            myTrans = this.transform;
        }        
        Vector3 localPos = myTrans.InverseTransformPoint(refCameraTrans.position);
        // The comparison is in local space, so the object's scale and rotation affect the
        // distances; for example, with a scale of 2 a world offset of 10 gives a local x of 5.
        if (Mathf.Abs(localPos.x) <= distanceX && Mathf.Abs(localPos.y) <= distanceY)
        {
            if (!Loaded)
            {
                onReload();
            }
        }
        else if (Mathf.Abs(localPos.x) > cacheX || Mathf.Abs(localPos.y) > cacheY)
        {
            if (Loaded)
            {
                onUnload();
            }
        }
    }
}
