/*
 * Stores the tapped item's passive skill id and level under teamSkill and teamSkillLv in the
 * shared variables, then closes the top dialog.
 */
using UnityEngine;
using FennoDex.Util;
using FennoDex.UI;

public class CombatPrepareSkillItemDelegate : FennoDex.Delegate.UIDelegate
{
	public UICombatPrepareSkillItemController uiRootCtrl;
	
	public void onClick(GameObject obj)
	{
		LuaUtil.setValueWithStringKeyToDictionary(FennoDex.Application.FennoDexApplication.Instance.Variables,
		                                              "teamSkill",uiRootCtrl.PassiveSkillId);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDex.Application.FennoDexApplication.Instance.Variables, "teamSkillLv", uiRootCtrl.PassiveSkillLv);
		UIManager.Instance.popUI( 1 , false );
	}
}
