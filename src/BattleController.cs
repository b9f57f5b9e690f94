/*
 * Runs a battle scene as an abstract base. Start calls initBattle, which sets up cameras and the
 * battle UI, lets subclasses fill the team and enemy lists, and prepares the draw-order list and
 * the drop sequence. startBattle picks targets and then attaches the team's passive skill;
 * finishBattle raises a success or failure event once and resets the surviving heroes. Each frame,
 * Update refreshes the buff icons and LateUpdate re-sorts roles by height to set their depth.
 * Bubbles are pooled: emitBubble reuses objects that destroyDropObject parks in bubbleCache.
 * Pausing nests through a counter that drives Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FennoDex.Scene;
using FennoDex.Controller;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Log;
using FennoDex.UI;
using FennoDex.Resource;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Util;
using FennoDex.Event;

/// <summary>
/// 战斗控制器.
/// </summary>
public abstract class BattleController : SceneController
{
    public BattleType battleType;

    // 队员列表
    public List<BattleHeroController> teamList { get; protected set; }

    // 怪物列表
    public List<RoleController> enemyList { get; protected set; }

    // 队员分组列表
    public Dictionary<int, List<BattleHeroController>> teamTable { get; protected set; }
    // teamTable keys (hero Job) by place: job 2 carries the skill balls, job 3 not (see PauseGameDelegate)
    public enum BirthPos { DOWNLEFT = 2, DOWNMIDDLE = 3 }

    // 怪物分组列表
    public Dictionary<int, List<BattleHeroController>> enemyTable { get; protected set; }

    // 战斗界面控制器
    public UIBattleController battleUIScript { get; protected set; }

    // 队员的目标
    public RoleController curTeamTarget { get; protected set; }

    // 怪物的目标
    public BattleHeroController curEnemyTarget { get; protected set; }

    public GameObject bkCameraObject;
    public Animator cameraAnim;
    public AudioSource myAudioSource;

    // 队员出现的根节点
    public GameObject roleRoot;

    // 怪物出现的根节点
    public GameObject enemyRoot;
    public Transform[] teamAnchors;
    public GameObject blackMask;

    // 英雄可移动的范围
    public Rect heroMoveRect { get; protected set; }

    public long battleStartTime { get; protected set; }
    public long battleEndTime { get; protected set; }

    public GameObject bubblePrefab;
    public Transform bubbleAnchor;

    // 战斗是否已经开始
    public bool isStarted { get; protected set; }

    public GameObject skillLight;

    protected BattleCameraController cameraInst;

    /// <summary>
    /// Number of pause(true) calls not yet matched by a pause(false); it never goes below zero.
    /// </summary>
    protected int pauseCounter;

    // 战斗是否处于暂停
    public bool isPause { get { return pauseCounter > 0; } }

    public bool canPause { get; set; }

    public bool isAuto { get; set; }

    //战斗过程触发掉落随机数表
    protected float bubbleOdds = 0.3f;

    //战斗过程掉落所增加的幸运
    public float[] bubbleOddsAddition { get; set; }

    protected FennoDex.Action.ActionProcessor processor;

    /// <summary>
    /// Sequence of job numbers built by generateBubbleList. It always holds exactly 100 entries,
    /// one per loop pass.
    /// </summary>
    protected LinkedList<int> bubbleList;

    /// <summary>
    /// Pool of hidden bubbles. It is created on the first emitBubble and refilled by
    /// destroyDropObject.
    /// </summary>
    protected LinkedList<BubbleController> bubbleCache;

    public Transform actionsAnchor;

    protected void Start()
    {
        initBattle();
    }

    public int getHeroLiveNum(int jobType) {
        int liveNum = 0;
        // Counts heroes in one job group whose curBattle[2] is above zero and whose state is not
        // DIE. teamTable must already hold the jobType key, or the lookup throws.
        foreach (BattleHeroController heroCtrl in this.teamTable[jobType]) {
            if (heroCtrl.curBattle [2] > 0 && !heroCtrl.getCurStateName ().Equals ("DIE")) {
                liveNum++;
            }
        }
        return liveNum;
    }
    
    // 存储控制器的列表
    protected List<RoleController> allRoleList;
    
    protected virtual void initBattle()
    {
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables,"BattleRoot", gameObject);
        // Publishes this object as BattleRoot in the shared variables and registers the scene with
        // the UI manager before anything else is built.
        processor = gameObject.GetComponent<FennoDex.Action.ActionProcessor>();
        UIManager.Instance.curSceneCtrl = this;

        // The main camera is initialised first because the viewport-to-world conversion below
        // relies on it.
        this.cameraInst = cameraObject.GetComponent<BattleCameraController>();
        this.cameraInst.init();

		(bkCameraObject.GetComponent<BattleCameraController> ()).initBK ();

        // init ui
        Transform uiAttachNode = UIManager.Instance.uiMainAttach;
        GameObject uiObj = UINode.create("Battle", "UIBattle", uiAttachNode);
		LuaUtil.initGameObject (uiObj, uiAttachNode, "BattleUI");
        battleUIScript = uiObj.GetComponent<UIBattleController>();

        // Subclasses fill teamList, enemyList and the tables here. The UI init, the order list and
        // generateBubbleList below all read what these calls produce, so they must run first.
        setupTeamList();
        setupEnemyList();
        battleUIScript.init(null);

        // make order list
        allRoleList = new List<RoleController>();
        // Heroes come first, then enemies; LateUpdate re-sorts this list every frame anyway.
        foreach (BattleHeroController heroCtrl in teamList) {
            allRoleList.Add(heroCtrl);
        }
        foreach (RoleController enemyCtrl in enemyList) {
            allRoleList.Add(enemyCtrl);
        }

        // The move area spans viewport x 0.1 to 0.9 and y 0.2 to 0.5. The Rect starts at the
        // bottom-left corner (topLeft.x, bottomRight.y), with width bottomRight.x minus topLeft.x
        // and height topLeft.y minus bottomRight.y.
        Vector3 topLeft = cameraObject.GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.1f, 0.5f, 0));
        Vector3 bottomRight = cameraObject.GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.9f, 0.2f, 0));
        heroMoveRect = new Rect(topLeft.x, bottomRight.y, bottomRight.x - topLeft.x, topLeft.y - bottomRight.y);
        // In the editor only, the rectangle's four edges are drawn in green for 100 seconds.
        if (Application.isEditor) {
            Debug.DrawLine(new Vector3(topLeft.x, bottomRight.y, 0), new Vector3(bottomRight.x, bottomRight.y, 0), Color.green, 100);
            Debug.DrawLine(new Vector3(topLeft.x, bottomRight.y, 0), new Vector3(topLeft.x, topLeft.y, 0), Color.green, 100);
            Debug.DrawLine(new Vector3(topLeft.x, topLeft.y, 0), new Vector3(bottomRight.x, topLeft.y, 0), Color.green, 100);
            Debug.DrawLine(new Vector3(bottomRight.x, bottomRight.y, 0), new Vector3(bottomRight.x, topLeft.y, 0), Color.green, 100);
        }

        bubbleList = generateBubbleList(teamList);
        // Starts with three zeroed entries.
        bubbleOddsAddition = new float[3];

		// play backMusic
		AudioManager.instance.playMusic ("backGroundMusic",0.5f);
	}
    
    protected virtual void setupTeamList()
    {
    }
    
    protected virtual void setupEnemyList()
    {
    }
    
    #region 战斗过程控制
    
    // 开始战斗
    public virtual void startBattle()
    {
        // Records the start time, then picks targets before attachPassiveSkill. Target type 1
        // there reads curEnemyTarget, so that target must already be set.
        isStarted = true;
        battleStartTime = FennoDexApplication.Instance.getGlobalTime();
        
        updateTeamTarget();
        updateEnemyTarget();
        
        // 附加战斗开始BUFF
        attachPassiveSkill();
    }
    
    // 战斗结束
    protected virtual void finishBattle(bool isSuccess)
    {
        // Only the first call after startBattle has any effect, so repeat calls raise no second
        // event.
        if (!isStarted) {
            return;
        }
        isStarted = false;
        battleEndTime = FennoDexApplication.Instance.getGlobalTime();
        // Both outcomes push a game event with a delay of 3 and an isSuccessed flag. Only the
        // event name differs.
        if (isSuccess) {
            GameEvent evt = LuaUtil.createGameEvent("Game.CombatSuccessed");
            evt.Param.Add("delay", 3);
            evt.Param.Add("isSuccessed", true);
            EventManager.Instance.pushEventAndExcute(evt, this.gameObject);
        } else {
            GameEvent evt = LuaUtil.createGameEvent("Game.CombatFailed");
            evt.Param.Add("delay", 3);
            evt.Param.Add("isSuccessed", false);
            EventManager.Instance.pushEventAndExcute(evt, this.gameObject);
        }
        
        //清除未处理的队员状态
        foreach (BattleHeroController heroCtrl in teamList) {
            // Surviving heroes lose their queued states and get one new state: Victory on success,
            // NORMAL on failure. Dead heroes are left as they are.
            if (heroCtrl.curBattle[2] > 0 && !heroCtrl.getCurStateName().Equals("DIE")){
                heroCtrl.clearState();
                if (isSuccess) {
                    heroCtrl.pushState("Victory", null, true);
                } else {
                    heroCtrl.pushState("NORMAL", null, true);
                }
            }
        }
    }
    #endregion
    
    #region 战斗过程
    // 获取英雄的目标
    protected virtual void updateTeamTarget() {}
    
    // 获取怪物的目标
    protected virtual void updateEnemyTarget() {}
    
    // 队员被攻击
    protected virtual void teamBeHit(RoleController who, RoleController hiter) { }
	
	// 怪物 被攻击
	protected virtual void enemyBeHit(RoleController who, RoleController hiter) { 
		// Sets the monster bar to the team target's curBattle[2] divided by its battleProperty[2].
		battleUIScript.monsterHp.value = curTeamTarget.curBattle [2] / curTeamTarget.battleProperty [2];
	}
    #endregion
    
    // 英雄攻击
    public virtual void heroAttack(BattleHeroController attacker) {}
    
    protected void OnDestroy() {
		// Puts time back to normal so that destroying the scene while paused does not leave the
		// game frozen.
		Time.timeScale = 1f;
        if (battleUIScript!=null) {
            DestroyImmediate(battleUIScript.gameObject);
        }

        base.OnDestroy();
    }
    
    #region 附加技能或 BUFF
    protected void attachPassiveSkill() {
        // 附加技能
        if (FennoDexApplication.Instance.Variables.ContainsKey("teamSkill")) {
            // When teamSkill is present, teamSkillLv is also read and cast to int, so both must
            // have been stored together.
            string specId = (string)FennoDexApplication.Instance.Variables["teamSkill"];
            int level = (int)FennoDexApplication.Instance.Variables["teamSkillLv"];
            ISkill sSkill = FennoDexApplication.getSpecItem<ISkill>(specId);
            
            //作用目标
            int targetType = sSkill.Target;
            List<RoleController> target = new List<RoleController>();
            // Target types map as follows: 1 is curEnemyTarget, 3, 4 and 5 are job groups 1, 2 and
            // 3, 6 is the whole team, and 7 is one random member. Any other value leaves the list
            // empty and attaches nothing.
            if (targetType == 1)
            {
                target.Add(curEnemyTarget);
            }
            else if (targetType == 3)
            {
                foreach (BattleHeroController ro in teamTable[1])
                {
                    target.Add(ro);
                }
            }
            else if (targetType == 4)
            {
                foreach (BattleHeroController ro in teamTable[2])
                {
                    target.Add(ro);
                }
            }
            else if (targetType == 5)
            {
                foreach (BattleHeroController ro in teamTable[3])
                {
                    target.Add(ro);
                }
            }
            else if (targetType == 6)
            {
                foreach (BattleHeroController ro in teamList)
                {
                    target.Add(ro);
                }
            }
            else if (targetType == 7) {
                // The integer Random.Range excludes its upper bound, so any index from 0 to
                // Count-1 can be picked.
                target.Add(teamList[Random.Range(0, teamList.Count)]);
            }
            
            foreach (RoleController ro in target) {
                foreach (string unitBuffSpecId in sSkill.BuffList) {
                    // Buff ids written as the text "null" are skipped. Each remaining buff is
                    // attached at the skill level, with the role itself passed again as the third
                    // argument.
                    if (!unitBuffSpecId.Equals("null")) {
                        IBuff buffSpec = FennoDexApplication.getSpecItem<IBuff>(unitBuffSpecId);
                        ro.attachBuff(buffSpec, level, ro);
                    }
                }
            }
        }
    }
    #endregion
    
    #region 生成和操作投掷物
    /// <summary>
    /// Returns a sequence of 100 job numbers whose mix follows the team's job ratio. It discourages
    /// long runs of the same job. teamTable must hold keys 1, 2 and 3.
    /// </summary>
    protected LinkedList<int> generateBubbleList(IList heroList) {
        LinkedList<int> betList = new LinkedList<int>();
        Dictionary<int, int> occuTab = new Dictionary<int, int>();
        int num = heroList.Count;
        int strenNum = 0;
        int agilNum = 0;
        int intellNum = 0;
        if (num > 0) {
            // Shares are percentages rounded up. For three heroes, one per job, this gives
            // strength 34 and agility 34, and intellect takes the remaining 32.
            strenNum = Mathf.CeilToInt(this.teamTable[1].Count * 100f / num);
            agilNum = Mathf.CeilToInt(this.teamTable[2].Count * 100f / num);
            // Intellect gets whatever is left of 100, and only if group 3 has members. When
            // rounding pushes the total past 100, the remainder is negative and the job is left
            // out of occuTab.
            intellNum = (100 - strenNum - agilNum) * (this.teamTable[3].Count > 0 ? 1 : 0);
        }
        if (strenNum > 0) {
            occuTab.Add(1, strenNum);
        }
        if (agilNum > 0) {
            occuTab.Add(2, agilNum);
        }
        if (intellNum > 0) {
            occuTab.Add(3, intellNum);
        }
        int perSlot = 0;
        // randOdds holds the current odds per job at index job-1. It starts from the base shares
        // and shifts after every draw.
        int[] randOdds = new int[3];
        foreach (int k in occuTab.Keys) {
            randOdds[k - 1] = occuTab[k];
        }
        for (int i = 0; i < 100; i++) {
            // With only one job present, every entry is that job and no random draws are made.
            if (occuTab.Count == 1) {
                foreach (int k in occuTab.Keys) {
                    betList.AddLast(k);
                }
            } else {
                // The draw is 1 to 100. Values up to randOdds[0] give job 1, values up to
                // randOdds[0]+randOdds[1] give job 2, and everything above gives job 3.
                int rand = Random.Range(1, 100 + 1);
                int hit = 0;
                if (0 < rand && rand <= randOdds[0]) {
                    hit = 1;
                } else if (randOdds[0] < rand && rand <= randOdds[0] + randOdds[1]) {
                    hit = 2;
                } else {
                    hit = 3;
                }
                // On the first draw perSlot is set to the hit, so the first draw also counts as a
                // repeat below.
                if (perSlot == 0) {
                    perSlot = hit;
                }
                foreach (int k in occuTab.Keys) {
                    // After a repeat, the job just drawn loses 10 and each other job gains
                    // 10/(Count-1) in integer division: 5 each with three jobs, 10 with two. With
                    // 40/40/20, drawing job 1 twice gives 30/45/25 and then 20/50/30.
                    if (perSlot == hit) {
                        if (k == hit) {
                            randOdds[k - 1] = randOdds[k - 1] - 10;
                        } else {
                            randOdds[k - 1] = randOdds[k - 1] + 10 / (occuTab.Count - 1);
                        }
                    } else {
                        // When the job changes, every job's odds return to its base share.
                        randOdds[k - 1] = occuTab[k];
                    }
                }
                perSlot = hit;
                betList.AddLast(hit);
            }
        }
        return betList;
    }
    
    // 弹出投放物
    protected BubbleController emitBubble(int bubbleType) {
        BubbleController betObj = null;
        if (bubbleCache == null) {
            bubbleCache = new LinkedList<BubbleController>();
        }
        // A new bubble is made from the prefab only when the pool is empty. Otherwise the oldest
        // pooled bubble is reactivated and taken out of the pool.
        if (bubbleCache.Count == 0) {
            GameObject bubble = (GameObject)GameObject.Instantiate(bubblePrefab);
			LuaUtil.initGameObject(bubble,bubbleAnchor,null);
            betObj = bubble.GetComponent<BubbleController>();
        } else {
            betObj = bubbleCache.First.Value;
            betObj.gameObject.SetActive(true);
            bubbleCache.RemoveFirst();
        }
        // Every bubble starts its parabola at the team target's position. Its sprite name is a
        // fixed prefix followed by bubbleType.
        Vector3 startPos = curTeamTarget.transform.position;
        betObj.initParabola("qipao" + bubbleType, bubbleAnchor.gameObject, startPos);
        betObj.colorType = bubbleType;
        betObj.battleCtrl = this;
        return betObj;
    }
    
    // 插入投放物
    public virtual void insertBubble(int type, int num) {}
    
    //回收掉落物
    public void destroyDropObject(DropObjectController ctrl)
    {
        // Every drop is reset. Bubbles are hidden and returned to the pool for emitBubble, while
        // chests are only hidden.
        ctrl.reset();
        if (ctrl is BubbleController) {
            ctrl.gameObject.SetActive(false);
            bubbleCache.AddLast(ctrl as BubbleController);
        }
        if (ctrl is BattleChestController) {
            ctrl.gameObject.SetActive(false);
        }
    }
    #endregion

    // 发射技能
    public virtual bool fireSkill(HeroController heroCtrl)
    {
        return true;
    }
    
    // 自动发射技能
    public virtual bool autoFireSkill(BattleHeroController heroCtrl) {
        // Works only in auto mode and only for non-enemy heroes whose skill item reports it can
        // fire.
        if (!isAuto) {
            return false;
        }
        if (!heroCtrl.isEnemy) {
            if (heroCtrl.skillItemCtrl != null && heroCtrl.skillItemCtrl.canFireSkill()) {
                // Sends OnClick to the skill item, so auto-fire takes the same path as a player
                // tap.
                heroCtrl.skillItemCtrl.gameObject.SendMessage("OnClick");
                return true;
            }
        }
        return false;
    }

    // 暂停战斗
    public void pause(bool pauseOrNot)
    {
        // Calls nest: two pause(true) calls need two pause(false) calls before time resumes.
        // Surplus resumes are clamped at zero.
        if (pauseOrNot) {
            this.pauseCounter++;
        } else {
            this.pauseCounter--;
            if (this.pauseCounter < 0) {
                this.pauseCounter = 0;
            }
        }
        if (isPause) {
            Time.timeScale = 0;
			blackMask.gameObject.SetActive (true);
        } else {
            Time.timeScale = 1;
			blackMask.gameObject.SetActive (false);
			// On resume, every team and enemy role has backGround called.
			foreach (RoleController heroCtrl in this.teamList) {
				heroCtrl.backGround();
			}
			foreach(RoleController heroCtrl in this.enemyList) {
				heroCtrl.backGround ();
			}
        }
    }

    //Buff列表在底部ui显示
    protected virtual void updateBuffIcon(){
        if (!this.isStarted) {
            return;
        }
        // For each job group 1 to 3, the icon row heroBuffIcons[job-1] is filled from that group's
        // first living hero.
        for (int i = 1; i <= 3; i++) {
            foreach (BattleHeroController teamCtrl in this.teamTable[i]) {
                if (teamCtrl.curBattle[2] > 0 && !teamCtrl.getCurStateName().Equals("DIE")) {
                    for (int m = 0; m <= 4; m++)
                    {
                        // Each row has five slots, named 1 to 5. Slot m shows the icon of buff m
                        // if that buff exists and is hidden otherwise, so buffs past the fifth are
                        // not shown.
                        GameObject buffIconSlot = this.battleUIScript.heroBuffIcons[i-1].FindChild((m + 1).ToString()).gameObject;
                        if (m < teamCtrl.buffTable.Count)
                        {
                            buffIconSlot.SetActive(true);
                            buffIconSlot.GetComponent<UISprite>().spriteName = teamCtrl.buffTable[m].buffSpec.Icon;
                        }
                        else {
                            buffIconSlot.SetActive(false);
                        }
                    }
                    // Stops after the first living hero. If a group has no living hero, its row
                    // keeps its old icons.
                    break;
                }
            }
        }
    }

    protected void Update()
    {
        NewbFSM.instance.run();
        updateBuffIcon();
    }

    protected void LateUpdate()
    {
        // Skips depth sorting before the battle starts, after it ends, and when there are no
        // roles.
        if (!isStarted || allRoleList.Count == 0) {
            return;
        }
        // Bubble sort by y, highest first, done in place on allRoleList every frame.
        for (int i = 0; i < allRoleList.Count - 1; i++) {
            for (int j = 0; j < allRoleList.Count - 1 - i; j++) {
                if (allRoleList[j].transform.position.y < allRoleList[j + 1].transform.position.y) {
                    RoleController temp = allRoleList[j + 1];
                    allRoleList[j + 1] = allRoleList[j];
                    allRoleList[j] = temp;
                }
            }
        }
        // Depth is -20 times the sort position. With three roles, the highest gets -20, the next
        // -40 and the lowest -60. Foreground roles are pushed a further 600 lower, to -620 and so
        // on.
        int order = 1;
        foreach (RoleController roleCtrl in allRoleList) {
            Vector2 pos = roleCtrl.transform.position;
            if (roleCtrl.isForeGround) {
                roleCtrl.transform.position = new Vector3(pos.x, pos.y, -600f - order * 20);
            } else {
                roleCtrl.transform.position = new Vector3(pos.x, pos.y, -order * 20);
            }
            order++;
        }
    }

    #region 战场抖动控制
    public void shockScreen(string animName = "CameraShake")
    {
        if (cameraAnim == null)
        {
            // If no Animator was assigned, the one on this object is fetched once and kept.
            cameraAnim = GetComponent<Animator>();
        }
        cameraAnim.Play(animName);
    }
    #endregion
    public override void blurScreen(RenderTexture rt)
    {
        // Both the main camera and the background camera render into the given texture until
        // clearBlur sets their targets back to null, which renders to the screen again.
        cameraObject.GetComponent<Camera>().targetTexture = rt;
  		bkCameraObject.GetComponent<Camera>().targetTexture = rt;

    }
    public override void clearBlur()
    {
       cameraObject.GetComponent<Camera>().targetTexture = null;
  		bkCameraObject.GetComponent<Camera>().targetTexture = null;
    }
}
