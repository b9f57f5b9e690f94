/*
 * Shows a building's upgrade countdown every frame and finishes through `onFinish` when the
 * building's state is 1 or its upgrade time has passed. It also shows `zuanshi`, which is the
 * remaining time in 5-minute steps with a minimum of 1.
 */
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Util;
using UnityEngine;
using LitJson;
using com.model.thrift.game;

public class BuildingTimingAction : FrameAction 
{
    public TextMesh text;
    public GameObject buildingObject;

    private BuildingController buildingCtrl;

    public virtual void onFinish()
    {
    }

    void Update()
    {
        if (Finished || isPaused)
        {
            return;
        }
        if (buildingCtrl == null)
        {
			// The controller is looked up once and reused on later frames.
			buildingCtrl = buildingObject.GetComponent<BuildingController>();
        }
		DBuilding data = buildingCtrl.data;
		if (data.State != 1)
		{
			if (data.UpgradeTime <= FennoDexApplication.Instance.getGlobalTime())
			{
		        // `onFinish` is empty here, and `Update` calls it on every frame the condition
		        // holds until `Finished` or `isPaused` is set.
		        onFinish();
		    }
			else
			{
				string timeString = LuaUtil.getTimeString(data.UpgradeTime);
        		text.text = timeString;
        		// 300000 ms is 5 minutes. For example, 700000 ms left floors to 2, and anything
        		// under 5 minutes gives 0, which is raised to 1 below.
        		int zuanshi = (int)Mathf.Floor((float)((data.UpgradeTime - FennoDexApplication.Instance.getGlobalTime()) / (60 * 5 * 1000)));
        		if (zuanshi == 0)
        		{
            		zuanshi = 1;
        		}
        		buildingCtrl.overKillDiamond.text = zuanshi.ToString();
			}
		}
		else
		{
			onFinish();
		}
    }
}
