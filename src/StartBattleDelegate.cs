/*
 * Hides the ready prompt and starts the battle on BattleRoot's controller, setting canPause to
 * false before startBattle runs.
 */
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

public class StartBattleDelegate : UIDelegate {
	public GameObject uiroot = null;
	public void onClick(GameObject obj) {
		UIBattleController ctrl = uiroot.GetComponent<UIBattleController>();
		ctrl.hideReady();

		GameObject battleRoot = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
		battleRoot.GetComponent<BattleController>().canPause = false;
		battleRoot.GetComponent<BattleController>().startBattle();



	}
}
