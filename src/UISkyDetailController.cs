/*
 * Fills the sky level detail popup from the DSkyland passed as param. init spawns the level's
 * monster facing left and shows its name, level and progress within the level, along with the
 * player's remaining challenge times. It then sets the skill icons and enables only the difficulty
 * toggles already reached. ToCombatPrepareDelegate later reads skylandInfo, skylandData and the
 * toggles from this controller.
 */
using UnityEngine;
using com.model.thrift.game;
using com.model.bean.game.spec;
using LitJson;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Application;
using FennoDex.Util;

public class UISkyDetailController : UIController {
	public Transform cameraTrans;
	public GameObject monsterPrefab;
	public Transform monsterAnchor;
	public UILabel monsterName;
	public UILabel monsterLevel;
	public UILabel expLabel;
	public UISlider expBar;
	public GameObject[] toggles;
	public GameObject[] clearFlags;
	public UISprite[] skillSprites;
	public UILabel ownChallengeTimes;
	
	public ISkyland skylandInfo {get; private set;}
	public DSkyland skylandData {get; private set;}
	
	
	public override void init (object param)
	{
		skylandData = param as DSkyland;
		skylandInfo = FennoDexApplication.getSpecItem<ISkyland>(skylandData.RefId);
		JsonData str = FennoDexApplication.Instance.Config["string"] as JsonData;
		
		//init monster
		IMonster monsterInfo = FennoDexApplication.getSpecItem<IMonster>(skylandInfo.MonsterId);
		GameObject monster = Instantiate(monsterPrefab) as GameObject;
		LuaUtil.initGameObject(monster, monsterAnchor, skylandInfo.MonsterId);
		UIMonsterController controller = monster.GetComponent<UIMonsterController>();
		controller.refCameraTrans = cameraTrans;
		controller.setData(monsterInfo);
		controller.turnLeft();
		controller.setBaseAnimation("idle", 1.0f);
		
		monsterName.text = JsonUtil.getString(str, "ui.monster.name." + skylandInfo.MonsterId);
		monsterLevel.text = skylandData.Level.ToString();
		
		long curExp = skylandData.Exp;
		long preExp = 0;
		if(skylandData.Level > 1){
			preExp = FennoDexApplication.getSpecItem<ISkyExp>((skylandData.Level - 1).ToString()).Exp2;
		}
		long totalExp = FennoDexApplication.getSpecItem<ISkyExp>(skylandData.Level.ToString()).Exp2;
		// Uses the same within-level fraction as the thumbnail: the previous level's Exp2 is the
		// floor, this level's Exp2 is the ceiling, and level 1 starts at 0.
		expBar.value = (float)(curExp - preExp) / (float)(totalExp - preExp);
		
		DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		ownChallengeTimes.text = player.SkyChallengeTimes.ToString();
		
		int index = 0;
		foreach(string skillId in monsterInfo.SkillList){
			// Skills fill the sprites in order; empty or "null" ids are skipped without taking a
			// slot, and any ids beyond the last sprite are ignored.
			if(index < skillSprites.Length && !skillId.Equals(string.Empty) && !skillId.Equals("null")){
				ISkill skillSpec = FennoDexApplication.getSpecItem<ISkill>(skillId);
				skillSprites[index].spriteName = skillSpec.Icon;
				index++;
			}
		}
		
		for(int i = 0; i < toggles.Length; i++){
			GameObject toggle = toggles[i];
			// Toggles up to and including index Difficulty are enabled, so Difficulty 1 enables
			// the first two.
			if(i <= skylandData.Difficulty){
				toggle.GetComponent<UIButton>().isEnabled = true;
			}else{
				toggle.GetComponent<UIButton>().isEnabled = false;
			}
		}
	}
}
