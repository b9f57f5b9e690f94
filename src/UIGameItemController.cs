/*
 * Sets up a UI item from a parameter dictionary. It works out an item name and count, either from
 * an "nameXcount" string or from a typed data object. It then picks the item kind from the name,
 * looks up the display name in the string config, and calls the matching abstract init hook that a
 * subclass implements.
 */
using UnityEngine;
using Thrift.Protocol;
using FennoDex.Application;
using com.model.bean.game.spec;
using com.model.thrift.game;
using LitJson;
using FennoDex.Util;
using System.Collections.Generic;
using FennoDex.Resource;

public abstract class UIGameItemController : UIItemController
{
    protected TBase itemData;
    protected string itemName;
    protected string worldChooseMedicaName;
    protected JsonData strData;
    public string itemStrName { get; private set; }

    protected int itemNum = 1;

	// Use this for initialization
	public override void InitItem (object param) {
        strData = FennoDexApplication.Instance.Config["string"] as JsonData;
        // param must be a Dictionary<string, object>; itemNum stays 1 unless a key below sets it.
        Dictionary<string, object> paramDict = param as Dictionary<string, object>;

        if (paramDict.ContainsKey("itemNum"))
        {
            itemNum = (int)paramDict["itemNum"];
        }
        if (paramDict.ContainsKey("worldChooseMedica")) {
            worldChooseMedicaName = (string)paramDict["worldChooseMedica"];
        }

        if (paramDict.ContainsKey("itemName"))
        {
            itemName = (string)paramDict["itemName"];
            // A name holding X is split into name and count: "r0X500" gives name r0 and count 500.
            // The r0, r1 and kexp codes are then renamed to gold, diamond and exp.
            if (itemName.Contains("X"))
            {
                string[] array = itemName.Split('X');
                itemNum = int.Parse(array[1]);
                itemName = array[0];
                
                if (itemName.Equals ("r0")) {
                    itemName = "gold";
                    IConstant maxStackSize = FennoDexApplication.getSpecItem<IConstant>("constant-20");
                    // Gold counts above the value of the constant read here are replaced with
                    // 99999999.
                    if (itemNum > maxStackSize.Value)
                    {
                        itemNum = 99999999;
                    }
                }
                else if (itemName.Equals ("r1")) {
                    itemName = "diamond";
                }
                else if (itemName.Equals ("kexp")) {
                    itemName = "exp";
                }
            }
        }
        if (paramDict.ContainsKey("itemData"))
        {
            // When itemData is given, it overrides any name and count found above. Chips are named
            // "c-" plus their RefId, while equipment and heroes always count 1.
            itemData = paramDict["itemData"] as TBase;
            if (itemData is DChip)
            {
                DChip dChip = itemData as DChip;
                itemName = "c-" + dChip.RefId;
                itemNum = dChip.ChipNum;
            }
            else if (itemData is DEquip)
            {
                DEquip dEquip = itemData as DEquip;
                itemName = dEquip.RefId;
                itemNum = 1;
            }
            else if (itemData is DHero)
            {
                DHero dHero = itemData as DHero;
                itemName = dHero.RefId;
                itemNum = 1;
            }
            else if (itemData is DProp)
            {
                DProp dProp = itemData as DProp;
                itemName = dProp.RefId;
                itemNum = dProp.PropNum;
            }
            else if (itemData is DMedica)
            {
                DMedica dmedica = itemData as DMedica;
                itemName = dmedica.RefId;
                itemNum = dmedica.MedicaNum;
            }
            else if (itemData is DGem)
            {
                DGem dgem = itemData as DGem;
                itemName = dgem.RefId;
                itemNum = dgem.GemNum;
            }
            IConstant maxStackSize = FennoDexApplication.getSpecItem<IConstant>("constant-21");
            // The count from itemData is capped at the value of this constant.
            if (itemNum > maxStackSize.Value)
            {
                itemNum = (int)maxStackSize.Value;
            }
        }
        string itemType = null;
        string itemRefName = itemName;
        string[] itemNames = itemName.Split('-');
        // Names beginning with c take their type from the second dash segment and drop their first
        // two characters: "c-equip-7" gives type equip and ref "equip-7". Other names take the
        // first segment, so "gold" gives type gold.
        if (itemName.StartsWith("c")) {
            itemType = itemNames[1];
            itemRefName = itemName.Substring(2);
        } else {
            itemType = itemNames[0];
        }

        // The display name key is "ui.<kind>.name." plus the ref name. Any unmatched type, such as
        // gold, uses the res kind and initResItem.
        switch (itemType) {
            case "equip":
                itemStrName = JsonUtil.getString(strData, "ui.equip.name." + itemRefName);
	            initEquip();
                break;
            case "hero":
                itemStrName = JsonUtil.getString(strData, "ui.hero.name." + itemRefName);
	            initHero();
	            break;
            case "medica":
                itemStrName = JsonUtil.getString(strData, "ui.medica.name." + itemRefName);
                initMedica();
                break;
            case "gem":
                itemStrName = JsonUtil.getString(strData, "ui.gem.name."+itemRefName);
                initGem();
                break;
            case "prop":
                itemStrName = JsonUtil.getString(strData, "ui.prop.name." + itemRefName);
                initProp();
                break;
            default:
                itemStrName = JsonUtil.getString(strData, "ui.res.name." + itemRefName);
                initResItem();
                break;
        }
	}
	
	protected abstract void initResItem();
    protected abstract void initEquip();
    protected abstract void initHero();
    protected abstract void initMedica();
    protected abstract void initGem();
    protected abstract void initProp();

    private static Dictionary<string, int> cq;
}
