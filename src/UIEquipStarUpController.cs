/*
 * Builds a star-up preview for one equipment piece passed directly as init's parameter. init
 * derives a copy with Star one higher, then initDetail fills two icons, the star-state children,
 * the material requirements with owned counts, the gold price and the first- and second-level
 * value comparisons from shared application variables and spec data. Whether canUp or notCanUp
 * shows depends on every material and the gold price being covered. confirmEquipStarUp swaps to
 * the after panel and plays a star effect on the right-hand icon; playStoneEffect and colseUI are
 * public and run independently of it.
 */
using System;
using System.Collections.Generic;
using com.model.bean.game.spec;
using com.model.thrift.game;
using UnityEngine;
using FennoDex.UI;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using com.model.thrift.@global;

public class UIEquipStarUpController : UIController
{

    public GameObject beforeReinForce;

    public GameObject afterReinForce;

    public Transform equipAnchor;

    public Transform equipAnchor2;

    public Transform equipStarRoot;

    public Transform materialRoot;

    public GameObject canUp;

    public GameObject notCanUp;

    public GameObject equipPrefab;

    public GameObject effectStone;

    public GameObject effectStar;

    // pre equip battle property
    public UILabel power1;

    public UILabel defence1;

    public UILabel hp1;

    // next equip battle property
    public UILabel power2;

    public UILabel defence2;

    public UILabel hp2;

    // current equip battle property label
    public UILabel powerL;

    public UILabel defenceL;

    public UILabel hpL;

    // atlas
    public UIAtlas gemAtlas;

    public UIAtlas propAtlas;

    /// <summary>
    /// materialSprite, needNum and haveNum are indexed by requirement column, so each needs an
    /// entry for every column of StarUpNeeds.
    /// </summary>
    public UISprite[] materialSprite;

    public UILabel[] needNum;

    public UILabel[] haveNum;

    /// <summary>
    /// initDetail fills indices 0 to 8, so extendPre and extendNext each need at least nine labels.
    /// </summary>
    public UILabel[] extendPre;

    public UILabel[] extendNext;

    /// <summary>
    /// Only stone[0] and stone[3] are switched on in initDetail: 0 when a prop need is covered, 3
    /// when it is not.
    /// </summary>
    public GameObject[] stone;

    public DEquip equipData { get; set; }

    public IEquip equipSpec { get; set; }

    public List<DGem> gemList { get; private set; }

    public List<DProp> propList { get; private set; }

    /// <summary>
    /// Same equipment with Star one higher and everything else copied, e.g. star 2 previews as star
    /// 3.
    /// </summary>
    public DEquip nextEquipData { get; private set; }

    private GameObject equipItem;

    private GameObject equipItem2;

    private float timer;

    private bool isBegin;

    public override void init(object param)
    {
        // param must itself be the DEquip, since every line below reads equipData.
        equipData = param as DEquip;
        nextEquipData = new DEquip();
        nextEquipData.EquipType = equipData.EquipType;
        nextEquipData.HeroId = equipData.HeroId;
        nextEquipData.Id_I = equipData.Id_I;
        nextEquipData.Level = equipData.Level;
        nextEquipData.Quality = equipData.Quality;
        nextEquipData.RefId = equipData.RefId;
        nextEquipData.Star = equipData.Star + 1;
        nextEquipData.OwnerId_K = equipData.OwnerId_K;
        initDetail();
    }

