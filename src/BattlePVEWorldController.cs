/*
 * Runs a staged PVE level. The current level record and its spec set the background, bubble odds,
 * element and an ordered list of monsters, and only one monster is shown at a time. When the
 * active monster dies, updateTeamTarget either ends the battle or has the heroes celebrate and
 * schedules switchPhrase, which runs the heroes off and collects chests. onSwitchPhrase then shows
 * the next monster in enemyList and may play boss dialogue, and heroMoveToScene sends the heroes
 * back in. The switching flag stays raised for that whole hand-over, and bossFury and
 * updateMonsterSkill do nothing while it is set.
 */
using UnityEngine;
using System.Collections.Generic;

using com.model.thrift.game;
using LitJson;

using FennoDex.Util;
using FennoDex.Application;
using FennoDex.StateMachine;
using FennoDex.Controller;
using FennoDex.Resource;
using FennoDex.Cache;

public class BattlePVEWorldController : BattlePVEController {

    /// <summary>
    /// Each entry is compared with "Type-Idx" of the newly active monster in onSwitchPhrase; a
    /// match makes that monster play STATE_BEGIN while the boss dialogue runs.
    /// </summary>
    public string[] bossName;

    /// <summary>
    /// True from switchPhrase until heroMoveToScene finishes.
    /// </summary>
    protected bool switching;
    /// <summary>
    /// Index into enemyList of the monster now fighting; set once in setupEnemyList, then raised by
    /// one in each onSwitchPhrase.
    /// </summary>
    protected int phrase;
    /// <summary>
    /// Counts hero attacks on the scripted tutorial path of heroAttack; nothing in this class
    /// resets it.
    /// </summary>
    protected int hitCount;
    private static RoleController.beAttackedHandler ct = null;

    public com.model.bean.game.spec.ILevel levelSpec { get; protected set; }

    public DLevel levelData { get; protected set; }

    public int star { get; protected set; }

    /// <summary>
    /// Set when the last of several stages becomes active. While it is true, emitChest may release
    /// type 1 chests, and Update clears it once myAudioSource stops playing.
    /// </summary>
    public bool bossEnter { get; protected set; }

    protected override void initBattle()
    {
        // setupEnemyList reads levelSpec.BossList, so levelSpec must be set before it runs; here
        // it is set before base.initBattle.
        levelData = FennoDexApplication.Instance.Variables["current_level"] as DLevel;

        string refId = levelData.RefId;
        levelSpec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.ILevel>(refId);

        bubbleOdds = levelSpec.BubbleProbability;

        elementType = levelSpec.Elemnent;

        // The background prefab is loaded from the bundle named by levelSpec.Background, using the
        // asset of that name plus ".prefab", and is parented under this controller.
        UnityEngine.Object prefabItem = ResourceManager.Instance.loadFromBundle(levelSpec.Background, levelSpec.Background + ".prefab");
        GameObject avatorObj = (GameObject)Object.Instantiate(prefabItem);
        LuaUtil.initGameObject(avatorObj, this.transform, null);
        
        base.initBattle();
        
        DPlayerProfile pProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        // The opening dialogue (DialogueList1) starts only on a level missing from the player's
        // LevelRecordList and only when no NewbFSM sequence is running. executeNextStep is called
        // only when init leaves shouldBeRun set.
        if (!pProfile.LevelRecordList.Contains(levelData.RefId) && !NewbFSM.instance.isRunning)
        {
            NewbFSM.instance.init(levelSpec.DialogueList1, null);
            if (NewbFSM.instance.shouldBeRun)
            {
                NewbFSM.instance.executeNextStep(true);
            }
        }
    }

