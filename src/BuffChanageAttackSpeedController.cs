/*
 * Buff of type 10 that adds Param1 to the target's fixedAttackTime in Start and subtracts it when
 * base.destroy reports success.
 */
using UnityEngine;

using FennoDex.StateMachine;

using com.model.thrift.game;

public class BuffChanageAttackSpeedController : BuffController
{
    BattleController bc;
    float value;
    //读取配置表中的持续回合数
    void Start()
    {
        base.Start();
        type = 10;
        float period = duration;

        init(0, period);

        float addValue = buffSpec.Param1;
        targetCtrl.fixedAttackTime += addValue;
    }

    public override bool destroy()
    {
        if (base.destroy())
        {
            float addValue = buffSpec.Param1;
            targetCtrl.fixedAttackTime -= addValue;
            return true;
        }
        return false;
    }
}
