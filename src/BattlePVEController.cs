/*
 * Runs a trial-arena battle in which one monster, the first enemy, fights a hero team. initBattle
 * records road points, creates the battle FSM and queues hidden chests. setupTeamList places the
 * heroes, and startBattle pushes the normal FSM state, starts the staggered hero entrances and
 * sends the monster after the current target hero. Each frame, Update routes clicks on bubbles and
 * chests; once the battle has started it runs the monster skill timer, the fury timer and the FSM.
 * monsterSkillIdx, the two skill timers, skillInterval and curMonsterSkillList are shared by
 * updateMonsterSkill, updateMonsterSkillIdx, interruptMonsterSkill and bossFury.
 */
using UnityEngine;
using FennoDex.StateMachine;
using com.model.bean.game.spec;
using System.Collections.Generic;
using FennoDex.Util;
using FennoDex.Application;
using com.model.thrift.game;
//试炼场
public class BattlePVEController : BattleWithSkillBubbleController
{
    public Transform startAnchor;
    public Transform endAnchor;
    public Transform monsterAnchor;
    public Transform roadPointRoot;
    public Transform fireAnchor;
    public GameObject flashAppearPrefab;
    public GameObject redLight;
    public GameObject chestPrefab;
    public Transform chestAnchor;
    protected float startSkillTimer;
    protected float skillTimer;
    protected float skillInterval;
    protected int monsterSkillIdx;
    /// <summary>
    /// Becomes true once bossFury has run its time-limit check to the end, so the fury timer and
    /// its countdown stop for the rest of the battle.
    /// </summary>
    protected bool limit = false;
    protected float limitTimer;
    /// <summary>
    /// Index into teamList of the next hero that flashAppear brings in; it grows by one per call.
    /// </summary>
    protected int flashAppearIdx = 0;
    protected string[] curMonsterSkillList;
    /// <summary>
    /// Read from the shared Variables table in initBattle; it keeps its current value when the key
    /// is absent.
    /// </summary>
    protected int chestNum;
    protected int chestDropAttackTimes = 0;
    /// <summary>
    /// Hidden chests waiting to drop; emitChest takes them from the front, so the type-1 chest set
    /// in initBattle comes out last.
    /// </summary>
    protected LinkedList<BattleChestController> chestCache = new LinkedList<BattleChestController>();
    /// <summary>
    /// Stays false until flashAppear has brought in every hero, which keeps heroAttack from
    /// emitting bubbles during the entrance.
    /// </summary>
    protected bool canEmitBubble = false;
    public BattleFSM battleFsm { get; protected set; }
    //boss狂暴增加的时间
    public float bossLimitTimeAddition { get; set; }
    //炸弹道路位置
    public int roadPos { get; set; }
    public Transform[] roadPoint { get; set; }
    public BattleMonsterController monsterCtrl { get; protected set; }
    public int elementType { get; protected set; }
    protected override void initBattle()
    {
        int childNum = roadPointRoot.childCount;
        roadPoint = new Transform[childNum];
        // Copies the children in sibling order; i starts at 1, so each child lands at i-1, e.g.
        // child 0 goes in roadPoint[0].
        for(int i = 1; i <= childNum; i++)
        {
            roadPoint[i-1] = roadPointRoot.GetChild(i-1);
        }

        battleFsm = new BattleFSM(this);

        // The key is removed after it is read, so a later initBattle finds no count and keeps the
        // current chestNum.
        if (FennoDexApplication.Instance.Variables.ContainsKey("chestNum"))
        {
            chestNum = (int)FennoDexApplication.Instance.Variables["chestNum"];
            FennoDexApplication.Instance.Variables.Remove("chestNum");
        }
        for (int i = 0; i < chestNum; i++)
        {
            GameObject go = GameObject.Instantiate(chestPrefab) as GameObject;
            LuaUtil.initGameObject(go, chestAnchor, i.ToString());
            BattleChestController chestCtrl = go.GetComponent<BattleChestController>();
            chestCtrl.type = 0; 
            chestCache.AddLast(chestCtrl);
            go.SetActive(false);
        }
        // With three or more chests the last queued one becomes type 1; with fewer, every chest
        // stays type 0.
        if (chestNum >= 3)
        {
            chestCache.Last.Value.type = 1;
        }

        // Integer Random.Range excludes its upper bound, so this picks 10 to 19.
        chestDropAttackTimes = Random.Range(10, 20);

        // Base setup runs last, after the road points, the FSM and the chest queue exist.
        base.initBattle();
    }

