/*
 * Shows a building's current level beside the next level of the same type, and sends the upgrade
 * request. init must run first: it stores the BuildingController, finds the home and main UI
 * controllers that handleHttpMessage later refreshes, builds one material row per required item
 * through needMateral, and fills both columns from spec data. UpgradeBuilding posts the operation
 * and shows the waiting indicator. handleHttpMessage merges each non-null part of the reply into
 * shared player data and hides the indicator again. The upgrade button ends up disabled when no
 * next level exists or when any material is short.
 */
using com.message.thrift.city;
using com.model.bean.game.spec;
using com.model.thrift.game;

using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Resource;

/// <summary>
/// Class for uibuildingup controller.
/// </summary>
public class UIBuildingupController : UIController
{
    /// <summary>
    /// The building name.
    /// </summary>
	public UILabel buildingName;
    /// <summary>
    /// The buff unsure.
    /// </summary>
	public UILabel buffUnsure;
    /// <summary>
    /// The attributeicon.
    /// </summary>
	public UISprite attributeicon;
    /// <summary>
    /// The layer number.
    /// </summary>
	public UILabel layerNum;
    /// <summary>
    /// The slot number.
    /// </summary>
	public UILabel slotNum;
    /// <summary>
    /// The avator anchor.
    /// </summary>
	public Transform avatorAnchor;

    /// <summary>
    /// The next building info.
    /// </summary>
    public IBuilding nextBuildingInfo { get; private set; }
    /// <summary>
    /// The next building name.
    /// </summary>
	public UILabel nextBuildingName;
    /// <summary>
    /// The next buff unsure.
    /// </summary>
	public UILabel nextBuffUnsure;
    /// <summary>
    /// The next attributeicon.
    /// </summary>
	public UISprite nextAttributeicon;
    /// <summary>
    /// The next layer number.
    /// </summary>
	public UILabel nextLayerNum;
    /// <summary>
    /// The next slot number.
    /// </summary>
	public UILabel nextSlotNum;
    /// <summary>
    /// The next avator anchor.
    /// </summary>
	public Transform nextAvatorAnchor;

    /// <summary>
    /// The upgrade button.
    /// </summary>
	public UIButton upgradeButton;
    /// <summary>
    /// The diamond number.
    /// </summary>
	public UILabel diamondNum;
    /// <summary>
    /// The diamond icon.
    /// </summary>
	public UISprite diamondIcon;
    /// <summary>
    /// The material.
    /// </summary>
    public UnityEngine.Object material;
    /// <summary>
    /// The guild.
    /// </summary>
    public Transform guild;
    
    /// <summary>
    /// The cornS.
    /// </summary>
    public UISprite cornS;
    /// <summary>
    /// The cornL.
    /// </summary>
    public UILabel cornL;
    
    /// <summary>
    /// The building ctrl.
    /// </summary>
	private BuildingController buildingCtrl;
    /// <summary>
    /// The main ctrl.
    /// </summary>
	private UIMainController mainCtrl;
    /// <summary>
    /// The home ctrl.
    /// </summary>
	private HomeController homeCtrl;

