/*
 * A battle drop that, when clicked, starts a linear move toward the chest counter in the battle
 * UI, bumps that counter if the move is visible, and plays a collect sound.
 */
using UnityEngine;

public class BattleChestController : DropObjectController
{
	public int type{get;set;}

	public override void onClick ()
	{
		UIBattleController uiBattleScript = battleCtrl.battleUIScript;
		bool visible = initLinear(uiBattleScript.getChestTargetPositionInWorld(battleCtrl.cameraObject.GetComponent<Camera> ()));
		if (visible) {
			string chestNum = battleCtrl.battleUIScript.chestNum.text;
			battleCtrl.battleUIScript.chestNum.text = ((int.Parse (chestNum) + 1) + "");
		}
		AudioManager.instance.playSound ("Collect-3",gameObject);
	}
}
