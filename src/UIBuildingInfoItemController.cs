using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Event;
using com.model.bean.game.spec;
using com.model.thrift.game;

/// <summary>
/// Class for ui building info item controller.
/// </summary>
public class UIBuildingInfoItemController : UIController
{
    /// <summary>
    /// The role root trans.
    /// </summary>
    public Transform roleRootTrans;
    /// <summary>
    /// The role prefab.
    /// </summary>
    public UnityEngine.Object rolePrefab;
    /// <summary>
    /// The icon.
    /// </summary>
    public UISprite icon;
    /// <summary>
    /// The icon label.
    /// </summary>
    public GameObject iconLabel;
    /// <summary>
    /// The jiantou.
    /// </summary>
    public GameObject jiantou;
    /// <summary>
    /// The has hero.
    /// </summary>
    private bool hasHero;
    /// <summary>
    /// The open id.
    /// </summary>
    private int openId;
    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="UIBuildingInfoItemController"/> first frame.
    /// </summary>
    /// <value><c>true</c> if first frame; otherwise, <c>false</c>.</value>
    public bool firstFrame { set; get; }
    /// <summary>
    /// The adjust.
    /// </summary>
    private bool adjust;



    /// <summary>
    /// Gets or sets the data.
    /// </summary>
    /// <value>The data.</value>
    public UIBuildingInfoController data { set; get; }
    /// <summary>
    /// Gets or sets the building data.
    /// </summary>
    /// <value>The building data.</value>
    public DBuilding buildingData { set; get; }
    
    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="UIBuildingInfoItemController"/> tf.
    /// </summary>
    /// <value><c>true</c> if tf; otherwise, <c>false</c>.</value>
    public bool tf { set; get; }
    /// <summary>
    /// Gets or sets the temp.
    /// </summary>
    /// <value>The temp.</value>
    public BuildingController temp { set; get; }
    /// <summary>
    /// Gets or sets the hero data.
    /// </summary>
    /// <value>The hero data.</value>
    public DHero heroData { set; get; }
    /// <summary>
    /// The building spec.
    /// </summary>
    public IBuilding buildingSpec;
    /// <summary>
    /// Gets or sets the hero ctrl.
    /// </summary>
    /// <value>The hero ctrl.</value>
    public UIHeroController heroCtrl { set; get; }



    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="UIBuildingInfoItemController"/> recovery finsh.
    /// </summary>
    /// <value><c>true</c> if recovery finsh; otherwise, <c>false</c>.</value>
    public bool recoveryFinsh { get; set; }
    /// <summary>
    /// Gets or sets a value indicating whether this instance is rend avaotr.
    /// </summary>
    /// <value><c>true</c> if this instance is rend avaotr; otherwise, <c>false</c>.</value>
    public bool isRendAvaotr { get; set; }
    /// <summary>
    /// Gets or sets the index of the hero.
    /// </summary>
    /// <value>The index of the hero.</value>
    public int heroIndex { get; set; }
    /// <summary>
    /// Gets or sets the index of the bed.
    /// </summary>
    /// <value>The index of the bed.</value>
    public int bedIndex { get; set; }
    /// <summary>
    /// Gets or sets the show list.
    /// </summary>
    /// <value>The show list.</value>
    public List<DHero> showList
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the ui root.
    /// </summary>
    /// <value>The ui root.</value>
    public UIBuildingInfoController uiRoot
    {
        get { return this.data as UIBuildingInfoController; }
        set
        {
            // Only the first assignment is kept; later values still drive the refresh below but
            // never replace the stored controller.
            if (this.data == null)
                this.data = value;

            // The list is rebuilt on every assignment, so it only holds the residents found in
            // this pass; the slot icon and bonus label start hidden and are shown only once an
            // avatar is built.
            showList = new List<DHero>();

            this.iconLabel.SetActive(false);
            this.icon.transform.parent.gameObject.SetActive(false);

            if (value != null)
            {
                // When tf is set, the caller has already supplied buildingData and temp, so they
                // are not taken from the root's transData.
                if (!tf)
                {
                    this.temp = value.transData as BuildingController;
                    this.buildingData = temp.data;
                }
                
                this.buildingSpec = value.spec;
                string nodeStr = this.transform.parent.gameObject.name;
                // The parent object's name must be an integer slot number; any other name makes
                // int.Parse throw.
                int node = int.Parse(nodeStr);
                Dictionary<int, string> stayHero =  this.buildingData.StayHero;
                List<int> openList = this.buildingData.OpenList;

                string heroId;
                hasHero = stayHero.TryGetValue(node, out heroId);

                // A slot counts as open only if its number appears in OpenList; a closed slot
                // clears heroData and stops before any avatar work.
                bool close = true;
                for (int i = 0, j = openList.Count; i < j; ++i)
                {
                    // openId keeps the last value compared, which is the matching slot number when
                    // the loop breaks early.
                    openId = openList[i];
                    if (node == openId)
                    {
                        close = false;
                        break;
                    }
                }

                if (close)
                {
                    heroData = null;
                    hasHero = false;
                    return;
                }
                else if (hasHero)
                {
                    //获得heroData
                    List<DHero> heroList = new List<DHero>();
                    // Throws if "isFriendHome" is absent or not a bool; when visiting a friend,
                    // heroes come from their list instead of the player's own.
                    bool isFriend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
                    if (isFriend)
                    {
                        heroList = FennoDexApplication.Instance.Variables["F-HeroList"] as List<DHero>;
                        heroData = LuaUtil.getValueWithIdFromList(heroList, "Id_I", heroId) as DHero;
                    }
                    else
                    {
                        heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
                        heroData = LuaUtil.getValueWithIdFromList(heroList, "Id_I", heroId) as DHero;
                    }
                          
                    foreach (KeyValuePair<int, string> o in data.buildingData.StayHero)
                    {
                        // The walk stops at the first empty or "null" entry, so residents after a
                        // gap are left out of showList.
                        if (!o.Value.Equals("null") && !o.Value.Equals(string.Empty))
                        {
                            foreach (DHero hero in heroList)
                            {
                                if (hero.Id_I.Equals(o.Value))
                                {
                                    // heroIndex records the slot key of this item's own hero among
                                    // the residents.
                                    if (this.heroData.Id_I.Equals(hero.Id_I))
                                    {
                                        this.heroIndex = o.Key;
                                    }
                                    this.showList.Add(hero);
                                    break;
                                }
                            }
                        }else
                        {
                            break;
                        }
                    }
                    
                    // Other listeners get this item and its hero through the "Game.Recover" event
                    // before the avatar is built.
                    GameEvent evt = LuaUtil.createGameEvent("Game.Recover");
                    evt.Param.Add("BuildingItemHeroData", heroData);
                    evt.Param.Add("UIBuildingInfoItemController",this);
                    EventManager.Instance.pushEvent(evt, gameObject); 
                    
                    // Throws if heroId matched no hero in the list, since heroData would be null
                    // here.
                    IHero specHero = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
                    IDungeon dungeon = FennoDexApplication.getSpecItem<IDungeon>(specHero.Gift);                 
                    JsonData config = FennoDexApplication.Instance.Config["string"] as JsonData;

                    List<DHero> heroList2 = new List<DHero>();
                    object obj = null;
                    if (FennoDexApplication.Instance.Variables.TryGetValue("BattleHeroList", out obj))
                    {
                        heroList2 = obj as List<DHero>;
                        foreach (DHero battleHeroData in heroList2)
                        {
                            if (battleHeroData.Id_I == heroData.Id_I)
                            {
                                break;
                            }
                        }
                    }

                    // The avatar is rebuilt only when isRendAvaotr was requested, and the flag is
                    // cleared afterwards so the next assignment does not rebuild it again.
                    if (this.isRendAvaotr)
                    {
                        if (roleRootTrans.childCount != 0)
                        {
                            GameObject tmp = this.roleRootTrans.GetChild(0).gameObject;
                            // DestroyImmediate is used so childCount is already zero for the check
                            // right below and a new avatar is created in the same pass.
                            DestroyImmediate(tmp);
                            this.iconLabel.SetActive(false);
                            jiantou.SetActive(true);
                        }

                        if (roleRootTrans.childCount == 0)
                        {
                            GameObject heroAvatar = UnityEngine.Object.Instantiate(rolePrefab) as GameObject;
                            LuaUtil.initGameObject(heroAvatar, roleRootTrans, null);
                            UIHeroController heroCtrl = heroAvatar.GetComponent<UIHeroController>();
                            heroCtrl.refCameraTrans = this.uiRoot.viewCamera.transform;
                            heroCtrl.setData(heroData);
                            heroCtrl.setBaseAnimation("idle", 1.0f);
                            heroCtrl.turnRight();
                            // A tired hero is drawn grayed out.
                            heroCtrl.isGray = heroData.TiredState;
                            this.heroCtrl = heroCtrl;
                            this.icon.transform.parent.gameObject.SetActive(true);

                            // The bonus label shows only when the hero's main element matches the
                            // building's attribute; the buff icon always shows the hero's element.
                            if (this.heroCtrl.heroSpec.ElementMain == this.data.spec.BuildAttribute)
                            {                            
                                this.iconLabel.SetActive(true);
                            }else
                            {
                                this.iconLabel.SetActive(false);
                            }
                            this.icon.spriteName = "ui-icon-buff-" + this.heroCtrl.heroSpec.ElementMain;
                            jiantou.SetActive(false);
                        }

                        this.isRendAvaotr = false;
                    }
                }
                else
                {
                    heroData = null;
                }
            }
        }
    }

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    void OnEnable()
    {
        // Each time the item is enabled, the avatar is rebuilt on the next Update.
        firstFrame = true;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // The rebuild runs once per enable, not every frame.
        if (!firstFrame)
        {
            return;
        }
        if (roleRootTrans.childCount != 0)
        {
            GameObject tmp = this.roleRootTrans.GetChild(0).gameObject;
            DestroyImmediate(tmp);
            this.icon.transform.parent.gameObject.SetActive(false);
            jiantou.SetActive(true);
        }

        // Without a resident hero the slot stays empty, with the arrow shown.
        if (hasHero && roleRootTrans.childCount == 0)
        {
            GameObject heroAvatar = UnityEngine.Object.Instantiate(rolePrefab) as GameObject;
            LuaUtil.initGameObject(heroAvatar, roleRootTrans, null);
            UIHeroController heroCtrl = heroAvatar.GetComponent<UIHeroController>();
            heroCtrl.refCameraTrans = this.uiRoot.viewCamera.transform;
            heroCtrl.setData(heroData);
            heroCtrl.setBaseAnimation("idle", 1.0f);
            heroCtrl.turnRight();
            heroCtrl.isGray = heroData.TiredState;

            this.icon.transform.parent.gameObject.SetActive(true);
            this.heroCtrl = heroCtrl;

            if (this.heroCtrl.heroSpec.ElementMain == this.data.spec.BuildAttribute)
            {
                this.iconLabel.SetActive(true);
            }
            else
            {
                this.iconLabel.SetActive(false);
            }
            this.icon.spriteName = "ui-icon-buff-" + this.heroCtrl.heroSpec.ElementMain;
            jiantou.SetActive(false);
        }

        // Cleared last, so an exception above lets the rebuild be tried again on the next frame.
        firstFrame = false;
    }
}
