/*
 * Runs a task-guide step named by the event's functionName. It first makes sure the Home scene is
 * active, pushing a switch when it is not. Update then waits until ReplaceSceneAction.isSwitching
 * clears before reading HomeRoot and opening the UI or event chosen by the step's IState Type.
 * implementFunction always finishes the action, whether or not the step's Type matched.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using FennoDex.Action;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Log;
using FennoDex.Cache;
using FennoDex.Resource;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.UI;
using com.model.thrift.game;
using com.model.bean.game.spec;

public class TaskGuideAction : NormalAction
{
    private GameObject root;
    private string stateName;
    private string currentScene;
    private bool isEnter;
    /// <summary>
    /// Starts true so Update waits; switchScene sets it false at once when already on Home.
    /// </summary>
    private bool isLoaded = true;

	public override void execute(IEvent e)
	{
		base.execute(e);
        
        stateName = null;
        // Without functionName, nothing else happens after base.execute.
        if (e.Param.ContainsKey("functionName"))
        {
            //get state id
            stateName = (string)e.Param["functionName"];
            switchScene();
            isEnter = true;
        }
        
	}

    private void Update()
    {
        if (isEnter)
        {
            // After a switch was started, isLoaded mirrors ReplaceSceneAction.isSwitching. The
            // step runs on the first Update that sees the switch finished.
            if (currentScene != null && !currentScene.Equals("Home"))
            {
                isLoaded = ReplaceSceneAction.isSwitching;
            }

            if (!isLoaded)
            {
                root = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
                implementFunction(stateName);
                isLoaded = false;
                isEnter = false;
            }            
        }
    }

    private void onEnterImpl()
    {
    }

    private void switchScene()
    {
        // Reads the scene recorded by ReplaceSceneAction; a Home scene skips the switch and lets
        // the next Update run the step.
        currentScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
        if (!currentScene.Equals("Home"))
        {
            GameEvent ge = LuaUtil.createGameEvent("Game.SwitchScene");
            ge.Param.Add("sceneName", "Home");
            EventManager.Instance.pushEventAndExcute(ge, FennoDexApplication.Instance.gameObject);
        }
        else
        {
            isLoaded = false;
        }
    }

    //implement function
    private void implementFunction(string functionName)
    {
        //switch functionName, implement ui
        IState iState = FennoDexApplication.getSpecItem<IState>(functionName);
        // Type selects the action: 1 to 3 and 5 and 6 open UIs, 4 pushes Game.Pvp, and 8 may move
        // to World. Any other Type only finishes.
        string type = iState.Type;
        if (type.Equals("1"))
        {
            // Type 1 sets isTime to false before opening the hero extraction UI.
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "isTime", false);
            GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
            ge.Param.Add("uiName", "UIPubHeroExtraction");
            ge.Param.Add("bundleName", "Home");
            EventManager.Instance.pushEvent(ge, root);
        }
        else if(type.Equals("2"))
        {
            GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
            ge.Param.Add("uiName", "UICreateBuilding");
            ge.Param.Add("bundleName", "Home");
            EventManager.Instance.pushEvent(ge, root);
        }
        else if (type.Equals("3"))
        {
            GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
            ge.Param.Add("uiName", "UIShop-2");
            ge.Param.Add("bundleName", "Global");
            ge.Param.Add("param", "Home");
            EventManager.Instance.pushEvent(ge, root);
        }
        else if (type.Equals("4"))
        {
            GameEvent ge = LuaUtil.createGameEvent("Game.Pvp");
            EventManager.Instance.pushEvent(ge, root);
        }
        else if (type.Equals("5"))
        {
            GameEvent gameEvent = LuaUtil.createGameEvent("Game.PopUI");
            gameEvent.Param.Add("uiName", "UIVipLevel-1");
            gameEvent.Param.Add("bundleName", "Home");
            gameEvent.Param.Add("param", UIVipShowType.VST_SHOP);  
            // Unlike the other types, type 5 targets the application object rather than HomeRoot.
            EventManager.Instance.pushEvent(gameEvent, FennoDexApplication.Instance.gameObject);
        }
        else if (type.Equals("6"))
        {
            GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
            GameEvent gameEvent1 = LuaUtil.createGameEvent("Game.PopUI");
            gameEvent1.Param.Add("uiName", "UIBagHeroList");
            gameEvent1.Param.Add("bundleName", "Global");
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "heroList_click_type", "MainBagHero");
            EventManager.Instance.pushEvent(gameEvent1, homeRoot);
            
            DBag dBag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
           
            PlayerPrefs.SetInt("ui-hero-mark", dBag.NewHero);//解决 英雄头像 小红点的问题
            UIMainController.Instance.updateHeroIcon();
        }
        else if (type.Equals("8"))
        {
            List<DDungeon> dungeonList = FennoDexApplication.Instance.Variables["DungeonList"] as List<DDungeon>;
            DCity cityData = FennoDexApplication.Instance.Variables["DCity"] as DCity;


            // ConditionParam holds the dungeon RefId and a 1-based order mark. For example, mark 4
            // requires ChallenageState 3 with dungeon State 3.
            string refIdTemp = iState.ConditionParam[0];
            int iDungeonMark = int.Parse(iState.ConditionParam[1]);
           
            DDungeon DungeonObj = LuaUtil.getValueWithIdFromList(dungeonList, "RefId", refIdTemp) as DDungeon; // 当前的副本数据

            if (DungeonObj != null)//判断当前引导的副本是否开启
            {
                if (DungeonObj.State == 3 && cityData.ChallenageState == iDungeonMark - 1)//根据 副本 的顺序来判断
                {
                    //接值 给World场景
                    LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "CurDungeonId", DungeonObj.Id_I);
                    //切到World场景
                    GameEvent ge = LuaUtil.createGameEvent("Game.SwitchScene");
                    ge.Param.Add("sceneName", "World");
                    // The World scene reads CurDungeonId, set just above, when it loads.
                    EventManager.Instance.pushEvent(ge, FennoDexApplication.Instance.gameObject);
                }
                else
                {
                    UIManager.Instance.popErrorDlg("task.error.condition");
                }
            }
            else
            {
                UIManager.Instance.popErrorDlg("task.error.condition");
            }
        }
        finish();
    }
}
