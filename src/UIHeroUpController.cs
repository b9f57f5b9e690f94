/*
 * Builds the break-through screen that raises a hero's QhLevel. init stores the DHero, then
 * initDetail fills the header, the attribute previews and the gold cost. setNumForChip fills the
 * owned and required chip counts, and setNumForProp does the same for the break prop. The order
 * matters: initDetail loads heroBreakSpec, which setNumForProp reads, and setNumForChip can
 * override the gold button state initDetail chose. Once init has run, OnEnable repeats the three
 * calls, while OnDisable and Update destroy and respawn the avatar.
 */
using System;
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.UI;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using UnityEngine;

public class UIHeroUpController : UIController
{
    public UnityEngine.GameObject avatorRole;
    public UnityEngine.GameObject goldOn;
    public UnityEngine.GameObject goldOff;
    public UnityEngine.Transform viewCamera;

    public UnityEngine.Transform avatorAnchor;
    public UnityEngine.Transform starRoot;
    public UISprite qualitySprite;
    public UISprite giftAttributeSprite;
    public UISprite qualityTopSprite;
    public UISprite qualityBackSprite;

    public UILabel heroLevel;
    public UILabel heroName;
    public UILabel chipNum;
    public UILabel stoneNum;
    public UILabel chipNumAll;
    public UILabel stoneNumAll;
    public UILabel goldCostOn;
    public UILabel goldCostOff;
    public UILabel qhLevel;
    public UILabel curQhLevel;
    public UILabel nextQhLevel;
    public UILabel[] heroAttributeLabel;
    public UILabel[] addAttribue;
    public UILabel[] heroExtendAttributeLabel;
    public UILabel[] addExtendAttribue;
   
    public DHero heroData { get; set; }
    //突破需要的数据
    public IHeroBreak heroBreakSpec { get; set; }
    /// <summary>
    ///消耗碎片数量
    /// </summary>
    public int chipNumber { get; set; }
    /// <summary>
    /// 消耗道具数量
    /// </summary>
    public int stoneNumber { get; set; }
    /// <summary>
    /// 突破按钮是否点击后才出属性图 
    /// </summary>
    public bool isInit { get; set; }
    IHero heroSpec = null;
    IDungeon dungeonSpec = null;
    private UnityEngine.GameObject roleRoot;

    void Update()
    {
        // Unity reports a destroyed avatar as null, so after OnDisable the avatar is recreated on
        // the next Update.
        if (roleRoot == null)
        {
            roleRoot = UnityEngine.Object.Instantiate(avatorRole) as UnityEngine.GameObject;
			LuaUtil.initGameObject(roleRoot, avatorAnchor);

            UIHeroController uiHero = roleRoot.GetComponent<UIHeroController>();
            uiHero.refCameraTrans = viewCamera;
            uiHero.setData(heroData);
            uiHero.setBaseAnimation("idle", 1.0f);
            uiHero.turnRight();
        }
    }

    void OnEnable()
    {
        // OnEnable may fire before init has set heroData; this guard skips the refresh until then.
        if (isInit == false)
        {
            return;
        }
        initDetail();
        setNumForChip();
        setNumForProp();
    }

    void OnDisable()
    {
        if (roleRoot != null)
        {
            UnityEngine.Object.DestroyImmediate(roleRoot);
        }   
    }

    public override void init(object param)
    {
        initBackground();
        isInit = true;
        heroData = param as DHero;
        initDetail();
        setNumForChip();
        setNumForProp();
    }

