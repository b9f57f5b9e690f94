/*
 * In a PVE battle, adds param[0] to the battle's bossLimitTimeAddition for the buff's life and
 * subtracts it again in destroy. Other battle types are not changed.
 */
using UnityEngine;
using FennoDex.Resource;

public class BuffLimitTimeController : BuffController
{


    // Use this for initialization
    void Start()
    {
        base.Start();
        type = 20;
        float lastTime = duration;
        init(0, lastTime);
        float limitTime = param[0];
        if(targetCtrl.ctrlRoot is BattlePVEController){
            BattlePVEController battle = targetCtrl.ctrlRoot as BattlePVEController;
            battle.bossLimitTimeAddition += limitTime;
        }
    }

    public override bool destroy()
    {
        if (base.destroy())
        {
            // param[0] is read again here, so the subtraction matches the addition only if
            // param[0] is unchanged since Start.
            float limitTime = param[0];
            if(targetCtrl.ctrlRoot is BattlePVEController){
                BattlePVEController battle = targetCtrl.ctrlRoot as BattlePVEController;
                battle.bossLimitTimeAddition -= limitTime;
            }
            return true;
        }
        return false;
    }
}
