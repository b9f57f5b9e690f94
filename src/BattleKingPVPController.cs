/*
 * Runs a timed king-versus-king battle on top of the PVE battle flow. initBattle spawns the king
 * scene object, reads the time limit and shows the countdown. setupEnemyList builds one enemy king
 * controller from the stored enemy kingdom, and setupTeamList places the player's heroes in slots
 * grouped by job. The battle is forced into auto mode, so autoFireSkill spends per-job bubbles to
 * fire skills. Once isStarted is set, Update counts unscaled time and ends the battle when the
 * limit is reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Resource;

public class BattleKingPVPController : BattlePVEController
{	
	/// <summary>
	/// Seconds elapsed since the battle started, accumulated in Update with unscaled delta time so
	/// time-scale changes don't stretch the limit.
	/// </summary>
	float battleTime;
	/// <summary>
	/// Time limit in seconds; stays 90 unless the constant spec overrides it in initBattle.
	/// </summary>
	int finishTime = 90;
	
	protected override void initBattle()
	{
		base.initBattle();
		// Forcing auto mode is what lets autoFireSkill fire skills without player input.
		isAuto = true;
		
		UnityEngine.Object kingPrefab = ResourceManager.Instance.loadFromBundle("b-king", "b-king.prefab");
		GameObject obj = GameObject.Instantiate(kingPrefab) as GameObject;
		LuaUtil.initGameObject(obj, transform, "b-king");
	
		IConstant temp = FennoDexApplication.getSpecItem<IConstant>("constant-13");
		
		if (temp != null) {
			finishTime = (int)temp.Value;
		}
		
		// Splits the limit into minutes and seconds, e.g. 90 gives 1 and 30.
		battleUIScript.updateLimitTiming(finishTime/60, finishTime%60); //倒计时
	}
	
	protected override void setupEnemyList ()
	{
		DKingdom enemy = FennoDexApplication.Instance.Variables["EnemyKingdom"] as DKingdom;
		
		// The enemy side holds only the king controller, which gets setData(null) because its data
		// comes from dKingdom.
		enemyList = new List<RoleController>();
		GameObject obj = GameObject.Instantiate(enemyRoot) as GameObject;
		LuaUtil.initGameObject(obj, monsterAnchor, null);
		BattleKingController roleCtrl = obj.GetComponent<BattleKingController>();
		roleCtrl.refCameraTrans = cameraTrans;
		roleCtrl.ctrlRoot = this;
		roleCtrl.dKingdom = enemy;
		roleCtrl.setData(null);
		roleCtrl.pushState("NORMAL", null, true);
		// Hit and death events of the king go to this controller's enemyBeHit and updateTeamTarget
		// handlers.
		roleCtrl.beAttackedEvent += new RoleController.beAttackedHandler(enemyBeHit);
		roleCtrl.beKilledEvent += new RoleController.beKilledHandler(updateTeamTarget);
		enemyList.Add(roleCtrl);
		
		battleUIScript.monstername.text = enemy.Name;
		
		battleUIScript.kingHead.GetComponent<UITexture>().mainTexture = UIKingdomController.generateKingHeadTexture(enemy, false, UIRoleController.CS_KING_HEAD);
	}
	
	protected override void setupTeamList ()
	{
		teamList = new List<BattleHeroController>();
		teamTable = new Dictionary<int, List<BattleHeroController>>();
		
		// One list per job 1 to 3; a hero whose spec Job is outside this range has no entry, and
		// the lookup below throws.
		for (int i = 1; i <= 3; i++) {
			teamTable.Add(i, new List<BattleHeroController>());
		}
		
		List<DHero> heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
		Dictionary<string, string> team = FennoDexApplication.Instance.Variables["team"] as Dictionary<string, string>;
		
		foreach(string pos in team.Keys) {
			string refId = team[pos];
			DHero hero = LuaUtil.getValueWithIdFromList(heroList, "Id_I", refId) as DHero;
			IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(hero.RefId); 
			GameObject obj = GameObject.Instantiate(roleRoot) as GameObject;
			BattleHeroController roleCtrl = obj.GetComponent<BattleHeroController>();
			// Slot number within the job, e.g. the second job-2 hero gets idx 2 and is parented
			// under child "2" of teamAnchors[1].
			int idx = teamTable[heroSpec.Job].Count + 1;
			Transform parent = teamAnchors[heroSpec.Job-1].FindChild(idx.ToString());
			LuaUtil.initGameObject(obj, parent, pos);
			roleCtrl.index = idx;
			roleCtrl.refCameraTrans = cameraTrans;
			roleCtrl.ctrlRoot = this ;
			roleCtrl.setData(hero);
			roleCtrl.turnRight();
			roleCtrl.pushState("NORMAL", null, true);
			roleCtrl.calculateProperty(); 
			roleCtrl.beAttackedEvent += new RoleController.beAttackedHandler(teamBeHit);
			roleCtrl.beKilledEvent += new RoleController.beKilledHandler(updateEnemyTarget);  
			// Every hero is moved to startAnchor regardless of which slot it is parented to.
			roleCtrl.transform.position = startAnchor.position;    		
			roleCtrl.generateHeadTexture();
			
			teamTable[heroSpec.Job].Add(roleCtrl);
		}
		
		// teamList is filled in job order 1, then 3, then 2.
		foreach(BattleHeroController hero in teamTable[1]) {
			teamList.Add(hero);
		}
		
		foreach(BattleHeroController hero in teamTable[3]) {
			teamList.Add(hero);
		}
		
		foreach(BattleHeroController hero in teamTable[2]) {
			teamList.Add(hero);
		}
	}
	
	public override bool autoFireSkill(BattleHeroController heroCtrl)
	{
		if (isAuto == false ) 
		{
			return false;
		}
		
		bool result = false;
		// Fires only when the hero is off cooldown and its job has at least one bubble.
		if (heroCtrl.isCD == false && bubbleOnSkill[heroCtrl.spec.Job] > 0)
		{
			ISkill skillSpec = FennoDexApplication.getSpecItem<ISkill>(heroCtrl.spec.ActiveSkill);
			// Spends between 1 and ExpendBubble bubbles, e.g. 5 available with ExpendBubble 3
			// spends 3 and leaves 2, while 2 available spends both.
			int num = Mathf.Clamp(bubbleOnSkill[heroCtrl.spec.Job], 1, skillSpec.ExpendBubble) ;
			Dictionary<string, object> param = FennoDex.StateMachine.State.createParam();
			param.Add("consumeSkillPoint", (object)num);
			heroCtrl.pushState("SKILL", param, true); // 不经过技能判定条件
			heroCtrl.isCD = true;
			bubbleOnSkill[heroCtrl.spec.Job] -= num;
			result = true;
		}
		
		return result;
	}
	
	protected void Update()
	{
		base.Update();
		
		if (!isStarted) {
			return;
		}
		
		battleTime += Time.unscaledDeltaTime;
		// Remaining whole seconds; this goes negative past the limit, so the display is updated
		// only while it is zero or more.
		int tempTime = (int)(finishTime - battleTime);
		
		if (tempTime >= 0) {
			battleUIScript.updateLimitTiming(tempTime/60, tempTime%60); //倒计时
		}
		if (battleTime >= finishTime) {
			// Reaching the limit ends the battle with finishBattle(false).
			finishBattle(false);
		}
	}
}
