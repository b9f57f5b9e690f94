/*
 * Plays a timed arena battle between two five-hero teams, both built from application Variables
 * and seated by job. Each side keeps one shared target: updateTeamTarget and updateEnemyTarget
 * pick the first living opponent and end the battle when none is left. Player attacks may emit
 * visible skill bubbles. Enemy attacks fill hidden enemySkillPoint counters that autoFireSkill
 * spends, so the enemy side casts on its own. Update counts down from finishTime, and reaching
 * zero is a loss.
 */
using UnityEngine;
using System.Collections.Generic;

using com.model.thrift.game;
using LitJson;

using FennoDex.StateMachine;
using FennoDex.Controller;
using FennoDex.Cache;
using FennoDex.Resource;
using FennoDex.Util;
using System;
using FennoDex.Application;

public class BattlePVPController : BattleWithSkillBubbleController
{
    public Transform[] enemyAnchors;
    public Transform backGroundTrans;

    /// <summary>
    /// Repeating order of bubble types (1 to 3) for the enemy side, built in initBattle from
    /// enemyList. Its head picks which enemySkillPoint slot a lucky hit fills.
    /// </summary>
    protected LinkedList<int> enemyBubbleList;
    /// <summary>
    /// Seconds of unscaled time counted while the battle is started, used for the countdown.
    /// </summary>
    protected float timer = 0;
    /// <summary>
    /// Enemy skill points per job, kept in slot Job - 1.
    /// </summary>
    protected int[] enemySkillPoint = new int[3];
    /// <summary>
    /// Battle length in seconds: 90, unless the constant spec "constant-13" exists, in which case
    /// its Value replaces it.
    /// </summary>
    protected float finishTime = 90;
    protected override void initBattle()
    {
        base.initBattle();
        com.model.bean.game.spec.IConstant sConstant = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IConstant>("constant-13");
        if (sConstant != null)
        {
            finishTime = sConstant.Value;
        }
        // With isAuto on, autoFireSkill gets past its first check for both sides.
        isAuto = true;

        enemyBubbleList = generateBubbleList(enemyList);

        UnityEngine.Object prefabItem = ResourceManager.Instance.loadFromBundle("b-pvp", "b-pvp.prefab");
        GameObject avatorObj = (GameObject)UnityEngine.Object.Instantiate(prefabItem);
        LuaUtil.initGameObject(avatorObj, backGroundTrans, "b-pvp");
    }
    
    protected override void setupTeamList()
    {
        // Reads exactly the first five entries of "selfPvpHeroList", so that list needs at least
        // five heroes. Each hero's Job must be 1, 2 or 3 to find its teamTable bucket.
        teamList = new List<BattleHeroController>();
        teamTable = new Dictionary<int, List<BattleHeroController>>();
        teamTable.Add(1, new List<BattleHeroController>());
        teamTable.Add(2, new List<BattleHeroController>());
        teamTable.Add(3, new List<BattleHeroController>());

        List<DHero> selfPvpList = (FennoDexApplication.Instance.Variables["selfPvpHeroList"]) as List<DHero>;
        for (int i = 0; i < 5; i++)
        {
            DHero heroItem = selfPvpList[i];
            com.model.bean.game.spec.IHero heroSpec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IHero>(heroItem.RefId);

            GameObject heroObj = GameObject.Instantiate(roleRoot) as GameObject;

            BattleHeroController heroCtrl = heroObj.GetComponent<BattleHeroController>();
            // Player heroes face right, get head textures, report hits to teamBeHit and choose a
            // new enemy-side target when killed.
            heroCtrl.isEnemy = false;
            heroCtrl.refCameraTrans = this.cameraTrans;
            heroCtrl.ctrlRoot = this;
            heroCtrl.setData(heroItem);
            heroCtrl.turnRight();
            heroCtrl.pushState(RoleController.STATE_NORMAL);
            heroCtrl.calculateProperty();
            heroCtrl.generateHeadTexture();
            heroCtrl.beAttackedEvent += teamBeHit;
            heroCtrl.beKilledEvent += this.updateEnemyTarget;

            teamTable[heroSpec.Job].Add(heroCtrl);
        }

        // Seating: job 1 heroes take "m-1", "m-2" and so on under teamAnchors[0]. Job 3 and then
        // job 2 share the "r-" slots under teamAnchors[1], with job 2 numbered after job 3, so two
        // job 3 heroes and one job 2 hero take r-1, r-2 and r-3. teamList ends up ordered job 1,
        // job 3, job 2.
        for (int i = 0; i < teamTable[1].Count; i++)
        {
            BattleHeroController heroCtrl = teamTable[1][i];
            Transform heroAnchor = teamAnchors[0].FindChild("m-" + (i + 1));
            LuaUtil.initGameObject(heroCtrl.gameObject, heroAnchor, heroCtrl.data.RefId);

            teamList.Add(heroCtrl);
        }
        for (int i = 0; i < teamTable[3].Count; i++)
        {
            BattleHeroController heroCtrl = teamTable[3][i];
            Transform heroAnchor = teamAnchors[1].FindChild("r-" + (i + 1));
            LuaUtil.initGameObject(heroCtrl.gameObject, heroAnchor, heroCtrl.data.RefId);

            teamList.Add(heroCtrl);
        }
        for (int i = 0; i < teamTable[2].Count; i++)
        {
            BattleHeroController heroCtrl = teamTable[2][i];
            Transform heroAnchor = teamAnchors[1].FindChild("r-" + (i + 1 + teamTable[3].Count));
            LuaUtil.initGameObject(heroCtrl.gameObject, heroAnchor, heroCtrl.data.RefId);

            teamList.Add(heroCtrl);
        }
    }

