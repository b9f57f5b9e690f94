/*
 * Runs the hero summon screen. onClick takes the draw kind from the clicked button's name, checks
 * resources or vouchers, and raises an event. confirmSummon then posts a hotel operation request
 * and locks the buttons. handleMessage applies the reply to the stored player data, logs the
 * gained heroes, and sets flag2 so that Update spawns the summon effect and starts the root
 * controller's "chouqu" animation. Animation events that come back through handleAnimationEvent
 * either walk a single hero to endAnchor and show its card, or set interval so that Update lays
 * out ten cards one at a time. revert and any later OnEnable put the screen back in its idle state
 * and unlock the buttons.
 */
using com.message.thrift.city;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using K0.Native;

/// <summary>
/// 武将招募Delegate
/// </summary>

public class SummonHeroDelegate : UIDelegate
{
    public float lightingTime = 1f;
    public float numBlinkTime = 0.04f;
    public float heroAppearTime = 0.4f;
    public float time = 1f;
    public Transform cameraTrans;
    public Transform uiCameraTrans;
    /// <summary>
    /// Containers for the result cards: summonOne holds a single card under its first child, and
    /// summonTen holds ten cards under children named "1" to "10".
    /// </summary>
    public GameObject summonOne;
    public GameObject summonTen;
    public GameObject uiRoot;
    public GameObject heroPrefab;
    public GameObject heroInfoPrefab;
    public GameObject effectPrefab;
    public GameObject effectTenPrefab;
    public GameObject effectGameobj;
    public GameObject effectTenGameobj;
    public GameObject heroEffectTenPrefab;
    public GameObject sure;
    /// <summary>
    /// Shown by confirmSummon when a request is sent, and hidden again only by revert.
    /// </summary>
    public GameObject backMask;
    /** 光效锚 */
    public Transform effectAnchor;
    /** 角色锚 */
    public Transform roleAnchor;
    /** 角色结束锚 */
    public Transform endAnchor;
    /** 信息锚 */
    public Transform heroInfoAnchor;
    /// <summary>
    /// These five buttons are disabled together in confirmSummon and re-enabled together, with
    /// their colliders, in revert and in any later OnEnable.
    /// </summary>
    public UIButton payButton;
    public UIButton summonOneButton;
    public UIButton summonTenButton;
    public UIButton summonSpecButton;
    public UIButton collectHero;
    public UIButton heroPreview;
    public GameObject panel;
    /// <summary>
    /// Made visible by Update after the tenth card of a ten-draw is placed, and hidden again by
    /// revert and OnEnable.
    /// </summary>
    public Transform queding;
    public SummonHeroDelegate summonHeroDlg;
    /// <summary>
    /// Replaced on every reply. The single and voucher paths show this hero, while the ten-draw
    /// path reads summonHeroList.
    /// </summary>
    public DHero summonHero
    {
        get;
        private set;
    }
    public List<DHero> summonHeroList
    {
        get;
        private set;
    }
    public bool isChip
    {
        get;
        private set;
    }
    /// <summary>
    /// Stays false until the first OnEnable, so only later enables run the screen reset.
    /// </summary>
    public bool isReset
    {
        get;
        set;
    }
    public bool popInfo
    {
        get;
        set;
    }
    /** 0 重,1 红,2 紫,3 蓝,4 白. */
    public Color[] giftColor = new Color[5];
    public List<Color> heroNameColor = new List<Color>();

    /// <summary>
    /// Set by confirmSummon and cleared when Update finishes the effect start-up or when the screen
    /// is reset. While it is set, numBlankTimer counts up and wraps back to 0.
    /// </summary>
    private bool canPlay;
    private float numBlankTimer;
    private float waitTimer;
    private float timer2;
    private float intervalTime;
    private int sum;
    /// <summary>
    /// flag2 is raised by handleMessage to start the effect sequence. flag3 records that the effect
    /// for that sequence has already been created, so it is created only once.
    /// </summary>
    private bool flag2;
    private bool flag3;
    /// <summary>
    /// interval, sum and intervalTime drive the staggered ten-card layout in Update, where sum is
    /// the index of the next hero to place.
    /// </summary>
    private bool interval;
    /// <summary>
    /// Name of the button last clicked. onClick, confirmSummon, Update and handleAnimationEvent all
    /// branch on it.
    /// </summary>
    private string type;
    private JsonData strData;
    private HomeController homeCtrl;
    private UIMainController mainCtrl;
    private UIPubHeroExtractionController rootCtrl;

