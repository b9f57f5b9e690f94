/*
 * Builds the sweep result list one row per second. init stores the awards, keyed 1..N, and
 * schedules addSweepItem through LuaUtil.timingCallBack. Each call adds one row to the grid,
 * repositions it and schedules itself again until N+2 rows exist. Rows 1..N show each battle's
 * award, row N+1 is the finish row, and row N+2 is the extra award.
 */
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Util;
using com.model.bean.game.spec;
using FennoDex.Application;

public class UICombatSweepController : UIController {

    public GameObject sweepItem;
    public GameObject finishSweepItem;
    public GameObject extraAward;

    public Transform gridTrans;
    public Transform actionAnchor;

    public FennoDex.Action.ActionProcessor processor;

    private Dictionary<int, Dictionary<string, object>> awardList;
    /// <summary>
    /// Next row to add, starting at 1. awardList is indexed by this value, so its keys must run
    /// 1..N.
    /// </summary>
    private int index = 1;

    public override void init(object param) {
        awardList = param as Dictionary<int, Dictionary<string, object>>;

        LuaUtil.timingCallBack(processor, actionAnchor, 1, "Game.addSweepItem", addSweepItem);
    }

    private void addSweepItem() {
        if (index <= awardList.Count) {
            GameObject go = Instantiate(sweepItem) as GameObject;

            LuaUtil.initGameObject(go, gridTrans, index.ToString());

            UICombatSweepItemController ctrl = go.GetComponent<UICombatSweepItemController>();
            ctrl.index = index;
            ctrl.InitItem(awardList[index]);
        } else if (index == awardList.Count + 1) {
            GameObject go = Instantiate(finishSweepItem) as GameObject;
            LuaUtil.initGameObject(go, gridTrans, index.ToString());
        } else if (index == awardList.Count + 2) {
            GameObject go = Instantiate(extraAward) as GameObject;
            LuaUtil.initGameObject(go, gridTrans, index.ToString());
        }
        gridTrans.GetComponent<UIGrid>().Reposition();

        index++;

        // Example: 3 awards give five calls, for index 1 to 5, then scheduling stops.
        if (index <= awardList.Count + 2) {
            LuaUtil.timingCallBack(processor, actionAnchor, 1, "Game.addSweepItem", addSweepItem);
        }
    }

    public void popUI() {
        FennoDex.UI.UIManager.Instance.popUI();
    }
}
