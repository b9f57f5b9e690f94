/*
 * Adds param[2] to one entry of the target's percent tables for the duration and subtracts the
 * same stored amount in destroy. Param1 chooses the table and Param2 chooses the 1-based index.
 */
using UnityEngine;
using FennoDex.Resource;

public class BuffPropertyPercentController : BuffController
{
    /// <summary>
    /// This holds the amount added in Start, so destroy removes exactly that amount even if param
    /// changes later.
    /// </summary>
    private float value;

    // Use this for initialization
    void Start()
    {
        base.Start();
        type = 6;
        float lastTime = duration;
        init(0.0f, lastTime);
        float cType = buffSpec.Param1;
        int proType = (int)buffSpec.Param2;
        // Converts the 1-based index to 0-based, so Param2 3 affects index 2.
        proType--;
        value = param[2];
        // 1 selects percentBattle, 2 percentElement and 3 percentExtend. 4 selects the single
        // percentNormalExpand and ignores proType. Any other Param1 adds nothing.
        if (cType == 1)
        {
            targetCtrl.percentBattle[proType] += value;
        }
        else if (cType == 2)
        {
            targetCtrl.percentElement[proType] += value;
        }
        else if (cType == 3)
        {
            targetCtrl.percentExtend[proType] += value;
        }
        else if (cType == 4)
        {
            targetCtrl.percentNormalExpand += value;
        }

    }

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
            proType--;
            // The branches mirror Start, so the same table and index get the stored value back.
            if (cType == 1)
            {
                targetCtrl.percentBattle[proType] -= value;
            }
            else if (cType == 2)
            {
                targetCtrl.percentElement[proType] -= value;
            }
            else if (cType == 3)
            {
                targetCtrl.percentExtend[proType] -= value;
            }
            else if (cType == 4)
            {
                targetCtrl.percentNormalExpand -= value;
            }
            return true;
        }
        return false;
    }

}