    void Awake()
    {
        // Caches the controllers. The global variable store must already hold HomeRoot when Awake
        // runs, and uiRoot must carry the extraction controller.
        this.rootCtrl = this.uiRoot.GetComponent<UIPubHeroExtractionController>();
        GameObject homeGameObj = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        homeCtrl = homeGameObj.GetComponent<HomeController>();
        mainCtrl = homeCtrl.mainUIObject.GetComponent<UIMainController>();
    }

    protected void OnDestroy()
    {
        base.OnDestroy();
        // Stops all three Update sequences, then destroys whichever summon effect objects the
        // fields still hold.
        flag2 = false;
        interval = false;
        canPlay = false;
        if (effectTenGameobj != null)
        {
            Destroy(effectTenGameobj);
            effectTenGameobj = null;
        }
        if (effectGameobj != null)
        {
            Destroy(effectGameobj);
            effectGameobj = null;
        }
    }

    public void onClick(GameObject obj)
    {
        // Only the names "1chouqu", "10chouqu" and "lijuan" can lead to a summon. Any other name
        // ends in Game.BuyField.
        type = obj.name;
        DBag dBag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
        DCity dCity = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        DPlayerProfile playerData = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        DVip dVip = FennoDexApplication.Instance.Variables["DVip"] as DVip;
        // CurRes[1] is compared with the price label parsed as an int, so the label must hold a
        // plain integer or int.Parse throws. Example: with type "1chouqu", CurRes[1] of 50 and a
        // label of "100", this test fails; the ten-draw and voucher tests below don't match the
        // type either, so Game.BuyField is raised.
        if (playerData.CurRes[1] >= int.Parse(rootCtrl.drawOncePrice.text) && this.type == "1chouqu")
        {
            GameEvent gameEvent = LuaUtil.createGameEvent("Game.SummonOneHero");
            gameEvent.Param.Add("delegate", this);
            EventManager.Instance.pushEvent(gameEvent, this.uiRoot);
        }
        else
        {
            // Ten-draw and the voucher draw use the same Game.SummonOneHero event; confirmSummon
            // tells them apart by type.
            if (playerData.CurRes[1] >= int.Parse(rootCtrl.drawTenPrice.text) && this.type == "10chouqu" || this.type == "lijuan" && FennoDexApplication.Instance.Variables.ContainsKey("PropGift") && (FennoDexApplication.Instance.Variables["PropGift"] as DProp).PropNum >= int.Parse(rootCtrl.lijuan.text))
            {
                // Because && binds tighter than ||, the condition above reads as: (enough
                // resources and "10chouqu") or ("lijuan" with a PropGift entry whose PropNum is at
                // least the lijuan label).
                GameEvent gameEvent = LuaUtil.createGameEvent("Game.SummonOneHero");
                gameEvent.Param.Add("delegate", this);
                EventManager.Instance.pushEvent(gameEvent, this.uiRoot);
            }
            else
            {
                // Unlike the summon events, Game.BuyField is pushed with pushEventAndExcute.
                GameEvent gameEvent = LuaUtil.createGameEvent("Game.BuyField");
                EventManager.Instance.pushEventAndExcute(gameEvent, this.uiRoot);
            }
        }        
    }

    /// <summary>
    /// 确认抽取武将
    /// </summary>
    public void confirmSummon()
    {
        // Builds one MHotelOperation request whose reply goes to handleMessage. The operation type
        // and job depend on the draw kind that onClick stored.
        HttpRequest request = HttpRequest.createInstance(typeof(MHotelOperation));
        request.HandleMessage = handleMessage;
        MHotelOperation requestData = request.RequestData as MHotelOperation;

        object giftPropData;
        // giftNull is true when the store holds a PropGift entry, and the voucher branch needs
        // that entry.
        bool giftNull = FennoDexApplication.Instance.Variables.TryGetValue("PropGift", out giftPropData);

        if (this.type == "lijuan" && giftNull)
        {
            requestData.OpType = MHotelOperationConstants.GIFT_CERTIFICATE;
            // For a voucher draw, the job is the name of the selected item's object parsed as an
            // int, so that name must be numeric.
            requestData.Job = int.Parse((this.rootCtrl.itemCtrl as Object).name);
            DProp giftProp = FennoDexApplication.Instance.Variables["PropGift"] as DProp;
            requestData.PropId = giftProp.Id_I;
        }
        else if (this.type == "1chouqu")
        {
            requestData.OpType = MHotelOperationConstants.SUMMON_HERO;
            requestData.Job = this.rootCtrl.job;
        }
        else if (this.type == "10chouqu")
        {
            requestData.OpType = MHotelOperationConstants.SUMMON_TEN_HERO;
            requestData.Job = this.rootCtrl.job;
        }
        // CityId is set for every draw kind.
        requestData.CityId = homeCtrl.data.Id_I;
        HttpTransport.Instance.post(request);
        // The buttons stay disabled until revert or a later OnEnable turns them back on.
        this.payButton.isEnabled = false;
        this.summonOneButton.isEnabled = false;
        this.summonTenButton.isEnabled = false;
        this.summonSpecButton.isEnabled = false;
        this.heroPreview.isEnabled = false;
        this.canPlay = true;
        this.backMask.SetActive(true);
    }

