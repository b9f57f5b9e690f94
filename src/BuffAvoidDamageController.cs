/*
 * Buff of type 18 that cancels incoming damage from hero attackers that pass a job filter (Param1)
 * and an attack type filter (Param2), showing a status text when it does.
 */
using UnityEngine;

using FennoDex.Cache;
using FennoDex.Util;

public class BuffAvoidDamageController : BuffController
{
    int jobType;
    int attackType;

    void Start()
    {
        base.Start();
        type = 18;
        float period = duration;

        jobType = (int)buffSpec.Param1;
        attackType = (int)buffSpec.Param2;
        init(0, period);
    }

    /// <summary>
    /// Only negative values from a HeroController attacker count. jobType 0 matches any attacker, 1
    /// only job 1 heroes, and 2 job 2 or 3 heroes. Then this.attackType 0 matches every AttackType;
    /// otherwise it must equal the enum's int value. The parameter has the same name as the field,
    /// hence this.attackType.
    /// </summary>
    public override float modifyAffectValue(IPropertyObject attacker, float affectValue, AttackType attackType)
    {
        bool avoid = false;
        if (affectValue < 0 && attacker is HeroController)
        {
            HeroController ctrl = attacker as HeroController;
            if (jobType == 0)
            {
                if (this.attackType == 0 || this.attackType == (int)attackType)
                {
                    avoid = true;
                    affectValue = 0;
                }
            }
            else if (jobType == 1)
            {
                if (ctrl.spec.Job == 1)
                {
                    if (this.attackType == 0 || this.attackType == (int)attackType)
                    {
                        avoid = true;
                        affectValue = 0;
                    }
                }
            }
            else if (jobType == 2)
            {
                if (ctrl.spec.Job == 2 || ctrl.spec.Job == 3)
                {
                    if (this.attackType == 0 || this.attackType == (int)attackType)
                    {
                        avoid = true;
                        affectValue = 0;
                    }
                }
            }
        }

        // The text is skipped when TextEffect[0] is the literal "null". Otherwise TextEffect[0]
        // names the sprite and TextEffect[1] the animation, shown at the target's "ae-7" slot.
        if (avoid && !buffSpec.TextEffect[0].Equals("null"))
        {
            GameObject textObj = CacheManager.loadGameObject("e-zhuangtai", "e-zhuangtai");
            LuaUtil.initGameObject(textObj, targetCtrl.avatorCtrl.getComponent("ae-7").transform, "e-zhuangtai");

            BattleStateTextController textControler = textObj.GetComponent<BattleStateTextController>();
            textControler.init(buffSpec.TextEffect[0], buffSpec.TextEffect[1]);
        }
        return affectValue;
    }
}
