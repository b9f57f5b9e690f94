/*
 * One entry in the building picker. setData loads the template's model from the "Home" bundle,
 * places it under anchor and moves the whole hierarchy to the anchor's layer. It scales the model
 * to this entry's collider, then fills the name, the rax value, the number of free slots and the
 * first buff.
 */
using UnityEngine;
using FennoDex.Resource;
using com.model.bean.game.spec;
using FennoDex.Application;
using LitJson;
using FennoDex.Util;

public class UICreateBuildingItemController : UIController {


    /// <summary>
    /// Template shown by this entry, set by setData.
    /// </summary>
    [HideInInspector]
    public IBuilding data;
    public UISprite giftIcon;
    public UILabel nameL;
    public UILabel raxL;
    public UILabel headL;
    public UILabel slotL;
    public UILabel lvL;
    private GameObject avatorPrefab;
    public Transform anchor;   //建筑模型图层位置   position

    private Vector3 avatorSize;
    private Vector3 mySize;

    private GameObject avator;
    private int[] buffList;

    public void setData(IBuilding data) {
        JsonData sConfig = FennoDexApplication.Instance.Config["string"] as JsonData;
        this.data = data;

        this.avatorPrefab = ResourceManager.Instance.loadFromBundle("Home", data.Prefab) as GameObject; //获取建筑模型
        this.buffList = data.BuffList;
        // Both the model prefab and this entry need a BoxCollider, because their sizes drive the
        // scale.
        this.avatorSize = this.avatorPrefab.GetComponent<BoxCollider>().size;
        this.mySize = this.gameObject.GetComponent<BoxCollider>().size;

        this.avator = Instantiate(this.avatorPrefab) as GameObject;

        nameL.text = JsonUtil.getString(sConfig, "ui.building.name." + data.Id);  //名儿
        raxL.text = JsonUtil.getString(sConfig, "ui.common.rax");     //防守队ui
        headL.text = data.Rax + "";       //防守队
        int[,] slotPriceList = data.SlotPriceList;
        int freeSlotCount = 0;
        // Counts rows whose three prices are all zero as free slots; each row needs at least 3
        // columns. Example: rows {0,0,0} and {100,0,0} give 1.
        for (int i = slotPriceList.GetLength(0), j = 0; j <= i - 1; j++) {
            int price1 = slotPriceList[j, 0];
            int price2 = slotPriceList[j, 1];
            int price3 = slotPriceList[j, 2];
            if (price1 == 0 && price2 == 0 && price3 == 0) {
                freeSlotCount += 1;
            }
        }
        slotL.text = freeSlotCount + "";

        int[] buildPrice = data.BuildPrice;

        giftIcon.spriteName = "ui-icon-buff-" + data.BuildAttribute;
        int[] buff = data.BuffList;
        // The first nonzero buff is shown as "+n". If all are zero, the label and the icon's
        // parent are hidden. An empty list leaves them unchanged.
        for (int i = 0; i < data.BuffList.Length; i++) {
            if (buff[i] != 0) {
                lvL.gameObject.SetActive(true);
                giftIcon.transform.parent.gameObject.SetActive(true);
                lvL.text = "+" + buff[i];
                break;
            } else {
                lvL.gameObject.SetActive(false);
                giftIcon.transform.parent.gameObject.SetActive(false);
            }
        }

        LuaUtil.initGameObject(this.avator, anchor, "avator");
        exchangeLayer(this.avator, anchor.gameObject.layer); //改变模型图层
        // Example: an entry width of 233 and a model width of 100 give scale 2.0. The scale is
        // applied to x and y only.
        float scale = (mySize.x - 33) / avatorSize.x;  //建筑创建按钮尺寸

        avator.transform.localScale = new Vector3(scale, scale, 1);
    }

    /// <summary>
    /// Sets the layer on go and, recursively, on every descendant, so the anchor's camera renders
    /// the whole model.
    /// </summary>
    void exchangeLayer(GameObject go, int mask) {
        go.layer = mask; //改变图层

        for (int i = go.transform.childCount; i >= 1; i--) {
            exchangeLayer(go.transform.GetChild(i - 1).gameObject, mask);
        }
    }
}
