/*
 * Runs one building slot of the home city: it takes DBuilding records, picks and shows a matching
 * prefab, shows construction effects, counts staying heroes, routes taps to events or popups, and
 * animates one wandering hero beside the building. setData is where data comes in; it chooses
 * avatorPrefab, which onReload later creates under an "avator" child and onUnload destroys.
 * onClick either routes by name, tag and RefId or, while mark is set, asks to move selectHeroData
 * in; addHeroInBuilding sends that request and handleHttpMessage writes the reply into shared
 * player data and back through setData. onAIFrame decides when a wanderer is recorded in
 * stragglerTable and spawned, and Update then paces it between two anchors on a timer. Two static
 * fields, shared by every building, track whose button panel is shown and whose is waiting.
 */
using System.Collections;
using System.Collections.Generic;
using FennoDex.Action;
using UnityEngine;
using FennoDex.Resource;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Util;
using com.model.thrift.game;
using FennoDex.UI;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;

/// <summary>
/// Implements IInteractional through boundSize, mark, homeRoot, pos, textMesh and data, and
/// overrides onClick, onReload and onUnload; it sets the Loaded flag, which this class does not
/// declare.
/// </summary>
public class BuildingController : ReloadableController, IInteractional
{  
    public Transform buildingRoot;
    public GameObject overlayObject;
    public GameObject textObject;
    /// <summary>
    /// Prefab copied under effectAnchor while the building is not finished (State != 1).
    /// </summary>
    public GameObject buildFogEffect;
    /// <summary>
    /// Prefab copied under jianzaoBKAnchor at the same time as buildFogEffect.
    /// </summary>
    public GameObject jianzaoBKObj; 
    public GameObject roleRoot;
    public Transform effectAnchor;
    /// <summary>
    /// Parent of the wandering hero object, which is named by its slot number; the parent of this
    /// anchor also holds the "a-&lt;n&gt;" and "a-&lt;n&gt;-1" anchors used for walking.
    /// </summary>
    public Transform stragglerAnchor;
    public Transform jianzaoBKAnchor;
    private Transform cameraTrans;
    /// <summary>
    /// Chosen by setData from the "Home" or "Activity" bundle and created by onReload; onUnload
    /// keeps it so a later reload can rebuild the avatar.
    /// </summary>
    private Object avatorPrefab;
    /// <summary>
    /// Live copy of avatorPrefab; destroyed when a newer record brings a different RefId and on
    /// unload.
    /// </summary>
    private GameObject avator;
    /// <summary>
    /// effect and jianzaoBK are created together and destroyed together once State becomes 1.
    /// </summary>
    private GameObject effect;
    private GameObject jianzaoBK;
    /// <summary>
    /// Looked up once, on the first setData with pos &gt;= -1, and kept after that.
    /// </summary>
    private com.model.bean.game.spec.IBuilding spec;
    /// <summary>
    /// Read once from the application variable "DGlobalProfile".
    /// </summary>
    private com.model.thrift.global.DGlobalProfile globalProfile;

    /// <summary>
    /// Both static fields are shared by every BuildingController in the scene.
    /// </summary>
    private static BuildingController _willShowButtonBuilding;
    private static BuildingController _curShowButtonBuilding = null;
    /// <summary>
    /// Building whose button panel counts as shown; this class only reads it.
    /// </summary>
    public static BuildingController curShowButtonBuilding
    {
        get
        {
            return _curShowButtonBuilding;
        }
        set
        {
            _curShowButtonBuilding = value;
        }
    }

    /// <summary>
    /// Null clears the pending building; a non-null value is stored only when its pos is &gt;= 0
    /// and its name differs from the shown building's, otherwise the old value stays. Names are set
    /// from pos by setData, so with building "5" shown, building "3" becomes pending and tapping
    /// "5" again changes nothing. A non-null value reads curShowButtonBuilding.name, which
    /// showButton only does when a building is shown.
    /// </summary>
    public static BuildingController willShowButtonBuilding { //把上一个高亮的建筑重复点击时，这个变量会被设置
        get
        {
            return _willShowButtonBuilding;
        }
        set
        {
            if (value == null)
                _willShowButtonBuilding = null;
            else if (value.pos >= 0 && value.name != curShowButtonBuilding.name)
                _willShowButtonBuilding = value;
        }
    }

    /// <summary>
    /// One-based index of the first nonzero entry in BuffList; keeps its old value when every entry
    /// is zero.
    /// </summary>
    public int element { get; private set; }
    public Transform shuxingRoot; //建筑属性目录 

    public TextMesh fixL; //驻守英雄中宠物为1的个数
    public TextMesh noFixL; //驻守英雄中宠物不为1的个数
    public TextMesh idleL; //进驻英雄数量
    public TextMesh lockL; //锁住坑位的数量
    public TextMesh buildingNum; //编号
    public TextMesh overKillDiamond; //加速钻石数

