/*
 * Scales positive affect values by param[0] for the duration and lets negative values pass. With
 * param[0] of 0.5, a +200 heal becomes +100, and with 0 it is blocked completely.
 */
using UnityEngine;
using FennoDex;
using FennoDex.StateMachine;
using FennoDex.Log;

public class BuffNotBackBloodController : BuffController
{
    private BattleController bc;
    // Use this for initialization
    void Start()
    {
        base.Start();
        type = 25;
        bc = targetCtrl.ctrlRoot as BattleController;
        float lastTime = duration;
        init(0.0f, lastTime);
    }

    public override float modifyAffectValue(IPropertyObject attacker, float affectValue, AttackType attackType)
    {
        if (affectValue > 0)
            return affectValue * param[0];
        return affectValue;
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
}
