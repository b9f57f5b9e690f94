/*
 * Turns negative affect values into positive ones of the same size for the duration, so -80
 * becomes +80. Zero and positive values are left as they are.
 */
using UnityEngine;
using FennoDex;
using FennoDex.StateMachine;
using FennoDex.Log;

public class BuffWithBossAttToRecoveryHpController : BuffController
{
    private BattleController bc;
    // Use this for initialization
    void Start()
    {
        base.Start();
        type = 26;
        float lastTime = duration;
        init(0.0f, lastTime);
    }

    public override float modifyAffectValue(IPropertyObject attacker, float affectValue, AttackType attackType)
    {
        if (affectValue < 0)
            return (-1) * affectValue;
        return affectValue;
    }
}
