/*
 * Shows two heroes side by side. The left hero comes from transData and is drawn once in Start.
 * The right hero is drawn from heroData2 each time the component is enabled, together with a cost
 * and an inherited-experience figure derived from it. Each side builds an avatar from avatorPrefab
 * under its anchor, facing viewCamera, and colours its quality badge and star row from the hero
 * spec. Callers set heroData2 and then re-enable the object, and isDisable lets each later enable
 * replace the previous right avatar.
 */
using FennoDex;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

using Thrift;
using Thrift.Transport;
using Thrift.Protocol;

using com.model.bean.game.spec;
using com.model.thrift.game;


public class UIHeroChipItemInController : UIController
{
    public Transform avatorAnchor;
    public Transform avatorAnchor1;
    public Transform fangkuang3;
    public Transform fangkuang2;
    
    public GameObject avatorPrefab;
    public GameObject viewCamera;
       
    public UISprite pinzhi;
    public UISprite pinzhi2;
    public UISprite qualityBackground1;
    public UISprite qualityBackground2;
    public UISprite qualityBackground3;
    public UISprite qualityBackground4;

    public Transform starRoot;
    // 左英雄等级
    public UILabel uiLevel;
    // 消磨金额
    public UILabel devourCost;
    
    public UISlider LevelUpNeedExp;
    public UILabel levelNeed;

    public UISprite heroGift1;
    public UISprite heroGift2;

    public UISprite qualityIcon1;
    public UISprite qualityIcon2;

    public Transform starRoot2;
    // 右英雄等级
    public UILabel uiLevel2;
    // 继承经验
    public UILabel inheritExp;
	
    // avator是否销毁
    private bool isDisable = false;

    // 消磨金额这个英雄所花的金额
    public int  constMoney {
        get;
        set;
    }

    /// <summary>
    /// Left hero, taken from transData in Start.
    /// </summary>
    public DHero heroData1 {
        get;
        set;
    }

    /// <summary>
    /// Right hero; OnEnable does nothing until it is set.
    /// </summary>
    public DHero heroData2 {
        get;
        set;
    }

    private GameObject avatorRole2;
    private GameObject avatorRole1;


    private void Start()
    {
        initBackground();
        isDisable = true;
        // transData must hold a DHero; null or another type fails on the spec lookup that follows.
        heroData1 = transData as DHero;
        IHero spec = FennoDexApplication.getSpecItem<IHero>(heroData1.RefId);
        // The level spec is keyed by the level number as text, so level 7 looks up "7".
        IHeroExp specLv1 = FennoDexApplication.getSpecItem<IHeroExp>(heroData1.Level.ToString());
        IDungeon specPie1 = FennoDexApplication.getSpecItem<IDungeon>(spec.Gift);
        heroGift1.spriteName = "ui-icon-buff-" + spec.ElementMain.ToString();
        int quality = spec.Quality;

        // Qualities 1 and 2 each have their own tint, and every other value takes the third. The
        // badge is opaque and the two backgrounds reuse the tint at lower alphas.
        if (quality == 1) {
            pinzhi.color = new Color(0, 1, 0, 1);
            qualityBackground1.color = new Color(0, 1, 0, 0.64313725490196078431372549019608f);
            qualityBackground2.color = new Color(0, 1, 0, 0.27058823529411764705882352941176f);
        }
        else if (quality == 2) {
            pinzhi.color = new Color(0, 100f/255f, 1, 1);
            qualityBackground1.color = new Color(0, 100f/255f, 1, 0.64313725490196078431372549019608f);
            qualityBackground2.color = new Color(0, 100f/255f, 1, 0.27058823529411764705882352941176f);
        }
        else {
            pinzhi.color = new Color(180f/255f, 0, 1, 1);
            qualityBackground1.color = new Color(180f/255f, 0, 1, 0.64313725490196078431372549019608f);
            qualityBackground2.color = new Color(180f/255f, 0, 1, 0.27058823529411764705882352941176f);
        }

        qualityIcon1.spriteName = "pinzhi" + quality.ToString();

        int starsOri = spec.Star;
        // Children "1" to "5" of starRoot must exist. The first Star of them are shown, so Star 0
        // hides all five and anything above 5 shows all five.
        for (int i = 1; i <= 5; i++)
        {
            if (i <= starsOri)
            {
                starRoot.FindChild(i.ToString()).gameObject.SetActive(true);
            }
            else
            {
                starRoot.FindChild(i.ToString()).gameObject.SetActive(false);
            }
        }

        uiLevel.text = heroData1.Level.ToString();
        int i_CurExp = (int)heroData1.CurExp;
        // Example: Exp1 100, Exp2 300 and CurExp 250 give a bar of 1 - 50/100 = 0.5, with 50 shown
        // as still needed.
        LevelUpNeedExp.value = 1 - Mathf.Abs((float)heroData1.CurExp - specLv1.Exp2) / specLv1.Exp1;
        long needExp = specLv1.Exp2 - i_CurExp;
        levelNeed.text = needExp.ToString();

        // 左侧出现avator
        if (heroData1 != null)
        {
            spec = FennoDexApplication.getSpecItem<IHero>(heroData1.RefId);
            specLv1 = FennoDexApplication.getSpecItem<IHeroExp>(heroData1.Level.ToString());
            // The left avatar is created once per Start; it faces viewCamera, plays idle and is
            // turned right.
            avatorRole1 = Instantiate(avatorPrefab) as GameObject;
            LuaUtil.initGameObject(avatorRole1, avatorAnchor, null);
            UIHeroController heroController = avatorRole1.GetComponent<UIHeroController>();
            heroController.refCameraTrans = viewCamera.transform;
            heroController.setData(heroData1);
            heroController.setBaseAnimation("idle", 1f);
            heroController.turnRight();
        }
    }

