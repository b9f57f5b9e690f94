/*
 * Drives the login screen. On start it restores saved credentials and settings, checks the app
 * version against the root config and, if the version is new enough, requests the server list over
 * HTTP. The response handler picks a world (the saved one, or the best-ranked after sorting),
 * stores its id in PlayerPrefs and the application variables, optionally starts SDK login and
 * shows the start view. The show methods each make one of four panels visible and hide the others.
 * chooseWorld must be set by handleMessage before showStart or showServer run, and both
 * handleMessage and showServer sort worldList in place.
 */
using System;
using System.Collections.Generic;

using FennoDex.Resource;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Cache;
using FennoDex.Util;
using K0.Native;

using UnityEngine;

using com.model.thrift.game;
using com.message.thrift.login;
using com.model.thrift.global;

using FennoDex.Controller;

public class LoginController : FrameController
{
    public GameObject launchBackground;
    public GameObject startView;
    public GameObject serverView;
    public GameObject inputView;
    public GameObject registerView;

    public GameObject serverGrid;
    public GameObject serverItem;

    public UILabel severName;
    public Transform severStates;

    public GameObject popErrorDlgActionPrefab;
    public GameObject replaceSceneActionPrefab;

    public GameObject loadingPrefab;

    public GameObject deBugPrefab;

    public UIInput account;
    public UIInput password;
    public UILabel ver;

    private bool isDebug { get; set; }

    /// <summary>
    /// Set once the server grid has been built, so later showServer calls reuse the existing items
    /// instead of rebuilding them.
    /// </summary>
    private bool serverInfoInited = false;
    private LinkedList<string> downloadList = new LinkedList<string>();
    /// <summary>
    /// Filled from the server-list response and null until handleMessage runs.
    /// </summary>
    private List<DWorld> worldList;
    public DWorld chooseWorld { get; set; }

    /// <summary>
    /// Instantiated from launchBackground in Start without a parent, so OnDestroy has to destroy it
    /// explicitly.
    /// </summary>
    private GameObject background;
    private int sum = 0;

    /// <summary>
    /// Stores the toggle's current state under the execute_newb key in the application constants.
    /// </summary>
    public void excuteNewb(UIToggle toggle) {
        FennoDexApplication.Instance.Constant["execute_newb"] = toggle.value;
    }

    void Start ()
    {
        // VersionName is both shown here and parsed below as a dotted three-part number.
        ver.text = "v" + PlayerPrefs.GetString("VersionName");

        transform.parent.FindChild("Texture").gameObject.SetActive(false);
        // Music volume defaults to full (1) when no setting has been saved.
        gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume", 1f);

        background = Instantiate(launchBackground) as GameObject;
        Transform background_bg = background.transform.FindChild("DLJM-2").FindChild("tk2dCamera");
        tk2dCamera my_camera = background_bg.GetComponent<tk2dCamera>();
        Vector2 target = my_camera.TargetResolution;

        // Pixels per meter scale with the target width relative to 1136: a 2272-wide target gives
        // 2, and a 1136-wide one gives 1.
        my_camera.CameraSettings.orthographicPixelsPerMeter = target.x / 1136;

        if (PlayerPrefs.GetString("account") != null) {
            account.value = PlayerPrefs.GetString("account");
            password.value = PlayerPrefs.GetString("password");
        }
        else {
            account.value = string.Empty;
            password.value = string.Empty;
        }

        // The debug constant must be present and boxed as a bool, or the cast throws.
        isDebug = (bool)FennoDexApplication.Instance.Constant["debug"];
        if (isDebug) {
            showDebug();
        }

        DRootConfig config = FennoDexApplication.Instance.Config["DRootConfig"] as DRootConfig;
        string verName = PlayerPrefs.GetString("VersionName");
        // Each of the three parts must be an integer. Fewer than three parts throws
        // IndexOutOfRangeException, and a non-numeric part throws FormatException.
        string[] verTemp = verName.Split('.');
        int head = int.Parse(verTemp[0]);
        int mid = int.Parse(verTemp[1]);
        int tail = int.Parse(verTemp[2]);
        // Parts are compared in order (head, then mid, then tail), so 1.10.0 is newer than 1.9.0.
        bool tooLow = head != config.VersionHead ? head < config.VersionHead
            : mid != config.VersionMid ? mid < config.VersionMid
            : tail < config.VersionTail;

        // A client that is too old only sees a confirm dialog whose action quits the app, and the
        // server list is never requested.
        if (tooLow) {
            UIManager.Instance.popConfirmDlg(
                "ui.confirmDlg.error.version is too low",
                () => {Application.Quit(); },
                null,
                "CommonConfirm"
            );
        }
        else {
            getServerList();
        }
    }

