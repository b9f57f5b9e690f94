using UnityEngine;
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.Event;
using FennoDex.Scene;
using FennoDex.Resource;
using FennoDex.Util;
using com.model.bean.game.spec;
using com.model.thrift.global;

public class HomeController : SceneController
{

	private bool mark = false;
	//load 完成之前为 null
	public DCity data { get; set; }
	//等待状态
	public GameObject waitObj { get; set; }
	//建筑的mark
	public BuildingController buildMark { get; set; }
	//建造的数量
	private int buildingNum = 0;
	//建筑字典
	public Dictionary<int, BuildingController> buildingTable { get; set; }
	//副本字典
	public Dictionary<int, DungeonController> underTable = new Dictionary<int, DungeonController>();
	//下一层副本的mark
	public DungeonController underMark = null;

	//用来进房子的间隔
	private float refreshTimer = 0;
	//自己房子内的英雄数量
	private int heroNum = 0;
	//母视图
	public Transform heroLocation;
	//移动结束显示的按钮
	public float mouseDistance = 60 * 60;

	//房子内的英雄容器
	private List<HomeHeroController> _emitHeroList = null;
	public List<HomeHeroController> emitHeroList
	{
		get
		{
			if (_emitHeroList == null)
			{
				_emitHeroList = new List<HomeHeroController>();
			}
			return _emitHeroList;
		}
		set
		{
			_emitHeroList = value;
		}
	}
	//房子内的英雄容器
	private List<HomeHeroController> _homeHaveHeroList = null;
	public List<HomeHeroController> homeHaveHeroList
	{
		get
		{
			if (_homeHaveHeroList == null)
			{
				_homeHaveHeroList = new List<HomeHeroController>();
			}
			return _homeHaveHeroList;
		}
		set
		{
			_homeHaveHeroList = value;
		}
	}
	//新手恢复
	private bool canNewb = true;

	//头像
	private UIMainController mainUI = null;

	public Transform buildingLocation;
	public GameObject roleRoot;
	public GameObject buildingRoot;
	public GameObject activityBuildingRoot;
	public GameObject bottomRoot;
	public Transform undergroundRoot;
	public Transform cityLocation;
	public Transform activityLocation;
	public GameObject door;
	public GameObject hotel;
	public GameObject shop;
	public GameObject pvp;
	public GameObject airShip;
	public GameObject airShipPlatform;
	public GameObject carriage;
	public GameObject guild;
	public MailBoxController mailBoxCtrl;
	public HomeCameraController cameraInst { get; set; }
	public GameObject mainUIObject { get; set; }
	public GameGuideNpcController gameGuider;

	public Transform cameraPos;
	private bool firstFrame = true;
	private bool isFriend;
	public float cameraSizeY { get; set; }
	public float cameraSizeX { get; set; }

	public void setData(DCity data)
	{
		if (data == null)
		{
			return;
		}
		if (this.data == null)
		{
			this.data = data;
		}
		else
		{
			if (this.data.Mark >= data.Mark)
				return;
			this.data = data;
		}
	}

	public static List<DDungeon> getDungeonList(bool isFriend)
	{
		if (isFriend)
		{
			return FennoDex.Application.FennoDexApplication.Instance.Variables["F-DungeonList"] as List<DDungeon>;
		}
		else
		{
			return FennoDex.Application.FennoDexApplication.Instance.Variables["DungeonList"] as List<DDungeon>;
		}
	}

	public static List<DBuilding> getBuildingList(bool isFriend)
	{
		if (isFriend)
		{
			return FennoDex.Application.FennoDexApplication.Instance.Variables["F-BuildingList"] as List<DBuilding>;
		}
		else
		{
			return FennoDex.Application.FennoDexApplication.Instance.Variables["BuildingList"] as List<DBuilding>;
		}
	}

	public static List<DHero> getHeroList(bool isFriend)
	{
		if (isFriend)
		{
			return FennoDex.Application.FennoDexApplication.Instance.Variables["F-HeroList"] as List<DHero>;
		}
		else
		{
			return FennoDex.Application.FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
		}
	}

