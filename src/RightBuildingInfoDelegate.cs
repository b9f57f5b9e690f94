/*
 * Moves the building info panel to the building at the next position. On the first click it
 * records the current building's position in the controller; each click then advances that mark by
 * one and shows the matching building from the current home's building list. Past the end of the
 * building table, nothing is shown.
 */
using UnityEngine;
using FennoDex.Delegate;
using System.Collections.Generic;
using FennoDex.Application;
using com.model.thrift.game;

public class RightBuildingInfoDelegate : UIDelegate
{
    public GameObject rootCtrl;
    UIBuildingInfoController ctrl;
    UIBuildingInfoController newctrl;
    DBuilding data;

    public void onClick(GameObject obj)
    {
        if (ctrl == null)
        {
            ctrl = rootCtrl.GetComponent<UIBuildingInfoController>();
        }

        BuildingController bc = ctrl.transData as BuildingController;
        if (!ctrl.mark)
        {
            ctrl.posMark = bc.data.Position;
            ctrl.mark = true;
        }
        bool bl = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
        List<DBuilding> blist = HomeController.getBuildingList(bl);
        int nextPosMark = ctrl.posMark + 1;
        string position = nextPosMark.ToString();
        if (nextPosMark >= bc.homeRoot.buildingTable.Count)
        {
            position = string.Empty;
        }
        else
        {

            DBuilding db = null;
            foreach(DBuilding dd in blist)
            {
                // The match uses the position of the building currently shown, not the mark; if no
                // building matches, null is passed to buildingInfo.
                if (dd.Position == ctrl.buildingData.Position + 1)
                {
                    db = dd;
                    break;
                }
            }

            ctrl.posMark = ctrl.posMark + 1;
            ctrl.buildingInfo(db);
        }
    }
}