    void handleMessage(IRequest req)
    {
        // Applies the reply in this order: profile and bag, chip list, hero bag, city and VIP. It
        // then refreshes the screen info, plays the sounds, and starts the effect sequence.
        MHotelOperation resData = MessageUtil.getResponseData(req) as MHotelOperation;
        this.summonHero = resData.ResHero;
        this.summonHeroList = resData.ResTenHeroList;
        DCity city = resData.ResCity;
        DBag dBag = resData.BagProfile;
        List<DChip> newData = resData.HeroChipList;
        K0Util.instance.updatePlayerData(resData.ResPlayerProfile);
        if (dBag != null )
        {
            K0Util.instance.updatePlayerData(dBag);
        }
        this.isChip = false;
        if (newData != null)
        {
            K0Util.instance.updatePlayerDataList("HeroChipList", resData.HeroChipList);
            // isChip is reset for each response, so only a response that carries chips skips
            // adding summonHero to HeroBagList.
            this.isChip = true;
        }
        if (resData.ResPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(resData.ResPlayerProfile);
            this.mainCtrl.updateRes();
        }
        // A single hero is added to HeroBagList and logged as a gain only when no chips came back.
        // Its spec entry supplies the id and quality sent to GameDataStatistics.
        if (this.summonHero != null&& !this.isChip)
        {            
            K0Util.instance.updatePlayerData("HeroBagList", this.summonHero);
            IHero hero1 = FennoDexApplication.getSpecItem<IHero>(this.summonHero.RefId);
            Dictionary<string, object> event1 = new Dictionary<string, object>();
            event1.Add("heroId", hero1.Id);
            event1.Add("hero_quality", hero1.Quality.ToString());
            GameDataStatistics.onEvent(GameDataStatistics.EVENTID_GAIN_HERO, event1);
        }
        // Ten-draw heroes arrive in TrueHeroList. The whole list is stored in one call, then each
        // hero is logged with the same heroId and hero_quality fields.
        if (resData.TrueHeroList != null)
        {
            K0Util.instance.updatePlayerDataList("HeroBagList", resData.TrueHeroList);
            foreach (var item in resData.TrueHeroList)
            {
                IHero hero1 = FennoDexApplication.getSpecItem<IHero>(item.RefId);
                Dictionary<string, object> event1 = new Dictionary<string, object>();
                event1.Add("heroId", hero1.Id);
                event1.Add("hero_quality", hero1.Quality.ToString());
                GameDataStatistics.onEvent(GameDataStatistics.EVENTID_GAIN_HERO, event1);
            }
        }
        if (city != null)
        {
            mainCtrl.SetGoldAndDiamondAndFriend();
        }
        if (resData.Vip != null)
        {
            K0Util.instance.updatePlayerData(resData.Vip);
        }
        this.rootCtrl.initInfo();
        K0Util.instance.checkMessageExtension(resData);
        AudioManager.instance.playUiSound("get-1", this.gameObject);
        // flag2 hands control to Update, which creates the summon effect on its next frame.
        flag2 = true;

		GameObject homeGameObj = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		HomeController homeCtrl = homeGameObj.GetComponent<HomeController>();
		AudioManager.instance.playSound("extractionHero", this.gameObject);
    }