    public BuildedButtonController buildedButtonCtrl;
    public BuildingButtonController buildingButtonCtrl;
    /// <summary>
    /// The "avator" child found in onReload; hidden during construction and shown once the building
    /// is finished.
    /// </summary>
    private GameObject buildObj; //建筑
    private int buildHeroNum;//建筑内英雄总数                          
    /// <summary>
    /// Set true by setData while State != 1; onReload reads it to keep the avatar hidden.
    /// </summary>
    public bool isReloadBuild { get; set; } //判断是否为建筑升级

    /// <summary>
    /// Overwritten by onAIFrame with the last hero it looked up.
    /// </summary>
    public DHero heroData { get; set; } //游走英雄的数据
    /// <summary>
    /// Sent as ResHero by addHeroInBuilding; its HomeId locates the hero's previous building when
    /// the reply arrives.
    /// </summary>
    public DHero selectHeroData { get; set; } //点击选择的驻守英雄数据

    #region implement IInteractional interface
    private DBuilding _data;

    public Vector3 boundSize
    {
        get
        {
            // Fixed 375 x 375 x 1 whatever the data is.
            return new Vector3(375, 375, 1);
        }
    }

    /// <summary>
    /// While true, a tap places selectHeroData here instead of opening menus; Start and
    /// handleHttpMessage reset it to false.
    /// </summary>
    public bool mark { get; set; } //可放置建筑英雄标识

    public HomeController homeRoot { get; set; }

    /// <summary>
    /// Copied from data.Position on each accepted setData: -1 is an empty slot, values &lt;= -1000
    /// load from the "Activity" bundle, and values &gt;= 0 get counters and overlays.
    /// </summary>
    public int pos { get; set; }

    /// <summary>
    /// Looks up the TextMesh on every access; null when textObject is not assigned.
    /// </summary>
    public TextMesh textMesh
    {
        get
        {
            if (textObject != null)
            {
                return textObject.GetComponent<TextMesh>();
            }
            return null;
        }
    }

