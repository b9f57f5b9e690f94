/*
 * Base class for the backpack tab delegates. Start loads GemList from the global store, and
 * onClick is an empty virtual method that each tab subclass overrides to set its item count label
 * through uiRoot.
 */
using com.model.thrift.game;
using System.Collections.Generic;
using UnityEngine;
using com.message.thrift.city;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;

public class SwitchBagToggleDelegate : UIDelegate
{
    void Start()
    {
        gemList = FennoDexApplication.Instance.Variables["GemList"] as List<DGem>;
    }
    public List<DGem> gemList{get;set;}
    /// <summary>
    /// UI背包对象
    /// K 业务逻辑
    /// </summary>
    public UIBackpackController uiRoot;


    public virtual void onClick(GameObject obj)
    {

    }
}
