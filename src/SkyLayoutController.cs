/*
 * A scroll background whose onUpdateItem override is empty, so scroll row refreshes leave its
 * items unchanged.
 */
using FennoDex.Cache;
using FennoDex.Controller;
using FennoDex.UI;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.StateMachine;
using com.model.thrift.game;
using com.model.bean.game.spec;
using UnityEngine;

public class SkyLayoutController : ScrollBackgroundController
{
    private SkylandController sceneCtrl;

    protected override void onUpdateItem(Transform item)
    {
    }

}
