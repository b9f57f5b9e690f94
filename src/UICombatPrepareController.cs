/*
 * Builds the pre-battle team screen for the battle type passed to init. init chooses the slot
 * count and which buttons are visible, and loads the saved hero ids for that type. It keeps only
 * ids that appear in "HeroList" and stores them in the shared Variables under "team", keyed by
 * slot index as a string. It then creates one item controller per slot. SetupTeam fills the slots
 * from "team", shows the fight force and the share of each job, and refreshes the passive skill
 * display. Because "team" lives in Variables, other screens read it, and OnEnable reruns SetupTeam
 * so changes made there appear when this screen returns.
 */
using System.Collections.Generic;
using System;
using FennoDex;
using FennoDex.Util;
using FennoDex.Event;
using com.model.bean.game.spec;
using com.model.thrift.game;
using K0;
using FennoDex.Application;
using LitJson;

public class UICombatPrepareController : UIController
{
    /// <summary>
    /// Slot count: 5 for world and arena battles, 10 for king battles. It stays 0 for any other
    /// type, so no slots are created.
    /// </summary>
    public int teamNum { get; private set; }

    public UnityEngine.GameObject itemPrefab;
	
	public UnityEngine.Transform gridTrans;
	
	public UnityEngine.GameObject viewCamera;
	
	public UISprite passiveSkillSprite;
	
	public UILabel passiveSkillName;
	
	public UILabel fightForce;
	
	public UILabel warriorBubbleOdds;
	
	public UILabel preistBubbleOdds;
	
	public UILabel wizardBubbleOdds;
	
	public UnityEngine.GameObject startBattleButton;
	
	public UnityEngine.GameObject confirmArenaTeamButton;
	
	/// <summary>
	/// Stays false until init has built the slots. OnEnable does nothing before then.
	/// </summary>
	private bool isInited = false;
	
	public BattleType battleType { get; private set; }
	
	/// <summary>
	/// Maps each slot index to its item controller. init fills it, and SetupTeam and
	/// setPassiveSkill walk it in the order the dictionary enumerates.
	/// </summary>
	private Dictionary<int, UICombatPrepareItemController> teamCtrlMap = new Dictionary<int, UICombatPrepareItemController>();
	
	/// <summary>
	/// Rebuilds the slots each time the screen is re-enabled after init, picking up any changes to
	/// "team".
	/// </summary>
	private void OnEnable()
	{
		if(isInited == false){
			return;
		}
		
		this.SetupTeam();
	}
	
    public override void init(object param)
    {
		// param is unboxed as an int and then converted, so a null param throws here.
		this.battleType = (BattleType)(int)param;
		List<string> teamStringList = new List<string>();
		
		DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		
		switch(battleType){
			case BattleType.BT_PVE_WORLD:
				this.teamNum = 5;
				this.confirmArenaTeamButton.SetActive(false);
				this.startBattleButton.SetActive(true);
				
				teamStringList = playerProfile.BattleTeam;
				break;
				
			case BattleType.BT_PVE_KING:
				this.teamNum = 10;
				this.confirmArenaTeamButton.SetActive(false);
				this.startBattleButton.SetActive(true);
				
				teamStringList = playerProfile.KingBattleTeam;
				
				// King and arena battles hide the passive skill panel, which is the label's
				// parent. setPassiveSkill also returns early for both types.
				this.passiveSkillName.transform.parent.gameObject.SetActive(false);
				break;
			case BattleType.BT_PVP_ARENA:
				this.teamNum = 5;
				this.confirmArenaTeamButton.SetActive(true);
				this.startBattleButton.SetActive(false);
				
				// The arena team is taken from the heroes of "selfArena". When that key or its
				// HeroList is missing, the list stays empty and every slot is left blank.
				if(FennoDexApplication.Instance.Variables.ContainsKey("selfArena")) {
					DArena selfArena = FennoDexApplication.Instance.Variables["selfArena"] as DArena;
					if(selfArena.HeroList != null) {
						foreach(DHero d in selfArena.HeroList) {
							teamStringList.Add(d.Id_I);
						}
					}
				}
				
				this.passiveSkillName.transform.parent.gameObject.SetActive(false);
				break;
				
			default:
				break;
		}
		// Keys are positions in the saved list. For example, saved ids ["a","b","c"] with "b"
		// missing from "HeroList" give {"0":"a","2":"c"}, so slot 1 shows as empty.
		Dictionary<string, string> team = new Dictionary<string, string>();
		if(teamStringList != null) {
			List<DHero> heroBattleList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
			List<string> strFltList = new List<string>();
			foreach(DHero d in heroBattleList) {
				strFltList.Add(d.Id_I);
			}
			for(int index = 0; index < teamStringList.Count; index++) {
				string teamStr = teamStringList[index];
				if(strFltList.Contains(teamStr)) {
					team.Add(index.ToString(), teamStr);
				}
			}
		}
		// Publishes the filtered map as "team". SetupTeam, the skill list screen and the success
		// screen all read it from there.
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "team", team);
		
