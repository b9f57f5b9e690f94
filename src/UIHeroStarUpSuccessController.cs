/*
 * Plays the success sequence after a star-up. init takes the UIHeroStarUpController passed as its
 * parameter, copies its heroData and preHeroData, fills the header, spawns the avatar and raises
 * four flags. Update advances a timer and, once per run, spawns the star effect, reveals the new
 * star, then slides the view to show the attribute panel. setAttribute fills that panel from the
 * difference between the two hero snapshots.
 */
using System;
using com.model.thrift.game;
using FennoDex.UI;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;

public class UIHeroStarUpSuccessController : UIController
{
    public UnityEngine.GameObject avatorRole;
    public UnityEngine.GameObject effectStar;
    public UnityEngine.Transform viewCamera;

    public UnityEngine.Transform avatorAnchor;
    public UnityEngine.Transform starRoot;
    public UISprite qualitySprite;
    public UISprite giftAttributeSprite;
    public UISprite jobSprite;
    public UISprite qualityBackSprite;

    public UILabel heroLevel;
    public UILabel heroName;
    public UnityEngine.Transform[] effectAnchor;
    public UnityEngine.GameObject detailAttribute;
    public UILabel[] attributeLabel;
    public UILabel qhLevel;

    /// <summary>
    /// The star-up controller handed to init; both hero snapshots are read from it.
    /// </summary>
    public UIHeroStarUpController starUpCtrl { get; set; }
    public DHero heroData { get; set; }
    public DHero preHeroData { get; set; }

    IHero heroSpec = null;
    IDungeon dungeonSpec = null;
    private UnityEngine.GameObject roleRoot;

    IHeroStarUp starUpSpec = null;

    float timer = 0f;
    /// <summary>
    /// Gates the timer in Update; the three flags below each let one timed step run once.
    /// </summary>
    bool isBegin = false;
    /// <summary>
    ///  控制特效播放
    /// </summary>
    bool isPlayEffect = false;
    //控制特效播放
    bool isPlayStar = false;
    //训示角色是否移动
    bool isTransLate = false;
    private UnityEngine.GameObject effectRoot;
    public override void init(object param)
    {
        //初始化英雄数据
        starUpCtrl = param as UIHeroStarUpController;
        heroData = starUpCtrl.heroData;
        preHeroData = starUpCtrl.preHeroData;
        UIManager.Instance.fireworksEffects();

        //初始化上部分信息
        heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
        dungeonSpec = FennoDexApplication.getSpecItem<IDungeon>(heroSpec.Gift);
        starUpSpec = FennoDexApplication.getSpecItem<IHeroStarUp>("star-" + heroData.Star + "-" + heroData.QhLevel);
        DPlayerProfile playerProfile = FennoDex.Application.FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        // Star already counts the new star, so one fewer is shown at first. For Star 4, stars 1 to
        // 3 appear now, and Update reveals star 4 at 0.5 s.
        int starNum = heroData.Star-1;
        for (int i = 1; i <= 5; i++)
        {
            if(i <= starNum)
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
        qualitySprite.spriteName = "pinzhik" + heroSpec.Quality;
        qualityBackSprite.spriteName = "pinzhidi" + heroSpec.Quality;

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
        this.giftAttributeSprite.spriteName = "ui-icon-buff-" + heroSpec.ElementMain;

        //role
        roleRoot = UnityEngine.Object.Instantiate(avatorRole) as UnityEngine.GameObject;
		LuaUtil.initGameObject(roleRoot, avatorAnchor);

        UIHeroController uiHero = roleRoot.GetComponent<UIHeroController>();
        uiHero.refCameraTrans = viewCamera;
        uiHero.setData(heroData);
        uiHero.setBaseAnimation("idle", 1.0f);
        uiHero.turnRight();

        // Raising all four flags starts one run of the sequence; the timer is not reset here, only
        // at the end of a run.
        isBegin = true;
        isPlayEffect = true;
        isPlayStar = true;
        isTransLate = true;

        setAttribute();
    }
    void OnDisable()
    {
        if (effectRoot != null)
        {
            UnityEngine.Object.DestroyImmediate(effectRoot);
        }
    }

    private void setAttribute()
    {
        float[] heroAttribute = LuaUtil.getExtendAttribute(heroData, string.Empty);
        float[] heroAttributePre = LuaUtil.getExtendAttribute(preHeroData, string.Empty);
        float[] extAttributeLabel=LuaUtil.getBattleAttribute(heroData, string.Empty);
        float[] extAttributePreLabel = LuaUtil.getBattleAttribute(preHeroData, string.Empty);
        for (int i = 0; i < 6;i++)
        {
            // Labels 0 to 5 show the six current battle stats truncated to int.
            attributeLabel[i].text = ((int)(extAttributeLabel[i])).ToString();
        }
        for (int i = 6; i < 12;i++)
        {
            // Labels 6 to 11 show the gain for the same stat, with label i using index i-6. For
            // example, 1500.0 now and 1320.5 before give 179.
            attributeLabel[i].text = ((int)(extAttributeLabel[i-6]-extAttributePreLabel[i-6])).ToString();
        }
    }


    void Update()
    {
        if (isBegin == true)
        {
            // Counts seconds since the run started; if one frame crosses several thresholds, the
            // steps below fire in the same frame in this order.
            timer += UnityEngine.Time.deltaTime;
            if (timer >= 0.3f && isPlayEffect == true)
            {
                // At 0.3 s the star effect spawns at effectAnchor[Star-1], so Star 4 uses anchor
                // 3.
                effectRoot = UnityEngine.Object.Instantiate(effectStar) as UnityEngine.GameObject;
				LuaUtil.initGameObject(effectRoot, effectAnchor[heroData.Star - 1]);
                isPlayEffect = false;
            }

            if (timer > 0.5f && isPlayStar == true)
            {
                int starNum = heroData.Star;

                // At 0.5 s the star child named after the new star count is turned on, completing
                // the row that init left one short.
                starRoot.FindChild(starNum.ToString()).gameObject.SetActive(true);
                isPlayStar= false;
            }
            if (timer > 1.5f && isTransLate == true)
            {
                //移动视口
                gameObject.transform.localPosition = new UnityEngine.Vector3(-211, 0, 0);
                // At 1.5 s the panel moves to x -211 and the camera to x 148, keeping the camera's
                // y and z, and then the detail panel appears.
                viewCamera.transform.localPosition = new UnityEngine.Vector3(148, viewCamera.transform.localPosition.y, viewCamera.transform.localPosition.z);
                detailAttribute.SetActive(true);
                isTransLate = false;
                // Clearing isBegin and zeroing the timer end the run; Update then does nothing
                // until init raises the flags again.
                isBegin = false;
                timer = 0f;
            }

        }
    }


}
