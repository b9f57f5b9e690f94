/*
 * Displays a skill icon: setInfo keeps the ISkill and sets the sprite name from its Icon.
 * exchangeLayer recursively moves an object and all its descendants to one layer.
 */
using UnityEngine;
using LitJson;
using FennoDex.Resource;
using com.model.bean.game.spec;

public class UIKingSkillIconController : UIController
{
    public UISprite uiSkillIcon;

    public ISkill skillInfo
    {
        get;
        set;
    }
    public GameObject indexObj
    {
        get;
        set;
    }




    public void setInfo(ISkill skill)
    {
        skillInfo = skill;
        uiSkillIcon.spriteName = skillInfo.Icon;



    }
    /// <summary>
    /// go:操作物体 mask:目标层级
    /// </summary>
    private void exchangeLayer(GameObject go, int mask)
    {
        go.layer = mask;
        // Children are visited from last to first, each recursing into its own children.
        for (int i = go.transform.childCount; i >= 1; i--)
        {
            exchangeLayer(go.transform.GetChild(i - 1).gameObject, mask);
        }
    }
}
