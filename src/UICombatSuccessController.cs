/*
 * Shows the victory screen. init expects transData to be a Dictionary<string, object>. It takes
 * the BattleController from "BattleRoot", plays the win sound, and sets the restart button and
 * stars according to the battle type. It then fills in the king head and level, one card per team
 * hero compared against its pre-battle snapshot, and the rewards. Finally, if the profile level
 * has risen above "PrePlayerLevel", it reports the new level and pushes a "Game.PopUI" event for
 * "UICombatLevelUp". The king head texture is created here and destroyed in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using FennoDex;
using FennoDex.Util;
using FennoDex.Event;
using com.model.bean.game.spec;
using FennoDex.Application;
using com.model.thrift.game;
using K0.Native;
using K0;

public class UICombatSuccessController : UIController
{
	public UnityEngine.Transform viewCameraTrans;
	
	public UnityEngine.GameObject awardItemPrefab;
	
	public UnityEngine.GameObject heroItemPrefab;
	
	public UnityEngine.Transform awardAnchor;
	
	public UnityEngine.Transform teamAnchor;
	
	public UILabel playerExp;
	
	public UILabel playerLevel;
	
	public UITexture kingHeadTex;
	
	public UILabel awardGold;
	
	public UnityEngine.GameObject[] stars;
	
	public UIButton restartBattleButton;

    public UnityEngine.GameObject awardLabel;

    public UnityEngine.GameObject noAwardLabel;
	
	/// <summary>
	/// Taken from "BattleRoot". In world battles it is cast to BattlePVEWorldController to read
	/// levelSpec and star.
	/// </summary>
	private BattleController battleCtrl;
		
	public override void init(object param)
	{
		this.transData = param;

		UnityEngine.GameObject battleRoot = FennoDexApplication.Instance.Variables["BattleRoot"] as UnityEngine.GameObject;
		this.battleCtrl = battleRoot.GetComponent<BattleController>();
		
		AudioManager.instance.playUiSound("win", this.gameObject, false);
		
		// These defaults make the labels show 0 when transData has no "gold" or "kexp" entry.
		this.playerExp.text = "0";
		this.awardGold.text = "0";
		
		if(this.battleCtrl.battleType == BattleType.BT_PVE_WORLD){
			BattlePVEWorldController battleCtrl = this.battleCtrl as BattlePVEWorldController;
			// Restart is disabled for world levels whose spec Type is 0. King and arena battles
			// always disable it.
			if(battleCtrl.levelSpec.Type == 0) {
				this.restartBattleButton.isEnabled = false;
			}
			
			DLevel currLevelData = FennoDexApplication.Instance.Variables["current_level"] as DLevel;
			ILevel currLevelSpec = FennoDexApplication.getSpecItem<ILevel>(currLevelData.RefId);
			
			// stars needs at least three entries. A result of 2 stars shows the first two and
			// hides the third.
			for(int i = 0; i < 3; i++){
				if(battleCtrl.star >= (i + 1)){
					this.stars[i].SetActive(true);
				}
				else{
					this.stars[i].SetActive(false);
				}
			}
		}
		else if(this.battleCtrl.battleType == BattleType.BT_PVE_KING || 
				this.battleCtrl.battleType == BattleType.BT_PVP_ARENA){
			this.restartBattleButton.isEnabled = false;
		}
		
		this.initKing();
		
		this.initTeam();
		
		this.initAward();
		
		DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		Dictionary<string, object> inforMation = this.transData as Dictionary<string, object>;
		
		// "PrePlayerLevel" must be a boxed int in transData; the cast throws otherwise.
		int preLevel = (int)inforMation["PrePlayerLevel"];
		if(playerProfile.Level > preLevel){
			// A level gain is reported to NativeCaller and GameDataStatistics. The level-up popup
			// is then requested with the previous level as its param.
			NativeCaller.submitLoginGameRole("3");
			GameDataStatistics.setLevel(playerProfile.Level);
			GameEvent gameEvent = LuaUtil.createGameEvent("Game.PopUI");
			gameEvent.Param.Add("uiName", "UICombatLevelUp");
			gameEvent.Param.Add("bundleName", "Global");
			gameEvent.Param.Add("param", preLevel);
			EventManager.Instance.pushEvent(gameEvent, FennoDexApplication.Instance.gameObject);
		}
	}
	
	private void initKing()
	{
		DPlayerProfile playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		DKingdom kingdomData = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
		
		// This screen owns the generated texture, and OnDestroy destroys it.
		this.kingHeadTex.mainTexture = UIKingdomController.generateKingHeadTexture(kingdomData, true, 
			UIRoleController.CS_KING_HEAD);
		
		this.playerLevel.text = playerProfile.Level.ToString();
	}
	
	private void initTeam()
	{
		System.Collections.IList heroList = FennoDexApplication.Instance.Variables["HeroList"] as System.Collections.IList;
		object team;
		bool hasTeam = FennoDexApplication.Instance.Variables.TryGetValue("team", out team);
		if(hasTeam){
			Dictionary<string, string> team2 = FennoDexApplication.Instance.Variables["team"] as Dictionary<string, string>;
			Dictionary<string, object> inforMation = this.transData as Dictionary<string, object>;
			// Holds pre-battle DHero snapshots keyed like "team". Every key in "team" must be
			// present here, or the indexer below throws KeyNotFoundException.
			Dictionary<string, DHero> preTeamList = inforMation["PreTeamList"] as Dictionary<string, DHero>;
			foreach(string index in team2.Keys){
				string heroId = team2[index];
				DHero hero = LuaUtil.getValueWithIdFromList(heroList, "Id_I", heroId) as DHero;
				
				UnityEngine.GameObject item = UnityEngine.Object.Instantiate(this.heroItemPrefab) as UnityEngine.GameObject;
				LuaUtil.initGameObject(item, this.teamAnchor, null);
				
				UICombatSuccessHeroItemController itemController = item.GetComponent<UICombatSuccessHeroItemController>();
				// The card receives the current hero, or null if its id is not in "HeroList",
				// together with that hero's pre-battle snapshot.
				itemController.initItem(hero, preTeamList[index], this.viewCameraTrans);
			}
			this.teamAnchor.GetComponent<UIGrid>().Reposition();
		}
	}
	
	private void initAward()
	{
		Dictionary<string, object> inforMation = this.transData as Dictionary<string, object>;
        // Count includes every key, "PrePlayerLevel" and "PreTeamList" among them. The award label
        // therefore appears only when more than three entries are present.
        if (inforMation != null && inforMation.Count > 3)
        {
            this.awardLabel.SetActive(true);
            this.noAwardLabel.SetActive(false);
        }
        else
        {
            this.awardLabel.SetActive(false);
            this.noAwardLabel.SetActive(true);
        }
		// Only "gold", "kexp" and "itemIdList" are used here; all other keys are ignored.
		foreach(string index in inforMation.Keys){
			if(index.Equals("gold")){
				int gold = (int)inforMation["gold"];
				this.awardGold.text = gold.ToString();
			}
			else if(index.Equals("kexp")){
				int exp = (int)inforMation["kexp"];
				this.playerExp.text = exp.ToString();
			}
			else if(index.Equals("itemIdList")){
				System.Collections.IList idList = inforMation[index] as System.Collections.IList;
                if (idList == null)
                {
                    continue;
                }
				foreach(string itemName in idList){
					// Empty ids and the literal "null" are skipped. Each remaining item's object
					// is named after its id.
					if(itemName.Equals(string.Empty) || itemName.Equals("null")){
						continue;
					}
					
					UnityEngine.GameObject item = UnityEngine.Object.Instantiate(this.awardItemPrefab) as UnityEngine.GameObject;
					LuaUtil.initGameObject(item, this.awardAnchor, itemName);
					
					UIItemController itemController = item.GetComponent<UIItemController>();
					Dictionary<string, object> data = new Dictionary<string, object>();
					data.Add("itemName", itemName);
					itemController.InitItem(data);
				}
			}
		}
		// Lays out the award items just added.
		this.awardAnchor.GetComponent<UIGrid>().Reposition();
	}
	
	void OnDestroy()
	{
		// Frees the texture made in initKing before the base class cleanup runs.
		if(this.kingHeadTex.mainTexture != null){
			UnityEngine.Object.Destroy(this.kingHeadTex.mainTexture);
			this.kingHeadTex.mainTexture = null;
		}
		
		base.OnDestroy();
	}
}
