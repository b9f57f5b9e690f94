/*
 * Shows one hero's level and experience after a won battle. It animates the exp bar from the
 * hero's old state to the new one, and plays a victory pose, an effect and a sound each time the
 * bar passes a level boundary. initItem spawns the avatar under avatorAnchor and then calls
 * initHeroLevelAndExp. That call starts the bar at the old fraction and sets a target equal to the
 * levels gained plus the new fraction. Update moves toward that target every frame and shows only
 * the fractional part on the bar, so a drop from one frame to the next marks a level-up.
 */
using UnityEngine;
using FennoDex.Util;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Application;

public class UICombatSuccessHeroItemController : UIController
{
    public GameObject heroLevelUpEffect;
    public GameObject avatorPrefab;
    public Transform avatorAnchor;

    public UILabel heroLevel;

    public UISlider heroExpBar;

    public float lerpSpeed = 1;
    public float jumpTime = 0.85f;

    private float tempValue = 0f;
    private float targetValue = 0f;
    private float preValue = 0f;

    private UIHeroController heroCtrl = null;
    private string animName = null;
    private bool isJump = false;
    private float timer = 0f;

    private float lerpValue = 0f;

    private GameObject effect = null;
    // Use this for initialization
    public void initItem(DHero heroData, DHero preHeroData, Transform viewCameraTrans) {
        LitJson.JsonData sConfig = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
        GameObject go = Instantiate(avatorPrefab) as GameObject;
        LuaUtil.initGameObject(go, avatorAnchor);
        heroCtrl = go.GetComponent<UIHeroController>();
        heroCtrl.refCameraTrans = viewCameraTrans;
        heroCtrl.setData(heroData);

        heroCtrl.setBaseAnimation("idle", 1f);
        this.animName = "idle";
        initHeroLevelAndExp(heroData, preHeroData);
    }

    /// <summary>
    /// 初始化英雄等级和经验
    /// </summary>
    private void initHeroLevelAndExp(DHero heroData, DHero preHeroData) {
        int level = heroData.Level;
        double exp = heroData.CurExp;

        float expV = calculateSliderPrecent(level, exp);

        int preLevel = preHeroData.Level;
        double preExp = preHeroData.CurExp;
        float preExpV = calculateSliderPrecent(preLevel, preExp);

        // Whole levels gained plus the new fraction. Example: old level 3 at 0.4 and new level 5
        // at 0.2 give target 2.2. The bar then runs 0.4 → 2.2 and wraps twice.
        targetValue = level - preLevel + expV;

        heroExpBar.value = preExpV;
        tempValue = preExpV;
        heroLevel.text = level.ToString();
    }

    /// <summary>
    /// 计算经验条的百分比
    /// </summary>
    /// <param name="level">当前等级</param>
    /// <param name="exp">经验</param>
    private float calculateSliderPrecent(int level, double exp) {
        IHeroExp preExp;
        float preE = 0;
        if (level > 1) {
            preExp = FennoDexApplication.getSpecItem<IHeroExp>((level - 1).ToString());
            preE = preExp.Exp2;
        }

        float maxE = 0;
        IHeroExp noExp = FennoDexApplication.getSpecItem<IHeroExp>(level.ToString());
        maxE = noExp.Exp1;

        // preE is the Exp2 of the previous level's entry, or 0 at level 1. maxE is the current
        // level's Exp1. Example: preE 100, maxE 200 and exp 200 give 0.5. At most 1 is subtracted.
        float expV = (float)(exp - preE) / maxE;

        if (expV >= 1) {
            expV = expV - 1;
        }

        return expV;
    }

    void Update() {
        if (lerpValue < 1) {
            float tempLerp = 0;
            // The step is divided by the total distance, so the bar moves lerpSpeed units per
            // second (tempValue stays fixed after init). With lerpSpeed 1, a distance of 1.8 takes
            // 1.8 s.
            lerpValue = lerpValue + lerpSpeed / (targetValue - tempValue) * Time.deltaTime;
            tempLerp = Mathf.Lerp(tempValue, targetValue, lerpValue);

            // Snaps to the target within 0.01 and sets lerpValue to 1, which ends the animation on
            // later frames.
            if (Mathf.Abs(targetValue - tempLerp) <= 0.01f) {
                tempLerp = targetValue;
                lerpValue = 1;
            }

            int temp = (int)tempLerp;

            heroExpBar.value = tempLerp - temp;

            // The fraction falling below last frame's value means an integer was crossed, which is
            // a level-up.
            if (heroExpBar.value < preValue) {
                heroCtrl.setBaseAnimation("shengli", 1f);
                isJump = true;
                this.effect = Instantiate(heroLevelUpEffect) as GameObject;

                LuaUtil.initGameObject(this.effect, avatorAnchor);

                GameObject BattleRoot = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
                BattleController battleCtrl = BattleRoot.GetComponent<BattleController>();

                AudioManager.instance.playUiSound("heroUp-1", gameObject);
            }

            preValue = heroExpBar.value;
        }
        // After jumpTime seconds the idle animation returns and the last spawned effect is
        // deactivated.
        if (isJump) {
            timer = timer + Time.deltaTime;
            if (timer >= jumpTime) {
                timer = 0;
                isJump = false;
                heroCtrl.setBaseAnimation("idle", 1f);
                this.effect.SetActive(false);
            }
        }
    }
}
