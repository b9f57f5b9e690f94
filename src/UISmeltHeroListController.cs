/*
 * Builds the smelt selection screen. init restores earlier choices from the "smeltHeroList"
 * variable into selectTable. It creates one chip cell per entry of "HeroChipList" and one hero
 * cell per entry of "HeroBlueAndPurpleListSort", marking cells already chosen. It then picks the
 * tab from param and shows how many entries are selected.
 */
using System.Collections.Generic;

using LitJson;
using UnityEngine;

using com.model.thrift.game;

using FennoDex.Util;
using FennoDex.Controller;
using FennoDex.Application;



using FennoDex.UI;


public class UISmeltHeroListController :UIController
{
    public Object heroItemPrefab;
    public Transform heroGird;

    public Object heroChipItemPrefab;
    public Transform heroChipGird;
    public Transform viewCamera;

    public UIToggle chipToggle;
    public UIToggle heroToggle;
    public UILabel selectState;

    public enum smeltType
    {
        SMELT_HERO = 1,
        SMELT_CHIP = 2
    } 
    
    /// <summary>
    /// Maps a hero RefId, or "c-" plus a chip RefId, to its chosen count.
    /// </summary>
    public Dictionary<string, int> selectTable = new Dictionary<string, int>();

    public List<DHero> heroList
    {
        get;
        set;
    }

    public List<DChip> heroChipList
    {
        get;
        set;
    }

    public override void init(object param)
    {
        if (FennoDexApplication.Instance.Variables.ContainsKey("smeltHeroList") )
        {
            List<string> tempSmeltList = FennoDexApplication.Instance.Variables["smeltHeroList"] as List<string>;
            foreach (string tempId in tempSmeltList)
            {
                // Each stored entry is an id and a count joined by 'X', so "c-abcX2" restores key
                // "c-abc" with count 2; a repeated key makes Add throw.
                selectTable.Add(tempId.Split('X')[0], int.Parse(tempId.Split('X')[1]));
            }
        }
        
        // Both lists are built after selectTable is restored, so each cell can reflect its saved
        // choice.
        initHeroChipList();
        initHeroList();
        // param must be a boxed int. SMELT_CHIP also clears heroToggle, and any other value leaves
        // both toggles alone.
        int type = (int)param;
        if (type == (int)smeltType.SMELT_HERO)
        {
            heroToggle.value = true;
        }
        else if (type == (int)smeltType.SMELT_CHIP)
        {
            chipToggle.value = true;
            heroToggle.value = false;
        }
        setSeletSate();
        
    }

    public void setSeletSate()
    {
        JsonData strConfig = FennoDexApplication.Instance.Config["string"] as JsonData;
        // Shows the number of distinct selected entries, not the sum of their counts.
        selectState.text = JsonUtil.getString(strConfig, "ui.fusion.fusionnum", selectTable.Count.ToString());
    }

    private void initHeroList()
    {
        // No hero cells are built when the sorted list is absent; the chip list has no such check
        // and must be present.
        if(!FennoDexApplication.Instance.Variables.ContainsKey("HeroBlueAndPurpleListSort"))
        {
            return;
        }
        List<DHero> heroList = FennoDexApplication.Instance.Variables["HeroBlueAndPurpleListSort"] as List<DHero>;
        for (int i = 0; i < heroList.Count; i++)
        {
            DHero heroData = heroList[i];

            GameObject commonItem = (GameObject)GameObject.Instantiate(heroItemPrefab);
            // Cells are named by their index in the list.
            LuaUtil.initGameObject(commonItem, heroGird, i.ToString());
            UIHeroListItemWithSmeltController ctrl = commonItem.GetComponent<UIHeroListItemWithSmeltController>();
            Dictionary<string, object> data = new Dictionary<string, object>();
            
            data.Add("HeroData", heroData);
			data.Add("UICtrl", this);
			data.Add("index", i);
			
            if (selectTable.ContainsKey(heroData.RefId))
            {
                ctrl.markObj.GetComponent<UIToggle>().value = true;
            }

			ctrl.InitItem(data);
		}
	}

    private void initHeroChipList()
    {
        heroChipList = FennoDexApplication.Instance.Variables["HeroChipList"] as List<DChip>;
        for (int i = 0; i < heroChipList.Count; i++)
        {
            DChip heroChipData = heroChipList[i];
            GameObject seletItem = (GameObject)GameObject.Instantiate(heroChipItemPrefab);
            LuaUtil.initGameObject(seletItem, heroChipGird, i.ToString());
            UIHeroChipListItemController script = seletItem.GetComponent<UIHeroChipListItemController>();
            script.uiRootCtrl = this;
            if (selectTable.ContainsKey("c-" + heroChipData.RefId))
            {
                // A saved chip count is written into the cell before setData runs.
                script.seletChipNum.text = selectTable["c-" + heroChipData.RefId].ToString();
            }
            script.setData(heroChipData);
        }
    }
}
