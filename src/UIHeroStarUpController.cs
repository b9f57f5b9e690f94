/*
 * Builds the star-up screen for one hero. init stores the DHero, then initDetail fills the header,
 * star row, avatar and attribute preview from spec lookups. setNumForChipAndStone then fills the
 * stone counts, the star-conversion panel and the gold button state. initDetail has to run first
 * because it loads starUpSpec and playerProfile, which setNumForChipAndStone reads. Once init has
 * run, OnEnable repeats the same two calls so that reopening the screen refreshes it from current
 * data. OnDisable destroys the spawned avatar and effect, and Update spawns a fresh avatar
 * whenever none exists.
 */
using System;
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.UI;
using FennoDex.Application;
using com.model.bean.game.spec;
using FennoDex.Util;
using LitJson;

public class UIHeroStarUpController : UIController
{
    public UnityEngine.GameObject avatorRole;
    public UnityEngine.GameObject goldOn;
    public UnityEngine.GameObject goldOff;
    public UnityEngine.Transform viewCamera;

    public UnityEngine.Transform avatorAnchor;
    public UnityEngine.Transform starRoot;
    public UnityEngine.Transform starConversionRoot;
    public UISprite qualitySprite;
    public UISprite giftAttributeSprite;
    public UISprite jobSprite;
    public UISprite qualityBackSprite;

    public UILabel heroLevel;
    public UILabel heroName;
    public UILabel stoneNum;
    public UILabel stoneNumAll;
    public UILabel chipNum;
    public UILabel goldCostOn;
    public UILabel goldCostOff;
    public UnityEngine.GameObject[] effect;
    public UnityEngine.Transform[] effectAnchor;
    public UILabel qhLevel;

    public UISprite quality_1;
    public UISprite qualityK_1;
    public UITexture icon_1;

    public UISprite quality_2;
    public UISprite qualityK_2;
    public UITexture icon_2;

    public UILabel[] battleAttribute;
   
    /// <summary>
    /// The hero being shown, set from the init parameter; initDetail dereferences it straight away,
    /// so it has to be non-null before any refresh runs.
    /// </summary>
    public DHero heroData { get; set; }
    /// <summary>
    /// This class only exposes this value; the success screen reads it together with heroData when
    /// it is handed this controller.
    /// </summary>
    public DHero preHeroData { get; set; }
    /// <summary>
    /// 升星石道具
    /// </summary>
    public DProp prop { get; set; }
    /// <summary>
    /// 转换升星石按钮是否点击后才出属性图 
    /// </summary>
    public bool isInit { get; set; }

    private IHero heroSpec = null;
    private IDungeon dungeonSpec = null;
    private UnityEngine.GameObject roleRoot;

    //用来初始化升星石数量和碎片数量
    private int chipNumber = 0;
    /// <summary>
    /// Owned count of the star-up stone, reset to 0 when the player has none; it is compared with
    /// the required count to pick the gold button state.
    /// </summary>
    private int stoneNumber = 0;
    /// <summary>
    /// Row keyed as "star-{Star}-{QhLevel}", reloaded on every initDetail.
    /// </summary>
    public IHeroStarUp starUpSpec { get; set; }
    //是否为升星条件碎片
    public bool isChip { get; set; }

    /// <summary>
    /// Holds the effect most recently spawned by playEffect, so that OnDisable can destroy it.
    /// </summary>
    private UnityEngine.GameObject effectRoot;

    private DPlayerProfile playerProfile;

    public override void init(object param)
    {
        initBackground();
        // Set before the first refresh, so that any later OnEnable performs the full refresh
        // instead of returning early.
        isInit = true;
        heroData = param as DHero;
        initDetail();
        setNumForChipAndStone();
    }

    void OnEnable()
    {
        // OnEnable can fire before init has supplied heroData; returning here avoids dereferencing
        // a null hero.
        if (isInit == false)
        {
            return;
        }
        initDetail();
        setNumForChipAndStone();
    }

