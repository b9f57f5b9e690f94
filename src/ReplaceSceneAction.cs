/*
 * Switches the game from the current scene to the one named in the event. Only one switch runs at
 * a time, guarded by the static isSwitching flag. The flow is: tear down the old scene, load the
 * target scene bundle, then in that bundle's callback collect the extra bundles the scene needs by
 * its name prefix and load them all. When the last extra bundle reports back, the scene prefab is
 * instantiated under "Scene", recorded in the application Variables, and Game.StartScene is
 * pushed. Update then waits two calls before hiding the switch mask and finishing.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FennoDex.Action;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Log;
using FennoDex.Cache;
using FennoDex.Resource;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.UI;
using com.model.bean.game.spec;
using System.Linq;
using com.model.thrift.game;

public class ReplaceSceneAction : FrameAction
{
    /// <summary>
    /// The full requested name, such as "Battle-Newb"; sceneBundleName is the part before the first
    /// '-', such as "Battle", and names both the bundle to load and the instantiated root object.
    /// </summary>
    private string sceneName;
    private string sceneBundleName;
    /// <summary>
    /// Set by loadNewScene (also on failure); Update counts its own calls after this before
    /// releasing the switch.
    /// </summary>
    private bool loadFinished = false;
    private int waitFrame = 0;

    /// <summary>
    /// Extra bundles for the current scene, keyed by bundle id: true means the load was requested
    /// and is still pending, false means its load callback has fired. Entries stay until the next
    /// clearCurrentScene unloads them.
    /// </summary>
    private Dictionary<string, bool> specialBundleMap = new Dictionary<string, bool>();

    /// <summary>
    /// Static, so shared by every instance: while it is true, any further execute finishes at once
    /// without switching.
    /// </summary>
    public static bool isSwitching { get; private set; }

    public override void execute(IEvent e)
    {
        if (isSwitching)
        {
            finish();
            return;
        }

        isSwitching = true;
        base.execute(e);

        // With a null event, the names left by the previous execute on this instance are used
        // again.
        if (e != null)
        {
            object value = null;
            if (e.Param.TryGetValue("sceneName", out value))
            {
                sceneName = value as string;
            }
            // For example, "Battle-World" gives bundle "Battle", and "Home" (no '-') gives "Home".
            string[] strArray = sceneName.Split('-');
            sceneBundleName = strArray[0];
        }

        Logger.i("switch scene to " + sceneBundleName + " start ....");
        RuntimeDetector.beginTiming();

        // Both branches show the mask and switch; the only difference is that non-"Loading" scenes
        // may seed the newbie battle data first.
        if (!sceneName.Equals("Loading"))
        {
            // Seeds a fixed level and team that loadSpecialRes reads back for "Battle-Newb". Here
            // the team values are hero spec ids, whereas other battle modes look team values up in
            // HeroList.
            if (NewbFSM.instance.isRunning && sceneName.Equals("Battle-Newb"))
            {
                //construct the level and team id
                DLevel levelObj = new DLevel();
                levelObj.RefId = "lv-1000";
                FennoDexApplication.Instance.Variables.Add("current_level", levelObj);
                Dictionary<string, string> teamMap = new Dictionary<string, string>();
                teamMap.Add("0", "hero-199");
                teamMap.Add("1", "hero-200");
                teamMap.Add("2", "hero-205");
                teamMap.Add("3", "hero-18");
                teamMap.Add("4", "hero-37");
                FennoDexApplication.Instance.Variables.Add("team", teamMap);
            }
            UIManager.switchSceneMask.show();
            switchScene();
        }
        else
        {
            UIManager.switchSceneMask.show();
            switchScene();
        }
    }

    /// <summary>
    /// Order matters: the old scene is torn down and garbage collected before the target bundle
    /// loads, and loadSpecialRes continues the chain from the load callback.
    /// </summary>
    private void switchScene()
    {
        clearCurrentScene();

        GC.Collect();

        ResourceManager.Instance.loadBundle(sceneBundleName, new ResourceManager.Callback(loadSpecialRes));
    }

    /// <summary>
    /// Drops pending events, the executable stack and open HTTP requests so nothing queued for the
    /// old scene runs into the new one. It then removes the old scene object and its Variables
    /// entries, which are the keys loadNewScene writes.
    /// </summary>
    private void clearCurrentScene()
    {
        CacheManager.unloadBundleSets();
        // 清除当前正在执行的事件
        EventManager.Instance.clear();
        // 清除可执行队列
        FennoDexApplication.Instance.clearExecutableStack();
        // 关闭当前所有请求
        HttpTransport.Instance.clear();

        // 销毁场景
        object value = null;
        if (FennoDexApplication.Instance.Variables.TryGetValue("current_scene", out value))
        {
            string value2 = (string)value;
            GameObject scene = GameObject.Find("Scene");
            // loadNewScene named the root sceneBundleName and stored that name as current_scene,
            // so this finds it under "Scene".
            GameObject destroyObj = scene.transform.FindChild(value2).gameObject;

            FennoDexApplication.Instance.Variables.Remove(value2 + "Root");
            FennoDexApplication.Instance.Variables.Remove(value2 + "Transform");
            FennoDexApplication.Instance.Variables.Remove("SceneCtrl");
            UnityEngine.Object.Destroy(destroyObj);

            AudioManager.instance.stopMusic();

            // unload the current scene resource
            ResourceManager.Instance.unloadBundle(value2);
            Logger.d("unload scene " + value2 + " take " + RuntimeDetector.endTiming() + " s");
        }

        // Unloads the extra bundles requested for the previous scene and empties the map, so the
        // new scene's set starts from nothing.
        if (specialBundleMap.Count != 0)
        {
            foreach (string id in specialBundleMap.Keys)
            {
                ResourceManager.Instance.unloadBundle(id);
            }
            specialBundleMap.Clear();
        }

    }

    /// <summary>
    /// Runs after the scene bundle loads. It fills specialBundleMap through insertSpecialBundles
    /// according to the sceneName prefix, then loads every entry, or goes straight to loadNewScene
    /// when nothing was added.
    /// </summary>
    private void loadSpecialRes(string name)
    {
        //home scene, we should preload the Dungeon boss
        if (sceneName.StartsWith("Home"))
        {
            // Home preloads the monsters of every dungeon spec.
            Dictionary<string, object>.ValueCollection dungeonSet = FennoDexApplication.getAllSpecItem<IDungeon>();
            foreach (IDungeon item in dungeonSet)
            {
                insertSpecialBundles(item.MonsterList);
            }

            //pre load role avator
            CacheManager.preloadRoleAvator();
        }
        //world scene. we should preload the special scene bk and the boss
        else if (sceneName.StartsWith("World"))
        {
            // World finds the current dungeon in DungeonList by matching Id_I to CurDungeonId; its
            // spec supplies the layer and attribute used below.
            IList dungeonList = FennoDexApplication.Instance.Variables["DungeonList"] as IList;
            string currentDungeonId = (string)FennoDexApplication.Instance.Variables["CurDungeonId"];
            DDungeon dDungeon = LuaUtil.getValueWithIdFromList(dungeonList, "Id_I", currentDungeonId) as DDungeon;
            IDungeon iDungeon = FennoDexApplication.getSpecItem<IDungeon>(dDungeon.RefId);

            Dictionary<string, object>.KeyCollection iLevelSet = FennoDexApplication.getSpecKeys<ILevel>();
            foreach (string key in iLevelSet)
            {
                ILevel item = FennoDexApplication.getSpecItem<ILevel>(key);
                // Every level on the same layer contributes one boss. Thumb is 1-based, so Thumb 1
                // picks BossList[0].
                if (item.Layer == iDungeon.Layer)
                {
                    insertSpecialBundles(new string[] { item.BossList[item.Thumb - 1] });
                }
            }

            insertSpecialBundles(new string[] { "WorldBK-" + iDungeon.Attribute });
        }
        else if (sceneName.StartsWith("Battle"))
        {
            // These fixed ids are added for every battle mode before the mode-specific ones.
            CacheManager.preloadRoleAvator();
            string[] spList = { "me-pugong-1", "me-5", "me-21", "e-zhuangtai" };
            insertSpecialBundles(spList);

            if (sceneName.Equals("Battle-Newb"))
            {
                ILevel iLevel = FennoDexApplication.getSpecItem<ILevel>("lv-1000");
                insertSpecialBundles(iLevel.BossList);
                insertSpecialBundles(new string[] { iLevel.Background });

                // Newbie team values are hero spec ids, so they go straight into
                // insertSpecialBundles and expand to their skills.
                Dictionary<string, string> teamMap = FennoDexApplication.Instance.Variables["team"] as Dictionary<string, string>;
                foreach (string heroId in teamMap.Values)
                {
                    insertSpecialBundles(new string[] { heroId });
                }
            }
            else if (sceneName.Equals("Battle-World") || sceneName.Equals("Battle-Sky"))
            {
                object tempLevel = FennoDexApplication.Instance.Variables["current_level"];
                string levelId = null;

                // current_level holds either a DSkyland, which maps to a level through its
                // ISkyland spec's LevelId, or a DLevel, whose RefId is the level id itself.
                if (tempLevel is DSkyland)
                {
                    DSkyland skylandObj = tempLevel as DSkyland;
                    ISkyland iskyLand = FennoDexApplication.getSpecItem<ISkyland>(skylandObj.RefId);
                    levelId = iskyLand.LevelId;
                }
                else if (tempLevel is DLevel)
                {
                    DLevel levelObj = tempLevel as DLevel;
                    levelId = levelObj.RefId;
                }

                ILevel iLevel = FennoDexApplication.getSpecItem<ILevel>(levelId);
                insertSpecialBundles(iLevel.BossList);
                insertSpecialBundles(new string[] { iLevel.Background });

                // Here team values are hero instance ids. Each is resolved to a DHero in HeroList
                // by Id_I, and its RefId is inserted; without a HeroList, no heroes are preloaded.
                Dictionary<string, string> teamMap = FennoDexApplication.Instance.Variables["team"] as Dictionary<string, string>;
                IList heroList = FennoDexApplication.Instance.Variables["HeroList"] as IList;
                if (heroList != null)
                {
                    foreach (string heroId in teamMap.Values)
                    {
                        DHero heroObj = LuaUtil.getValueWithIdFromList(heroList, "Id_I", heroId) as DHero;
                        insertSpecialBundles(new string[] { heroObj.RefId });
                    }
                }
            }
            else if (sceneName.Equals("Battle-King"))
            {
                DKingdom enemyObj = null;
                // Prefers EnemyKingdom when present and falls back to F-DKingdom; the kingdom spec
                // key is "kingdom-" plus its KingdomImage.
                if (FennoDexApplication.Instance.Variables.ContainsKey("EnemyKingdom"))
                {
                    enemyObj = FennoDexApplication.Instance.Variables["EnemyKingdom"] as DKingdom;
                }
                else
                {
                    enemyObj = FennoDexApplication.Instance.Variables["F-DKingdom"] as DKingdom;
                }

                IKingdom kingdomObj = FennoDexApplication.getSpecItem<IKingdom>("kingdom-" + enemyObj.KingdomImage);
                insertSpecialBundles(kingdomObj.SkillIdList);

                insertSpecialBundles(enemyObj.SkillList.ToArray());
                insertSpecialBundles(new string[] { "b-king" });
                insertSpecialBundles(new string[] { "ke-attack-1" });
                insertSpecialBundles(new string[] { "ke-attack-2" });
                
                Dictionary<string, string> teamMap = FennoDexApplication.Instance.Variables["team"] as Dictionary<string, string>;
                IList heroList = FennoDexApplication.Instance.Variables["HeroList"] as IList;
                if (heroList != null)
                {
                    foreach (string heroId in teamMap.Values)
                    {
                        DHero heroObj = LuaUtil.getValueWithIdFromList(heroList, "Id_I", heroId) as DHero;
                        insertSpecialBundles(new string[] { heroObj.RefId });
                    }
                }
            }
            else if (sceneName.Equals("Battle-PVP"))
            {
                // PVP preloads the heroes of both sides: the player's selfPvpHeroList and the
                // enemy arena's HeroList.
                List<DHero> mTeamHeroList = FennoDexApplication.Instance.Variables["selfPvpHeroList"] as List<DHero>;
                DArena arenaObj = FennoDexApplication.Instance.Variables["enemyArena"] as DArena;
                List<DHero> heroList = new List<DHero>();
                heroList.AddRange(mTeamHeroList);
                heroList.AddRange(arenaObj.HeroList);

                foreach (DHero dHero in heroList)
                {
                    insertSpecialBundles(new string[] { dHero.RefId });
                }

                insertSpecialBundles(new string[] { "b-pvp" });
            }
        }
        //sky scene, we should preload all of the boss
        else if (sceneName.StartsWith("Sky"))
        {
            // Sky preloads the monster of every skyland spec.
            Dictionary<string, object>.KeyCollection skySet = FennoDexApplication.getSpecKeys<ISkyland>();
            foreach (string key in skySet)
            {
                ISkyland item = FennoDexApplication.getSpecItem<ISkyland>(key);
                insertSpecialBundles(new string[] { item.MonsterId });
            }
        }

        // All loads start together; loadSpecialBundlesCallback decides when the last one has
        // arrived.
        if (specialBundleMap.Count != 0)
        {
            // The keys are copied first because loadSpecialBundlesCallback writes to the map. If
            // loadBundle calls back before returning, enumerating Keys directly would see the map
            // change underneath it.
            string[] keyArray = new string[specialBundleMap.Keys.Count];
            specialBundleMap.Keys.CopyTo(keyArray, 0);

            foreach (string id in keyArray)
            {
                ResourceManager.Instance.loadBundle(id, new ResourceManager.Callback(loadSpecialBundlesCallback));
            }
        }
        else
        {
            loadNewScene();
        }
    }

    /// <summary>
    /// Instantiates the prefab named sceneName + ".prefab" from bundle sceneBundleName, for example
    /// "Battle-Newb.prefab" from "Battle".
    /// </summary>
    private void loadNewScene()
    {
        UnityEngine.Object prefab = ResourceManager.Instance.loadFromBundle(sceneBundleName, sceneName + ".prefab");
        // On failure, loadFinished is still set so Update hides the mask and finishes, but no
        // scene is recorded.
        if (prefab == null)
        {
            Logger.e("can not load the scene prefab : " + sceneName);
            isSwitching = false;
            loadFinished = true;
            return;
        }
        Logger.d("load scene " + sceneBundleName + " take " + (int)RuntimeDetector.endTiming() + " s");


        GameObject sceneObj = UnityEngine.Object.Instantiate(prefab) as GameObject;
        GameObject scene = GameObject.Find("Scene");

        // Parenting under "Scene" and naming the object sceneBundleName are what let
        // clearCurrentScene find and destroy it on the next switch.
        sceneObj.transform.parent = scene.transform;

        sceneObj.name = sceneBundleName;
        //record the scene controller
        SceneController sceneCtrl = sceneObj.GetComponent<SceneController>();
        //Add the varables to
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "current_scene", sceneBundleName);
        // The Root, Transform and SceneCtrl keys written here are the ones clearCurrentScene
        // removes.
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, sceneBundleName + "Root", sceneObj);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, sceneBundleName + "Transform", sceneObj.transform);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "SceneCtrl", sceneCtrl);

        // Game.StartScene is pushed only after the scene is recorded, with the new root as its
        // target.
        GameEvent createSceneEvent = LuaUtil.createGameEvent("Game.StartScene");
        EventManager.Instance.pushEvent(createSceneEvent, sceneObj);

        FennoDexApplication.Instance.releaseResource();
        Logger.d("instantiate scene to " + sceneName + " take " + (int)RuntimeDetector.endTiming() + " s");

        //resource load finished
        loadFinished = true;

        UINoticeController.instance.StartNotice();
    }

    /// <summary>
    /// Marks one bundle as loaded and returns while any entry is still true. The callback that
    /// leaves no pending entry instantiates the scene.
    /// </summary>
    private void loadSpecialBundlesCallback(string abName)
    {
        specialBundleMap[abName] = false;
        foreach (bool value in specialBundleMap.Values)
        {
            if (value)
            {
                return;
            }
        }
        loadNewScene();
    }

    /// <summary>
    /// Expands ids into bundle names. Hero and skill ids are not added themselves but replaced by
    /// what they reference; monster ids add their type bundles; any other id is added as-is.
    /// Entries are new keys marked pending.
    /// </summary>
    private void insertSpecialBundles(string[] bundleList)
    {
        List<string> extraList = new List<string>();
        foreach (string bundleId in bundleList)
        {
            // The literal "null" and the empty string are skipped as placeholders.
            if (bundleId.Equals("null") || bundleId.Equals(string.Empty))
            {
                continue;
            }
            else if (bundleId.StartsWith("hero-"))
            {
                // A hero expands to its active, passive and cycle skills through recursion.
                IHero heroObj = FennoDexApplication.getSpecItem<IHero>(bundleId);
                if (heroObj == null)
                {
                    Logger.e("ReplaceSceneAction : Can't find this hero " + bundleId);
                }
                else
                {
                    insertSpecialBundles(new string[] { heroObj.ActiveSkill,
                                                        heroObj.PassiveSkill });
                    insertSpecialBundles(heroObj.CycleSkill);
                }
            }
            else if(bundleId.StartsWith("m-"))
            {
                // A monster expands to its skill lists plus its Type and "MA-" followed by the
                // Type after its first '-'. For example, Type "t-5" gives "t-5" and "MA-5". A Type
                // with no '-' gives IndexOf -1, so the whole Type follows "MA-".
                IMonster monsterObj = FennoDexApplication.getSpecItem<IMonster>(bundleId);
                if (monsterObj == null)
                {
                    Logger.e("ReplaceSceneAction : Can't find this monster " + bundleId);
                }
                else
                {
                    insertSpecialBundles(monsterObj.SkillList);
                    insertSpecialBundles(monsterObj.NewSkillList);
                    extraList.Add(monsterObj.Type);
                    extraList.Add("MA-" + monsterObj.Type.Substring(monsterObj.Type.IndexOf("-") + 1));
                }
            }
            else if(bundleId.StartsWith("skill-"))
            {
                ISkill skillObj =FennoDexApplication.getSpecItem<ISkill>(bundleId);
                if(skillObj == null)
                {
                    Logger.e("ReplaceSceneAction : Can't find this skill " + bundleId);
                }
                else
                {
                    // A skill contributes AnimEffect entries 0 and 2, so it needs at least three
                    // entries. Each non-placeholder buff adds "BE-" plus its EffectType and its
                    // own AnimEffect[0].
                    extraList.Add(skillObj.AnimEffect[0]);
                    extraList.Add(skillObj.AnimEffect[2]);
                    for (int i = 0; i < skillObj.BuffList.Length; i++)
                    {
                        string buffId = skillObj.BuffList[i];
                        if(buffId.Equals("null") || buffId.Equals(string.Empty))
                        {
                            continue;
                        }
                        IBuff buffObj = FennoDexApplication.getSpecItem<IBuff>(buffId);
                        if (buffObj == null)
                        {
                            Logger.e("ReplaceSceneAction : Can't find this buff " + buffId);
                        }
                        else
                        {
                            extraList.Add("BE-" + buffObj.EffectType);
                            extraList.Add(buffObj.AnimEffect[0]);
                        }
                    }
                }
            }
            else
            {
                extraList.Add(bundleId);
            }
        }

        // Filtered again because the spec fields added above can themselves be "null" or empty. An
        // id already in the map keeps its current state.
        for (int i = 0; i < extraList.Count; i++ )
        {
            if (!extraList[i].Equals(string.Empty) && !extraList[i].Equals("null") && !specialBundleMap.ContainsKey(extraList[i]))
            {
                specialBundleMap.Add(extraList[i], true);
            }
        }
    }

    /// <summary>
    /// Once loadFinished is set, the first call makes waitFrame 1 and the second makes it 2, which
    /// releases the switch. The fields are reset so the instance can switch again.
    /// </summary>
    private void Update()
    {
        if (loadFinished)
        {
            waitFrame++;
            if (waitFrame > 1)
            {
                isSwitching = false;
                loadFinished = false;
                waitFrame = 0;

                UIManager.switchSceneMask.hide();
                finish();
            }
        }
    }
}
