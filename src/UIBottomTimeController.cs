/*
 * Keeps the init parameter in transData, and in underCtrl when it is a
 * UIUndergroundInfoController; otherwise underCtrl is null. Start does nothing.
 */
using System;
using FennoDex.Util;
using com.model.thrift.global;
using com.model.thrift.game;

public class UIBottomTimeController : UIController
{
    public UIUndergroundInfoController underCtrl
    {
        set;
        get;
    }

    void Start()
    {
    }

    public override void init(Object param)
    {
        this.transData = param;
        underCtrl = param as UIUndergroundInfoController;
    }
}
