/*
 * Buff of type 15 that raises the bubble chance for one job. param[1] is added to
 * bubbleOddsAddition[Param1 - 1] in Start and subtracted after a successful destroy, and that sum
 * feeds the PVE heroAttack roll.
 */
using UnityEngine;

public class BuffBubbleRateController : BuffController
{
    void Start()
    {
        base.Start();
        type = 15;

        init(0, duration);

        int jobType = (int)buffSpec.Param1;        
        float addValue = param[1];
        if (origCtrl.ctrlRoot is BattleController)
        {
            BattleController battleCtrl = targetCtrl.ctrlRoot as BattleController;
            battleCtrl.bubbleOddsAddition[jobType - 1] += addValue;
        }
    }

    public override bool destroy()
    {
        if (base.destroy())
        {
            int jobType = (int)buffSpec.Param1;
            float addValue = param[1];
            if (origCtrl.ctrlRoot is BattleController)
            {
                BattleController battleCtrl = targetCtrl.ctrlRoot as BattleController;
                battleCtrl.bubbleOddsAddition[jobType - 1] -= addValue;
            }
            return true;
        }
        return false;
    }

}
