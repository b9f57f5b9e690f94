/*
 * Opens the lineup adjustment screen ("UIPvpzhenrong-3") after clearing the heroes displayed in
 * the current preparation screen. Which slots are cleared depends on the component found on
 * uiRoot. The player's own preparation controller has one anchor to clear. Otherwise both anchors
 * of the enemy preparation controller are cleared.
 */
using FennoDex.Event;
using FennoDex.Delegate;
using FennoDex.Application;
using UnityEngine;

using FennoDex.Util;

public class OpenAdjustDelegate : UIDelegate
{
    public GameObject uiRoot;

	public void onClick (GameObject obj) {
        UIPvpPrepareController preCtrl = uiRoot.GetComponent<UIPvpPrepareController>();
        if (preCtrl != null)
        {
            for (int i = 0; i < preCtrl.anchor.childCount; i++)
            {

                // Each slot under the anchor must have a first child carrying the item controller,
                // or this line fails.
                UIPvpPrepareItemController item = preCtrl.anchor.GetChild(i).GetChild(0).GetComponent<UIPvpPrepareItemController>();
                item.destoryHero();
            }
        }
        else
        {
            // There is no null check here, so uiRoot must carry one of the two controllers.
            UIPvpEnemyPrepareController enemyCtrl = uiRoot.GetComponent<UIPvpEnemyPrepareController>();
            for (int i = 0; i < enemyCtrl.anchor1.childCount; i++)
            {

                UIPvpPrepareItemController item = enemyCtrl.anchor1.GetChild(i).GetChild(0).GetComponent<UIPvpPrepareItemController>();
                item.destoryHero();
            }

            for (int i = 0; i < enemyCtrl.anchor2.childCount; i++)
            {

                UIPvpPrepareItemController item = enemyCtrl.anchor2.GetChild(i).GetChild(0).GetComponent<UIPvpPrepareItemController>();
                item.destoryHero();
            }
        }

        GameObject go = FennoDexApplication.Instance.Variables["PvpSceneRoot"] as GameObject;
        GameEvent e = LuaUtil.createGameEvent("Game.PopUI");
        e.Param.Add("uiName", "UIPvpzhenrong-3");
        e.Param.Add("bundleName", "PvpScene");
        EventManager.Instance.pushEvent(e, go);  
	}
}
