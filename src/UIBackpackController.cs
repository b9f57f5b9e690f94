/*
 * Builds the backpack screen's three item grids from lists kept in the application's shared
 * Variables store: chips, a combined grid of gems, props and medica, and equipment. init creates
 * one prefab per slot and pads each grid with empty slots up to the bag spec's InitCount. Each
 * slot is named by its 1-based index so refresh can find it again with FindChild. refresh runs
 * from OnEnable once init has set inited; it drops entries whose count has fallen to zero and
 * rewrites the existing chip and combined slots in place, without creating new ones. init also
 * stores the bag's NewBag value in PlayerPrefs and asks the main UI to update its bag icon.
 */
using UnityEngine;
using System.Collections.Generic;
using com.model.bean.game.spec;
using com.model.thrift.game;
using Thrift.Protocol;
using FennoDex.Application;
using FennoDex.Util;

public class UIBackpackController : UIController {


    public Transform chipGridTransform;
    public Transform gemGridTransform;
    public Transform medicaGridTransform;
    public Transform propGridTransform;
    public Transform equipGridTransform;

    public Object chipItemPrefab;
    public Object gemItemPrefab;
    public Object medicaItemPrefab;
    public Object propItemPrefab;
    public Object equipItemPrefab;
    /// <summary>
    /// Set only at the very end of init, so OnEnable calls refresh only once the grids have been
    /// filled.
    /// </summary>
    private bool inited = false;
    public List<DEquip> equipList = new List<DEquip>();
    /// <summary>
    /// Taken from the "Limit" entry when init is opened with BagType "equip"; when it is non-empty,
    /// the equipment list is reordered by LuaUtil.getEquipBagSortList before its slots are built.
    /// </summary>
    private string sortType = string.Empty;
    public DBag bagProfile { get; set; }
    
    /// <summary>
    /// chipNum and propNum hold the item counts from the last build, so refresh can work out how
    /// many previously filled slots are now free.
    /// </summary>
    public int chipNum { get; set; }
    
    public int gemNum { get; set; }
    
    public int medicaNum { get; set; }
    
    public int propNum { get; set; }
    
    public int equipNum { get; set; }

    public List<DChip> chipList { get; set; }
    
    public List<DGem> gemList { get; set; }

    public List<DMedica> medicaList { get; set; }

    public List<DProp> propList { get; set; }
    
