/*
 * Shows one drop row for a time tier of a dungeon. The object's name, "0", "1" or "2", picks the
 * tier's SpecialAwardList and its Time entry. dunData must be set before InitItem, which ignores
 * its parameter. A special award that is not empty or "null" gets an award prefab under gridTrans,
 * with its count label switched on in both layouts.
 */
using System;
using System.Collections.Generic;
using FennoDex.Util;
using FennoDex.Application;
using com.model.bean.game.spec;
using com.model.thrift.global;
using com.model.thrift.game;
using UnityEngine;

public class UIBottomDropItemController : UIItemController
{
    public Transform viewCamera
    {
        set;
        get;
    }
    public Transform gridTrans;
    public UIBottomDropController UIBottomCtrl
    {
        set;
        get;
    }

    public Transform[] bossAnchor;

    public GameObject awardItem;

    public UILabel timeName;

    public DDungeon dunData
    {
        set;
        get;
    }

    public override void InitItem(object param)
    {
        IDungeon spec = FennoDexApplication.getSpecItem<IDungeon>(dunData.RefId);
        LitJson.JsonData config = FennoDex.Application.FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
        List<String> itemList = new List<String>();
        String specialItem = string.Empty;
        // Any other name leaves specialItem empty, so no award is shown, but the name must still
        // parse as an index into Time.
        if (this.name == "0")
        {
            specialItem = spec.SpecialAwardList1;
        }
        if (this.name == "1")
        {
            specialItem = spec.SpecialAwardList2;
        }
        if (this.name == "2")
        {
            specialItem = spec.SpecialAwardList3;
        }
        if (!specialItem.Equals("null") && !specialItem.Equals(string.Empty))
        {
            itemList.Add(specialItem);
        }
        // Example: for name "1" with Time[1] of 120, the label reads "120" followed by the
        // localized "ui.common.time".
        timeName.text = spec.Time[Int32.Parse(this.name)].ToString() + JsonUtil.getString(config, "ui.common.time");
        for (Int32 i = 0; i < itemList.Count; i++)
        {
            
            if (itemList[i] == null || itemList[i] == "null")
            {
                continue;
            }
            GameObject go = UnityEngine.Object.Instantiate(awardItem) as GameObject;
            // Award children are named "1", "2" and on, in list order.
            LuaUtil.initGameObject(go, gridTrans, (i + 1).ToString());
            UIItemController controller = go.GetComponent<UIItemController>();
            Dictionary<String, object> param2 = new Dictionary<String, object>();
            param2.Add("itemName", itemList[i]);
            controller.InitItem(param2);
            // Both "shuliang" count labels are switched on, whichever of the two layouts the award
            // uses.
            go.transform.FindChild("equipAndHero").FindChild("heitiao").FindChild("shuliang").gameObject.SetActive(true);
            go.transform.FindChild("otherItem").FindChild("heitiao").FindChild("shuliang").gameObject.SetActive(true);
        }
    }
}
