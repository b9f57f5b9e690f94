/*
 * Fills an equipment detail view. The prefab's object name decides where the data comes from and
 * which extra parts run. Start picks equipData, and for two names also equipData2, from transData
 * or from the parent controller, then calls Detail. Detail shows the icon, upgrade level, suit
 * membership against the king's current equips, three battle properties and the localized names.
 * "UIKingEquipReplaceItem3" also shows the stat difference against equipData2.
 * "UIKingEquipReplaceItem2" lists backpack items that fit the same slot.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using com.model.bean.game.spec;
using com.model.thrift.game;
using System.Collections.Generic;

public class UIKingEquipReplaceItemController : UIController
{

    public GameObject equipIcon;
    public UILabel strengthenLv;
    public UILabel equipNameLabel;
    public UILabel equipBuWeiLabel;
    public UILabel liliang;
    public UILabel fangyu;
    public UILabel shengming;
    public UILabel[] suitHave;
    public UILabel[] suitNoHave;
    public UILabel[] attributeChangeUp;
    public UILabel[] attributeChangeDown;
    public UILabel[] plus;
    public UILabel[] minus;
    public Transform kingBackpackGrid;
    public GameObject equipIconPrefab;
    public Transform suitHaveOrNoHave;

    public Transform suitAttribute;
    public Transform chufaSkill;

    public DEquip equipData { get; set; }

    public DEquip equipData2 { get; set; }


    void Start()
    {
        initBackground();
        // "UIKingEquipReplaceItem" and "UIKingEquipReplaceItem2" receive a DEquip directly.
        // "UIKingEquipReplaceItem3" receives an icon controller holding both equips. "KingItem2"
        // reads its parent's equipData2.
        if (gameObject.name.Equals("UIKingEquipReplaceItem")|| gameObject.name.Equals("UIKingEquipReplaceItem2"))
        {
            equipData = transData as DEquip;
        }
        else if (gameObject.name.Equals("UIKingEquipReplaceItem3"))
        {
            UIKingEquipIconController uiKingEquipController = transData as UIKingEquipIconController;
            this.equipData= uiKingEquipController.equipData;
            this.equipData2 = uiKingEquipController.equipData2;
            transform.localPosition = new Vector3(225f, 30f, 0f);
        }else if (gameObject.name.Equals("KingItem2"))
        {
            UIKingEquipReplaceItemController uiKingEquipController = transform.parent.gameObject.GetComponent<UIKingEquipReplaceItemController>();
            this.equipData = uiKingEquipController.equipData2;
        }
        Detail(equipData);
    }

    public void Detail(DEquip equipData)
    {
        UISprite equipIconSprite = equipIcon.GetComponent<UISprite>();
        DKingdom kingDAta = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
        string equipId = equipData.RefId;
        IEquip equipSoec = FennoDexApplication.getSpecItem<IEquip>(equipId);
        string suitId = equipSoec.SuitId;
        JsonData lang = FennoDexApplication.Instance.Config["string"] as JsonData;

        equipIconSprite.spriteName = equipSoec.Icon;
        if (strengthenLv!=null)
        {
			if (equipData.Level!=0)
			{
				strengthenLv.text = "+"+equipData.Level.ToString();
			}else
			{
				strengthenLv.text = string.Empty;
			}
			
        }

        // The literal text "null" marks an item with no suit, and in that case all three suit
        // sections are hidden.
        if(!suitId.Equals("null"))
        {
            suitHaveOrNoHave.gameObject.SetActive(true);
            suitAttribute.gameObject.SetActive(true);
            chufaSkill.gameObject.SetActive(true);
            ISuit suitSoec = FennoDexApplication.getSpecItem<ISuit>(suitId);
            string[] suitFormula = suitSoec.SuitFormula;
            List<DEquip> kingEquips = kingDAta.EquipList;
            // For each suit part, the king's equips are scanned until one matches. Each miss sets
            // the part to the "not owned" label, and a match switches it to "owned" and stops. For
            // example, with formula [A,B] and equips [B], A ends as not owned and B as owned. If
            // the king has no equips, neither label of that part is changed.
            for (int i = 0; i < suitFormula.Length; i++)
            {
                for (int j = 0; j < kingEquips.Count; j++)
                {
                    if (suitFormula[i].Equals(kingEquips[j].RefId))
                    {
                        suitHave[i].gameObject.SetActive(true);
                        suitNoHave[i].gameObject.SetActive(false);
                        suitHave[i].text = JsonUtil.getString(lang, "ui.equip.name." + suitFormula[i]);
                        break;
                    }
                    else
                    {
                        suitHave[i].gameObject.SetActive(false);
                        suitNoHave[i].gameObject.SetActive(true);
                        suitNoHave[i].text = JsonUtil.getString(lang, "ui.equip.name." + suitFormula[i]);
                    }
                }
            }
        }else
        {
            suitHaveOrNoHave.gameObject.SetActive(false);
            suitAttribute.gameObject.SetActive(false);
            chufaSkill.gameObject.SetActive(false);
        }

        // For the first three properties, a difference of zero or more shows the up label with a
        // plus sign. A negative difference shows the down label with a minus sign and keeps the
        // signed value, so 40 against 55 displays "-15".
        if (gameObject.name.Equals("UIKingEquipReplaceItem3"))
        {
            int[] xinbattleProperty = FennoDex.UI.Reinforcement.Instance.getBattleProperty(equipData);
            int[] yuanbattleProperty = FennoDex.UI.Reinforcement.Instance.getBattleProperty(equipData2);

            for (int i = 0; i < 3; i++)
            {
                if (xinbattleProperty[i] - yuanbattleProperty[i] >= 0)
                {
                    attributeChangeDown[i].gameObject.SetActive(false);
                    attributeChangeUp[i].gameObject.SetActive(true);
                    plus[i].gameObject.SetActive(true);
                    minus[i].gameObject.SetActive(false);

                    attributeChangeUp[i].text = Mathf.Abs(xinbattleProperty[i] - yuanbattleProperty[i]).ToString();
                    
                }
                else
                {
                    attributeChangeDown[i].gameObject.SetActive(true);
                    attributeChangeUp[i].gameObject.SetActive(false);
                    plus[i].gameObject.SetActive(false);
                    minus[i].gameObject.SetActive(true);
                    attributeChangeDown[i].text = (xinbattleProperty[i] - yuanbattleProperty[i]).ToString();
                }
            }
        }

        // Entries 0, 1 and 2 fill the three property labels, whatever the view type.
        int[] battleProperty = FennoDex.UI.Reinforcement.Instance.getBattleProperty(equipData);
        liliang.text = battleProperty[0].ToString();
        fangyu.text = battleProperty[1].ToString();
        shengming.text = battleProperty[2].ToString();

        equipNameLabel.text = JsonUtil.getString(lang, "ui.equip.name." + equipSoec.Id);

        int type = equipSoec.Type;
        // Types 1 to 5 have their own names, and every other type, 7 included, gets the "et_lower"
        // text.
        if (type == 1)
        {
            equipBuWeiLabel.text = JsonUtil.getString(lang, "ui.common.buwei.odd");
        }
        else if (type == 2)
        {
            equipBuWeiLabel.text = JsonUtil.getString(lang, "ui.common.buwei.shield");

        }
        else if (type == 3)
        {
            equipBuWeiLabel.text = JsonUtil.getString(lang, "ui.common.buwei.both");

        }
        else if (type == 4)
        {
            equipBuWeiLabel.text = JsonUtil.getString(lang, "ui.common.buwei.head");

        }
        else if (type == 5)
        {
            equipBuWeiLabel.text = JsonUtil.getString(lang, "ui.common.buwei.upper");

        }
        else
        {
            equipBuWeiLabel.text = JsonUtil.getString(lang, "ui.common.buwei.et_lower");

        }

        // This view shifts its parent left and adds one icon for each item in "EquipList" with the
        // same spec Type and an EquipType of 2. It then lets the UIGrid re-lay them out.
        if (gameObject.name.Equals("UIKingEquipReplaceItem2"))
        {
            gameObject.transform.parent.localPosition = new Vector3(-155f, 0, 0);

            List<DEquip> list = FennoDexApplication.Instance.Variables["EquipList"] as List<DEquip>;

            for (int i = 0; i < list.Count; i++)
            {
                IEquip listSpec = FennoDexApplication.getSpecItem<IEquip>(list[i].RefId);

                if (listSpec.Type == equipSoec.Type && listSpec.EquipType == 2)
                {
                    

                    GameObject kingIcon = (GameObject)(Instantiate(equipIconPrefab));
                    LuaUtil.initGameObject(kingIcon, kingBackpackGrid,"kingIcon");
                    UIKingEquipIconController uiKingEquipItemCtrl = kingIcon.GetComponent<UIKingEquipIconController>();
                    string equipId2 = list[i].RefId;
                    IEquip equipSoec2 = FennoDexApplication.getSpecItem<IEquip>(equipId2);
                    uiKingEquipItemCtrl.setInfo(list[i], equipSoec2);

                }
            }

            UIGrid uiGrid = kingBackpackGrid.GetComponent<UIGrid>();
            uiGrid.Reposition();
        }

    }

}
