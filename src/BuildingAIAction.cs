/*
 * Gives every building of a city one AI frame per invocation, then queues another Game.BuildingAI
 * event with the same city controller and a delay of "3", so each run schedules the next.
 */
using UnityEngine;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Util;

public class BuildingAIAction :TimingAction {

    private HomeController cityCtrl;

    public BuildingAIAction()
    {
    }

     
    public override void execute(IEvent e)
    {
        base.execute(e);
        object ctrl = null;
        // Without a cityCtrl parameter the field keeps its previous value, and the building loop
        // is skipped.
        bool findCity = e.Param.TryGetValue("cityCtrl", out ctrl);
        if (findCity)
        {
            cityCtrl = (HomeController)ctrl;
        }
    }

    protected override void handleInvoke()
    {
        if (cityCtrl != null)
        {
            foreach (System.Collections.Generic.KeyValuePair<int, BuildingController> pair in cityCtrl.buildingTable)
            {
                BuildingController bc = pair.Value;
                bc.onAIFrame();
            }
        }

        GameEvent aiEvent = LuaUtil.createGameEvent("Game.BuildingAI");
        aiEvent.Param.Add("cityCtrl", cityCtrl);
        aiEvent.Param.Add("delay", "3");
        EventManager.Instance.pushEvent(aiEvent, cityCtrl.gameObject);
        base.handleInvoke();
    }
}
