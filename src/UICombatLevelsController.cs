/*
 * Shows a level's details before a fight: boss model, name and element, challenge counts, monster
 * stats, skill icons and award items. init reads the selected level from the shared current_level
 * variable rather than from param. The sweep buttons are disabled until the level has been
 * finished at least once.
 */
using System;
using System.Collections.Generic;
using com.message.thrift.battle;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;
using LitJson;
using UnityEngine;

/// <summary>
/// Class for ui combat levels controller.
/// </summary>
public class UICombatLevelsController : UIController
{
	public GameObject monsterPrefab;
	public Transform avatorAnchor;

	public Transform viewCamera;

	public UISprite levelAttributeIcon;
	public UILabel levelName;
	public UILabel levelDescription;

	public UILabel taozhan;
	public UILabel totalChallenageTimes;
	public UILabel curChallenageTimes;
	public UILabel sweepTicket;

	public UIButton sweepOneButton;
	public UIButton sweepTenButton;


	public Transform awardAnchor;
	public GameObject awardItemPrefab;
	public UISprite[] monsterSkillIcon; 
	public UILabel monsterFightForce;
	public UILabel attackForce;
	public UILabel lifeForce;

	public Color[] attributesColor = new Color[5];

	public DLevel lvData{ get; set; }
	public ILevel levelInfo { get; private set; }

	void Start()
	{
		initBackground();
	}

	public override void init (object param)
	{
		transData = param;
		JsonData stringConfig = FennoDexApplication.Instance.Config["string"] as JsonData;
		lvData = FennoDexApplication.Instance.Variables["current_level"] as DLevel;
		string lvId = lvData.RefId;
		levelInfo = FennoDexApplication.getSpecItem<ILevel>(lvId);

		string[] bossList = levelInfo.BossList;
		int thumb = levelInfo.Thumb;
		// Thumb is 1-based into BossList, so Thumb 2 picks the second boss.
		string monsterId = bossList[thumb-1];

		IMonster monsterInfo = FennoDexApplication.getSpecItem<IMonster>(monsterId);
		int volume = monsterInfo.Volume;
		// The model goes under child "0", then "anchor" plus the monster's Volume; for example,
		// Volume 2 uses anchor2.
		Transform anchor = avatorAnchor.FindChild("0").FindChild("anchor" + volume);
		UIMonsterController monsterCtrl = null;

		GameObject monsterAvator = UnityEngine.Object.Instantiate(monsterPrefab) as GameObject;
		LuaUtil.initGameObject(monsterAvator, anchor, null);
		monsterCtrl = monsterAvator.GetComponent<UIMonsterController>();
		monsterCtrl.refCameraTrans = viewCamera;
		
		monsterCtrl.spec = monsterInfo;
		monsterCtrl.setBaseAnimation("idle", 1.0f);

        taozhan.text = levelInfo.Ap.ToString();

        string desc = JsonUtil.getString(stringConfig, "ui.level.name." + lvId);
		levelName.text = levelInfo.Layer + "-" + levelInfo.Idx + "  " + desc;
		// Elemnent is 1-based here, so element 1 takes attributesColor[0]; with the default five
		// colours, elements 1 to 5 are covered.
		levelName.color = attributesColor [levelInfo.Elemnent - 1];
		
		levelDescription.text = JsonUtil.getString(stringConfig, "ui.level.discription." + lvId);
		levelAttributeIcon.spriteName = "ui-icon-buff-" + levelInfo.Elemnent;

        sweepTicket.text = LuaUtil.getItemNumInBag("prop-2").ToString();
        

		curChallenageTimes.text = lvData.ChallengeTimes.ToString ();
		totalChallenageTimes.text = levelInfo.ChallengeTimes.ToString ();
		monsterFightForce.text = monsterInfo.MonsterFightForce.ToString ();

		// BattleProperty index 0 is shown as attack and index 2 as life.
		attackForce.text = monsterInfo.BattleProperty [0].ToString ();
		lifeForce.text = monsterInfo.BattleProperty [2].ToString ();

		// Every skill icon is cleared first, so slots beyond the monster's skill count stay empty.
		foreach (UISprite item in monsterSkillIcon)
		{
			item.spriteName = null;
		}
		int skillCount = 0;
		// Only ids starting with "skill" that resolve to a spec take a slot, each with a tip
		// attached. Skills beyond the number of icon slots are dropped without notice.
		foreach (string skillID in monsterInfo.SkillList)
		{
			if (skillID.StartsWith("skill"))
			{
				ISkill skillSpec = FennoDexApplication.getSpecItem<ISkill>(skillID);
				if (skillCount < monsterSkillIcon.Length && skillSpec != null)
				{
					UISprite item = monsterSkillIcon [skillCount++];
					item.spriteName = skillSpec.Icon;
					UITipsController.attachTip(item.transform.parent.gameObject, skillSpec.Id, TipOrientation.TO_RT);
				}
			}
		}

        // Empty and "null" award entries are filtered out. Each remaining award gets one item,
        // initialised with a count of 0.
        List<string> awardList = new List<string>();
        foreach (string award in levelInfo.AwardList)
        {
            if (!award.Equals(string.Empty) && !award.Equals("null"))
            {
                awardList.Add(award);
            }
        }

		foreach (string award in awardList)
		{
			GameObject awardItem = UnityEngine.Object.Instantiate(awardItemPrefab) as GameObject;
			LuaUtil.initGameObject(awardItem, awardAnchor, award);
			UIItemController awardController = awardItem.GetComponent<UIItemController>();
            
            Dictionary<string,object> awardParam = new Dictionary<string, object>();
            awardParam.Add("itemName",award);
            awardParam.Add("itemNum",0);
			awardController.InitItem(awardParam);
		}

		// Sweeping is offered only for a level finished at least once.
		if (lvData.FinishTimes == 0)
		{
            sweepOneButton.isEnabled = false;
            sweepTenButton.isEnabled = false;
		}
	}
}
