using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;

public class SkillTipsDelegate : UIDelegate {
	public UISkillController ctrl = null;
	
	public void onPress(GameObject obj, bool isPressed) {
		if (isPressed) {
			ctrl.heroInfoCtrl.uiTips.SetActive(true);
		} else {
			ctrl.heroInfoCtrl.uiTips.SetActive(false);
		}
	}
}
