/*
 * Shows one skill slot in the king detail. A null skill shows the "enemy" object and hides "have".
 * A skill sets the icon sprite and attaches a tip with the skill's id.
 */
using UnityEngine;
using FennoDex.UI;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;

public class UIKingDetailSkillIconController : UIController {

	public UISprite uiSkillIcon;
	public GameObject have;
	public GameObject enemy;

	public ISkill skillInfo {get;set;}

	public void setInfo(ISkill skill){
		// The skill is stored even when it is null, so skillInfo reflects the last call.
		skillInfo = skill;
		if (skill == null) {
			have.SetActive (false);
			enemy.SetActive (true);
		} else {
			have.SetActive (true);
			enemy.SetActive (false);
			uiSkillIcon.spriteName = skillInfo.Icon;
			UITipsController.attachTip(gameObject,skill.Id,TipOrientation.TO_RT);
		}
	}
}