    protected override void setupEnemyList()
    {
        // Builds one monster for each usable BossList entry. Empty strings and the literal "null"
        // are skipped, so enemyList indices can fall behind BossList indices, and phrase always
        // indexes enemyList.
        this.enemyList = new List<RoleController>();

        for (int i = 0; i < levelSpec.BossList.Length; ++i)
        {
            string bossName = levelSpec.BossList[i];
            if (bossName.Equals(string.Empty) || bossName.Equals("null"))
                continue;

            com.model.bean.game.spec.IMonster monsterSpec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IMonster>(bossName);
            GameObject monsterObj = GameObject.Instantiate(enemyRoot) as GameObject;
            LuaUtil.initGameObject(monsterObj, monsterAnchor, (string)monsterSpec.Id);

            BattleMonsterController moncter = monsterObj.GetComponent<BattleMonsterController>();
            moncter.refCameraTrans = this.cameraTrans;
            moncter.ctrlRoot = this;
            moncter.setData(monsterSpec);
            moncter.pushState("NORMAL", null);
            // Hits go to enemyBeHit, and a kill runs updateTeamTarget again, which drives the
            // stage hand-over.
            moncter.beAttackedEvent += enemyBeHit;
            moncter.beKilledEvent += this.updateTeamTarget;

            enemyList.Add(moncter);

            // Every monster starts hidden; the loop below shows only the first one whose
            // curBattle[2] is still positive.
            monsterObj.SetActive(false);

            // This uses the BossList index, so if entry 0 was skipped, no name is written here.
            if (i == 0)
            {
                LitJson.JsonData strConfigData = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
				battleUIScript.monstername.text =  JsonUtil.getString(strConfigData, "ui.monster.name." + monsterSpec.Id);
            }

            // A spec Type of "2" plays the boss-enter sound once for each such monster while the
            // list is built, before any stage starts.
            if (monsterSpec.Type == "2")
            {
                AudioManager.instance.playSound("boss-enter", this.gameObject);
            }
        }
        // Picks the starting stage. For example, with three monsters where the first has
        // curBattle[2] of 0, phrase becomes 1 and only that monster is shown. If none qualify,
        // phrase stays 0 and all monsters stay hidden.
        for (int i = 0; i < enemyList.Count; ++i)
        {
            BattleMonsterController ctrl = enemyList[i] as BattleMonsterController;
            if (ctrl.curBattle[2] > 0) {
                phrase = i;
                enemyList[i].gameObject.SetActive(true);
                break;
            }
        }
    }

    protected override void finishBattle(bool isSuccess)
    {
        base.finishBattle(isSuccess);

        if (isSuccess)
        {
            // Stars start at 3 and drop by one for each hero whose curBattle[2] is used up or who
            // is in STATE_DIE, with a floor of 1. One fallen hero gives 2 stars; three or more
            // give 1.
            star = 3;
            foreach (BattleHeroController heroCtrl in teamList)
            {
                if (heroCtrl.curBattle[2] <= 0 || heroCtrl.getCurStateName().Equals(RoleController.STATE_DIE))
                {
                    star--;
                }
            }
            if (star < 1)
                star = 1;
            // On a win, every chest still cached is released at once, flying from the last
            // monster's position toward bubbleAnchor.
            while (chestCache.Count != 0)
            {
                BattleChestController chestCtrol = chestCache.First.Value;
                chestCtrol.gameObject.SetActive(true);
                chestCache.RemoveFirst();

                UnityEngine.Vector3 monsterPos = this.monsterCtrl.transform.position;
                chestCtrol.initParabola("xiangzi", bubbleAnchor.gameObject, monsterPos);
				chestCtrol.battleCtrl = this;
            }
        }
    }

    protected override void updateTeamTarget()
    {
        // Runs on every monster kill. A target that still has curBattle[2] above 0 and is not in
        // STATE_DIE is kept.
        if (curTeamTarget != null && curTeamTarget.curBattle[2] > 0 && !curTeamTarget.getCurStateName().Equals(RoleController.STATE_DIE))
        {
            return;
        }
        // First call only. It makes enemyList[phrase] the target, caches it as monsterCtrl, sets
        // the HP bar to curBattle[2] over battleProperty[2] and loads the monster's skill list.
        if (curTeamTarget == null)
        {
            curTeamTarget = enemyList[phrase];
            monsterCtrl = curTeamTarget as BattleMonsterController;
            battleUIScript.monsterHp.value = monsterCtrl.curBattle[2] / monsterCtrl.battleProperty[2];
            curMonsterSkillList = monsterCtrl.spec.SkillList;
            return;
        }

        // The active monster is dead. The battle FSM returns to normal, and all monster skill and
        // limit timers restart from zero before the next stage.
        battleFsm.pushState(new BattleStateNormal());
        battleUIScript.updateMonsterSkillTiming(null, 0, 0);
        startSkillTimer = 0;
        skillTimer = 0;
        skillInterval = 0;
        monsterSkillIdx = 0;
        limit = false;
        limitTimer = 0;

        // Reaching the last enemyList entry ends the battle as a win. Otherwise surviving heroes
        // play their victory state, and switchPhrase is scheduled through LuaUtil.timingCallBack
        // with a delay of 3.
        if (phrase == enemyList.Count -1)
        {
            finishBattle(true);
        }
        else
        {
            foreach (BattleHeroController heroCtrl in teamList)
            {
                if (heroCtrl.curBattle[2] > 0 && !heroCtrl.getCurStateName().Equals(RoleController.STATE_DIE))
                {
                    heroCtrl.clearState();
                    heroCtrl.pushState(RoleController.STATE_VICTORY);
                }
            }
            LuaUtil.timingCallBack(processor, actionsAnchor, 3, "Game.switchPhrase", switchPhrase);
        }
    }

