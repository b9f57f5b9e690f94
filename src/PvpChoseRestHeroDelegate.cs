/*
 * Reverses PvpChoseBattleHero by clearing the in-battle flag and removing the hero from
 * tempArenaList; removing an absent hero leaves the list unchanged.
 */
using UnityEngine;

public class PvpChoseRestHeroDelegate : FennoDex.Delegate.UIDelegate {

    public UIPvpPrepareItemController rootCtrl;
	public void onClick (GameObject obj) {
        rootCtrl.heroCtrl.pvpisBattle = false;
        rootCtrl.adjustCtrl.tempArenaList.Remove(rootCtrl.heroData);
        rootCtrl.adjustCtrl.change(rootCtrl.heroData, true);
	}
}
