/*
 * Builds an automatic team from the shared hero list and stores it as a map of slot keys to hero
 * ids. Start and resetParam sort heroes into three buckets by spec Job 1, 2 and 3, each with the
 * highest value first. onClick fills the team one pass per slot, commits the picks under string
 * keys and removes them from their buckets. It then publishes "team", calls SetupTeam, records a
 * team passive skill and rebuilds the buckets.
 */
using System.Collections.Generic;
using UnityEngine;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.UI;
using FennoDex.Delegate;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;
using FennoDex.Application;

public class KingAutoAllocateDelegate : UIDelegate {
	
	/// <summary>
	/// Selection state for one job bucket; because param is an array of structs, its fields are
	/// changed in place through param[i].
	/// </summary>
	struct AutoAllocateParam {
		public List<DHero> heroList;
		public DHero selectedHero;
		public float battleProperty;
		public bool isUpdate;
		public int index;

		/// <summary>
		/// Drops the committed hero from its bucket so that later passes cannot pick it again.
		/// </summary>
		public void removeSelectedHero() {
			if (heroList != null)
				heroList.Remove (selectedHero);
		}
	}


	public UICombatPrepareController uiRootCtrl;
	/// <summary>
	/// Caps how many heroes onClick places, and how many slot keys it checks when looking for a
	/// passive skill.
	/// </summary>
	public int maxTeamNum = 0;
	private List<DHero> heroList;
	private AutoAllocateParam[] param = new AutoAllocateParam[3];

	public KingAutoAllocateDelegate () {}

	private void Start () {
		heroList = FennoDexApplication.Instance.Variables ["HeroList"] as List<DHero>;
		for (int i = 0; i < 3; i++) {
			param[i].heroList = new List<DHero>();
		}
		foreach (DHero hero in heroList) {
			IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(hero.RefId);
			switch (heroSpec.Job) {
			case 1:
				param[0].heroList.Add(hero);
				break;
			case 2:
				param[1].heroList.Add(hero);
				break;
			case 3:
				param[2].heroList.Add(hero);
				break;
			// Heroes with any other Job never land in a bucket, so they are never auto-allocated.
			default:
				break;
			}
		}
		// Job 1 heroes are ranked on index 1 of BattleBuff and the battle attributes, for the tank
		// slot; Jobs 2 and 3 are ranked on index 0.
		param [0].heroList.Sort (sortByDefend);
		param [1].heroList.Sort (sortByPower);
		param [2].heroList.Sort (sortByPower);
	}

	public void onClick (GameObject obj) {
		Dictionary<string, string> teamData = new Dictionary<string, string>();
		// tankNum counts picks across all passes and blocks new picks once it reaches maxTeamNum.
		// isNeedTank stays true only until the first commit, so key "0" is written at most once.
		int tankNum = 0;
		bool isNeedTank = true;
		int heroIndex = 1;

		for (int i = 0; i < maxTeamNum; i++) {
			for(int j = 0; j < 3; j++) {
				if(param[j].heroList.Count > 0) {
					// With maxTeamNum 3 and one hero per bucket, the Job 1 pick is counted by the
					// check below and Jobs 2 and 3 raise tankNum to 3, so the next pass picks
					// nothing.
					if(tankNum < maxTeamNum) {
						IHero hero = FennoDexApplication.getSpecItem<IHero>(param[j].heroList[0].RefId);
						float[] battleAttr = new float[hero.BattleProperty.Length];
						battleAttr = LuaUtil.getBattleAttribute(param[j].heroList[0],string.Empty);
						param[j].selectedHero = param[j].heroList[0];
						param[j].isUpdate = true;
						if(j == 0 && isNeedTank) {
							param[j].battleProperty = (float)param[j].selectedHero.BattleBuff[1] + battleAttr[1];
						}
						else {
							param[j].battleProperty = (float)param[j].selectedHero.BattleBuff[0] + battleAttr[0];
							tankNum++;
						}
						if(j == 0 && tankNum == 0) {
							tankNum ++;
						}
					}
				}
				else if(j == 0 && isNeedTank){
					tankNum = 1;
				}
			}


			// heroList.Count only bounds the number of rounds. Each round moves a bucket's pick to
			// a later hero with a strictly higher value, and the first round in which no bucket
			// moved commits the picks.
			for (int j = 0; j < heroList.Count; j++) {
				for (int m = 0; m < 3; m++) {
					if (param[m].selectedHero != null) {
						if (param[m].isUpdate) {
							param[m].isUpdate = false;
							for (int n = param[m].index+1; n < param[m].heroList.Count; n++) {
								IHero hero = FennoDexApplication.getSpecItem<IHero>(param[m].heroList[n].RefId);
								float[] battleAttr = new float[hero.BattleProperty.Length];
								battleAttr = LuaUtil.getBattleAttribute(param[m].heroList[n],string.Empty);
								float property = 0;
								if(m == 0 && isNeedTank) {
									property = (float)param[m].heroList[n].BattleBuff[1] + battleAttr[1];
								}
								else {
									property = (float)param[m].heroList[n].BattleBuff[0] + battleAttr[0];
								}
								
								if (property > param[m].battleProperty) {
									param[m].selectedHero = param[m].heroList[n];
									param[m].isUpdate = true;
									param[m].index = n;
									param[m].battleProperty = property;
									break;
								}
							}
						}
					} else
						param[m].isUpdate = false;
				}


				if (!param[0].isUpdate && !param[1].isUpdate && !param[2].isUpdate) {
					for(int k = 0; k < 3; k++) {
						if(k == 0 && isNeedTank) {
							if(param[0].selectedHero != null) {
								teamData.Add(0.ToString(), param[0].selectedHero.Id_I);
								param[0].removeSelectedHero();
								param[0].selectedHero = null;
							}
						}
						else if(param[k].selectedHero != null) {
							// Non-tank picks get keys "1", "2" and so on, in bucket order across
							// all passes.
							teamData.Add((heroIndex++).ToString(), param[k].selectedHero.Id_I);
							param[k].removeSelectedHero();
							param[k].selectedHero = null;
						}
					}
					if(isNeedTank) {
						isNeedTank = false;
						// Once the tank is placed, Job 1 heroes compete on power like the others.
						param[0].heroList.Sort(sortByPower);
					}
					break;
				}
			}

			for (int j1 = 0; j1 < 3; j1++) {
				if(j1 == 0) {
					param[j1].heroList.Sort(sortByPower);
				}
				param[j1].selectedHero = null;
				param[j1].index = 0;
				param[j1].battleProperty = 0;
				param[j1].isUpdate = false;
			}

		}
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "team", teamData);
		uiRootCtrl.SetupTeam ();