    public System.Collections.Generic.List<UIToggle> bagToggles = new System.Collections.Generic.List<UIToggle>();
    /// <summary>
    /// param is read either as an empty string or as a Dictionary&lt;string, Object&gt;. With
    /// BagType "equip", every toggle's BoxCollider is disabled and every toggle is switched off
    /// except the first one, so no tab can be clicked afterwards.
    /// </summary>
    public override void init(System.Object param)
    {
        if (!param.Equals(string.Empty))
        {
            var dic = param as Dictionary<string, System.Object>;
            if (dic.ContainsKey("BagType"))
            {
                var value = dic["BagType"];
                if (value == "equip")
                {
                    for (int i = 0; i < bagToggles.Count; i++)
                    {
                        bagToggles[i].GetComponent<BoxCollider>().enabled = false;
                        bagToggles[i].value = false;
                    }
                    bagToggles[0].value = true;
                    if (dic.ContainsKey("Limit"))
                    {
                        sortType = (string)dic["Limit"];
                    }
                }
            }
        }

        LitJson.JsonData configData = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;

        bagProfile =FennoDexApplication.Instance.Variables["DBag"] as DBag;
        //芯片
        chipList = FennoDexApplication.Instance.Variables["HeroChipList"] as List<DChip>;

        // InitCount is the minimum number of slots. For example, InitCount 30 with 12 chips gives
        // 30 slots, 12 filled and 18 empty, while 40 chips gives 40 slots, all filled.
        int initChipNum = FennoDexApplication.getSpecItem<IBag>("ibag-equip").InitCount;
        chipNum = chipList.Count;
        int maxChipCount = initChipNum > chipNum ? initChipNum : chipNum;
        // The count label is blanked while the grids are built and set to chipNum near the end of
        // init.
        gameObjectParam.getValue("shijigeshu").GetComponent<UILabel>().text = "";
        //生成对应数量的对象
        for (int i = 1; i <= maxChipCount; i++)
        {
            GameObject item = Instantiate(chipItemPrefab) as GameObject;
            // The slot's name is its index ("1", "2", ...); refresh relies on these names to reach
            // each slot again.
            LuaUtil.initGameObject(item, chipGridTransform, i.ToString());
            if (i <= chipNum)
            {
                UIItemController itemCtrl = item.GetComponent<UIItemController>();
				// The "property" child is shown on filled slots and hidden on empty padding slots.
				item.transform.FindChild("diban").FindChild("property").gameObject.SetActive(true);
                Dictionary<string, System.Object> tempData = new Dictionary<string, System.Object>();
                tempData.Add("itemData", chipList[i - 1]);
                itemCtrl.InitItem(tempData);
            }
            else
            {
				item.transform.FindChild("diban").FindChild("property").gameObject.SetActive(false);
            }
        }
        UIGrid uGrid = null;
        uGrid = chipGridTransform.GetComponent<UIGrid>();
        // Reposition is called after all children exist so the grid lays them out in one pass.
        uGrid.Reposition();

        //道具
        int initPropNum = FennoDexApplication.getSpecItem<IBag>("ibag-equip").InitCount;
        propList = FennoDexApplication.Instance.Variables["PropList"] as List<DProp>;
        gemList = FennoDexApplication.Instance.Variables["GemList"] as List<DGem>;
        medicaList = FennoDexApplication.Instance.Variables["MedicaList"] as List<DMedica>;

        // Gems with GemNum of zero or below are filtered out by this predicate before their slots
        // are built.
        LuaUtil.RemoveAllFromList<DGem>(gemList, delegate (DGem gem)
        {
            if (gem.GemNum <= 0)
                return true;
            return false;
        });

        
        // Items are appended as gems, then props, then medica, and slot i shows tempItemList[i-1],
        // so gems always take the first slots.
        List<TBase> tempItemList = new List<TBase>();

        foreach (DGem item in gemList)
        {
            tempItemList.Add(item as TBase);
        }

        foreach (DProp item in propList)
        {
            tempItemList.Add(item as TBase);
        }

        foreach (DMedica item in medicaList)
        {
            tempItemList.Add(item as TBase);
        }

        propNum = tempItemList.Count;
        int maxPropCount = initPropNum > propNum ? initPropNum : propNum;
        for (int i = 1; i <= maxPropCount; i++)
        {
            if (i <= propNum)
            {
                // The prefab is chosen by runtime type: DGem uses gemItemPrefab, DMedica uses
                // medicaItemPrefab, and anything else uses propItemPrefab.
                Object tempPrefab = propItemPrefab;
                TBase tempItem = tempItemList[i - 1];
                if (tempItem is DGem)
                {
                    tempPrefab = gemItemPrefab;
                }
                else if (tempItem is DMedica)
                {
                    tempPrefab = medicaItemPrefab;
                }
                GameObject item = Instantiate(tempPrefab) as GameObject;
                LuaUtil.initGameObject(item, propGridTransform, i.ToString());
                UIItemController itemCtrl = item.GetComponent<UIItemController>();
                Dictionary<string, System.Object> tempData = new Dictionary<string, System.Object>();
                tempData.Add("itemData", tempItem);
                itemCtrl.InitItem(tempData);
            }
            else
            {
                // Empty padding slots use propItemPrefab, with the property child hidden.
                GameObject item = Instantiate(propItemPrefab) as GameObject;
                LuaUtil.initGameObject(item, propGridTransform, i.ToString());
				item.transform.FindChild("diban").FindChild("property").gameObject.SetActive(false);
            }
        }
        uGrid = propGridTransform.GetComponent<UIGrid>();
        uGrid.Reposition();
				int initEquipNum = FennoDexApplication.getSpecItem<IBag>("ibag-equip").InitCount;
				equipList = FennoDexApplication.Instance.Variables["EquipList"] as List<DEquip>;
        if(sortType != string.Empty&& sortType != null) {
        equipList = LuaUtil.getEquipBagSortList(equipList, sortType);
        }

   		 equipNum = equipList.Count;

			    // maxPropCount is reused here as the equipment slot count, max(InitCount,
			    // equipNum).
			    maxPropCount = initEquipNum > equipNum ? initEquipNum : equipNum;
				//生成对应数量的对象
				for (int i = 1; i <= maxPropCount; i++)
				{
					GameObject item = Instantiate(equipItemPrefab) as GameObject;
					LuaUtil.initGameObject(item, equipGridTransform, i.ToString());
					if ( i <= equipNum)
					{
						UIItemController  itemCtrl = item.GetComponent<UIItemController>();
						Dictionary<string, System.Object> tempData = new Dictionary<string, System.Object>();
						tempData.Add("itemData", equipList[i - 1]);
						itemCtrl.InitItem(tempData);
					}
					else
					{
						item.transform.FindChild("diban").FindChild("property").gameObject.SetActive(false);

					}
				}
				uGrid = equipGridTransform.GetComponent<UIGrid>();
				uGrid.Reposition();
		

        //右侧labels
        for (int i = 1; i <= 3; i++)
        {
            UILabel tempLabel = gameObjectParam.getValue("label" + i.ToString()).GetComponent<UILabel>();
            tempLabel.text = JsonUtil.getString(configData, "ui.common.bag.label." + i.ToString());
        }

        gameObjectParam.getValue("shijigeshu").GetComponent<UILabel>().text = chipNum.ToString();

        var bag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
        // The bag's NewBag value is stored under "ui-bag-mark" before the main UI is asked to
        // update its bag icon.
        PlayerPrefs.SetInt("ui-bag-mark", bag.NewBag);
        UIMainController.Instance.updateBagIcon();


        inited = true;

    }