    private void initDetail()
    {
        equipSpec = FennoDexApplication.getSpecItem<IEquip>(equipData.RefId);
        DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;

        gemList = FennoDexApplication.Instance.Variables["GemList"] as List<DGem>;
        propList = FennoDexApplication.Instance.Variables["PropList"] as List<DProp>;
        JsonData jString = FennoDexApplication.Instance.Config["string"] as JsonData;
        equipItem = Instantiate(equipPrefab) as GameObject;
        LuaUtil.initGameObject(equipItem, equipAnchor);
        UIEquipIconController equipItemCtrl = equipItem.GetComponent<UIEquipIconController>();
        equipItemCtrl.setInfo(equipData, equipSpec);
        equipItem2 = Instantiate(equipPrefab) as GameObject;
        LuaUtil.initGameObject(equipItem2, equipAnchor2);
        UIEquipIconController equipItemCtrl2 = equipItem2.GetComponent<UIEquipIconController>();
        equipItemCtrl2.setInfo(nextEquipData, equipSpec);
        // Hides zhuangtai0 to zhuangtai4, then shows the one for the current Star, which must name
        // an existing child.
        for (int i = 0; i < 5; i++)
        {
            equipStarRoot.FindChild("zhuangtai" + i).gameObject.SetActive(false);
        }
        equipStarRoot.FindChild("zhuangtai" + equipData.Star).gameObject.SetActive(true);

        int[] lvUpInfo = Reinforcement.Instance.getStarUpPrice(equipData);
        int matchNum = 0;
        int totalNum = 0;
        string[,] needs = equipSpec.StarUpNeeds;
        // StarUpNeeds rows are indexed by the current star and columns by material slot; a "null"
        // entry skips its column.
        for (int i = 0; i < needs.GetLength(1); i++)
        {
            if (!needs[equipData.Star, i].Equals("null"))
            {
                bool b = false;
                // Every non-null column activates the same zuobiao1 child.
                materialRoot.FindChild("zuobiao1").gameObject.SetActive(true);
                // Entries read "<id>X<count>", e.g. "gem-3X4" needs four of gem-3.
                string[] strs = needs[equipData.Star, i].Split('X');
                string id = strs[0];
                int num = int.Parse(strs[1]);
                needNum[i].text = num.ToString();

                // Gem and prop ids pick their own atlas and owned list; a need adds to matchNum
                // only when held at least as often, e.g. 4 held for 4 needed.
                if (id.StartsWith("gem-"))
                {
                    IGem gemSpec = FennoDexApplication.getSpecItem<IGem>(id);
                    materialSprite[i].atlas = gemAtlas;
                    materialSprite[i].spriteName = gemSpec.Icon;
                    foreach (DGem item in gemList)
                    {
                        if (item.RefId.Equals(id))
                        {
                            b = true;
                            haveNum[i].text = item.GemNum.ToString();
                            if (item.GemNum >= num)
                            {
                                // Covered counts get this green; uncovered counts keep the label's
                                // existing color.
                                haveNum[i].color = new Color(125f / 255f, 1, 0);
                                matchNum++;
                            }
                            break;
                        }
                    }
                }
                else if (id.StartsWith("prop-"))
                {
                    IProp propSpec = FennoDexApplication.getSpecItem<IProp>(id);
                    materialSprite[i].atlas = propAtlas;
                    materialSprite[i].spriteName = propSpec.Icon;

                    foreach (DProp item in propList)
                    {
                        if (item.RefId.Equals(id))
                        {
                            b = true;
                            haveNum[i].text = item.PropNum.ToString();
                            if (item.PropNum >= num)
                            {
                                haveNum[i].color = new Color(125f / 255f, 1, 0);
                                stone[0].SetActive(true);
                                matchNum++;
                            }
                            else
                            {
                                stone[3].SetActive(true);
                            }
                            break;
                        }
                    }
                }
                // An item not held at all shows 0, and a missing prop also shows stone[3].
                if (!b)
                {
                    haveNum[i].text = "0";
                    if (id.StartsWith("prop-"))
                    {
                        stone[3].SetActive(true);
                    }
                }
                // Every non-null column counts here, so matchNum == totalNum means all needs are
                // covered.
                totalNum++;
            }
        }

        // Both panels show the same gold price, e.g. "X500".
        canUp.transform.FindChild("heitiao").FindChild("Label").gameObject.GetComponent<UILabel>().text = "X" + lvUpInfo[0];
        notCanUp.transform.FindChild("heitiao").FindChild("Label").gameObject.GetComponent<UILabel>().text = "X" + lvUpInfo[0];

        // Star-up is offered only with at least one requirement, all of them covered, and
        // CurRes[0] at or above the price; e.g. 2 of 3 needs met shows notCanUp.
        if (totalNum != 0 && matchNum == totalNum && playerProfile.CurRes[0] >= lvUpInfo[0])
        {
            canUp.SetActive(true);
            notCanUp.SetActive(false);
        }
        else
        {
            canUp.SetActive(false);
            notCanUp.SetActive(true);
        }

        // 一级
        int[] preAttribute = Reinforcement.Instance.getBattleProperty(equipData);
        int[] nextAttribute = Reinforcement.Instance.getBattleProperty(nextEquipData);
        UILabel[] attributePre = { power1, defence1, hp1};
        UILabel[] attributeNext = { power2, defence2, hp2 };
        UILabel[] attributeLabel = { powerL, defenceL, hpL };
        // The three label slots show, in order, the value indices whose StarUpBattleIncrease is
        // positive; count resumes the scan after the last index shown.
        float[] attributeStarUp = equipSpec.StarUpBattleIncrease;
        int count = 0;
        for (int i = 0; i < attributePre.Length; i++)
        {
            
            if (count < preAttribute.Length)
            {
                // With increases [0, 0.1, 0, 0.2], slot 0 gets index 1 and slot 1 gets index 3;
                // slot 2 finds count 4, equal to the length, and is blanked. Zero entries passed
                // over blank the current slot until a positive one refills it.
                for (int j = count; j < preAttribute.Length; j++)
                {
                    
                    if (attributeStarUp[j] > 0)
                    {

                        attributePre[i].text = preAttribute[j].ToString();
                        attributeNext[i].text = nextAttribute[j].ToString();
                        attributeNext[i].gameObject.transform.parent.gameObject.SetActive(true);
                        // Label keys are 1-based: value index j uses property-(j+1).
                        attributeLabel[i].text = JsonUtil.getString(jString, "ui.equip.suit.property-" + (j + 1));
                        count = j + 1;
                        break;
                    }
                    else 
                    {
                        attributePre[i].text = string.Empty;
                        attributeLabel[i].text = string.Empty;
                        attributeNext[i].text = string.Empty;
                        attributeNext[i].gameObject.transform.parent.gameObject.SetActive(false);
                    }

                }
            }
            else
            {
                attributePre[i].text = string.Empty;
                attributeLabel[i].text = string.Empty;
                attributeNext[i].text = string.Empty;
                attributeNext[i].gameObject.transform.parent.gameObject.SetActive(false);
            }
        }

        // 二级
        float[] preExtend = Reinforcement.Instance.getBattleExtend(equipData);
        float[] nextExtend = Reinforcement.Instance.getBattleExtend(nextEquipData);
        // Fixed indices of the second-level array: 0, 2 and 13 show as percentages (0.25 gives
        // "25%"), while 6, 10, 11, 12, 8 and 4 show raw, so the array needs at least 14 entries.
        extendPre[0].text = (preExtend[0] * 100) + "%";
        extendPre[1].text = (preExtend[2] * 100) + "%";
        extendPre[2].text = preExtend[6] + "";
        extendPre[3].text = preExtend[10] + "";
        extendPre[4].text = preExtend[11] + "";
        extendPre[5].text = preExtend[12] + "";
        extendPre[6].text = preExtend[8] + "";
        extendPre[7].text = preExtend[4] + "";
        extendPre[8].text = (preExtend[13] * 100) + "%";

        // Same index mapping for the next-star values, so each label pair compares one stat.
        extendNext[0].text = (nextExtend[0] * 100) + "%";
        extendNext[1].text = (nextExtend[2] * 100) + "%";
        extendNext[2].text = nextExtend[6] + "";
        extendNext[3].text = nextExtend[10] + "";
        extendNext[4].text = nextExtend[11] + "";
        extendNext[5].text = nextExtend[12] + "";
        extendNext[6].text = nextExtend[8] + "";
        extendNext[7].text = nextExtend[4] + "";
        extendNext[8].text = (nextExtend[13] * 100) + "%";

    }