    private void OnEnable() {
        if (heroData2 != null) {
            // Swaps the frame that is shown once a right hero is present.
            fangkuang3.gameObject.SetActive(false);
            fangkuang2.gameObject.SetActive(true);

            // On the first activation Unity runs OnEnable before Start, so isDisable is still
            // false and nothing is destroyed. Later enables remove the avatar built by the
            // previous pass.
            if (isDisable)
            {
                DestroyImmediate(avatorRole2);
            }

            IHero spec = FennoDexApplication.getSpecItem<IHero>(heroData2.RefId);
            // Example: QualityValue 100, StarValue 50, QhLevel 2 and CurExp 1000 give 150 × 1.2 +
            // 600 = 780 experience.
            double experience = (spec.QualityValue + spec.StarValue) * (1 + 0.1f * heroData2.QhLevel) + heroData2.CurExp * 0.6f;
            IDungeon specPie = FennoDexApplication.getSpecItem<IDungeon>(spec.Gift);
            heroGift2.spriteName = "ui-icon-buff-" + spec.ElementMain.ToString();
            avatorRole2 = Instantiate(avatorPrefab) as GameObject;
            LuaUtil.initGameObject(avatorRole2, avatorAnchor1, null);
            UIHeroController heroController = avatorRole2.GetComponent<UIHeroController>();
            heroController.refCameraTrans = viewCamera.transform;
            heroController.setData(heroData2);
            heroController.setBaseAnimation("idle", 1f);
            heroController.turnRight();
            // Uses the same formula as experience, times 6.5 and truncated to int, so the example
            // above costs 5070.
            constMoney = (int)(((spec.QualityValue + spec.StarValue) * (1 + 0.1f * heroData2.QhLevel) + heroData2.CurExp * 0.6f) * 6.5);
            devourCost.text = constMoney.ToString();

            int quality = spec.Quality;
            int starsOri = spec.Star;
            for (int i = 1; i <= 5; i++)
            {
                if (i <= starsOri)
                {
                    starRoot2.FindChild(i.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    starRoot2.FindChild(i.ToString()).gameObject.SetActive(false);
                }
            }

            if (quality == 1) {
                pinzhi2.color = new Color(0, 1, 0, 1);
                qualityBackground3.color = new Color(0, 1, 0, 0.64313725490196078431372549019608f);
                qualityBackground4.color = new Color(0, 1, 0, 0.27058823529411764705882352941176f);
            }
            else if (quality == 2) {
                pinzhi2.color = new Color(0, 100f/255f, 1, 1);
                qualityBackground3.color = new Color(0, 100f/255f, 1, 0.64313725490196078431372549019608f);
                qualityBackground4.color = new Color(0, 100f/255f, 1, 0.27058823529411764705882352941176f);
            }
            else {
                pinzhi2.color = new Color(180f/255f, 0f, 1, 1);
                qualityBackground3.color = new Color(180f/255f, 0, 1, 0.64313725490196078431372549019608f);
                qualityBackground4.color = new Color(180f/255f, 0, 1, 0.27058823529411764705882352941176f);
            }

            qualityIcon2.spriteName = "pinzhi" + quality.ToString();
            uiLevel2.text = heroData2.Level.ToString();
            // Experience is floored before display, so 780.4 shows as 780.
            inheritExp.text = Mathf.Floor((float)experience).ToString();
        }
    }
}
