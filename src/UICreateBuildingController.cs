/*
 * Lists building templates for constructing a new building or rebuilding one. Start reads every
 * IBuilding template. When transData holds the existing BuildingController, Start lists templates
 * at that building's level, shows the rebuild button and price, and fills the material grid for
 * the first listed template. Otherwise it lists level-1 templates and shows the build button and
 * price. Selecting an entry calls setBuildInfo, which updates the price and clears the old
 * highlight. needMateral rebuilds the material grid and enables rebuilding only when every
 * material is sufficient.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Application;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Resource;

public class UICreateBuildingController : UIController {



    /// <summary>
    /// Currently selected entry and its template, both set by setBuildInfo.
    /// </summary>
    public GameObject objClick { get; set; }
    public IBuilding buildInfo { get; set; }
    public bool isRebuid { get; set; }
    public Object itemPrefab;

    public Transform reBuildButton;
    public Transform buildButton;

    public GameObject tableObject;
    public UILabel priceLabelR;
    public UILabel priceLabelB;
    public UISprite priceIconR;
    public UISprite priceIconB;
    public Object material;
    public Transform gridAnchor;
    public GameObject materialBack;

    /// <summary>
    /// Material entries from the last needMateral call, kept so the next call can destroy them.
    /// </summary>
    protected List<GameObject> itemList = new List<GameObject>();

    // Use this for initialization
    void Start() {
        initBackground();

        Transform tableTransform = tableObject.transform;
        List<IBuilding> iBuildingList = new List<IBuilding>();
        ICollection<object> iBuildingCollection = FennoDexApplication.getAllSpecItem<IBuilding>();  //获取建筑模板集合
        if (transData != null) {
            BuildingController transDatas = transData as BuildingController;
            IBuilding iBuilding = FennoDexApplication.getSpecItem<IBuilding>(transDatas.data.RefId);
            materialBack.SetActive(true);
            isRebuid = true;
            foreach (IBuilding building in iBuildingCollection) {
                // Ids need a '-' followed by an integer. Example: "x-12" gives 12. Without one,
                // Split indexing or int.Parse throws.
                string[] str = building.Id.Split('-');
                int tr = int.Parse(str[1]);
                // Attribute-6 templates are listed only when their level matches the existing
                // building.
                if (building.Level == iBuilding.Level && building.BuildAttribute == 6) {
                    GameObject item = Instantiate(itemPrefab) as GameObject;
                    LuaUtil.initGameObject(item, tableTransform, building.Id);

                    UICreateBuildingItemController itemCtrl = item.GetComponent<UICreateBuildingItemController>();
                    itemCtrl.setData(building);
                    iBuildingList.Add(building);
                }
            }
            // A second pass adds the same-level templates whose Id number is below 16, after the
            // attribute-6 ones in iBuildingList.
            foreach (IBuilding building in iBuildingCollection) {
                string[] str = building.Id.Split('-');
                int tr = int.Parse(str[1]);
                if (building.Level == iBuilding.Level && tr < 16) {
                    GameObject item = Instantiate(itemPrefab) as GameObject;
                    LuaUtil.initGameObject(item, tableTransform, building.Id);

                    UICreateBuildingItemController itemCtrl = item.GetComponent<UICreateBuildingItemController>();
                    itemCtrl.setData(building);
                    iBuildingList.Add(building);
                }
            }
            tableObject.GetComponent<UIGrid>().Reposition();
            reBuildButton.gameObject.SetActive(true);
            buildButton.gameObject.SetActive(false);
            // Needs at least one listed template. Every nonzero price overwrites the label and
            // icon, so the last one wins. Example: [0, 500, 0] shows 500 with "ui-icon-small-2".
            for (int i = 1; i <= iBuildingList[0].BuildPrice.Length; i++) {
                if (iBuildingList[0].BuildPrice[i - 1] != 0) {
                    priceLabelR.text = iBuildingList[0].BuildPrice[i - 1].ToString();
                    priceIconR.spriteName = "ui-icon-small-" + i;
                    // Runs once per nonzero price. Each call clears the previous grid, so only one
                    // set of materials remains.
                    needMateral(iBuildingList[0]);
                }
            }
        } else {
            // Build mode has no material requirement, so the material panel is hidden.
            materialBack.SetActive(false);
            isRebuid = false;

            foreach (IBuilding building in iBuildingCollection) {   //生成左树星
                string[] str = building.Id.Split('-');
                int tr = int.Parse(str[1]);
                // The level-1 list is built in the same two passes, attribute-6 first.
                if (building.Level == 1 && building.BuildAttribute == 6) {
                    GameObject item = Instantiate(itemPrefab) as GameObject;
                    LuaUtil.initGameObject(item, tableTransform, building.Id);

                    UICreateBuildingItemController itemCtrl = item.GetComponent<UICreateBuildingItemController>();
                    itemCtrl.setData(building);
                    iBuildingList.Add(building);
                }
            }

            foreach (IBuilding building in iBuildingCollection) {
                string[] str = building.Id.Split('-');
                int tr = int.Parse(str[1]);
                if (building.Level == 1 && tr < 16) {  //生成其余建筑
                    GameObject item = Instantiate(itemPrefab) as GameObject;
                    LuaUtil.initGameObject(item, tableTransform, building.Id);

                    UICreateBuildingItemController itemCtrl = item.GetComponent<UICreateBuildingItemController>();
                    itemCtrl.setData(building);
                    iBuildingList.Add(building);
                }
            }
            tableObject.GetComponent<UIGrid>().Reposition();
            reBuildButton.gameObject.SetActive(false);
            buildButton.gameObject.SetActive(true);
            for (int i = 1; i <= iBuildingList[0].BuildPrice.Length; i++) {
                if (iBuildingList[0].BuildPrice[i - 1] != 0) {
                    priceLabelB.text = iBuildingList[0].BuildPrice[i - 1].ToString();
                    priceIconB.spriteName = "ui-icon-small-" + i;
                }
            }
        }
    }

    /// <summary>
    /// Price labels follow the mode Start chose from transData: rebuild labels when it is set,
    /// build labels otherwise. The last nonzero price is shown.
    /// </summary>
    public void setBuildInfo(IBuilding buildData, GameObject obj) {
        if (transData != null) {
            for (int i = 1; i <= buildData.BuildPrice.Length; i++) {
                if (buildData.BuildPrice[i - 1] != 0) {
                    priceLabelR.text = buildData.BuildPrice[i - 1].ToString();
                    priceIconR.spriteName = "ui-icon-small-" + i;
                }
            }
        } else {
            for (int i = 1; i <= buildData.BuildPrice.Length; i++) {
                if (buildData.BuildPrice[i - 1] != 0) {
                    priceLabelB.text = buildData.BuildPrice[i - 1].ToString();
                    priceIconB.spriteName = "ui-icon-small-" + i;
                }
            }
        }
        if (objClick != null) {
            // Entries are named by building Id, so the previous entry is found by name and its
            // "kuang" child is hidden.
            tableObject.transform.FindChild(objClick.name).FindChild("kuang").gameObject.SetActive(false);
        }
        objClick = obj;
        buildInfo = buildData;
    }

    public void needMateral(IBuilding build) {
        int lessCount = 0;       //是否可重建
        if (itemList.Count != 0) {
            for (int i = 0; i < itemList.Count; i++) {
                // DestroyImmediate removes the old entries before Reposition lays out the grid;
                // Destroy would leave them until the end of the frame.
                DestroyImmediate(itemList[i]);
            }
        }
        itemList.Clear();

        // Loops over every entry of RebuildNeedAwardList.
        for (int i = 0; i < build.RebuildNeedAwardList.Length; i++) {
            if (build.RebuildNeedAwardList[i] != null && !build.RebuildNeedAwardList[i].Equals("null")) {

                // Entries are "idXcount". The count part must parse as an int.
                string[] need = build.RebuildNeedAwardList[i].Split('X');
                GameObject go = Instantiate(material) as GameObject;

                LuaUtil.initGameObject(go, gridAnchor, i.ToString());

                UIBuildingUPItemController goCtrl = go.GetComponent<UIBuildingUPItemController>();
                goCtrl.setData(need[0], int.Parse(need[1]));
                if (!goCtrl.fullNeed) {
                    lessCount += 1;
                }
                itemList.Add(go);
            }
        }
        UIGrid ceil = gridAnchor.gameObject.GetComponent<UIGrid>();
        ceil.Reposition();

        // With no materials required, lessCount stays 0 and the button is enabled.
        if (lessCount > 0) {
            reBuildButton.GetComponent<UIButton>().isEnabled = false;
        } else {
            reBuildButton.GetComponent<UIButton>().isEnabled = true;
        }
    }
}