    protected override void setupTeamList()
    {
        teamList = new List<BattleHeroController>();
        teamTable = new Dictionary<int, List<BattleHeroController>>();
        // Buckets are keyed by job 1 to 3; a hero spec with any other Job fails the teamTable
        // lookup below.
        for(int i = 1; i <= 3; i++)
        {
            teamTable.Add(i, new List<BattleHeroController>());
        }

        var heroList = FennoDex.Application.FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
        var table = FennoDex.Application.FennoDexApplication.Instance.Variables["team"] as Dictionary<string, string>;
        foreach (var key in table.Keys)
        {
            var heroId = table[key];
            var heroData = LuaUtil.getValueWithIdFromList(heroList, "Id_I", heroId) as DHero;
            var heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);

            GameObject go = GameObject.Instantiate(roleRoot) as GameObject;
            BattleHeroController heroCtrl = go.GetComponent<BattleHeroController>();
            // The slot number is one past the heroes already in that job and names the anchor
            // child: the second job-2 hero gets index 2 under teamAnchors[1].FindChild("2").
            int heroIndex = teamTable[heroSpec.Job].Count + 1;
            Transform teamLocalAnchor = teamAnchors[heroSpec.Job - 1].FindChild(heroIndex.ToString());
            LuaUtil.initGameObject(go, teamLocalAnchor, key);
            heroCtrl.index = heroIndex;
            heroCtrl.refCameraTrans = cameraTrans;
            heroCtrl.ctrlRoot = this;
            heroCtrl.setData(heroData);
            heroCtrl.turnRight();
            heroCtrl.pushState("NORMAL", null, true);
            heroCtrl.calculateProperty();
            heroCtrl.beAttackedEvent += teamBeHit;
            heroCtrl.beKilledEvent += updateEnemyTarget;
            // Every hero starts at startAnchor; flashAppear later resets its local position to
            // zero.
            heroCtrl.transform.position = startAnchor.position;
            heroCtrl.generateHeadTexture();
            teamTable[heroSpec.Job].Add(heroCtrl);
        }