    void Update()
    {
        // From confirmSummon until the effect start-up ends, numBlankTimer rises and resets to 0
        // once it passes numBlinkTime (0.04 s by default).
        if (canPlay)
        {
            numBlankTimer += Time.deltaTime;
            if (numBlankTimer > this.numBlinkTime)
            {
                numBlankTimer = 0;
            }
        }

        if (flag2)
        {
            timer2 += Time.deltaTime;
            // timer2 never goes below 0, so the first frame after flag2 is raised creates the
            // effect for the draw kind and plays "chouqu". flag3 stops a second effect from being
            // created.
            if (timer2 >= 0&&!flag3)
            {
                flag3 = true;
                if (this.type.Equals("10chouqu"))
                {
                    effectTenGameobj = Instantiate(effectTenPrefab) as GameObject;
                    effectTenGameobj.initGameObject(UIManager.Instance.uiPsRootAttach, "summonTenHero");
                }
                else
                {
                    effectGameobj = Instantiate(effectPrefab) as GameObject;
                    effectGameobj.initGameObject(UIManager.Instance.uiPsRootAttach, "summonOneHero");
                }
                this.rootCtrl.baseAnimation = "chouqu";
                this.rootCtrl.rate = 1f;
                this.rootCtrl.playAnimation();
            }
            // The sequence ends when timer2 reaches 0.1 s. At about 0.033 s per frame that is the
            // third or fourth frame, and flag2, flag3 and canPlay are then cleared.
            if (flag3 && timer2 >= 0.1f)
            {
                timer2 = 0;
                flag2 = false;
                flag3 = false;
                canPlay = false;              
            }
        }

        if (interval)
        {
            // The end check runs before placement, so once sum reaches 10 the run stops before
            // summonHeroList is indexed again. Indices 0 to 9 are read, so the list must hold at
            // least ten heroes.
            if (sum > 9)
            {
                sum = 0;
                interval = false;
                queding.gameObject.SetActive(true);
                UIManager.Instance.fireworksEffects();
            }
            intervalTime = intervalTime + Time.deltaTime;
            // A card is placed each time intervalTime passes 0.2 s. With 0.05 s frames it passes
            // on the fifth frame (0.25 s), so ten cards take about 2.5 s.
            if (intervalTime > 0.2f)
            {
                tenHeroInterval(summonHeroList[sum], sum);
                sum = sum + 1;
                intervalTime = 0;
            }
        }
    }

    /// <summary>
    /// Registers handleAnimationEvent on the root controller on every enable. The first enable only
    /// sets isReset; later enables rebuild the idle screen as revert does, but leave backMask and
    /// the fireworks alone.
    /// </summary>
    void OnEnable()
    {
        //武将出现动画事件回调
        this.rootCtrl.animationCallback = this.handleAnimationEvent;
        if (!isReset)
        {
            isReset = true;
        }
        else
        {
            //显示箱子
            this.rootCtrl.baseAnimation = "idle";
            this.rootCtrl.rate = 1f;
            this.rootCtrl.playAnimation();
            //销毁武将
            if (UIManager.Instance.uiPsRootAttach.childCount != 0)
		    {
			    // Only the first child of uiPsRootAttach is removed; that is the anchor Update
			    // passes when it creates a summon effect.
			    UnityEngine.Object.Destroy(UIManager.Instance.uiPsRootAttach.GetChild(0).gameObject);
		    }

            this.summonOne.SetActive(false);
            this.summonTen.SetActive(false);
            this.queding.transform.gameObject.SetActive(false);
            this.canPlay = false;
            this.payButton.isEnabled = true;
            this.summonOneButton.isEnabled = true;
            this.summonTenButton.isEnabled = true;
            this.summonSpecButton.isEnabled = true;
            this.heroPreview.isEnabled = true;

            this.payButton.GetComponent<BoxCollider>().enabled = true;
            this.summonOneButton.GetComponent<BoxCollider>().enabled = true;
            this.summonTenButton.GetComponent<BoxCollider>().enabled = true;
            this.summonSpecButton.GetComponent<BoxCollider>().enabled = true;
            this.heroPreview.GetComponent<BoxCollider>().enabled = true;
        }
    }
    /// <summary>
    /// 界面返回
    /// </summary>
    public void revert()
    {
        // Plays the idle box animation, hides the mask, removes the fireworks and the first object
        // under uiPsRootAttach, hides every result container, and turns the five buttons and their
        // colliders back on.
        this.rootCtrl.baseAnimation = "idle";
        this.rootCtrl.rate = 1f;
        this.rootCtrl.playAnimation();
        this.backMask.SetActive(false);
        UIManager.Instance.destroyFireworksEffects();

        if (UIManager.Instance.uiPsRootAttach.childCount != 0)
        {
            UnityEngine.Object.Destroy(UIManager.Instance.uiPsRootAttach.GetChild(0).gameObject);
        }
        this.summonOne.SetActive(false);
        this.summonTen.SetActive(false);
        this.queding.gameObject.SetActive(false);       
        this.canPlay = false;
        this.payButton.isEnabled = true;
        this.summonOneButton.isEnabled = true;
        this.summonTenButton.isEnabled = true;
        this.summonSpecButton.isEnabled = true;
        this.heroPreview.isEnabled = true;

        this.payButton.GetComponent<BoxCollider>().enabled = true;
        this.summonOneButton.GetComponent<BoxCollider>().enabled = true;
        this.summonTenButton.GetComponent<BoxCollider>().enabled = true;
        this.summonSpecButton.GetComponent<BoxCollider>().enabled = true;
        this.heroPreview.GetComponent<BoxCollider>().enabled = true;
    }

