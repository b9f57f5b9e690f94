/*
 * Drives a guide NPC on the home screen that shows one prompt at a time and acts on it when
 * clicked. updateGuideContent picks the prompt by priority: a waiting hero from the city, then a
 * completed daily task, then any daily task, then a timed activity hint. showGuideContent then
 * shows the matching icon, text or spawned hero. onClick posts a city wait-hero request (summon or
 * assist), opens the task UI, or starts a camera pan to a random activity building; LateUpdate
 * finishes the pan by sending onClick to that building. FixedUpdate turns the activity hint on and
 * off on two timers, and the response handlers update player data and then re-run
 * updateGuideContent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

using com.message.thrift.city;

using com.message.thrift.global;

using com.model.thrift.game;

using com.model.thrift.@global;

using com.model.bean.game.spec;


using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Network;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;

public class GameGuideNpcController : UIRoleController {
    /// <summary>
    /// activityShowTime is the wait, counted while the hint is off, before it is turned on.
    /// activityHideTime is how long it then stays on. Each switch resets the timer.
    /// </summary>
    public float activityShowTime = 10.0f;
    public float activityHideTime = 10.0f;
    /// <summary>
    /// Length in seconds of the camera pan to an activity building. It also divides the distance to
    /// give the pan speed.
    /// </summary>
    public float cameraMoveTime = 0.5f;

    public Transform heroAnchor;
    public GameObject homeHeroRoot;
    public GameObject iconSprite;
    public GameObject dialogeText;
    public tk2dSprite sprite;
    public TextMesh text = null;

    private HomeController homeCtrl;
    private GuideType curGuideType;
    /// <summary>
    /// isShowActivity is the phase set by FixedUpdate. It only allows GT_ACTIVITY to be chosen; it
    /// does not force it.
    /// </summary>
    private bool isShowActivity;
    private float activityTimer;
    /// <summary>
    /// The chosen building's list index plus one, used as the child name to find under the activity
    /// location.
    /// </summary>
    private int curActivityIdx;
    private Transform activityBuildingTrans;
    /// <summary>
    /// While isMoveCamera is set, LateUpdate advances the camera and timer. Both are reset when the
    /// pan ends.
    /// </summary>
    private bool isMoveCamera;
    private float cameraSpeed;
    private float timer;
    private Vector3 cameraTargetPos;
    /// <summary>
    /// The hero instance spawned for summon and assist prompts. The response handlers move and
    /// relabel it, so it has to exist before those requests return.
    /// </summary>
    private HomeHeroController waitHeroCtrl;
    private DHero waitHeroData;
    private JsonData strData;

    /// <summary>
    /// Start hides both bubbles and resets the prompt type before the first evaluation, so
    /// showGuideContent starts from a known state.
    /// </summary>
    void Start() {
        GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        homeCtrl = homeRoot.GetComponent<HomeController>();
        iconSprite.SetActive(false);
        dialogeText.SetActive(false);
        curGuideType = GuideType.GT_NONE;
        strData = FennoDexApplication.Instance.Config["string"] as JsonData;
        updateGuideContent();
    }
    public void updateGuideContent() {
        DCity city = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        // A waiting hero outranks every task and activity prompt. If the current type is already
        // summon or assist, nothing is re-shown, so repeated calls do not spawn another hero. The
        // method returns either way, so no other prompt is evaluated.
        if (city.WaitHero != null) {
            if (curGuideType != GuideType.GT_SUMMON_HERO && 
                 curGuideType != GuideType.GT_ASSIST_FIGHT_HERO) {
                // The city's wait-hero type is cast straight to GuideType, so its numbers must
                // match that enum's values.
                curGuideType = (GuideType)city.WaitHeroType;
                // Puts the hint phase back to off while the hero prompt is active.
                isShowActivity = false;
                waitHeroData = city.WaitHero;
                showGuideContent();
            }
            return;
        }

        DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;

        if (player.TaskList != null) {
            // There are two passes, so a completed daily task anywhere in the list wins over an
            // unfinished daily task that comes earlier.
            foreach (DTask each in player.TaskList) {
                ITask spec = FennoDexApplication.getSpecItem<ITask>(each.RefId);
                if (each.State == (int)TaskState.COMPELETED
                     && spec.Type == (int)TaskType.TT_DAILY) {
                    curGuideType = GuideType.GT_DAILY_TASK_FINISH;
                    showGuideContent();
                    return;
                }
            }

            foreach (DTask each in player.TaskList) {
                ITask spec = FennoDexApplication.getSpecItem<ITask>(each.RefId);
                if (spec.Type == (int)TaskType.TT_DAILY) {
                    curGuideType = GuideType.GT_DAILY_TASK;
                    showGuideContent();
                    return;
                }
            }
        }

        // With no waiting hero or daily task, the activity bubble shows while isShowActivity is set
        // and the global profile lists an activity building.
        DGlobalProfile global = FennoDexApplication.Instance.Variables["DGlobalProfile"] as DGlobalProfile;
        bool hasActivity = global.ActivityBuilding != null && global.ActivityBuilding.Count != 0;
        curGuideType = isShowActivity && hasActivity ? GuideType.GT_ACTIVITY : GuideType.GT_NONE;
        showGuideContent();
    }
    private void showGuideContent() {
        // Each case sets both bubbles itself, so a new type needs no reset of the previous look.
        switch (curGuideType) {
        case GuideType.GT_SUMMON_HERO: {
            dialogeText.SetActive(false);
            iconSprite.SetActive(true);
            sprite.SetSprite("xiaofangza");

            // The hero is cloned from homeHeroRoot and parented under heroAnchor as "waitHero". It
            // is wired to the home controller and camera, given the waiting hero's data, put in
            // the NORMAL state and turned right.
            GameObject heroGO = UnityEngine.Object.Instantiate(homeHeroRoot) as GameObject;
            LuaUtil.initGameObject(heroGO, heroAnchor, "waitHero");
            waitHeroCtrl = heroGO.GetComponent<HomeHeroController>();
            waitHeroCtrl.ctrlRoot = homeCtrl;
            waitHeroCtrl.refCameraTrans = homeCtrl.cameraTrans;
            waitHeroCtrl.setData(waitHeroData);
            waitHeroCtrl.pushState("NORMAL");
            waitHeroCtrl.turnRight();
        } break;

        case GuideType.GT_ASSIST_FIGHT_HERO: {
            dialogeText.SetActive(false);
            iconSprite.SetActive(true);
            sprite.SetSprite("xiaojian2");

            GameObject heroGO = UnityEngine.Object.Instantiate(homeHeroRoot) as GameObject;
            LuaUtil.initGameObject(heroGO, heroAnchor, "waitHero");
            waitHeroCtrl = heroGO.GetComponent<HomeHeroController>();
            waitHeroCtrl.ctrlRoot = homeCtrl;
            waitHeroCtrl.refCameraTrans = homeCtrl.cameraTrans;
            waitHeroCtrl.setData(waitHeroData);
            waitHeroCtrl.pushState("NORMAL");
            waitHeroCtrl.turnRight();
        } break;

        case GuideType.GT_ACTIVITY: {
            DGlobalProfile global = FennoDexApplication.Instance.Variables["DGlobalProfile"] as DGlobalProfile;
            if (global.ActivityBuilding.Count != 0) {
                // The int form of Random.Range excludes the upper bound, so idx is always a valid
                // index. With 3 buildings, idx is 0 to 2 and curActivityIdx is 1 to 3.
                int idx = UnityEngine.Random.Range(0, global.ActivityBuilding.Count);
                curActivityIdx = idx + 1;
                dialogeText.SetActive(true);
                iconSprite.SetActive(false);
                // The bubble text is looked up under "ui.activity.description." plus the chosen
                // building entry.
                text.text = JsonUtil.getString(strData, "ui.activity.description." + global.ActivityBuilding[idx]);
            }
        } break;

        case GuideType.GT_DAILY_TASK_FINISH: {
            dialogeText.SetActive(false);
            iconSprite.SetActive(true);
            sprite.SetSprite("xiangzi2");
        } break;

        case GuideType.GT_DAILY_TASK: {
            dialogeText.SetActive(false);
            iconSprite.SetActive(true);
            sprite.SetSprite("tanhao");
        } break;

        case GuideType.GT_NONE: {
            dialogeText.SetActive(false);
            iconSprite.SetActive(false);
        } break;
        }
    }
    public override void onClick() {
        switch (curGuideType) {
        case GuideType.GT_SUMMON_HERO: {
            // Asks the server for this city's waiting hero; handleSummonHeroMessage places the
            // result.
            HttpRequest request = HttpRequest.createInstance(typeof(MCityWaitHero));
            request.HandleMessage = handleSummonHeroMessage;
            MCityWaitHero data = request.RequestData as MCityWaitHero;
            data.OpType = MCityWaitHeroConstants.GET_WAIT_HERO;
            data.CityId = homeCtrl.data.Id_I;
            HttpTransport.Instance.post(request);
            FennoDex.UI.UIManager.waiting.show();

        } break;

        case GuideType.GT_ASSIST_FIGHT_HERO: {
            List<DDungeon> list = FennoDexApplication.Instance.Variables["DungeonList"] as List<DDungeon>;
            List<DDungeon> checkList = new List<DDungeon>();
            // Only dungeons in the fighting state are candidates, and one is picked at random.
            // With none, the request goes out with an empty dungeon id.
            foreach (DDungeon each in list) {
                if (each.State == (int)DungeonState.DS_FIGHTING) {
                    checkList.Add(each);
                }
            }

            string dungeonId = string.Empty;
            if (checkList.Count != 0) {
                int idx = UnityEngine.Random.Range(0, checkList.Count);
                dungeonId = checkList[idx].Id_I;
            }

            HttpRequest request = HttpRequest.createInstance(typeof(MCityWaitHero));
            request.HandleMessage = handleAssistHeroMessage;
            MCityWaitHero data = request.RequestData as MCityWaitHero;
            data.OpType = MCityWaitHeroConstants.GET_ASSIST_HERO;
            data.CityId = homeCtrl.data.Id_I;
            data.DungeonId = dungeonId;
            HttpTransport.Instance.post(request);
            FennoDex.UI.UIManager.waiting.show();
        } break;

        case GuideType.GT_ACTIVITY: {
            // The building is the first child of the child named curActivityIdx, which sits under
            // the first child of the activity location. Those children are therefore named from
            // "1" upward.
            activityBuildingTrans = homeCtrl.activityLocation.GetChild(0).FindChild(curActivityIdx.ToString()).GetChild(0);
            isMoveCamera = true;
            Transform cameraTrans = homeCtrl.cameraTrans;
            // The target is converted into the camera parent's local space so it can be compared
            // with localPosition, and only x is used. Speed is the x distance over cameraMoveTime:
            // 6 units over 0.5 s gives 12 units per second.
            cameraTargetPos = cameraTrans.parent.InverseTransformPoint(activityBuildingTrans.position);
            cameraSpeed = (cameraTargetPos.x - cameraTrans.localPosition.x) / cameraMoveTime;
        } break;

        case GuideType.GT_DAILY_TASK_FINISH: {
            // Both daily task prompts open the same task list UI.
            GameEvent popTaskUI = LuaUtil.createGameEvent("Game.PopUI");
            popTaskUI.Param.Add("uiName", "UITask");
            popTaskUI.Param.Add("bundleName", "Global");
            EventManager.Instance.pushEvent(popTaskUI, FennoDexApplication.Instance.gameObject);
        } break;

        case GuideType.GT_DAILY_TASK: {
            GameEvent popTaskUI = LuaUtil.createGameEvent("Game.PopUI");
            popTaskUI.Param.Add("uiName", "UITask");
            popTaskUI.Param.Add("bundleName", "Global");
            EventManager.Instance.pushEvent(popTaskUI, FennoDexApplication.Instance.gameObject);
        } break;

        default: break;
        }
    }

    /// <summary>
    /// The timer counts up in the current phase and resets at each switch. Each switch re-runs
    /// updateGuideContent, which shows the activity hint only when no hero or daily task prompt
    /// applies.
    /// </summary>
    protected void FixedUpdate() {
        if (!isShowActivity) {
            activityTimer += Time.fixedDeltaTime;
            if (activityTimer >= activityShowTime) {
                activityTimer = 0.0f;
                isShowActivity = true;
                updateGuideContent();
            }
        }
        else {
            activityTimer += Time.deltaTime;
            if (activityTimer >= activityHideTime) {
                activityTimer = 0.0f;
                isShowActivity = false;
                updateGuideContent();
            }
        }
    }

    void LateUpdate() {
        if (isMoveCamera) {
            Transform camera = homeCtrl.cameraTrans;
            // Translate moves along the camera's local x. Unscaled frame time keeps the pan
            // independent of the time scale.
            camera.Translate(cameraSpeed * Time.unscaledDeltaTime, 0.0f, 0.0f);
            timer += Time.unscaledDeltaTime;
            if (timer >= cameraMoveTime) {
                // SendMessage requires some component on the building to have an onClick method;
                // otherwise Unity logs an error. The x position is then snapped to the target to
                // remove the drift left by frame-sized steps.
                activityBuildingTrans.gameObject.SendMessage("onClick");
                camera.localPosition = new Vector3(cameraTargetPos.x, camera.localPosition.y, camera.localPosition.z);
                isMoveCamera = false;
                timer = 0.0f;
            }
        }
    }
    /// <summary>
    /// A building in the response means the hero got a slot. The hero gets the returned data, shows
    /// its slot number, walks home, and the building at Pos is marked waiting and refreshed.
    /// Without a building, the hero's title is hidden and it goes to the bag list instead.
    /// </summary>
    private void handleSummonHeroMessage(IRequest req) {
        MCityWaitHero resp = MessageUtil.getResponseData(req) as MCityWaitHero;
        if (resp.ResCity != null) {
            K0Util.instance.updatePlayerData(resp.ResCity);
        }
        if (resp.ResBuilding != null) {
            waitHeroCtrl.setData(resp.ResHero);
            waitHeroCtrl.title.SetActive(true);
            // The label is one-based: Pos 0 shows "1".
            waitHeroCtrl.text.text = (resp.Pos + 1).ToString();
            waitHeroCtrl.goHome(resp.Pos, true, true);
            if (resp.ResHero != null) {
                K0Util.instance.updatePlayerData("HeroList", resp.ResHero);
            }
            K0Util.instance.updatePlayerData("BuildingList", resp.ResBuilding);
            // buildingTable is indexed by the returned Pos, which has to be within its range.
            BuildingController buildingCtrl = homeCtrl.buildingTable[resp.Pos];
            buildingCtrl.wait = true;
            buildingCtrl.setData(resp.ResBuilding);
            AudioManager.instance.playSound("recSuc-1", waitHeroCtrl.avatorCtrl.gameObject);

            // Reads ResHero only when present, like the update just above.
            if (resp.ResHero != null) {
                IHero spec = FennoDexApplication.getSpecItem<IHero>(resp.ResHero.RefId);
                Dictionary<string, object> val = new Dictionary<string, object>();
                val.Add("heroId", spec.Id);
                val.Add("hero_quality", spec.Quality.ToString());
                K0.Native.GameDataStatistics.onEvent(K0.Native.GameDataStatistics.EVENTID_GAIN_HERO, val);
            }

        }
        else {
            List<DBuilding> bList = FennoDexApplication.Instance.Variables["BuildingList"] as List<DBuilding>;
            waitHeroCtrl.title.SetActive(false);
            // bList.Count - 1 is the last building's index, so 4 buildings send the hero to 3.
            waitHeroCtrl.goBagList(bList.Count - 1, true, true);
            if (resp.ResHero != null) {
                K0Util.instance.updatePlayerData("HeroBagList", resp.ResHero);
            }
        }
        if (resp.ResBag != null) {
            K0Util.instance.updatePlayerData(resp.ResBag);
        }
        if (resp.HeroChipList != null) {
            K0Util.instance.updatePlayerDataList("HeroChipList", resp.HeroChipList);
        }

        K0Util.instance.checkMessageExtension(resp);
        // Re-evaluating after the data updates picks the next prompt from the refreshed city
        // state.
        updateGuideContent();
        FennoDex.UI.UIManager.waiting.hide();
    }
    /// <summary>
    /// Updates the city and the returned dungeon, refreshing the dungeon view at its layer. The
    /// hero then takes the dungeon layer as its label and the dungeon id as its target before it
    /// leaves.
    /// </summary>
    private void handleAssistHeroMessage(IRequest req) {
        MCityWaitHero resp = MessageUtil.getResponseData(req) as MCityWaitHero;

        if (resp.ResCity != null) {
            K0Util.instance.updatePlayerData(resp.ResCity);
        }

        if (resp.ResDungeon != null) {
            K0Util.instance.updatePlayerData("DungeonList", resp.ResDungeon);
            // underTable is indexed by the dungeon's Layer.
            DungeonController dunCtrl = homeCtrl.underTable[resp.ResDungeon.Layer];
            dunCtrl.setData(resp.ResDungeon);
        }

        if (resp.ResHero != null) {
            waitHeroCtrl.setData(resp.ResHero);
            waitHeroCtrl.title.SetActive(true);
            if (resp.ResDungeon != null) {
                waitHeroCtrl.text.text = resp.ResDungeon.Layer.ToString();
                waitHeroCtrl.data.DungeonId = resp.ResDungeon.Id_I;
            }
            // The hero walks to the door; it enters the dungeon only when it has a dungeon id,
            // otherwise it is removed there (HomeHeroActionListener).
            waitHeroCtrl.pushState("GO_DUNGEON");
        }

        K0Util.instance.checkMessageExtension(resp);
        updateGuideContent();
        FennoDex.UI.UIManager.waiting.hide();
   }
}