    public void confirmEquipStarUp()
    {
        // Swaps panels first, then attaches a star effect for the new Star value to the right-hand
        // icon.
        beforeReinForce.SetActive(false);
        afterReinForce.SetActive(true);
        playStarEffect(nextEquipData.Star);
        isBegin = true;
    }

    public void playStoneEffect()
    {
        GameObject stoneEffect = Instantiate(effectStone) as GameObject;
        // Each call adds a new effect instance under UIManager's uiPsRootStarUp and starts it at
        // once.
        LuaUtil.initGameObject(stoneEffect, UIManager.Instance.uiPsRootStarUp);
        stoneEffect.particleSystem.Play();
    }

    public void playStarEffect(int star)
    {
        GameObject starEffect = Instantiate(effectStar) as GameObject;
        // The icon must have a child named by the star number, e.g. "3", which holds a child named
        // "anchor3".
        Transform effectAnchor = equipItem2.transform.FindChild(star + "").FindChild("anchor" + star + "");
        LuaUtil.initGameObject(starEffect, effectAnchor);
        starEffect.transform.FindChild("effect1").gameObject.particleSystem.Play();
    }

    public void colseUI()
    {
        // Passes 2 to popUI, where the refine screen's close passes 1.
        UIManager.Instance.popUI(2, false);
    }


}