	public static DPlayerProfile getPlayerProfile(bool isFriend = false)
	{
		if (isFriend)
		{
			return FennoDex.Application.FennoDexApplication.Instance.Variables["F-DPlayerProfile"] as DPlayerProfile;
		}
		else
		{
			return FennoDex.Application.FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		}
	}

	public static DCity getCity(bool isFriend = false)
	{
		if (isFriend)
		{
			return FennoDex.Application.FennoDexApplication.Instance.Variables["F-DCity"] as DCity;
		}
		else
		{
			return FennoDex.Application.FennoDexApplication.Instance.Variables["DCity"] as DCity;
		}
	}

	public static DKingdom getKingdom(bool isFriend)
	{
		if (isFriend)
		{
			return FennoDex.Application.FennoDexApplication.Instance.Variables["F-DKingdom"] as DKingdom;
		}
		else
		{
			return FennoDex.Application.FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
		}
	}

	void Start()
	{
		if (FennoDex.Application.FennoDexApplication.Instance.Variables.ContainsKey("isFriendHome"))
		{
			isFriend = (bool)FennoDex.Application.FennoDexApplication.Instance.Variables["isFriendHome"];
		}
		excutePvpNewb();
		excuteFriendBoxNewb();
		excuteKingCompetitionpNewb();
		AudioManager.instance.playMusic("backGroundMusic", 1f);
		FennoDex.UI.UIManager.Instance.curSceneCtrl = this;
		buildingTable = new Dictionary<int, BuildingController>();
		emitHeroList = new List<HomeHeroController>();
		homeHaveHeroList = new List<HomeHeroController>();

		if (isFriend)
		{
			gameGuider.enabled = false;
		}
		cameraInst = cameraObject.GetComponent<HomeCameraController>();
		cameraInst.init();

		Vector2 resolution = cameraInst.tkCamera.TargetResolution;
		float pixels = cameraInst.tkCamera.CameraSettings.orthographicPixelsPerMeter;
		string isRetina = PlayerPrefs.GetString("IsRetina");
		cameraSizeX = resolution.x / pixels;
		cameraSizeY = resolution.y / pixels;
		cameraTrans.localPosition = new Vector3(cameraSizeX / 2, cameraSizeY / 2, 0);
		cameraInst.sceneSize = new Vector3(11360, 15975, 0);

		cameraInst.origPos = cameraTrans.localPosition;

		if (UIMainController.Instance == null)
		{
			UIMainController.createMainUI();
		}
		UIMainController.Instance.gameObject.SetActive(true);
		UIMainController.Instance.init();
		mainUIObject = UIMainController.Instance.gameObject;

		DGlobalProfile global = FennoDex.Application.FennoDexApplication.Instance.Variables["DGlobalProfile"] as DGlobalProfile;

		cameraInst.top = cameraInst.unityCamera.ScreenToWorldPoint(new Vector3(0, cameraSizeY * 1.3f + cameraSizeY / 2, 0));

		cityLocation.localPosition = new Vector3((float)global.CityPos, cityLocation.localPosition.y, cityLocation.localPosition.z);

		string activityName = global.ActivityName;

		if (activityName != null && !activityName.Equals(string.Empty))
		{
			Object o = ResourceManager.Instance.loadFromBundle("Activity", activityName + ".prefab");

			if (o != null)
			{
				GameObject go = (GameObject)Object.Instantiate(o);
				go.initGameObject(activityLocation, "ActivityPlaza");
				Transform tran = go.transform;
				List<string> activityBuildingList = global.ActivityBuilding;
				if (activityBuildingList != null)
				{
					for (int i = 0; i < activityBuildingList.Count; i++)
					{
						string name = activityBuildingList[i];
						Transform child = tran.FindChild((i + 1).ToString());
						if (child != null)
						{
							GameObject build = (GameObject)Object.Instantiate(activityBuildingRoot);
							build.initGameObject(child, null);
							BuildingController bc = build.GetComponent<BuildingController>();
							bc.refCameraTrans = cameraTrans;
							DBuilding building = new DBuilding();
							building.RefId = name;
							building.Position = -1000 - i;
							bc.setData(building);
						}
					}
				}
			}
		}

		//建造KAI
		DCity city = getCity(isFriend);
		setData(city);
		List<DBuilding> bdList = getBuildingList(isFriend);
		for (int i = 0; i < bdList.Count; i++)
		{
			DBuilding bd = bdList[i];
			createBuilding(bd);
		}
		List<DBuilding> list = FennoDex.Application.FennoDexApplication.Instance.Variables["BuildingList"] as List<DBuilding>;
		if (buildMark == null && global.BuildingLimit != list.Count)
		{
			GameObject buildMarkObj = (GameObject)Object.Instantiate(buildingRoot);
			buildMarkObj.initGameObject(buildingLocation, "-1");
			buildMark = buildMarkObj.GetComponent<BuildingController>();
			buildMark.refCameraTrans = cameraTrans;
			buildMark.homeRoot = this;
			DBuilding buildData = new DBuilding();
			buildData.RefId = "building-0";
			buildData.Position = -1;
			buildMark.setData(buildData);

			GameEvent slotState = FennoDex.Util.LuaUtil.createGameEvent("Game.SlotState");
			slotState.Param.Add("cityCtrl", this);
			slotState.Param.Add("buildingCtrl", buildMark);
			EventManager.Instance.pushEvent(slotState, gameObject);
		}

		//门KAI
		BuildingController doorController = door.GetComponent<BuildingController>();
		DBuilding doorData = new DBuilding();
		doorData.RefId = "building-FBM-1";
		doorData.Position = -100;
		doorController.refCameraTrans = cameraTrans;
		doorController.setData(doorData);
		//餐厅KAI
		BuildingController hotelController = hotel.GetComponent<BuildingController>();
		DBuilding hotelData = new DBuilding();
		hotelData.RefId = "building-LD-1";
		hotelData.Position = -101;
		hotelController.refCameraTrans = cameraTrans;
		hotelController.setData(hotelData);
		//商店KAI
		BuildingController shopController = shop.GetComponent<BuildingController>();
		DBuilding shopData = new DBuilding();
		shopData.RefId = "building-SD-1";
		shopData.Position = -102;
		shopController.refCameraTrans = cameraTrans;
		shopController.setData(shopData);
		//飞艇场KAI
		BuildingController airShipController = airShip.GetComponent<BuildingController>();
		DBuilding airShipData = new DBuilding();
		airShipData.RefId = "building-FT-1";
		airShipData.Position = -103;
		airShipController.refCameraTrans = cameraTrans;
		airShipController.setData(airShipData);
		BuildingController airShipPlatformController = airShipPlatform.GetComponent<BuildingController>();
		DBuilding airShipPlatformData = new DBuilding();
		airShipPlatformData.RefId = "building-FTT-1";
		airShipPlatformData.Position = -104;
		airShipPlatformController.refCameraTrans = cameraTrans;
		airShipPlatformController.setData(airShipPlatformData);
		//pvp 建筑
		BuildingController pvpController = pvp.GetComponent<BuildingController>();
		DBuilding pvpData = new DBuilding();
		pvpData.RefId = "building-JJC-1";
		pvpData.Position = -105;
		pvpController.refCameraTrans = cameraTrans;
		pvpController.setData(pvpData);
		//马车
		BuildingController carriageController = carriage.GetComponent<BuildingController>();
		DBuilding carriageData = new DBuilding();
		carriageData.RefId = "building-mache-1";
		carriageData.Position = -106;
		carriageController.refCameraTrans = cameraTrans;
		carriageController.setData(carriageData);
		adjustBuilding(0);

		BuildingController guildController = guild.GetComponent<BuildingController>();
		DBuilding guildData = new DBuilding();
		guildData.RefId = "building-GH-1";
		guildData.Position = -107;
		guildController.refCameraTrans = cameraTrans;
		guildController.setData(guildData);

		//副本KAI
		List<DDungeon> dungeonList = getDungeonList(isFriend);
		for (int i = 0; i < dungeonList.Count; i++)
		{
			DDungeon dg = dungeonList[i];
			createDungeon(dg);
		}
		adjustDungeon();

		startDungeonBuff();

		Vector3 towerPos = cameraInst.transform.InverseTransformPoint(underTable[2].gameObject.transform.position);

		if (FennoDex.Application.FennoDexApplication.Instance.Variables.ContainsKey("CurDungeon"))
		{
			FennoDex.Application.FennoDexApplication.Instance.Variables.Remove("CurDungeon");
			Vector3 dunPos = underMark.transform.position;
			if (dunPos.y < cameraInst.getBottomAnchor())
			{
				cameraTrans.position = new Vector3(dunPos.x, dunPos.y + cameraSizeY / 2 - 100, dunPos.z);
			}
			else
			{
				cameraTrans.position = new Vector3(dunPos.x, cameraInst.getBottomAnchor(), dunPos.z);
			}
		}
		GameEvent gameEvent = FennoDex.Util.LuaUtil.createGameEvent("Game.UpdateCity");
		gameEvent.Param.Add("cityCtrl", this);
		gameEvent.Param.Add("delay", "0");
		EventManager.Instance.pushEvent(gameEvent, gameObject);

		GameEvent buildingGameEvent = FennoDex.Util.LuaUtil.createGameEvent("Game.BuildingAI");
		buildingGameEvent.Param.Add("delay", "3");
		buildingGameEvent.Param.Add("cityCtrl", this);
		EventManager.Instance.pushEvent(buildingGameEvent, gameObject);

		DPlayerProfile dPlayerProfile = getPlayerProfile(isFriend);

		if (!NewbFSM.instance.isRunning)
		{
			GameEvent showBill = LuaUtil.createGameEvent("Game.ShowBill");
			showBill.Param.Add("delay", "1");
			showBill.Param.Add("cityCtrl", this);
			EventManager.Instance.pushEventAndExcute(showBill, gameObject);
		}
	}

