/*
 * Runs the equipment reinforcement dialog. init reads the equipment passed in and computes its
 * combined level. It builds a preview copy at the next level and fills in the gem, gold and
 * attribute comparisons. Confirming runs local checks in sendMessage, then posts an EQUIP_UP
 * request and locks the buttons. handleHttpMessage writes the server's gems, profile, hero or
 * equipment into the shared player data and starts the effect. Update waits two seconds and calls
 * refreshHeroEquip, which reloads the equipment, stores whether it sits at an advancement
 * threshold in PlayerPrefs, and runs init again so the preview and costs match the new level.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using com.model.thrift.game;
using com.message.thrift.city;
using com.model.bean.game.spec;
using com.model.thrift.@global;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;

public class UIEquipUpController : UIController 
{
	public GameObject beforeReinForce;
	public GameObject afterReinForce;
	public GameObject equipPrefab;
	public Transform equipAnchor1;
	public Transform equipAnchor2;
	public Transform equipUpAnchor;
	public UIButton reinForceButton;
	public UIButton close;
	public UILabel goldNum;
	public UILabel goldNumAll;
	public Transform gemRoot;
	public GameObject effect;
	public GameObject canStrengthen;
	public GameObject notStrengthen;
	public UILabel gemNeedNum;
	public UILabel gemNumAll;
	public UILabel[] equipAttribute;
	public UILabel[] equipAttributeDone;
	public UILabel[] euqipAttributeUp;
	public GameObject canAdvanced;
	public CloseDlgDelegate closeDlg;
	
	/// <summary>
	/// Preview copy of equipData at the level shown on the second icon; rebuilt on every init.
	/// </summary>
	private DEquip nextEquipData;
	private IEquip equipInfo;
	public DEquip equipData {get;set;}
	private bool isLevelUp;
	private int iCount;
	private List<DGem> gemList;
	public IEquipLevelUp equipLvInfo {get;set;}
	private UIEquipIconController equipItemCtrl1;
	private UIEquipIconController equipItemCtrl2;
	private float timer;
	private bool isBeginSend;
	private GameObject equipItem1 = null;
	private GameObject equipItem2 = null;
	private DHero heroData;
	/// <summary>
	/// Set at the end of the first init so that OnEnable refreshes only after the dialog has data.
	/// </summary>
	private bool isInit = false;
	/// <summary>
	/// The player's stock entry for the gem the next level consumes. It stays null when the player
	/// has none, which blocks sendMessage, and is cleared after each server response.
	/// </summary>
	private DGem gemData = null;
	/// <summary>
	/// Gem count the next level needs, parsed from the level-up spec.
	/// </summary>
	private int needNum = 0;
	private DPlayerProfile playerProfile;
	/// <summary>
	/// Combined level: the level within the quality plus EquipQualityLimit for each quality step.
	/// </summary>
	private int equipLevel;
	/// <summary>
	/// Names the screen that opened this dialog. init needs it to set closeDlg.popUINumber, and
	/// refreshHeroEquip passes it back in.
	/// </summary>
	private string uiRootType;
			
	public override void init(object param)
	{
		// Expects a dictionary holding "equipData" and "uiRootType". Both are used without null
		// checks, and Variables must already hold GemList, DPlayerProfile, HeroList and
		// DGlobalProfile.
		Dictionary<string,object> dic = param as Dictionary <string ,object>;
        if(dic.ContainsKey("equipData")) {
            equipData = dic["equipData"] as DEquip;
		}
		if(dic.ContainsKey("uiRootType")) {
            uiRootType = dic["uiRootType"] as string;
		}
		
        equipInfo = FennoDexApplication.getSpecItem<IEquip>(equipData.RefId);
		gemList = FennoDexApplication.Instance.Variables ["GemList"] as List<DGem>;
		playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		JsonData str = FennoDexApplication.Instance.Config ["string"] as JsonData;
		List<DHero> heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
		DGlobalProfile globalPorfile = FennoDexApplication.Instance.Variables["DGlobalProfile"] as DGlobalProfile;
		
		// Example: with EquipQualityLimit 10, Quality 2 and Level 5 this gives 25, so the level-up
		// spec is fetched with id "26".
		equipLevel = equipData.Level + globalPorfile.EquipQualityLimit * equipData.Quality;
        equipLvInfo = FennoDexApplication.getSpecItem<IEquipLevelUp>((equipLevel+1).ToString());
		
		// The hero is looked up only on the first init. Later calls keep the value set by the
		// server response or by refreshHeroEquip.
		if(heroData == null) {
			foreach(DHero hero in heroList) {
				if(hero.Id_I.Equals(equipData.HeroId)) {
					heroData = hero;
					break;
				}
			}
		}
		// Supplies the hero's MaxLevel for the advancement check below, so heroData must have been
		// found in HeroList.
		IHero tempHeroInfo = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
		// create next equip data
		nextEquipData = new DEquip();
		
		this.nextEquipData.EquipType = this.equipData.EquipType;
		this.nextEquipData.HeroId = this.equipData.HeroId;
		this.nextEquipData.Id_I = this.equipData.Id_I;
		this.nextEquipData.Quality = this.equipData.Quality;
		this.nextEquipData.RefId = this.equipData.RefId;
		this.nextEquipData.Star = this.equipData.Star;
		this.nextEquipData.OwnerId_K = this.equipData.OwnerId_K;
		
		// A stored 1, written by refreshHeroEquip when the equipment sits at an advancement
		// threshold, keeps the preview at the current level. Any other value, or no key at all,
		// previews one level up.
		if(PlayerPrefs.HasKey("JingLian")) {
			int tempNum = PlayerPrefs.GetInt("JingLian");
			if(tempNum == 1) {
				nextEquipData.Level = this.equipData.Level;
			}else {
				nextEquipData.Level = this.equipData.Level + 1;
			}
		}else {
			nextEquipData.Level = this.equipData.Level + 1;
		}
		// At the reinforcement cap there is no next level, so the preview matches the current
		// equipment.
		if(equipLevel == equipInfo.ReinforcementUpMax) {
			nextEquipData.Level = equipData.Level;
		}
		
		// Icons are created once and reused when init runs again after a refresh.
		if(equipItem1 == null) {
			equipItem1 = Instantiate(equipPrefab) as GameObject;
			LuaUtil.initGameObject(equipItem1,equipAnchor1,null);
		}
		
		//current equip
		equipItemCtrl1 = equipItem1.GetComponent<UIEquipIconController>();
		equipItemCtrl1.setInfo(equipData, equipInfo);
		// With the collider off, the icon does not take clicks.
		equipItemCtrl1.GetComponent<BoxCollider>().enabled = false;
		
		if(equipItem2 == null) {
			equipItem2 = Instantiate(equipPrefab) as GameObject;
			LuaUtil.initGameObject(equipItem2, equipAnchor2, null);
		}
			
		//next equip
		equipItemCtrl2 = equipItem2.GetComponent<UIEquipIconController>();
		// The preview uses the same spec as the current item; only its level can differ.
		equipItemCtrl2.setInfo(nextEquipData, equipInfo);
		equipItemCtrl2.GetComponent<BoxCollider>().enabled = false;
        // gem needed
        string[] consumePropList = equipLvInfo.ConsumeProp;
		int[] equipGold = equipLvInfo.ReinforcementPrice;
		// Each entry has the form "<gemId>X<count>", so "AX5" yields id A and count 5, and entries
		// equal to "null" are skipped. When several entries are valid, needNum, gemData and the
		// labels end up holding the last one.
		for(int i=0;i<consumePropList.Length;i++) {
			if(!consumePropList[i].Equals("null")) {
				string[] consumePropItem = consumePropList[i].Split('X');
				string gemId = consumePropItem[0];
				needNum = int.Parse(consumePropItem[1]);
				IGem gemInfo = FennoDexApplication.getSpecItem<IGem>(gemId);
				gemNeedNum.text = needNum.ToString();
				gemNeedNum.color = Color.white;
				for(int j=0;j<gemList.Count;j++) {
					if(gemList[j].RefId.Equals(gemInfo.Id)) {
						gemData = gemList[j];
						gemNumAll.text = gemData.GemNum.ToString();
						break;
					}
				}
				// Green means enough gems for this level. Red covers both too few and none owned.
				if(gemData != null) {
					if(gemData.GemNum >= needNum) {
						gemNumAll.color = Color.green;
					}else {
						gemNumAll.color = Color.red;
					}
				}else {
					gemNumAll.color = Color.red;
				}
			}
		}
        
		
		// The gold colour compares the first resource in CurRes with the first reinforcement
		// price.
		if(playerProfile.CurRes[0] >= equipGold[0]) {
			goldNumAll.color = Color.green;
		}else {
			goldNumAll.color = Color.red;
		}
		goldNum.color = Color.white;
		goldNum.text = equipGold[0].ToString();
		
		IConstant tempCon = FennoDexApplication.getSpecItem<IConstant>("constant-20");
		// Once gold reaches the constant-20 value, the total label shows a fixed 99999999 instead
		// of the real amount.
		if(playerProfile.CurRes[0] >= tempCon.Value) {
			goldNumAll.text = "99999999";
		}else {
			goldNumAll.text = playerProfile.CurRes[0].ToString();
		}
		
		// canStrengthen is shown by default, and the threshold check below swaps it for
		// canAdvanced.
		isLevelUp = true;
		canStrengthen.SetActive(true);
		notStrengthen.SetActive(false);
		// Example: with limit 10, Quality 1 and Level 10, equipLevel is 20, which equals 10 × 2
		// and divides by 10. The advance panel therefore shows if the hero's MaxLevel exceeds 20.
		if(equipLevel == globalPorfile.EquipQualityLimit * (equipData.Quality + 1) 
			&& equipLevel % globalPorfile.EquipQualityLimit == 0
			&& equipLevel < tempHeroInfo.MaxLevel) {
			canAdvanced.SetActive(true);
			canStrengthen.SetActive(false);
		}else {
			canAdvanced.SetActive(false);
			canStrengthen.SetActive(true);
		}
		showBattleAttribute();
		isInit = true;
		// Sets how many UI levels the close delegate pops, depending on which screen opened the
		// dialog. Any other uiRootType leaves the count unchanged.
		if(uiRootType.Equals("UIEquipDetail")) {
			closeDlg.popUINumber = 2;
		}else if(uiRootType.Equals("UIEquipUpUp")) {
			closeDlg.popUINumber = 3;
		}
    }
    
    public void confirmReinforceEquip() 
	{
		// isLevelUp becomes true in init, so a press before init sends nothing.
		if(isLevelUp) {
			sendMessage();
		}     
    }
    private void sendMessage()
	{
		int[] equipGold = equipLvInfo.ReinforcementPrice;
		// The checks run in order, and the first failure shows its error and stops. The equipment
		// must be below the cap, the gem must be owned in sufficient count, gold must cover the
		// price, and the level must stay below both the player's and the hero's level.
		if(equipLevel >= equipInfo.ReinforcementUpMax) {
			UIManager.Instance.popErrorDlg("ui.equipLv.not.more.than.upLimit");
			return;
		}
		if(gemData == null) {
			UIManager.Instance.popErrorDlg("ui.have.no.this.gem");
			return;
		}
		if(gemData.GemNum < needNum) {
			UIManager.Instance.popErrorDlg("ui.have.no.enough.this.gem");
			return;
		}
		if(playerProfile.CurRes[0] < equipGold[0]) {
			UIManager.Instance.popErrorDlg("ui.have.no.enough.up.gold");
			return;
		}
		if(equipLevel >= playerProfile.Level) {
			UIManager.Instance.popErrorDlg("ui.equipLv.not.more.than.player");
			return;
		}
		if(equipLevel >= heroData.Level) {
			UIManager.Instance.popErrorDlg("ui.equipLv.not.more.than.hero");
			return;
		}
		
		DCity dyCity = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        DBag dyBag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
		
		HttpRequest req = HttpRequest.createInstance(typeof(MEquipOperation));
        req.HandleMessage = handleHttpMessage;
        MEquipOperation data = req.RequestData as MEquipOperation;
        data.OpType = MEquipOperationConstants.EQUIP_UP;
		// The request carries the equipment as it was before reinforcement, plus the ids of the
		// city, the bag and the owning hero.
		data.ResEquip = this.equipData;
        data.CityId = dyCity.Id_I;
        data.BagId = dyBag.Id_I;
		data.HeroId = this.equipData.HeroId;
        HttpTransport.Instance.post(req);
		UIManager.waiting.show();
		// Both buttons stay disabled until Update re-enables them two seconds after the response
		// arrives.
		canStrengthen.GetComponent<UIButton>().isEnabled = false;
		close.isEnabled = false;
    }

    private void handleHttpMessage(IRequest req)
	{
		MEquipOperation response = MessageUtil.getResponseData(req) as MEquipOperation;
		
		// First merges the returned gems into the shared list. It then removes any local gem
		// missing from the response, so stacks absent there drop out of the shared list.
		if(response.ResGemList != null) {
			K0Util.instance.updatePlayerDataList("GemList", response.ResGemList);
			for(int i=0;i<gemList.Count;i++) {
				if(!response.ResGemList.Contains(gemList[i])) {
					K0Util.instance.removePlayerData("GemList", gemList[i]);
				}
			}
		}
		
		// A new profile also refreshes the resource display on the main UI.
		if(response.ResPlayerProfile != null) {
			K0Util.instance.updatePlayerData(response.ResPlayerProfile);
			UIMainController mainCtrl = UIManager.Instance.uiMainAttach.FindChild("MainUI").GetComponent<UIMainController>();
			mainCtrl.updateRes();
		}
		
		// A returned hero replaces heroData, and refreshHeroEquip later reads the equipment from
		// that hero's Equip list.
		if(response.ResHero != null) {
			K0Util.instance.updatePlayerData("HeroList", response.ResHero);
			heroData = response.ResHero;
		}
		
		// The equipment record is stored on its own only when no hero came back.
		if(response.ResHero == null) {
			K0Util.instance.updatePlayerData("EquipList", response.ResEquip);
		}
		
		// Cleared so that the next init looks up the gem stock afresh from the updated list.
		gemData = null;
		K0Util.instance.updatePlayerData(response.ResCity);
		UIMainController.Instance.SetGoldAndDiamondAndFriend();
		
		K0Util.instance.checkMessageExtension(response);
		
		UIManager.waiting.hide();
		// Starts the particle effect and arms the two-second timer in Update that reloads the
		// dialog.
		reinforceEquip();
		isBeginSend = true;
		GameObject home = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		HomeController ctrl = home.GetComponent<HomeController>();
		AudioManager.instance.playUiSound("weapUp-1", gameObject, false);
    }
	private void reinforceEquip()
	{
		effect.gameObject.SetActive(true);
		effect.particleSystem.Play();
	}
	private void animtonEventHandler(string eve)
	{
		// "show" hides both panels, and Update later reactivates beforeReinForce. "over" does
		// nothing.
		if(eve.Equals("show")) {
			beforeReinForce.SetActive(false);
			afterReinForce.SetActive(false);
		}else if(eve.Equals("over")){
		}
	}
	//监控一段时间后调用
	private void Update()
	{
		if(isBeginSend) {
			// Example: at 60 fps the timer passes 2.0 after about 121 frames. It then resets and
			// clears the flag, so one response triggers one refresh.
			timer += Time.deltaTime;
			if(timer > 2.0f) {
				timer = 0.0f;
				isBeginSend = false;
				beforeReinForce.SetActive(true);
				afterReinForce.SetActive(false);
				UIManager.Instance.fireworksEffects();
				refreshHeroEquip();
				canStrengthen.GetComponent<UIButton>().isEnabled = true;
				close.isEnabled = true;
			}
		}
	}
	
	
	public void colseUI()
	{
		// Always pops two UI levels, whereas the count init gives closeDlg depends on uiRootType.
		UIManager.Instance.popUI(2, false);
	}
	
	private void showBattleAttribute()
	{
		// Both arrays are read at indices 0 to 5, and equipAttribute needs at least 12 labels.
		// Each even index shows the current value and the odd index after it shows the gain, so
		// 100 now and 112 next gives "+12". A zero or negative change hides the gain label.
		int[] battlePropertyNow = Reinforcement.Instance.getBattleProperty(equipData);
		int[] battlePropertyNew = Reinforcement.Instance.getBattleProperty(nextEquipData);
		
		equipAttribute[0].text = battlePropertyNow[0].ToString();
		if(battlePropertyNew[0] - battlePropertyNow[0] > 0) {
			equipAttribute[1].gameObject.SetActive(true);
			equipAttribute[1].text = "+" + (battlePropertyNew[0] - battlePropertyNow[0]).ToString();
		}else {
			equipAttribute[1].gameObject.SetActive(false);
		}
		equipAttribute[2].text = battlePropertyNow[1].ToString();
		if(battlePropertyNew[1] - battlePropertyNow[1] > 0) {
			equipAttribute[3].gameObject.SetActive(true);
			equipAttribute[3].text = "+" + (battlePropertyNew[1] - battlePropertyNow[1]).ToString();
		}else {
			equipAttribute[3].gameObject.SetActive(false);
		}
		equipAttribute[4].text = battlePropertyNow[2].ToString();
		if(battlePropertyNew[2] - battlePropertyNow[2] > 0) {
			equipAttribute[5].gameObject.SetActive(true);
			equipAttribute[5].text = "+" + (battlePropertyNew[2] - battlePropertyNow[2]).ToString();
		}else {
			equipAttribute[5].gameObject.SetActive(false);
		}
		equipAttribute[6].text = battlePropertyNow[3].ToString();
		if(battlePropertyNew[3] - battlePropertyNow[3] > 0) {
			equipAttribute[7].gameObject.SetActive(true);
			equipAttribute[7].text = "+" + (battlePropertyNew[3] - battlePropertyNow[3]).ToString();
		}else {
			equipAttribute[7].gameObject.SetActive(false);
		}
		equipAttribute[8].text = battlePropertyNow[4].ToString();
		if(battlePropertyNew[4] - battlePropertyNow[4] > 0) {
			equipAttribute[9].gameObject.SetActive(true);
			equipAttribute[9].text = "+" + (battlePropertyNew[4] - battlePropertyNow[4]).ToString();
		}else {
			equipAttribute[9].gameObject.SetActive(false);
		}
		equipAttribute[10].text = battlePropertyNow[5].ToString();
		if(battlePropertyNew[5] - battlePropertyNow[5] > 0) {
			equipAttribute[11].gameObject.SetActive(true);
			equipAttribute[11].text = "+" + (battlePropertyNew[5] - battlePropertyNow[5]).ToString();
		}else {
			equipAttribute[11].gameObject.SetActive(false);
		}
	}
	
	private void refreshHeroEquip()
	{
		List<DHero> heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
		// Reloads the hero from the shared HeroList by Id_I, then takes the first equipment on it
		// with the same RefId.
		DHero newHero = LuaUtil.getValueWithIdFromList(heroList, "Id_I", heroData.Id_I) as DHero;
		heroData = newHero;
		foreach(DEquip equip in heroData.Equip) {
			if(equip.RefId.Equals(equipData.RefId)) {
				equipData = equip;
				break;
			}
		}
		DGlobalProfile globalPorfile = FennoDexApplication.Instance.Variables["DGlobalProfile"] as DGlobalProfile;
		int tempLv = equipData.Level + globalPorfile.EquipQualityLimit * equipData.Quality;
		IHero tempHeroInfo = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
		// Runs the same threshold test as init, but on the reloaded data. The stored 1 or 2
		// decides whether the next init previews the same level or one level up.
		if(tempLv == globalPorfile.EquipQualityLimit * (equipData.Quality + 1) 
			&& tempLv % globalPorfile.EquipQualityLimit == 0
			&& tempLv < tempHeroInfo.MaxLevel) {
			PlayerPrefs.SetInt("JingLian", 1);
		}else {
			PlayerPrefs.SetInt("JingLian", 2);
		}	
		
		Dictionary<string,object> dictionaryInfo = new Dictionary<string, object>();
		dictionaryInfo.Add("equipData", equipData);
		dictionaryInfo.Add("uiRootType", uiRootType);
		// Re-running init rebuilds the preview, costs and attributes with the same uiRootType.
		init(dictionaryInfo);
	}
	
	private void OnEnable()
	{
		// Skipped before the first init, because equipData and uiRootType are not set yet.
		if(isInit) {
			refreshHeroEquip();
		}
	}
}
