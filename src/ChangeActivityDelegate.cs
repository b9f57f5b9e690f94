/*
 * Switches the activity page by the name of the icon item's GameObject: a click compares
 * rootCtrl.name with ten fixed names and calls the matching init method on rootCtrl.ctrl.
 */
using UnityEngine;
using FennoDex.Delegate;
public class ChangeActivityDelegate : UIDelegate {
	public UIActivityIconItemControllercs rootCtrl;
	public void onClick(GameObject obj){
		// The comparison is exact and case-sensitive; a name that matches none of the ten does
		// nothing.
		if (rootCtrl.name == "ChargeFeedBack") {
			rootCtrl.ctrl.initChargeFeedBackActivity ();
		}
		else if (rootCtrl.name == "DailyCharge") {
			rootCtrl.ctrl.initDailyChargeActivity ();
		}
		else if (rootCtrl.name == "ConsumerFeedBack") {
			rootCtrl.ctrl.initConsumerFeedBackActivity ();
		}
		else if (rootCtrl.name == "Emigrated") {
			rootCtrl.ctrl.initEmigratedActivity ();
		}
		else if (rootCtrl.name == "Holiday") {
			rootCtrl.ctrl.initHolidayActivity ();
		}
		else if (rootCtrl.name == "NewWalfe") {
			rootCtrl.ctrl.initNewWalfeActivity ();
		}
		else if (rootCtrl.name == "LevelAward") {
			rootCtrl.ctrl.initLevelAwardActivity ();
		}
		else if (rootCtrl.name == "VipWalfe") {
			rootCtrl.ctrl.initVipWalfeActivity ();
		}
		else if (rootCtrl.name == "GrowthPlan") {
			rootCtrl.ctrl.initGrowthPlanActivity ();
		}
		else if (rootCtrl.name == "Attendance") {
			rootCtrl.ctrl.initAttendanceActivity ();
		}
	}
}
