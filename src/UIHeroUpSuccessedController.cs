/*
 * Plays a timed hero-reinforcement result screen. init snapshots the hero with its reinforcement
 * level one lower, fills the star, name, quality and attribute widgets, spawns the avatar and arms
 * four flags. Update then runs the sequence from a shared timer: the first frame with an avatar
 * controller attaches both particle effects and plays "yinchang", after 4.22 seconds the level
 * label switches from the old value to the new one, and after 5.5 seconds the view shifts and the
 * attribute panel opens. OnDisable destroys any effects that were spawned.
 */
using UnityEngine;
using FennoDex.UI;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using com.model.thrift.@global;
using com.model.bean.game.spec;
using com.model.thrift.game;

public class UIHeroUpSuccessedController : UIController
{
    public GameObject avatorRole;
    public GameObject effectPrefab;
    public GameObject effectPrefab2;
    public Transform viewCamera;
    public Transform avatorAnchor;

    public Transform starRoot;
    public UISprite qualitySprite;
    public UISprite giftAttributeSprite;
    public UISprite qualityTopSprite;
    public UISprite qualityBackSprite;

    public UILabel heroLevel;
    public UILabel heroName;
    public UILabel qhLevel;

    public Transform[] effectAnchor;
    public GameObject detailAttribute;
    public UILabel[] attributeLabel;

    public DHero heroData { get; set; }
    private IHero heroSpec;
    private IDungeon dungeonSpec;

    private GameObject roleRoot;

    private IHeroBreak heroUpSpec;
    /// <summary>
    /// Seconds since init armed the sequence; it is reset to zero only when the final step runs.
    /// </summary>
    private float timer = 0;

    
    /// <summary>
    /// Master switch for Update. Each of the three flags below marks one one-shot step that is
    /// still pending and is cleared as that step runs.
    /// </summary>
    private bool isBegin = false;

    private bool isPlayEffect = false;

    private bool isPlayHandUp = false;

    private bool isTransLate = false;

    private GameObject effectRoot;
    private GameObject effectRoot2;

    /// <summary>
    /// Copy of heroData with QhLevel one lower, so the screen can first show the level before the
    /// upgrade.
    /// </summary>
    private DHero preHeroData;

    private RoleAvatorController avatorCtrl;