    public override void heroAttack(BattleHeroController attacker)
    {
        // Tutorial path: only on level "lv-1-1-1", never finished before, while NewbFSM runs.
        // hitCount is tested before it is incremented, so the 6th, 11th and 16th attacks emit
        // bubbles of types 1, 3 and 2. No random bubbles fall on this path.
        if (levelSpec.Id.Equals("lv-1-1-1") && levelData.FinishTimes == 0 && NewbFSM.instance.isRunning)
        {

            if (hitCount == 5)
            {
                emitBubble(1);
            }
            if (hitCount == 10)
            {
                emitBubble(3);
            }
            if (hitCount == 15)
            {
                emitBubble(2);
            }
            hitCount++;
        }
        else if(canEmitBubble)
        {
            // The chance is bubbleOdds plus the attacker's job bonus from bubbleOddsAddition,
            // where Job 1 uses slot 0. With 0.2 and 0.1, a bubble appears about 30% of the time.
            float randomValue = UnityEngine.Random.Range(0, 1.0f);
            float odds = bubbleOddsAddition[attacker.spec.Job - 1];
			if (randomValue < bubbleOdds + odds)
            {
                // The emitted type is the head of bubbleList, which then moves to the tail, so
                // successful rolls cycle through the list in order.
                emitBubble((int)bubbleList.First.Value);
                bubbleList.AddLast(bubbleList.First.Value);
                bubbleList.RemoveFirst();
            }
        }
    }

    protected void Update()
    {
        base.Update();

        // When myAudioSource stops playing, the sound on this object is stopped and the flag is
        // dropped.
        if (bossEnter && !myAudioSource.isPlaying)
        {
            AudioManager.instance.stopSound(this.gameObject); 
            bossEnter = false;
        }
    }

    protected void switchPhrase()
    {
        // Starts the hand-over. Raising switching pauses boss fury and monster skills, every hero
        // runs toward endAnchor, and each active chest under chestAnchor is collected through its
        // onClick.
        switching = true;
        foreach (BattleHeroController heroCtrl in teamList)
        {
            Dictionary<string, object> param = State.createParam();
            param.Add("position", endAnchor.position);
            heroCtrl.pushState(RoleController.STATE_RUN, param);
        }

        battleUIScript.startMark();

        for (int i = 0; i < chestAnchor.childCount; ++i)
        {
            Transform coinTrans = chestAnchor.GetChild(i);
            if (coinTrans != null && coinTrans.gameObject.activeSelf)
            {
                coinTrans.GetComponent<BattleChestController>().onClick();
            }
        }
    }

