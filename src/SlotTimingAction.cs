/*
 * Watches the city's SlotType every frame and fires overridable hooks when it changes: onClose for
 * a change to 1, and onOpen for a change to 3 while BuildingList's count differs from the global
 * BuildingLimit. The city controller and the build-mark text are looked up from cityObject on the
 * first unpaused frame.
 */
using UnityEngine;
using FennoDex.Event;
using FennoDex.Action;
using FennoDex.UI;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using com.model.thrift.game;

public class SlotTimingAction :FrameAction {

    private TextMesh text;
    public GameObject cityObject;
    protected HomeController cityCtrl;
    /// <summary>
    /// oldType starts at 0, so a SlotType of 1 or 3 already counts as a change on the first frame.
    /// </summary>
    private int oldType;
    private com.model.thrift.global.DGlobalProfile global;

    public SlotTimingAction()
    {
    }

     
    public override void execute(IEvent e)
    {
        base.execute(e);
        global = FennoDexApplication.Instance.Variables["DGlobalProfile"] as com.model.thrift.global.DGlobalProfile;
    }

    // Update is called once per frame
    void Update()
    {
        if (Finished || isPaused)
        {
            return;
        }
        if (cityCtrl == null)
        {
            cityCtrl = cityObject.GetComponent<HomeController>();
            BuildingController mark = cityCtrl.buildMark;
            text = mark.textMesh;
        }
        DCity city = cityCtrl.data;
        System.Collections.Generic.List<DBuilding> list = FennoDexApplication.Instance.Variables["BuildingList"] as System.Collections.Generic.List<DBuilding>;
        if (city.SlotType!=oldType)
        {
            if (city.SlotType == 1)
            {
                onClose();
            }
            else if (city.SlotType == 3 && list.Count != global.BuildingLimit)
            {
                onOpen();
            }
            // oldType is updated even when no hook fires, so a change to 3 while the count equals
            // BuildingLimit does not call onOpen later unless SlotType changes again.
            oldType = city.SlotType;
        }
    }

    protected virtual void onClose()
    {
    }

    protected virtual void onOpen()
    {
    }
}
