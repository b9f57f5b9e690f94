/*
 * Shows a UI by creating a background node under a shared attach point and fires the show callback
 * on the next LateUpdate. On hide it raises a close-UI event with NewbFSM and immediately destroys
 * the background, or this object when no background was created.
 */
using UnityEngine;	
using System.Security;

using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Controller;

public class UIController : NormalController
{
    private bool isShow;
    /// <summary>
    /// Static, so all instances share the attach point, fetched once from UIManager.
    /// </summary>
    private static Transform UIPanelTransform =  null;
    private GameObject bk = null;
    public string backgroundName;
    private TweenScale tween;

    public object transData { get; set; }

    protected void initBackground()
    {
    }

    public virtual void init(object param)
    {
    }
    protected void LateUpdate()
    {

        // One-shot flag set by show, so the callback runs once, in the first LateUpdate after
        // show.
        if (isShow == true)
        {
            isShow = false;
            this.CallBack();
        }
    }

    protected virtual void destroySelf()
    {
        NewbFSM.NewbEvent kcEvent = new NewbFSM.NewbEvent();
        kcEvent.type = NewbFSM.NewbEventType.NET_CLOSE_UI;
        kcEvent.param.Add(this.gameObject);
        NewbFSM.instance.processEvent(kcEvent);
        transform.parent = null;
        DestroyImmediate(gameObject);
    }
    private void destroyParent()
    {
        NewbFSM.NewbEvent kcEvent = new NewbFSM.NewbEvent();
        kcEvent.type = NewbFSM.NewbEventType.NET_CLOSE_UI;
        kcEvent.param.Add(this.gameObject);
        NewbFSM.instance.processEvent(kcEvent);
        bk.transform.parent = null;
        DestroyImmediate(bk);
    }
    private void CallBack()
    {
        if (finishCallBack != null)
        {
            finishCallBack();
        }
    }
    public delegate void callBack();
    private callBack finishCallBack;
    public void show(callBack cb = null)
    {
        finishCallBack = cb;
        if (UIPanelTransform == null)
        {
            UIPanelTransform = UIManager.Instance.uiAttach;
        }
        // Only a null name falls back to stringParam; an empty string is passed on as is.
        if(backgroundName == null)
        {
            backgroundName = stringParam.getValue("backgroundName");
        }
        bk = UINode.create("Global", backgroundName, UIPanelTransform);
        if (bk != null)
        {
            LuaUtil.initGameObject(gameObject, bk.transform, gameObject.name);
        }
        else
        {
        }
        isShow = true;
    }

    /// <summary>
    /// cb is called without a null check, so callers must pass one.
    /// </summary>
    public void hide(callBack cb)
    {
        if (bk != null)
        {
            destroyParent();
            cb();
        }
        else
        {
            destroySelf();
            cb();
        }
    }
}
