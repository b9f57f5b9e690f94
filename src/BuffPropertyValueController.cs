/*
 * Adds a fixed param[2] to one entry of the target's fixed tables while the buff lasts. destroy
 * removes the stored value from the same entry, which Param1 and Param2 select.
 */
using UnityEngine;
using FennoDex.Resource;

/**
* 固定增加属性
*/
public class BuffPropertyValueController : BuffController
{
    private BattleController bc;
    /// <summary>
    /// Kept from Start so that destroy subtracts the same amount that was added.
    /// </summary>
    private float value;

    // Use this for initialization
    void Start()
    {
        base.Start();
        type = 5;
        float lastTime = duration;
        init(0.0f, lastTime);
        float cType = buffSpec.Param1;
        int proType = (int)buffSpec.Param2;
        // Param2 is 1-based, so Param2 1 means index 0.
        proType--;
        value = param[2];
        // 1 selects fixedBattle, 2 fixedElement and 3 fixedExtend. 4 selects the scalar
        // fixedNormalExpand, where proType plays no part. Any other Param1 changes nothing.
        if (cType == 1)
        {
            targetCtrl.fixedBattle[proType] += value;
        }
        else if (cType == 2)
        {
            targetCtrl.fixedElement[proType] += value;
        }
        else if (cType == 3)
        {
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
            proType--;
            // The branches follow Start, so the bonus comes off the same table and index.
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