    private void getServerList(string name = null) {
        // handleMessage is attached as the response callback and carries the rest of the login
        // flow.
        HttpRequest req = HttpRequest.createInstance(typeof(MGetSeverList));
        req.HandleMessage = handleMessage;
        HttpTransport.Instance.post(req);
    }

    #region 显示界面

    /// <summary>
    /// 进入起始界面
    /// </summary>
    public void showStart() {
        // Only the start panel stays visible. The label and state icon reflect chooseWorld, which
        // must already be set.
        startView.SetActive(true);
        inputView.SetActive(false);
        serverView.SetActive(false);
        registerView.SetActive(false);

        severName.text = chooseWorld.Name;
        // Children of severStates are named 0, 1 and 2. Only the one matching the world's Status
        // is shown, and a Status outside 0 to 2 hides all three.
        for (int i = 0; i < 3; i++)
        {
            if (i == chooseWorld.Status)
            {
                severStates.FindChild(i+"").gameObject.SetActive(true);
            }
            else
            {
                severStates.FindChild(i + "").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 进入服务器选择界面
    /// </summary>
    public void showServer() {
        startView.SetActive(false);
        inputView.SetActive(false);
        serverView.SetActive(true);
        registerView.SetActive(false);

        // The grid is built only on the first visit, and later calls just switch panels.
        if (!serverInfoInited) {
            Transform parent = serverGrid.transform;
            for (int i = parent.childCount - 1; i >= 0; i--) {
                GameObject child = parent.GetChild(i).gameObject;
                // DestroyImmediate removes existing children at once, so Reposition below lays out
                // only the new items.
                DestroyImmediate(child);
            }
            // Sorts by Priority descending, then Idx descending. For example, worlds with
            // (Priority, Idx) of (2,5), (2,7) and (1,9) end up ordered as (2,7), (2,5), (1,9).
            worldList.Sort((DWorld left, DWorld right) =>
                {
                    if (left.Priority.CompareTo(right.Priority) == 0) {
                        return right.Idx.CompareTo(left.Idx);
                    }
                    else {
                        return right.Priority.CompareTo(left.Priority);
                    }
                }
            );
            for (int i = 0; i < worldList.Count; i++) {
                DWorld world = worldList[i];
                GameObject obj = Instantiate(serverItem) as GameObject;
                obj.initGameObject(serverGrid.transform, world.Id_I);
                UISeverItemController controller = obj.GetComponent<UISeverItemController>();
                controller.initItem(world, this);
                // Only the currently chosen world shows its toggle marker.
                if (world.Id_I == chooseWorld.Id_I) {
                    controller.toggle.SetActive(true);
                }
                else {
                    controller.toggle.SetActive(false);
                }
            }
            serverGrid.GetComponent<UIGrid>().Reposition();
            serverInfoInited = true;
        }
    }

    /// <summary>
    /// 进入注册界面
    /// </summary>
    public void showRegister() {
        startView.SetActive(false);
        inputView.SetActive(false);
        serverView.SetActive(false);
        registerView.SetActive(true);
    }

    /// <summary>
    /// 进入快速登录界面
    /// </summary>
    public void showInput() {
        startView.SetActive(false);
        inputView.SetActive(true);
        serverView.SetActive(false);
        registerView.SetActive(false);

        // The quick-login panel hides this background child, and hideAll shows it again.
        background.transform.FindChild("DLJM-3").FindChild("DLJM-1a").FindChild("DLJM-3a").gameObject.SetActive(false);
    }

    public void hideAll() {
        startView.SetActive(false);
        inputView.SetActive(false);
        serverView.SetActive(false);
        registerView.SetActive(false);

        background.transform.FindChild("DLJM-3").FindChild("DLJM-1a").FindChild("DLJM-3a").gameObject.SetActive(true);
    }

    public void showLoading() {
        // The loading flag is set before the loading view appears at 0. The loading prefab is then
        // parented to this controller and handed to the Game.StartScene event.
        ResourceLoadAction.isLoading = true;
        UIManager.loading.show();
        UIManager.loading.setValue(0f);
        GameObject prefab = Instantiate(loadingPrefab) as GameObject;
        prefab.initGameObject(this.transform);

        GameEvent loadEvent = LuaUtil.createGameEvent("Game.StartScene");
        EventManager.Instance.pushEvent(loadEvent, prefab);
    }

    public void showDebug() {
        deBugPrefab.SetActive(true);
    }

    #endregion

    private void handleMessage(IRequest req) {
        // The cast assumes the response is an MGetSeverList; any other type leaves null, and the
        // next line throws.
        MGetSeverList MGetSeverList_data = MessageUtil.getResponseData(req) as MGetSeverList;
        worldList = MGetSeverList_data.WorldList;

        string WorldId = PlayerPrefs.GetString("WorldId");
        bool isExist = false;
        if (!WorldId.Equals(string.Empty) && WorldId != null) {
            foreach (DWorld i in worldList) {
                if (i.Id_I.Equals(WorldId)) {
                    isExist = true;
                    chooseWorld = i;
                    break;
                }
            }
        }
        // When no saved world matches, the list is ranked by Priority descending, then Status
        // ascending, then Idx descending, and the first entry is taken. For example, between
        // (Priority 1, Status 2) and (Priority 1, Status 0), the Status 0 world wins. An empty
        // list makes worldList[0] throw.
        if (!isExist) {
            worldList.Sort((DWorld left, DWorld right) =>
                {
                    if (left.Priority.CompareTo(right.Priority) == 0) {
                        if (left.Status.CompareTo(right.Status) == 0) {
                            return right.Idx.CompareTo(left.Idx);
                        }
                        else {
                            return left.Status.CompareTo(right.Status);
                        }
                    }
                    else {
                        return right.Priority.CompareTo(left.Priority);
                    }
                }
            );
            chooseWorld = worldList[0];
            // The pick is persisted so that the next launch restores it through the branch above.
            PlayerPrefs.SetString("WorldId", chooseWorld.Id_I);
        }
        // The chosen id is also stored under WorldId in the application variables.
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "WorldId", chooseWorld.Id_I);

        startView.SetActive(true);

        severName.text = chooseWorld.Name;
        for (int i = 0; i < 3; i++)
        {
            if (i == chooseWorld.Status)
            {
                severStates.FindChild(i+"").gameObject.SetActive(true);
            }
            else
            {
                severStates.FindChild(i + "").gameObject.SetActive(false);
            }
        }

        // Any non-empty WithSDK setting triggers the native SDK login before the start view is
        // shown.
        if (!PlayerPrefs.GetString("WithSDK").Equals(string.Empty))
        {
            NativeCaller.sdkLogin();
        }
        showStart();
    }

    void OnDestroy() {
        if (background != null) {
            // The background lives outside this object's hierarchy, so it must be destroyed here
            // or it outlives the login screen.
            DestroyImmediate(background);
        }
        base.OnDestroy();
    }
}