        for(int i = 0; i < this.teamNum; i++){
            UnityEngine.GameObject item = UnityEngine.Object.Instantiate(this.itemPrefab) as UnityEngine.GameObject;
			LuaUtil.initGameObject(item, this.gridTrans, i.ToString());

            UICombatPrepareItemController itemCtrl = item.GetComponent<UICombatPrepareItemController>();
            itemCtrl.index = i;
            // setHero reads viewCamera and battleType through uiRoot, so it must be set before
            // SetupTeam fills the slot.
            itemCtrl.uiRoot = this;
			
			this.teamCtrlMap.Add(i, itemCtrl);
        }
		
		this.SetupTeam();
		this.setPassiveSkill();
		// From this point on, OnEnable refreshes the slots.
		this.isInited = true;
    }
	
	/// <summary>
	/// Reads "team" from Variables, falling back to an empty map if the key is absent. Slots whose
	/// index is a key get that hero; all other slots are cleared. Jobs 1, 2 and 3 are counted for
	/// the odds labels, and any other job value is not counted.
	/// </summary>
	public void SetupTeam()
	{
		Dictionary<string, string> team = new Dictionary<string, string>();
		if(FennoDexApplication.Instance.Variables.ContainsKey("team")){
			team = FennoDexApplication.Instance.Variables["team"] as Dictionary<string, string>;
		}
		
		int warriorCnt = 0;
		int wizardCnt = 0;
		int preistCnt = 0;
		List<DHero> heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
		foreach(int index in this.teamCtrlMap.Keys){
			UICombatPrepareItemController itemCtrl = this.teamCtrlMap[index];
			if(team != null && team.ContainsKey(index.ToString())){
				string heroId = team[index.ToString()];
				DHero heroData = LuaUtil.getValueWithIdFromList(heroList, "Id_I", heroId) as DHero;
				// An id no longer in "HeroList" leaves its slot empty and is taken out of the team,
				// as init does, since setHero ignores a null hero.
				if(heroData == null) {
					team.Remove(index.ToString());
					itemCtrl.clearHero();
					continue;
				}
				itemCtrl.setHero(heroData);
				IHero heroSpec = itemCtrl.heroSpec;
				if(heroSpec.Job == 1){
					warriorCnt++;
				}
				else if(heroSpec.Job == 2){
					wizardCnt++;
				}
				else if(heroSpec.Job == 3){
					preistCnt++;
				}
			}
			else{
				itemCtrl.clearHero();
			}
		}
		
		// The fight force label is optional. When it is unassigned, the force is neither computed
		// nor shown.
		if(this.fightForce != null) {
			int totalForce = 0;
			// King battles take the force from K0Util. They also relabel the parent caption with
			// the config string "ui.king.fightForce".
			if(battleType == BattleType.BT_PVE_KING) {
				totalForce = K0Util.getKingFightForce();
				
				JsonData stringData = FennoDexApplication.Instance.Config["string"] as JsonData;
				this.fightForce.parent.GetComponent<UILabel>().text = JsonUtil.getString(stringData, "ui.king.fightForce");
			}
			else {
				// Sums FightForce over every entry in "team", including entries whose index has no
				// slot. Each id is looked up first in "HeroList" and then in "HeroBagList"; an id
				// found in neither adds nothing.
				object teamObj;
				if(FennoDexApplication.Instance.Variables.TryGetValue("team", out teamObj)) {
					Dictionary<string, string> teamMap = teamObj as Dictionary<string, string>;
					Dictionary<string, string>.Enumerator ite = teamMap.GetEnumerator();
					for(int i = 0; i < teamMap.Count; i++) {
						if(ite.MoveNext()){
							DHero heroData = LuaUtil.getValueWithIdFromList(heroList, "Id_I", ite.Current.Value) as DHero;
							if(heroData == null) {
								List<DHero> heroBagList = FennoDexApplication.Instance.Variables["HeroBagList"] as List<DHero>;
								heroData = LuaUtil.getValueWithIdFromList(heroBagList, "Id_I", ite.Current.Value) as DHero;
							}
							if(heroData != null) {
								totalForce += heroData.FightForce;
							}
						}
					}
				}
			}
			
			this.fightForce.text = totalForce.ToString();
		}
		
		// Warrior and wizard shares are rounded up, and the priest share is whatever remains of
		// 100 when a priest is present. For example, 2 warriors and 1 priest give 67%, 0% and 33%.
		// An empty team shows 0% for all three.
		int sumCnt = warriorCnt + wizardCnt + preistCnt;
		int warriorOdds = 0;
		int wizardOdds = 0;
		int preistOdds = 0;
		if(sumCnt > 0){
			warriorOdds = UnityEngine.Mathf.CeilToInt(warriorCnt * 100.0f / sumCnt);
			wizardOdds = UnityEngine.Mathf.CeilToInt(wizardCnt * 100.0f / sumCnt);
			preistOdds = (100 - warriorOdds - wizardOdds) * (preistCnt > 0 ? 1 : 0);
		}
		
		this.warriorBubbleOdds.text = warriorOdds + "%";
		this.wizardBubbleOdds.text = wizardOdds + "%";
		this.preistBubbleOdds.text = preistOdds + "%";
		this.setPassiveSkill();
	}
	
	/// <summary>
	/// 设置当前队伍的被动技能显示
	/// </summary>
	private void setPassiveSkill()
	{
		// King and arena battles have no passive skill panel (it is hidden in init), so nothing is
		// cleared or set.
		if(battleType == BattleType.BT_PVE_KING || battleType == BattleType.BT_PVP_ARENA){
			return;
		}		
		
		// The display is cleared first, so it stays blank when no skill id is found below.
		this.passiveSkillSprite.spriteName = null;
		this.passiveSkillName.text = null;
		
		string passiveSkillId = null;
		bool hasSelectedOne = false;
		//如果当前在上阵的英雄中，有玩家选中的技能，则不需要重新选择右上角显示技能
		if(FennoDexApplication.Instance.Variables.ContainsKey("teamSkill")) {
			passiveSkillId = (string)FennoDexApplication.Instance.Variables["teamSkill"];
			foreach(int i in this.teamCtrlMap.Keys){
				if(this.teamCtrlMap[i] != null && this.teamCtrlMap[i].heroSpec != null 
				   && passiveSkillId.Equals(this.teamCtrlMap[i].heroSpec.PassiveSkill)) {
					hasSelectedOne = true;
					break;
				}
			}
		}
		
		//挑选出第一个英雄，把它的被动技能显示在右上角
		if(!hasSelectedOne) {
			foreach(int i in this.teamCtrlMap.Keys){
				if(this.teamCtrlMap[i] != null && this.teamCtrlMap[i].heroSpec != null){
					passiveSkillId = this.teamCtrlMap[i].heroSpec.PassiveSkill;
					// Saves the chosen skill and its level as "teamSkill" and "teamSkillLv". Later
					// calls keep this choice for as long as a team hero with that skill remains.
					LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "teamSkill", this.teamCtrlMap[i].heroSpec.PassiveSkill);
					LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "teamSkillLv", this.teamCtrlMap[i].heroData.PassiveSkillLv);
					break;
				}
			}
		}
		
        // An empty string and the literal "null" both mean "no skill". The skill name is looked up
        // in the "string" config under "ui.skill.name." followed by the id.
        if(passiveSkillId != null && passiveSkillId.Equals(string.Empty) == false && passiveSkillId.Equals("null") == false)
        {
            ISkill passiveSkillSpec = FennoDexApplication.getSpecItem<ISkill>(passiveSkillId);

            this.passiveSkillSprite.spriteName = passiveSkillSpec.Icon;
            JsonData stringData = FennoDexApplication.Instance.Config["string"] as JsonData;
            this.passiveSkillName.text = JsonUtil.getString(stringData, "ui.skill.name." + passiveSkillId);
        }
	}
}
