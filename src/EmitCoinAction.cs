/*
 * Timing action with only an empty constructor and no overrides, so its behaviour is entirely that
 * of TimingAction.
 */
using FennoDex.Action;
using FennoDex.Event;
using UnityEngine;
using FennoDex.UI;
using FennoDex.Resource;
using FennoDex.Util;
using LitJson;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;

public class EmitCoinAction : TimingAction
{
    public EmitCoinAction ()
    {
    }
}