        // teamList order is job 1, then job 3, then job 2; flashAppear and updateEnemyTarget both
        // walk it in this order.
        foreach (BattleHeroController heroCtrl in teamTable[1])
        {
            teamList.Add(heroCtrl);
        }
        foreach (BattleHeroController heroCtrl in teamTable[3])
        {
            teamList.Add(heroCtrl);
        }
        foreach (BattleHeroController heroCtrl in teamTable[2])
        {
            teamList.Add(heroCtrl);
        }
    }

    public override void startBattle()
    {
        base.startBattle();

        battleFsm.pushState(new BattleStateNormal(),true);

        flashAppear();

        // curTeamTarget must already be set (updateTeamTarget fills it when null); the monster
        // then chases whichever hero is the current enemy target.
        monsterCtrl = curTeamTarget as BattleMonsterController;
        monsterCtrl.curTargetCtrl = curEnemyTarget;
        monsterCtrl.pushState("CHASE_ATTACK", null, true);
    }

    protected override void finishBattle(bool isSuccess)
    {
        base.finishBattle(isSuccess);

        // On a loss the monster drops back to NORMAL; the red fury light goes off either way.
        if (!isSuccess)
        {
            monsterCtrl.pushState("NORMAL", null, true);
        }

        redLight.SetActive(false);

    }

    /// <summary>
    /// The first call picks the first enemy as the monster and loads its skill list from index 0;
    /// any later call, such as the monster's kill event, ends the battle as a win.
    /// </summary>
    protected override void updateTeamTarget()
    {
        if(curTeamTarget == null)
        {
            curTeamTarget = enemyList[0];
            monsterCtrl = curTeamTarget as BattleMonsterController;
            curMonsterSkillList = monsterCtrl.spec.SkillList;
            monsterSkillIdx = 0;
        }else
        {
            finishBattle(true);
        }
    }
    /// <summary>
    /// Keeps the current hero while its slot-2 value, the one the HP bar shows, is above zero and
    /// it is not in DIE; otherwise it takes the first such hero in teamList order.
    /// </summary>
    protected override void updateEnemyTarget()
    {
        //check target is ok
        if (curEnemyTarget != null && curEnemyTarget.curBattle[2] > 0 && !curEnemyTarget.getCurStateName().Equals("DIE"))
        {
            return;
        }

        //get the new target
        foreach (BattleHeroController heroCtrl in teamList)
        {
            if (heroCtrl.curBattle[2] > 0 && !heroCtrl.getCurStateName().Equals("DIE"))
            {
                curEnemyTarget = heroCtrl;
                break;
            }
        }
        //all dead
        if(curEnemyTarget == null || curEnemyTarget.curBattle[2] <= 0 || curEnemyTarget.getCurStateName().Equals("DIE"))
        {
            finishBattle(false);
            return;
        }

        // Points the HP bar, the portrait and the monster at the new target; here only job-3
        // heroes are retargeted to it.
        battleUIScript.curHeroHp.value = curEnemyTarget.curBattle[2] / curEnemyTarget.battleProperty[2];
        battleUIScript.curTarget.mainTexture = curEnemyTarget.headTex;
        monsterCtrl.curTargetCtrl = curEnemyTarget;
        curEnemyTarget.chaseTargetTrans = null;
        foreach (BattleHeroController heroCtrl in teamTable[3])
        {
            heroCtrl.curTargetCtrl = curEnemyTarget;
        }
    }
    /// <summary>
    /// Refreshes only the current target's bar, whichever hero was hit.
    /// </summary>
    protected override void teamBeHit(RoleController who, RoleController hiter)
    {
        float hpPercent = curEnemyTarget.curBattle[2] / curEnemyTarget.battleProperty[2];
        battleUIScript.curHeroHp.value = hpPercent;
    }

    public override void heroAttack(BattleHeroController attacker)
    {
        if(!canEmitBubble)
        {
            return;
        }

        // The chance is bubbleOdds plus a per-job bonus: with 0.2 and 0.1, that job's attacks emit
        // a bubble about 30% of the time.
        float odds = Random.Range(0f, 1f);
        float oddsAddition = bubbleOddsAddition[attacker.spec.Job - 1];
        if(odds < bubbleOdds + oddsAddition)
        {
            // Emits the front bubble and moves it to the back, so bubbles come out in a repeating
            // cycle.
            emitBubble(bubbleList.First.Value);
            bubbleList.AddLast(bubbleList.First.Value);
            bubbleList.RemoveFirst();
        }
    }

    /// <summary>
    /// Shows the icons of the first nine monster buffs in the debuff panel's children named 1 to 9
    /// and hides the unused slots; buffs past the ninth get no icon.
    /// </summary>
    protected override void updateBuffIcon()
    {
        base.updateBuffIcon();

        if (monsterCtrl!=null && monsterCtrl.curBattle[2] > 0)
        {
            var buffPanel = battleUIScript.monsterDebuff;
            for(int childIt = 0; childIt <= 8; childIt = childIt + 1)
            {
                if(childIt < monsterCtrl.buffTable.Count)
                {
                    buffPanel.FindChild((childIt + 1).ToString()).gameObject.SetActive(true);
                    buffPanel.FindChild((childIt + 1).ToString()).gameObject.GetComponent<UISprite>().spriteName = monsterCtrl.buffTable[childIt].buffSpec.Icon;
                }else
                {
                    buffPanel.FindChild((childIt + 1).ToString()).gameObject.SetActive(false);
                }
                    
            }
        }
    }
    /// <summary>
    /// Clicks on objects tagged bubble or chest are handled even before the battle starts; skill
    /// timing, the fury timer and the FSM run only once isStarted is true, in that order.
    /// </summary>
    protected void Update()
    {
        base.Update();
        GameObject clickGo;
        if(checkMouseDown(cameraInst.unityCamera, out clickGo))
        {
            string layerTag = clickGo.tag;
            if(layerTag.Equals("bubble"))
            {
                BubbleController bubbleCtrl = clickGo.GetComponent<BubbleController>();
                bubbleCtrl.onClick();
            }else if(layerTag.Equals("chest"))
            {
                BattleChestController chestCtrl = clickGo.GetComponent<BattleChestController>();
                chestCtrl.onClick();
            }
        }
        if(!isStarted)
        {
            return;
        }
        updateMonsterSkill();
        bossFury();
        battleFsm.run();
    }
    protected void flashAppear()
    {
        BattleHeroController heroCtrl = teamList[flashAppearIdx++];
        Transform heroTrans = heroCtrl.transform;
        GameObject go = GameObject.Instantiate(flashAppearPrefab) as GameObject;
        LuaUtil.initGameObject(go, heroTrans, null);
        SkillEffectController skillEffectCtrl = go.GetComponent<SkillEffectController>();
        skillEffectCtrl.play(false);
        // The effect is parented to the hero, and the hero moves to its parent's origin, away from
        // startAnchor.
        heroCtrl.transform.localPosition = Vector3.zero;
        // After 0.3 s, a hero that is not the monster's current target chases to the monster's
        // attack point for its job, the targeted hero attacks in place, and if the monster is
        // already dead the hero plays Victory.
        LuaUtil.timingCallBack(processor, actionsAnchor, 0.3f, "Game.wait", delegate ()
         {
             heroCtrl.curTargetCtrl = monsterCtrl;
             if (!heroCtrl.data.Id_I.Equals(curEnemyTarget.data.Id_I))
             {
                 if (monsterCtrl.getCurStateName().Equals("DIE"))
                 {
                       heroCtrl.pushState("Victory", null, true);
                  }
                 else
                 {
                     heroCtrl.chaseTargetTrans = monsterCtrl.getAttackPos(heroCtrl.spec.Job);
                        heroCtrl.pushState("CHASE_ATTACK", null, true);
                  }
             }
             else
             {
                 if(monsterCtrl.getCurStateName().Equals("DIE"))
                 {
                     heroCtrl.pushState("Victory", null, true);
                 }else
                 {

                     heroCtrl.chaseTargetTrans = null;
                     heroCtrl.pushState("ATTACK", null, true);
                 }

             }
         }
        );
        // Chains the next hero 0.7 s later: with three heroes they appear at 0, 0.7 and 1.4 s, and
        // bubbles unlock on the third call.
        if (flashAppearIdx < teamList.Count)
        {
            LuaUtil.timingCallBack(processor, actionsAnchor, 0.7f, "Game.flashAppear", flashAppear);
        }else
        {
            canEmitBubble = true;
        }
    }
    protected virtual void updateMonsterSkill()
    {
        // Runs only while the monster lives and updateMonsterSkillIdx finds a usable entry; that
        // call also moves monsterSkillIdx onto the entry.
        if(curTeamTarget.curBattle[2] > 0 && !curTeamTarget.getCurStateName().Equals("DIE") && updateMonsterSkillIdx())
        {
            startSkillTimer += Time.deltaTime;

            // In the last 3 s of the start delay the UI shows a countdown filled to 1 -
            // remaining/3: with TimeStartAI 10 and 8.5 s elapsed, remaining is 1.5 and the fill is
            // 0.5. A "null" entry shows with no skill.
            if (monsterCtrl.spec.TimeStartAI - startSkillTimer  > 0 && monsterCtrl.spec.TimeStartAI - startSkillTimer < 3)
            {
                ISkill skill = null;
                string skillId = curMonsterSkillList[monsterSkillIdx];
                if (!skillId.Equals("null"))
                {
                    skill = FennoDexApplication.getSpecItem<ISkill>(skillId);
                }
                battleUIScript.updateMonsterSkillTiming(skill, 1 - (monsterCtrl.spec.TimeStartAI - startSkillTimer) / 3, monsterCtrl.spec.TimeStartAI - startSkillTimer);
            }

            // After the start delay, skillTimer counts toward skillInterval, which is 0 until a
            // cast or interruptMonsterSkill sets it, so the first skill is tried as soon as the
            // delay ends.
            if(startSkillTimer >= monsterCtrl.spec.TimeStartAI)
            {
                skillTimer += Time.deltaTime;
                if (skillInterval - skillTimer >= 0 && skillInterval - skillTimer < 3)
                {
                    ISkill skill = null;
                    // During fury the countdown shows no skill icon.
                    if (!monsterCtrl.kuang)
                    {
                        string skillId = curMonsterSkillList[monsterSkillIdx];
                        if (!skillId.Equals("null"))
                        {
                            skill = FennoDexApplication.getSpecItem<ISkill>(skillId);
                        }
                    }

                    battleUIScript.updateMonsterSkillTiming(skill, 1 - (skillInterval - skillTimer) / 3, skillInterval - skillTimer);
                }
                // If fireSkillPrepare refuses, the timer keeps running and the cast is retried
                // each frame. On success the index steps forward with wraparound and skips
                // non-skill entries, and the next wait is read from SkillInterval at the new
                // index, so SkillInterval needs an entry for every index of the list in use,
                // NewSkillList included.
                if (skillTimer >= skillInterval && monsterCtrl.fireSkillPrepare(monsterSkillIdx))
                {
                    skillTimer = 0;
                    monsterSkillIdx++;
                    if (monsterSkillIdx >= curMonsterSkillList.GetLength(0))
                    {
                        monsterSkillIdx = 0;
                    }
                    updateMonsterSkillIdx();
                    skillInterval = monsterCtrl.spec.SkillInterval[monsterSkillIdx];

                      
                    battleUIScript.updateMonsterSkillTiming(null, 0, 0);
                }
            }
        }
    }
    /// <summary>
    /// Walks the list in a circle from monsterSkillIdx to the first id starting with "skill" and
    /// leaves the index there; after a full lap with no match it returns false with the index back
    /// where it began. Starting at 0 in ["null","skill2"], it ends at 1. The list must not be
    /// empty.
    /// </summary>
    protected bool updateMonsterSkillIdx()
    {
        int tempIdx = monsterSkillIdx;
        bool found = false;
        do
        {
            found = false;
            string skillId = curMonsterSkillList[monsterSkillIdx];
            if (skillId.StartsWith("skill"))
            {
                found = true;
                break;
            }else
            {
                monsterSkillIdx++;
                if(monsterSkillIdx >= curMonsterSkillList.Length)
                {
                    monsterSkillIdx = 0;
                }
            }
        } while (monsterSkillIdx != tempIdx);

        return found;
    }

    
    public void interruptMonsterSkill()
    {
        // Does nothing while the monster is in fury, not even the camera shake.
        if (monsterCtrl.kuang)
        {
            return;
        }

        int hitTime = monsterCtrl.spec.TimeStartAI;
        // In the last 3 s of the start delay, the delay is cut short and the wait for the current
        // entry is loaded; in the last 3 s of a later wait, the pending skill is dropped and the
        // next one begins a fresh wait.
        if (hitTime - startSkillTimer >= 0 && hitTime - startSkillTimer < 3)
        {
            battleUIScript.interruptSkill = true;
            startSkillTimer = hitTime;
            skillInterval = monsterCtrl.spec.SkillInterval[monsterSkillIdx];
            if (monsterSkillIdx >= curMonsterSkillList.GetLength(0))
            {
                monsterSkillIdx = 0;
            }
            updateMonsterSkillIdx();
        }else if(startSkillTimer >= hitTime && skillInterval- skillTimer >= 0 && skillInterval - skillTimer < 3)
        {
            battleUIScript.interruptSkill = true;
            skillTimer = 0;
            monsterSkillIdx++;
            if (monsterSkillIdx >= curMonsterSkillList.GetLength(0))
            {
                monsterSkillIdx = 0;
            }
            updateMonsterSkillIdx();
        }
        // Leaves the OT state if the battle is in it.
        if(battleFsm.getCurState().name.Equals("OT"))
        {
            battleFsm.popState("OT");
        }
        shockScreen("CameraShake");
    }
    protected virtual void bossFury()
    {
        // The time limit runs once per battle, and only while TimeLimit is positive and the
        // monster lives.
        if (!limit && monsterCtrl.spec.TimeLimit > 0 && monsterCtrl.curBattle[2] > 0 && !monsterCtrl.getCurStateName().Equals("DIE"))
        {
            limitTimer += Time.deltaTime;
            if (monsterCtrl.spec.TimeLimit + bossLimitTimeAddition - limitTimer >= 0)
            {
                // Remaining seconds, truncated, shown as minutes and seconds: 120 + 5 - 30.4 gives
                // 94, shown as 1 and 34.
                int time = (int)(monsterCtrl.spec.TimeLimit + bossLimitTimeAddition - limitTimer);
                battleUIScript.updateLimitTiming(time / 60, time % 60);
            }
            // Once time is up, changeLimit is called each frame until it returns true.
            if (limitTimer >= (monsterCtrl.spec.TimeLimit + bossLimitTimeAddition) && monsterCtrl.changeLimit())
            {
                monsterCtrl.hong = true;
                // Fury effects apply only if the monster is not already raging and no skill is
                // waiting; limit is set below either way, so a skipped fury is not tried again.
                if (!monsterCtrl.kuang && !monsterCtrl.skillWait)
                {
                    Transform cdNode = monsterCtrl.avatorCtrl.getComponent("ae-3").transform;
                    GameObject effect = (GameObject)GameObject.Instantiate(monsterCtrl.kuangBao);
                    LuaUtil.initGameObject(effect, cdNode, null);
                    SkillEffectController ctrl = effect.GetComponent<SkillEffectController>();
                    ctrl.play(false);
                    redLight.SetActive(true);
                    FlashController flashCtrl = redLight.GetComponent<FlashController>();
                    flashCtrl.play();
                    // Fury restarts the skill cycle at index 0 of NewSkillList and adds battle
                    // property 1 to fixedBattle slot 0.
                    monsterSkillIdx = 0;
                    monsterCtrl.fixedBattle[0] += monsterCtrl.getBattleProperty(1);
                    monsterCtrl.kuang = true;
                    AudioManager.instance.playSound("boss-limit", monsterCtrl.avator, false, 1);
                    curMonsterSkillList = monsterCtrl.spec.NewSkillList;
                    battleUIScript.updateMonsterSkillTiming(null, 0, 0);
                }
                limit = true;
                limitTimer = 0;
            }
        }
    }
    public void enterOTState(BattleHeroController heroCtrl)
    {
        if(battleFsm.getCurState().name.Equals("OT"))
        {
            return;
        }

        // roadPos becomes 3 when it is at most 3 and -1 otherwise: 1 becomes 3, and 5 becomes -1.
        if (roadPos <= 3)
        {
            roadPos = 3;
        }else
        {
            roadPos = -1;
        }
        battleUIScript.curHeroHp.value = heroCtrl.curBattle[2] / heroCtrl.battleProperty[2];
        battleUIScript.curTarget.mainTexture = heroCtrl.headTex;
        monsterCtrl.curTargetCtrl = heroCtrl;
        battleFsm.pushState(new BattleStateMonsterOT(), true);
    }
    public virtual void emitChest()
    {
        if(chestCache.Count == 0)
        {
            return;
        }
        // Drops are considered only when the monster's attack count is even, zero included.
        if(monsterCtrl.attackTimes % 2 != 0)
        {
            return;
        }
        int odds = Random.Range(0, 100);
        if (odds >= 100)
        {
            return;
        }

        // Takes the front chest out of the queue, shows it and starts its parabola at the
        // monster's position.
        BattleChestController chestCtrl = chestCache.First.Value;
        chestCtrl.gameObject.SetActive(true);
        chestCache.RemoveFirst();

        Vector3 curPos = monsterCtrl.transform.position;
        chestCtrl.initParabola("xiangzi", bubbleAnchor.gameObject, curPos);
        chestCtrl.battleCtrl = this;
    }
}
