/*
 * While the buff lasts, each onHit changes battle property Param2 by param[2] through
 * modifyBattleProperty. This happens only when the target's battleProperty at Param2-1 is not
 * zero.
 */
using UnityEngine;

public class BuffRecoveryController : BuffController
{
    // Use this for initialization
    void Start()
    {
        base.Start();
        type = 3;
        float lastTime = duration;
        init(0.0f, lastTime);
    }

    public override void onHit(RoleController target)
    {
        if (targetCtrl.battleProperty[(int)buffSpec.Param2 - 1] != 0)
        {
            targetCtrl.modifyBattleProperty((int)buffSpec.Param2, param[2],false);
        }
    }
}
