/*
 * Abstract base for UI items; InitItem receives an untyped parameter and does nothing here, so
 * subclasses override it.
 */
using UnityEngine;
using LitJson;
using FennoDex.Resource;
using FennoDex.Application;
using FennoDex.UI;
using com.model.bean.game.spec;
using com.model.thrift.game;
using Thrift.Protocol;
using FennoDex.Util;

public abstract class UIItemController : FennoDex.Controller.NormalController
{
    protected UIItemController ()
    {
    }
    
    public virtual void InitItem (object param)
    {
    }
}
