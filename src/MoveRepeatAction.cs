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
/// Walks a role back and forth between pos1 and pos2 with a random pause at each end. Update waits
/// for moveAction to finish, rolls an idle duration, and counts frame time up to it. It then calls
/// move for the next leg and clears both counters. Nothing here calls finish.
/// </summary>
public class MoveRepeatAction : FrameAction
{
    private object roleCtrl;
    private object pos1;
    private object pos2;
    public AbstractAction moveAction;
    public GameObject roleObject;
    private float timer;
    private float duration;
    private bool forward=true;

    public MoveRepeatAction()
    {
    }

     
    public override void execute(IEvent e)
    {
        roleCtrl = e.Param["roleCtrl"];
        pos1 = e.Param["pos1"];
        pos2 = e.Param["pos2"];
        base.execute(e);
    }

    /// <summary>
    /// forward starts true, so the first leg heads to pos2 and the next one goes back to pos1.
    /// </summary>
    public void move()
    {
        if (forward)
        {
            GameEvent runEvent = LuaUtil.createGameEvent("Game.MoveTo");
            LuaUtil.setGameEventParam(runEvent, "roleCtrl", roleCtrl);
            LuaUtil.setGameEventParam(runEvent, "targetPos", pos2);

            EventManager.Instance.pushEvent(runEvent, roleObject);
            forward = false;
        }
        else
        {
            GameEvent runEvent = LuaUtil.createGameEvent("Game.MoveTo");
            LuaUtil.setGameEventParam(runEvent, "roleCtrl", roleCtrl);
            LuaUtil.setGameEventParam(runEvent, "targetPos", pos1);

            EventManager.Instance.pushEvent(runEvent, roleObject);
            forward = true;
        }
    }

    public void setIdleDuration(float d)
    {
        duration = d;
    }

	// Update is called once per frame
	void Update () {
        if (Finished || isPaused)
        {
            return;
        }
        if (moveAction.Finished)
        {
            if (duration == 0)
            {
                // The pause is a random 0 to 5 seconds; for example, a roll of 0.4 gives 2
                // seconds. A roll of exactly 0 leaves duration at 0, so it rolls again on the next
                // frame.
                float ran = UnityEngine.Random.Range(0.0f, 1.0f);
                float d = ran * 5;
                setIdleDuration(d);
            }
            else {
                timer += Time.deltaTime;
                if (timer >= duration)
                {
                    move();
                    timer = 0;
                    duration = 0;
                }
            }
        }
	}
}