		// The first placed hero in key order whose PassiveSkill is not the string "null" supplies
		// teamSkill and teamSkillLv.
		for (int i = 0; i < maxTeamNum; i++) {
			if(teamData.ContainsKey(i.ToString())) {
				var heroId = teamData[i.ToString()];
				var dHero = LuaUtil.getValueWithIdFromList(heroList,"Id_I", heroId) as DHero;
				var heroSpec = FennoDexApplication.getSpecItem<IHero>(dHero.RefId);
				if(!heroSpec.PassiveSkill.Equals("null")) {
					LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "teamSkill",heroSpec.PassiveSkill);
					LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "teamSkillLv",dHero.PassiveSkillLv);
					break;
				}
			}
		}
		// Committed heroes were removed from the buckets, so the buckets are refilled from
		// heroList for the next click.
		resetParam ();

	}
	/// <summary>
	/// Returns 1 when left's BattleBuff[0] plus attribute 0 is the smaller value, so List.Sort puts
	/// higher values first.
	/// </summary>
	private int sortByPower(DHero left, DHero right) {
		IHero leftSpec = FennoDexApplication.getSpecItem<IHero>(left.RefId);
		IHero rightSpec = FennoDexApplication.getSpecItem<IHero>(right.RefId);
		float[] leftBattleAttr = new float[leftSpec.BattleProperty.Length];
		leftBattleAttr = LuaUtil.getBattleAttribute(left,string.Empty);
		float[] rightBattleAttr = new float[rightSpec.BattleProperty.Length];
		rightBattleAttr = LuaUtil.getBattleAttribute(right,string.Empty);
		
		float leftValue = (float)left.BattleBuff[0] + leftBattleAttr[0];
		float rightValue = (float)right.BattleBuff[0] + rightBattleAttr[0];
		if(leftValue == rightValue) {
			return 0;
		} else if(leftValue < rightValue) {
			return 1;
		} else {
			return -1;
		}
	}

	/// <summary>
	/// Same order as sortByPower, but on index 1.
	/// </summary>
	private int sortByDefend(DHero left, DHero right) {
		IHero leftSpec = FennoDexApplication.getSpecItem<IHero>(left.RefId);
		IHero rightSpec = FennoDexApplication.getSpecItem<IHero>(right.RefId);
		float[] leftBattleAttr = new float[leftSpec.BattleProperty.Length];
		leftBattleAttr = LuaUtil.getBattleAttribute(left,string.Empty);
		float[] rightBattleAttr = new float[rightSpec.BattleProperty.Length];
		rightBattleAttr = LuaUtil.getBattleAttribute(right,string.Empty);

		float leftValue = (float)left.BattleBuff [1] + leftBattleAttr [1];
		float rightValue = (float)right.BattleBuff [1] + rightBattleAttr [1];
		if (leftValue == rightValue) {
			return 0;
		} else if (leftValue < rightValue) {
			return 1;
		} else {
			return -1;
		}
	}

	private void resetParam() {
		for (int i = 0; i < 3; i++) {
			param[i].heroList.Clear();
			param[i].selectedHero = null;
			param[i].index = 0;
			param[i].battleProperty = 0;
			param[i].isUpdate = true;
		}
		foreach (DHero hero in heroList) {
			IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(hero.RefId);
			switch (heroSpec.Job) {
			case 1:
				param[0].heroList.Add(hero);
				break;
			case 2:
				param[1].heroList.Add(hero);
				break;
			case 3:
				param[2].heroList.Add(hero);
				break;
			default:
				break;
			}
		}
		param [0].heroList.Sort (sortByDefend);
		param [1].heroList.Sort (sortByPower);
		param [2].heroList.Sort (sortByPower);
	}
}
