/*
 * Handles the battle pause button. During the newbie flow it only shows an error. Otherwise, when
 * the battle controller's canPause is false, it opens UIBattleBoss with the battle UI controller
 * and then either resumes time or freezes it. Freezing stops the sprite animation of living units
 * in team tables 2 and 3, pauses team 2 skill balls, sets Time.timeScale to 0 and marks the battle
 * UI paused.
 */
using System;
using UnityEngine;
using FennoDex.UI;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;
using com.model.thrift.game;

public class PauseGameDelegate:UIDelegate
{
		private bool paused;

		public GameObject uiRoot;

		public PauseGameDelegate():base()
		{
		}

		public void onClick(GameObject obj)
		{
				if(NewbFSM.instance.isRunning){
						UIManager.Instance.popErrorDlg("ui.confirm.error.you are in newb");
						return;
				}
				var battleRoot = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
				var battleCtrl = battleRoot.GetComponent<BattleController>();
				if (!battleCtrl.canPause) {
						var battleUICtrl = uiRoot.GetComponent<UIBattleController>();
						GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
						ge.Param.Add("uiName", "UIBattleBoss");
						ge.Param.Add("bundleName","Battle");
						ge.Param.Add("param",battleUICtrl);
						EventManager.Instance.pushEvent(ge,FennoDexApplication.Instance.gameObject);
						// The delegate's own paused flag picks the branch: when set, time runs
						// again at scale 1 and the flag clears.
						if (paused) {
								Time.timeScale = 1;
								paused = false;
						} else {
								for (int i = 0; i < battleCtrl.teamTable[2].Count; i++) {
										// A unit is treated as living when curBattle[2] is above 0
										// and its state is not DIE; only those are stopped.
										if(battleCtrl.teamTable[2][i].curBattle[2] > 0 && !battleCtrl.teamTable[2][i].getCurStateName().Equals("DIE")){
												battleCtrl.teamTable[2][i].avatorCtrl.getComponent("A-MO-1")
														.GetComponent<tk2dSpriteAnimator>().Stop();
												Transform ball=battleCtrl.teamTable[2][i].avatorCtrl.getComponent("ae-4").transform.FindChild("ball-"+battleCtrl.teamTable[2][i].giftType);
												if(ball!=null)
												{
													ball.GetComponent<SkillBallController>().pause();
												}
										}
								}
								for (int i = 0; i < battleCtrl.teamTable[3].Count; i++) {
										if(battleCtrl.teamTable[3][i].curBattle[2] > 0 && !battleCtrl.teamTable[3][i].getCurStateName().Equals("DIE")){
												battleCtrl.teamTable[3][i].avatorCtrl.getComponent("A-MO-1")
														.GetComponent<tk2dSpriteAnimator>().Stop();
										}
								}
								Time.timeScale = 0;
								battleUICtrl.paused = true;
						}
				}
		}
}
