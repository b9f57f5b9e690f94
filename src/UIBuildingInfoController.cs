/*
 * Shows the details of one building in a row of buildings: its position with its neighbours'
 * numbers, its localized name, its buff text and icon, and five info item slots. init takes a
 * BuildingController, renders its data and marks the panel as set up, so OnEnable redraws the last
 * building each time the panel is shown again. buildingInfo can be called again for another
 * building. It destroys the five items from the previous call and refills the page anchors "0" to
 * "4".
 */
using System;
using System.Collections.Generic;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Application;
using UnityEngine;
using FennoDex.Util;
using LitJson;


public class UIBuildingInfoController : UIController
{
    public UILabel rightL;
    public UILabel leftL;
    public UILabel nameL;
    public UILabel posL;
    public UILabel buffL;
    public UISprite buffS;
    public UnityEngine.Object infoItemPrefab;
    public Transform pageTrans;
    public Transform heroAnchor;
    public GameObject viewCamera;
    private GameObject[, ] avator;
    [HideInInspector]
    public int posMark;
    public bool mark = false;
    private bool isInit;

    public IBuilding spec
    {
        get;
        set;
    }

    public BuildingController buildingCtrl
    {
        set;
        get;
    }
    public DBuilding buildingData
    {
        get;
        set;
    }

    public override void init(object param)
    {
        this.transData = param;
        buildingCtrl = this.transData as BuildingController;

        buildingInfo(buildingCtrl.data);

        isInit = true;
    }

    public void buildingInfo(DBuilding buildingData)
    {
        // "isFriendHome" must be present and a bool, or the lookup or the cast fails.
        bool friend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
        List<DBuilding> List_building = HomeController.getBuildingList(friend);
        // Position counts from 0, and the label counts from 1. Example: of 5 buildings, Position 0
        // shows 1, a blank left neighbour and "2" on the right; Position 4 shows 5 with a blank
        // right neighbour.
        int pos = buildingData.Position + 1;
        this.buildingData = buildingData;

        var curConfig = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
        String leftNum = (pos - 1).ToString();
        if (pos - 1 < 1)
        {
            leftNum = String.Empty;
        }
        String rightNum = (pos + 1).ToString();
        if (pos + 1 > List_building.Count)
        {
            rightNum = String.Empty;
        }
        rightL.text = rightNum;
        leftL.text = leftNum;
        posL.text = pos.ToString();
        nameL.text = JsonUtil.getString(curConfig, "ui.building.name." + buildingData.RefId);
        List<Int32> buffList = buildingData.BuffList;
        String refId = buildingData.RefId;

        IBuilding buildingSpec = FennoDexApplication.getSpecItem<IBuilding>(refId);

        // avator is null on the first call, so nothing is destroyed then.
        if (avator != null)
        {
            for (int i = 1; i <= 5; i++)
            {
                UnityEngine.Object.DestroyImmediate(avator[0, i - 1]);
            }
        }
        spec = buildingSpec;
        // Type 6 hides the buff row; its text and icon are still filled in.
        if (buildingSpec.Type == 6)
        {
            buffL.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            buffL.transform.parent.gameObject.SetActive(true);
        }
        buffL.text = JsonUtil.getString(curConfig, "ui.building.extraproperty", new String[] { buildingSpec.Bonuses.ToString() });
        buffS.spriteName = ("ui-icon-buff-" + spec.BuildAttribute);
        avator = new GameObject[1, 5];
        for (int i = 0; i < 5; i++)
        {
            Transform anchor = this.pageTrans.FindChild(i.ToString());
            Int32 num = anchor.transform.childCount;
            // A new item is created only under an empty anchor. The DestroyImmediate calls above
            // empty the anchors right away, so each call refills all five.
            if (num == 0)
            {
                avator[0, i] = UnityEngine.Object.Instantiate(infoItemPrefab) as GameObject;
                LuaUtil.initGameObject(avator[0, i], anchor, (String)null);
            }
            UIBuildingInfoItemController ctrl = avator[0, i].GetComponent<UIBuildingInfoItemController>();
            // Each item gets tf and firstFrame set to true, the building data, and this panel as
            // its uiRoot.
            ctrl.tf = true;
            ctrl.firstFrame = true;
            ctrl.buildingData = buildingData;
            ctrl.uiRoot = this;

        }
    }

    /// <summary>
    /// isInit keeps OnEnable from rendering before init has supplied a building.
    /// </summary>
    void OnEnable()
    {
        if (isInit)
        {
            this.buildingInfo(this.buildingData);
        }
    }

    void Start()
    {
        initBackground();
    }

}
