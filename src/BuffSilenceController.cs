/*
 * Silences monster targets for the duration by setting isScilence and clearing it in destroy. A
 * BattleMonsterController also has its current skill interrupted through the PVE root. For any
 * other target the buff only runs its timer.
 */
using UnityEngine;
using FennoDex;
using FennoDex.StateMachine;
using FennoDex.Log;

public class BuffSilenceController : BuffController
{
    private BattleController bc;
    // Use this for initialization
    void Start()
    {
        base.Start();
        type = 22;
        bc = targetCtrl.ctrlRoot as BattleController;
        float lastTime = duration;
        init(0.0f, lastTime);
        if(targetCtrl is MonsterController){
            MonsterController controller = (MonsterController)targetCtrl;
            controller.isScilence = true;
            if (targetCtrl is BattleMonsterController)
            {
                BattlePVEController monsterCrl = targetCtrl.ctrlRoot as BattlePVEController;
                monsterCrl.interruptMonsterSkill();
            }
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
           // The flag is cleared only for monster targets, which are the ones Start set it on.
           if(targetCtrl is MonsterController){
                MonsterController controller = (MonsterController)targetCtrl;
                controller.isScilence = false;
            }
            return true;
        }
        return false;
    }
}
