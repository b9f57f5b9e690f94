/*
 * Lists the passive skills of the current team. init reads "team" and "HeroList" from Variables.
 * For each team hero whose spec has a passive skill other than "null", it instantiates skillItem
 * under grid, hands it cameraTrans, and calls initItem; the grid is then laid out again. Nothing
 * is built when "team" is absent.
 */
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
using UnityEngine;

public class UICombatPrepareSkillController : UIController
{
	public Transform cameraTrans;
	public GameObject skillItem;
	public UIGrid grid;
	
	private List<DHero> heroList;
	private Transform gridTrans;
	
	public override void init (object param)
	{
		transData = param;
		
		this.heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
		gridTrans = this.grid.transform;
		Dictionary<string, string> team;
		if(FennoDexApplication.Instance.Variables.ContainsKey("team")) {
			team = FennoDexApplication.Instance.Variables["team"] as Dictionary<string, string>;
			foreach(var ite in team.Keys) {
				string heroId = team[ite];
				
				// The lookup result is used right away for RefId, so every id in "team" must be
				// present in "HeroList" at this point. SetupTeam on the prepare screen removes ids
				// that are not.
				DHero heroData = LuaUtil.getValueWithIdFromList(this.heroList, "Id_I", heroId) as DHero;
				IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
				
				// The literal string "null" marks a hero with no passive skill, and such heroes
				// get no card.
				if(!heroSpec.PassiveSkill.Equals("null")) {
					GameObject skiItem = GameObject.Instantiate(skillItem) as GameObject;
					LuaUtil.initGameObject(skiItem, gridTrans, null);
					UICombatPrepareSkillItemController itemController = skiItem.GetComponent<UICombatPrepareSkillItemController>();
					itemController.viewCameraTrans = cameraTrans;
					itemController.initItem(heroData);
				}
			}
			// Lays out the cards just added under grid.
			grid.Reposition();
		}
	}
}
