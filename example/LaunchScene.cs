// The host's part: the objects that the Launch scene holds, made as Unity makes a scene's objects
// (fields set while inactive, then Awake), with the actions that their events need.
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.UI;
using UnityEngine;
using UnityEngine.StandIn;

public static class LaunchScene
{
    /// <summary>Builds the scene and returns its root, "Scene", which holds StartLauncher.</summary>
    public static GameObject Build()
    {
        GameObject app = new GameObject("Application");
        app.SetActive(false);
        app.AddComponent<FennoDexApplication>();
        app.AddComponent<AudioManager>();
        app.AddComponent<K0.Native.NativeCallback>();
        // The list has to exist before the AddAction calls, because each one looks up this
        // processor on app and appends to actionList.Param.
        app.AddComponent<ActionProcessor>().actionList = new ActionCollection();
        // Actions is a child of the inactive app, so the action components added to it stay asleep
        // too.
        GameObject actions = Child(app, "Actions");
        AddAction<ReplaceSceneAction>(app, actions, "Game.SwitchScene");
        // This key is the framework's error event constant; the other five are plain string keys.
        AddAction<PopErrorAction>(app, actions, FrameworkEventType.COMMON_ERROR);
        AddAction<PopUIAction>(app, actions, "Game.PopUI");
        AddAction<ErrorInfoAction>(app, actions, "Game.playerInfo.error");
        AddAction<BackLoginAction>(app, actions, "Game.backLogin");
        AddAction<TaskGuideAction>(app, actions, "Game.TaskGuide");
        app.SetActive(true);

        GameObject ui = new GameObject("UIRoot");
        // UIRoot stays inactive until every anchor and controller field below is assigned, so
        // UIManager and the controllers wake with their references in place.
        ui.SetActive(false);
        UIManager manager = ui.AddComponent<UIManager>();
        ui.AddComponent<PopConfirmDlgAction>();
        manager.MainUICamera = Child(ui, "Camera").AddComponent<Camera>();
        manager.uiAttach = Child(ui, "Attach").transform;
        // UI_ps_root groups four anchors, including heroUpAnchor, and all four are handed to the
        // manager.
        GameObject ps = Child(ui, "UI_ps_root");
        manager.uiPsRootAttach = Child(ps, "Attach").transform;
        manager.uiPsRootStarUp = Child(ps, "starUpAnchor").transform;
        manager.uiPsRootRebirthHero = Child(ps, "rebirthHero").transform;
        manager.uiHeroUpAnchor = Child(ps, "heroUpAnchor").transform;
        manager.uiMainAttach = Child(ui, "MainAttach").transform;
        LoadingController loading = Child(ui, "Loading").AddComponent<LoadingController>();
        loading.bar = Child(loading.gameObject, "Bar").AddComponent<UISlider>();
        loading.progressText = Child(loading.gameObject, "Progress").AddComponent<UILabel>();
        Child(ui, "Waiting").AddComponent<WaitingController>();
        Child(ui, "NewbMask").AddComponent<NewbMaskController>();
        // The manager takes the transform of the MaskRoot object that carries the new controller.
        manager.uiMaskRootAttach = Child(ui, "MaskRoot").AddComponent<MaskRootController>().transform;
        Child(ui, "InteractionMask").AddComponent<InteractionMaskController>();
        SwitchSceneMaskController mask = Child(ui, "SwitchSceneMask").AddComponent<SwitchSceneMaskController>();
        mask.m1 = mask.transform;
        mask.tipText = Child(mask.gameObject, "Tip").AddComponent<UILabel>();
        mask.tipTexture = Child(mask.gameObject, "TipTexture").AddComponent<UITexture>();
        // A single 1x1 texture gives tipTextureArray one entry.
        mask.tipTextureArray = new Texture[] { new Texture2D(1, 1) };
        UINoticeController notice = Child(ui, "Notice").AddComponent<UINoticeController>();
        // Ticker carries both the label and the tween, so both act on the same object.
        notice.noticeObj = Child(notice.gameObject, "Ticker");
        notice.noticeText = notice.noticeObj.AddComponent<UILabel>();
        notice.tween = notice.noticeObj.AddComponent<TweenPosition>();
        ui.SetActive(true);

        // Where CacheManager keeps unused objects and head textures are rendered.
        new GameObject("Cache").AddComponent<FennoDex.Cache.CacheManager>();

        // The Launch prefab: Launcher with its fields, and Frame/Camera/Panel for the Login window.
        GameObject launch = Player.Asset("Launch");
        Launcher launcher = launch.AddComponent<Launcher>();
        launcher.currentScene = launch;
        launcher.remoteObj = Child(launch, "Remote");
        // The returned object is not kept; the call only builds the Frame/Camera/Panel/Texture
        // chain under the Launch prefab.
        Child(Child(Child(Child(launch, "Frame"), "Camera"), "Panel"), "Texture");

        GameObject scene = new GameObject("Scene");
        scene.SetActive(false);
        // currentScene is set while Scene is inactive, so StartLauncher already holds the Launch
        // prefab when it wakes on the next line.
        scene.AddComponent<StartLauncher>().currentScene = launch;
        scene.SetActive(true);
        return scene;
    }

    /// <summary>An action on holder's processor, as the inspector wires it; repeating, as the scene's are.</summary>
    public static T AddAction<T>(GameObject holder, GameObject on, string fireKey) where T : AbstractAction
    {
        // The component goes on the on object, but the entry is added to holder's ActionProcessor,
        // so holder must already carry one with actionList set.
        T action = on.AddComponent<T>();
        action.fireKey = fireKey;
        action.actionType = ActionType.AT_REPEAT;
        ActionCollectionItem item = new ActionCollectionItem();
        item.Action = action;
        holder.GetComponent<ActionProcessor>().actionList.Param.Add(item);
        return action;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // A child follows its parent's active state, so components added under an inactive parent
        // wait to wake along with it.
        child.transform.parent = parent.transform;
        return child;
    }
}
