/*
 * Handles finished actions on a battle hero: a finished move or run pops the matching state from
 * the hero's controller, and an idle timing that ends while the hero is in the DIE state makes the
 * hero dead.
 */
using System;

using UnityEngine;

using FennoDex.Action;
using FennoDex.StateMachine;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Resource;

public class BattleHeroActionListener : ActionListener
{
    private BattleHeroController heroCtrl;
    private BattleController ctrlRoot;

    public BattleHeroActionListener()
        : base()
    {

    }

    /// <summary>
    /// The hero controller and its root battle controller are looked up on the first call and
    /// cached in the fields, so later calls skip the component search.
    /// </summary>
    public override void onActionFinished(string eventName)
    {
        if (heroCtrl == null)
        {
            heroCtrl = this.gameObject.GetComponent<BattleHeroController>();
        }

        if (ctrlRoot == null)
        {
            ctrlRoot = heroCtrl.ctrlRoot as BattleController;
        }
        State curState = heroCtrl.getCurState();

        if (eventName.Equals("Game.MoveTo"))
        {

            heroCtrl.popState("MOVE");

        } else if (eventName.Equals("Game.RunTo"))
        {

            heroCtrl.popState("RUN");

        } else if (eventName.Equals("Game.IdleTiming") && curState.name.Equals("DIE"))
        {

            heroCtrl.dead();

        }
    }
}
