/*
 * Splits damage across heroes of the same job. When a hero takes a negative value and more than
 * one hero with its job is alive, the value is divided by that count, each other living teammate
 * of that job is hit for the share, and the share is returned for the target.
 */
using UnityEngine;
using FennoDex.StateMachine;


/**
* 均分伤害buff
*/
public class BuffShareController : BuffController
{
    // Use this for initialization
    void Start()
    {
        base.Start();
        type = 4;
        float lastTime = duration;
        init(0.0f, lastTime);
    }

    public override float modifyAffectValue(IPropertyObject attacker, float affectValue, AttackType attackType)
    {
        if (affectValue < 0 && targetCtrl is HeroController)
        {
            HeroController hc = targetCtrl as HeroController;
            BattleController bc = hc.ctrlRoot as BattleController;
            int curCareer = hc.spec.Job;
            BattleController bcc = hc.ctrlRoot as BattleController;          
            // For example, -300 damage with 3 heroes of the job alive gives -100 to the target and
            // -100 to each of the other two.
            int num = bcc.getHeroLiveNum(curCareer);
            if (num > 1)
            {
                affectValue /= num;
                foreach (BattleHeroController otherHero in bc.teamTable[curCareer])
                {
                    // The target is skipped here because it receives its share through the return
                    // value.
                    if (otherHero.curBattle[2] > 0 && otherHero != targetCtrl)
                    {
                        otherHero.beHitImpl(attacker, affectValue, false);
                    }
                }
            }
        }
        return affectValue;
    }
}