    /// <summary>
    /// Init the specified param.
    /// </summary>
    /// <param name="param">Parameter.</param>
    public override void init (object param)
	{
		// The rest of init reads buildingCtrl.data, so param has to be the BuildingController of
		// the building being upgraded.
		transData = param;
		buildingCtrl = param as BuildingController;

		// The HomeController and its main UI controller are kept so the reply handler can refresh
		// the home view and resource bars.
		GameObject gb = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		homeCtrl = gb.GetComponent<HomeController>();
		mainCtrl = homeCtrl.mainUIObject.GetComponent<UIMainController>();
        // Material rows are built before any labels are filled. needMateral may disable the
        // upgrade button here, and the no-next-level branch below may disable it too; nothing in
        // init enables it again.
        needMateral(buildingCtrl.data);
		
		JsonData stringData = FennoDexApplication.Instance.Config["string"] as JsonData;

        
        // Current-level spec data is looked up by the building's RefId, and the displayed name
        // comes from the string config by the spec Id.
        IBuilding buildingInfo = FennoDexApplication.getSpecItem<IBuilding>(buildingCtrl.data.RefId);
		buildingName.text = JsonUtil.getString (stringData, "ui.building.name." + buildingInfo.Id);
		buffUnsure.text = "+" + buildingInfo.BuffUnsure;
		attributeicon.spriteName = "ui-icon-buff-" + buildingCtrl.element;
		layerNum.text = buildingInfo.Level.ToString ();
		slotNum.text = getSlotNum (buildingInfo.SlotPriceList).ToString ();

		GameObject buildingPrefab = ResourceManager.Instance.loadFromBundle ("Home", buildingInfo.Prefab) as GameObject;
		GameObject buildingAvator = UnityEngine.Object.Instantiate (buildingPrefab) as GameObject;
		// Avatars are grouped in steps of ten levels, so levels 0 to 9 use anchor child "1", 10 to
		// 19 use "2", and level 23 gives 23/10+1 = 3.
		int anchorIndex = buildingInfo.Level / 10 + 1;
		LuaUtil.initGameObject (buildingAvator, avatorAnchor.FindChild (anchorIndex.ToString ()), null);
		// The instantiated prefab keeps its own layers, so the anchor's layer is copied onto the
		// whole hierarchy to match the anchor's camera culling.
		exchangeLayer (buildingAvator, avatorAnchor.gameObject.layer);

		// The next level is the first spec with the same Type and a Level exactly one higher. If
		// there is none, nextBuildingInfo stays null.
		Dictionary<string,object>.ValueCollection coll = FennoDexApplication.getAllSpecItem<IBuilding> ();
		foreach (IBuilding item in coll)
		{
			if (buildingInfo.Type == item.Type && buildingInfo.Level + 1 == item.Level)
			{
				nextBuildingInfo = item;
				break;
			}
		}

		// With no next level, the right-hand column is blanked and the upgrade is blocked.
		if (nextBuildingInfo == null)
		{
            nextBuildingName.text = null;
            nextBuffUnsure.text = null;
            nextAttributeicon.spriteName = null;
            nextLayerNum.text = null;
            nextSlotNum.text = null;
            upgradeButton.isEnabled = false;
			diamondNum.text = "0";
		}
		else
		{
			nextBuildingName.text = JsonUtil.getString(stringData, "ui.building.name." + nextBuildingInfo.Id);
            nextBuffUnsure.text = "+" + nextBuildingInfo.BuffUnsure;
            nextAttributeicon.spriteName = "ui-icon-buff-" + buildingCtrl.element;
            nextLayerNum.text = nextBuildingInfo.Level.ToString ();
            nextSlotNum.text = getSlotNum(nextBuildingInfo.SlotPriceList).ToString ();
            
            buildingPrefab = ResourceManager.Instance.loadFromBundle("Home", nextBuildingInfo.Prefab) as GameObject;
            buildingAvator = UnityEngine.Object.Instantiate (buildingPrefab) as GameObject;
            // The anchor child is chosen from the current level, the same way as for the left
            // avatar.
            int nextAnchorIndex = buildingInfo.Level / 10 + 1;
            LuaUtil.initGameObject (buildingAvator, nextAvatorAnchor.FindChild (nextAnchorIndex.ToString ()), null);
            exchangeLayer (buildingAvator, nextAvatorAnchor.gameObject.layer);

            // money ends as the 1-based position of the last non-zero BuildPrice entry. For {500,
            // 0, 20} it becomes 3, so the cost label shows 20 and the sprite is ui-icon-small-3.
            int money = 0;
            for (int i = 1; i <= nextBuildingInfo.BuildPrice.Length; i++ )
            {
                if (nextBuildingInfo.BuildPrice[i-1] != 0)
                {
                    money = i;
                }
            }

            cornL.text = nextBuildingInfo.BuildPrice[money-1].ToString();
            cornS.spriteName = "ui-icon-small-" + money;
            
            
		}
	}

    /// <summary>
    /// Gets the slot number.
    /// </summary>
    /// <returns>The slot number.</returns>
    /// <param name="priceList">Price list.</param>
	private int getSlotNum (int[,] priceList)
	{
		// Counts the rows whose first three columns are all zero. For example, rows {0,0,0},
		// {0,0,0}, {100,0,0} give 2. Only columns 0 to 2 are read, so each row needs at least
		// three.
		int num = 0;
		int dataLen = priceList.GetLength (0);
		for (int i = 0; i < dataLen; i++)
		{
			int p0 = priceList [i, 0];
			int p1 = priceList [i, 1];
			int p2 = priceList [i, 2];
			if (p0 == 0 && p1 == 0 && p2 == 0)
			{
				num++;
			}
		}
		return num;
	}

    /// <summary>
    /// Exchanges the layer.
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="layer">Layer.</param>
	private void exchangeLayer (GameObject go, int layer)
	{
		// Sets the layer on go, then recurses depth-first through every descendant.
		go.layer = layer;
		int childrenNum = go.transform.childCount;
		for (int i = 0; i < childrenNum; i++)
		{
			exchangeLayer (go.transform.GetChild (i).gameObject, layer);
		}
	}

