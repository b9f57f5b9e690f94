/*
 * Spawns a hero or a monster under a named scene object as one NewbFSM step, and moves the
 * sequence on once it exists. Spawning starts on the first run that passes canBeRun when
 * TriggerType is 0, or when an event matching TriggerType arrives. The interaction mask stays up
 * from enter to exit.
 */
using UnityEngine;
using System.Collections.Generic;
using com.model.bean.game.spec;
using FennoDex.Application;
using com.model.thrift.game;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.StateMachine;
using FennoDex.Resource;


public class NewbInstanceRaAndMonster : NewbStep
{
    private string instancePath;
    private string instancePrefab;
    private string instanceType;
    /// <summary>
    /// Set once the object is spawned; it also keeps processImpl from spawning twice.
    /// </summary>
    private GameObject prefabObj;
    public NewbInstanceRaAndMonster(INewb s, NewbFSM fsm) : base(s, fsm)
	{
        // Param[0] is the kind, matched exactly as "hero" or "Monster"; Param[1] is the parent
        // path for GameObject.Find; Param[2] goes to LuaUtil.initGameObject and is the hero RefId
        // or the monster spec key.
        instanceType = s.Param[0];
        instancePath = s.Param[1];
        instancePrefab = s.Param[2];
	}

    public override void onEnter()
    {
        base.onEnter();
        UIManager.interactionMask.show();
    }

    public override void onExit()
    {
        base.onExit();
        UIManager.interactionMask.hide();
    }

    public override void run()
    {
        base.run();
        if (!canBeRun)
        {
            return;
        }
        if(triggerType == 0)
        {
            processImpl();
        }
        // Checked on every run, so a spawn started by an event ends the step on the next run that
        // passes canBeRun.
        if (prefabObj!=null)
        {
            fsm.executeNextStep(true);
        }
    }

    public override void processEvent(NewbFSM.NewbEvent eve)
    {
        base.processEvent(eve);
        if (triggerType != 0 && triggerType == (int)eve.type)
        {
            processImpl();
        }
        else if(eve.type == NewbFSM.NewbEventType.NET_CLICK_UI)
        {
            fsm.executeNextStep(true);
        }
    }

    private void processImpl()
    {
        // Any other kind spawns nothing, so prefabObj stays null and run never moves on.
        if (prefabObj == null)
        {
            if (instanceType.Equals("hero"))
            {
                // Both kinds take the camera from the Home scene root, whatever the current scene
                // is.
                GameObject roomRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
                HomeController controller = roomRoot.GetComponent<HomeController>();

                Object prefab = ResourceManager.Instance.loadFromBundle("Global", "RoleRoot.prefab");
                prefabObj = Object.Instantiate(prefab) as GameObject;
                GameObject parentObj = GameObject.Find(instancePath);
                LuaUtil.initGameObject(prefabObj, parentObj.transform, instancePrefab);
                HeroController hc = prefabObj.GetComponent<HeroController>();
                DHero heroData = new DHero();
                heroData.RefId = instancePrefab;
                hc.refCameraTrans = controller.cameraTrans;
                hc.setData(heroData);
                // Starts the new hero in its NORMAL state with a map from State.createParam.
                Dictionary<string, object> param = State.createParam();
                hc.pushState("NORMAL", param, true);
            }
            else if (instanceType.Equals("Monster"))
            {
                GameObject roomRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
                HomeController controller = roomRoot.GetComponent<HomeController>();

                Object prefab = ResourceManager.Instance.loadFromBundle("Global", "MonsterRoot.prefab");
                prefabObj = Object.Instantiate(prefab) as GameObject;
                GameObject parentObj = GameObject.Find(instancePath);
                LuaUtil.initGameObject(prefabObj, parentObj.transform, instancePrefab);
                MonsterController mc = prefabObj.GetComponent<MonsterController>();
                IMonster monsterSpec = FennoDexApplication.getSpecItem<IMonster>(instancePrefab);
                mc.refCameraTrans = controller.cameraTrans;
                mc.setData(monsterSpec);
                mc.turnRight();
                Dictionary<string, object> param = State.createParam();
                mc.pushState("NORMAL", param, true);
            }
        }
    }
}