    protected override void setupEnemyList()
    {
        // Mirror of setupTeamList for the first five heroes of the DArena under "enemyArena". They
        // face left, skip head textures, report to enemyBeHit, choose a new player-side target
        // when killed, and are seated under enemyAnchors the same way.
        this.enemyList = new List<RoleController>();
        this.enemyTable = new Dictionary<int, List<BattleHeroController>>();
        enemyTable.Add(1, new List<BattleHeroController>());
        enemyTable.Add(2, new List<BattleHeroController>());
        enemyTable.Add(3, new List<BattleHeroController>());

        DArena enemyArena = FennoDexApplication.Instance.Variables["enemyArena"] as DArena;
        
        List<DHero> heroList = enemyArena.HeroList;
        for (int i = 0; i < 5; i++)
        {
            DHero heroItem = heroList[i];
            com.model.bean.game.spec.IHero heroSpec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IHero>(heroItem.RefId);
            GameObject heroObj = GameObject.Instantiate(roleRoot) as GameObject;

            BattleHeroController heroCtrl = heroObj.GetComponent<BattleHeroController>();
            heroCtrl.isEnemy = true;
            heroCtrl.refCameraTrans = this.cameraTrans;
            heroCtrl.ctrlRoot = this;
            heroCtrl.setData(heroItem);
            heroCtrl.turnLeft();
            heroCtrl.pushState(RoleController.STATE_NORMAL);
            heroCtrl.calculateProperty();
            heroCtrl.beAttackedEvent += enemyBeHit;
            heroCtrl.beKilledEvent += this.updateTeamTarget;

            enemyTable[heroSpec.Job].Add(heroCtrl);
        }

        for (int i = 0; i < enemyTable[1].Count; i++)
        {
            BattleHeroController heroCtrl = enemyTable[1][i];
            Transform heroAnchor = enemyAnchors[0].FindChild("m-" + (i + 1));
            LuaUtil.initGameObject(heroCtrl.gameObject, heroAnchor, heroCtrl.data.RefId);

            enemyList.Add(heroCtrl);
        }
        for (int i = 0; i < enemyTable[3].Count; i++)
        {
            BattleHeroController heroCtrl = enemyTable[3][i];
            Transform heroAnchor = enemyAnchors[1].FindChild("r-" + (i + 1));
            LuaUtil.initGameObject(heroCtrl.gameObject, heroAnchor, heroCtrl.data.RefId);

            enemyList.Add(heroCtrl);
        }
        for (int i = 0; i < enemyTable[2].Count; i++)
        {
            BattleHeroController heroCtrl = enemyTable[2][i];
            Transform heroAnchor = enemyAnchors[1].FindChild("r-" + (i + 1 + enemyTable[3].Count));
            LuaUtil.initGameObject(heroCtrl.gameObject, heroAnchor, heroCtrl.data.RefId);

            enemyList.Add(heroCtrl);
        }
    }

    public override void startBattle()
    {
        base.startBattle();

        foreach (BattleHeroController heroCtrl in teamList)
        {
            heroCtrl.pushState(RoleController.STATE_CHASE_ATTACK);
        }
        // enemyList holds only BattleHeroController items here, which this foreach cast relies on.
        foreach (BattleHeroController heroCtrl in enemyList)
        {
            heroCtrl.pushState(RoleController.STATE_CHASE_ATTACK);
        }
    }
    
    protected override void finishBattle(bool isSuccess)
    {
        // Surviving enemies stop fighting: they idle in STATE_NORMAL if the player won and play
        // STATE_VICTORY otherwise.
        base.finishBattle(isSuccess);

        foreach (BattleHeroController heroCtrl in enemyList)
        {
            if (heroCtrl.curBattle[2] > 0 && !heroCtrl.getCurStateName().Equals(RoleController.STATE_DIE))
            {
                heroCtrl.clearState();
                if (isSuccess)
                {
                    heroCtrl.pushState(RoleController.STATE_NORMAL);
                }else{
					heroCtrl.pushState(RoleController.STATE_VICTORY);
				}
            }
        }
    }

