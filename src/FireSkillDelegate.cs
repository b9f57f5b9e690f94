/*
 * Fires a hero's skill from a battle skill button after a chain of early returns. The click stops
 * if the hero is being attacked, the skill is cooling down, the battle has not started, either
 * side's battle property 3 is zero or less, or fireSkill refuses. On success it marks cooldown,
 * shows the splash and updates the halo or the skill points by controller type.
 */
using UnityEngine;
using FennoDex.Delegate;

public class FireSkillDelegate:UIDelegate
{
		public void onClick (GameObject obj)
		{
				UIBattleSkillItemController ctrl = obj.GetComponent<UIBattleSkillItemController> ();
				if (ctrl.heroCtrl.getCurStateName ().Equals ("BEATTACKED")) {
						return;
				}
				if (ctrl.isCD) {
					
						return;
				}
				
				BattleController controller = ctrl.heroCtrl.ctrlRoot as BattleController;
				if (!controller.isStarted) {
					
						return;
				}
				if (ctrl.heroCtrl.getBattleProperty (3) <= 0 || controller.curTeamTarget.getBattleProperty (3) <= 0) {
						
						return;
				}
				if (!controller.fireSkill (ctrl.heroCtrl)) {
					
						return;
				}
				ctrl.isCD = true;
				ctrl.splash.gameObject.SetActive (true);
				
				if (controller is BattleWithBuffBubbleController) {
						ctrl.removeHalo ();
						ctrl.skillCtrl.updateSkillItem ();
				}else{
				BattleWithSkillBubbleController bbController=controller as BattleWithSkillBubbleController;
				bbController.setSkillPoint(ctrl.heroCtrl);
				}
		}
}
