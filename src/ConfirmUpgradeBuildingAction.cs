/*
 * Shows a confirm dialog for a building upgrade; on confirm it calls UpgradeBuilding on the
 * UIBuildingupController passed as uiCtrl, while cancel only hides the dialog, and both paths
 * finish the action.
 */
using UnityEngine;

using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Util;

using LitJson;

public class ConfirmUpgradeBuildingAction : ConfirmAction
{
    private UIBuildingupController uiCtrl;

    public override void execute(IEvent e)
    {
        base.execute(e);

        if(e.Param.ContainsKey("uiCtrl")) {
            this.uiCtrl = e.Param["uiCtrl"] as UIBuildingupController;
        }

        JsonData str = FennoDexApplication.Instance.Config["string"] as JsonData;
        this.show(JsonUtil.getString(str, "ui.confirm.name.upgradeBuilding"));
    }

    protected override void onConfirm()
    {
        // The upgrade itself is delegated; this action posts no request of its own.
        this.uiCtrl.UpgradeBuilding();

        this.hide(true);
        this.finish();
    }

    protected override void onCancel()
    {
        this.hide(false);
        this.finish();
    }
}
