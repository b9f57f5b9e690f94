/*
 * Moves a hero into the battle lineup being adjusted: it marks the hero as in battle, shows its
 * check mark and adds it to the temporary arena list.
 */
using UnityEngine;

public class PvpChoseBattleHero : FennoDex.Delegate.UIDelegate {

    public UIPvpPrepareItemController rootCtrl;
	public void onClick (GameObject obj) {

        if (rootCtrl.heroCtrl == null)
        {
            return;
        }
        // Skipping heroes already in battle keeps the same hero from being added to tempArenaList
        // twice.
        if (rootCtrl.heroCtrl.pvpisBattle)
        {
            return;
        }

        if (rootCtrl.heroData == null)
        {
            return;
        }
        rootCtrl.heroCtrl.pvpisBattle = true;
        rootCtrl.gou.SetActive(true);
        rootCtrl.adjustCtrl.tempArenaList.Add(rootCtrl.heroData);
        rootCtrl.adjustCtrl.change(rootCtrl.heroData, false);

	}
}
