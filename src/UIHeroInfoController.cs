/*
 * Fills a hero detail panel from the hero record passed to init and from shared game variables:
 * name, quality sprites, home and dungeon info, element and battle attributes, star row, equipment
 * icons, skills, experience bar and level-up badges. init reads the "reason" entry to pick which
 * action button groups are visible, then calls expBarUp (which also builds the skills),
 * onRefreshList and expMedicaNum in that order. OnEnable reloads the hero from the hero or bag
 * list and rebuilds equipment and avatar, and OnDisable destroys them. Update drives the avatar
 * animation and, through UpdateLv, an animated experience bar whose start and end
 * initHeroLevelAndExp sets as level-plus-fraction values.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using FennoDex.Util;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Event;
using LitJson;

public class UIHeroInfoController : UIController
{
	public GameObject viewCamera;
	private Camera camera;
	public List<com.model.thrift.game.DHero> showList = new List<com.model.thrift.game.DHero> ();
	/// <summary>
	/// expMedicaNum fills keys 0 to 3 with the experience props of quality 1 to 4; entries are
	/// overwritten but never cleared, so a key can keep a prop from an earlier call.
	/// </summary>
	public Dictionary<int, DProp> propTable = new Dictionary<int, DProp> ();
	public GameObject elementRoot, attributeRoot;
	public BoxCollider collider;
	public UIScrollView scroll;
	public GameObject equipRoot;
	public GameObject fuben;
	public GameObject attributeUpon;
	public GameObject exp;
	public GameObject ruzhuGameObj;
	public GameObject breakIcon;
	public GameObject heroStarUpIcon, lvUpIconUp, lvUpIconDown;
	public GameObject zuo, you;
	public UILabel nameLabel;
	public UILabel exp1, exp2, exp3, exp4;
	public UIButton exp1Button, exp2Button, exp3Button, exp4Button;
	public UILabel daojishi, curSkillPoint;

	public UISprite qualityStar, qualityFrame, qualityBackground1;
	public GameObject uiTips;
	public UISprite fitS;
	public UISprite jobS;
	public UISprite jiaoBiao;
	public UISprite core;
	public UILabel jiaji, jiahao;
	public UILabel curLvUp, addressContentL, giftContentL, dungeonName, dungeonLayer, fightForce;
	public UILabel curExp, curNeedExp;
	public UISlider expBar;

	public Transform starRoot, avatorRoot;
	public UnityEngine.Object uptexiao, avatorPrefab, equipIconPrefab;
	public Transform weaponAnchorR, shieldAnchor, headAnchor, upperAnchor, lowerAnchor;
	public Transform bulidingRoot, normalRoot, backpackRoot, setteamRoot, quzhuRoot, leaveTeamRoot;
	public GameObject toggle_dungeon;

	public UILabel[] LevelTwoAttribute;
	/// <summary>
	/// Set by init, replaced in OnEnable by the record with the same Id_I from the current hero
	/// list, and replaced again by initHeroLevelAndExp.
	/// </summary>
	public DHero heroData = null;
	/// <summary>
	/// String table from the "string" config, looked up with built keys such as "ui.hero.name."
	/// plus the spec id.
	/// </summary>
	private JsonData str;
	/// <summary>
	/// Gates OnEnable. Start runs after the first OnEnable, so that first enable does nothing
	/// unless init has already set this because an "EquipType" variable was present.
	/// </summary>
	private bool isInit = false;

	/// <summary>
	/// One entry per equipment slot, filled by onRefreshList and destroyed in OnDisable;
	/// updateEquip indexes it in step with equipList, so it must follow onRefreshList.
	/// </summary>
	GameObject[] icon;
	private GameObject role;
	/// <summary>
	/// Snapshot whose Equip list onRefreshList compares slot by slot with the current one to decide
	/// whether to play the equipment change animation; expBarUp resets it to heroData.
	/// </summary>
	public DHero tempData;
	public GameObject skillItemObj;
	public Transform girdTrans;
	public UILabel heroDescription;
	public GameObject eatExpButton;
	/// <summary>
	/// isIdle is raised when the change animation starts so Update can switch back to idle after
	/// two seconds.
	/// </summary>
	private bool isIdle, istexiao;

	/// <summary>
	/// Equipment type read from the "EquipType" variable in OnEnable; onRefreshList keeps an
	/// uptexiao effect only under the anchor of the slot with this type. It keeps its previous
	/// value when the variable is absent.
	/// </summary>
	private int equipTexiaoType;
	private float animTimer;
	private bool isPlayerAnim;
	private List<DEquip> equipList;
	/// <summary>
	/// isClick mirrors whether attributeUpon is shown; isJump is raised when the level-up effect
	/// spawns and lowered after jumpTime seconds.
	/// </summary>
	private bool isClick, isJump;
	private float timer;
	private GameObject effect;
	/// <summary>
	/// Assigned in UpdateLv and used by switchHeroPrepare; onRefreshList uses a local variable of
	/// the same name instead.
	/// </summary>
	private UIHeroController heroCtrl;
    public GameObject heroLevelUpEffect;


	public SkillState activeSkillState {
		get;
		private set;
	}

	public SkillState passiveSkillState {
		get;
		private set;
	}

	public DHero HeroData{
		get {
			return heroData;
		}
	}

	public enum SkillState
	{
		SS_CanUpgrade,
		SS_HeroLevelLow,
		SS_MaxSkill
	}

	public bool isActiveSkillUpgrade {
		get;
		set;
	}

	public bool isPassiveSkillUpgrade {
		get;
		set;
	}

    /// <summary>
    /// While true, Update returns right after UpdateLv and skips click handling and avatar
    /// animation; switchHeroPrepare and the end of the jump timer clear it.
    /// </summary>
    public bool isShengji {
        get;
        set;
    }

	/// <summary>
	/// When true, equipment icon colliders are disabled, zuo and you hidden, the tupo and shengxing
	/// buttons hidden, and ruzhuGameObj and the exp panel kept closed. Set by the "building" reason
	/// or the "noOperation" entry.
	/// </summary>
	public bool noOperation {
		get;
		set;
	}

	/// <summary>
	/// Interpolation parameter that UpdateLv advances each frame and resets to 0 once the bar
	/// reaches its target.
	/// </summary>
	public float lerpValue {
		get;
		set;
	}

	public string reason {
		get;
		private set;
	}

	/// <summary>
	/// Written by initLeaveBuilding: false only when the hero's dungeon has a nonzero FightState.
	/// </summary>
	public bool canLeave {
		get;
		set;
	}

	public IHero heroSpec {
		get;
		set;
	}

	public bool isDungeonClick {
		get;
		set;
	}

	public int heroIndex {
		get;
		set;
	}

	public DDungeon dungeonData {
		get;
		set;
	}

	/// <summary>
	/// Set by switchHeroPrepare; while true, UpdateLv does not advance the bar animation.
	/// </summary>
	public bool isClickLeftAndRight {
		get;
		set;
	}

	/// <summary>
	/// Expects a Dictionary&lt;string, object&gt; holding "heroData" (DHero) and "reason" (non-null
	/// string), plus optional "dungeonClick" (string "true" or other), "showList", "index" (boxed
	/// int) and "noOperation" (boxed bool). Also reads the DPlayerProfile, BuildingList,
	/// DungeonList, BattleHeroList, isFriendHome and PropList variables.
	/// </summary>
	public override void init (object param)
	{
		transData = param;
		Dictionary<string, object> dict = transData as Dictionary<string, object>;
		heroData = dict["heroData"] as DHero;

		if(dict.ContainsKey("dungeonClick")){
			string str=dict["dungeonClick"] as string;
			if(str.Equals("true")){
				isDungeonClick=true;
			}else{
				isDungeonClick=false;
			}
		}
		if (dict.ContainsKey ("showList")) {
			showList = dict ["showList"] as List<DHero>;
		}
		if (dict.ContainsKey ("index")) {
			heroIndex=(int)dict ["index"];
		}
		DPlayerProfile player = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
		// With fewer than 10 skill points, pushes a "Game.UpdateSkill" event with delay "0" from
		// this object.
		if(player.CurSkillPoint<10){
			GameEvent event1 = LuaUtil.createGameEvent ("Game.UpdateSkill");
			LuaUtil.setGameEventParam (event1, "delay", "0");
			EventManager.Instance.pushEvent (event1, this.gameObject);
		}
		heroSpec = FennoDexApplication.getSpecItem<IHero> (heroData.RefId);
		camera = GameObject.Find ("UIRoot/Camera").GetComponent<Camera> ();
		List<DBuilding> blist = FennoDexApplication.Instance.Variables["BuildingList"] as List<DBuilding>;
		List<DDungeon> Dlist = FennoDexApplication.Instance.Variables["DungeonList"] as List<DDungeon>;
		// Home building and dungeon are found by matching Id_I against HomeId and DungeonId; a
		// missing building leaves the address empty.
		DBuilding building = LuaUtil.getValueWithIdFromList(blist,"Id_I",heroData.HomeId) as DBuilding;
		str = FennoDexApplication.Instance.Config["string"] as JsonData;
		nameLabel.text = JsonUtil.getString(str,"ui.hero.name."+heroSpec.Id);
		dungeonData = LuaUtil.getValueWithIdFromList(Dlist,"Id_I",heroData.DungeonId) as DDungeon;
		// Picks one of three core sprites: lian1 when the hero's Gift equals the dungeon RefId,
		// lian2 when the hero is in another dungeon, lian3 when it has no dungeon.
		if (!heroData.DungeonId.Equals (string.Empty) && dungeonData != null) {
			dungeonName.text=JsonUtil.getString(str,"ui.dungeon.name."+dungeonData.RefId);
			dungeonLayer.text=dungeonData.Layer.ToString();
			if(heroSpec.Gift==dungeonData.RefId){
                core.spriteName="lian1";
			}else{
                core.spriteName="lian2";
			}
		}else{
			dungeonName.text=string.Empty;
			dungeonLayer.text=string.Empty;
			core.spriteName="lian3";
		}

		// Sprite names are the prefix plus the quality number, e.g. quality 3 gives "pinzhik3",
		// "pinzhidi3" and "pinzhi3". A Job outside 1 to 3 leaves jobS unchanged.
		qualityFrame.spriteName = "pinzhik"+heroSpec.Quality.ToString();
		qualityBackground1.spriteName = "pinzhidi"+heroSpec.Quality.ToString();
		jiaoBiao.spriteName="pinzhi"+heroSpec.Quality.ToString();
		if (heroSpec.Job == 1) {
			jobS.spriteName="zhanshi1";
		} else if (heroSpec.Job == 2) {
			jobS.spriteName="fashi1";
		} else if (heroSpec.Job == 3) {
			jobS.spriteName="mushi1";
		}
		if(building!=null){
			// Position is shown 1-based: Position 0 displays "1".
			addressContentL.text = (building.Position+1).ToString();
		}else{
			addressContentL.text = string.Empty;
		}
		// QhLevel 0 hides both labels; QhLevel 2 shows "+2". OnEnable repeats this check.
		if(heroData.QhLevel==0){
			jiaji.gameObject.SetActive(false);
			jiahao.gameObject.SetActive(false);
		}else{
			jiaji.gameObject.SetActive(true);
			jiahao.gameObject.SetActive(true);
			jiaji.text = "+"+heroData.QhLevel;
		}
		giftContentL.text = JsonUtil.getString(str,"ui.dungeon.name."+heroSpec.Gift.ToString());
		heroDescription.text = JsonUtil.getString(str,"ui.hero.description."+heroData.RefId);
		List<DHero> battleList = new List<DHero> ();
		object obj = null;
		// fuben ends active only if BattleHeroList holds a hero with the same Id_I: non-matches
		// before it set it inactive and the break keeps the match's true. An empty list leaves
		// fuben as it was.
		if (FennoDexApplication.Instance.Variables.TryGetValue ("BattleHeroList", out obj)) {
			battleList = obj as List<DHero>;
			foreach (DHero hero in battleList) {
				if (hero.Id_I == heroData.Id_I) {
					fuben.SetActive (true);
					break;
				} else {
					fuben.SetActive (false);
				}
			}
		} else {
			fuben.SetActive (false);
		}
		IDungeon dungeonSpec = FennoDexApplication.getSpecItem<IDungeon>(heroSpec.Gift);
		fitS.spriteName = "ui-icon-buff-" + heroSpec.ElementMain.ToString();
		//elementRoot
		Transform elementRootTrans = elementRoot.transform;
		List<int> levels = heroData.ElementBuff;
		// Element rows are children named "1" to "5", each labelled from "ui.common.element.i" and
		// valued from entry i-1 of getElementAttribute, which must return at least five values.
		for(int i=1;i<=5;i++){
			Transform eleNum = elementRootTrans.FindChild(i.ToString());
			Transform text = eleNum.FindChild("wenzi");
			text.gameObject.GetComponent<UILabel>().text = JsonUtil.getString(str,"ui.common.element."+i.ToString());
			Transform shuzidi = eleNum.FindChild("shuzidi");
			Transform shuzi = shuzidi.FindChild("shuzi");
			shuzi.gameObject.GetComponent<UILabel>().text =LuaUtil.getElementAttribute(heroData)[i-1].ToString();
		}
		int star = heroSpec.Quality;
		qualityStar.spriteName = "pinzhi"+star.ToString();
		SetAttributeTwoAndStar();

		// The reason selects the button groups: "setBuilding" shows only backpackRoot; "backpack"
		// with no home hides all, disables QuZhu and the eat button's collider and shows
		// ruzhuGameObj; "backpack" with a home shows normalRoot and quzhuRoot; "building" shows
		// bulidingRoot and forces noOperation; "dungeonTeam" shows normalRoot and quzhuRoot;
		// "showHeroInfo" shows setteamRoot; anything else hides all.
		reason = dict ["reason"] as string;
		if (reason.Equals("setBuilding")) {
			normalRoot.gameObject.SetActive(false);
			backpackRoot.gameObject.SetActive(true);
			setteamRoot.gameObject.SetActive(false);
			quzhuRoot.gameObject.SetActive(false);
			leaveTeamRoot.gameObject.SetActive(false);
		} else if (reason.Equals ("backpack")) {
			if (heroData.HomeId.Equals (string.Empty)) {
				backpackRoot.FindChild("QuZhu").GetComponent<UIButton>().isEnabled=false;
				normalRoot.gameObject.SetActive(false);
				backpackRoot.gameObject.SetActive(false);
				setteamRoot.gameObject.SetActive(false);
				quzhuRoot.gameObject.SetActive(false);
				leaveTeamRoot.gameObject.SetActive(false);
				eatExpButton.GetComponent<BoxCollider>().enabled=false;
				ruzhuGameObj.SetActive(true);
			} else {
				backpackRoot.FindChild("QuZhu").GetComponent<UIButton>().isEnabled=true;
				normalRoot.gameObject.SetActive(true);
				backpackRoot.gameObject.SetActive(false);
				setteamRoot.gameObject.SetActive(false);
				quzhuRoot.gameObject.SetActive(true);
				UIButton QuZhu = quzhuRoot.GetComponent<UIButton>();
				// The leave button stays enabled only when initLeaveBuilding finds no dungeon or a
				// dungeon with FightState 0.
				initLeaveBuilding(QuZhu);
				leaveTeamRoot.gameObject.SetActive(false);

				eatExpButton.GetComponent<BoxCollider>().enabled=true;
				ruzhuGameObj.SetActive(false);
			}
		} else if(reason.Equals("building")){
			noOperation = true;
			bulidingRoot.gameObject.SetActive(true);
			// The first child of bulidingRoot is treated as the leave button.
			UIButton setTeam = bulidingRoot.transform.GetChild(0).GetComponent<UIButton>();
			normalRoot.gameObject.SetActive(false);
			backpackRoot.gameObject.SetActive(false);
			setteamRoot.gameObject.SetActive(false);
			initLeaveBuilding(setTeam);
			leaveTeamRoot.gameObject.SetActive(false);
		}else if(reason.Equals("dungeonTeam")){
			normalRoot.gameObject.SetActive(true);
			backpackRoot.gameObject.SetActive(false);
			setteamRoot.gameObject.SetActive(false);
			quzhuRoot.gameObject.SetActive(true);
			UIButton QuZhu = quzhuRoot.GetComponent<UIButton>();
			initLeaveBuilding(QuZhu);
			leaveTeamRoot.gameObject.SetActive(false);
		}else if(reason.Equals("showHeroInfo")){
			normalRoot.gameObject.SetActive(false);
			backpackRoot.gameObject.SetActive(false);
			setteamRoot.gameObject.SetActive(true);
			quzhuRoot.gameObject.SetActive(false);
			leaveTeamRoot.gameObject.SetActive(false);
		}else{
			normalRoot.gameObject.SetActive(false);
			backpackRoot.gameObject.SetActive(false);
			setteamRoot.gameObject.SetActive(false);
			quzhuRoot.gameObject.SetActive(false);
			leaveTeamRoot.gameObject.SetActive(false);
		}

		// An explicit entry overrides the true set by the "building" reason.
		if (dict.ContainsKey ("noOperation")) {
			noOperation =(bool) dict ["noOperation"];
		}


		// Returning with an "EquipType" variable marks the panel initialised and rebuilds it at
		// once through OnEnable, which consumes the variable and highlights that equipment slot.
		if (FennoDexApplication.Instance.Variables.TryGetValue ("EquipType", out obj)) {
			isInit = true;
			tempData = heroData;
			OnEnable ();
		}
		// The "isFriendHome" variable must exist as a bool; when visiting a friend the normal
		// buttons are hidden regardless of reason.
		bool b=(bool)FennoDexApplication.Instance.Variables["isFriendHome"];
        if(b){
            normalRoot.gameObject.SetActive(false);
        }

		if(noOperation){
			ruzhuGameObj.SetActive(false);
		}
		// expBarUp sets tempData to heroData, which onRefreshList needs for its equipment
		// comparison, so it must run first.
		expBarUp ();

		onRefreshList ();

		expMedicaNum ();
		if(exp.activeSelf){
			exp.SetActive (false);
		}
	}

	/// <summary>
	/// Enables the button and sets canLeave when there is no dungeon or its FightState is 0;
	/// otherwise only canLeave is cleared and the button's enabled state is left as it was.
	/// </summary>
	public void initLeaveBuilding(UIButton leaveButton){
		if(dungeonData==null){
			leaveButton.isEnabled=true;
			canLeave=true;
		}else if(dungeonData.FightState==0){
			leaveButton.isEnabled=true;
			canLeave=true;
		}else{
			canLeave=false;
		}
	}

	/// <summary>
	/// Scans PropList for props whose spec has Type 1 and maps quality 1 to 4 onto exp1 to exp4,
	/// propTable keys 0 to 3 and the matching buttons. Labels reset to "0" on each call, but a
	/// button whose quality is absent keeps its earlier state; if two props share a quality, the
	/// later one in the list wins.
	/// </summary>
	public void expMedicaNum(){
		List<DProp> plist = FennoDexApplication.Instance.Variables["PropList"] as List<DProp>;
		exp1.text = "0";
		exp2.text = "0";
		exp3.text = "0";
		exp4.text = "0";
		foreach (DProp propData in plist) {
			IProp iprop = FennoDexApplication.getSpecItem<IProp> (propData.RefId);
			if(iprop.Type==1&&iprop.Quality==1){
				exp1.text =propData.PropNum.ToString ();
				propTable[0]=propData;
				if( propData.PropNum<=0){
					exp1Button.GetComponent<UIButton>().isEnabled=false;
				}else{
					exp1Button.GetComponent<UIButton>().isEnabled=true;
				}
				
			}else if(iprop.Type==1&&iprop.Quality==2){
				
				exp2.text = propData.PropNum.ToString ();
				propTable[1]=propData;
				if( propData.PropNum<=0){
					exp2Button.GetComponent<UIButton>().isEnabled=false;
				}else{
					exp2Button.GetComponent<UIButton>().isEnabled=true;
				}
			}else if(iprop.Type==1&&iprop.Quality==3){
				
				exp3.text = propData.PropNum.ToString ();
				propTable[2]=propData;
				if( propData.PropNum<=0){
					exp3Button.GetComponent<UIButton>().isEnabled=false;
				}else{
					exp3Button.GetComponent<UIButton>().isEnabled=true;
				}
			}else if(iprop.Type==1&&iprop.Quality==4){
				
				exp4.text = propData.PropNum.ToString ();
				propTable[3]=propData;
				if( propData.PropNum<=0){
					exp4Button.GetComponent<UIButton>().isEnabled=false;
				}else{
					exp4Button.GetComponent<UIButton>().isEnabled=true;
				}
			}


		}
		DPlayerProfile playerInfo = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
		// Arrows hide when no experience prop is held or the hero has reached the player's level,
		// e.g. hero level 20 with player level 20 hides them even with props in stock.
		if ((exp1.text == "0" && exp2.text == "0" && exp3.text == "0" && exp4.text == "0") || heroData.Level >= playerInfo.Level) {
			lvUpIconDown.SetActive (false);
			lvUpIconUp.SetActive (false);
		} else {
			lvUpIconDown.SetActive (true);
			lvUpIconUp.SetActive (true);
		}
	}

	/// <summary>
	/// The unbraced activeSelf check governs the whole star test, so nothing changes while
	/// normalRoot is inactive. At 5 stars tupo is shown and enabled when integer Level/10 exceeds
	/// QhLevel: Level 39 with QhLevel 3 gives 3 &gt; 3, disabled; Level 40 gives 4 &gt; 3, enabled.
	/// Below 5 stars shengxing is shown.
	/// </summary>
	private void initStarUpAndQhLv(){
		if (!noOperation) {
			if(normalRoot.gameObject.activeSelf)
			if (heroData.Star == 5) {
				normalRoot.FindChild ("tupo").gameObject.SetActive (true);
				normalRoot.FindChild ("shengxing").gameObject.SetActive (false);
				if (heroData.Level / 10 > heroData.QhLevel) {
					normalRoot.FindChild ("tupo").gameObject.GetComponent<UIButton>().isEnabled = true;
				} else {
					normalRoot.FindChild ("tupo").gameObject.GetComponent<UIButton>().isEnabled = false;
				}
			} else {
				normalRoot.FindChild ("tupo").gameObject.SetActive (false);
				normalRoot.FindChild ("shengxing").gameObject.SetActive (true);
			}
		} else {
			normalRoot.FindChild ("tupo").gameObject.SetActive (false);
			normalRoot.FindChild ("shengxing").gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Experience specs are keyed by the level as a string. Above level 1 the bar is the distance
	/// from the previous level's Exp2 divided by this level's Exp1: previous Exp2 1000, CurExp
	/// 1250, Exp1 500 gives 0.5 with labels "250" and "500". A result of 1 or more has 1
	/// subtracted, e.g. 1.2 becomes 0.2. Level 1 uses CurExp / Exp1.
	/// </summary>
	public void expBarUp(){
		IHeroExp heroExp = FennoDexApplication.getSpecItem<IHeroExp> (heroData.Level.ToString ());
		tempData=heroData;
		curLvUp.text=heroData.Level.ToString();
		fightForce.text = heroData.FightForce.ToString();
		DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
		curSkillPoint.text = playerProfile.CurSkillPoint.ToString ();
		if (heroData.Level > 1) {
			IHeroExp lastHeroExp = FennoDexApplication.getSpecItem<IHeroExp> ((heroData.Level - 1).ToString ());
			float precent = Mathf.Abs ((float)heroData.CurExp - lastHeroExp.Exp2) / heroExp.Exp1;
			if (precent >= 1.0f) {
				expBar.value = precent - 1;
			} else {
				expBar.value = precent;
			}
			curExp.text = (tempData.CurExp - lastHeroExp.Exp2)+string.Empty;
			if (lastHeroExp.Exp2 == tempData.CurExp) {
				curExp.text = "0";
			}
			curNeedExp.text = heroExp.Exp1.ToString ();
		} else {
			float precent = (float)tempData.CurExp / heroExp.Exp1;
			if (precent >= 1.0f) {
				expBar.value = precent - 1;
			} else {
				expBar.value = precent;
			}
			curExp.text = tempData.CurExp.ToString ();
			curNeedExp.text = heroExp.Exp1.ToString ();

		}
		// Skill items depend on the hero level, so they are refreshed with the bar.
		initSkill();
	}

	void Start ()
	{
		initBackground ();
		// From here on, every OnEnable rebuilds the panel.
		isInit = true;
	}
	
	/// <summary>
	/// Forces the detail panel closed (isClick true, then toggled), reloads the hero by Id_I from
	/// HeroList when it has a home or from HeroBagList otherwise, takes the pending equipment
	/// highlight, then rebuilds equipment, avatar, stars and the QhLevel labels.
	/// </summary>
	void OnEnable ()
	{
		if (!isInit) {
			return;
		} 
		System.Collections.IList list = null;
		isClick = true;
		onClickOpenDetailAttribute ();
		if(heroData.HomeId!=null && !heroData.HomeId.Equals("")){
			list = FennoDexApplication.Instance.Variables["HeroList"] as System.Collections.IList;
		}else{
			list = FennoDexApplication.Instance.Variables["HeroBagList"] as System.Collections.IList;
		}
		heroData = LuaUtil.getValueWithIdFromList(list, "Id_I",heroData.Id_I) as DHero;

		object eType = null;
		if(FennoDexApplication.Instance.Variables.TryGetValue("EquipType",out eType)){
			equipTexiaoType = (int)eType;
		}
		// Removing the variable makes the highlight a one-time request from the equipment screen.
		FennoDexApplication.Instance.Variables.Remove ("EquipType");
		istexiao = true;
		onRefreshList();
		SetAttributeTwoAndStar();
		if (heroData.QhLevel == 0) {
			jiaji.gameObject.SetActive(false);
			jiahao.gameObject.SetActive(false);
		} else {
			jiaji.gameObject.SetActive(true);
			jiahao.gameObject.SetActive(true);
			jiaji.text = "+"+heroData.QhLevel;
		}
	}
	/// <summary>
	/// Opens the exp panel unless visiting a friend or noOperation is set, and closes the detail
	/// panel if it is open.
	/// </summary>
	public void initExp(){
	
		bool b=(bool)FennoDexApplication.Instance.Variables["isFriendHome"];
		if(!exp.activeSelf&&!b&&!noOperation){
			exp.SetActive (true);
		}
		if (isClick) {
			attributeUpon.SetActive (false);
			isClick = false;

		}
	}
	/// <summary>
	/// Rebuilds the equipment icons and the avatar from heroData, writes the six battle values and
	/// refreshes the star-up and break badges. Icons and their anchor children are reused when
	/// present and only instantiated when missing.
	/// </summary>
	public void onRefreshList ()
	{	
		IHero heroSpec = FennoDexApplication.getSpecItem<IHero> (heroData.RefId);
		List<string> jideban = new List<string> ();
		equipList = heroData.Equip;
		int[] battleRes = new int[4];
		icon = new GameObject[equipList.Count];
		SetAttributeTwoAndStar ();
		initStarUpAndQhLv ();

		// Any slot whose equipment Id_I differs from the snapshot triggers the change animation in
		// Update, and the snapshot takes the new list so it plays once. tempData.Equip must be at
		// least as long as equipList.
		for (int i = 0; i < equipList.Count; i++) {
			if (!equipList[i].Id_I.Equals(tempData.Equip[i].Id_I)) {
			    isPlayerAnim = true;
				tempData.Equip = equipList;
				break;
			}
		}


		if (equipList != null) {
			for (int i=0; i < equipList.Count; i ++) {
				DEquip equip = equipList [i];
				string refId = equip.RefId;
				IEquip equipSpec = FennoDexApplication.getSpecItem<IEquip> (refId);

				// A two-handed hero spec hides the shield anchor; the result is the same for every
				// slot.
				if (heroSpec.IsBothHands != 0) {
					shieldAnchor.gameObject.SetActive (false);
				} else {
					shieldAnchor.gameObject.SetActive (true);
				}

				int type = equipSpec.Type;
				
				// Each equipment type maps to an anchor: weapon and canon share weaponAnchorR and
				// so one icon object, sceptre uses shieldAnchor, and hat, upper and lower use
				// their own. Each anchor's "anchor" child holds the uptexiao effect only for the
				// type matching equipTexiaoType; an existing effect is destroyed for every other
				// type.
				if (type == (int)EquipType.EQUIP_WEAPON) {
					Transform wp = weaponAnchorR.FindChild("icon");
					if(wp!=null){
					    icon[i]=wp.gameObject;
					}else{
						icon[i] = UnityEngine.Object.Instantiate(equipIconPrefab) as GameObject;
						LuaUtil.initGameObject(icon[i], weaponAnchorR, "icon");
					}
					GameObject particle=null;
					Transform weaponAnc = weaponAnchorR.FindChild("anchor");
					if(equipTexiaoType==type){
						if(weaponAnc.childCount==0){
							particle=UnityEngine.Object.Instantiate(uptexiao)as GameObject;
							LuaUtil.initGameObject(particle, weaponAnc, null);
						}else{
							particle=weaponAnc.GetChild(0).gameObject;
						}


					}else{
						if(weaponAnc.childCount!=0){
							GameObject.Destroy(weaponAnc.GetChild(0).gameObject);
						}

					}
					
				}else if (type == (int)EquipType.EQUIP_SCEPTRE){
					Transform she = shieldAnchor.FindChild("icon");
					if(she!=null){
					    icon[i]=she.gameObject;
					}else{
						icon[i] = UnityEngine.Object.Instantiate(equipIconPrefab) as GameObject;
						LuaUtil.initGameObject(icon[i], shieldAnchor, "icon");
					}
					
					GameObject particle=null;
					Transform shieldAnc = shieldAnchor.FindChild("anchor");
					if(equipTexiaoType==type){
						if(shieldAnc.childCount==0){
							particle=UnityEngine.Object.Instantiate(uptexiao) as GameObject;
							LuaUtil.initGameObject(particle, shieldAnc, null);
						}else{
							particle=shieldAnc.GetChild(0).gameObject;
						}

					}else{
						if(shieldAnc.childCount!=0){
							GameObject.Destroy(shieldAnc.GetChild(0).gameObject);
						}
					}
					
				}else if (type == (int)EquipType.EQUIP_CANON){
					Transform can = weaponAnchorR.FindChild("icon");
					if(can!=null){
					    icon[i]=can.gameObject;
					}else{
						icon[i] = UnityEngine.Object.Instantiate(equipIconPrefab) as GameObject;
						LuaUtil.initGameObject(icon[i], weaponAnchorR, "icon");
					}
					GameObject particle=null;
					Transform weaponAnc = weaponAnchorR.FindChild("anchor");
					if(equipTexiaoType==type){
						if(weaponAnc.childCount==0){
							particle=UnityEngine.Object.Instantiate(uptexiao) as GameObject;
							LuaUtil.initGameObject(particle, weaponAnc, null);
						}else{
							particle=weaponAnc.GetChild(0).gameObject;
						}

					}else{
						if(weaponAnc.childCount!=0){
							GameObject.Destroy(weaponAnc.GetChild(0).gameObject);
						}
					}
					
				}else if(type == (int)EquipType.EQUIP_HAT){
					Transform hat = headAnchor.FindChild("icon");
					if(hat!=null){
					    icon[i]=hat.gameObject;
					}else{
						icon[i] = UnityEngine.Object.Instantiate(equipIconPrefab) as GameObject;
						LuaUtil.initGameObject(icon[i], headAnchor, "icon");
					}
					
					GameObject particle=null;
					Transform headAnc= headAnchor.FindChild("anchor");
					if(equipTexiaoType==type){
						if(headAnc.childCount==0){
							particle=UnityEngine.Object.Instantiate(uptexiao) as GameObject;
							LuaUtil.initGameObject(particle, headAnc, null);
						}else{
							particle=headAnc.GetChild(0).gameObject;
						}

					}else{
						if(headAnc.childCount!=0){
							GameObject.Destroy(headAnc.GetChild(0).gameObject);
						}
					}
					
				}else if(type == (int)EquipType.EQUIP_UPPER){
					Transform upper = upperAnchor.FindChild("icon");
					if(upper!=null){
					    icon[i]=upper.gameObject;
					}else{
						icon[i] = UnityEngine.Object.Instantiate(equipIconPrefab) as GameObject;
						LuaUtil.initGameObject(icon[i], upperAnchor, "icon");
					}
					
					GameObject particle=null;
					Transform upperAnc= upperAnchor.FindChild("anchor");
					if(equipTexiaoType==type){
						if(upperAnc.childCount==0){
							particle=UnityEngine.Object.Instantiate(uptexiao) as GameObject;
							LuaUtil.initGameObject(particle, upperAnc, null);
						}else{
							particle=upperAnc.GetChild(0).gameObject;
						}

					}else{
						if(upperAnc.childCount!=0){
							GameObject.Destroy(upperAnc.GetChild(0).gameObject);
						}
					}
					
				}else if(type == (int)EquipType.EQUIP_LOWER){
					Transform lower = lowerAnchor.FindChild("icon");
					if(lower!=null){
					    icon[i]=lower.gameObject;
					}else{
						icon[i] = UnityEngine.Object.Instantiate(equipIconPrefab) as GameObject;
						LuaUtil.initGameObject(icon[i], lowerAnchor, "icon");
					}
					
					GameObject particle=null;
					Transform lowerAnc= lowerAnchor.FindChild("anchor");
					if(equipTexiaoType==type){
						if(lowerAnc.childCount==0){
							particle=UnityEngine.Object.Instantiate(uptexiao) as GameObject;
							LuaUtil.initGameObject(particle, lowerAnc, null);
						}else{
							particle=lowerAnc.GetChild(0).gameObject;
						}

					}else{
						if(lowerAnc.childCount!=0){
							GameObject.Destroy(lowerAnc.GetChild(0).gameObject);
						}
					}
					
				}
				// Every icon's controller gets this panel's name as rootName plus the equipment,
				// its spec and the hero.
				UIEquipIconController uic = icon [i].GetComponent<UIEquipIconController> ();
				uic.rootName = gameObject.name;
				uic.setInfo (equip, equipSpec);
				uic.heroData = heroData;

				if (noOperation) {
					uic.GetComponent<BoxCollider>().enabled = false;
					zuo.SetActive (false);
					you.SetActive (false);
				}
				
			}

		}

		// The first six battle values from getBattleAttribute go to children ShuZhi1 to ShuZhi6,
		// truncated toward zero, so 123.9 shows "123".
		Transform tf = attributeRoot.transform;
		int[] attribute = heroSpec.ElementProperty;
		float[] attributeTwo = new float[heroSpec.BattleProperty.Length];
		attributeTwo = LuaUtil.getBattleAttribute(heroData,string.Empty);
		for(int i=1;i<=6;i++){
			Transform shuzi = tf.FindChild ("ShuZhi" + i.ToString ());
			int shu = (int)attributeTwo [i-1];
			shuzi.gameObject.GetComponent<UILabel>().text = shu.ToString();
		}

        // When a child named "hero" exists, child 0 is destroyed before a fresh avatar is
        // instantiated and named "hero".
        if (avatorRoot.FindChild("hero")) {
            GameObject.Destroy(avatorRoot.GetChild(0).gameObject);
        }
		role = UnityEngine.Object.Instantiate (avatorPrefab) as GameObject;
        LuaUtil.initGameObject(role, avatorRoot, "hero");
		UIHeroController heroCtrl = role.GetComponent<UIHeroController>();
		heroCtrl.refCameraTrans = viewCamera.transform;
		heroCtrl.setData(heroData);
		heroCtrl.turnRight();
		updateIcon ();
	}
	/// <summary>
	/// Refreshes the existing icon controllers in place without instantiating anything, pairing
	/// icon[i] with equipList[i].
	/// </summary>
	public void updateEquip(){

		for (int i=0; i < equipList.Count; i ++) {
			UIEquipIconController uic = icon [i].GetComponent<UIEquipIconController> ();
			DEquip equip = equipList [i];
			string refId = equip.RefId;
			IEquip equipSpec = FennoDexApplication.getSpecItem<IEquip> (refId);
			uic.setInfo (equip, equipSpec);
			uic.heroData = this.heroData;
		}
	}

	/// <summary>
	/// Star-up specs are keyed "star-{Star}-{QhLevel}", e.g. Star 3 and QhLevel 0 give "star-3-0";
	/// break specs are keyed by QhLevel alone.
	/// </summary>
	private void updateIcon(){
		IHeroStarUp starUpSpec = FennoDexApplication.getSpecItem<IHeroStarUp> ("star-" + heroData.Star.ToString () + "-" + heroData.QhLevel.ToString ());
		IHeroBreak heroBreakSpec = FennoDexApplication.getSpecItem<IHeroBreak> (heroData.QhLevel.ToString ());
		heroBreakUpCondition (heroBreakSpec, heroData);
		heroStarUpCondition (starUpSpec, heroData);
	}

	void Update ()
	{

        // Runs every frame before the avatar check, so the bar animates even without an avatar.
        UpdateLv();
		
		
		if (role == null) {
			return;
		}
        if (isShengji) {
            return;
        }

		// While the mouse is held, a ray from the UI camera that hits a collider outside the x/y
		// bounds of collider closes the exp panel; depth is ignored and a ray that hits nothing
		// changes nothing.
		if (Input.GetMouseButton(0)) {
			RaycastHit hit;
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			
			if ( Physics.Raycast ( ray, out hit )) {
				Vector3 hitPosition = hit.point;
				
				Rect rect = new Rect (collider.bounds.min.x, collider.bounds.min.y, (collider.bounds.max.x-collider.bounds.min.x),(collider.bounds.max.y-collider.bounds.min.y));
				
				if (!rect.Contains (hitPosition)) {
					
					
					exp.SetActive (false);
					
				}
			}
		   	
		} 

		// Camera reference and hero data are reapplied every frame before the animation state is
		// chosen.
		UIHeroController heroCtrl = role.GetComponent<UIHeroController>();
		heroCtrl.refCameraTrans = viewCamera.transform;
		heroCtrl.setData(heroData);
		animTimer += Time.deltaTime;
		// The equipment change animation starts the two-second timer; afterwards idle is set once,
		// and from then on idle is reapplied each frame unless the level-up animation has cleared
		// playIdle.
		if (isPlayerAnim) {
			
			heroCtrl.setBaseAnimation("huanzhuang1",1);
			isPlayerAnim = false;
			isIdle = true;
			animTimer = 0;
		}
		if (isIdle && animTimer > 2) {
			
			heroCtrl.setBaseAnimation("idle",1);
			isIdle = false;
		}else if(!isIdle && !isPlayerAnim&&playIdle) {
			heroCtrl.setBaseAnimation("idle",1);
		}

		heroCtrl.turnRight ();

	}

	/// <summary>
	/// Cleared while the level-up animation plays so Update does not override it with idle;
	/// restored after jumpTime.
	/// </summary>
	private bool playIdle = true;

	/// <summary>
	/// Destroys the icons and avatar at once so the next OnEnable rebuilds them; the icon array
	/// itself is kept.
	/// </summary>
	void OnDisable ()
	{

		if (icon != null) {
			for (int i=0; i<icon.Length; i++) {
				DestroyImmediate(icon[i]);
			}
		}
		if (role != null) {
			DestroyImmediate(role);
		}
			
	}
	/// <summary>
	/// Closes the detail panel only when it is open and the dungeon toggle is active.
	/// </summary>
	public void onClickToggle(){
	    if(isClick&&toggle_dungeon.activeSelf){
            attributeUpon.SetActive(false);
            isClick = false;
        }
	}

	/// <summary>
	/// Toggles attributeUpon and isClick together; both branches reposition the skill grid so its
	/// layout follows the change.
	/// </summary>
	public void onClickOpenDetailAttribute ()
	{
		
		if(!isClick){

			attributeUpon.SetActive (true);
			isClick = true;
			UIGrid grid=this.girdTrans.GetComponent<UIGrid>();
			grid.repositionNow=true;
			grid.Reposition();
		}else{
			attributeUpon.SetActive (false);
			isClick = false;
			UIGrid grid=this.girdTrans.GetComponent<UIGrid>();
			grid.repositionNow=true;
			grid.Reposition();
		}
	}

	/// <summary>
	/// Rewrites the six battle values and fight force from the current heroData without rebuilding
	/// icons or avatar.
	/// </summary>
	public void refreshAttribute(){
		Transform tf = attributeRoot.transform;
		for(int i=1;i<=6;i++){
			Transform shuzi = tf.FindChild ("ShuZhi" + i.ToString ());
			float[] attributeTwo = new float[heroSpec.BattleProperty.Length];
			attributeTwo = LuaUtil.getBattleAttribute(heroData,string.Empty);
			int shu = (int)attributeTwo [i-1];
			shuzi.gameObject.GetComponent<UILabel>().text = shu.ToString();
		}
		fightForce.text = heroData.FightForce.ToString();
	}
	/// <summary>
	/// Prepares the animated bar without starting it: both records become level plus fraction, and
	/// the target is the level gain plus the new fraction. Pre level 5 at 0.6 and new level 7 at
	/// 0.25 animate from 0.6 to 2.25, wrapping the bar twice. UpdateLv runs only once isLerp is
	/// set.
	/// </summary>
	public void initHeroLevelAndExp(DHero heroData,DHero preHeroData){
		this.heroData = heroData;
		IHero heroSpec = FennoDexApplication.getSpecItem<IHero> (heroData.RefId);
		int lastLv = heroData.Level;
		double lastExp = heroData.CurExp;
        float lastPrecent = calculateSliderPrecent(lastLv,lastExp);
		DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;

		curSkillPoint.text = playerProfile.CurSkillPoint.ToString ();


		int preLv = preHeroData.Level;
		double preExp = preHeroData.CurExp;
		float preprecent = calculateSliderPrecent(preLv,preExp);

		Transform tf = attributeRoot.transform;
		for(int i=1;i<=6;i++){
			Transform shuzi = tf.FindChild ("ShuZhi" + i.ToString ());
			float[] attributeTwo = new float[heroSpec.BattleProperty.Length];
			attributeTwo = LuaUtil.getBattleAttribute(heroData,string.Empty);
			int shu = (int)attributeTwo [i-1];
			shuzi.gameObject.GetComponent<UILabel>().text = shu.ToString();
		}
		initSkill ();

		// tempValue keeps only the old fraction, so the animation always starts below 1.
		targetValue =lastLv-preLv+lastPrecent;
		tempValue = preprecent;
		curLvUp.text=lastLv.ToString();
        IHeroExp heroExp = FennoDexApplication.getSpecItem<IHeroExp>(heroData.Level.ToString());
        if (heroData.Level > 1)
        {
            IHeroExp lastHeroExp = FennoDexApplication.getSpecItem<IHeroExp>((heroData.Level - 1).ToString());
            float precent = Mathf.Abs((float)heroData.CurExp - lastHeroExp.Exp2) / heroExp.Exp1;
            curExp.text = (heroData.CurExp - lastHeroExp.Exp2) + string.Empty;
            if (lastHeroExp.Exp2 == heroData.CurExp)
            {
                curExp.text = "0";
            }
            curNeedExp.text = heroExp.Exp1.ToString();
        }
        else
        {
            float precent = (float)heroData.CurExp / heroExp.Exp1;
            curExp.text = heroData.CurExp.ToString();
            curNeedExp.text = heroExp.Exp1.ToString();

        }
	}
	/// <summary>
	/// Slots "0" and "1" show the active and passive skills with index -1; cycle skills use slots
	/// "awaken" plus their index, created lazily, and existing slots are hidden when the spec is
	/// missing. Uses the heroSpec property set in init, then repositions the grid.
	/// </summary>
	private void initSkill(){
		for(int i=0;i<2;i++){
			ISkill skillSpec=null;
			GameObject skillItem=null;
			if(girdTrans.FindChild(i.ToString())==null){
				skillItem = UnityEngine.Object.Instantiate(skillItemObj) as GameObject;
				LuaUtil.initGameObject(skillItem, girdTrans, i.ToString());
				UIGrid grid = skillItem.transform.parent.GetComponent<UIGrid>();
				grid.AddChild(skillItem.transform);
			}else{
				skillItem=girdTrans.FindChild(i.ToString()).gameObject;
			}
			UISkillController skillController = skillItem.GetComponent<UISkillController>();
			if(i==0){
				skillSpec = FennoDexApplication.getSpecItem<ISkill>(heroSpec.ActiveSkill);

			}else{
				skillSpec = FennoDexApplication.getSpecItem<ISkill>(heroSpec.PassiveSkill);

			}
			skillController.setData(skillSpec,heroData,-1,this);
		}
		for(int i=0;i<heroSpec.CycleSkill.Length;i++){
			GameObject skillItem=null;
			ISkill skillSpec = FennoDexApplication.getSpecItem<ISkill>(heroSpec.CycleSkill[i]);
			if(girdTrans.FindChild("awaken"+i.ToString())==null){
				if(skillSpec==null){
					continue;
				}
				skillItem = UnityEngine.Object.Instantiate(skillItemObj) as GameObject;
				LuaUtil.initGameObject(skillItem, girdTrans, "awaken"+i.ToString());
				UIGrid grid = skillItem.transform.parent.GetComponent<UIGrid>();
				grid.AddChild(skillItem.transform);
				skillItem.SetActive(true);
			}else{
				skillItem=girdTrans.FindChild("awaken"+i.ToString()).gameObject;
				if(skillSpec==null){
					skillItem.SetActive(false);
					continue;
				}else{
					skillItem.SetActive(true);
				}
			}
			UISkillController skillController = skillItem.GetComponent<UISkillController>();
			skillController.setData(skillSpec,heroData,i,this);
		}
		UIGrid skillGrid = girdTrans.GetComponent<UIGrid> ();
		skillGrid.Reposition ();
	}
    /// <summary>
    /// Returns progress within the level: at level 3 with previous Exp2 300, Exp1 200 and exp 400,
    /// (400 - 300) / 200 = 0.5. Level 1 starts from 0, and a result of 1 or more has 1 subtracted
    /// once.
    /// </summary>
    private float calculateSliderPrecent(int level,double exp){
        IHeroExp preHeroExp ;
        float lastExp1 = 0;
        if (level > 1)
        {
            preHeroExp = FennoDexApplication.getSpecItem<IHeroExp>((level-1).ToString());
            lastExp1 = preHeroExp.Exp2;
        }
        float lastExp2 = 0;
        IHeroExp heroExp = FennoDexApplication.getSpecItem<IHeroExp>(level.ToString());
        lastExp2 = heroExp.Exp1;
        float precent = (float)(exp - lastExp1) / lastExp2;
        if (precent >= 1.0f)
        {
            precent -= 1;
        }
        return precent;
    }

	/// <summary>
	/// Star children "1" to "5" are active up to the hero's Star, so 3 stars show 1 to 3. Seven
	/// extended attributes are formatted as percentages with one decimal, e.g. 0.125 shows 12.5
	/// with a percent sign, so LevelTwoAttribute needs seven labels.
	/// </summary>
	private void SetAttributeTwoAndStar(){
		int star = heroData.Star;
		for (int i=1; i<=5; i++) {
			if (i <= star) {
				starRoot.FindChild(i.ToString()).gameObject.SetActive(true);
			} else {
				starRoot.FindChild(i.ToString()).gameObject.SetActive(false);
			}
		}
		
		float[] attributeTwo = LuaUtil.getExtendAttribute (heroData, string.Empty);
		
		LevelTwoAttribute [0].text = attributeTwo[0].ToString("P1");
		LevelTwoAttribute [1].text = attributeTwo[1].ToString("P1");
		LevelTwoAttribute [2].text = attributeTwo[2].ToString("P1");
		LevelTwoAttribute [3].text = attributeTwo[3].ToString("P1");
		LevelTwoAttribute [4].text = attributeTwo[4].ToString("P1");
		LevelTwoAttribute [5].text = attributeTwo[5].ToString("P1");
		LevelTwoAttribute [6].text = attributeTwo[6].ToString("P1");
		fightForce.text = heroData.FightForce.ToString();
	}

	/// <summary>
	/// StarUpProp holds a prop RefId and a required count as strings; the badge shows when the held
	/// count of that prop reaches the count and Gold does not exceed CurRes[0]. Example: need "10",
	/// hold 12, enough gold, shown. At 5 stars the badge is left untouched.
	/// </summary>
	private void heroStarUpCondition (IHeroStarUp starUpSpec, DHero heroData)
	{
		int num = 0;
		List<DProp> plist = FennoDexApplication.Instance.Variables["PropList"] as List<DProp>;
		DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
		if (starUpSpec != null) {
			for(int i=0;i<plist.Count;i++){
				if(plist[i].RefId.Equals(starUpSpec.StarUpProp[0])){
					num=plist[i].PropNum;
					break;
				}
			}
		}
		if (heroData.Star < 5) {
			if (num >= (int.Parse (starUpSpec.StarUpProp [1]))
				&& starUpSpec.Gold <= playerProfile.CurRes [0]) {
				heroStarUpIcon.SetActive (true);
			} else {
				heroStarUpIcon.SetActive (false);
			}
		}
	}
	 
	/// <summary>
	/// Evaluated only at 5 stars with integer Level/10 above QhLevel; it then needs enough gold,
	/// chips and stones. In every other case the badge keeps its state.
	/// </summary>
	private void heroBreakUpCondition (IHeroBreak heroBreakSpec, DHero heroData)
	{
		DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
		int levelBreak = 0;
		
		if (heroData.Star == 5 && heroData.Level / 10 > heroData.QhLevel) {
			if (heroBreakSpec.Gold <= playerProfile.CurRes [0]
				&& breakChip (heroBreakSpec)
				&& breakStone(heroBreakSpec)) {
				breakIcon.SetActive (true);
			} else {
				breakIcon.SetActive (false);
			} 
		}
	}
	/// <summary>
	/// Looks up the chip entry whose RefId equals the hero's RefId. Returns true only when the held
	/// count is above zero and at least ChipNum, so holding none fails even if ChipNum is 0.
	/// </summary>
	private bool breakChip(IHeroBreak heroBreakSpec){
		List<DChip> chipList = FennoDexApplication.Instance.Variables["HeroChipList"] as List<DChip>;
		bool isIn=false;
		int chipNum = heroBreakSpec.ChipNum;
		int chipNumHas = 0;
		for(int i=0;i<chipList.Count;i++){
			if(chipList[i].RefId.Equals(heroData.RefId)){
				chipNumHas = chipList[i].ChipNum;
				isIn=true;
				break;
			}
		}
		if(!isIn){
			chipNumHas=0;
		}
		if (chipNumHas == 0 || chipNumHas < chipNum) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Same test for the prop named in BreakProp[0] with the count parsed from BreakProp[1]: need
	/// 5, hold 5 passes, hold 4 fails.
	/// </summary>
	private bool breakStone(IHeroBreak heroBreakSpec){
		List<DProp> plist = FennoDexApplication.Instance.Variables["PropList"] as List<DProp>;
		bool isIn=false;
		int breakNum =int.Parse(heroBreakSpec.BreakProp[1]);
		int breakNumHas = 0;
		for(int i=0;i<plist.Count;i++){
			if(plist[i].RefId.Equals(heroBreakSpec.BreakProp[0])){
				breakNumHas = plist[i].PropNum;
				isIn=true;
				break;
			}
		}
		if(!isIn){
			breakNumHas=0;
		}
		if (breakNumHas == 0 || breakNumHas < breakNum) {
			
			return false;
		}
		return true;
	}
	
	
	/// <summary>
	/// Before switching heroes, pauses the bar animation, clears isShengji, resets the scroll view
	/// and sets the cached avatar controller to idle.
	/// </summary>
	public void switchHeroPrepare(){
		isClickLeftAndRight = true;
        isShengji = false;
        scroll.ResetPosition();
        if (heroCtrl != null)
        {
            heroCtrl.setBaseAnimation("idle", 1.0f);
        }
	}
    /// <summary>
    /// Bar animation state in level-plus-fraction units: start, target and the last displayed
    /// fraction used to detect a wrap.
    /// </summary>
    private float tempValue = 0.0f;
    private float targetValue = 0.0f;
    private float preValue = 0.0f;
    private float lerpSpeed = 1f;
    /// <summary>
    /// Seconds the level-up effect stays before it is destroyed and idle resumes.
    /// </summary>
    private float jumpTime = 1f;
    public bool isLerp{
        get;
        set;
    }

    /// <summary>
    /// Advances lerpValue at lerpSpeed divided by the span each second, so the animation lasts
    /// about one second per level of distance: a span of 1.65 takes 1.65 seconds. Mathf.Lerp clamps
    /// the parameter, and within 0.01 of the target it snaps and stops. The bar shows only the
    /// fractional part.
    /// </summary>
    private void UpdateLv()
    {
        if (isLerp && !isClickLeftAndRight)
        {
            float curValue = 0.0f;
            lerpValue += lerpSpeed / (targetValue - tempValue) * Time.deltaTime;
            curValue = Mathf.Lerp(tempValue, targetValue, lerpValue);
            heroCtrl = role.GetComponent<UIHeroController>();	


            if (Mathf.Abs(targetValue - curValue) <= 0.01f)
            {

                curValue = targetValue;
                lerpValue = 0;
                isLerp = false;
            }
            int level=(int)curValue;
            expBar.value = curValue - level;
            if (expBar.value < preValue)//升级了
            {
                // The effect child named "effect" is spawned only if none exists, so one wrap in
                // progress cannot stack effects. The sound plays only when a HomeRoot or WorldRoot
                // variable is present.
                if (avatorRoot.FindChild("effect") == false)
                {
                    heroCtrl.setBaseAnimation("shengli", 1);
                    playIdle = false;
                    isJump = true;
					effect = GameObject.Instantiate(heroLevelUpEffect) as GameObject;
					LuaUtil.initGameObject(effect,avatorRoot,"effect");
                    object obj = null;
                    if (FennoDexApplication.Instance.Variables.TryGetValue("HomeRoot",out obj))
                    {
                        GameObject home = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
                        HomeController homeCtrl = home.GetComponent<HomeController>();
                        AudioManager.instance.playUiSound("heroUp-1", this.gameObject,false);
                    }
                    else if (FennoDexApplication.Instance.Variables.TryGetValue("WorldRoot", out obj))
                    {
                        GameObject home = FennoDexApplication.Instance.Variables["WorldRoot"] as GameObject;
                        WorldController homeCtrl = home.GetComponent<WorldController>();
                        AudioManager.instance.playUiSound("heroUp-1", this.gameObject, false);
                    }
                }
                
            }
            // Remembered so the next frame can detect the fraction dropping, which marks a level
            // gained.
            preValue = expBar.value;
        }
        // After jumpTime seconds the effect is destroyed and the flags cleared so Update plays
        // idle again.
        if (isJump)
        {
            timer += Time.deltaTime;
            if (timer >= jumpTime)
            {
                timer = 0;
                isJump = false;
                isShengji = false;
                playIdle = true;
                Destroy(effect);
            }
        }
    }
    

}