    public void onSwitchPhrase()
    {
        // Must only follow switchPhrase while phrase is below the last index; otherwise
        // enemyList[phrase] is out of range.
        phrase+= 1;
        curTeamTarget.gameObject.SetActive(false);
        curTeamTarget = enemyList[phrase];
        curTeamTarget.gameObject.SetActive(true);
        monsterCtrl = curTeamTarget as BattleMonsterController;
        monsterCtrl.curTargetCtrl = curEnemyTarget;
        
        // The new monster answers any hit taken in STATE_NORMAL by moving to STATE_ATTACK. A new
        // handler is added on each switch.
        monsterCtrl.beAttackedEvent += (who, attacker) =>
        {
            if (who.getCurStateName().Equals(RoleController.STATE_NORMAL))
            {
                who.pushState(RoleController.STATE_ATTACK);
            }
        };

		curMonsterSkillList = monsterCtrl.spec.SkillList;

        // Living heroes are reset and placed at startAnchor with the new monster as their target;
        // they only start moving in heroMoveToScene.
        foreach (BattleHeroController heroCtrl in teamList)
        {
            if (heroCtrl.curBattle[2] > 0 && !heroCtrl.getCurStateName().Equals(RoleController.STATE_DIE))
            {
                heroCtrl.clearState();
                heroCtrl.transform.position = startAnchor.position;
                heroCtrl.curTargetCtrl = monsterCtrl;
            }
        }
        // The boss mark appears only when the level has more than one stage and the final one has
        // just been reached.
        if (enemyList.Count > 1 && phrase == enemyList.Count-1)
        {
            battleUIScript.showBossMark();
            bossEnter = true;
        }

        battleUIScript.endMark();
        // On a first clear of a boss stage, DialogueList2 is set up with heroMoveToScene as its
        // callback, so switching stays raised until that callback runs, and monsters named in
        // bossName play STATE_BEGIN meanwhile. In every other case the heroes move in at once.
        if (levelData.FinishTimes == 0 && bossEnter)
        {
            NewbFSM.instance.init(levelSpec.DialogueList2, new CallBack(heroMoveToScene));
            if (NewbFSM.instance.shouldBeRun)
            {
                foreach (string he in bossName)
                {
                    if (he.Equals(monsterCtrl.spec.Type + "-" + monsterCtrl.spec.Idx))
                    {
                        enemyList[phrase].pushState(RoleController.STATE_BEGIN);
                    }
                }
            }
            else
            {
                heroMoveToScene();
            }
        }
        else
        {
            heroMoveToScene();
        } 
	}

    private void heroMoveToScene()
    {
		// Sends living heroes at the new monster. Job 1 heroes chase its melee attack point and
		// other jobs its remote one. The hero matching curEnemyTarget by data.Id_I instead walks
		// to child "1" of teamAnchors[0] and attacks from there.
		foreach (BattleHeroController heroCtrl in teamList)
		{
			if (heroCtrl.curBattle[2] > 0 && !heroCtrl.getCurStateName().Equals(RoleController.STATE_DIE))
			{
				if (!heroCtrl.data.Id_I.Equals(curEnemyTarget.data.Id_I))
				{
					if (heroCtrl.spec.Job == 1)
					{
						heroCtrl.chaseTargetTrans = monsterCtrl.getMeleeAttackPos;
					}
					else
					{
						heroCtrl.chaseTargetTrans = monsterCtrl.getRemoteAttackPos;
					}
					heroCtrl.pushState(RoleController.STATE_CHASE_ATTACK);
				}
				else {
					heroCtrl.chaseTargetTrans = null;
					Dictionary<string, object> param = State.createParam();
					param.Add("position", teamAnchors[0].FindChild("1").position);
					heroCtrl.pushState(RoleController.STATE_MOVE_ATTACK, param);
				}
			}
		}

		// Ends the hand-over begun in switchPhrase, which re-enables bossFury and
		// updateMonsterSkill.
		switching = false;
	}

    /// <summary>
    /// Does nothing while switching is set, that is, from switchPhrase until heroMoveToScene.
    /// </summary>
    protected override void bossFury()
    {
        if (switching)
        {
            return;
        }
        base.bossFury();
    }

    /// <summary>
    /// Same switching gate as bossFury.
    /// </summary>
    protected override void updateMonsterSkill()
    {
        if (switching)
        {
            return;
        }
        base.updateMonsterSkill();
    }

    public override void emitChest()
    {
        // Four checks must pass: a chest is left in chestCache, the monster's attackTimes is a
        // multiple of chestDropAttackTimes, a 0–99 roll falls below 20 (a 20% chance), and
        // bossEnter is true for a type 1 chest.
        if (chestCache.Count == 0)
        {
            return;
        }

        if (monsterCtrl.attackTimes % chestDropAttackTimes != 0)
        {
            return;
        }

        int value = Random.Range(0, 100);
        if (value >= 20)
        {
            return;
        }

        BattleChestController chestCtrol = chestCache.First.Value;
        // A type 1 chest at the head is left in place, so it holds back all later chests until
        // bossEnter is set.
        if (chestCtrol.type == 1 && !bossEnter)
        {
            return;
        }
        chestCtrol.gameObject.SetActive(true);
        chestCache.RemoveFirst();

        UnityEngine.Vector3 monsterPos = this.monsterCtrl.transform.position;
        chestCtrol.initParabola("xiangzi", bubbleAnchor.gameObject, monsterPos);
        chestCtrol.battleCtrl = this;
    }
}