    public DBuilding data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;
        }
    }
    #endregion

   
    /// <summary>
    /// The first record is always taken; later ones only when their Mark is strictly greater, so
    /// Mark works as a version number and an equal or older record returns without changing
    /// anything. For example, Mark 4 followed by Mark 5 is applied, but a second Mark 5 is ignored.
    /// When the newer record keeps the same RefId, flag is true and the existing avatar is kept; a
    /// different RefId destroys it, clears Loaded and picks a new prefab for onReload.
    /// </summary>
    public void setData(DBuilding data)
    {
        bool flag = false;
        if (this.data == null)
        {
            this.data = data;
        }
        else if (this.data.Mark < data.Mark)
        {
            if (!this.data.RefId.Equals(data.RefId))
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            this.data = data;
        }
        else
        {
            return;
        }
        pos = data.Position;
        // Shows only the first nonzero buff. For BuffList [0, 0, 7] the root is hidden at i = 0
        // and 1, then shown at i = 2 with sprite "shuxing3", text "+7" and element 3. All zeros
        // leave it hidden, and a null list leaves it as it was.
        List<int> buffList = this.data.BuffList;
        if (buffList != null)
        {
            for (int i = 0; i < buffList.Count; i++)
            {
                int val = buffList[i];
                if (val != 0)
                {
                    shuxingRoot.gameObject.SetActive(true);
                    Transform shuxingTrans = shuxingRoot.FindChild("shuxing"); 
                    shuxingTrans.FindChild("icon").GetComponent<tk2dSprite>().SetSprite("shuxing" + (i + 1).ToString());
                    shuxingTrans.FindChild("Text").GetComponent<TextMesh>().text = "+" + val.ToString();
                    element = i + 1; //属性值
                    break;
                }
                else
                {
                    shuxingRoot.gameObject.SetActive(false);
                }
            }
        }
        //生成建筑编号
        if (buildingNum != null)
        {
            // Label is one-based: pos 0 shows "1", and an empty slot (-1) shows "0".
            buildingNum.text = (pos + 1).ToString();
        }
        // An empty slot never shows the attribute root, even when a buff was found above.
        if (this.data.Position == -1)
        {
            shuxingRoot.gameObject.SetActive(false);
        }

        if (!flag)
        {
            if (avator != null)
            {
                GameObject.DestroyImmediate(avator);
                avator = null;
                Loaded = false;
            }
            // Positions at or below -1000 take their prefab from "Activity"; every other position
            // takes it from "Home".
            if (pos <= -1000)
            {
                avatorPrefab = ResourceManager.Instance.loadFromBundle("Activity", data.RefId);
            }
            else
            {
                avatorPrefab = ResourceManager.Instance.loadFromBundle("Home", data.RefId);
                if (avatorPrefab == null)
                {
                    // Fallback for a three-part RefId: "x-y-z" retries as "x-y" when the full name
                    // is not found in the bundle.
                    string[] strs = data.RefId.Split('-');
                    if (strs.Length == 3)
                    {
                        avatorPrefab = ResourceManager.Instance.loadFromBundle("Home", strs[0] + "-" + strs[1]);
                    }
                }
            }
        }
        // onClick and refresh compare this name with "-1", and the static button setter compares
        // names, so the object name must track pos.
        gameObject.name = pos.ToString();

        // spec is loaded only for pos >= -1; the slot-lock count below reads spec.SlotPriceList.
        if (pos >= -1)
        {
            if (spec == null)
            {
                spec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IBuilding>(data.RefId);
            }
            if (globalProfile == null)
            {
                globalProfile = FennoDexApplication.Instance.Variables["DGlobalProfile"] as com.model.thrift.global.DGlobalProfile;
            }
        }

        // Empty slot: hides the hero markers and progress text but leaves both effect anchors
        // active.
        if (pos == -1)
        {
            overlayObject.SetActive(false);
            textObject.SetActive(false);
            effectAnchor.gameObject.SetActive(true);
            jianzaoBKAnchor.gameObject.SetActive(true);
        }
        else if (pos > -1000 && pos >= -1)
        {
            overlayObject.SetActive(true);
            // Overlay children "1" to "5" show one marker per staying hero: 2 heroes show "1" and
            // "2" and hide "3" to "5", and more than five show all five.
            for (int i = 1; i <= 5; i++)
            {
                if (i <= data.StayHero.Count)
                {
                    overlayObject.transform.FindChild(i.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    overlayObject.transform.FindChild(i.ToString()).gameObject.SetActive(false);
                }
            }
            // Any State other than 1 counts as under construction: it plays a sound, raises
            // "Game.BuildingState" with the city and this controller, and hides the built avatar.
            if (data.State != 1) //是否开始建筑
            {
                AudioManager.instance.playSound("build-1",gameObject);
                textObject.SetActive(true);
                GameEvent evt = LuaUtil.createGameEvent("Game.BuildingState");
                evt.Param.Add("cityCtrl", homeRoot);
                evt.Param.Add("buildingCtrl", this);
                EventManager.Instance.pushEvent(evt, gameObject);
                // Both effects are created only when neither exists, so repeated updates during
                // construction do not stack copies; Unity's destroyed objects compare equal to
                // null, so effects destroyed earlier can be created again.
                if (effect ==null && jianzaoBK == null )
                {
                    effect = Instantiate(buildFogEffect) as GameObject;   
                    LuaUtil.initGameObject(effect, effectAnchor);
                    effectAnchor.gameObject.SetActive(true);
                    jianzaoBK = Instantiate(jianzaoBKObj) as GameObject;
                    LuaUtil.initGameObject(jianzaoBK, jianzaoBKAnchor);
                    jianzaoBKAnchor.gameObject.SetActive(true);
                }
                // Lets onReload know to keep the avatar hidden when it is created later.
                isReloadBuild = true;
                if (buildObj != null)
                {
                    buildObj.transform.gameObject.SetActive(false);
                }
            }
            else
            {
                // Finished: hides the progress text, destroys the fog and background effects and
                // shows the "avator" child if it has been created.
                textObject.SetActive(false);
                GameObject.DestroyImmediate(effect);
                GameObject.DestroyImmediate(jianzaoBK);
                isReloadBuild = false;
                if (buildObj != null)
                {
                    transform.FindChild("avator").gameObject.SetActive(true);
                }
            }
            // The "isFriendHome" variable must exist and hold a bool, or the cast throws; it
            // decides whether the hero and dungeon lists come from the friend's city or the
            // player's own.
            bool isFriendHome = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
            List<DHero> heroList = HomeController.getHeroList(isFriendHome);
            List<DDungeon> dungeonList = HomeController.getDungeonList(isFriendHome);

            // Counts every StayHero entry, including heroes in slots not in OpenList.
            int idleNum = data.StayHero.Count;
            idleL.text = "x" + idleNum;
            int[,] slotPriceList = spec.SlotPriceList;
            List<int> openList = data.OpenList;
            int lockNum = 0;
            // Counts SlotPriceList rows whose first column is not -1 and whose index is missing
            // from OpenList. With first columns [0, 100, -1, 200] and OpenList [0], rows 1 and 3
            // are counted, so the label reads "x2".
            for (int i = 0; i < slotPriceList.GetLength(0); i++)
            {
                if (slotPriceList[i, 0] != -1)
                {
                    bool isOpen = false;
                    for (int j = 0; j < openList.Count; j++)
                    {
                        if (openList[j] == i)
                        {
                            isOpen = true;
                            break;
                        }
                    }
                    if (!isOpen)
                    {
                        lockNum++;
                    }
                }

            }
            lockL.text = "x" + lockNum;
            // For each open slot holding a hero found in heroList, the hero counts as fixed when
            // its dungeon's RefId equals its spec's Gift. The other label is StayHero.Count minus
            // that number, so heroes in closed slots or missing from heroList count as not fixed;
            // 3 staying heroes with 1 match show "x1" and "x2".
            Dictionary<int, string> stayHeroTable = data.StayHero;
            int fixStayNum = 0;
            for (int i = 0; i < openList.Count; i++)
            {
                int pos = openList[i];
                string id;
                if (!stayHeroTable.TryGetValue(pos, out id))
                {
                    continue;
                }
                DHero hero = LuaUtil.getValueWithIdFromList(heroList, "Id_I", id) as DHero;
                if (hero == null)
                {
                    continue;
                }
                // Set whenever an open slot holds a known hero, which lets onAIFrame spawn a
                // wanderer; setData never clears it.
                appera = true;
                var dungeonRefId = default(string);
                com.model.bean.game.spec.IHero heroSpec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IHero>(hero.RefId);
                // Keeps the RefId of the last dungeon whose Id_I matches; when none matches the
                // value stays null and counts as fixed only if Gift is null too.
                foreach (DDungeon dungeon in dungeonList)
                {
                    if (dungeon.Id_I == hero.DungeonId)
                    {
                        dungeonRefId = dungeon.RefId;
                    }
                }
                if (dungeonRefId == heroSpec.Gift)
                {
                    fixStayNum++;
                }
            }
            fixL.text = "x" + fixStayNum;
            noFixL.text = "x" + (stayHeroTable.Count - fixStayNum);
        }
    }

    // 重写获取到的key点击事件方法
    public override void onClick()
    {
        // The object name is pos as text, so "-1" marks the empty slot; routing below uses that
        // name, the tag and the RefId.
        string buildCode = gameObject.name;
        GameObject HomeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        bool isFriend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
        // In a friend's city only buildings tagged "building" in real slots react, and they only
        // show their buttons.
        if (isFriend)
        {
            if (tag.Equals("building") && !buildCode.Equals("-1"))
            {
                showButton();
            }
        }
        else
        {
            if (mark == false)
            {
                // Empty slot: clears "SelectedBuilding", then SlotType 1 raises "Game.OpenSlot",
                // SlotType 4 raises "Game.isHaveBuilding" and runs it at once on the home root,
                // and any other type opens UICreateBuilding.
                if (buildCode.Equals("-1"))
                {   
                    FennoDexApplication.Instance.Variables.Remove("SelectedBuilding");
                    if (homeRoot.data.SlotType == 1)
                    {
                        GameEvent evt = LuaUtil.createGameEvent("Game.OpenSlot");
                        evt.Param.Add("cityCtrl", homeRoot);
                        evt.Param.Add("buildingCtrl", this);
                        EventManager.Instance.pushEvent(evt, HomeRoot);

                    }
                    else if (homeRoot.data.SlotType == 4)
                    {
                        //选择后创建
                        GameEvent evt2 = LuaUtil.createGameEvent("Game.isHaveBuilding");
                        EventManager.Instance.pushEventAndExcute(evt2, homeRoot.gameObject);
                    }
                    else
                    {
                        GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
                        evt.Param.Add("uiName", "UICreateBuilding");
                        evt.Param.Add("bundleName", "Home");
                        EventManager.Instance.pushEvent(evt, HomeRoot);
                    }
                }
                else
                {
                    // Door taps do nothing.
                    if (tag.Equals("door"))
                    {
                        return;
                    }
                    if (tag.Equals("hotel"))
                    {
                        // The two pub entries set "isTime" to opposite values before their popups:
                        // false here, true for the activity summon below.
                        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "isTime", false);
                        GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
                        evt.Param.Add("uiName", "UIPubHeroExtraction");
                        evt.Param.Add("bundleName", "Home");
                        EventManager.Instance.pushEvent(evt, HomeRoot);
                    }
                    else if (tag.Equals("shop"))
                    {
                        GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
                        evt.Param.Add("uiName", "UIShop-2");
                        evt.Param.Add("bundleName", "Global");
                        evt.Param.Add("param", "Home");
                        EventManager.Instance.pushEvent(evt, HomeRoot);
                        // The shop also shows the waiting indicator after its popup event is
                        // queued.
                        UIManager.waiting.show();
                    }
                    else if (tag.Equals("airShip"))
                    {
                        //中立节点点击
                        UIManager.Instance.popErrorDlg("ui.confirm.name.founctionNotOpen");
                    }
                    else if (tag.Equals("pvp"))
                    {                        
                        GameEvent evt = LuaUtil.createGameEvent("Game.Pvp");
                        EventManager.Instance.pushEvent(evt, HomeRoot);
                    }
                    else if (tag.Equals("carriage"))
                    {
                        GameEvent evt = LuaUtil.createGameEvent("Game.Carriage");
                        EventManager.Instance.pushEvent(evt, HomeRoot);
                    }
                    else if (data.RefId.StartsWith("activity-"))
                    {
                        //中立节点点击 活动
                        if (data.RefId.Equals("activity-QD"))
                        {
                            GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
                            evt.Param.Add("uiName", "UIGainEveryday");
                            evt.Param.Add("bundleName", "Home");
                            EventManager.Instance.pushEvent(evt, HomeRoot);
                        }else{
                            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "isTime", true);
                            GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
                            evt.Param.Add("uiName", "UIPubHeroSummon");
                            evt.Param.Add("bundleName", "Home");
                            EventManager.Instance.pushEvent(evt, HomeRoot);
                        }

                    }
                    else if (tag.Equals("guild"))
                    {
                        UIManager.Instance.popErrorDlg("ui.function.wait.for.open");
                    }
                    else
                    {
                        // Every other tag shows this building's button panel.
                        showButton();
                    }
                }
            }
            else
            {
                // Placement mode only accepts real buildings (Position >= 0). The building is full
                // when StayHero has as many entries as OpenList, such as 3 heroes in 3 open slots,
                // which shows an error; otherwise confirming calls addHeroInBuilding.
                if (data.Position >= 0)
                {
                    if (data.StayHero.Count >= data.OpenList.Count)
                    {
                        UIManager.Instance.popErrorDlg("ui.confirmDlg.error.this building is in full");
                    }
                    else
                    {
                        UIManager.Instance.popConfirmDlg("ui.building.isMove", addHeroInBuilding, null, "CommonConfirm-2");
                    }
                }
            }
        }

    }

    /// <summary>
    /// Sends a HEROTOBUILDING operation with the city id, this building's Position and
    /// selectHeroData; handleHttpMessage receives the reply and hides the waiting indicator shown
    /// here.
    /// </summary>
    private void addHeroInBuilding()
    {
        HttpRequest req = HttpRequest.createInstance(typeof(MHeroOperation));
        req.HandleMessage = handleHttpMessage;
        MHeroOperation reqData = req.RequestData as MHeroOperation;
        reqData.CityId = homeRoot.data.Id_I;
        reqData.OpType = MHeroOperationConstants.HEROTOBUILDING;
        int tempPos = data.Position;
        reqData.Pos = tempPos;
        reqData.ResHero = selectHeroData;
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    /// <summary>
    /// Applies the reply in order: refreshes the hero's previous building, updates the bag, city,
    /// hero and building lists, redraws this building, then leaves placement mode and closes the
    /// popups.
    /// </summary>
    private void handleHttpMessage(IRequest req)
    {
        MHeroOperation respData = MessageUtil.getResponseData(req) as MHeroOperation;
        // Groups the three reply fields that feed the player-data updates below.
        var resMessage = new {
            city = respData.ResCity,
            hero = respData.ResHero,
            building = respData.ResBuilding
        };
        List<DBuilding> buildingList = FennoDexApplication.Instance.Variables["BuildingList"] as List<DBuilding>;
        GameObject HomeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        HomeController controllerRoot = HomeRoot.GetComponent<HomeController>();
        // When the reply carries a building, it is stored in BuildingList; the hero's previous
        // building is found there by selectHeroData.HomeId, and its controller, taken from
        // buildingTable by Position, is redrawn.
        if (respData.Building != null)
        {
            K0Util.instance.updatePlayerData("BuildingList", respData.Building);
            DBuilding preBuilding = LuaUtil.getValueWithIdFromList(buildingList,"Id_I", selectHeroData.HomeId) as DBuilding;   
            BuildingController preBuildingCtrl =  controllerRoot.buildingTable[preBuilding.Position];
            preBuildingCtrl.setData(preBuilding);
            // If that building's wanderer object is the moved hero, HERO_GOHOME sends it toward
            // this building's Position, because setHeroState reads this controller's data.
            Transform preHeroTrans = preBuildingCtrl.stragglerAnchor.FindChild(preBuildingCtrl.num.ToString());
            HomeHeroController preHeroRole = preHeroTrans != null ? preHeroTrans.GetComponent<HomeHeroController>() : null;
            if (preHeroRole != null)
            {
                if (selectHeroData.Id_I == preHeroRole.data.Id_I)
                {
                    setHeroState(heroState.HERO_GOHOME, preHeroRole);
                }
            } 
        }
        //重置英雄数据
        K0Util.instance.removePlayerData("HeroBagList", resMessage.hero);
        DCity resCity = (DCity)K0Util.instance.updatePlayerData(resMessage.city);
        List<DHero> heroBagList = FennoDexApplication.Instance.Variables["HeroBagList"] as List<DHero>;
        controllerRoot.setData(resCity);
        K0Util.instance.updatePlayerData("HeroList", resMessage.hero);
        // setData applies this record only if its Mark is higher than the one already held.
        DBuilding res = (DBuilding)K0Util.instance.updatePlayerData("BuildingList", resMessage.building);
        setData(res);
        // Leaves placement mode: clicks, the camera's hero-move flag and mark are reset, and a
        // stored "UIHeroHomeObj" is removed from the variables and destroyed.
        controllerRoot.isClick(false);
        K0Util.instance.checkMessageExtension(respData);
        //修改状态  
        controllerRoot.cameraInst.isMoveHero = false;
        mark = false;
        if (FennoDexApplication.Instance.Variables.ContainsKey("UIHeroHomeObj"))
        {
            GameObject temp = FennoDexApplication.Instance.Variables["UIHeroHomeObj"] as GameObject;
            FennoDexApplication.Instance.Variables.Remove("UIHeroHomeObj");
            Destroy(temp);            
        }
        UIMainController.Instance.gameObject.SetActive(true);
        UIManager.Instance.popAllUI();  
        UIManager.waiting.hide();     
    }

    //刷新坑位图标显示
    public void refresh()
    {
        // Only the empty slot changes: SlotType 1 or 2 shows the avatar's "slot" child and hides
        // "building"; any other type shows "building" instead.
        string buildCode = gameObject.name;
        if (buildCode.Equals("-1"))
        {
            if (avator != null)
            {
                if (homeRoot.data.SlotType == 1){
                    avator.transform.FindChild("building").gameObject.SetActive(false);
                    avator.transform.FindChild("slot").gameObject.SetActive(true);
                }else if( homeRoot.data.SlotType == 2){
                    avator.transform.FindChild("building").gameObject.SetActive(false);
                    avator.transform.FindChild("slot").gameObject.SetActive(true);                    
                }else{
                    avator.transform.FindChild("building").gameObject.SetActive(true);
                    avator.transform.FindChild("slot").gameObject.SetActive(false);
                }            
            }              
        }
    }

    /// <summary>
    /// Creates the avatar only when none exists, names it "avator", copies this object's layer to
    /// it, updates the slot icon and resumes an ActionProcessor if there is one.
    /// </summary>
    protected override void onReload()
    {
        if (avator == null){      
            avator = Instantiate(avatorPrefab) as GameObject;    
            LuaUtil.initGameObject(avator, transform, "avator");
            exchangeLayer(avator, gameObject.layer);
            refresh();
            if (gameObject.GetComponent<ActionProcessor>() != null)
            {
                gameObject.GetComponent<ActionProcessor>().resume();
            }
            buildObj = transform.FindChild("avator").gameObject;
            // A carriage avatar gets its Animator from avatorObj and starts "idle" at rate 1.
            if (tag.Equals("carriage")){
                CarriageController buildCtl = avator.GetComponent<CarriageController>();
                buildCtl.animator = buildCtl.avatorObj.GetComponent<Animator>();
                buildCtl.rate = 1f;
                buildCtl.baseAnimation = "idle";
                buildCtl.playAnimation();
            }

        }
        // Both branches look up the child again, since the avatar may have just been created; it
        // stays hidden while isReloadBuild is set.
        if (!isReloadBuild){
            buildObj = transform.FindChild("avator").gameObject;
            buildObj.transform.gameObject.SetActive(true);
        }
        if (isReloadBuild)
        {
            buildObj = transform.FindChild("avator").gameObject;
            buildObj.transform.gameObject.SetActive(false);
        }

        Loaded = true;
    }

    /// <summary>
    /// Destroys only the live avatar and keeps avatorPrefab, then pauses an ActionProcessor if
    /// there is one so onReload can resume it.
    /// </summary>
    protected override void onUnload()
    {
        if (avator != null)
        {
            GameObject.DestroyImmediate(avator);
            avator = null;
        }
        if (gameObject.GetComponent<ActionProcessor>() != null)
        {
            gameObject.GetComponent<ActionProcessor>().pause();
        }
        Loaded = false;
    }

    /// <summary>
    /// While true, onAIFrame does nothing.
    /// </summary>
    public bool wait { get; set; }
    
    // 重新计算状态，控制行走到某个位置 速度 行为 等
    public void onAIFrame()
    {
        if (appera == true && wait == false)
        {
            bool isFriendHome = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
            IList heroList = HomeController.getHeroList(isFriendHome);
            IList dungeonList = HomeController.getDungeonList(isFriendHome);
            IList openList = data.OpenList;
            Dictionary<int, string> stayHeroTable = data.StayHero;
           
            for (int j = 1; j <= 1; j++)
            {
                // No wanderer yet: picks the first open slot whose hero is not already recorded,
                // is found in heroList, and is not fighting, then records it and spawns it.
                if (!stragglerTable.ContainsKey(j))
                {
                    bool hasExec = false;
                    for (int i = 0; i < openList.Count; i++)
                    {
                        int pos = (int)openList[i];
                        string id;
                        if (!stayHeroTable.TryGetValue(pos, out id))
                        {
                            continue;
                        }
                        bool heroObjInAnchors = false;
                        for (int k = 1; k <= 1; k++)
                        {
                            if (stragglerTable.ContainsKey(k) && stragglerTable[k].Equals(id))
                            {
                                heroObjInAnchors = true;
                                break;
                            }
                        }
                        if (heroObjInAnchors)
                        {
                            continue;
                        }
                        heroData = LuaUtil.getValueWithIdFromList(heroList, "Id_I", id) as DHero;
                        if (heroData == null)
                        {
                            continue;
                        }
                        string dungeonId = heroData.DungeonId;
                        DDungeon dungeonData = LuaUtil.getValueWithIdFromList(dungeonList, "Id_I", dungeonId) as DDungeon;
                        if (appera)
                        {
                            // A hero with an empty DungeonId, an unknown dungeon or a dungeon with
                            // FightState 0 may wander; a hero whose dungeon has FightState 2 is
                            // skipped.
                            if (dungeonId == string.Empty || dungeonData == null || dungeonData.FightState == 0)
                            {
                                LuaUtil.setValueWithKeyToDictionary(stragglerTable, j, id);
                                createStraggler(j, heroData);
                                hasExec = true; 
                                break;
                            }
                        }
                    }
                    if (hasExec)
                    { 
                        break;
                    }
                }
                else
                {
                    // A wanderer exists: if the hero is gone from heroList the frame ends, and if
                    // its dungeon is fighting the entry and object are removed and appera is
                    // cleared until setData finds staying heroes again.
                    string id = stragglerTable[j];
                    heroData = LuaUtil.getValueWithIdFromList(heroList, "Id_I", id) as DHero;
                    if(heroData == null){
                        return;
                    }
                    string dungeonId = heroData.DungeonId;
                    DDungeon  dungeonData = LuaUtil.getValueWithIdFromList(dungeonList, "Id_I", dungeonId) as DDungeon;
                    if (dungeonData!= null && dungeonData.FightState != 0)
                    {
                        stragglerTable.Remove(j); 
                        removeStraggler(j);
                        appera = false;
                        break;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Spawns at most one object: it returns when stragglerAnchor already has a child, even though
    /// onAIFrame recorded the entry first.
    /// </summary>
    private void createStraggler(int idx, DHero heroData)
    {
        if (rolePrefab == null){
            rolePrefab = homeRoot.roleRoot;
        }

        if (stragglerAnchor.childCount != 0)
        {
            return;
        }
        
        Transform tempAnchor = stragglerAnchor.parent.FindChild("a-" + idx.ToString());
        Transform nextTempAnchor = stragglerAnchor.parent.FindChild("a-" + idx.ToString() + "-1"); 
        // num lets Update and handleHttpMessage find the object, which is named by idx.
        num = idx;
        GameObject roleObj = Instantiate(rolePrefab) as GameObject;
        LuaUtil.initGameObject(roleObj, stragglerAnchor, idx.ToString());
        HomeHeroController role = roleObj.GetComponent<HomeHeroController>();
        role.refCameraTrans = homeRoot.cameraTrans;
        role.ctrlRoot = homeRoot;
        role.setData(heroData);
        // Starting timer at 3 means the first Update adds deltaTime, passes the 3-second check and
        // picks a state at once; start turns Update on.
        timer = 3f;
        start = true;
    }

    /// <summary>
    /// True while the hero walks toward the hotel's x position, false while it walks toward the
    /// "a-&lt;num&gt;-1" anchor.
    /// </summary>
    private bool forward = false;
    private bool start = false;
    public int num = 0; 
    private void Update()
    {
        if (start == false)
        {
            return;
        }
        
        // Update ends here while the wanderer object is missing, but the timer keeps counting.
        timer = timer + Time.deltaTime;
        if (stragglerAnchor.FindChild(num.ToString()) == null)
        {
            return;
        }
        HomeHeroController role = stragglerAnchor.FindChild(num.ToString()).GetComponent<HomeHeroController>();
        Transform tempAnchor = stragglerAnchor.parent.FindChild("a-" + num.ToString());
        Transform tempAnchor1 = homeRoot.hotel.transform;
        Transform nextTempAnchor = stragglerAnchor.parent.FindChild("a-" + num.ToString() + "-1"); 
        // Every 3 seconds a new action is drawn: 99% of draws pick type 1 to 4 uniformly (Unity's
        // int Random.Range excludes its upper bound), and 1% pick 5, which clears the role's state
        // and ends the frame. A draw of 0.42 might give type 3, which sets the run state and moves
        // at 180 units per second.
        if (timer > 3f && forward)
        {
            
            float a = UnityEngine.Random.Range(0f, 1f);
            if (a < 0.99f)
            {
                type = UnityEngine.Random.Range(1, 5);
            }
            else
            {
                type = 5;
            }
            role.turnLeft();
            // Enum.GetValues returns the values sorted, so index type - 1 gives the heroState
            // whose value equals type.
            heroState[] currentState = System.Enum.GetValues(typeof(heroState)) as heroState[];
            heroState state = currentState[type - 1];
            setHeroState(state, role);
            // Idle (1) and the HUANHU state (4) stand still; walk and run move.
            if (type == 1 || type == 4)
            {
                isMove = false;
            }
            else
            {
                isMove = true;
            }
            timer = 0;
            if (type == 5)
            {
                role.clearState();
                return;
            }
        }
        else if (timer > 3f && !forward)
        {
            float a = UnityEngine.Random.Range(0f, 1f);
            if (a < 0.99f)
            {
                type = UnityEngine.Random.Range(1, 5);
            }
            else
            {
                type = 5;
            }
            role.turnRight();
            heroState[] currentState = System.Enum.GetValues(typeof(heroState)) as heroState[];
            heroState state = currentState[type - 1];
            setHeroState(state, role);
            if (type == 1 || type == 4)
            {
                isMove = false;
            }
            else
            {
                isMove = true;
            }
            timer = 0;
            if (type == 5)
            {
                role.clearState();
                return;
            }

        }
        // Moves only along x, keeping y and z; MoveTowards never overshoots the target x. Walking
        // covers 60 units per second and running 180.
        if (forward && isMove == true && type == 2)
        {
            role.transform.position = Vector3.MoveTowards(role.transform.position, new Vector3(tempAnchor1.position.x, role.transform.position.y, role.transform.position.z), Time.deltaTime * walkSpeed);
        } 
        else if (forward && isMove == true && type == 3)
        {
            role.transform.position = Vector3.MoveTowards(role.transform.position, new Vector3(tempAnchor1.position.x, role.transform.position.y, role.transform.position.z), Time.deltaTime * runSpeed);
        } 
        else if (!forward && isMove == true && type == 2)
        {
            role.transform.position = Vector3.MoveTowards(role.transform.position, new Vector3(nextTempAnchor.position.x, role.transform.position.y, role.transform.position.z), Time.deltaTime * walkSpeed);
        }
        else if (!forward && isMove == true && type == 3)
        {
            role.transform.position = Vector3.MoveTowards(role.transform.position, new Vector3(nextTempAnchor.position.x, role.transform.position.y, role.transform.position.z), Time.deltaTime * runSpeed);
        }

        // Reaching or passing the right anchor turns the hero toward the hotel, and reaching the
        // hotel's x turns it back; both set walking with type 2 and set z to -pos, so a building
        // at pos 3 puts the hero at z = -3.
        if (role.transform.position.x >= nextTempAnchor.position.x)
        {
            forward = true;
            role.turnLeft();
            role.setBaseAnimation(animaName, 1f);
            type = 2;
            Vector3 temp = role.transform.localPosition;
            role.transform.localPosition = new Vector3(temp.x, temp.y, -pos); 
            isMove = true;
        } 
        else if (role.transform.position.x <= tempAnchor1.position.x)
        {
            forward = false;
            role.turnRight();
            role.setBaseAnimation(animaName, 1f);
            type = 2;
            Vector3 temp = role.transform.position;
            role.transform.position = new Vector3(temp.x, temp.y, -pos); 
            isMove = true;
        }
    }

    /// <summary>
    /// Run smoke is stopped first so that only the run state keeps it on; run plays "walk" at speed
    /// 3, and HERO_GOHOME sends the role to this building's Position.
    /// </summary>
    private void setHeroState(heroState stateNum, HomeHeroController role)
    {
        role.stopRunSmoke();
        switch (stateNum)
        {
            case heroState.HERO_IDLE:
                role.setBaseAnimation("idle", 1f);
                break;
            case heroState.HERO_WALK:
                role.setBaseAnimation("walk", 1f);
                break;
            case heroState.HERO_RUN:
                role.setBaseAnimation("walk", 3f);
                role.playRunSmoke();
                break;
            case heroState.HERO_HUANHU:
                role.setBaseAnimation("huanhu", 1f);
                break;
            case heroState.HERO_GOHOME:
                role.goHome(data.Position, true, true);
                break;
        }
    }

    /// <summary>
    /// Destroys only the object; the caller removes the stragglerTable entry, and start stays true,
    /// so Update simply returns while the object is missing.
    /// </summary>
    public void removeStraggler(int idx)
    {
        Transform straggler = stragglerAnchor.FindChild(idx.ToString());
        if (straggler != null)
        {
            GameObject.DestroyImmediate(straggler.gameObject);
        }
    }
    
    private bool isMove = true;
    /// <summary>
    /// Seconds since the last action was drawn.
    /// </summary>
    private float timer = 0;
    /// <summary>
    /// Current action, 1 to 5, matching heroState values.
    /// </summary>
    private int type;
    private string animaName = "walk";
    /// <summary>
    /// Speeds in world units per second used with Time.deltaTime.
    /// </summary>
    private float walkSpeed = 60f;
    private float runSpeed = 180f;
    /// <summary>
    /// Set by setData when an open slot holds a known hero; cleared when the wanderer goes to
    /// fight.
    /// </summary>
    public bool appera = false;
    /// <summary>
    /// Maps wanderer slot number to hero id; only key 1 is used.
    /// </summary>
    public Dictionary<int, string> stragglerTable;
    /// <summary>
    /// Taken from homeRoot.roleRoot the first time a wanderer is created.
    /// </summary>
    private Object rolePrefab;

    /// <summary>
    /// Creates stragglerTable unless something assigned it first, and starts outside placement
    /// mode.
    /// </summary>
    private void Start()
    {
        if (stragglerTable == null)
        {
            stragglerTable = new Dictionary<int, string>();
        }
        mark = false;
    }

    /// <summary>
    /// If another building's panel is shown, this one is only offered as pending through the
    /// setter's rules; otherwise State 1 shows the finished-building buttons and any other State
    /// shows the construction buttons.
    /// </summary>
    public void showButton()
    {
        if (curShowButtonBuilding != null)
        {
            // 表示这个建筑是准备要显示的，但是前面的建筑按钮还没有隐藏
            willShowButtonBuilding = this;
        }
        else
        {
            if (data.State == 1)
            {
                buildedButtonCtrl.show();
            }
            else
            {
                buildingButtonCtrl.show();
            }
        }
    }

    /// <summary>
    /// Picks the controller by the current State, so if State changes between show and hide, the
    /// other controller is the one hidden.
    /// </summary>
    public void hideButton()
    {
        if (data.State == 1)
        {
            buildedButtonCtrl.hide();
        }
        else
        {
            buildingButtonCtrl.hide();
        }
    }

    /// <summary>
    /// Values 1 to 5 match the type numbers that Update draws.
    /// </summary>
    enum heroState
    {
        HERO_IDLE = 1,
        HERO_WALK = 2,
        HERO_RUN = 3,
        HERO_HUANHU = 4,
        HERO_GOHOME = 5,
    }

}
