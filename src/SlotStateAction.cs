/*
 * Shows a building's slot state on its text mesh: "ready" when the slot opens and empty text when
 * it closes. The building and home controllers come from the event parameters in execute.
 */
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using com.message.thrift.city;
using UnityEngine;

public class SlotStateAction : SlotTimingAction
{
    private HomeController ncityCtrl;
    private BuildingController buildingCtrl;
    private bool sendReq = false;

    public override void execute(IEvent e)
    {
        base.execute(e);

        this.ncityCtrl = e.Param["cityCtrl"] as HomeController;
        this.buildingCtrl = e.Param["buildingCtrl"] as BuildingController;
    }

    protected override void onClose()
    {
        this.buildingCtrl.textMesh.text = string.Empty;
    }

    protected override void onOpen()
    {
        this.buildingCtrl.textMesh.text = "ready";
    }
}
