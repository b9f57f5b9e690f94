/*
 * Drives a home hero's state changes when its actions finish. Move and run completions pop states.
 * A run that ends in GO_HOME sends the hero out again once, and one that ends in GO_DUNGEON
 * replaces the walking hero with an assist copy inside its dungeon. Idle timing in ATTACK and the
 * following sing timing choose between the attack, attack2 and yinchang animations.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using FennoDex.Action;
using FennoDex.StateMachine;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Resource;
using com.model.thrift.game;

public class HomeHeroActionListener : ActionListener
{
    /// <summary>
    /// Speed multiplier for animations and sing delays; at 1 the sing delay is 1.5, at 2 it would
    /// be 0.75.
    /// </summary>
    private float rate = 1; 

    public HomeHeroActionListener() : base()
    {
        
    }

    public override void onActionFinished(string eventName)
    {
        // 英雄的监听器
        HomeHeroController heroCtrl = this.gameObject.GetComponent<HomeHeroController>();

        State curState = heroCtrl.getCurState();
        // --- HOME ---
        if(eventName.Equals("Game.MoveTo"))
        {
            heroCtrl.popState("MOVE");
        }
        else if(eventName.Equals("Game.RunTo"))
        {
            // ------------------------------------------------- RunTo
			if(curState==null) {
				return;
			}
			if(curState.name.Equals("GO_HOME"))
			{
				if(heroCtrl.isAssist)
				{
					UnityEngine.Object.Destroy(heroCtrl.gameObject);
					return;
				}
				object o;
				// The mark entry makes emission happen once per GO_HOME state: the first run
				// completion resets the action processor and calls emitHero, and later ones find
				// mark and do nothing.
				bool result = curState.param.TryGetValue("mark", out o);
				if(result==false)
				{
					HomeController ctrl = heroCtrl.ctrlRoot as HomeController;
					gameObject.GetComponent<ActionProcessor>().reset();
					ctrl.emitHero(heroCtrl);
					curState.param.Add("mark", 1);
				}
            }
            else if(curState.name.Equals("GO_DUNGEON"))
            {
                heroCtrl.popState("GO_DUNGEON");
                // An empty DungeonId means the hero has no dungeon to join, so it is just
                // destroyed.
                if (!heroCtrl.data.DungeonId.Equals(String.Empty))
                {
                    List<DDungeon> dunList = FennoDexApplication.Instance.Variables["DungeonList"] as List<DDungeon>;
                    DDungeon dun = null;
                    // The dungeon is matched by id, and its Layer selects the DungeonController in
                    // underTable.
                    foreach (DDungeon t in dunList)
                    {
                        if (t.Id_I.Equals(heroCtrl.data.DungeonId))
                        {
                            dun = t;
                            break;
                        }
                    }

                    HomeController cityCtrl = heroCtrl.ctrlRoot as HomeController;
                    DungeonController dunCtrl = cityCtrl.underTable[dun.Layer];

                    // The copy is built from the HomeHeroRoot prefab under the dungeon's roleRoot,
                    // takes the original's data and camera, starts in NORMAL with properties
                    // recalculated, and is marked as assist and registered as assistHero before
                    // the original is destroyed.
                    UnityEngine.Object o = ResourceManager.Instance.loadFromBundle("Home", "HomeHeroRoot");
                    GameObject go = UnityEngine.Object.Instantiate(o) as GameObject;
                    LuaUtil.initGameObject(go, dunCtrl.roleRoot, "4");

                    HomeHeroController tempHeroCtrl = go.GetComponent<HomeHeroController>();
                    tempHeroCtrl.refCameraTrans = heroCtrl.refCameraTrans;
                    tempHeroCtrl.setData(heroCtrl.data);
                    tempHeroCtrl.pushState("NORMAL");
                    tempHeroCtrl.calculateProperty();
                    tempHeroCtrl.isAssist = true;
                    tempHeroCtrl.curDungeonData = dun;
                    dunCtrl.assistHero = tempHeroCtrl;
                    dunCtrl.insertRole(tempHeroCtrl);
                    UnityEngine.Object.Destroy(heroCtrl.gameObject);
                }
                else
                {
                    UnityEngine.Object.Destroy(heroCtrl.gameObject);
                }
            }
            else
            {
				heroCtrl.popState("RUN");
            }
        } 
        else if (eventName.Equals("Game.IdleTiming") && curState.name.Equals("ATTACK"))
        {
            // Job 1 attacks at once; other jobs on heroes named 1 or 2 attack and also start a
            // sing timing; the rest play yinchang, swap A-MO for A-MO-1 and start the sing timing.
            // The GameObject name is parsed as an integer.
            if (heroCtrl.spec.Job == 1)
            {
                heroCtrl.setBaseAnimation("attack", 1 * rate);
            }
            else if  ( heroCtrl.spec.Job != 1 && Int32.Parse(heroCtrl.name) <= 2)
            {
                heroCtrl.setBaseAnimation("attack", 1 * rate);
                GameEvent t = LuaUtil.createGameEvent("Game.SingTiming");
                t.Param.Add("delay", 1.5 / rate);
                EventManager.Instance.pushEventAndExcute(t, heroCtrl.gameObject);
            }
            else
            {
                heroCtrl.setBaseAnimation("yinchang", 1 * rate);
                if (heroCtrl.avatorCtrl != null)
                {
                    heroCtrl.avatorCtrl.getComponent("A-MO-1").SetActive(true);
                    heroCtrl.avatorCtrl.getComponent("A-MO").SetActive(false);
                }
                GameEvent t = LuaUtil.createGameEvent("Game.SingTiming");
                t.Param.Add("delay", 1.5 / rate);
                EventManager.Instance.pushEventAndExcute(t, heroCtrl.gameObject);
            }
        } 
        else if (eventName.Equals("Game.SingTiming"))
        {
            // MJ也是近程攻击单位为了降低难度同时也为了确保不会因为状态启用的问题而导致无法攻击目标
            RoleController tempTarCtrl = heroCtrl.curTargetCtrl;
            if (Int32.Parse(heroCtrl.name) <= 2)
            {
                heroCtrl.setBaseAnimation("attack", 1 * rate);
            }
            // 对方没有死 && 自身没有死
            else if (heroCtrl.curBattle[2] > 0 && (tempTarCtrl.curBattle[2] > 0) || heroCtrl.curScene.Equals("Home")) // @attack2 
            {
                heroCtrl.setBaseAnimation("attack2", 1 * rate);
            }
            else
            {
                Dictionary<string, object> dic =  State.createParam();
                heroCtrl.pushState("NORMAL", dic);
            }
            // Restores A-MO over A-MO-1 after the sing, undoing the swap made when yinchang
            // started.
            if (heroCtrl.avatorCtrl != null)
            {
                heroCtrl.avatorCtrl.getComponent("A-MO-1").SetActive(false);
                heroCtrl.avatorCtrl.getComponent("A-MO").SetActive(true);
            }
        }
    }
}