    /// <summary>
    /// Reloads PropList, filters every list down to entries with a positive count, and reuses the
    /// slots init created; the equipment grid is not touched here.
    /// </summary>
    public void refresh()
    {
        propList = FennoDexApplication.Instance.Variables["PropList"] as List<DProp>;
        chipList = LuaUtil.RemoveAllFromList<DChip>(chipList, delegate(DChip chip)
        {
            if (chip.ChipNum <= 0)
                return true;
            return false;
        });
        propList = LuaUtil.RemoveAllFromList<DProp>(propList, delegate(DProp prop)
        {
            if (prop.PropNum <= 0)
                return true;
            return false;
        });
        gemList = LuaUtil.RemoveAllFromList<DGem>(gemList, delegate(DGem gem)
        {
            if (gem.GemNum <= 0)
                return true;
            return false;
        });

        medicaList = LuaUtil.RemoveAllFromList<DMedica>(medicaList, delegate(DMedica medica)
        {
            if (medica.MedicaNum <= 0)
                return true;
            return false;
        });
        // Counts the chips that have gone since the last build, floored at zero. For example, 10
        // chips before and 7 now gives 3, while 7 before and 12 now gives 0.
        int tempChipNum = chipNum - chipList.Count > 0 ? chipNum - chipList.Count : 0;
        chipNum = chipList.Count;
        int needSetZeroChipNum = 0;
        // Loops over every existing chip slot, so freed slots at the tail get cleared and new
        // chips fill empty slots.
        for (int i = 1; i <= chipGridTransform.childCount; i++)
        {
            if (i <= chipList.Count)
            {
                DChip tempChip = chipList[i - 1];
                Dictionary<string, System.Object> tempData = new Dictionary<string, System.Object>();
                tempData.Add("itemData", tempChip);
                chipGridTransform.FindChild(i.ToString()).GetComponent<UIItemController>().InitItem(tempData);
                chipGridTransform.FindChild(i.ToString()).FindChild("diban").FindChild("property").gameObject.SetActive(true);
            }
            else
            {
                // Only the first tempChipNum unfilled slots have their ItemName cleared, and these
                // are the slots that held chips before. In the example of 10 chips falling to 7,
                // slots 8, 9 and 10 are cleared. Every unfilled slot has its property child
                // hidden.
                if(needSetZeroChipNum<tempChipNum){
                    chipGridTransform.FindChild(i.ToString()).GetComponent<UIBackItemController>().ItemName.text = string.Empty;
					chipGridTransform.FindChild(i.ToString()).FindChild("diban").FindChild("property").gameObject.SetActive(false);
                    needSetZeroChipNum++;
                }
                chipGridTransform.FindChild(i.ToString()).FindChild("diban").FindChild("property").gameObject.SetActive(false);
            }
        }

        List<TBase> tempItemList = new List<TBase>();

        foreach (DGem item in gemList)
        {
            tempItemList.Add(item as TBase);
        }

        foreach (DProp item in propList)
        {
            tempItemList.Add(item as TBase);
        }
        
        foreach (DMedica item in medicaList)
        {
            tempItemList.Add(item as TBase);
        }
        int initPropNum = FennoDexApplication.getSpecItem<IBag>("ibag-equip").InitCount;
        // propNum still holds the previous count here, so this matches the slot count built
        // earlier, max(InitCount, previous count).
        int maxPropNum = initPropNum > propNum ? initPropNum : propNum;
        // Counts the items freed since the last build. For example, 20 items falling to 17 gives 3
        // slots to clear.
        int tempPropNum = propNum - tempItemList.Count > 0 ? propNum - tempItemList.Count : 0;
        propNum = tempItemList.Count;
        int needSetZeroPropedNum = 0;
        for (int i = 1; i <= maxPropNum; i++)
        {
            if (i <= tempItemList.Count)
            {
                TBase tempItem = tempItemList[i - 1];
                Dictionary<string, System.Object> tempData = new Dictionary<string, System.Object>();
                tempData.Add("itemData", tempItem);
                // Filled slots keep the prefab they were created with; only the data passed to
                // InitItem changes.
                propGridTransform.FindChild(i.ToString()).GetComponent<UIItemController>().InitItem(tempData);
            }
            else
            {
                // The first tempPropNum unfilled slots, the ones that held items before, have
                // their ItemData set to null; all unfilled slots hide their property child.
                if(needSetZeroPropedNum<tempPropNum){
                    propGridTransform.FindChild(i.ToString()).GetComponent<UIBackItemController>().ItemData = null;
                    propGridTransform.FindChild(i.ToString()).FindChild("diban").FindChild("property").gameObject.SetActive(false);
                    needSetZeroPropedNum++;
                }
                propGridTransform.FindChild(i.ToString()).FindChild("diban").FindChild("property").gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Refreshes on every re-enable after the first full build, so counts changed elsewhere show up
    /// when the screen comes back.
    /// </summary>
    void OnEnable(){
        if (inited)
        {
            refresh();
        }
    }
}