    void tenHeroInterval(DHero hero, int i)
    {
        GameObject go = null;
        go = Instantiate(heroInfoPrefab) as GameObject;
        // Card i goes under the summonTen child named i + 1, so indices 0 to 9 fill the children
        // "1" to "10".
        go.initGameObject(summonTen.transform.FindChild((i + 1).ToString()));
        var item = go.GetComponent<UIPubHeroExtractionItemController>();
        item.setData(hero, uiCameraTrans);

        // Each card gets its own effect instance, placed at that card's effectAnchor.
        GameObject effectTen = Instantiate(this.heroEffectTenPrefab) as GameObject;
        effectTen.initGameObject(item.effectAnchor);
    }

    public void handleAnimationEvent(string eve1)
    {
        // Event names are matched with Contains, so any name that includes "heroAppear" or "kuang"
        // takes these branches.
        if (eve1.Contains("heroAppear"))
        {
            #region 角色出场移动的实现
            // Only single and voucher draws show a walking hero. A ten-draw waits for "kuang" and
            // goes straight to cards.
            if (this.type != "10chouqu")
            {
                GameObject heroGo = Instantiate(this.heroPrefab) as UnityEngine.GameObject;
                UIHeroController heroCtrl = heroGo.GetComponent<UIHeroController>();
                heroGo.initGameObject(this.roleAnchor);
                heroCtrl.refCameraTrans = this.cameraTrans;
                heroCtrl.setData(this.summonHero);
                heroCtrl.bian = true;
                heroCtrl.turnRight();

                GameEvent roleMoveEvent = LuaUtil.createGameEvent("Game.MoveTo");
                LuaUtil.setGameEventParam(roleMoveEvent, "roleCtrl", heroCtrl);
                // The target is endAnchor's world position converted into roleAnchor's local
                // space. It is sent with a speed of 0.1 on the Game.MoveTo event.
                Vector3 targetPos = this.roleAnchor.transform.InverseTransformPoint(this.endAnchor.position);
                LuaUtil.setGameEventParam(roleMoveEvent, "newSpeed", 0.1f);
                LuaUtil.setGameEventParam(roleMoveEvent, "targetPos", targetPos);
                EventManager.Instance.pushEvent(roleMoveEvent, heroGo);
            }
            #endregion
        }
        else if (eve1.Contains("kuang"))
        {
            if (this.type == "10chouqu")
            {
                // Starts Update's staggered layout of the ten cards. queding appears only after
                // the tenth card is placed.
                this.interval = true;
                this.sure.SetActive(true);
                this.summonOne.SetActive(false);
                this.summonTen.SetActive(true);

            }
            else
            {
                // Removes the first child of roleAnchor, the anchor where the "heroAppear" hero
                // was placed, before its card is shown under summonOne.
                if (this.roleAnchor.GetChild(0) != null)
                {
                    Destroy(this.roleAnchor.GetChild(0).gameObject);
                }

                GameObject go = Instantiate(heroInfoPrefab) as GameObject;
                go.initGameObject(summonOne.transform.GetChild(0));
                var item = go.GetComponent<UIPubHeroExtractionItemController>();
                item.setData(this.summonHero, uiCameraTrans);

                UIManager.Instance.fireworksEffects();
                this.sure.SetActive(true);
                this.summonOne.SetActive(true);
                this.summonTen.SetActive(false);
            }
        }
    }
}
