/*
 * Shows the detail panel for one piece of equipment: its icon, slot, job, sell price,
 * quality-coloured name, battle attributes, four second-tier attributes, and the action buttons
 * that fit why the panel was opened. Start reads the launch dictionary from transData and calls
 * Detail once to build everything. OnEnable re-reads the hero and its matching equipment from the
 * global HeroList and redraws the panel when it is shown again. refreshButton picks the button set
 * from temp["reason"] and may replace the three can-flags that refreshRemind turns into guide
 * frames. The buttons end in shopBuy (pushes an event), confirm (closes the panel) or slotEquip
 * (posts a bag request whose response closes the panel).
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using com.model.bean.game.spec;
using com.model.thrift.game;
using com.model.thrift.global;
using com.message.thrift.city;
using LitJson;

public class UIEquipDetailController : UIController {

	public Object equipIcon;
	public Transform iconAnchor;
	public UILabel nameLabel;
	public UILabel buweiLabel;
	public UILabel zhiyeLabel;
	public UILabel sellLabel;
	public UILabel sellL;
	public GameObject buy;
	public GameObject qh;
	public GameObject slot;
	public GameObject zb;
	public GameObject sure;
	public GameObject heroInfoEquip;
	public GameObject qh_zb;
	public GameObject starUp;
	public GameObject jinglian;
	public Transform suit1;
	public Transform suit2;
	public Transform suit3;
	public GameObject strengthenButton;
	public GameObject operationRemind1;
	public GameObject operationRemind2;
	public GameObject operationRemind3;
	public GameObject operationRemind4;
	public GameObject operationRemind5;

	public UILabel[] attribute_lvOne;
	public UILabel[] attribute_lvTwo;
	public UILabel[] twoAttributeName;
	public UILabel[] twoAttributeNum;
	public UILabel attributeOpenCondition;

	public GameObject qhPress;

	public Animator oneAttributeAnim;


    private IHero heroSpec;

	/// <summary>
	/// Launch data from transData; the code reads the keys spec, canQh, canJL, canSX and reason,
	/// and the indexer throws KeyNotFoundException if one is missing.
	/// </summary>
	public System.Collections.Generic.Dictionary<string, object>    temp = new System.Collections.Generic.Dictionary<string, object>();
	/// <summary>
	/// Seeded from the launch data; refreshButton overwrites them from a UIInfoEquipIconController
	/// on the icon when one exists, and refreshRemind reads them.
	/// </summary>
	bool canQH;
	bool canJL;
	bool canSX;

    public DEquip equipData {
        get;
        set;
    }

    public DHero heroData {
        get;
        set;
    }

    private GameObject uiEquipIcon;
    /// <summary>
    /// Set only at the end of Start: Unity calls OnEnable before Start, so the first OnEnable must
    /// skip its refresh while equipData and uiEquipIcon are still unset.
    /// </summary>
    private bool isInit;

	void Start()
	{
        initBackground();

		// transData must be a Dictionary<string, object>; any other type leaves temp null, and the
		// next line throws.
		temp = transData as Dictionary<string, object>;
		equipData = temp["spec"] as DEquip;
		canQH = (bool)temp["canQh"];
		canJL = (bool)temp["canJL"];
		canSX = (bool)temp["canSX"];
		Detail (equipData);
		isInit = true;
	}
	
	void OnEnable()
	{
		if (isInit) {
			List<DHero> heroList=FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
			if(heroData!=null)
			{
			// Swaps in the current copy of the hero by Id_I, then the hero's equipment with the
			// same Id_I, so changes made on other screens show here; with no match, equipData
			// keeps the old object.
			heroData=LuaUtil.getValueWithIdFromList(heroList,"Id_I",heroData.Id_I) as DHero;
			for(int i=0;i<heroData.Equip.Count;i++)
			{
				if(heroData.Equip[i].Id_I.Equals(equipData.Id_I))
				{
					equipData=heroData.Equip[i];
					break;
				}
			}
			}
			// Runs after the swap above so every label and the icon use the refreshed equipData.
			showAttribute();
			refreshIconLv();
			refreshButton();
			refreshRemind();
			refreshEquipNameColor();
		}

	}

    public void Detail(DEquip equipData)
    {
        string specId = equipData.RefId;
        IEquip spec = FennoDexApplication.getSpecItem<IEquip>(specId);
        string suitId = spec.SuitId;
        //普通icon
        uiEquipIcon = Instantiate(equipIcon) as GameObject;
        // The instantiated icon is kept in uiEquipIcon, and refreshButton, refreshIconLv and the
        // animator methods all read it, so Detail must run before any of them.
        LuaUtil.initGameObject(uiEquipIcon, iconAnchor, "icon");
        LuaUtil.exchangeLayer(uiEquipIcon, iconAnchor.gameObject.layer);
        UIEquipIconController equipIconController = uiEquipIcon.GetComponent<UIEquipIconController>();
        equipIconController.rootName = gameObject.name;
        equipIconController.setInfo(equipData, spec);
        

		JsonData configText = FennoDexApplication.Instance.Config["string"] as JsonData;
		DGlobalProfile global = FennoDexApplication.Instance.Variables["DGlobalProfile"] as DGlobalProfile;

        object heroInfoData;
        // HeroInfoData is optional; without it heroData stays null, OnEnable skips the hero
        // lookup, and the heroInfoEquip branch of refreshButton would fail on heroData.HomeId.
        if (FennoDexApplication.Instance.Variables.TryGetValue("HeroInfoData", out heroInfoData))
        {
            heroData = heroInfoData as DHero;
            heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
        }

        #region 设置顶部文字

        // Types 1 to 5 each have their own slot key; any other value, such as 0 or 6, falls
        // through to the et_lower key.
        int type = spec.Type;
        if(type == 1)
            buweiLabel.text = JsonUtil.getString(configText, "ui.common.buwei.odd");
        else if(type == 2)
            buweiLabel.text = JsonUtil.getString(configText, "ui.common.buwei.shield");
        else if(type == 3)
            buweiLabel.text = JsonUtil.getString(configText, "ui.common.buwei.both");
        else if(type == 4)
            buweiLabel.text = JsonUtil.getString(configText, "ui.common.buwei.head");
        else if(type == 5)
            buweiLabel.text = JsonUtil.getString(configText, "ui.common.buwei.upper");
        else
            buweiLabel.text = JsonUtil.getString(configText, "ui.common.buwei.et_lower");
        
        // Integer division drops the last digit, so Job 23 gives 2 and the wizard text and colour;
        // any result other than 1 or 2, including 0, gets job.3 and the priest colour.
        int job = spec.Job / 10;
         
        if(job == 1 ) {
            zhiyeLabel.text = JsonUtil.getString(configText, "ui.common.job.1");
            zhiyeLabel.color = K0Util.WARRIOR_COLOR;
		}else if(job == 2 ) {
            zhiyeLabel.text = JsonUtil.getString(configText, "ui.common.job.2");
            zhiyeLabel.color =K0Util.WIZARD_COLOR;
		} else {
			zhiyeLabel.text = JsonUtil.getString(configText, "ui.common.job.3");
			zhiyeLabel.color = K0Util.PRIEST_COLOR;
		}

        // sellLabel is optional, but sellL is used without a check; only the first entry of
        // EquipPrice is shown.
        if (sellLabel != null)
        {
          sellLabel.text = spec.EquipPrice[0].ToString();
		}
		sellL.text = JsonUtil.getString(configText, "ui.common.sell.price");

        #endregion
        refreshRemind();
        refreshButton();

		showAttribute();
		setTwoAttributeSelect();
		refreshEquipNameColor();
		// The first-stage attribute animation stays off until setEquipOneAttributeAnimator enables
		// it and plays it.
		oneAttributeAnim.enabled = false;//停止第一阶段动画
    }

	public void refreshEquipNameColor()
	{//装备名字颜色	
		JsonData configText = FennoDexApplication.Instance.Config["string"] as JsonData;
		string name = JsonUtil.getString (configText, "ui.equip.name."+equipData.RefId);
		// Starts from the quality-0 colour; qualities 1 to 4 replace it, and any other value keeps
		// it. The colour string goes in square brackets in front of the name.
		string color = LuaUtil.colorToString(K0Util.HERO_QUALITY_0_COLOR);
		if (equipData.Quality == 1)
			color = LuaUtil.colorToString(K0Util.HERO_QUALITY_1_COLOR);
		if (equipData.Quality == 2)
			color = LuaUtil.colorToString(K0Util.HERO_QUALITY_2_COLOR);
		else if (equipData.Quality == 3)
			color =LuaUtil.colorToString(K0Util.HERO_QUALITY_3_COLOR);
		else if (equipData.Quality == 4)
			color = LuaUtil.colorToString(K0Util.HERO_QUALITY_4_COLOR);
		nameLabel.text = "["+color+"]"+name;
	}

	public void refreshRemind()
	{//操作引导方框
		// canQH drives frames 1, 4 and 5 together; canJL drives frame 2 and canSX drives frame 3.
		if (canQH) {
			operationRemind1.SetActive(true);
			operationRemind4.SetActive(true);
			operationRemind5.SetActive(true);
		} else {
			operationRemind1.SetActive(false);
			operationRemind4.SetActive(false);
			operationRemind5.SetActive(false);
		}
		if (canJL) {
			operationRemind2.SetActive(true);
		} else {
			operationRemind2.SetActive(false);
		}
		if (canSX) {
			operationRemind3.SetActive(true);
		} else {
			operationRemind3.SetActive(false);
		}
	}
	public void refreshButton()
	{

		// If the icon has no UIInfoEquipIconController, the flags keep their launch values.
		UIInfoEquipIconController equipIconController =uiEquipIcon.GetComponent<UIInfoEquipIconController>();
		if (equipIconController != null) 
		{
			IEquip spec = FennoDexApplication.getSpecItem<IEquip>(equipData.RefId);
			equipIconController.setInfo(equipData, spec);
			canQH = equipIconController.isCanQh;
			canJL = equipIconController.isCanJL;
			canSX = equipIconController.isCanSX;
		}

		// The reasons handled are choose, buy, bag, heroInfoEquip and equipUp; any other string
		// leaves every button as it was. A reason that is not a string makes this null, and Equals
		// then throws.
		string reason = temp["reason"] as string;
		if (reason.Equals("choose")) {
			buy.SetActive (false);
			qh.SetActive (false);
			zb.SetActive (false);
			slot.SetActive (false);
			heroInfoEquip.SetActive(false);
			sure.SetActive (true);
			qh_zb.SetActive(false);
			starUp.SetActive(false);
			jinglian.SetActive(false);

		} else if (reason.Equals ("buy")) {
			buy.SetActive (true);
			heroInfoEquip.SetActive(false);
			// The button starts enabled and is disabled only when the player's currency for this
			// shop type is below the price; an unknown shopType leaves it enabled.
			buy.GetComponent<UIButton> ().isEnabled = true;
			DPlayerProfile playerProfile=FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
			string shopId = FennoDexApplication.Instance.Variables["selectShopItem"] as string;
			string shopType=FennoDexApplication.Instance.Variables["shopType"] as string;

			if(shopType.Equals("normal"))
			{
				IShop spec=FennoDexApplication.getSpecItem<IShop>(shopId);
				// The normal shop compares CurRes[0] with the price after the VIP discount,
				// floored; for example, a DrawPrice of 100 and a discount of 0.85 give 85. Each
				// other shop type compares its own resource with the undiscounted DrawPrice.
				if(playerProfile.CurRes[0]<Mathf.FloorToInt(spec.DrawPrice*(VipPrivilegeManager.instance.getVipGoldShopDiscount())))
					buy.GetComponent<UIButton> ().isEnabled = false;
			}else if(shopType.Equals("pvp")){
				IPvpShop spec=FennoDexApplication.getSpecItem<IPvpShop>(shopId);
				if(playerProfile.PvpRes<spec.DrawPrice)
					buy.GetComponent<UIButton> ().isEnabled = false;
			}else if(shopType.Equals("guild")){
				IGuildShop spec=FennoDexApplication.getSpecItem<IGuildShop>(shopId);
				if(playerProfile.GuildRes<spec.DrawPrice)
					buy.GetComponent<UIButton> ().isEnabled = false;
			}else if(shopType.Equals("kingdom")){
				IKingdomShop spec=FennoDexApplication.getSpecItem<IKingdomShop>(shopId);
				if(playerProfile.KingdomRes<spec.DrawPrice)
					buy.GetComponent<UIButton> ().isEnabled = false;
			}else if(shopType.Equals("activity")){
				IActivityShop spec=FennoDexApplication.getSpecItem<IActivityShop>(shopId);
				if(playerProfile.CurRes[1]<spec.DrawPrice)
					buy.GetComponent<UIButton> ().isEnabled = false;
			}else if (shopType.Equals ("heroSoul")) {
				IHeroSoulShop spec = FennoDexApplication.getSpecItem<IHeroSoulShop> (shopId);
				if (playerProfile.HeroRes < spec.DrawPrice)
					buy.GetComponent<UIButton> ().isEnabled = false;
			}
			qh.SetActive(false);
			zb.SetActive(false);
			slot.SetActive(false);
			sure.SetActive (false);
			qh_zb.SetActive(false);
			starUp.SetActive(false);
			jinglian.SetActive(false);
		}

		else if (reason.Equals ("bag")) {
			buy.SetActive (false);
			zb.SetActive (false);
			slot.SetActive (true);
			qh.SetActive (true);
			sure.SetActive(false);
			heroInfoEquip.SetActive(false);
			qh_zb.SetActive (false);
			starUp.SetActive(false);
			jinglian.SetActive(false);
		} else if (reason.Equals ("heroInfoEquip")) {//强化装备处理
			// Everything is hidden first. The QiangHua and JingLian PlayerPrefs values then show
			// qh (with qhPress) and jinglian only when set to 1; when the key is missing, qhPress
			// is left as it was.
			buy.SetActive (false);
			zb.SetActive (false);
			slot.SetActive (false);
			qh.SetActive (false);
			sure.SetActive(false);
			heroInfoEquip.SetActive(false);
			qh_zb.SetActive (false);
			starUp.SetActive(false);
			jinglian.SetActive(false);
			
			if(PlayerPrefs.HasKey("QiangHua")){
				int a = PlayerPrefs.GetInt("QiangHua");
				if(a == 1){
					qh.SetActive(true);
					qhPress.SetActive(true);
				}
				else{
					qh.SetActive(false);
					qhPress.SetActive(false);
				}
			}
			else{
				qh.SetActive(false);
			}
			if(PlayerPrefs.HasKey("JingLian")){
				int a = PlayerPrefs.GetInt("JingLian");
				if(a == 1){
					jinglian.SetActive(true);
				}
				else{
					jinglian.SetActive(false);
				}
			}
			else{
				jinglian.SetActive(false);
			}
			// A hero whose HomeId is the text "null" or empty loses the strengthen, refine, press
			// and star-up buttons whatever the prefs say.
			if(heroData.HomeId.Equals("null") || heroData.HomeId.Equals(string.Empty)){
				qh.SetActive(false);
				jinglian.SetActive(false);
				qhPress.SetActive(false);
				starUp.SetActive(false);
			}
		}else if (reason.Equals ("equipUp")) {//装备升阶处理
			// Equipment-upgrade mode hides every action button.
			buy.SetActive (false);
			zb.SetActive (false);
			slot.SetActive (false);
			qh.SetActive (false);
			sure.SetActive(false);
			heroInfoEquip.SetActive(false);
			qh_zb.SetActive (false);
			starUp.SetActive(false);
			jinglian.SetActive(false);
			
		}
	}

	public void showAttribute()
	{
		// Label i takes element i, so both arrays must be at least as long as their label arrays;
		// extend values are fractions shown as percent, so 0.05 becomes 5 followed by %.
		int[] battleProperty = Reinforcement.Instance.getBattleProperty (equipData);
		float[] battleExtend =Reinforcement.Instance.getBattleExtend (equipData);
		IEquip spec = FennoDexApplication.getSpecItem<IEquip>(equipData.RefId);
		for (int i=0; i<attribute_lvOne.Length; i++) {
			attribute_lvOne[i].text = battleProperty[i].ToString ();
		}
		for (int i=0; i<attribute_lvTwo.Length; i++) {
			attribute_lvTwo [i].text = (battleExtend [i] * 100).ToString () + "%";
		}
	}

	private void setTwoAttributeSelect()
	{	//显示满足条件的装备第二属性名称及数值（不激活的第二属性为灰）
		IEquip equipSpec = FennoDexApplication.getSpecItem<IEquip>(equipData.RefId);

		JsonData configText = FennoDexApplication.Instance.Config["string"] as JsonData;
		attributeOpenCondition.text = JsonUtil.getString (configText, "ui.attributeTwo.Open.Condition");

		// Four tiers with ids of the form Job-Type-tier, using the full Job; for example, Job 21,
		// Type 3, tier 2 gives "21-3-2". The label arrays need at least four entries.
		for (int i=1; i<=4; i++) {
			string equipAdvancedId=equipSpec.Job+"-"+equipSpec.Type+"-"+i;
			IEquipAdvanced spec=FennoDexApplication.getSpecItem<IEquipAdvanced>(equipAdvancedId);
			float qualityAttribute=0;//list选择的当前第二属性数据
			int qualityAttributeIndex=0;//记录当前索引
			// The first nonzero entry gives the value and its index; if every entry is zero, the
			// value is 0 and the name key is index.1.
			for(int j=0; j<spec.QualityExtendAdvanced.Length; j++){
				if(spec.QualityExtendAdvanced[j]!=0){
					qualityAttribute=spec.QualityExtendAdvanced[j];
					qualityAttributeIndex=j;
					break;
				}
			}
			//显示满足条件的装备属性
			twoAttributeName[i-1].text=JsonUtil.getString(configText, "ui.attributeTwo.index."+(qualityAttributeIndex+1));
			twoAttributeNum[i-1].text=(qualityAttribute*100).ToString()+"%";
			// Tiers up to the equipment's Quality are shown active and the rest grey; Quality 2
			// lights tiers 1 and 2 only.
			if(i<=equipData.Quality){
				twoAttributeName[i-1].color=new Color(1.0f ,0.84705883f ,0.7058824f ,1.0f);
				twoAttributeNum[i-1].color=new Color(0.11764706f ,0.9254902f ,0.1882353f ,1.0f);
			}else{
				twoAttributeName[i-1].color=new Color(0.31764707f,0.28235295f ,0.25490198f ,1.0f); 
				twoAttributeNum[i-1].color=new Color(0.3137255f,0.39215687f ,0.3137255f ,1.0f);
			}
		}
	}


	/// <summary>
    /// 按钮事件
	/// </summary>
    public void shopBuy()
    {
        DCity city = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        IEquip spec  = FennoDexApplication.getSpecItem<IEquip>(equipData.RefId);

        // The purchase itself is left to whatever listens for Game.BuyEquip; only the spec Id is
        // sent as awardId.
        GameEvent buyEquip = LuaUtil.createGameEvent("Game.BuyEquip");
        buyEquip.Param.Add("awardId", spec.Id);

        EventManager.Instance.pushEvent(buyEquip, gameObject);
    }

    public void confirm()
    {
        // Closes this panel with no server call.
        UIManager.Instance.popUI(1, true);
    }

    public void slotEquip()
    {
		DBag bag =FennoDexApplication.Instance.Variables["DBag"] as DBag;
        HttpRequest request = HttpRequest.createInstance(typeof(MBagOperation));
        request.HandleMessage = new RequestCallback(handleMessage);
        MBagOperation reqData = request.RequestData as MBagOperation;
        // Sends a SLOT bag operation with the bag id, the equipment's RefId and its Id_I; the
        // waiting indicator shown below is hidden in handleMessage.
        reqData.OpType = MBagOperationConstants.SLOT;
        reqData.BagId = bag.Id_I;
        reqData.BagRefId = equipData.RefId;
        reqData.SlotAwardId = equipData.Id_I;
        HttpTransport.Instance.post(request);
        UIManager.waiting.show();
    }

    private void handleMessage(IRequest req)
    {
        MBagOperation resData = MessageUtil.getResponseData(req) as MBagOperation;
        DEquip equip = resData.Equip;
        // On the response, this equipment is removed from the player's EquipList, then the panel
        // is popped and the message extension is processed.
        K0Util.instance.removePlayerData("EquipList", equipData);
        UIManager.Instance.popUI(1, true);
        K0Util.instance.checkMessageExtension(resData);
        UIManager.waiting.hide();
    }

    void OnDestroy()
    {
        // Removes the shared hero so a later panel that is not opened from a hero screen does not
        // pick up this one.
        FennoDexApplication.Instance.Variables.Remove("HeroInfoData");
    }




	#region Animator
	public void setEquipIconQhLvAnimator()
	{
		// Enables the icon's animator before playing the named state.
		UIEquipIconController equipIconController = uiEquipIcon.GetComponent<UIEquipIconController>();
		equipIconController.qhAnimator.enabled = true;
		equipIconController.qhAnimator.Play("EquipIcon+Animation");
	}

	public void setEquipOneAttributeAnimator()
	{
		oneAttributeAnim.enabled = true;//属性动画第一阶段
		oneAttributeAnim.Play("EquipUI+Animation");
	}
	#endregion


	//从新刷新装备图标等级
	public void refreshIconLv()
	{
		// Calls setInfo again with the current equipData, so the icon shows the level after
		// OnEnable swaps in a refreshed item.
		UIEquipIconController equipIconController = uiEquipIcon.GetComponent<UIEquipIconController>();
		IEquip spec = FennoDexApplication.getSpecItem<IEquip>(equipData.RefId);
		equipIconController.setInfo(equipData, spec);
	}
}
