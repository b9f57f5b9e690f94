/*
 * Fills the boss info panel for the current PVE level. It reads the level's boss list from the
 * BattlePVEWorldController on the shared "BattleRoot" object. It then shows the last real boss's
 * name, the level's element icon and that boss's skill icons with tips. When the shared variables
 * hold both "teamSkill" and "teamSkillLv", it also shows the team's passive skill with a
 * description filled from level-scaled values; otherwise those three widgets are hidden.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;
using com.model.bean.game.spec;

public class UIBattleBossController : UIController
{
	public UILabel name;
	public UISprite monsterElements;
	public Transform skillRoot;
	public GameObject tips;
	public UISprite passiveSkillSprite;
	public UILabel passiveSkillName;
	public UILabel passiveSkillDiscription;
	
	public UIBattleController bcCtrl{get;set;}

	public override void init (object param)
	{
		transData=param;
		// bcCtrl is null when param is not a UIBattleController.
		bcCtrl=transData as UIBattleController;

		LitJson.JsonData configData = FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
		GameObject bRoot= FennoDexApplication.Instance.Variables ["BattleRoot"] as GameObject;
		BattlePVEWorldController battleCtrl = bRoot.GetComponent<BattlePVEWorldController> ();
		string[] BossList=battleCtrl.levelSpec.BossList;
		
		int bossCount = 0;
		// Counts entries up to the first "null" marker. For example, {"b1","b2","null","b3"} gives
		// 2, so the boss shown is "b2".
		foreach (string bossId in BossList)
		{
			if(!bossId.Equals("null"))
			{
				bossCount++;
			}
			else
			{
				break;
			}
		}
		// With no boss, init returns before any widget is changed, including the passive skill
		// section.
		if(bossCount==0){
			return ;
		}
		string lastBossId=BossList [bossCount - 1];
		int elementId= battleCtrl.levelSpec.Elemnent;
				monsterElements.spriteName = "ui-icon-buff-"+elementId;
				name.text = JsonUtil.getString(configData, "ui.monster.name." + lastBossId);
		IMonster bossSpec= FennoDexApplication.getSpecItem<IMonster>(lastBossId);
		// Skill slots are children of skillRoot named "1" to "n" by skill position; a "null" skill
		// id hides its slot.
		for (int i = 1; i <= bossSpec.SkillList.Length; i++)
		{
			string tempId = bossSpec.SkillList[i - 1];
			
			if(!tempId.Equals("null"))
			{
				Transform tempTran = skillRoot.FindChild((i).ToString());
				UISprite spriteRoot = tempTran.GetComponent<UISprite>();
				tempTran.gameObject.SetActive(true);
				ISkill tempSpec = FennoDexApplication.getSpecItem<ISkill>(tempId);
				UITipsController.attachTip(tempTran.gameObject,tempSpec.Id,TipOrientation.TO_RT);
				spriteRoot.spriteName = tempSpec.Icon;
				
				
			}
			else
			{
				skillRoot.FindChild((i).ToString()).gameObject.SetActive(false);
			}

		}

		if (FennoDexApplication.Instance.Variables.ContainsKey ("teamSkill") 
		    && FennoDexApplication.Instance.Variables.ContainsKey ("teamSkillLv")) {
			passiveSkillSprite.gameObject.SetActive(true);
			passiveSkillName.gameObject.SetActive(true);
			passiveSkillDiscription.gameObject.SetActive(true);

			string teamSkillId = (string)FennoDexApplication.Instance.Variables ["teamSkill"];
			ISkill teamSkillSpec = FennoDexApplication.getSpecItem<ISkill>(teamSkillId);
			passiveSkillSprite.spriteName = teamSkillSpec.Icon;

			string skilldis = teamSkillSpec.Id;
			int teamSkillLv=(int)FennoDexApplication.Instance.Variables ["teamSkillLv"];
			passiveSkillName.text = JsonUtil.getString(configData, "ui.skill.name." +teamSkillSpec.Id) + " lv" + teamSkillLv.ToString();
			// The layout of disParam is: 0 is the power rate, 1 is the level-scaled value, 2 is
			// the percent, and buff i fills slots i*4+3 to i*4+6 (three params and a duration).
			// Buff 2 therefore ends at slot 14, the last of the 15 slots.
			object[] disParam = new object[15];
			disParam[0] = Mathf.Abs(teamSkillSpec.PowerAffectRate);
			// Values scale with level as base + (level-1) * increase. For example, AffectValue 10,
			// ValueIncrease 2 at level 4 gives 16. Absolute values are stored, so negative effects
			// read as positive numbers.
			float valueTmp=teamSkillSpec.AffectValue + (teamSkillLv - 1) * teamSkillSpec.ValueIncrease;
			disParam[1] = valueTmp<0?-1*valueTmp:valueTmp;
			float valueTmp2=teamSkillSpec.AffectPercent;
			disParam[2] = valueTmp2<0?-1*valueTmp2:valueTmp2;
			
			for (int i = 0; i < teamSkillSpec.BuffList.Length; i++)
			{
				// Buff ids that are "null" or empty are skipped, and their four slots stay null.
				if (!teamSkillSpec.BuffList[i].Equals("null")&&!teamSkillSpec.BuffList[i].Equals(string.Empty))
				{
					IBuff buffSpec = FennoDexApplication.getSpecItem<IBuff>(teamSkillSpec.BuffList[i]);
					float valueTmp3=buffSpec.Param1 + (teamSkillLv - 1) * buffSpec.ParaInc1;
					float valueTmp4=buffSpec.Param2 + (teamSkillLv - 1) * buffSpec.ParaInc2;
					float valueTmp5=buffSpec.Param3 + (teamSkillLv - 1) * buffSpec.ParaInc3;
					
					disParam[i * 4 + 3] = valueTmp3<0?-1*valueTmp3:valueTmp3;
					disParam[i * 4 + 4] = valueTmp4<0?-1*valueTmp4:valueTmp4;
					disParam[i * 4 + 5] = valueTmp5<0?-1*valueTmp5:valueTmp5;
					disParam[i * 4 + 6] = buffSpec.Duration + (teamSkillLv - 1) * buffSpec.DunrationIncrease;
				}
			}
			
			passiveSkillDiscription.text = JsonUtil.getString(configData, "ui.skill.discription." + skilldis,disParam);
			
		} else {
			passiveSkillSprite.gameObject.SetActive(false);
			passiveSkillName.gameObject.SetActive(false);
			passiveSkillDiscription.gameObject.SetActive(false);
		}
	}
}
