/*
 * Shows an upgrade panel for one hero skill. init reads "HeroData", "SkillId" and "HeroInfoCtrl"
 * from the parameter dictionary, plus "ActiveSkillState" or "PassiveSkillState" depending on
 * whether the skill spec's IsActive is 1. It fills the icon, name, current level and description,
 * and shows the next level while the hero's level in that skill is below the spec's MaxLevel. When
 * the state is not SS_CanUpgrade, it disables the confirm button and shows only the condition
 * label that matches the state.
 */
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class UIHeroSkillUpgradeController : UIController
{
    public UIButton confirmButton;

    public UISprite skillIcon;

    public UILabel skillName;

    public UILabel curSkillLevel;

    public UILabel curSkillDiscription;

    public UILabel nextSkillLevel;

    public UILabel nextSkillDiscription;

    public Transform skillCondition;

    public UIHeroInfoController heroInfoCtrl { get; private set; }

    public string CurSkillId
    {
        get
        {
            return this.curSkillId;
        }
    }

    public DHero HeroData
    {
        get
        {
            return this.heroData;
        }
    }

    public bool IsActiveSkill
    {
        get
        {
            return this.isActiveSkill;
        }
    }

    private string curSkillId;

    private DHero heroData;

    private bool isActiveSkill;

    private void Start()
    {
        base.initBackground();
    }

    public override void init(object param)
    {
        this.transData = param;
        Dictionary<string, object> dictionary = param as Dictionary<string, object>;
        this.heroData = (dictionary["HeroData"] as DHero);
        this.curSkillId = (dictionary["SkillId"] as string);
        this.heroInfoCtrl = (dictionary["HeroInfoCtrl"] as UIHeroInfoController);
        ISkill specItem = FennoDexApplication.getSpecItem<ISkill>(this.curSkillId);
        UIHeroInfoController.SkillState skillState;
        int num = 0;
        // True while the current skill level is below MaxLevel, for example level 4 of a maximum
        // of 5. It decides whether the next-level block is shown.
        bool flag = false;
        if (specItem.IsActive == 1)
        {
            this.isActiveSkill = true;
            skillState = (UIHeroInfoController.SkillState)((int)dictionary["ActiveSkillState"]);
            num = this.heroData.ActiveSkillLv;
            if (this.heroData.ActiveSkillLv < specItem.MaxLevel)
            {
                flag = true;
            }
        }
        else
        {
            this.isActiveSkill = false;
            skillState = (UIHeroInfoController.SkillState)((int)dictionary["PassiveSkillState"]);
            num = this.heroData.PassiveSkillLv;
            if (this.heroData.PassiveSkillLv < specItem.MaxLevel)
            {
                flag = true;
            }
        }
        if (skillState != UIHeroInfoController.SkillState.SS_CanUpgrade)
        {
            this.confirmButton.isEnabled = false;
            UILabel uILabel = null;
            // The condition labels are children named "1", "2" and so on. The one whose number
            // equals the state's int value stays visible and is kept for the text below; every
            // other one is hidden.
            for (int i = 1; i <= this.skillCondition.childCount; i++)
            {
                if (i == (int)skillState)
                {
                    Transform child = this.skillCondition.FindChild(i.ToString());
                    uILabel = child.GetComponent<UILabel>();
                }
                else
                {
                    this.skillCondition.FindChild(i.ToString()).gameObject.SetActive(false);
                }
            }
            if (skillState == UIHeroInfoController.SkillState.SS_HeroLevelLow)
            {
                // Appends the next multiple of three above the hero level: level 7 gives 7 / 3 =
                // 2, then (2 + 1) * 3 = 9, and level 9 gives 12.
                int num2 = this.heroData.Level / 3;
                uILabel.text += ((num2 + 1) * 3).ToString() + ")";
            }
            // At the maximum skill level the next-level block is hidden here, as well as through
            // flag further down.
            if (skillState == UIHeroInfoController.SkillState.SS_MaxSkill)
            {
                this.nextSkillLevel.transform.parent.gameObject.SetActive(false);
                this.nextSkillDiscription.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            // When upgrading is possible, the whole condition block is hidden.
            this.skillCondition.gameObject.SetActive(false);
        }

        JsonData jsonData = FennoDexApplication.Instance.Config["string"] as JsonData;
        this.skillIcon.spriteName = specItem.Icon;
        this.skillName.text = JsonUtil.getString(jsonData, "ui.skill.name." + this.curSkillId);
        this.curSkillLevel.text = num.ToString();
        this.curSkillDiscription.text = JsonUtil.getString(jsonData, "ui.skill.discription." + this.curSkillId);
        // The next level is simply the current level plus one, so a level 3 skill shows 4.
        if (flag)
        {
            this.nextSkillLevel.text = (num + 1).ToString();
            this.nextSkillDiscription.text = JsonUtil.getString(jsonData, "ui.skill.discription." + this.curSkillId);
        }
        else
        {
            this.nextSkillLevel.transform.parent.gameObject.SetActive(false);
            this.nextSkillDiscription.transform.parent.gameObject.SetActive(false);
        }
    }
}
