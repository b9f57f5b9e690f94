/*
 * Sets up a level battle from the "current_level" entry without saved hero data; the level spec
 * gives the bubble odds, element type, background prefab and boss list. initBattle loads the spec
 * and background, runs the base setup, seeds bubbles, then starts the battle itself and switches
 * to auto mode. setupTeamList builds each hero's data from its spec alone, and setupEnemyList
 * spawns each valid listed boss, hidden except the first.
 */
using UnityEngine;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Resource;
using System.Collections.Generic;
using FennoDex.Util;

public class BattlePVENewbController : BattlePVEController
{
    public ILevel levelSpec { get; protected set; }
    public DLevel levelData { get; protected set; }
    /// <summary>
    /// levelSpec is filled here before base.initBattle; setupEnemyList reads its BossList.
    /// </summary>
    protected override void initBattle()
    {
        if (UIMainController.Instance!=null)
        {
            UIMainController.Instance.gameObject.SetActive(false);
        }

        levelData = FennoDexApplication.Instance.Variables["current_level"] as DLevel;
        string levelId = levelData.RefId;
        levelSpec = FennoDexApplication.getSpecItem<ILevel>(levelId);
        bubbleOdds = levelSpec.BubbleProbability;
        elementType = levelSpec.Elemnent;
        Object background = ResourceManager.Instance.loadFromBundle(levelSpec.Background, levelSpec.Background + ".prefab");
        GameObject go = GameObject.Instantiate(background) as GameObject;
        LuaUtil.initGameObject(go, transform, null);

        base.initBattle();
        battleUIScript.hideReady();

        insertBubble(1, 5);
        insertBubble(2, 5);
        insertBubble(3, 5);

        // The battle starts here with no ready step; isAuto and the limit text are set just after.
        startBattle();

        isAuto = true;
        battleUIScript.limitTiming.text = "- -";
    }
    /// <summary>
    /// Places and orders heroes like the base, but each DHero comes from its spec: level 1, the
    /// spec's star, one equip per non-"null" equip id, 12000 per battle property, five zero element
    /// buffs and zero extend buffs.
    /// </summary>
    protected override void setupTeamList()
    {
        teamList = new List<BattleHeroController>();
        teamTable = new Dictionary<int, List<BattleHeroController>>();
        for (int i = 1; i <= 3; i++)
        {
            teamTable.Add(i, new List<BattleHeroController>());
        }
        var table = FennoDexApplication.Instance.Variables["team"] as Dictionary<string, string>;
        foreach (var key in table.Keys)
        {
            var heroId = table[key];
            var heroSpec = FennoDexApplication.getSpecItem<IHero>(heroId);
            DHero heroData = new DHero();
            heroData.Equip = new List<DEquip>();
            foreach (var equipRefId in heroSpec.Equip)
            {
                if (!equipRefId.Equals("null"))
                {
                    DEquip e = new DEquip();
                    e.RefId = equipRefId;
                    heroData.Equip.Add(e);
                }
            }
            // Id_I and RefId both hold the spec id; flashAppear compares Id_I to find the
            // monster's target.
            heroData.Id_I = heroId;
            heroData.RefId = heroId;
            heroData.Star = heroSpec.Star;
            heroData.Level = 1;
            heroData.AwakenSkillOpenLv = new List<int>();
            heroData.BattleBuff = new List<double>();
            heroData.ElementBuff = new List<int>();
            heroData.ExtendBuff = new List<double>();
            for (int i = 0; i < heroSpec.BattleProperty.Length; i++)
            {
                heroData.BattleBuff.Add(12000);
            }
            for (int i = 0; i < 5; i++)
            {
                heroData.ElementBuff.Add(0);
            }
            for (int i = 0; i < heroSpec.ExtendProperty.Length; i++)
            {
                heroData.ExtendBuff.Add(0);
            }

            GameObject go = GameObject.Instantiate(roleRoot) as GameObject;
            BattleHeroController heroCtrl = go.GetComponent<BattleHeroController>();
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
            heroCtrl.transform.position = startAnchor.position;
            heroCtrl.generateHeadTexture();
            teamTable[heroSpec.Job].Add(heroCtrl);
        }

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
    protected override void setupEnemyList()
    {
        enemyList = new List<RoleController>();
        for (int i = 0; i < levelSpec.BossList.Length; i++)
        {
            string bossId = levelSpec.BossList[i];
            // Empty and "null" boss ids are skipped.
            if (!bossId.Equals(string.Empty) && !bossId.Equals("null"))
            {
                IMonster monsterSpec = FennoDexApplication.getSpecItem<IMonster>(bossId);
                GameObject go = GameObject.Instantiate(enemyRoot) as GameObject;
                LuaUtil.initGameObject(go, monsterAnchor, monsterSpec.Id);
                BattleMonsterController monsterCtrl = go.GetComponent<BattleMonsterController>();
                monsterCtrl.refCameraTrans = cameraTrans;
                monsterCtrl.ctrlRoot = this;
                monsterCtrl.setData(monsterSpec);
                monsterCtrl.pushState("NORMAL", null, true);
                monsterCtrl.beAttackedEvent += enemyBeHit;
                monsterCtrl.beKilledEvent += updateTeamTarget;
                enemyList.Add(monsterCtrl);
                go.SetActive(false);

                // The name is taken from BossList[0] only when that entry is valid; otherwise it
                // is left unchanged.
                if (i == 0)
                {
                    var stringInfo = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
                    battleUIScript.monstername.text = JsonUtil.getString(stringInfo, "ui.monster.name." + monsterSpec.Id);
                }
            }
        }

        // Only the first spawned boss is shown; at least one valid boss id is needed, since
        // enemyList[0] throws on an empty list.
        enemyList[0].gameObject.SetActive(true);
    }
}
