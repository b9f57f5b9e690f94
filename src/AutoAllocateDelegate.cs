/*
 * Fills the combat team automatically from the shared hero list, grouped by spec Job 1, 2 or 3.
 * Start reads the team size and builds the groups, each sorted best first; onClick takes heroes
 * round-robin across the jobs and stores the result under "team". The groups are then rebuilt,
 * because picking removes heroes from them.
 */
using UnityEngine;

/// <summary>
/// Auto allocate delegate.
/// </summary>
using FennoDex.Delegate;
using System.Collections.Generic;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.UI;

public class AutoAllocateDelegate : UIDelegate {

	public UICombatPrepareController uiRootCtrl;

	/// <summary>
	/// Keyed by Job 1 to 3; a hero whose spec Job is outside that range makes resetHeroTable throw
	/// KeyNotFoundException.
	/// </summary>
	private Dictionary<int, List<DHero>> heroTable = 
		new Dictionary<int, List<DHero>> ();
    private int maxTeamNum;


    private void Start()
    {
        maxTeamNum = this.uiRootCtrl.teamNum;
        this.resetHeroTable();
    }

	public void onClick(GameObject obj)
	{


		var newTeam = new Dictionary<string ,string>();

		// With maxTeamNum 5 and groups of 2, 1 and 3 heroes, round one takes jobs 1, 2 and 3, and
		// round two takes job 1, skips the empty job 2 and takes job 3 to reach 5; keys are "0" to
		// "4".
		for (int i = 0; i < this.maxTeamNum; i++) {
				for (int j = 1; j <= 3; j++) {
						if (heroTable [j].Count > 0) {
								newTeam.Add (newTeam.Count.ToString() , heroTable [j] [0].Id_I);
								heroTable [j].RemoveAt (0);
								if (newTeam.Count >= this.maxTeamNum) {
										break;
								}
						}
				}
				if (newTeam.Count >= this.maxTeamNum) {
						break;
				}
		}

        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "team", newTeam);
        uiRootCtrl.SetupTeam();
        // Rebuilding restores the heroes removed during picking so the next click starts from the
        // full list.
        this.resetHeroTable();
	}

	/// <summary>
	/// Power is BattleBuff[0] plus the first battle attribute; returning 1 when left is smaller
	/// sorts the list strongest first.
	/// </summary>
	private int sortByPower(DHero left, DHero right)
	{
		var propString = LuaUtil.getBattleAttribute (left, string.Empty);
		var propnumber = LuaUtil.getBattleAttribute (right, string.Empty);
		var leftPower = (float)left.BattleBuff [0] + propString [0];
		var rightPower = (float)right.BattleBuff [0] + propnumber [0];
		if (leftPower == rightPower) {
			return 0;
		} else if (leftPower < rightPower) {
			return 1;
		} else {
			return -1;
		}
	}
	
	/// <summary>
	/// Same descending order as sortByPower, using index 1 of BattleBuff and of the battle
	/// attributes.
	/// </summary>
	private int sortByDefend(DHero left, DHero right)
	{
		var propString = LuaUtil.getBattleAttribute (left, string.Empty);
		var propnumber = LuaUtil.getBattleAttribute (right, string.Empty);
		var leftDefend = (float)left.BattleBuff [1] + propString [1];
		var rightDefend = (float)right.BattleBuff [1] + propnumber [1];
		if (leftDefend == rightDefend) {
			return 0;
		} else if (leftDefend < rightDefend) {
			return 1;
		} else {
			return -1;
		}
	}
	
	private void resetHeroTable()
	{
				var heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
				for (int i = 1; i <= 3; i++) {
						this.heroTable[i] = new List<DHero>();
				}
				foreach(var hero in heroList){
                    // In world PvE, heroes with no remaining HP are left out of every group.
                    if (uiRootCtrl.battleType == BattleType.BT_PVE_WORLD && hero.RemainHpPercent <= 0) {
                        continue;
                    }
						var spec = FennoDexApplication.getSpecItem<IHero>(hero.RefId);
						this.heroTable[spec.Job].Add(hero);
				}
				// Job 1 is ranked by defence, and jobs 2 and 3 are ranked by power.
				this.heroTable[1].Sort(sortByDefend);
				this.heroTable[2].Sort(sortByPower);
				this.heroTable[3].Sort(sortByPower);
	}
}
