/*
 * Base for the received-items popups: it holds the icon anchor, icon prefab and camera, plus the
 * list of hero refIds that subclasses fill. Its own init does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Resource;
using FennoDex.Application;

public class UICommonHuoDeController : UIController {

    public Transform itemAhcor;
    public UnityEngine.Object itemObj;
    public Transform cameraTrans;
    public List<string> refIdList = new List<string>();   //存储refId

    // Use this for initialization
    public override void init(object param) {
       
    }
}