    void Update()
    {
        // Unity reports a destroyed object as equal to null, so after OnDisable destroys the
        // avatar, this branch spawns a new one on the next frame the component runs.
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

    void OnDisable()
    {
        if (roleRoot != null)
        {
            // DestroyImmediate removes the objects at once rather than at frame end, so a later
            // null check on roleRoot or effectRoot already sees them gone.
            UnityEngine.Object.DestroyImmediate(roleRoot);
        }
        if (effectRoot != null)
        {
            UnityEngine.Object.DestroyImmediate(effectRoot);
        }
    }
    /// <summary>
    /// 打开部分信息
    /// </summary>
    private void initDetail()
    {

        heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
        dungeonSpec = FennoDexApplication.getSpecItem<IDungeon>(heroSpec.Gift);
        // The star-up key joins star count and break level; for example, Star 3 and QhLevel 2 give
        // "star-3-2".
        starUpSpec = FennoDexApplication.getSpecItem<IHeroStarUp>("star-" + heroData.Star + "-" + heroData.QhLevel);
        // A five-star hero gets UIManager.popUI(1, false) and the rest of this method is skipped;
        // setNumForChipAndStone still runs afterwards from init or OnEnable.
        if (heroData.Star == 5)
        {
            FennoDex.UI.UIManager.Instance.popUI(1, false);
            return;
        }

        //初始化上部分信息
        icon_1.mainTexture = UIHeroController.generateHeroHeadTexture(heroSpec, true, UIRoleController.CS_HERO_HEAD);
        qualityK_1.spriteName = "pinzhik" + heroSpec.Quality;
        quality_1.spriteName = "pinzhidi" + heroSpec.Quality;


        icon_2.mainTexture = UIHeroController.generateHeroHeadTexture(heroSpec, true, UIRoleController.CS_HERO_HEAD);
        qualityK_2.spriteName = "pinzhik" + heroSpec.Quality;
        quality_2.spriteName = "pinzhidi" + heroSpec.Quality;
        playerProfile = FennoDex.Application.FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;

        int starNum = heroData.Star;
        // Children named "1" to "5" under starRoot form the star row; for Star 3, children 1 to 3
        // are shown and 4 and 5 are hidden.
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
        // The display name comes from the "string" config table under "ui.hero.name." plus the
        // spec id.
        heroName.text = JsonUtil.getString(stringJson, "ui.hero.name." + heroSpec.Id);

        qualitySprite.spriteName = "pinzhik" + heroSpec.Quality;
        qualityBackSprite.spriteName = "pinzhidi" + heroSpec.Quality;

        // Only jobs 1, 2 and 3 have a sprite here; any other value leaves jobSprite with its
        // previous name.
        if (heroSpec.Job == 1)
        {
            jobSprite.spriteName = "zhanshi1";
        }
        else if (heroSpec.Job == 2)
        {
            jobSprite.spriteName = "fashi1";
        }
        else if (heroSpec.Job == 3)
        {
            jobSprite.spriteName = "mushi1";
        }
        if (heroData != null)
        {
            // The break-level badge shows "+N" and is hidden at level 0.
            if (heroData.QhLevel == 0)
            {
                qhLevel.gameObject.SetActive(false);
            }
            else
            {
                qhLevel.gameObject.SetActive(true);
                qhLevel.text = "+" + heroData.QhLevel;
            }
        }
        giftAttributeSprite.spriteName="ui-icon-buff-"+ heroSpec.ElementMain;

        //下部分信息
        for (int i = 1; i <= 4; i++)
        {
            UnityEngine.Transform child = starConversionRoot.FindChild("zhuangtai" + i);
            child.gameObject.SetActive(false);
        }
        if (heroData.Star != 5)
        {
            //role
            roleRoot = UnityEngine.Object.Instantiate(avatorRole) as UnityEngine.GameObject;
            LuaUtil.initGameObject(roleRoot, avatorAnchor);
            UIHeroController uiHero = roleRoot.GetComponent<UIHeroController>();
            uiHero.refCameraTrans = viewCamera;
            uiHero.setData(heroData);
            uiHero.setBaseAnimation("idle", 1.0f);
            uiHero.turnRight();
        }
        else
        {
            goldOn.SetActive(false);
            goldOff.SetActive(false);
        }
        showBattleAttribute();
    }

    /// <summary>
    /// 初始升星石和碎片数量
    /// </summary>
    private void setNumForChipAndStone()
    {
        List<com.model.thrift.game.DChip> chipList = FennoDexApplication.Instance.Variables["HeroChipList"] as List<com.model.thrift.game.DChip>;
        // The player's props, searched below for the stone this star level requires.
        List<com.model.thrift.game.DProp> propList = FennoDexApplication.Instance.Variables["PropList"] as List<com.model.thrift.game.DProp>;

        //设置道具
        bool isIn1 = false;
        if (starUpSpec != null)
        {
            bool isIn = false;
            if (starUpSpec != null)
            {
                // StarUpProp[0] is the stone's prop id and StarUpProp[1] its required count as
                // text; the first prop whose RefId matches supplies the owned count.
                for (int i = 0; i < propList.Count; i++)
                {
                    if (propList[i].RefId.Equals(starUpSpec.StarUpProp[0]))
                    {
                        stoneNumber = propList[i].PropNum;
                        stoneNumAll.text = propList[i].PropNum.ToString();
                        prop = propList[i];
                        isIn = true;
                        break;
                    }
                }
            }
            // Without a match, the owned count shows 0, and prop keeps whatever it held before.
            if (!isIn)
            {
                stoneNumAll.text = "0";
                stoneNumber = 0;
            }

            stoneNum.color = UnityEngine.Color.white;
            // stoneNum shows the required count exactly as the spec string stores it.
            stoneNum.text = starUpSpec.StarUpProp[1];
            if (heroData.Star < 5)
            {
                this.starConversionRoot.gameObject.SetActive(true);
                // Star 1 to 4 map to zhuangtai1 to zhuangtai4, the four states initDetail hid.
                UnityEngine.Transform child = starConversionRoot.FindChild("zhuangtai" + heroData.Star);
                child.gameObject.SetActive(true);
                goldCostOn.text = starUpSpec.Gold.ToString();
                goldCostOff.text = starUpSpec.Gold.ToString();
                // The gold-on state needs both enough stones and at least Gold in CurRes[0]. For
                // example, a cost of 10 stones and 3000 gold, with 12 stones and 5000 gold owned,
                // enables it. int.Parse throws if the required count is not a number.
                if ((stoneNumber >= int.Parse(starUpSpec.StarUpProp[1])) && (playerProfile.CurRes[0] >= starUpSpec.Gold))
                {
                    goldOn.SetActive(true);
                    goldOff.SetActive(false);
                    stoneNumAll.color = UnityEngine.Color.green;
                }
                else if (playerProfile.CurRes[0] < starUpSpec.Gold)
                {
                    goldOn.SetActive(false);
                    goldOff.SetActive(true);
                }
                else
                {
                    goldOn.SetActive(false);
                    goldOff.SetActive(true);

                    stoneNumAll.color = UnityEngine.Color.red;
                }
            }
        }
       
    }

    /// <summary>
    /// Spawns effect[effectNum] under effectAnchor[anchorIndex], passing the index as text for the
    /// third argument; each call overwrites effectRoot, and OnDisable destroys the one held there.
    /// </summary>
    public void playEffect(int effectNum,int anchorIndex)
    {
        effectRoot = UnityEngine.Object.Instantiate(effect[effectNum]) as UnityEngine.GameObject;
        LuaUtil.initGameObject(effectRoot, effectAnchor[anchorIndex], anchorIndex.ToString());
    }

    /// <summary>
    /// 显示英雄战斗属性
    /// </summary>
    private void showBattleAttribute()
    {
        // Current stats use an empty mode string and the preview uses "starUpX1"; both arrays are
        // read at indexes 0 to 5.
        float[] battleAttributeCur = LuaUtil.getBattleAttribute(heroData, string.Empty);
        float[] battleAttributeNext = LuaUtil.getBattleAttribute(heroData, "starUpX1");
        // Each of six stats uses a label pair: label 2k shows the current value truncated to int,
        // and label 2k+1 shows the gain. For example, 1200.7 now and 1350.2 next show "1200" and
        // "+149", since 149.5 truncates to 149.
        battleAttribute[0].text = ((int)battleAttributeCur[0]).ToString();
        if (battleAttributeNext[0] - battleAttributeCur[0] > 0)
        {
            battleAttribute[1].text = "+" + ((int)(battleAttributeNext[0] - battleAttributeCur[0])).ToString();
        }
        else
        {
            // A gain of zero or less hides the gain label; this method only hides it and does not
            // re-activate it.
            battleAttribute[1].gameObject.SetActive(false);
        }

        battleAttribute[2].text = ((int)battleAttributeCur[1]).ToString();
        if (battleAttributeNext[1] - battleAttributeCur[1] > 0)
        {
            battleAttribute[3].text = "+" + ((int)(battleAttributeNext[1] - battleAttributeCur[1])).ToString();
        }
        else
        {
            battleAttribute[3].gameObject.SetActive(false);
        }

        battleAttribute[4].text = ((int)battleAttributeCur[2]).ToString();
        if (battleAttributeNext[2] - battleAttributeCur[2] > 0)
        {
            battleAttribute[5].text = "+" + ((int)(battleAttributeNext[2] - battleAttributeCur[2])).ToString();
        }
        else
        {
            battleAttribute[5].gameObject.SetActive(false);
        }

        battleAttribute[6].text = ((int)battleAttributeCur[3]).ToString();
        if (battleAttributeNext[3] - battleAttributeCur[3] > 0)
        {
            battleAttribute[7].text = "+" + ((int)(battleAttributeNext[3] - battleAttributeCur[3])).ToString();
        }
        else
        {
            battleAttribute[7].gameObject.SetActive(false);
        }

        battleAttribute[8].text = ((int)battleAttributeCur[4]).ToString();
        if (battleAttributeNext[4] - battleAttributeCur[4] > 0)
        {
            battleAttribute[9].text = "+" + ((int)(battleAttributeNext[4] - battleAttributeCur[4])).ToString();
        }
        else
        {
            battleAttribute[9].gameObject.SetActive(false);
        }

        battleAttribute[10].text = ((int)battleAttributeCur[5]).ToString();
        if (battleAttributeNext[5] - battleAttributeCur[5] > 0)
        {
            battleAttribute[11].text = "+" + ((int)(battleAttributeNext[5] - battleAttributeCur[5])).ToString();
        }
        else
        {
            battleAttribute[11].gameObject.SetActive(false);
        }
    }
}
