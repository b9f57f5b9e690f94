/*
 * When its timing elapses, hides the buff on the DungeonController passed in the event's ctrl
 * parameter, then calls the base handler.
 */
using UnityEngine;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using com.model.thrift.game;
using LitJson;

public class DungeonHideBuffAction : TimingAction
{
    private DungeonController dunCtrl;

    public DungeonHideBuffAction()
    {
    }

    public override void execute(IEvent e)
    {
        base.execute(e);
        dunCtrl = e.Param["ctrl"] as DungeonController;
    }

    protected override void handleInvoke()
    {
        dunCtrl.hideBuff();
        base.handleInvoke();
    }
}
