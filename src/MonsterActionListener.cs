/*
 * Pops a monster's MOVE state when its Game.MoveTo action finishes; every other finished event is
 * ignored.
 */
using System;

using UnityEngine;

using FennoDex.Action;
using FennoDex.StateMachine;
using FennoDex.Util;

public class MonsterActionListener : ActionListener
{
    public MonsterActionListener()
        : base()
    {

    }

    public override void onActionFinished(string eventName)
    {
        // The controller is looked up on each call rather than cached.
        MonsterController monsterCtrl = this.gameObject.GetComponent<MonsterController>();
        State curState = monsterCtrl.getCurState();
        // --- HOME ---
        if (eventName.Equals("Game.MoveTo"))
        {
            monsterCtrl.popState("MOVE");
        }
    }
}
