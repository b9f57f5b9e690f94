/*
 * Releases the heroes queued on a dungeon, one per call: handleInvoke takes the entry keyed by the
 * table's current count, removes it, inserts that hero into the dungeon and pushes a Game.EmitHero
 * event with a 0.3 delay.
 */
using System.Collections.Generic;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Util;
using UnityEngine;

public class EmitHeroAction : TimingAction 
{
    public GameObject root;
    private DungeonController dungeonCtrl;
    private HeroController heroCtrl;
    public EmitHeroAction()
    {
    }

    public override void execute(IEvent e)
    {
        base.execute(e);
        dungeonCtrl = root.GetComponent<DungeonController>();
    }

    protected override void handleInvoke()
    {
        Dictionary<int, HeroController> emitTable = dungeonCtrl.emitTable;
        if (emitTable.Count == 0 )
        {
            base.handleInvoke();
            return;
        }
        // With keys 1 to 3 present, the hero under key 3 goes first, then 2, then 1.
        heroCtrl = emitTable[emitTable.Count];
        emitTable.Remove(emitTable.Count);
        // 激活武将
        dungeonCtrl.insertRole(heroCtrl);
        GameEvent g = LuaUtil.createGameEvent("Game.EmitHero");
        g.Param.Add("delay", "0.3");
        EventManager.Instance.pushEvent(g, dungeonCtrl.gameObject);
        // 处理下一个
        base.handleInvoke();
    }
}
