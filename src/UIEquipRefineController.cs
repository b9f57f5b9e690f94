/*
 * Builds a refine preview for one equipment piece. init reads the equipment and a root type from
 * its parameter dictionary and derives a copy one quality higher with level 0. It fills two icons,
 * the material and gold cost labels, the slot name and the equipment name from shared application
 * variables and the string config. showAttribute compares battle values of the current and derived
 * equipment to fill both the preview and the result labels. The confirm step only plays an
 * animation, and only once isRefine is true; the animation's "show" event swaps the before panel
 * for the after panel.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.UI;
using FennoDex.Application;
using com.model.thrift.@global;
using FennoDex.Util;

public class UIEquipRefineController : UIController
{

    /// <summary>
    /// Visible until the animation's "show" event, when animtonEventHandler hides it and shows
    /// afterReinForce in its place.
    /// </summary>
    public GameObject beforeReinForce;

    public GameObject afterReinForce;

    public GameObject equipPrefab;

    public Transform equipAnchor1;

    public Transform equipAnchor2;

    public UIButton reinForceButton;

    public UIButton propButton;

    public UILabel goldNum;

    public UILabel goldNumAll;

    public Transform gemRoot;

    public UILabel buwei;

    public UILabel equipname;

    public Animator anim;

    public AnimationEventListener animEventListener;

    public GameObject effect;

    public GameObject canStrengthen;

    public GameObject notStrengthen;

    public UIAtlas gemAtlas;

    public UIAtlas propAtlas;

    public UILabel needNum;

    public UILabel numAll;

    public UISprite propSprite;

    /// <summary>
    /// Indexed in step with attribute_LvOneUp in showAttribute, so each first-level label array
    /// must be at least as long as that one.
    /// </summary>
    public UILabel[] attribute_LvOne;

    public UILabel[] attribute_LvOneUp;

    /// <summary>
    /// Second-level label arrays are indexed up to attribute_LvTwo.Length in showAttribute.
    /// </summary>
    public UILabel[] attribute_LvTwo;

    public UILabel[] attribute_LvTwoUp;

    public UILabel[] attributeDone_LvOne;

    public UILabel[] attributeDone_lvOneDone;

    public UILabel[] attributeDone_LvTwo;

    public UILabel[] attributeDone_LvTwoDone;

    public DEquip equipData { get; private set; }

    public IEquip equipInfo { get; private set; }

    public bool isRefine { get; set; }

    /// <summary>
    /// Preview copy one quality step above equipData with level 0, built in init and used for the
    /// right-hand icon and the attribute differences.
    /// </summary>
    private DEquip nextEquipData;

    public DHero heroData { get; private set; }

    public List<DGem> gemList { get; private set; }

    public List<DProp> propList { get; private set; }

    public UIEquipIconController equipItemCtrl1 { get; private set; }

    private int iCount = 0;

    /// <summary>
    /// prop, propId and propNum come from the last non-null requirement column in init; prop stays
    /// unset when the player holds none of propId.
    /// </summary>
    public DProp prop { get; set; }

    public string propId { get; set; }

    public int propNum { get; private set; }

    /// <summary>
    /// Taken from the init parameters and compared in colseUI.
    /// </summary>
    private string uiRootType;

    public override void init(object param)
    {
        // param must be a dictionary holding a DEquip under "equipData"; every step below reads
        // equipData unconditionally.
        Dictionary<string, object> p = param as Dictionary<string, object>;
        if (p.ContainsKey("equipData"))
        {
            equipData = p["equipData"] as DEquip;
        }
        if (p.ContainsKey("uiRootType"))
        {
            uiRootType = p["uiRootType"] as string;
        }
        // Quality goes up by one and level resets, e.g. quality 2 level 7 previews as quality 3
        // level 0; star and ids carry over.
        nextEquipData = new DEquip();
        nextEquipData.EquipType = equipData.EquipType;
        nextEquipData.HeroId = equipData.HeroId;
        nextEquipData.Id_I = equipData.Id_I;
        nextEquipData.Level = 0;
        nextEquipData.Quality = equipData.Quality + 1;
        nextEquipData.RefId = equipData.RefId;
        nextEquipData.Star = equipData.Star;
        nextEquipData.OwnerId_K = equipData.OwnerId_K;
        equipInfo = FennoDexApplication.getSpecItem<IEquip>(equipData.RefId);
        gemList = FennoDexApplication.Instance.Variables["GemList"] as List<DGem>;
        propList = FennoDexApplication.Instance.Variables["PropList"] as List<DProp>;
        List<DHero> heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
        // heroData stays unset when no hero in HeroList has the equipment's HeroId.
        foreach (DHero item in heroList)
        {
            if (item.Id_I.Equals(equipData.HeroId))
            {
                heroData = item;
                break;
            }
        }
        IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
        DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        JsonData jString = FennoDexApplication.Instance.Config["string"] as JsonData;
        DGlobalProfile globalProfile = FennoDexApplication.Instance.Variables["DGlobalProfile"] as DGlobalProfile;
        // Combined level, e.g. EquipQualityLimit 10, Quality 2 and Level 3 give 23.
        int level = equipData.Level + globalProfile.EquipQualityLimit * equipData.Quality;
        GameObject equipItem1 = Instantiate(equipPrefab) as GameObject;
        LuaUtil.initGameObject(equipItem1, equipAnchor1);
        equipItemCtrl1 = equipItem1.GetComponent<UIEquipIconController>();
        equipItemCtrl1.setInfo(equipData, equipInfo);
        // Disabling the BoxCollider keeps the icon out of collider-based input on this screen.
        equipItemCtrl1.GetComponent<BoxCollider>().enabled = false;
        GameObject equipItem2 = Instantiate(equipPrefab) as GameObject;
        LuaUtil.initGameObject(equipItem2, equipAnchor2);
        UIEquipIconController equipItemCtrl2 = equipItem2.GetComponent<UIEquipIconController>();
        equipItemCtrl2.setInfo(nextEquipData, equipInfo);
        equipItemCtrl2.GetComponent<BoxCollider>().enabled = false;
        // lvUpInfo[0] is the gold price, compared with CurRes[0] and shown in goldNum below.
        int[] lvUpInfo = Reinforcement.Instance.getQualityPrice(equipData);
        string[,] needs = equipInfo.QualityNeeds;
        // QualityNeeds rows are indexed by the current quality and columns by material slot; a
        // "null" entry leaves its slot child inactive.
        for (int i = 0; i < needs.GetLength(1); i++)
        {
            if (!needs[equipData.Quality, i].Equals("null"))
            {
                bool b = false;
                // Column i activates the child named di(i+1), so column 0 uses di1.
                gemRoot.FindChild("di" + (i + 1)).gameObject.SetActive(true);
                // Entries read "<id>X<count>", e.g. "prop-7X3" gives id "prop-7" and a need of 3.
                string[] strs = needs[equipData.Quality, i].Split('X');
                string id = strs[0];
                // propNum and needNum are overwritten for each non-null column, so the last such
                // column decides them.
                propNum = int.Parse(strs[1]);
                needNum.text = propNum.ToString();
                needNum.color = Color.white;
                if (id.StartsWith("prop-"))
                {
                    IProp propSpec = FennoDexApplication.getSpecItem<IProp>(id);
                    propId = id;
                    propSprite.spriteName = propSpec.Icon;
                    propButton.normalSprite = propSpec.Icon;
                    // The held count turns green when it covers the need (e.g. 5 held for 3
                    // needed) and red otherwise.
                    foreach (DProp item in propList)
                    {
                        if (item.RefId.Equals(id))
                        {
                            b = true;
                            prop = item;
                            numAll.text = item.PropNum.ToString();
                            if (item.PropNum >= propNum)
                            {
                                numAll.color = Color.green;
                            }
                            else
                            {
                                numAll.color = Color.red;
                            }
                            break;
                        }
                    }
                }
                // Red also when the id is not a prop or the player holds none of it; numAll's text
                // then keeps whatever it had.
                if (!b)
                {
                    numAll.color = Color.red;
                }
            }
        }

        if (playerProfile.CurRes[0] >= lvUpInfo[0])
        {
            goldNumAll.color = Color.green;
        }
        else
        {
            goldNumAll.color = Color.red;
        }
        goldNum.text = lvUpInfo[0].ToString();
        goldNum.color = Color.white;
        // At or above the constant-20 value the total label shows the fixed text 99999999; the
        // color check above still used the real amount.
        IConstant cons = FennoDexApplication.getSpecItem<IConstant>("constant-20");
        if (playerProfile.CurRes[0] >= cons.Value)
        {
            goldNumAll.text = "99999999";
        }
        else
        {
            goldNumAll.text = playerProfile.CurRes[0].ToString();
        }
        canStrengthen.SetActive(true);
        notStrengthen.SetActive(false);
        showAttribute();
        // Types 1 to 5 each map to their own slot key; every other value uses the et_lower key.
        switch (equipInfo.Type)
        {
            case 1:
                buwei.text = JsonUtil.getString(jString, "ui.common.buwei.odd");
                break;
            case 2:
                buwei.text = JsonUtil.getString(jString, "ui.common.buwei.shield");
                break;
            case 3:
                buwei.text = JsonUtil.getString(jString, "ui.common.buwei.both");
                break;
            case 4:
                buwei.text = JsonUtil.getString(jString, "ui.common.buwei.head");
                break;
            case 5:
                buwei.text = JsonUtil.getString(jString, "ui.common.buwei.upper");
                break;
            default:
                buwei.text = JsonUtil.getString(jString, "ui.common.buwei.et_lower");
                break;
        }
        
        // Set equpName
        string refId = "ui.equip.name." + equipData.RefId;
        string name = JsonUtil.getString(jString, refId);
        equipname.text = name;
    }

    /// <summary>
    /// Does nothing unless isRefine is true, and nothing in this class sets it.
    /// </summary>
    public void confirmReinforceEquip()
    {
        if (isRefine)
        {
            reinforceEquip();
        }
    }

    private void reinforceEquip()
    {
        anim.Play("zhuangbeiqianghuazuobiaoAnimation");
        // Animation events reach animtonEventHandler through this listener callback.
        animEventListener.callback = animtonEventHandler;
        effect.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only "show" has an effect; "over" and any other event name are ignored.
    /// </summary>
    private void animtonEventHandler(string eve)
    {
        if (eve.Equals("show"))
        {
            beforeReinForce.SetActive(false);
            afterReinForce.SetActive(true);
        }
        else if (eve.Equals("over"))
        {
        }
    }

    public void colseUI()
    {
        // Both known root types pop one UI the same way; any other root type leaves the screen
        // open.
        if (uiRootType.Equals("UIEquipDetail"))
        {
            UIManager.Instance.popUI(1, false);

        }
        else if (uiRootType.Equals("UIEquipUp"))
        {
            UIManager.Instance.popUI(1, false);
        }
    }

    /** 显示属性*/
    private void showAttribute()
    {
        // The loop runs to attribute_LvOneUp.Length and indexes both value arrays and all
        // first-level label arrays with the same i. A rise such as 100 to 130 shows "+30"; no rise
        // hides the up label.
        int[] preAttribute = Reinforcement.Instance.getBattleProperty(equipData);
        int[] nextAttribute = Reinforcement.Instance.getBattleProperty(nextEquipData);
        for (int i = 0; i < attribute_LvOneUp.Length; i++)
        {
            attribute_LvOne[i].text = preAttribute[i].ToString();
            if (nextAttribute[i] - preAttribute[i] > 0)
            {
                attribute_LvOneUp[i].text = "+" + (nextAttribute[i] - preAttribute[i]);
            }
            else
            {
                attribute_LvOneUp[i].gameObject.SetActive(false);
            }

            // With no change the result label takes the before label's color, so only changed
            // values keep their own color.
            if ((nextAttribute[i] - preAttribute[i]) == 0)
            {
                attributeDone_lvOneDone[i].color = attributeDone_LvOne[i].color;
            }
            attributeDone_LvOne[i].text = preAttribute[i].ToString();
            attributeDone_lvOneDone[i].text = nextAttribute[i].ToString();
        }
        // 二级
        float[] preExtend = Reinforcement.Instance.getBattleExtend(equipData);
        float[] nextExtend = Reinforcement.Instance.getBattleExtend(nextEquipData);
        for (int i = 0; i < attribute_LvTwo.Length; i++)
        {
            // Second-level values are fractions shown as percentages, e.g. 0.25 shows "25%" and a
            // rise from 0.25 to 0.5 shows "+25%".
            attribute_LvTwo[i].text = (preExtend[i] * 100) + "%";
            if (nextExtend[i] - preExtend[i] > 0)
            {
                attribute_LvTwoUp[i].text = "+" + ((nextExtend[i] - preExtend[i]) * 100) + "%";
            }
            else
            {
                attribute_LvTwoUp[i].gameObject.SetActive(false);
            }

            if ((nextExtend[i] - preExtend[i]) == 0)
            {
                attributeDone_LvTwoDone[i].color = attributeDone_LvTwo[i].color;
            }
            attributeDone_LvTwo[i].text = (preExtend[i] * 100) + "%";
            attributeDone_LvTwoDone[i].text = (nextExtend[i] * 100) + "%";

        }
    }

}