	/// <summary>
	/// 新手教学
	/// </summary>
	void excutePvpNewb()
	{
		if (canNewb && !isFriend)
		{
			DPlayerProfile player = FennoDex.Application.FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
			IConstant constant = FennoDex.Application.FennoDexApplication.getSpecItem<IConstant>("constant-3");
			int val = (int)constant.Value;
			//目标出现
			if (player.Level >= val && player.NewbRecord > -val)
			{
				//使用频繁出现-预留UI可以统一管理
				GameObject rewardUIObj = FennoDex.UI.UIManager.Instance.getCurUI();
				if (rewardUIObj == null)
				{
					NewbFSM.instance.init(val);
					NewbFSM.instance.executeNextStep(true);
					canNewb = false;
				}
			}
		}
	}

	void excuteFriendBoxNewb()
	{
		if (canNewb && !isFriend)
		{
			DPlayerProfile player = FennoDex.Application.FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
			IConstant constant = FennoDex.Application.FennoDexApplication.getSpecItem<IConstant>("constant-28");
			int val = (int)constant.Value;
			//目标出现
			if (player.Level >= val && player.NewbRecord > -val)
			{
				//使用频繁出现-预留UI可以统一管理
				GameObject rewardUIObj = FennoDex.UI.UIManager.Instance.getCurUI();
				if (rewardUIObj == null)
				{
					NewbFSM.instance.init(val);
					NewbFSM.instance.executeNextStep(true);
				}
			}
		}
	}