    public override void init(object param)
    {
        heroData = param as DHero;

        // Field-by-field copy. Reference-typed values such as the Equip list are shared with
        // heroData rather than duplicated, so only QhLevel differs in value.
        preHeroData = new DHero();
        preHeroData.Id_I = heroData.Id_I;
        preHeroData.OwnerId_K = heroData.OwnerId_K;
        preHeroData.RefId = heroData.RefId;
        preHeroData.CurExp = heroData.CurExp;
        preHeroData.Level = heroData.Level;
        // Example: a heroData.QhLevel of 5 gives 4 here, which the label shows as "+4" until
        // Update swaps in "+5".
        preHeroData.QhLevel = heroData.QhLevel - 1;
        preHeroData.HomeId = heroData.HomeId;
        preHeroData.DungeonId = heroData.DungeonId;
        preHeroData.ActiveSkillLv = heroData.ActiveSkillLv;
        preHeroData.AwakenSkillOpenLv = heroData.AwakenSkillOpenLv;
        preHeroData.PassiveSkillLv = heroData.PassiveSkillLv;
        preHeroData.Equip = heroData.Equip;
        preHeroData.BattleBuff = heroData.BattleBuff;
        preHeroData.ElementBuff = heroData.ElementBuff;
        preHeroData.ExtendBuff = heroData.ExtendBuff;
        preHeroData.Star = heroData.Star;
        preHeroData.Suit = heroData.Suit;
        preHeroData.FightForce = heroData.FightForce;
        preHeroData.StarUpStep = heroData.StarUpStep;
        preHeroData.StoneSetted = heroData.StoneSetted;
        preHeroData.RemainHpPercent = heroData.RemainHpPercent;
        preHeroData.RemainMpPercent = heroData.RemainMpPercent;
        preHeroData.TiredState = heroData.TiredState;
        preHeroData.RecoverTime = heroData.RecoverTime;
        preHeroData.TempTime = heroData.TempTime;
        preHeroData.Materials = heroData.Materials;

        heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
        dungeonSpec = FennoDexApplication.getSpecItem<IDungeon>(heroSpec.Gift);

        // The break spec is keyed by the new reinforcement level as a string; level 5 looks up
        // "5".
        heroUpSpec = FennoDexApplication.getSpecItem<IHeroBreak>(heroData.QhLevel.ToString());

        DPlayerProfile profile = (FennoDexApplication.Instance.Variables["DPlayerProfile"]) as DPlayerProfile; 

        int currentStar = heroData.Star;

        // Star children are named "1" to "5". For example, Star 3 activates 1 to 3 and hides 4 and
        // 5, and any Star above 5 shows all five.
        for (int i = 1; i <= 5; i++)
        {
            if (i <= currentStar)
            {
                starRoot.FindChild(i + string.Empty).gameObject.SetActive(true);
            }
            else
            {
                starRoot.FindChild(i + string.Empty).gameObject.SetActive(false);
            }
        }

        heroLevel.text = heroData.Level.ToString();

        LitJson.JsonData strTable = FennoDexApplication.Instance.Config["string"] as JsonData;
        heroName.text = JsonUtil.getString(strTable, "ui.hero.name." + heroSpec.Id);

        // The quality number is appended to each prefix; quality 3 selects "pinzhik3", "pinzhi3"
        // and "pinzhidi3".
        qualitySprite.spriteName = "pinzhik" + heroSpec.Quality;
        qualityTopSprite.spriteName = "pinzhi" + heroSpec.Quality;
        qualityBackSprite.spriteName = "pinzhidi" + heroSpec.Quality;

        giftAttributeSprite.spriteName = "ui-icon-buff-" + heroSpec.ElementMain;

        // Starts at the pre-upgrade level and is replaced with heroData.QhLevel once the timer
        // passes 4.22 seconds.
        qhLevel.text = "+" + preHeroData.QhLevel;

        roleRoot = Instantiate(avatorRole) as GameObject;
        LuaUtil.initGameObject(roleRoot, avatorAnchor);

        UIHeroController uiHeroController = roleRoot.GetComponent<UIHeroController>();
        uiHeroController.refCameraTrans = viewCamera;
        // The avatar shows heroData, the upgraded state, from the start.
        uiHeroController.setData(heroData);
        uiHeroController.setBaseAnimation("idle");
        uiHeroController.turnRight();

        // Arming all flags here starts the Update sequence, and the timer counts from the next
        // frame.
        isBegin = true;
        isPlayEffect = true;
        isPlayHandUp = true;
        isTransLate = true;

        // The labels are filled now, while Update only makes detailAttribute active at the 5.5
        // second step.
        setAttribute();

        UIManager.Instance.fireworksEffects();
    }
    void OnDisable()
    {
        // Either effect is still null if the screen is disabled before Update spawned it, hence
        // the checks. DestroyImmediate removes them at once instead of at the end of the frame.
        if (effectRoot != null)
        {
            DestroyImmediate(effectRoot);
        }
        if (effectRoot2 != null)
        {
            DestroyImmediate(effectRoot2);
        }
        
    }
    /// <summary>
    /// Fills 26 labels in four groups: 6 battle values, 6 battle gains, 7 extended percentages and
    /// 7 extended gains. attributeLabel needs at least 26 entries, the battle arrays at least 6
    /// values and the extended arrays at least 7.
    /// </summary>
    void setAttribute()
    {
        float[] extendProperty = LuaUtil.getExtendAttribute(heroData, string.Empty);
        // The "QhLvUpX-1" variant is subtracted from the current values below to give the gain
        // shown for each stat.
        float[] dropExtendProperty = LuaUtil.getExtendAttribute(heroData, "QhLvUpX-1");

        float[] currentBattleProperty = LuaUtil.getBattleAttribute(heroData, string.Empty);
        float[] dropBattleProperty = LuaUtil.getBattleAttribute(heroData, "QhLvUpX-1");

        for (int i = 0; i < 6; i++)
        {
            attributeLabel[i].text = ((int)currentBattleProperty[i]).ToString();
        }
        for (int i = 6; i < 12; i++)
        {
            // Gain per battle stat, truncated to int after subtracting; a current 1250.7 minus
            // 1200.2 shows 50.
            attributeLabel[i].text = ((int)(currentBattleProperty[i-6]-dropBattleProperty[i-6])).ToString();
        }
        for (int i = 12; i < 19; i++)
        {
            // "P1" formats a fraction as a percentage with one decimal; 0.125 shows 12.5 with the
            // culture's percent sign.
            attributeLabel[i].text = (extendProperty[i - 12]).ToString("P1");
        }
        for (int i = 19; i < 26; i++)
        {
            attributeLabel[i].text = (extendProperty[i - 19] - dropExtendProperty[i - 19]).ToString("P1");
        }
    }
    void Update()
    {
        if (isBegin)
        {
            timer += Time.deltaTime;
            if (isPlayEffect)
            {
                // Polled every frame until avatorCtrl is non-null. The timer keeps running
                // meanwhile, so a late avatar shortens the gap before the 4.22 second step.
                avatorCtrl = roleRoot.GetComponent<UIRoleController>().avatorCtrl;
                if (avatorCtrl != null)
                {
                    // The first effect follows the avatar's "ae-3" component transform, and the
                    // second sits on the shared UI anchor.
                    Transform effectRootTrans = avatorCtrl.getComponent("ae-3").transform;
                    effectRoot = Instantiate(effectPrefab) as GameObject;
                    LuaUtil.initGameObject(effectRoot, effectRootTrans);
                    effectRoot.particleSystem.Play();
                    effectRoot2 = Instantiate(effectPrefab2) as GameObject;
                    LuaUtil.initGameObject(effectRoot2, UIManager.Instance.uiHeroUpAnchor);
                    effectRoot2.particleSystem.Play();
                    //yinchang
                    UIHeroController uiHeroController = roleRoot.GetComponent<UIHeroController>();
                    uiHeroController.setBaseAnimation("yinchang", 1f);
                    // Cleared only after the spawn succeeds, so the effects are created exactly
                    // once.
                    isPlayEffect = false;
                }
               
            }
           

            // Both timed steps use a strict greater-than plus a one-shot flag, so each fires on
            // the first frame past its threshold.
            if (timer > 4.22f && isPlayHandUp)
            {
                qhLevel.text = "+" + heroData.QhLevel;
                UIHeroController uiHeroController = roleRoot.GetComponent<UIHeroController>();
                uiHeroController.setBaseAnimation("huanhu");
                isPlayHandUp = false;
                
            }

            if (timer > 5.5f && isTransLate)
            {
                UIHeroController uiHeroController = roleRoot.GetComponent<UIHeroController>();
                uiHeroController.setBaseAnimation("idle");

                // Shifts this panel left and the view camera right while keeping the camera's y
                // and z, placing the avatar beside detailAttribute.
                gameObject.transform.localPosition = new Vector3(-211f, 0, 0);
                viewCamera.transform.localPosition = new Vector3(148f, viewCamera.transform.localPosition.y, viewCamera.transform.localPosition.z);

                detailAttribute.SetActive(true);

                isTransLate = false;
                // Clearing isBegin stops all Update work until init arms the flags again.
                isBegin = false;
                timer = 0;
               
            }

            
        }
     
    }
}
