/*
 * Shows one skill entry in the choice list. setInfo sets the icon from the ISkill and looks up the
 * name and description texts in the string config by skill id.
 */
using UnityEngine;
using LitJson;
using FennoDex.Resource;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Util;

public class UIKingSkillItemController : UIController
{
    //判断为 技能选用界面
    public UIKingSkillChoiceController choiceCtrl
    {
        get;
        set;
    }
    public ISkill skillSpec
    {
        get;
        set;
    }

    public UISprite uiSkillIcon;
    public UILabel uiSkillName;
    public UILabel uiSkillDescription;
    public void setInfo(ISkill iSkill)
    {
        JsonData lan = FennoDexApplication.Instance.Config["string"] as JsonData;
        skillSpec = iSkill;
        uiSkillIcon.spriteName = iSkill.Icon;
        // Keys are built from the skill Id: Id "x" reads "ui.skill.name.x" and
        // "ui.skill.discription.x".
        uiSkillName.text = JsonUtil.getString(lan, "ui.skill.name."+skillSpec.Id);
        uiSkillDescription.text = JsonUtil.getString(lan, "ui.skill.discription." + skillSpec.Id);
    }


}
