/*
 * An empty `FrameAction` subclass with no behaviour of its own.
 */
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Cache;
using FennoDex.Util;

public class DungeonBattleTimeAction : FrameAction 
{

}
