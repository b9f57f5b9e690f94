/*
 * Runs a single hero summon on the summon screen, from the cost check through to showing the hero.
 * onClick compares the player's resource at index 1 with the displayed single-draw price, then
 * pushes either a summon event that carries this delegate or a buy event. confirmSummon clears the
 * last result, posts the summon request, locks the buttons and sets canPlay, so Update flickers
 * random numbers and skill icons. handleMessage stores the returned hero, refreshes player data
 * and sets flag2. Update then waits lightingTime, plays the effect, and after a further time
 * seconds builds the real hero through setupHeroData and hides the lights. resetHeroData returns
 * the screen to its empty, unlocked state.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using FennoDex;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Delegate;
using LitJson;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Application;

/// <summary>
/// 召唤英雄界面的按钮响应类
/// </summary>
public class ActicitySummonHeroDelegate : UIDelegate {
	/// <summary>
	/// 英户姓名背景
	/// </summary>
	public GameObject nameBlock;
	/// <summary>
	/// 英户属性背景
	/// </summary>
	public GameObject attributeBlock;
	/// <summary>
	/// 摄象机
	/// </summary>
	public Transform cameraTrans;
	/// <summary>
	/// ui根节点
	/// </summary>
	public GameObject uiRoot;
	/// <summary>
	/// 蓝色背景光预制
	/// </summary>
	public GameObject rwbjPrefab;
	/// <summary>
	/// 渐隐光预制
	/// </summary>
	public GameObject rwjyPrefab;
	/// <summary>
	/// 英雄预制
	/// </summary>
	public GameObject heroPrefab;
	/// <summary>
	/// 英雄抽取特效预制
	/// </summary>
	public GameObject effectPrefab;
	/// <summary>
	/// 特效挂点
	/// </summary>
	public Transform effectAnchor;
	/// <summary>
	/// 英雄角色挂点
	/// </summary>
	public Transform roleAnchor;
	/// <summary>
	/// 蓝色背景光挂点
	/// </summary>
	public Transform rwbjAnchor;
	/// <summary>
	/// 渐隐光挂点
	/// </summary>
	public Transform rwjyAnchor;
	/// <summary>
	/// 英雄名称
	/// </summary>
	public UILabel heroName;
	/// <summary>
	/// 天赋
	/// </summary>
	public UILabel dungeonGift;
	/// <summary>
	/// 职业
	/// </summary>
	public Transform zhiye;
	/// <summary>
	/// 星级
	/// </summary>
	public Transform stars;
	/// <summary>
	/// 神移位
	/// </summary>
	public UILabel space;
	/// <summary>
	/// 英雄战斗属性
	/// </summary>
	public Transform battleProperties;
	/// <summary>
	/// 主动技能图标
	/// </summary>
	public UISprite skillIcon1;
	/// <summary>
	/// 被动技能图标
	/// </summary>
	public UISprite skillIcon2;
	/// <summary>
	/// 购买按钮
	/// </summary>
	public UIButton payButton;
	/// <summary>
	/// 抽取一次按钮
	/// </summary>
	public UIButton summonOneButton;
	/// <summary>
	/// 抽取十次按钮
	/// </summary>
	public UIButton summonTenButton;
	/// <summary>
	/// 特殊抽取按钮
	/// </summary>
	public UIButton summonSpecButton;
	/// <summary>
	/// 收藏英雄按钮
	/// </summary>
	public UIButton collectHero;
	/// <summary>
	/// 英雄预览按钮
	/// </summary>
	public UIButton heroPreview;
	/// <summary>
	/// 最底层面板用于关闭所有召唤出来的英雄信息
	/// </summary>
	public GameObject panel;
	/// <summary>
	/// 文字字典
	/// </summary>
	private JsonData strData;
	/// <summary>
	/// 城市控制器
	/// </summary>
	private HomeController homeCtrl;
	/// <summary>
	/// UIMAIN控制器
	/// </summary>
	private UIMainController mainCtrl;
	/// <summary>
	/// 召唤界面的跟控制器
	/// </summary>
	private UIPubHeroExtractionController rootCtrl;
	/// <summary>
	/// 蓝色背景光动画组件
	/// </summary>
	private Animator rwbjAnimator;
	/// <summary>
	/// 渐隐光动画组件
	/// </summary>
	private Animator rwjyAnimator;
	/// <summary>
	/// 战斗属性值
	/// </summary>
	private UILabel[] battlePropertyLabels;
	/// <summary>
	/// 召唤特效
	/// </summary>
	private GameObject effect;
	/// <summary>
	/// 特效粒子组件
	/// </summary>
	private ParticleSystem[] effectParticles;
	/// <summary>
	/// 是否开始休闲属性随机刷新，默认关闭
	/// </summary>
	private bool canPlay;
	/// <summary>
	/// 数字变化计时器
	/// </summary>
	private float numBlankTimer;
	/// <summary>
	/// 英雄变化间隔时间，默认为0.04
	/// </summary>
	public float numBlinkTime = 0.04f;
	/// <summary>
	/// 英雄激活前的灯光亮起的时间，默认为1秒
	/// </summary>
	public float lightingTime = 1.0f;
	/// <summary>
	/// 计时器2
	/// </summary>
	private float timer2;
	/// <summary>
	/// 英雄信息激活时的时间，默认为1秒
	/// </summary>
	public float time = 1.0f;
	/// <summary>
	/// 是否激活英雄数据
	/// </summary>
	private bool flag2;
	/// <summary>
	/// 是否开始播放英雄激活特效
	/// </summary>
	private bool flag3;
	/// <summary>
	/// 技能总数
	/// </summary>
	private int skillCount;
	/// <summary>
	/// 副本等级颜色集合
	/// </summary>
	public Color[] giftColor = new Color[5];
	/// <summary>
	/// 英雄品质颜色
	/// </summary>
	public List<Color> heroNameColor = new List<Color>();
	/// <summary>
	/// 本次召唤出来的英雄数据
	/// </summary>
	public DHero summonHero{ get; private set; }
	/// <summary>
	/// 本次抽取的的是否为碎片
	/// </summary>
	public bool isChip{ get; private set; }
	/// <summary>
	/// 是否为刷新
	/// </summary>
	public bool isReset{ get; set; }
	/// <summary>
	/// 启动方法
	/// </summary>
	private void Awake() {
		// Update uses this count as the exclusive upper bound for random passive-skill ids, so
		// those ids run from 1 to skillCount - 1.
		skillCount = FennoDexApplication.getSpecKeys<ISkill> ().Count;
		strData = FennoDexApplication.Instance.Config ["string"] as JsonData;
		rootCtrl = uiRoot.GetComponent<UIPubHeroExtractionController> ();
		GameObject homeRoot = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
		homeCtrl = homeRoot.GetComponent<HomeController> ();
		mainCtrl = homeCtrl.mainUIObject.GetComponent<UIMainController> ();
		battlePropertyLabels = battleProperties.GetComponentsInChildren<UILabel> ();
		// Each light object is created once under its anchor, and its Animator is cached for the
		// play-state sync in Update.
		GameObject rwbjObject = (GameObject)Instantiate (rwbjPrefab);
		LuaUtil.initGameObject (rwbjObject, rwbjAnchor);
		rwbjAnimator = rwbjObject.GetComponentInChildren<Animator> ();
		GameObject rwjyObject = (GameObject)Instantiate (rwjyPrefab);
		LuaUtil.initGameObject (rwjyObject, rwjyAnchor);
		rwjyAnimator = rwjyObject.GetComponentInChildren<Animator> ();

		// The effect is made active before its particle systems are collected, because
		// GetComponentsInChildren skips inactive objects. resetHeroData stops it and hides it
		// again right after.
		effect = (GameObject)Instantiate (effectPrefab);
		LuaUtil.initGameObject (effect, effectAnchor);
		effect.SetActive (true);
		effectParticles = effect.GetComponentsInChildren<ParticleSystem> ();
		// This must come last, because resetHeroData uses battlePropertyLabels, effectParticles
		// and effect, which are assigned above.
		resetHeroData ();
	}
	/// <summary>
	/// 响应抽取角色按钮
	/// </summary>
	/// <param name="obj">对象</param>
	public void onClick (GameObject obj) {
		DBag dBag = FennoDexApplication.Instance.Variables ["DBag"] as DBag;
		DCity city = FennoDexApplication.Instance.Variables ["DCity"] as DCity;
		// The price is parsed from the text of the controller's drawOncePrice label, so int.Parse
		// throws FormatException if that text isn't an integer. For example, with CurRes[1] at 300
		// and a price of "280", 300 - 280 = 20 >= 0 and the summon event is pushed; a price of
		// "320" gives -20 and the buy event is pushed instead.
		DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
		//判断花费召唤碎片是否足够
		if (playerProfile.CurRes [1] - int.Parse (rootCtrl.drawOncePrice.text) >= 0) {
			GameEvent gameEvent = LuaUtil.createGameEvent ("Game.SummonOneHero");
			// The event carries this instance under the key "delegate", so whatever handles
			// Game.SummonOneHero can reach it.
			gameEvent.Param.Add ("delegate", this);
			EventManager.Instance.pushEvent (gameEvent, uiRoot);
		} else {
			GameEvent gameEvent = LuaUtil.createGameEvent ("Game.BuyField");
			EventManager.Instance.pushEventAndExcute (gameEvent, uiRoot);
		}
	}
	/// <summary>
	/// 确认抽取
	/// </summary>
	public void confirmSummon(){
		//清除上次抽取的英雄数据
		resetHeroData ();
		//请求消息
		HttpRequest request = HttpRequest.createInstance (typeof(MHotelOperation));
		// The reset above runs before the request, so summonHero and isChip from an earlier draw
		// can't leak into this response.
		request.HandleMessage = handleMessage;
		MHotelOperation mData = request.RequestData as MHotelOperation;
		mData.OpType = MHotelOperationConstants.SUMMON_HERO;
		mData.CityId = homeCtrl.data.Id_I;
		HttpTransport.Instance.post (request);
		//显示英雄背景与属性背景
		nameBlock.SetActive (true);
		attributeBlock.SetActive (true);
		//锁住其他按钮
		payButton.isEnabled = false;
		summonOneButton.isEnabled = false;
		summonTenButton.isEnabled = false;
		summonSpecButton.isEnabled = false;
		heroPreview.isEnabled = false;
		//开始跳字，休闲属性值
		canPlay = true;
	}
	/// <summary>
	/// 召唤消息回调事件
	/// </summary>
	/// <param name="req">请求对象</param>
	private void handleMessage(IRequest req){
		// Each part of the response below is applied only when it is present.
		MHotelOperation data = MessageUtil.getResponseData (req) as MHotelOperation;
		summonHero = data.ResHero;
		DCity resCity = data.ResCity;
		DBag dBag = data.BagProfile;
		List<DChip>  dChips = data.HeroChipList;
		//刷新背包区域使用情况
		if (dBag != null) {
			K0Util.instance.updatePlayerData (dBag);
		}
		//刷新碎片
		if(dChips != null){
			K0Util.instance.updatePlayerDataList ("HeroChipList", dChips);
			// Once a chip list arrives, isChip stops the hero from being added to HeroBagList
			// below. It stays true until resetHeroData clears it.
			isChip = true;
		}
		//刷新玩家信息
		if (data.ResPlayerProfile != null) {
			K0Util.instance.updatePlayerData (data.ResPlayerProfile);
			// The main UI refreshes its resources after the profile update, so it shows the new
			// balance.
			mainCtrl.updateRes ();
		}
		//激活提示
		if (summonHero != null && !isChip) {
			K0Util.instance.updatePlayerData ("HeroBagList", summonHero);
		}
		//更新城市数据
		if (resCity != null) {
			// resCity is used only as a signal that city data came back.
			mainCtrl.SetGoldAndDiamondAndFriend();
		}
		K0Util.instance.checkMessageExtension (data);
		// This starts the reveal timing in Update. It is set even when ResHero is null; in that
		// case the effect still plays but setupHeroData is skipped.
		flag2 = true;
	}
	/// <summary>
	/// 设定激活状态
	/// </summary>
	private void Update () {
		//设置光猛烈状态
		if (rwbjAnchor.gameObject.activeSelf && canPlay != rwbjAnimator.GetBool ("play")) {
			// The bool is written only when it differs from canPlay and the background-light
			// anchor is active. Both animators follow the state read from the background light.
			rwbjAnimator.SetBool ("play", canPlay);
			rwjyAnimator.SetBool ("play", canPlay);
		}
		//判断是否还是休闲状态
		if (canPlay) {
			// At a steady 60 fps, deltaTime is about 0.0167, so the timer passes the default 0.04
			// after three frames (0.05). The values then change about 20 times a second, and any
			// overshoot is dropped when the timer resets to 0.
			numBlankTimer += Time.deltaTime;
			//大于英雄切换间隔早调数值是
			if (numBlankTimer > numBlinkTime) {
				numBlankTimer = 0;
				int random = 0;
				//神移位
				random = UnityEngine.Random.Range (10, 100);
				space.text = random.ToString ();
				//随机属性
				for (int i = 0; i < battlePropertyLabels.Length; i++) {
					random = UnityEngine.Random.Range (1000, 10000);
					battlePropertyLabels[i].text = random.ToString();
				}
				//随机技能
				random = UnityEngine.Random.Range (4, 2000);
				string skillRefId = "skill-" + random.ToString ();
				ISkill iSkill = FennoDexApplication.getSpecItem<ISkill> (skillRefId);
				if (iSkill != null) {
					skillIcon1.spriteName = iSkill.Icon;
				}
				random = UnityEngine.Random.Range (1, skillCount);
				skillRefId = "skill-" + random.ToString ();
				iSkill = FennoDexApplication.getSpecItem<ISkill> (skillRefId);
				if (iSkill != null) {
					skillIcon2.spriteName = iSkill.Icon;
				}
			}
		}
		//等待英雄激活
		if (flag2) {
			// timer2 counts from the arrival of the response, not from the click. With the
			// defaults of 1 and 1, the effect starts at 1 second and the hero appears at 2
			// seconds.
			timer2 += Time.deltaTime;
			//先等待光亮起,随之激活特效
			if (timer2 >= lightingTime && !flag3) {
				flag3 = true;
				effect.SetActive (true);
				for(int i =0;i < effectParticles.Length;i++){
					effectParticles [i].Play ();
				}
			}
			//恢复初始状态并且赋予英雄血肉
			if (flag3 && timer2 >= lightingTime + time) {
				// Clearing timer2, flag2 and flag3 together lets the next response restart the
				// sequence from zero.
				timer2 = 0;
				flag2 = false;
				flag3 = false;
				//激活英雄
				if(summonHero != null){
					setupHeroData (summonHero);
				}
				//关闭休闲属性
				canPlay = false;
				//恢复初始状态下的光
				rwjyAnchor.gameObject.SetActive(false);
				// Hiding the background-light anchor also pauses the animator sync at the top of
				// Update until resetHeroData shows it again.
				rwbjAnchor.gameObject.SetActive(false);
				collectHero.gameObject.SetActive(true);
			}
		}
	}
	/// <summary>
	/// 激活并展示英雄数据
	/// </summary>
	/// <param name="hero">英雄数据</param>
	private void setupHeroData(DHero hero){
		//实例化
		GameObject role = (GameObject)Instantiate (heroPrefab);
		// The model is parented under roleAnchor. resetHeroData destroys only child 0, so each
		// reset cycle expects a single hero model.
		UIHeroController uiHero = role.GetComponent<UIHeroController> ();
		LuaUtil.initGameObject (role, roleAnchor);
		//引用世界相机
		uiHero.refCameraTrans = cameraTrans;
		uiHero.setData (hero);
		uiHero.setBaseAnimation ("idle");//播放基础动作
		//数据
		IHero heroSpec = FennoDexApplication.getSpecItem<IHero> (hero.RefId);
		//根据名字激活英雄姓名
		heroName.text = JsonUtil.getString(strData, "ui.hero.name." + hero.RefId);
		//设置英雄名称颜色品质
		heroName.color = heroNameColor [heroSpec.Quality - 1];
		//根据频道激活天赋
		IDungeon dungeonSpec = FennoDexApplication.getSpecItem<IDungeon> (heroSpec.Gift);
		dungeonGift.text = JsonUtil.getString(strData, "ui.dungeon.name." + heroSpec.Gift);
		// Attribute is also 1-based and maps into giftColor, which holds five entries by default
		// (0 to 4).
		dungeonGift.color = giftColor [dungeonSpec.Attribute - 1];
		//根据职业激活英雄职业
		zhiye.FindChild(heroSpec.Job.ToString()).gameObject.SetActive(true);
		//根据英雄星级，激活对用的星星
		for (int i = 1; i <= 5; i++) {
			if (i <= heroSpec.Star) {
				stars.FindChild(i.ToString()).gameObject.SetActive(true);
			} else {
				stars.FindChild(i.ToString()).gameObject.SetActive(false);
			}
		}
		//技能
		ISkill skillSpec = FennoDexApplication.getSpecItem<ISkill> (heroSpec.ActiveSkill);
		if (skillSpec != null) {
			skillIcon1.spriteName = skillSpec.Icon;
		} else {
			skillIcon1.spriteName = null;
		}
		ISkill skillSpec2 = FennoDexApplication.getSpecItem<ISkill> (heroSpec.PassiveSkill);
		if (skillSpec2 != null) {
			skillIcon2.spriteName = skillSpec2.Icon;
		} else {
			skillIcon2.spriteName = null;
		}
		//激活英雄战斗属性
		float[] floats = new float[heroSpec.BattleIncrease.Length];
		// Label i shows BattleBuff[i] + floats[i], so both arrays need at least as many entries as
		// there are labels. For example, a buff of 120 and a computed 3400.5 display as "3520.5".
		floats = LuaUtil.getBattleAttribute (hero);
		//英雄战斗属性
		for (int i = 0; i < battlePropertyLabels.Length; i++) {
			//显示属性值
			battlePropertyLabels[i].text = (hero.BattleBuff [i] + floats[i]).ToString();
		}
	}
	/// <summary>
	/// 重置英雄属性信息
	/// </summary>
	public void resetHeroData(){
		//清除抽取的是否为英雄碎片
		isChip = false;
		//清除英雄数据
		summonHero = null;
		//清空挂点下的英雄模型
		if (roleAnchor.childCount != 0) {
			// DestroyImmediate removes the model at once, so childCount drops in the same frame.
			// Only the first child is removed.
			Transform transform = roleAnchor.GetChild (0);
			UnityEngine.Object.DestroyImmediate (transform.gameObject);
		}
		//隐藏英雄信息
		//名字
		heroName.text = string.Empty;
		//天赋
		dungeonGift.text = string.Empty;
		//激活职业
		for (int i = 1; i <= 3; i++) {
			// The markers are looked up by child name; FindChild returns null for a missing name,
			// which then throws on .gameObject.
			zhiye.FindChild(i.ToString()).gameObject.SetActive(false);
		}
		//英雄星级，激活对用的星星
		for (int i = 1; i <= 5; i++) {
			stars.FindChild(i.ToString()).gameObject.SetActive(false);
		}
		//神移位
		space.text = "0";
		//属性值
		for (int i = 0; i < battlePropertyLabels.Length; i++) {
			battlePropertyLabels[i].text = "0";
		}
		//技能
		skillIcon1.spriteName = null;
		skillIcon2.spriteName = null;
		//隐藏英雄姓名背景
		nameBlock.SetActive (false);
		//隐藏英雄属性背景
		attributeBlock.SetActive (false);
		//恢复显示后重置特效
		for (int i = 0; i < effectParticles.Length; i++) {
			// The particles are stopped before the effect is deactivated, so the next reveal's
			// Play starts from the beginning.
			effectParticles [i].Stop ();
		}
		effect.SetActive (false);
		//显示蓝色渐隐光初始状态
		rwjyAnchor.gameObject.SetActive(true);
		// Showing the anchors again resumes the animator sync in Update.
		rwbjAnchor.gameObject.SetActive(true);
		//隐藏“获得英雄按钮”
		collectHero.gameObject.SetActive(false);
		//解锁按钮
		payButton.isEnabled = true;
		summonOneButton.isEnabled = true;
		summonTenButton.isEnabled = true;
		summonSpecButton.isEnabled = true;
		heroPreview.isEnabled = true;
	}
	/// <summary>
	/// 再次激活
	/// </summary>
	void OnEnable(){
		//判断是否刷新
		if (!isReset) {
			// The first OnEnable after Awake only sets isReset. Later enables reset the screen,
			// stop the flicker and turn the five buttons' BoxColliders back on. isReset has a
			// public setter, so other code can clear it to skip the next reset.
			isReset = true;
		} else {
			resetHeroData ();
			canPlay = false;
			payButton.GetComponent<BoxCollider> ().enabled = true;
			summonOneButton.GetComponent<BoxCollider> ().enabled = true;
			summonTenButton.GetComponent<BoxCollider> ().enabled = true;
			summonSpecButton.GetComponent<BoxCollider> ().enabled = true;
			heroPreview.GetComponent<BoxCollider> ().enabled = true;
		}
	}
}
