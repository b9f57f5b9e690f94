/*
 * Applies a timed stun. Start calls init with a zero rate over duration. If the target is alive
 * and not in DIE, Start interrupts a monster's skill through the PVE root and pushes the DIZZINESS
 * state. destroy pops that state again.
 */
using System.Collections.Generic;
using UnityEngine;
using FennoDex.StateMachine;
using FennoDex.Resource;


public class BuffDizzinessController : BuffController
{

    // Use this for initialization
    void Start()
    {
        base.Start();
        type = 1;
        float lastTime = duration;
        init(0.0f, lastTime);
        if (targetCtrl.curBattle[2] > 0 && !targetCtrl.getCurStateName().Equals("DIE"))
        {
            if (targetCtrl is BattleMonsterController)
            {
                BattlePVEController monsterCrl = targetCtrl.ctrlRoot as BattlePVEController;
                monsterCrl.interruptMonsterSkill();
            }
            Dictionary<string, object> dizzinessParam = State.createParam();
            targetCtrl.pushState("DIZZINESS", dizzinessParam, true);
        }
    }

    protected override void handleTime()
    {
        // Once the target is gone, timing stops here instead of running the base countdown.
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
            // This pops the state that Start pushed. It runs only when base.destroy returns true.
            targetCtrl.popState("DIZZINESS");
            return true;
        }
        return false;
    }

}