    /// <summary>
    /// Upgrades the building.
    /// </summary>
    public void UpgradeBuilding ()
	{
		DCity cityData = FennoDexApplication.Instance.Variables ["DCity"] as DCity;
		DPlayerProfile profileData = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
		
		// The request carries only the operation type, the current city id and this building's id.
		// The reply arrives in handleHttpMessage.
		HttpRequest req = HttpRequest.createInstance (typeof(MBuildingOperation));
		req.HandleMessage = new RequestCallback (handleHttpMessage);
		MBuildingOperation data = req.RequestData as MBuildingOperation;
		data.OpType = MBuildingOperationConstants.UPGRADE;
		data.CityId = cityData.Id_I;
		data.BuildingId = buildingCtrl.data.Id_I;
		HttpTransport.Instance.post (req);
		// The waiting indicator stays up until handleHttpMessage hides it.
		UIManager.waiting.show ();
	}

    /// <summary>
    /// Handles the http message.
    /// </summary>
    /// <param name="req">Req.</param>
	private void handleHttpMessage (IRequest req)
	{
		// Each part of the reply is optional and applied only when present. A reply carrying only
		// a building refreshes just the building list and the home view.
		MBuildingOperation obj = MessageUtil.getResponseData(req) as MBuildingOperation;
		DBuilding building = obj.ResBuilding;
		DCity city = obj.ResCity;
		if (obj.ResPlayerProfile != null)
		{
			K0Util.instance.updatePlayerData (obj.ResPlayerProfile);
			mainCtrl.updateRes ();
		}
		
		if (building != null)
		{
			// The returned building replaces its entry in BuildingList, then the home view redraws
			// it and re-adjusts with argument 0.
			K0Util.instance.updatePlayerData ("BuildingList", building);
			homeCtrl.updateBuilding (building);
			homeCtrl.adjustBuilding (0);
		}
		if (obj.HeroBagList != null)
		{
			K0Util.instance.updatePlayerDataList ("HeroList", obj.HeroBagList);
		}
		if (obj.ResBag != null)
		{
			K0Util.instance.updatePlayerData (obj.ResBag);
		}
        // PropList is replaced before removals are applied, so ids in ResRemovePropList are
        // removed from the updated list.
        if (obj.ResPropList != null)
        {
            K0Util.instance.updatePlayerDataList("PropList", obj.ResPropList);
        }

        if (obj.ResRemovePropList != null)
        {
            for (int i = 0; i < obj.ResRemovePropList.Count; i++)
            {
                K0Util.instance.removePlayerData("PropList", obj.ResRemovePropList[i]);
            }
        }

		// A returned city only triggers the main UI refresh of gold, diamonds and friends; this
		// method does not store the city object.
		if (city != null)
		{
			mainCtrl.SetGoldAndDiamondAndFriend();
		}

		// The extension check runs on every reply, before the waiting indicator is hidden.
		K0Util.instance.checkMessageExtension (obj);
		UIManager.waiting.hide();		
	}

    /// <summary>
    /// Needs the materal.
    /// </summary>
    /// <param name="build">Build.</param>
    private void needMateral(DBuilding build)
    {
        int noEnough = 0;
        IBuilding spec = FennoDexApplication.getSpecItem<IBuilding>(build.RefId);
        
        // Each NeedAwardList entry is an item name and a count joined by 'X'; for example, "abcX5"
        // becomes setData("abc", 5). Entries that are null or the text "null" are skipped.
        for (int i = 0; i < spec.NeedAwardList.Length; i++)
        {
            if (spec.NeedAwardList[i] != null && (!spec.NeedAwardList[i].Equals("null")))
            {
                
                string[] ONE = spec.NeedAwardList[i].Split('X');
                GameObject go = UnityEngine.Object.Instantiate(material) as GameObject;
                LuaUtil.initGameObject(go, guild, i.ToString());
                UIBuildingUPItemController controller = go.GetComponent<UIBuildingUPItemController>();
                controller.setData(ONE[0],int.Parse(ONE[1]));

                // setData sets fullNeed to false when the carried amount is below the required
                // count, and each such row is counted here.
                if (!controller.fullNeed)
                {
                    noEnough++;
                }
            }
        }
        
        // One short material is enough to block the upgrade.
        if (noEnough > 0)
        {
            this.upgradeButton.isEnabled = false;
        }
    }
}
