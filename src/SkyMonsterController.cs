/*
 * Loads a monster's avatar the first time onReload runs and forwards animation events to the
 * monster's current state. onReload sets the appearance from the spec type, copies the stored
 * animation, rate, layer and facing onto the avatar, and always marks the monster as Loaded.
 */
using System;
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Cache;
using FennoDex.StateMachine;
using LitJson;
using UnityEngine;

public class SkyMonsterController : MonsterController
{
    protected override void onReload()
    {
        // The avatar is created only once; later reloads just set Loaded again.
        if (avator == null)
        {
            avator = CacheManager.loadGameObject("Global", spec.Type);
            avatorCtrl = avator.GetComponent<RoleAvatorController>();


            if(spec == null)
            {
                avatorCtrl.updateMonsterAvator(1,2);
            }else
            {
                // The number after the first "-" in the type selects the appearance, so
                // "monster-12" gives 12. Without a "-", IndexOf returns -1 and the whole type is
                // parsed.
                string type = spec.Type;
                int index = type.IndexOf("-");
                type = type.Substring(index + 1);

                avatorCtrl.updateMonsterAvator((int.Parse(type)), spec.Idx);
            }
            avatorCtrl.baseAnimation = baseAnimation;
            avatorCtrl.rate = rate;
            LuaUtil.initGameObject(avator, transform, spec.Type);
            avatorCtrl.exchangeLayer(avator, gameObject.layer);
            avatorCtrl.animationCallback = handleAnimationEvent;
            animationObj = avatorCtrl.getAnimationObject();
           
            // Facing that was stored while no avatar existed is applied here, after animationObj
            // is set.
            if (isRight)
            {
                avatorCtrl.turnRightImpl();
            }
            else
            {
                avatorCtrl.turnLeftImpl();
            }
        }
        Loaded = true;
    }

    void handleAnimationEvent(string eve)
    {
        // Events are dropped when the current state is not a MonsterState.
        MonsterState state = (this.fsm.getCurState() as MonsterState);
        if (state != null)
        {
            state.handleAnimationEvent(eve);
        }
    }


}
