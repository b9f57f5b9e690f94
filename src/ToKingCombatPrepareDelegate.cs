using UnityEngine;
using FennoDex.Application;
using com.model.bean.game.spec;
using LitJson;
using FennoDex.Util;
using com.model.thrift.game;
using System.Collections.Generic;
using FennoDex.Delegate;
using FennoDex.Event;


/// <summary>
/// Prepares a king battle against the enemy in uiRootCtrl. When no challenges are left, it raises
/// an event on the king scene root and stops. Otherwise it maps the enemy's fight team to hero ids,
/// stores the map under "KingTeam" and opens the combat-prepare UI with the king battle type.
/// </summary>
public class ToKingCombatPrepareDelegate : UIDelegate {

	public UIKingEnemyInfo uiRootCtrl;
	private void onClick(GameObject obj) {
		DKingdom mData = uiRootCtrl.enemy;
		DKingdom kingdomData = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
		// Zero or fewer challenges left stops here, so "KingTeam" and the popup are not updated.
		if (kingdomData.KingCompetitionNum <= 0) {
			GameEvent numEvt = LuaUtil.createGameEvent ("Game.ChallentNum");
			GameObject kingSceneRoot = FennoDexApplication.Instance.Variables ["KingSceneRoot"] as GameObject;
			EventManager.Instance.pushEventAndExcute (numEvt, kingSceneRoot);
			return;

		}

		Dictionary<string, string> kingFightTeam = new Dictionary<string, string> ();

		// A null or empty team leaves the dictionary empty, and it is still stored below.
		if(mData.KingFightTeam == null || mData.KingFightTeam.Count == 0){
		}else{
			List<DHero> heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
			for (var i = 0; i < mData.KingFightTeam.Count;i++){
				// Looks up each team id in the player's HeroList by Id_I, and a missing hero
				// leaves a gap: a team [a, b, c] where b is not found gives keys "0" and "2".
				var hero = LuaUtil.getValueWithIdFromList(heroList,"Id_I",mData.KingFightTeam[i]) as DHero;
				if (hero != null) {
					kingFightTeam [i.ToString()] = hero.Id_I;
				}
			}
		}

		LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "KingTeam", kingFightTeam);

		GameEvent evt = LuaUtil.createGameEvent ("Game.PopUI");
		evt.Param.Add ("uiName", "UICombatPrepare");
		evt.Param.Add ("bundleName", "Global");
		evt.Param.Add ("param", BattleType.BT_PVE_KING);
		EventManager.Instance.pushEvent (evt, FennoDexApplication.Instance.gameObject);
	}
}
