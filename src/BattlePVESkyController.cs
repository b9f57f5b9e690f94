/*
 * Sets up a sky-island battle: "current_level" holds the island data, whose spec names both the
 * level to use and the single monster to fight. initBattle takes the bubble odds, element and
 * background from that level spec, then runs the base setup. setupEnemyList spawns the one
 * monster, wires its hit and kill events and shows its name.
 */
using UnityEngine;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Application;
using System.Collections.Generic;
using FennoDex.Resource;
using FennoDex.Util;

public class BattlePVESkyController : BattlePVEController
{
    public ISkyland skyLevelInfo { get; protected set; }
    public ILevel levelSpec { get; protected set; }
    public DSkyland levelData { get; protected set; }
    protected override void initBattle()
    {
        levelData = FennoDexApplication.Instance.Variables["current_level"] as DSkyland;
        string levelId = levelData.RefId;
        skyLevelInfo = FennoDexApplication.getSpecItem<ISkyland>(levelId);
        levelSpec = FennoDexApplication.getSpecItem<ILevel>(skyLevelInfo.LevelId);
        bubbleOdds = levelSpec.BubbleProbability;
        elementType = levelSpec.Elemnent;
        UnityEngine.Object background = ResourceManager.Instance.loadFromBundle(levelSpec.Background, levelSpec.Background + ".prefab");
        GameObject go = GameObject.Instantiate(background) as GameObject;
        LuaUtil.initGameObject(go, transform, null);

        base.initBattle();
    }

    protected override void setupEnemyList()
    {
        enemyList = new List<RoleController>();
        
            // Unlike the boss-list setup, there is a single monster and it is left active.
            IMonster monsterSpec = FennoDexApplication.getSpecItem<IMonster>(skyLevelInfo.MonsterId);
            GameObject go = GameObject.Instantiate(enemyRoot) as GameObject;
            LuaUtil.initGameObject(go, monsterAnchor, null);
            BattleMonsterController monsterCtrl = go.GetComponent<BattleMonsterController>();
            monsterCtrl.refCameraTrans = cameraTrans;
            monsterCtrl.ctrlRoot = this;
            monsterCtrl.setData(monsterSpec);
            monsterCtrl.pushState("NORMAL", null, true);
            monsterCtrl.beAttackedEvent += enemyBeHit;
            monsterCtrl.beKilledEvent += updateTeamTarget;
            enemyList.Add(monsterCtrl);
            var stringInfo = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
            battleUIScript.monstername.text = JsonUtil.getString(stringInfo, "ui.monster.name." + monsterSpec.Id);
    }
}