	void excuteKingCompetitionpNewb()
	{
		if (canNewb && !isFriend)
		{
			DPlayerProfile player = FennoDex.Application.FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
			IConstant constant = FennoDex.Application.FennoDexApplication.getSpecItem<IConstant>("constant-32");
			int val = (int)constant.Value;
			//目标出现
			if (player.Level >= val && player.NewbRecord > -val)
			{
				//使用频繁出现-预留UI可以统一管理
				GameObject rewardUIObj = FennoDex.UI.UIManager.Instance.getCurUI();
				if (rewardUIObj == null)
				{
					NewbFSM.instance.init(val);
					NewbFSM.instance.executeNextStep(true);
					canNewb = false;
				}
			}
		}
	}

	//以后好友可以笑笑 作为预留传入变量标志
	public void isClick(bool adjust)
	{
		bool isFriend = (bool)FennoDex.Application.FennoDexApplication.Instance.Variables["isFriendHome"];
		List<DBuilding> list = HomeController.getBuildingList(isFriend);

		hotel.GetComponent<BuildingController>().mark = adjust;
		shop.GetComponent<BuildingController>().mark = adjust;

		if (buildMark != null)
		{
			buildMark.mark = adjust;
		}

		for (int i = 0; i <= list.Count - 1; i++)
		{
			buildingTable[i].mark = adjust;
		}
	}

