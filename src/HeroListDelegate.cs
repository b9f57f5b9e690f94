/*
 * Handles a click on a team hero slot, choosing the popup by the current scene and by whether a
 * friend's home is being visited. In the player's own Home, an empty slot (its "anchor" child has
 * no children) opens the bag hero list to set a dungeon hero. A filled slot opens the hero detail
 * page for the dungeon team, built from the underground info controller's heroes matched against
 * the player's HeroList. In every other case it opens the bag hero list with the "type" string
 * parameter, records the click type and stores the slot number from the object's name in
 * current_team_idx.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;
using com.model.thrift.game;

/// <summary>
/// 队伍选择英雄委托
/// </summary>
public class HeroListDelegate : UIDelegate
{
    #region Variables
    public GameObject uiRoot;
    /// <summary>
    /// Holds the matched hero only during one filled-slot click and is cleared afterwards.
    /// </summary>
    private DHero heroData;
    private List<DHero> showList = new List<DHero>();
    #endregion

    public void onClick(GameObject obj)
    {

        string roomname = FennoDexApplication.Instance.Variables["current_scene"] as string;
        Dictionary<string, object> param = new Dictionary<string, object>();

        bool phone = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
        if (roomname == "Home" && !phone)
        {
            Transform anchor = obj.transform.FindChild("anchor");
            if (anchor.childCount == 0)
            {
                GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
                GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
                evt.Param.Add("uiName", "UIBagHeroList");
                evt.Param.Add("bundleName", "Global");
                // The event keeps a reference to this dictionary, so the "reason" added on the
                // next line still reaches it.
                evt.Param.Add("param", param);
                param.Add("reason", "setDungeon");
                // heroList_click_type tells the opened list which flow it serves, here the dungeon
                // team.
                LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "heroList_click_type", "DungeonHeroList");
                EventManager.Instance.pushEvent(evt, homeRoot);
            }
            else
            {
                UIUndergroundInfoController uic = uiRoot.GetComponent<UIUndergroundInfoController>();
                List<DDungeonHero> heros = uic.data.Heros;
                // The slot object's name is its 1-based slot number, so slot "2" maps to heros[1].
                // A non-numeric name makes int.Parse throw.
                int num = int.Parse(obj.name);
                DDungeonHero ddh = heros[num - 1];

                List<DHero> localList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
                List<DHero> tempList = new List<DHero>();
                
                // Builds showList in dungeon team order, keeping only heroes also found in
                // HeroList by Id_I. The hero of the clicked slot becomes heroData.
                foreach (DDungeonHero dh in heros)
                {
                    foreach (DHero th in localList)
        {
                        if (dh.Id_I.Equals(th.Id_I))
        {
                            if (ddh.Id_I.Equals(dh.Id_I))
                            {
                                heroData = th;
                            }
                            tempList.Add(th);
                            break;
            }
        }
    }
                showList = tempList;

                GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;

                Dictionary<string, object> newParam = new Dictionary<string, object>();
                GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
                LuaUtil.setGameEventParam(evt, "uiName", "UIHeroInfo_now");
                LuaUtil.setGameEventParam(evt, "bundleName", "Global");
                // If the clicked slot's hero is not in HeroList, heroData stays null and the index
                // sent is -1.
                newParam.Add("heroData", heroData);
                newParam.Add("reason", "dungeonTeam");
                newParam.Add("dungeonClick", "true");
                newParam.Add("showList", showList);
                // This index is the clicked hero's position in showList.
                newParam.Add("index", showList.IndexOf(heroData));
                LuaUtil.setGameEventParam(evt, "param", newParam);
                EventManager.Instance.pushEvent(evt, homeRoot);

                // Cleared so a later click cannot carry over this hero.
                heroData = null;
            }
        }
        else if (roomname == "Home" && phone)
        {
            GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
            evt.Param.Add("uiName", "UIBagHeroList");
            evt.Param.Add("bundleName", "Global");
            // In these branches the event goes to the application object rather than to HomeRoot.
            evt.Param.Add("param", stringParam.getValue("type"));
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "heroList_click_type", "FriendHeroList");
            EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);
            // The slot number comes from the object's name as in the dungeon path, but it is
            // stored as is, without the minus one.
            int num = int.Parse(obj.name);
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "current_team_idx", num);
        }
        else if (roomname == "KingScene" && !phone)
        {
            GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
            evt.Param.Add("uiName", "UIBagHeroList");
            evt.Param.Add("bundleName", "Global");
            evt.Param.Add("param", stringParam.getValue("type"));
            // KingScene uses the same WorldHeroList flow as the final branch.
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "heroList_click_type", "WorldHeroList");
            EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);
            int num = int.Parse(obj.name);
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "current_team_idx", num);
        }
        else
        {
            // Reached for any other scene, and for KingScene while visiting a friend.
            GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
            evt.Param.Add("uiName", "UIBagHeroList");
            evt.Param.Add("bundleName", "Global");
            evt.Param.Add("param", stringParam.getValue("type"));
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "heroList_click_type", "WorldHeroList");
            EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);
            int num = int.Parse(obj.name);
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "current_team_idx", num);
        }
    }
}
