/*
 * Repeating move action for monsters; execute only defers to the base class, and onFinished picks
 * a random idle duration.
 */
using System;
using UnityEngine;
using FennoDex.Action;
using FennoDex.Event;
using com.model.thrift.game;
using FennoDex.Resource;
using FennoDex.Util;
using LitJson;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;
using FennoDex.Network.Http;

public class MonsterMoveRepeatAction : MoveRepeatAction
{
	public MonsterMoveRepeatAction() 
    {
	}

    public override void execute(IEvent e)
    {
        base.execute(e);
    }

    private void onFinished()
    {
        // Both arguments are ints, so the integer overload runs and the duration is a whole number
        // from 0 to 4, with 5 excluded.
        float time = UnityEngine.Random.Range(0, 5);
        setIdleDuration(time);
    }
}