    protected override void updateTeamTarget()
    {
        // Called on each enemy death. A living current target is kept; otherwise the first living
        // entry of enemyList is chosen, so job 1 enemies are targeted first, then job 3, then job
        // 2.
        if (curTeamTarget != null && curTeamTarget.curBattle[2] > 0 && !curTeamTarget.getCurStateName().Equals(RoleController.STATE_DIE))
        {
            return;
        }

        foreach (BattleHeroController heroCtrl in enemyList)
        {
            if (heroCtrl.curBattle[2] > 0 && !heroCtrl.getCurStateName().Equals(RoleController.STATE_DIE))
            {
                curTeamTarget = heroCtrl;
                break;
            }
        }
        // If the scan found nobody, curTeamTarget still holds the dead one or null, so this check
        // ends the battle as a win.
        if (curTeamTarget == null || curTeamTarget.curBattle[2] <= 0 || curTeamTarget.getCurStateName().Equals(RoleController.STATE_DIE))
        {
            finishBattle(true);
        }
        else
        {
            foreach (BattleHeroController heroCtrl in teamList)
            {
                heroCtrl.curTargetCtrl = curTeamTarget;
            }
            // The enemy side's job 3 heroes also get this target, just as updateEnemyTarget gives
            // the player's job 3 heroes the player-side target.
            foreach (BattleHeroController heroCtrl in enemyTable[3])
            {
                heroCtrl.curTargetCtrl = curTeamTarget;
            }
        }
    }

    protected override void updateEnemyTarget()
    {
        // Mirror for the player side, called on each player hero death; with no living player hero
        // left, the battle ends with finishBattle(false).
        if (curEnemyTarget != null && curEnemyTarget.curBattle[2] > 0 && !curEnemyTarget.getCurStateName().Equals(RoleController.STATE_DIE))
        {
            return;
        }

        foreach (BattleHeroController heroCtrl in teamList)
        {
            if (heroCtrl.curBattle[2] > 0 && !heroCtrl.getCurStateName().Equals(RoleController.STATE_DIE))
            {
                curEnemyTarget = heroCtrl;
                break;
            }
        }
        if (curEnemyTarget == null || curEnemyTarget.curBattle[2] <= 0 || curEnemyTarget.getCurStateName().Equals(RoleController.STATE_DIE))
        {
            finishBattle(false);
        }
        else
        {
            foreach (BattleHeroController heroCtrl in enemyList)
            {
                heroCtrl.curTargetCtrl = curEnemyTarget;
            }
            foreach (BattleHeroController heroCtrl in teamTable[3])
            {
                heroCtrl.curTargetCtrl = curEnemyTarget;
            }
        }
    }

    public override void heroAttack(BattleHeroController attacker)
    {
        if (attacker == null)
        {
            return;
        }
        // Both sides roll against the same bubbleOdds with no per-job bonus. An enemy success adds
        // one point to the enemySkillPoint slot for the type at the head of enemyBubbleList (type
        // 2 fills slot 1) and rotates that list. A player success emits a visible bubble, rotating
        // bubbleList the same way.
        float randomValue = UnityEngine.Random.Range(0, 1.0f);
        if (attacker.isEnemy)
        {
            if (randomValue < bubbleOdds)
            {
                enemySkillPoint[(enemyBubbleList.First.Value - 1)]++;
                enemyBubbleList.AddLast(enemyBubbleList.First.Value);
                enemyBubbleList.RemoveFirst();
            }
        }
        else
        {
            if (randomValue < bubbleOdds)
            {
                emitBubble((int)bubbleList.First.Value);
                bubbleList.AddLast(bubbleList.First.Value);
                bubbleList.RemoveFirst();
            }
        }
    }

    public override bool autoFireSkill(BattleHeroController heroCtrl)
    {
        if (!isAuto)
        {
            return false;
        }
        if (heroCtrl.isEnemy)
        {
            // Enemies cast when off cooldown and holding points for their job. They spend their
            // points clamped to 1..ExpendBubble: 5 points with ExpendBubble 3 spends 3 and leaves
            // 2, and 1 point spends 1.
            if (!heroCtrl.isCD && enemySkillPoint[heroCtrl.spec.Job - 1] > 0)
            {
                string skillId = heroCtrl.spec.ActiveSkill;
                com.model.bean.game.spec.ISkill skillSpec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.ISkill>(skillId);
                int consumeSkillPoint = Mathf.Clamp(enemySkillPoint[heroCtrl.spec.Job - 1], 1, skillSpec.ExpendBubble);

                Dictionary<string, object> param = FennoDex.StateMachine.State.createParam();
                param.Add("consumeSkillPoint", consumeSkillPoint);
                heroCtrl.pushState(RoleController.STATE_SKILL, param);
                heroCtrl.isCD = true;
                enemySkillPoint[heroCtrl.spec.Job - 1] -= consumeSkillPoint;

                return true;
            }
            return false;
        }
        else
        {
            return base.autoFireSkill(heroCtrl);
        }
    }

    protected void Update()
    {
        base.Update();
        if (!isStarted)
            return;
        // Unscaled time keeps the countdown running when Time.timeScale changes. remain is the
        // whole seconds left, shown as minutes and seconds, so 75.4 seconds left shows 1 and 15.
        timer += Time.unscaledDeltaTime;
        int remain = (int)(finishTime - timer);
        if (remain >= 0)
        {
            battleUIScript.updateLimitTiming(remain / 60, remain % 60);
        }
        if (timer >= finishTime)
        {
            finishBattle(false);
        }
    }
}
