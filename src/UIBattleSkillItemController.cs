/*
 * Drives one skill button bound to a BattleHeroController. init links the hero and the button both
 * ways, subscribes disableItem to the hero's kill event, and fills the cost digits, the icons and
 * the head texture from the hero's active skill spec. isCD is not stored here; it reads and writes
 * the hero's own flag. showHalo and removeHalo switch the ready highlight on and off, and the
 * isPrepared flag keeps one showing from spawning the effect twice. disableItem locks the button
 * once the hero is killed.
 */
using System;
using com.model.bean.game.spec;
using com.model.thrift.game;
using LitJson;
using UnityEngine;


public class UIBattleSkillItemController : UIController
{
    public DHero heroData
    {
        private set;
        get;
    }
    public IHero heroSpec
    {
        private set;
        get;
    }
    public ISkill skillSpec
    {
        private set;
        get;
    }
    public BattleHeroController heroCtrl
    {
        private set;
        get;
    }

    /// <summary>
    /// This goes through heroCtrl, so init must run before anything reads or sets it.
    /// </summary>
    public bool isCD
    {
        set
        {
            heroCtrl.isCD = value;
        }
        get
        {
            return heroCtrl.isCD;
        }
    }

    public UISprite icon;

    public UINumerController num1;
    public UINumerController num2;

    public UIBattleSkillController skillCtrl
    {
        set;
        get;
    }

    // 技能高亮框
    public UISprite haloKuang1;
    public UISprite haloKuang2;
    public UISprite haloKuang3;

    public UISlider bar;

    public GameObject halo;

    public SkillSplashController splash;

    public UITexture headTex;

    public Transform skillIcon;

    private Transform myTrans;

    private bool isPrepared = false;

    public override void init(object param)
    {
        heroCtrl = param as BattleHeroController;


        heroData = heroCtrl.data;
        heroSpec = heroCtrl.spec;
        String skillSpecId = heroSpec.ActiveSkill;
        heroCtrl.skillItemCtrl = this;
        isCD = false;
        bar.value = 0.0f;

        // disableItem runs whenever this hero raises beKilledEvent.
        heroCtrl.beKilledEvent += new RoleController.beKilledHandler(disableItem);

        skillSpec = FennoDex.Application.FennoDexApplication.getSpecItem<ISkill>(skillSpecId);

        // The skill's bubble cost is split into ones and tens digits, so a cost of 3 shows as 0
        // and 3.
        num1.setNumber(skillSpec.ExpendBubble % 10);
        num2.setNumber(skillSpec.ExpendBubble / 10);

        icon.spriteName = skillSpec.Icon;
        // All four button states use the skill icon, so the button looks the same in every state.
        gameObject.GetComponent<UIButton>().normalSprite = skillSpec.Icon;
        gameObject.GetComponent<UIButton>().hoverSprite = skillSpec.Icon;
        gameObject.GetComponent<UIButton>().pressedSprite = skillSpec.Icon;
        gameObject.GetComponent<UIButton>().disabledSprite = skillSpec.Icon;

        myTrans = this.transform;

        headTex.mainTexture = heroCtrl.headTex;
    }

    /// <summary>
    /// Returns false while cooling down or when the shared pool has no points; it does not check
    /// whether the hero is alive.
    /// </summary>
    public bool canFireSkill()
    {
        if (isCD)
        {
            return false;
        }

        if (skillCtrl.curSKillPt <= 0)
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// On the hero's death the button is disabled, the cooldown flag is cleared, the bar is filled,
    /// the halo is removed and the row is packed again.
    /// </summary>
    void disableItem()
    {
        // 根据规则,玩家按钮锁死
        UIButton btn = this.GetComponent<UIButton>();
        btn.isEnabled = false;
        isCD = false;

        bar.value = 1.0f;
        removeHalo();

        skillCtrl.updateSkillItem();
    }

    public void setSkillItem()
    {
        // In bubble battles no halo is shown while the pool is empty.
        if (heroCtrl.ctrlRoot is BattleWithSkillBubbleController && skillCtrl.curSKillPt <= 0)
        {
            return;
        }

        showHalo();
        skillCtrl.updateSkillItem();
    }

    // 出现技能高亮
    public void showHalo()
    {
        // setSkillPoint calls this on every update, so the flag stops the effect from stacking;
        // removeHalo clears it.
        if (isPrepared)
        {
            return;
        }
        isPrepared = true;

        // A ready icon is at full scale, and removeHalo shrinks it back to 0.85.
        skillIcon.localScale = new Vector3(1, 1, 1);

        GameObject root = FennoDex.Application.FennoDexApplication.Instance.Variables["BattleRoot"] as UnityEngine.GameObject;
        AudioManager.instance.playUiSound("skill_full", this.gameObject);

        Transform avator = null;

        // Without an avatar only the flag and the icon scale change, and the halo object stays
        // off.
        if (heroCtrl.avatorCtrl != null)
        {
            avator = heroCtrl.avatorCtrl.getComponent("ae-3").transform;

            GameObject go = UnityEngine.Object.Instantiate((UnityEngine.Object)heroCtrl.roleEffects) as GameObject;

            // The effect is named "skillPrepare" under the avatar's "ae-3" part so that removeHalo
            // can find it by that name.
            FennoDex.Util.LuaUtil.initGameObject(go, avator, "skillPrepare");

            // 根据职业,显示
            tk2dSprite xiaoguo = go.transform.FindChild("xiaoguo1").FindChild("guang1").GetComponent<tk2dSprite>();
            ParticleSystem ps = go.transform.FindChild("xiaoguo1").FindChild("lizi1").GetComponent<ParticleSystem>();
            // Job 1, job 2 and any other job each pick their own glow sprite, frame sprites and
            // particle colour.
            if (heroSpec.Job == 1)
            {
                xiaoguo.SetSprite("ZS2");

                haloKuang1.spriteName = "ZS-tishi1";
                haloKuang2.spriteName = "ZS-tishi2";
                haloKuang3.spriteName = "ZS-tishi2";
                ps.startColor = new Color(255, 129, 0);
            }
            else if (heroSpec.Job == 2)
            {

                xiaoguo.SetSprite("FS1");

                haloKuang1.spriteName = "FS-tishi1";
                haloKuang2.spriteName = "FS-tishi2";
                haloKuang3.spriteName = "FS-tishi2";
                ps.startColor = new Color(255, 255, 0);
            }
            else
            {
                xiaoguo.SetSprite("MS3");

                haloKuang1.spriteName = "MS-tishi1";
                haloKuang2.spriteName = "MS-tishi2";
                haloKuang3.spriteName = "MS-tishi2";
                ps.startColor = new Color(0, 255, 255);
            }

            halo.SetActive(true); ;
        }
    }

    // 去除技能高亮
    public void removeHalo()
    {
        Transform avator = null;

        if (heroCtrl.avatorCtrl != null)
        {
            avator = heroCtrl.avatorCtrl.getComponent("ae-3").transform;
        }

        if (avator != null)
        {
            // Looks for the effect by the name showHalo gave it and destroys it if it is present.
            Transform go = avator.FindChild("skillPrepare");

            if (go != null)
            {
                UnityEngine.Object.Destroy(go.gameObject);
            }
        }

        isPrepared = false;
        skillIcon.localScale = new Vector3(0.85f, 0.85f, 1);
        halo.gameObject.SetActive(false);// 高亮光圈去除
        // The splash animation plays on every removal, including the one made when the hero dies.
        splash.anim.Play();
    }
}
