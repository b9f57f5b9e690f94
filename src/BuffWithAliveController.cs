/*
 * Adds param[2] times the teamList count to one entry of the target's fixed tables for the
 * duration. Param1 chooses the table and Param2 the 1-based index. destroy subtracts the amount
 * stored in appliedValue from the same entry.
 */
using UnityEngine;
using FennoDex.Resource;

public class BuffWithAliveController : BuffController
{
    private BattleController bc;
    private float appliedValue;

    // Use this for initialization
    void Start()
    {
        base.Start();
        type = 21;
        bc = targetCtrl.ctrlRoot as BattleController;
        float lastTime = duration;
        init(0, lastTime);
        // This counts every entry in teamList when Start runs. With 4 entries and param[2] 5, the
        // bonus is 20.
        int num = bc.teamList.Count;
        float cType = buffSpec.Param1;
        int proType = (int)buffSpec.Param2;
        proType--;
        float value = param[2] * num;
        appliedValue = value;
        // 1 selects fixedBattle, 2 fixedElement and 3 fixedExtend. 4 selects the scalar
        // fixedNormalExpand. Any other value changes nothing, yet appliedValue is still recorded.
        if(cType == 1)
        {
            targetCtrl.fixedBattle[proType] += value;
        }
        else if(cType == 2){
            targetCtrl.fixedElement[proType] += value;
        }
        else if(cType == 3){
            targetCtrl.fixedExtend[proType] += value;
        }
        else if(cType == 4){
            targetCtrl.fixedNormalExpand += value;
        }
    }

    /// <summary>
    /// Once the target is gone, timing stops here instead of running the base countdown.
    /// </summary>
    protected override void handleTime()
    {
        if (targetCtrl == null)
        {
            return;
        }
        base.handleTime();
    }

    public override bool destroy()
    {
        if (base.destroy())
        {
            float cType = buffSpec.Param1;
            int proType = (int)buffSpec.Param2;
            // The amount added in Start is removed here, so a change in teamList size since
            // Start does not alter it. For example, 3 members times 10 adds 30, and 30 is
            // removed even if only 2 members remain.
            proType--;
            float value = appliedValue;
            if (cType == 1)
            {
                targetCtrl.fixedBattle[proType] -= value;
            }
            else if (cType == 2)
            {
                targetCtrl.fixedElement[proType] -= value;
            }
            else if (cType == 3)
            {
                targetCtrl.fixedExtend[proType] -= value;
            }
            else if (cType == 4)
            {
                targetCtrl.fixedNormalExpand -= value;
            }
            return true;
        }
        return false;
    }
}
