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

/// <summary>
/// Moves a hero to a target and destroys its object on arrival, optionally after a jump. With jump
/// set, execute plays the shengli animation and starts a Game.JumpTiming with a 0.85 delay, and
/// Update starts the movement once jumpAction finishes; otherwise movement starts in execute. The
/// run flag picks Game.RunTo plus run smoke or Game.MoveTo, and the matching runAction or
/// moveAction signals arrival.
/// </summary>
public class MoveDisappearAction : FrameAction
{
    private object roleCtrl;
    public AbstractAction moveAction;
    public AbstractAction runAction;
    public AbstractAction jumpAction;
    public GameObject roleObject;
    private object pos;
    private bool isRun;
    private bool isJump;
    private bool hasMove;
    private HeroController heroCtrl;

    public MoveDisappearAction()
    {
    }

     
    public override void execute(IEvent e)
    {
        base.execute(e);
        roleCtrl = e.Param["roleCtrl"];
        pos = e.Param["targetPos"];
        // run is required and must be a bool; jump is optional and leaves isJump false when it is
        // missing.
        isRun = (bool)e.Param["run"];
        object ij = null;
        if (e.Param.TryGetValue("jump", out ij))
        {
            isJump = (bool)e.Param["jump"];
        }
        heroCtrl = roleCtrl as HeroController;
        if (isJump)
        {
            heroCtrl.setBaseAnimation("shengli", 1.0f);
            GameEvent jumpEvent = LuaUtil.createGameEvent("Game.JumpTiming");
            jumpEvent.Param.Add("delay", 0.85f);

            EventManager.Instance.pushEventAndExcute(jumpEvent, roleObject);
        }
        else
        {
            startMove();
        }
    }

    private void startMove()
    {
        if (isRun)
        {
            GameEvent runEvent = LuaUtil.createGameEvent("Game.RunTo");
            LuaUtil.setGameEventParam(runEvent, "roleCtrl", roleCtrl);
            LuaUtil.setGameEventParam(runEvent, "targetPos", pos);

            EventManager.Instance.pushEventAndExcute(runEvent, roleObject);
            heroCtrl.playRunSmoke();
        }
        else {
            GameEvent moveEvent = LuaUtil.createGameEvent("Game.MoveTo");
            LuaUtil.setGameEventParam(moveEvent, "roleCtrl", roleCtrl);
            LuaUtil.setGameEventParam(moveEvent, "targetPos", pos);

            EventManager.Instance.pushEventAndExcute(moveEvent, roleObject);
        }
        // hasMove switches Update from waiting on the jump to watching for arrival, and keeps
        // startMove from running twice.
        hasMove = true;
    }


	// Update is called once per frame
	void Update () {
        if (Finished || isPaused)
        {
            return;
        }
        if (hasMove) {
            if (isRun)
            {
                if(runAction.Finished){
                    heroCtrl.disAppearFinish();
                    DestroyImmediate(roleObject);
                    finish();
                }
            }
            else {
                if (moveAction.Finished)
                {
                    heroCtrl.disAppearFinish();
                    DestroyImmediate(roleObject);
                    finish();
                }
            }
        }
        // jumpAction is read on every unpaused frame even when no jump was requested, so it must
        // be assigned; after finish in the same frame hasMove is already true, so movement is not
        // restarted.
        if(jumpAction.Finished&&!hasMove){
            startMove();
        }
	}
}