    private void initDetail()
    {
        heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
        dungeonSpec = FennoDexApplication.getSpecItem<IDungeon>(heroSpec.Gift);
        heroBreakSpec = FennoDexApplication.getSpecItem<IHeroBreak>(heroData.QhLevel.ToString());
        // At the spec's BreakLvLimit, popUI(1, false) is called and the rest of this method is
        // skipped; setNumForChip and setNumForProp still run after this return.
        if (heroData.QhLevel == heroSpec.BreakLvLimit)
        {
            UIManager.Instance.popUI(1, false);
            return;
        }
        DPlayerProfile playerProfile = FennoDex.Application.FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        int starNum = heroData.Star;
        // Children "1" to "5" under starRoot are shown up to the current star count.
        for (int i = 1; i <= 5; i++)
        {
            if (i <= starNum)
            {
                starRoot.FindChild(i.ToString()).gameObject.SetActive(true);
            }
            else
            {
                starRoot.FindChild(i.ToString()).gameObject.SetActive(false);
            }
        }
        heroLevel.text = heroData.Level.ToString();
        JsonData stringJson = FennoDexApplication.Instance.Config["string"] as JsonData;
        string heroName = JsonUtil.getString(stringJson, "ui.hero.name." + heroSpec.Id);
        this.heroName.text = heroName;
        // The header badge shows "+N" and is hidden at break level 0.
        if (heroData.QhLevel != 0)
        {
            qhLevel.gameObject.SetActive(true);
            qhLevel.text = "+" + heroData.QhLevel;
        }
        else
        {
            qhLevel.gameObject.SetActive(false);
        }
        // The current and next labels are always filled; for example, QhLevel 2 gives "+2" and
        // "+3".
        curQhLevel.text="+"+heroData.QhLevel;
        nextQhLevel.text = "+" + (heroData.QhLevel+1);
        qualitySprite.spriteName = "pinzhik" + heroSpec.Quality;
        qualityTopSprite.spriteName = "pinzhi" + heroSpec.Quality;
        qualityBackSprite.spriteName = "pinzhidi" + heroSpec.Quality;

        this.giftAttributeSprite.spriteName = "ui-icon-buff-" + heroSpec.ElementMain;

        //英雄属性
        
        float[] heroAttribute = LuaUtil.getBattleAttribute(heroData, string.Empty);
        // The "QhLvUpX1" mode gives stats one break level higher; the difference from the current
        // stats is the preview gain.
        float[] heroAttributeNext = LuaUtil.getBattleAttribute(heroData, "QhLvUpX1");
        float[] heroExtendAttribute = LuaUtil.getExtendAttribute(heroData, string.Empty);
        float[] heroExtendAttributeNext = LuaUtil.getExtendAttribute(heroData, "QhLvUpX1");
        // The loop length comes from the stat array, so heroAttributeLabel and addAttribue need at
        // least that many entries. For example, 980.6 now and 1030.2 next show "980" and "(+49)".
        for (int i = 0; i < heroAttribute.Length; i++)
        {
            heroAttributeLabel[i].text = ((int)(heroAttribute[i])).ToString();
            addAttribue[i].text = "(+" + ((int)(heroAttributeNext[i] - heroAttribute[i])) + ")";
        }
        // The extended loop stops at the smaller of the stat count and heroExtendAttributeLabel's
        // length; addExtendAttribue must be at least that long too.
        int heroAttributemax = heroExtendAttribute.Length > heroExtendAttributeLabel.Length ? heroExtendAttributeLabel.Length : heroExtendAttribute.Length;

        for (int i = 0; i < heroAttributemax; i++)
        {
            // "P1" formats a fraction as a percent with one decimal in the current culture, so
            // 0.125 shows as 12.5 percent.
            heroExtendAttributeLabel[i].text = heroExtendAttribute[i].ToString("P1");
            addExtendAttribue[i].text = "(+" + (heroExtendAttributeNext[i] - heroExtendAttribute[i]).ToString("P1") + ")";
        }

        //设置突破的中间部分资讯
        if (heroData.Star == 5 && (heroData.Level / 10) > heroData.QhLevel)
        {
            goldCostOn.text = heroBreakSpec.Gold.ToString();
            goldCostOff.text = heroBreakSpec.Gold.ToString();
            // The gold-on state is chosen when the break cost is at most CurRes[0].
            if (heroBreakSpec.Gold <= playerProfile.CurRes[0])
            {
                goldOn.SetActive(true);
                goldOff.SetActive(false);
            }
            else
            {
                goldOn.SetActive(false);
                goldOff.SetActive(true);
            }
            //role
            if (roleRoot != null)
            {
                UnityEngine.Object.DestroyImmediate(roleRoot);
            }
            roleRoot = UnityEngine.Object.Instantiate(avatorRole) as UnityEngine.GameObject;
			LuaUtil.initGameObject(roleRoot, avatorAnchor);

            UIHeroController uiHero = roleRoot.GetComponent<UIHeroController>();
            uiHero.refCameraTrans = viewCamera;
            uiHero.setData(heroData);
            uiHero.setBaseAnimation("idle", 1.0f);
            uiHero.turnRight();
        }
        else{
            // When a break is not allowed yet, both gold states are hidden.
            goldOn.SetActive(false);
            goldOff.SetActive(false);
        }
    }

