/*
 * Runs a role or monster to one position and then attacks toward another. execute starts a
 * Game.RunTo toward pos. Update polls the externally assigned moveAction and, once it has
 * finished, pushes Game.AttackTo toward attackPos, forwarding rate when one was given, and then
 * finishes.
 */
using UnityEngine;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex;
using FennoDex.Application;
using com.message.thrift.city;
using com.model.thrift.game;

public class MoveAttackAction : FrameAction
{
    private object roleCtrl;
    private object pos;
    private object attackPos;
    private object rate;
    public AbstractAction moveAction;
    public GameObject roleObject;
    private bool isMonster = false;

    public MoveAttackAction()
    {
    }

     
    public override void execute(IEvent e)
    {
        base.execute(e);
        // When roleCtrl is absent, monsterCtrl is required, and isMonster decides which of the two
        // keys the run and attack events carry.
        bool hasRole = e.Param.TryGetValue("roleCtrl",out roleCtrl);
        if (!hasRole)
        {
            roleCtrl = e.Param["monsterCtrl"];
            isMonster = true;
        }
        // rate is optional; if it stays null, the attack event is sent without it.
        e.Param.TryGetValue("rate", out rate);
        pos = e.Param["pos"];
        attackPos = e.Param["attackPos"];

        GameEvent runEvent = LuaUtil.createGameEvent("Game.RunTo");
        if (isMonster)
        {
            LuaUtil.setGameEventParam(runEvent, "monsterCtrl", roleCtrl);
        }
        else
        {
            LuaUtil.setGameEventParam(runEvent, "roleCtrl", roleCtrl);
        }
        LuaUtil.setGameEventParam(runEvent, "targetPos", pos);

        EventManager.Instance.pushEventAndExcute(runEvent, roleObject);
    }

    private void Update()
    {
        if (Finished || isPaused)
        {
            return;
        }
        // moveAction is dereferenced on every unpaused frame, so it must be assigned before the
        // first Update.
        if (moveAction.Finished)
        {
            GameEvent attackEvent = LuaUtil.createGameEvent("Game.AttackTo");
            if (isMonster)
            {
                LuaUtil.setGameEventParam(attackEvent, "monsterCtrl", roleCtrl);
            }
            else
            {
                LuaUtil.setGameEventParam(attackEvent, "roleCtrl", roleCtrl);
            }
            if (rate != null)
            {
                LuaUtil.setGameEventParam(attackEvent, "rate", rate);
            }
            LuaUtil.setGameEventParam(attackEvent, "targetPos", attackPos);

            EventManager.Instance.pushEvent(attackEvent, roleObject);

            finish();
        }
    }

}