	/**
	 * 建造生成
	 * */
	public void createBuilding(DBuilding data)
	{
		GameObject building = (GameObject)Object.Instantiate(buildingRoot);
		building.initGameObject(buildingLocation, "building");
		BuildingController tempController = building.GetComponent<BuildingController>();
		tempController.refCameraTrans = cameraTrans;
		tempController.homeRoot = this;

		tempController.setData(data);
		buildingTable.Add(tempController.pos, tempController);
		buildingNum++;
	}

	/**
	 * 副本生成
	 * */
	public void createDungeon(DDungeon data)
	{
		GameObject bottomObj = (GameObject)Object.Instantiate(bottomRoot);
		bottomObj.initGameObject(undergroundRoot, "dungeon");
		DungeonController tempController = bottomObj.GetComponent<DungeonController>();
		tempController.refCameraTrans = cameraTrans;
		tempController.homeRoot = this;

		tempController.setData(data);

		underTable[tempController.layer] = tempController;

		bottomObj.transform.localPosition = new Vector3(0, -(tempController.layer - 1) * 287, 0);
	}

	/**
	 * 建筑状态更新
	 * */
	public void updateBuilding(DBuilding data)
	{
		int pos = data.Position;
		BuildingController tempController = buildingTable[pos];

		tempController.setData(data);
	}

	/**
	 * 从 index 之后全部刷新
	 * */
	public void adjustBuilding(int startPos)
	{
		float nextX = 0;

		for (int i = 0; i < buildingNum; i++)
		{
			BuildingController bc = buildingTable[i];
			if (i >= startPos)
			{
				Vector3 pos = new Vector3(nextX, 0, 0);
				bc.transform.localPosition = pos;
			}
			nextX += bc.boundSize.x;
		}
		List<DBuilding> list = FennoDex.Application.FennoDexApplication.Instance.Variables["BuildingList"] as List<DBuilding>;
		DGlobalProfile global = FennoDex.Application.FennoDexApplication.Instance.Variables["DGlobalProfile"] as DGlobalProfile;

		if (buildMark != null && list.Count == global.BuildingLimit)
		{
			Object.DestroyImmediate(buildMark.gameObject);
		}

		if (buildMark != null && list.Count != global.BuildingLimit)
		{
			Vector3 pos = new Vector3(nextX, 0, 0);
			buildMark.transform.localPosition = pos;
			nextX += buildMark.boundSize.x;
			buildMark.refresh();
		}

		cameraInst.sceneSize = new Vector3(nextX + buildingLocation.transform.position.x, cameraInst.sceneSize.y, 0);

	}

	/**
	 * 刷新层
	 * */
	public void adjustDungeon()
	{
		bool isFriend = (bool)FennoDex.Application.FennoDexApplication.Instance.Variables["isFriendHome"];
		List<DDungeon> list = getDungeonList(isFriend);

		int num = list.Count;

		//自己
		if (undergroundRoot.FindChild((num + 1).ToString()) == null)
		{
			GameObject bottomObj = (GameObject)Object.Instantiate(bottomRoot);
			bottomObj.initGameObject(undergroundRoot, "dungeon");
			underMark = bottomObj.GetComponent<DungeonController>();
			underMark.refCameraTrans = cameraTrans;
			underMark.homeRoot = this;
			underMark.setDataTemp(num + 1);

			underTable.Add(underMark.layer, underMark);


			bottomObj.transform.localPosition = new Vector3(0, -num * 287, 0);
		}
		else
		{
			underMark = underTable[num + 1];
			underMark.homeRoot = this;
			underMark.setDataTemp(num + 1);
		}
		LuaUtil.setValueWithKeyToDictionary<string>(FennoDex.Application.FennoDexApplication.Instance.Variables, "underMark", underMark);

		//好友
		for (int i = 1; i < 3; i++)
		{
			if (undergroundRoot.FindChild((num + i + 1).ToString()) == null)
			{

				GameObject bottomObj = (GameObject)Object.Instantiate(bottomRoot);
				bottomObj.initGameObject(undergroundRoot, "dungeon");
				DungeonController dun = bottomObj.GetComponent<DungeonController>();
				dun.refCameraTrans = cameraTrans;
				dun.homeRoot = this;

				dun.setDataTemp(num + i + 1);

				bottomObj.transform.localPosition = new Vector3(0, -(num + i) * 287, 0);

				underTable.Add(num + i + 1, dun);
			}
		}
		if (num == 0)
		{
			cameraInst.sceneSize = new Vector3(cameraInst.sceneSize.x, -cameraInst.getBottomAnchor(), 0);
		}
		else
		{
			cameraInst.sceneSize = new Vector3(cameraInst.sceneSize.x, -cameraInst.getBottomAnchor() + 287 * (num - 1), 0);
		}
	}