    private void setNumForProp()
    {
        List<com.model.thrift.game.DProp> propList = FennoDexApplication.Instance.Variables["PropList"] as List<com.model.thrift.game.DProp>;

        // BreakProp[0] is the prop id and BreakProp[1] the required count as text.
        string curProp = heroBreakSpec.BreakProp[0];
        string prop=heroBreakSpec.BreakProp[1];
        com.model.thrift.game.DProp dProp = null;
        bool isIn = false;

        // A null id or the literal text "null" means no prop is needed; the else branch then shows
        // a green zero.
        if (curProp != null && !(curProp.Equals("null")))
        {

            for (int i = 0; i < propList.Count; i++)
            {
                // The first prop whose RefId matches the break prop id supplies the owned count.
                if (curProp.Equals(propList[i].RefId))
                {
                    dProp = propList[i];
                    stoneNum.text = prop;
                    stoneNum.color = UnityEngine.Color.white;
                    stoneNumber=dProp.PropNum;
                    stoneNumAll.text = stoneNumber.ToString();
                    isIn = true;
                    // int.Parse throws if the required count is not numeric; for example, 3 owned
                    // against "5" turns red.
                    if (dProp.PropNum >= int.Parse(prop))
                    {
                        stoneNumAll.color = UnityEngine.Color.green;
                    }
                    else
                    {
                        stoneNumAll.color = UnityEngine.Color.red;
                    }
                    break;
                }
            }
            // When the player owns none of the prop, stoneNumAll shows zero and turns red.
            if (!isIn)
            {
                stoneNum.text = "X" + prop;
                stoneNumber = 0;
                stoneNumAll.text = stoneNumber.ToString();
                stoneNumAll.color = UnityEngine.Color.red;
            }
        }
        else
        {
            stoneNum.text = "X0";
            stoneNumber = 0;
            stoneNumAll.text = stoneNumber.ToString();
            stoneNumAll.color = UnityEngine.Color.green;
        }
    }

    /// <summary>
    /// UI初始化
    /// </summary>
    private void setNumForChip()
    {
        List<com.model.thrift.game.DChip> chipList = FennoDexApplication.Instance.Variables["HeroChipList"] as List<com.model.thrift.game.DChip>;
        // Reloads heroBreakSpec with the same key initDetail used, so the chip requirement matches
        // the current QhLevel.
        heroBreakSpec = FennoDexApplication.getSpecItem<IHeroBreak>(heroData.QhLevel.ToString());
        bool isIn = false;
        chipNum.text = heroBreakSpec.ChipNum.ToString();
        chipNum.color = UnityEngine.Color.white;
        
        for (int i = 0; i < chipList.Count; i++)
        {
            // Chips are matched by the hero's RefId; the first match gives the owned count, shown
            // green when it reaches ChipNum.
            if (chipList[i].RefId.Equals(heroData.RefId))
            {
                chipNumber = chipList[i].ChipNum;
                chipNumAll.text = chipNumber.ToString();
                isIn = true;
                if (chipNumber >= heroBreakSpec.ChipNum)
                {
                    chipNumAll.color=UnityEngine.Color.green;
                }
                else
                {
                    chipNumAll.color = UnityEngine.Color.red;
                }
                break;
            }
        }
        if (!isIn)
        {
            chipNumAll.color = UnityEngine.Color.red;
            chipNumber = 0;
            chipNumAll.text = chipNumber.ToString();
        }
        // With no chips, the gold button is forced off even if initDetail turned it on; with some
        // chips, even too few, initDetail's choice stays.
        if (chipNumber == 0)
        {
            goldOn.SetActive(false);
            goldOff.SetActive(true);
        }
    }
}
