using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Util;
using FennoDex.StateMachine;

/// <summary>
/// 战斗正常状态.
/// </summary>
public class BattleStateNormal : BattleState {
	/// <summary>
	/// 战斗控制类
	/// </summary>
	private BattlePVEController battleController;
	/// <summary>
	/// 英雄控制类
	/// </summary>
	private BattleHeroController battleHeroCtrl;
	/// <summary>
	/// 移动速度
	/// </summary>
	private float moveSpeed = 1120;
	/// <summary>
	/// 闲逛路径点速度
	/// </summary>
	private float speed = 250;
	/// <summary>
	/// 计时
	/// </summary>
	private float timer;
	/// <summary>
	/// 路径点
	/// </summary>
	private int roadPointNum;
	/// <summary>
	/// 英雄的位置
	/// </summary>
	private Vector3 curPos;
	/// <summary>
	/// 判断是否英雄改变
	/// </summary>
	private HeroController tempHero;
	/// <summary>
	/// The distance point.
	/// </summary>
	private float[] distancePoint;
	/// <summary>
	/// The Min distance point.
	/// </summary>
	private float minDistance;
	/// <summary>
	/// The road position.
	/// </summary>
	private Vector3 roadPos;
	/// <summary>
	/// The target hero position.
	/// </summary>
	private Transform targetHeroTrans;

	/// <summary>
	/// 是否停止
	/// </summary>
	public bool isStop {
		get;
		private set;
	}
	/// <summary>
	/// 初始化 <see cref="T:BattleStateNormal"/> class.
	/// </summary>
	public BattleStateNormal() {
		name = "Battle_Normal";
	}
	/// <summary>
	/// Raises the enter event.
	/// </summary>
	public override void onEnter() {
		// -1 means no road point has been chosen yet; findRoadPoint below replaces it with the
		// controller's current road index.
		roadPointNum = -1;
		battleController = battleFsm.battleCtrl;
		distancePoint = new float[battleController.roadPoint.Length];
		isStop = false;
		battleHeroCtrl = battleController.curEnemyTarget;
		targetHeroTrans = battleHeroCtrl.transform;
		battleHeroCtrl.isHeroMove = false;
		findRoadPoint();
	}
	/// <summary>
	/// 每帧运行状态
	/// </summary>
	public override void run() {
		battleHeroCtrl = battleController.curEnemyTarget;
		// While the target still has a non-positive curBattle[2] but is not yet in the DIE state,
		// the whole frame is skipped, so the hero never walks or triggers a teammate while dying.
		if (battleHeroCtrl.curBattle[2] <= 0 && !battleHeroCtrl.getCurStateName().Equals("DIE")) {
			return;
		}
		// tempHero holds last frame's target. A different RefId means the controller switched
		// targets, so movement restarts from the current road point for the new hero.
		if ((tempHero != null) && !battleHeroCtrl.data.RefId.Equals(tempHero.data.RefId)) {
			isStop = false;
			targetHeroTrans = battleHeroCtrl.transform;
			battleHeroCtrl.isHeroMove = false;
			findRoadPoint();
		}
		// isStop is set once a road point is reached. The next frame picks up the point that the
		// advanced roadPos now names, then resumes.
		if (isStop) {
			findRoadPoint();
			isStop = false;
		}
		if (!isStop) {
			curPos = targetHeroTrans.position;
			// Arrival uses only x and y, within 30 units, and only when the hero is not in RUN. Z
			// is ignored.
			if (((Vector2)curPos - (Vector2)roadPos).magnitude < 30 && !battleHeroCtrl.getCurStateName().Equals("RUN")) {
				List<BattleHeroController> curList = new List<BattleHeroController>();
				foreach (BattleHeroController hero in battleController.teamList) {
					// Candidates are teammates with positive curBattle[2] that are not dead and
					// are not the current target.
					if (hero.curBattle[2] > 0 && !hero.getCurStateName().Equals("DIE") && !hero.data.Id_I.Equals(battleController.curEnemyTarget.data.Id_I))
						curList.Add(hero);
				}
				// Random.Range(int, int) excludes the max, so with 3 candidates this picks 0 to 2.
				// With 0 candidates it returns 0, which is why the index is only used inside the
				// Count check.
				int totalNum = UnityEngine.Random.Range(0, curList.Count);
				if (curList.Count > 0) {
					// A teammate is sent into OT state when roadPos is exactly 3 and again on
					// every arrival at roadPos 7 or beyond.
					if (battleController.roadPos == 3) {
						battleController.enterOTState(curList[totalNum]);
					}
					if (battleController.roadPos >= 7) {
						battleController.enterOTState(curList[totalNum]);
					}
				}
				isStop = true;
				// roadPos advances on every arrival, even when no teammate qualified.
				battleController.roadPos++;
			}
			// The MOVE_ATTACK push happens only when something else has set isHeroMove. It is
			// cleared right away so the state is pushed once per request.
			if (battleHeroCtrl.isHeroMove) {
				Vector3 pos = roadPos;
				Dictionary<string, object> param = State.createParam();
				param.Add("position", pos);
				param.Add("newSpeed", speed);
				battleHeroCtrl.pushState("MOVE_ATTACK", param, true);
				battleHeroCtrl.isHeroMove = false;
			}
		}
		tempHero = battleHeroCtrl;
	}
	/// <summary>
	/// 退出状态
	/// </summary>
	public override void onExit() {
	}
	/// <summary>
	/// 获得自己的路径点
	/// </summary>
	/// <returns>The target position.</returns>
	/// <param name="pos">Position.</param>
	/// <param name="roadPoint">Road point.</param>
	/// <param name="time">Time.</param>
	private Vector3 getTargetPosition(Vector2 pos, Vector2 roadPoint, float time) {
		// This steps from pos toward roadPoint by time*moveSpeed and clamps to roadPoint once the
		// step would pass it. For example, with time 0.1 the step is 112 units, so a point 50 away
		// is returned as the point itself.
		Vector2 dir = (roadPoint - pos).normalized;
		Vector2 targetPos = dir * time * moveSpeed + pos;
		if (Vector2.Dot(roadPoint - targetPos, dir) <= 0) {
			return roadPoint;
		}
		return targetPos;
	}
	/// <summary>
	/// 寻找下一个路径点的位置
	/// </summary>
	private void findRoadPoint() {
		Transform trans = battleHeroCtrl.transform;
		roadPointNum = battleController.roadPos;
		// Past the last road point the index wraps to 0, and the controller's roadPos is reset
		// along with it.
		if (roadPointNum >= battleController.roadPoint.Length) {
			roadPointNum = battleController.roadPos = 0;
		}
		roadPos = battleController.roadPoint[roadPointNum].position;
	}
}
