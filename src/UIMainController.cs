/*
 * Drives the main-screen HUD. It shows gold, diamonds, level, experience and power for the current
 * or visited player, and toggles markers for new bag items, new heroes, task rewards and activity
 * rewards. createMainUI builds one instance from a prefab and requests a profile update. init then
 * reads profile, spec and VIP data from the application's Variables store and switches between
 * own-home and friend-home layouts. init must run before the gold-label methods, because they read
 * constInfo and only init assigns it. Update polls task rewards about every five seconds, and
 * OnEnable refreshes the markers and the rebirth button.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.UI;
using FennoDex.Resource;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Network.Http.Request;
using K0.Native;
using com.model.thrift.game;
using com.model.bean.game.spec;
using com.message.thrift.city;
using LitJson;


public class UIMainController : UIController
{

	public UILabel goldLabel;
	public UILabel diamondLabel;
	public UILabel friendshipLabel;
	public UILabel experienceLabel;
	public UILabel actionLabel;

	public GameObject shouHuo;
	public GameObject dungeon;
	public GameObject xiangZi;

	public UILabel taskCount;
    public GameObject taskNumIcon;
    
	public UILabel bagNew;
    public GameObject bagNewIcon;
    
	public GameObject heroNewIcon;
	public UILabel heroNew;

	public Transform powerRoot;
	public UILabel dengji;
	public UISlider expBar;


	/// <summary>
	/// Seconds Update has added up since the last task-reward poll; it is reset to zero once it
	/// passes 5.
	/// </summary>
	private float  timer;
	public UILabel daojishi;


	public UILabel playerName;
	public UILabel friendName;

	public GameObject right;
	public GameObject rightBottom;
	public GameObject friendRightBottom;
	public GameObject left;
	public GameObject leftBottom;
	public GameObject back;
	public GameObject noTouch;
	public GameObject pvpBack;
	public Transform vipLevelParent;
	public UITexture kingHeadTex;
	public GameObject kingName;
	public Transform bossCome;
	public UIButton rebirthHero;

	public GameObject activity;
	public GameObject chongzhi;
	public GameObject vip;
	public GameObject icon;
	public GameObject activityTipIcon;
	public GameObject topleft;

	public GameObject firstCharge;
	public GameObject signIn;


	/// <summary>
	/// Set by createMainUI from the instantiated prefab and null until then, so Instance returns
	/// null before the main UI exists.
	/// </summary>
	private static UIMainController _instance = null;
	private Vector3 shouhuoPos
	{
		get;set;
	}

	public com.model.thrift.game.DPlayerProfile playerProfileData
	{
		get;
		set;
	}
	public IPlayer playerInfo
	{
		get;
		set;
	}

	/// <summary>
	/// Spec entry "constant-20", assigned in init. Gold above its Value makes the gold label show
	/// 99999999 instead of the real amount.
	/// </summary>
	IConstant constInfo;

	public List<GameObject> ObjList = new List<GameObject>();
	public List<DChat> chatList = new List<DChat>();
	public GameObject talkChatItem;
	public Transform tableTrans;

	/// <summary>
	/// Last result of getCoinTargetPositionInWorld, kept here as well as returned.
	/// </summary>
	private Vector3 coinTarget = Vector3.zero;
    
    /// <summary>
    /// Read by friendBoxIcon and setKingHeadTexture. The other methods read the "isFriendHome"
    /// variable into a local instead.
    /// </summary>
    public bool isFriend{ get;set; }
    
    
    public static UIMainController Instance
    {
        get
        {
            return _instance;
        }
    }
    
	/// <summary>
	/// Builds the main UI only once; later calls do nothing while _instance is set. The prefab from
	/// the "Global" bundle is attached under uiMainAttach and gets a Game.UpdateProfile event with
	/// delay "0". Only after that is its UIMainController cached.
	/// </summary>
	public static void createMainUI()
    {
        if (_instance == null)
        {
            Transform parent = UIManager.Instance.uiMainAttach;
            Object mainUIPrefab = ResourceManager.Instance.loadFromBundle("Global", "MainUI.prefab");
			GameObject mainUI = Instantiate(mainUIPrefab) as GameObject;
            LuaUtil.initGameObject(mainUI, parent, "MainUI");
            
            GameEvent gameEvent1 = LuaUtil.createGameEvent("Game.UpdateProfile");
            LuaUtil.setGameEventParam(gameEvent1, "delay", "0");
			EventManager.Instance.pushEvent(gameEvent1, mainUI);
            
            _instance = mainUI.GetComponent<UIMainController>();
		}
	}

	/// <summary>
	/// Routes a changed data-list name to the matching marker refresh. It returns early when no
	/// DBag is stored, and names other than the listed ones are ignored.
	/// </summary>
	public void updateIconMark(string dataName)
	{
		DBag dBag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
		if (dBag == null)
			return;
		if (dataName.Equals("EquipList") || dataName.Equals("GemList") || dataName.Equals("MedicaList") || dataName.Equals("PropList"))
		{
			updateBagIcon();
		}
		else if (dataName.Equals("HeroBagList") || dataName.Equals("HeroList"))
		{
			updateHeroIcon();
		}
		else if (dataName.Equals("EquipChipList") || dataName.Equals("HeroChipList"))
		{
			updateChipIcon();
		}
	}

	/// <summary>
	/// Shows the bag marker when the server's NewBag count is greater than the count saved under
	/// "ui-bag-mark", and a missing key counts as 0. For example, NewBag 3 with nothing saved shows
	/// the marker, while NewBag 2 with 2 saved hides it. Without a DBag, both the label and the
	/// icon are hidden.
	/// </summary>
	public void updateBagIcon()
	{
		if (!FennoDexApplication.Instance.Variables.ContainsKey("DBag"))
		{
			this.bagNew.gameObject.SetActive(false);
			this.bagNewIcon.SetActive(false);
			return;
		}
	 
		DBag dBag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
		int newBag = dBag.NewBag;
		int localNewData = 0;
		if (PlayerPrefs.HasKey("ui-bag-mark"))
			localNewData = PlayerPrefs.GetInt("ui-bag-mark");

		if (newBag > localNewData)
		{
			bagNewIcon.SetActive(true);
		}
		else
		{
			bagNew.gameObject.SetActive(false);
			bagNewIcon.SetActive(false);
		}
	}

	/// <summary>
	/// Same comparison as updateBagIcon, using NewHero and the "ui-hero-mark" key.
	/// </summary>
	public void updateHeroIcon()
	{
		if (!FennoDexApplication.Instance.Variables.ContainsKey("DBag"))
		{
			heroNew.gameObject.SetActive(false);
			this.heroNewIcon.SetActive(false);
			return;
		}
		
		DBag dBag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
		int newHero = dBag.NewHero;
		int localNewData = 0;
		if (PlayerPrefs.HasKey("ui-hero-mark"))
			localNewData = PlayerPrefs.GetInt("ui-hero-mark");

		if (newHero > localNewData)
		{
			heroNewIcon.SetActive(true);
		}
		else
		{
			heroNew.gameObject.SetActive(false);
			heroNewIcon.SetActive(false);
		}
	}

	public void updateChipIcon()
	{
	}

	/// <summary>
	/// Refreshes markers and the rebirth button each time the HUD is enabled. UpdateInfo indexes
	/// Variables["isFriendHome"] directly, so that entry must exist before the object is enabled.
	/// </summary>
	protected void OnEnable()
	{
		updateBagIcon();
		updateChipIcon();
		updateHeroIcon();
		UpdateInfo();
	}

	/// <summary>
	/// Expects "current_scene", "isFriendHome", "DPlayerProfile", "DVip" and "DungeonList" in
	/// Variables, and also "DBag" on the own-home path. constInfo is read first because
	/// updateCoinLabel and SetGoldAndDiamondAndFriend compare gold against it.
	/// </summary>
	public void init()
	{
		string currentScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
		bool isFriend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];

		constInfo = FennoDexApplication.getSpecItem<IConstant>("constant-20");
		this.playerProfileData = HomeController.getPlayerProfile(isFriend);
		updatePlayerName(this.playerProfileData);

		playerInfo = FennoDexApplication.getSpecItem<IPlayer>(playerProfileData.Level.ToString());
		long preExp = 0;

		// Experience is shown relative to the previous level's Exp2 threshold. Level 1 has no
		// previous level, so its base is 0.
		if (playerProfileData.Level - 1 != 0)
		{
			IPlayer preLevelPlayerInfo = FennoDexApplication.getSpecItem<IPlayer>((playerProfileData.Level - 1).ToString());
			preExp = preLevelPlayerInfo.Exp2;
		}
		else
		{
			preExp = 0;
		}

		this.pvpBack.SetActive(false);

		int curExp = Mathf.CeilToInt((float)playerProfileData.CurExp);
		UILabel limitLabel = this.powerRoot.FindChild("zuida").GetComponent<UILabel>();
		limitLabel.text = playerInfo.Power.ToString();

		UILabel currentLabel = this.powerRoot.FindChild("xianyou").GetComponent<UILabel>();
		// Example: at level 3 with a previous-level Exp2 of 200, CurExp 350.2 rounds up to 351, so
		// newExp is 151. With Exp1 of 300 the bar is about 0.50 and the label reads 151/300.
		float newExp = (float)curExp - (float)preExp;
		expBar.value = (float)(newExp / playerInfo.Exp1);
		currentLabel.text = playerProfileData.CurPower.ToString();
		UISlider powerBar = this.powerRoot.FindChild("Progress Bar").GetComponent<UISlider>();
		// The power bar is current power over this level's Power cap, so 30 of 60 gives 0.5.
		powerBar.value = ((float)playerProfileData.CurPower / (float)(playerInfo.Power));
		SetGoldAndDiamondAndFriend();
		experienceLabel.text = (curExp - (int)preExp) + "/" + playerInfo.Exp1;
		dengji.text = playerProfileData.Level.ToString();
		updateCoinLabel(playerProfileData);
		updateRes();

		// Requests a chat refresh right away, aimed at this HUD's GameObject.
		GameEvent gameEvent2 = LuaUtil.createGameEvent("Game.UpdateChat");
		LuaUtil.setGameEventParam(gameEvent2, "delay", "0");
		EventManager.Instance.pushEvent(gameEvent2, this.gameObject);

		// On a friend visit, the activity, VIP and top-left controls are hidden and the icon
		// collider stops taking clicks.
		if (isFriend)
		{
			activity.SetActive(false);
			vip.SetActive(false);
			this.icon.GetComponent<BoxCollider>().enabled = false;	
			topleft.SetActive(false);
		}
		else
		{
			activity.SetActive(true);
			vip.SetActive(true);
			this.icon.GetComponent<BoxCollider>().enabled = true;
			topleft.SetActive(true);
		}

		// Only one's own home shows the left and right panels and runs the task markers. Any other
		// scene, or a friend's home, shows the friend treasure-box button instead.
		if (currentScene.Equals("Home") && !isFriend)
		{
			right.SetActive(true);
			rightBottom.SetActive(true);
			friendRightBottom.SetActive(false);
			left.SetActive(true);
			noTouch.SetActive(false);

			updateTaskCount(this.playerProfileData);
			DBag dBag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
		}
		else
		{
			left.SetActive(false);
			right.SetActive(false);
			rightBottom.SetActive(false);
			friendRightBottom.SetActive(true);

			friendBoxIcon();
		}

		setVipLevel();
		initFirstCharge();
		initSignIconMark();
		setKingHeadTexture();
		setKingNameUI();
		setDungeonBossCome();
	}

	/// <summary>
	/// Sets the friend treasure-box button from the "haveBoxDungeonLayer" list. A non-empty list
	/// gives sprite "kaibaoxiang3" and an enabled button. A missing entry or an empty list gives
	/// "kaibaoxiang4" and a disabled button.
	/// </summary>
	public void friendBoxIcon()
	{
		List<DDungeon> dungeon = HomeController.getDungeonList(isFriend);
		DPlayerProfile playerProfileData = HomeController.getPlayerProfile(false);
		if (!FennoDexApplication.Instance.Variables.ContainsKey("haveBoxDungeonLayer"))
		{
			this.friendRightBottom.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "kaibaoxiang4";
			this.friendRightBottom.GetComponent<UIButton>().normalSprite = "kaibaoxiang4";
			this.friendRightBottom.GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
			List<int> haveBoxDungeonLayer = FennoDexApplication.Instance.Variables["haveBoxDungeonLayer"] as List<int>;
			if (haveBoxDungeonLayer.Count != 0)
			{
				this.friendRightBottom.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "kaibaoxiang3";
				this.friendRightBottom.GetComponent<UIButton>().normalSprite = "kaibaoxiang3";
				this.friendRightBottom.GetComponent<UIButton>().isEnabled = true;
			}
			else
			{
				this.friendRightBottom.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "kaibaoxiang4";
				this.friendRightBottom.GetComponent<UIButton>().normalSprite = "kaibaoxiang4";
				this.friendRightBottom.GetComponent<UIButton>().isEnabled = false;
			}
		}
	}

	/// <summary>
	/// 获取金币的目标位置，用于给金币飞行用的（该方法没有实现视差）
	/// </summary>
	/// <param name="worldCamera">投射到哪个Camera的世界坐标系.</param>
	/// <returns></returns>
	public Vector3 getCoinTargetPositionInWorld(Camera worldCamera)
	{
		// Projects the gold label to screen space through the UI camera, then back into
		// worldCamera's world space. The screen point keeps its depth from the UI camera, and that
		// depth sets how far in front of worldCamera the result lies.
		Vector3 screenPosition = UINode.uiCamera.GetComponent<Camera>().WorldToScreenPoint(goldLabel.transform.position);
		coinTarget = worldCamera.ScreenToWorldPoint(screenPosition);

		return coinTarget;
	}


	/// <summary>
	/// Repeats init's experience, power and currency display without touching the panels. It
	/// reloads the profile and level spec, so it can run after the profile changes, but constInfo
	/// must already be set by init.
	/// </summary>
	public void updateRes()
	{
		bool isFriend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
		this.playerProfileData = HomeController.getPlayerProfile(isFriend);

		this.playerInfo = FennoDexApplication.getSpecItem<IPlayer>(playerProfileData.Level.ToString());
		long preExp = 0;
        
		if (playerProfileData.Level - 1 != 0)
		{
			IPlayer preLevelPlayerInfo = FennoDexApplication.getSpecItem<IPlayer>((playerProfileData.Level - 1).ToString());
			preExp = preLevelPlayerInfo.Exp2;
		}
		else
		{
			preExp = 0;
		}
        
		DBag dBag = FennoDexApplication.Instance.Variables["DBag"] as DBag;

		int curExp = Mathf.CeilToInt((float)playerProfileData.CurExp);
		UILabel limitLabel = this.powerRoot.FindChild("zuida").GetComponent<UILabel>();
		limitLabel.text = playerInfo.Power.ToString();
		UILabel currentLabel = this.powerRoot.FindChild("xianyou").GetComponent<UILabel>();
		float newExp = (float)curExp - (float)preExp ;
		expBar.value = (float)(newExp / playerInfo.Exp1);
		currentLabel.text = playerProfileData.CurPower.ToString();
		UISlider powerBar = this.powerRoot.FindChild("Progress Bar").GetComponent<UISlider>();
		powerBar.value = ((float)playerProfileData.CurPower / (float)(playerInfo.Power));
		SetGoldAndDiamondAndFriend();
		experienceLabel.text = (curExp - (int)preExp) + "/" + playerInfo.Exp1;
		dengji.text = playerProfileData.Level.ToString();
	}
	
	/// <summary>
	/// Enables the rebirth button only above level 5, and stores "ui-rebirth" as 1 the first time
	/// that happens. It then pushes Game.UpdateProfile with delay "5", where createMainUI's request
	/// uses "0".
	/// </summary>
	public void UpdateInfo()
	{
		bool isFriend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
		this.playerProfileData = HomeController.getPlayerProfile(isFriend);
		if (playerProfileData.Level > 5)
		{
			this.rebirthHero.isEnabled = true;
			if (!PlayerPrefs.HasKey("ui-rebirth"))
			{
				PlayerPrefs.SetInt("ui-rebirth", 1);
			}
			else if (PlayerPrefs.HasKey("ui-rebirth"))
			{
				int rebirthlock = PlayerPrefs.GetInt("ui-rebirth");
			}
		}
		else
		{
			this.rebirthHero.isEnabled = false;
		}
        
		GameEvent gameEvent1 = LuaUtil.createGameEvent("Game.UpdateProfile");
		LuaUtil.setGameEventParam(gameEvent1, "delay", "5");
		EventManager.Instance.pushEvent(gameEvent1, this.gameObject);
	}

	public void UpdateChat()
	{
	}

	/// <summary>
	/// Hides the dungeon and shouHuo objects, then fills the labels from the profile fetched here.
	/// CurRes[0] feeds the gold label, capped at constInfo.Value, and CurRes[1] feeds the diamond
	/// label.
	/// </summary>
	public void updateCoinLabel(DPlayerProfile playerData)
	{
		bool isFriend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
		this.playerProfileData = HomeController.getPlayerProfile(isFriend);

		bool addFlag = false;
		bool dungeonFlag = false;

		dungeon.SetActive(false);
		shouHuo.SetActive(false);

		List<long> CurRes = playerProfileData.CurRes;

		if (CurRes[0] > constInfo.Value)
		{
			goldLabel.text = "99999999";
		}
		else
		{
			goldLabel.text = CurRes[0].ToString();
		}
		diamondLabel.text = CurRes[1].ToString();
	}

	// Update is called once per frame
	void Update()
	{
		// Polls task rewards once timer passes 5 seconds and then resets it, so the check runs
		// about every five seconds rather than every frame.
		timer += Time.deltaTime;
		if (timer > 5f)
		{
			bool isFriend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
			DPlayerProfile playerProfile = HomeController.getPlayerProfile(isFriend);
			updateTaskCount(playerProfile);
			timer = 0;
		}
	}

	/// <summary>
	/// A completed task of any type except 4, 5 and 6 lights the task marker, and a completed type
	/// 4 or 5 task lights the activity marker. A completed type 6 task lights neither. The loop
	/// stops once both are found, and an empty list hides both markers.
	/// </summary>
	public void updateTaskCount(DPlayerProfile playerProfile)
	{
		List<DTask> taskList = playerProfile.TaskList;
		bool haveTaskReward = false;
		bool haveActivityReward = false;

		foreach (DTask task in taskList)
		{
			ITask taskInfo = FennoDexApplication.getSpecItem<ITask>(task.RefId);

			if (haveTaskReward == false && task.State == (int)TaskState.COMPELETED && taskInfo.Type != 5 && taskInfo.Type != 4 && taskInfo.Type != 6)
			{
				haveTaskReward = true;
			}
			if (haveActivityReward == false && task.State == (int)TaskState.COMPELETED)
            {
				if (taskInfo.Type == 4 || taskInfo.Type == 5)
                {
					haveActivityReward = true;
                }
            }

			if (haveTaskReward && haveActivityReward)
				break;
		}
		if (haveTaskReward)
		{
			taskNumIcon.SetActive(true);
		}
		else
		{
			taskNumIcon.SetActive(false);
            taskCount.gameObject.SetActive(false);
		}

		if (haveActivityReward)
		{
			activityTipIcon.SetActive(true);
		}
		else
		{
			activityTipIcon.SetActive(false);
		}
	}

	public void updatePlayerName(DPlayerProfile playerProfileData)
	{
		playerName.text = playerProfileData.NickName_K;
	}

	/// <summary>
	/// Gold above constInfo.Value displays as 99999999. For example, with a Value of 1000, 1500
	/// gold shows 99999999 while 1000 shows 1000.
	/// </summary>
	public void SetGoldAndDiamondAndFriend()
	{
		bool isFriend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
		this.playerProfileData = HomeController.getPlayerProfile(isFriend);
		if (playerProfileData.CurRes[0] > constInfo.Value)
		{
			goldLabel.text = "99999999";
		}
		else
		{
			goldLabel.text = playerProfileData.CurRes[0].ToString();
		}
		diamondLabel.text = playerProfileData.CurRes[1].ToString();
	}

	/// <summary>
	/// Reports the level to the native side and to statistics. It then asks the application object
	/// to pop UICombatLevelUp from the "Global" bundle, with preLevel as its parameter. The level
	/// comes from "DPlayerProfile", not the friend-aware HomeController profile.
	/// </summary>
	public void setUIKingdomLevelUp(int preLevel)
	{
		DPlayerProfile dPlayerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		NativeCaller.submitLoginGameRole("3");
		GameDataStatistics.setLevel(dPlayerProfile.Level);

		GameEvent gameEvent = LuaUtil.createGameEvent("Game.PopUI");
		gameEvent.Param.Add("uiName", "UICombatLevelUp");
		gameEvent.Param.Add("bundleName", "Global");
		gameEvent.Param.Add("param", preLevel);
		EventManager.Instance.pushEvent(gameEvent, FennoDexApplication.Instance.gameObject);
	}

	/// <summary>
	/// vipLevelParent needs children named "0" to "15". Only the one matching VipLevel is shown,
	/// and a level outside 0 to 15 leaves all of them hidden.
	/// </summary>
	public void setVipLevel()
	{
		DVip vip = FennoDexApplication.Instance.Variables["DVip"] as DVip;

		for (int index = 0; index <= 15; index++)
		{
			Transform transform = vipLevelParent.FindChild(index.ToString());
			transform.gameObject.SetActive(false);

			if (index == vip.VipLevel)
			{
				transform.gameObject.SetActive(true);
			}
			else
			{
				transform.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides the first-charge entry once FirstCharge is true and shows it otherwise.
	/// </summary>
	public void initFirstCharge()
	{
		DPlayerProfile playerData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		if (playerData.FirstCharge == true)
		{
			firstCharge.SetActive(false);
		}
		else
		{
			firstCharge.SetActive(true);
		}
	}

	/// <summary>
	/// Any nonzero HaveSignIn hides the sign-in entry; zero shows it.
	/// </summary>
	public void initSignIconMark()
	{
		DPlayerProfile playerData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		if (playerData.HaveSignIn != 0)
		{
			signIn.SetActive(false);
		}
		else
		{
			signIn.SetActive(true);
		}
	}

	/// <summary>
	/// Hides kingName when the nickname is non-empty; this method never shows it again.
	/// </summary>
	public void setKingNameUI()
	{
		DPlayerProfile playerData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		if (!playerData.NickName_K.Equals(string.Empty))
		{
			kingName.SetActive(false);
		}
	}

	/// <summary>
	/// Builds the head texture only when "DKingdom" is stored. The generated texture is destroyed
	/// by this controller in OnDestroy.
	/// </summary>
	public void setKingHeadTexture()
	{
		if (FennoDexApplication.Instance.Variables.ContainsKey("DKingdom"))
		{
			DKingdom kingdom = HomeController.getKingdom(isFriend);
			kingHeadTex.mainTexture = UIKingdomController.generateKingHeadTexture(kingdom, true, UIRoleController.CS_KING_HEAD);
		}
	}

	/// <summary>
	/// Always hides the boss indicator.
	/// </summary>
	public void setDungeonBossCome()
	{
		List<DDungeon> dungeonList = FennoDexApplication.Instance.Variables["DungeonList"] as List<DDungeon>;

		bossCome.gameObject.SetActive(false);
	}

	/// <summary>
	/// Destroys the generated head texture together with the HUD and clears the reference.
	/// </summary>
	private void OnDestroy()
	{
		if (this.kingHeadTex.mainTexture != null)
		{
			Destroy(this.kingHeadTex.mainTexture);
			this.kingHeadTex.mainTexture = null;
		}
	}
}