	//开始副本buff
	private void startDungeonBuff()
	{
		List<DDungeon> buffList = new List<DDungeon>();
		bool isFriend = (bool)FennoDex.Application.FennoDexApplication.Instance.Variables["isFriendHome"];
		List<DDungeon> dungeonList = HomeController.getDungeonList(isFriend);
		int num = dungeonList.Count;

		buffList.Clear();
		for (int i = 0; i < num; i++)
		{
			DDungeon b = dungeonList[i];
			if (b.FightState == 1)
			{
				buffList.Add(b);
			}
		}
		GameEvent _2016buffAdd = FennoDex.Util.LuaUtil.createGameEvent("Game.DungeonBuff");
		_2016buffAdd.Param.Add("dunList", buffList);
		_2016buffAdd.Param.Add("delay", 10);
		EventManager.Instance.pushEvent(_2016buffAdd, undergroundRoot.gameObject);
	}

	//每帧刷新
	void Update()
	{
		if (firstFrame)
		{
			Vector3 camPos = cameraPos.position;
			camPos = cameraTrans.parent.InverseTransformPoint(camPos);
			cameraTrans.localPosition = new Vector3(camPos.x, cameraTrans.localPosition.y, cameraTrans.localPosition.z);
			firstFrame = false;
		}

		float distance = getMouseMoveDistance();

		// 引导更新
		NewbFSM.instance.run();

		//按钮出现逻辑 放到粗去
		if (getMouseUp() || distance >= mouseDistance)
		{
			if (BuildingController.curShowButtonBuilding != null && !NewbFSM.instance.isRunning)
				BuildingController.curShowButtonBuilding.hideButton();
		}

		//射线检测 点击函数
		GameObject go;
		if (checkClick(cameraInst.unityCamera, out go))
		{
			//不保证没问题 将来有其他物体进入 tag 不写 这个方法就会 崩溃 3-9

			string tagName = go.tag;

			//好友修改控制
			bool isFriend = (bool)FennoDex.Application.FennoDexApplication.Instance.Variables["isFriendHome"];

			if (isFriend)
			{
				if (tagName.Equals("dungeonTask"))
				{
					DungeonTaskController npcCtrl = go.GetComponent<DungeonTaskController>();
					npcCtrl.onClick();
				}
				else if (tagName.Equals("gate"))
				{
				}
				else if (tagName.Equals("building"))
				{
					BuildingController buildingCtrl = go.transform.parent.GetComponent<BuildingController>();
					buildingCtrl.onClick();
				}
				else if (tagName.Equals("buildButton"))
				{
					BuildButtonController buildButtonCtrl = go.transform.parent.GetComponent<BuildButtonController>();
					buildButtonCtrl.seclectButtonName = go.name;
					buildButtonCtrl.onClick();
				}
				else if (tagName.Equals("collect"))
				{
					DungeonBoxController boxCtrl = go.GetComponent<DungeonBoxController>();
					boxCtrl.onClick();
				}
			}
			else
			{
				if (tagName.Equals("building"))
				{
					BuildingController buildingCtrl = go.transform.parent.GetComponent<BuildingController>();
					buildingCtrl.onClick();
				}
				else if (tagName.Equals("pvp"))
				{
					BuildingController buildingCtrl = go.transform.parent.GetComponent<BuildingController>();
					buildingCtrl.onClick();
				}
				else if (tagName.Equals("carriage"))
				{
					BuildingController buildingCtrl = go.transform.parent.GetComponent<BuildingController>();
					buildingCtrl.onClick();
				}

				else if (tagName.Equals("underground"))
				{
					DungeonController gateCtrl = go.GetComponent<DungeonController>();
					gateCtrl.onClick();
				}
				else if (tagName.Equals("hero"))
				{
					HomeHeroController heroCtrl = go.GetComponent<HomeHeroController>();
					heroCtrl.onClick();
				}
				else if (tagName.Equals("buildButton"))
				{
					BuildButtonController buildButtonCtrl = go.transform.parent.GetComponent<BuildButtonController>();
					buildButtonCtrl.seclectButtonName = go.name;
					buildButtonCtrl.onClick();
				}
				else if (tagName.Equals("build"))
				{
					BuildingController buildingCtrl = go.transform.parent.parent.GetComponent<BuildingController>();
					buildingCtrl.onClick();
				}
				else if (tagName.Equals("mailBox"))
				{
					MailBoxController mailBoxCtrl = go.GetComponent<MailBoxController>();
					mailBoxCtrl.onClick();
				}
				else if (tagName.Equals("dungeonTask"))
				{
					DungeonTaskController npcCtrl = go.GetComponent<DungeonTaskController>();
					npcCtrl.onClick();
				}
				else if (tagName.Equals("guider"))
				{
					GameGuideNpcController guiderCtrl = go.GetComponent<GameGuideNpcController>();
					guiderCtrl.onClick();
				}
				else if (tagName.Equals("treasureChest"))
				{
					HomeMonsterController homeMonsterCtrl = go.GetComponent<HomeMonsterController>();
					homeMonsterCtrl.onClick();
				}
				else if (tagName.Equals("topBubble"))
				{
					HomeMonsterTopBubbleController homeMonsterTopBubbleCtrl = go.GetComponent<HomeMonsterTopBubbleController>();
					homeMonsterTopBubbleCtrl.onClick();
				}
				else if (tagName.Equals("guild"))
				{
					BuildingController buildingCtrl = go.transform.parent.GetComponent<BuildingController>();
					buildingCtrl.onClick();
				}
				else if (tagName.Equals("dungeonTreasure"))
				{
					DungeonTreasureController boxCtrl = go.GetComponent<DungeonTreasureController>();
					boxCtrl.onClick();
				}
				else if (tagName.Equals("collect"))
				{
					DungeonBoxController boxCtrl = go.GetComponent<DungeonBoxController>();
					boxCtrl.onClick();
				}
				else if (tagName.Equals("dungeonChallenage"))
				{
					DungeonChallenageController ctrl = go.GetComponent<DungeonChallenageController>();
					ctrl.onClick();
				}
			}
		}

		excutePvpNewb();
		excuteFriendBoxNewb();
		excuteKingCompetitionpNewb();
	}

