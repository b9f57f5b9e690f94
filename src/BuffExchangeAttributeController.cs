/*
 * Swaps two curBattle entries on the target for the buff's duration. Start and destroy both call
 * exchangeAttribute with the same Param1 to Param3, so the second swap puts the entries back.
 */
using UnityEngine;
using FennoDex.Resource;
using FennoDex.Log;

public class BuffExchangeAttributeController : BuffController
{


    // Use this for initialization
    void Start()
    {
        base.Start();
        type = 23;
        float lastTime = duration;
        init(0, lastTime);
        int cType = (int)buffSpec.Param1;
        int oneCls = (int)buffSpec.Param2;
        int otherCls = (int)buffSpec.Param3;
        exchangeAttribute(cType,oneCls,otherCls);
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
            int cType = (int)buffSpec.Param1;
            int oneCls = (int)buffSpec.Param2;
            int otherCls = (int)buffSpec.Param3;
            // A swap is its own inverse, so repeating the one from Start restores the order of the
            // two entries.
            exchangeAttribute(cType, oneCls, otherCls);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only type 1 is handled, and any other type is just logged. The class numbers are 1-based:
    /// oneCls 1 and otherCls 3 swap curBattle[0] with curBattle[2].
    /// </summary>
    private void exchangeAttribute(int type,int oneCls,int otherCls){
        float val = 0;
        if(type == 1) {
            val = targetCtrl.curBattle[oneCls-1];
            targetCtrl.curBattle[oneCls-1] = targetCtrl.curBattle[otherCls-1];
            targetCtrl.curBattle[otherCls-1] = val;
        }
        else
            FennoDex.Log.Logger.e("exchangeAttribute not support this type");
    }
}
