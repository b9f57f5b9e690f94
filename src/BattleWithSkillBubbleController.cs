/*
 * Keeps the player's skill points for each hero job (1 to 3) and rotates which hero of each job
 * casts next. bubbleReached adds points up to a cap, fireSkill spends them and moves the rotation
 * on, and getCurSkillHero walks the rotation past dead heroes.
 */
using UnityEngine;
using System.Collections.Generic;

using FennoDex.StateMachine;
using FennoDex;
using FennoDex.Resource;
using FennoDex.Cache;
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.Application;
using com.model.bean.game.spec;


public class BattleWithSkillBubbleController : BattleController
{
    /// <summary>
    /// For each job, the teamTable index of the next hero to cast.
    /// </summary>
    protected Dictionary<int, int> curSkillHero = new Dictionary<int, int>();
    /// <summary>
    /// For each job, the skill points held.
    /// </summary>
    protected Dictionary<int, int> bubbleOnSkill = new Dictionary<int, int>();

	protected override void initBattle()
	{
		base.initBattle();
		
        // Both dictionaries get keys 1 to 3 here, and insertBubble with 0 sends the zero counts to
        // the UI.
        for (int i = 1; i <= 3; ++i)
        {
            curSkillHero.Add(i, 0);
            bubbleOnSkill.Add(i, 0);
            insertBubble(i, 0);
        }
    }

    public override void insertBubble(int type, int num)
    {
        bubbleOnSkill[type] += num;
        battleUIScript.setSkillPoint(type, bubbleOnSkill[type]);
    }

    public void setSkillPoint(HeroController heroCtrl)
    {
        if (heroCtrl == null)
        {
            return;
        }
        battleUIScript.setSkillPoint(heroCtrl.spec.Job, bubbleOnSkill[heroCtrl.spec.Job]);
    }

    public override bool fireSkill(HeroController heroCtrl)
    {
        if (heroCtrl == null)
        {
            return false;
        }

        if (bubbleOnSkill[heroCtrl.spec.Job] <= 0)
        {
            return false;
        }

        string skillId = heroCtrl.spec.ActiveSkill;
        ISkill skillSpec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.ISkill>(skillId);
        // Spends between 1 and the skill's ExpendBubble points, so holding 2 with ExpendBubble 3
        // spends both.
        int consumeSkillPoint = Mathf.Clamp(bubbleOnSkill[heroCtrl.spec.Job], 1, skillSpec.ExpendBubble);
        bubbleOnSkill[heroCtrl.spec.Job] -= consumeSkillPoint;

        canPause = true;
        // The rotation wraps back to 0 after the last hero of that job.
        curSkillHero[heroCtrl.spec.Job]++;
        if (curSkillHero[heroCtrl.spec.Job] >= teamTable[heroCtrl.spec.Job].Count)
        {
            curSkillHero[heroCtrl.spec.Job] = 0;
        }

        Dictionary<string, object> param = State.createParam();
        param.Add("consumeSkillPoint", consumeSkillPoint);
        heroCtrl.pushState(RoleController.STATE_SKILL, param);

        Transform slot = heroCtrl.avatorCtrl.getComponent("ae-3").transform;
        GameObject itemObj = GameObject.Instantiate(skillLight) as GameObject;
        LuaUtil.initGameObject(itemObj, slot, null);

        SkillEffectController effController = itemObj.GetComponent<SkillEffectController>();
        effController.play(false);
        return true;
    }

    public HeroController getCurSkillHero(int jobType)
    {
        HeroController curHero = null;
        int startPos = curSkillHero[jobType];
        curHero = teamTable[jobType][startPos];
        // Moves past heroes whose curBattle[2] is used up or who are in STATE_DIE, wrapping
        // around, and returns null on getting back to the start. For three heroes with slot 1 dead
        // and slot 2 alive, starting at 1 returns hero 2 and stores 2. The job's list must not be
        // empty.
        while (curHero.curBattle[2] <= 0 || curHero.getCurStateName().Equals(RoleController.STATE_DIE))
        {
            curSkillHero[jobType]++;
            if (curSkillHero[jobType] >= teamTable[jobType].Count)
            {
                curSkillHero[jobType] = 0;
            }
            if (curSkillHero[jobType] == startPos)
            {
                curHero = null;
                break;
            }
            curHero = teamTable[jobType][curSkillHero[jobType]];
        }
        return curHero;
    }

    public void bubbleReached(HeroController heroCtrl)
    {
        int jobType = heroCtrl.spec.Job;
        // Points per job are capped at three per hero of that job, so two heroes allow 6.
        if (bubbleOnSkill[jobType] < (teamTable[jobType].Count * 3))
        {
            bubbleOnSkill[jobType]++;
            battleUIScript.setSkillPoint(jobType, bubbleOnSkill[jobType]);
        }
    }
}
