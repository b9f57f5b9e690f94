/*
 * Makes the target invincible for the duration. Every negative affect value is turned into 0, and
 * a status text is shown on part ae-7 unless TextEffect[0] is "null". Zero and positive values
 * pass through unchanged.
 */
using System;
using UnityEngine;
using FennoDex;
using FennoDex.StateMachine;
using FennoDex.Log;

/**
* 规定时间内无敌效果(持续类)
*/
public class BuffInvincibleController : BuffController
{
    // Use this for initialization
    void Start()
    {
        base.Start();
        type = 9;
        float lastTime = duration;
        init(0.0f, lastTime);
    }

    public override float modifyAffectValue(IPropertyObject attacker, float affectValue, AttackType attackType)
    {
        // Only negative values are blocked, so healing still reaches the target.
        if (affectValue < 0)
        {
            if(!buffSpec.TextEffect[0].Equals("null")){
                 GameObject obj = FennoDex.Cache.CacheManager.loadGameObject("e-zhuangtai", "e-zhuangtai");
                FennoDex.Util.LuaUtil.initGameObject(obj, targetCtrl.avatorCtrl.getComponent("ae-7").transform, "e-zhuangtai");
                BattleStateTextController stateCtrl = obj.GetComponent<BattleStateTextController>();
                stateCtrl.init(buffSpec.TextEffect[0], buffSpec.TextEffect[1]);
            }            
            return 0;
        }
        return affectValue;
    }
}
