/*
 * Shows one map level: its state markers, name, boss monster and HP bar. initLevelItem stores the
 * level record and its spec, clears the old HP bar and rebuilds the monster. It then hides every
 * state marker through onUnload and lets onReload pick the markers for the current lock and finish
 * state. The monster must exist before that last step, because the locked and unfinished branches
 * read monsterCtrl. Clicking an unlocked level stores it as current_level and requests the combat
 * popup.
 */
using System;
using System.Collections;
using UnityEngine;
using FennoDex.Cache;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Resource;
using FennoDex.Network;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using com.model.bean.game.spec;
using com.model.thrift.game;
using Thrift.Protocol;

public class WorldLevelItemController : LevelItemController
{
    public GameObject bigLevelLockedState;
    public GameObject bigLevelUnlockedState;
    public GameObject bigLevelFinishedState;
    public GameObject smallLevelLockedState;
    public GameObject smallLevelUnlockedState;
    public GameObject smallLevelFinishedState;

    public GameObject monsterHpBar;
    public Transform monsterHpBarAnchor;

    public TextMesh levelName;
    public GameObject tombstone;

    private GameObject monster;
    private UIMonsterController monsterCtrl;

    public ILevel levelSpec { get; private set; }
    public DLevel levelData { get; private set; }

    public override void initLevelItem(TBase levelData, Transform cameraTrans)
    {
        this.levelData = levelData as DLevel;
        // The spec is looked up by RefId. refCameraTrans is stored before initMonster, which hands
        // it to the monster controller.
        levelSpec = FennoDexApplication.getSpecItem<ILevel>(this.levelData.RefId);
        refCameraTrans = cameraTrans;
        //	clean hpbar
        if(monsterHpBarAnchor.childCount != 0)
        {
            // Only the first child is destroyed, matching the single bar that initLevelState
            // instantiates.
            Destroy(monsterHpBarAnchor.GetChild(0).gameObject);
        }
        initMonster();
        onUnload();
        onReload();
    }

    private void initMonster()
    {
        if (monster != null)
        {
            DestroyImmediate(monster);
        }
        // Type 0 uses the small state markers and gets no monster; any previous monster is already
        // destroyed before this return.
        if (levelSpec.Type == 0)
            return;
        // Thumb is a 1-based index into BossList: Thumb 2 picks the second boss.
        IMonster monsterSpec = FennoDexApplication.getSpecItem<IMonster>(levelSpec.BossList[levelSpec.Thumb - 1]);

        monster = (GameObject)Instantiate(monsterPrefab);
        LuaUtil.initGameObject(monster, monsterAnchor, monsterSpec.Id);
        monsterCtrl = monster.GetComponent<UIMonsterController>();
        monsterCtrl.refCameraTrans = refCameraTrans;
        monsterCtrl.setData(monsterSpec);
        monsterCtrl.setBaseAnimation("idle", 1f);
        // Volume 2, 3 and 4 shrink the monster to 0.8, 0.75 and 0.7; any other value keeps the
        // prefab scale.
        if (monsterSpec.Volume == 2)
        {
            monsterCtrl.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        }
        if (monsterSpec.Volume == 3)
        {
            monsterCtrl.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
        }
        if (monsterSpec.Volume == 4)
        {
            monsterCtrl.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        }
    }

    private void initLevelState()
    {
        bigLevelFinishedState.SetActive(false);


        string id = levelSpec.Id;
        string[] str = id.Split('-');
        // Dash-separated parts 1 and 2 form the label, so "x-3-5" shows "3-5". An Id with fewer
        // than three parts throws here.
        levelName.text = str[1] + "-" + str[2];


        // LockState 0 is locked and 1 is unlocked; any other value leaves every marker hidden.
        if (levelData.LockState == 0)
        {
            //  locked
            if (levelSpec.Type == 0)
            {
                smallLevelLockedState.SetActive(true);
            }
            else
            {
                // A locked boss is drawn in black with no tombstone.
                monsterCtrl.avatorColor = Color.black;
                tombstone.SetActive(false);
                bigLevelLockedState.SetActive(true);
            }
        }
        else if (levelData.LockState == 1)
        {
            //  unlocked
            if (levelSpec.Type == 0)
            {
                if (levelData.FinishTimes == 0)
                {
                    smallLevelUnlockedState.SetActive(true);
                }
                else
                {
                    smallLevelFinishedState.SetActive(true);
                }
            }
            else
            {
                if (levelData.FinishTimes == 0)
                {
                    bigLevelUnlockedState.SetActive(true);
                    tombstone.SetActive(false);
                    DCity city = FennoDexApplication.Instance.Variables["DCity"] as DCity;

                    GameObject bar = (GameObject)Instantiate(monsterHpBar);
                    tk2dUIProgressBar progress = bar.GetComponentInChildren<tk2dUIProgressBar>();
                    TextMesh tMesh = bar.GetComponentInChildren<TextMesh>();
                    LuaUtil.initGameObject(bar, monsterHpBarAnchor, null);
                    // MonsterHpMap holds the remaining fraction per monster Id, with
                    // BattleProperty[2] as the full value. A fraction of 0.5 against 1000 shows
                    // 500/1000, with the product truncated by the int cast. A monster missing from
                    // the map shows full.
                    if (city.MonsterHpMap != null && city.MonsterHpMap.ContainsKey(monsterCtrl.spec.Id))
                    {
                        progress.Value = (float)city.MonsterHpMap[monsterCtrl.spec.Id];
                        int curHp = (int)(monsterCtrl.spec.BattleProperty[2] * progress.Value);
                        tMesh.text = curHp.ToString() + "/" + monsterCtrl.spec.BattleProperty[2].ToString();
                    }
                    else
                    {
                        progress.Value = 1f;
                        tMesh.text = monsterCtrl.spec.BattleProperty[2].ToString() + "/" + monsterCtrl.spec.BattleProperty[2].ToString();
                    }
                }
                else
                {
                    // A finished boss level shows the tombstone, and its monster object is
                    // removed.
                    bigLevelFinishedState.SetActive(true);
                    tombstone.SetActive(true);
                    if(monster != null)
                    {
                        DestroyImmediate(monster);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only unlocked levels open the combat popup.
    /// </summary>
    public override void onClick()
    {
        if (levelData.LockState == 0)
            return;

        IList levelList = FennoDexApplication.Instance.Variables["WorldLevelList"] as IList;
        // current_level receives the record from the shared WorldLevelList found by Id_I, not this
        // item's own copy.
        DLevel pLevelData = LuaUtil.getValueWithIdFromList(levelList, "Id_I", levelData.Id_I) as DLevel;
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "current_level", pLevelData);


        GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
        evt.Param.Add("uiName", "UICombatLevels");
        evt.Param.Add("bundleName", "World");
        EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);
    }

    protected override void onReload()
    {
        initLevelState();
        // Loaded is set only after the markers are applied; onUnload clears it after hiding all
        // six.
        base.Loaded = true;
    }

    protected override void onUnload()
    {
        bigLevelLockedState.SetActive(false);
        bigLevelUnlockedState.SetActive(false);
        bigLevelFinishedState.SetActive(false);
        smallLevelLockedState.SetActive(false);
        smallLevelUnlockedState.SetActive(false);
        smallLevelFinishedState.SetActive(false);
        base.Loaded = false;
    }
}
