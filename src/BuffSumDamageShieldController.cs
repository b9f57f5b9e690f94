/*
 * Acts as a shield. Negative values are absorbed and added up in damage until the total reaches
 * param[0] in size. The hit that breaks the shield destroys the buff and passes on only the part
 * beyond the capacity.
 */
using System;
using UnityEngine;
using FennoDex;
using FennoDex.StateMachine;
using FennoDex.Log;
using FennoDex.Resource;
using FennoDex.Cache;

public class BuffSumDamageShieldController : BuffController
{
    private float sumDamage;
    private float damage;

    // Use this for initialization
    void Start()
    {
        base.Start();
        type = 8;
        float lastTime = duration;
        sumDamage = param[0];
        init(0.0f, lastTime);
    }

    public override float modifyAffectValue(IPropertyObject attacker, float affectValue, AttackType attackType)
    {
        if (affectValue < 0)
        {
            // damage only ever grows more negative, and it builds up across hits for the buff's
            // whole life.
            damage += affectValue;
            if (Mathf.Abs(damage) >= Mathf.Abs(sumDamage))
            {
                destroy();
                // With a capacity of 100 and -70 absorbed so far, a -50 hit makes the total -120.
                // The shield then breaks and returns -120 + 100 = -20.
                return damage + sumDamage;
            }
            else
            {
                // An absorbed hit shows the status text on ae-7 unless TextEffect[0] is "null".
                if(!buffSpec.TextEffect[0].Equals("null")){
                    GameObject obj = FennoDex.Cache.CacheManager.loadGameObject("e-zhuangtai", "e-zhuangtai");
                    FennoDex.Util.LuaUtil.initGameObject(obj, targetCtrl.avatorCtrl.getComponent("ae-7").transform, "e-zhuangtai");
                    BattleStateTextController stateCtrl = obj.GetComponent<BattleStateTextController>();
                    stateCtrl.init(buffSpec.TextEffect[0], buffSpec.TextEffect[1]);
                }
                return 0;
            }
        }
        return affectValue;
    }
}