	//固定 time 刷新
	void FixedUpdate()
	{
		if (emitHeroList.Count != 0)
		{
			refreshTimer += Time.deltaTime;
			if (refreshTimer >= 0.3f)
			{
				HomeHeroController hhc = emitHeroList[emitHeroList.Count - 1];
				emitHeroList.RemoveAt(emitHeroList.Count - 1);
				homeHaveHeroList.Add(hhc);

				hhc.gameObject.initGameObject(heroLocation, null);

				//这里假设门的坐标是最下方的位置
				int num = heroLocation.childCount;
				num %= 10;
				Vector3 temVec = hhc.transform.InverseTransformPoint(door.transform.position);
				hhc.transform.localPosition = new Vector3(temVec.x, 0, -num * 2);
				bool isFriend = (bool)FennoDex.Application.FennoDexApplication.Instance.Variables["isFriendHome"];
				List<DBuilding> list = getBuildingList(isFriend);
				DBuilding data = FennoDex.Util.LuaUtil.getValueWithIdFromList(list, "Id_I", hhc.data.HomeId) as DBuilding;

				hhc.goHome(data.Position, true, false);

				refreshTimer = 0;
			}
		}
	}

	public void emitHero(HomeHeroController hero)
	{
		emitHeroList.Add(hero);
	}

	public override void blurScreen(RenderTexture rt)
	{
		cameraObject.GetComponent<Camera>().targetTexture = rt;
	}

	public override void clearBlur()
	{
		cameraObject.GetComponent<UnityEngine.Camera>().targetTexture = null;
	}
}
