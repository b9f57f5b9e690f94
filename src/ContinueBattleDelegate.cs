/*
 * Resumes a paused boss battle. If the battle controller reached through UIBattleBossController
 * reports paused, it restores Time.timeScale to 1 and closes the top view. It then resumes the
 * sprite animator of each DOWNLEFT and DOWNMIDDLE avatar that has an avatorCtrl, plus the skill
 * ball of DOWNLEFT avatars whose ball child exists. If the battle is not paused, the click does
 * nothing.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;

public class ContinueBattleDelegate : UIDelegate {
	public GameObject uiRoot;
	public void onClick(GameObject obj)
	{	
		GameObject battleRoot= FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
		BattleController battleCtrl=battleRoot.GetComponent<BattleController>();
		UIBattleBossController uiRootCtrl = uiRoot.GetComponent<UIBattleBossController>();

		bool isPause =uiRootCtrl.bcCtrl.paused;
		if (isPause) {
			// Restores normal time flow before the animators are resumed.
			Time.timeScale=1;
			isPause=false;
			UIManager.Instance.popUI();
			for(int i=0;i<battleCtrl.teamTable[(int)BattleController.BirthPos.DOWNLEFT].Count;i++)
			{
				if(battleCtrl.teamTable[(int)BattleController.BirthPos.DOWNLEFT][i].avatorCtrl!=null)
				{
					battleCtrl.teamTable[(int)BattleController.BirthPos.DOWNLEFT][i].avatorCtrl.getComponent("A-MO-1").GetComponent<tk2dSpriteAnimator>().Resume();
					// The ball child is named ball- followed by the avatar's giftType; for
					// example, giftType 2 gives ball-2. A missing child is skipped.
					Transform ballT = battleCtrl.teamTable[(int)BattleController.BirthPos.DOWNLEFT][i].avatorCtrl.getComponent("ae-4").transform.FindChild("ball-" + battleCtrl.teamTable[(int)BattleController.BirthPos.DOWNLEFT][i].giftType);
					if (ballT != null) {
						ballT.GetComponent<SkillBallController>().resume();
					}
				}
					
			}
			for(int i=0;i<battleCtrl.teamTable[(int)BattleController.BirthPos.DOWNMIDDLE].Count;i++)
			{
				if(battleCtrl.teamTable[(int)BattleController.BirthPos.DOWNMIDDLE][i].avatorCtrl!=null)
					battleCtrl.teamTable[(int)BattleController.BirthPos.DOWNMIDDLE][i].avatorCtrl.getComponent("A-MO-1").GetComponent<tk2dSpriteAnimator>().Resume();
			}
		}
	}
}
