/*
 * Adds param[2] to percentExtend on the target, but only in a PVE battle whose elementType equals
 * Param1. The addition lasts for the duration. destroy makes the same checks again before
 * subtracting, then removes the effect object and this GameObject and notifies the target.
 */
using UnityEngine;
using FennoDex.Resource;
using FennoDex.Log;
using FennoDex.Cache;

public class BuffExtendPropertyPercentByPVEController : BuffController
{


    // Use this for initialization
    void Start()
    {
        base.Start();
        type = 12;
        init(0, duration);
        int pveElement = (int)buffSpec.Param1;
        int cType = (int)buffSpec.Param2;
        // A Param2 of 0 turns the bonus off. Otherwise Param2 is 1-based, so Param2 2 changes
        // percentExtend[1].
        if(cType != 0){
            float val = param[2];
            if(targetCtrl.ctrlRoot is BattlePVEController){
                BattlePVEController battle = targetCtrl.ctrlRoot as BattlePVEController;
                if(battle.elementType == pveElement){
                    targetCtrl.percentExtend[cType-1] += val;
                }
            }
        }
    }


    public override bool destroy()
    {
        if (base.destroy())
        {
            int pveElement = (int)buffSpec.Param1;
            int cType = (int)buffSpec.Param2;
            if(cType != 0){
                float val = param[2];
                // The same root and element checks as in Start decide whether to subtract, so the
                // subtraction happens only where the addition did.
                if(targetCtrl.ctrlRoot is BattlePVEController){
                    BattlePVEController battle = targetCtrl.ctrlRoot as BattlePVEController;
                    if(battle.elementType == pveElement){
                        targetCtrl.percentExtend[cType-1] -= val;
                    }
                }
            }
            if (obj != null)
                Object.Destroy(obj);
            Object.Destroy(gameObject);
            targetCtrl.onRemoveBuff(id);
            return true;
        }
        return false;
    }
}
