/*
 * Shows a hero's head with a dead marker and a cooldown mask. InitItem binds the hero, subscribes
 * to its kill event and sets the hero's isCD to true. Update then fills the mask every frame from
 * cdValue, or fully once the hero is in "DIE" or its curBattle[2] is at most 0.
 */
using System;
using com.model.bean.game.spec;
using com.model.thrift.game;
using UnityEngine;



public class UIBattleSkillItemKingController : UIItemController
{
    public UITexture heroHeadTex;
    public GameObject deadFlag;
    public UISprite cdMark;

    BattleHeroController heroCtrl;

    public override void InitItem(object param)
    {
        heroCtrl = param as BattleHeroController;
        deadFlag.SetActive(false);
        heroCtrl.beKilledEvent += new RoleController.beKilledHandler(disableItem);
        heroHeadTex.mainTexture = heroCtrl.headTex;
        heroCtrl.isCD = true;
    }

    void disableItem()
    {
        deadFlag.SetActive(true);
        cdMark.fillAmount = 1;
    }

    /// <summary>
    /// InitItem must run first, since heroCtrl is read every frame.
    /// </summary>
    void Update()
    {
        if (heroCtrl.getCurStateName().Equals("DIE")
            || heroCtrl.curBattle[2] <= 0
           )
        {
            cdMark.fillAmount = 1;
        }
        else
        {
            cdMark.fillAmount = heroCtrl.cdValue;
        }
    }

}
