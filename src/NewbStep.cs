/*
 * Base state for every NewbFSM step: it keeps the step's spec, waits for the spec's scene, can pan
 * the camera to an anchor over one second, and tests the spec's completion condition. onEnter
 * requests a scene switch when needed. run then finishes entering once the scene matches, moves
 * the camera, and calls NewbFSM.executeNextStep as soon as isNewbStepFinished is true. The derived
 * steps here call base.run first and check canBeRun, so they wait until any pan ends.
 */
using System;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.StateMachine;
using FennoDex.Util;
using UnityEngine;
using FennoDex.UI;
using com.model.thrift.game;

public class NewbStep : State
{
	/// <summary>
	/// Set only once an anchor object is found, so without an anchor onEnterImpl stays repeatable
	/// but does nothing.
	/// </summary>
	private bool hasEnter;
	protected INewb spec;
	protected NewbFSM fsm;
	/// <summary>
	/// Pan length in seconds; speed is distance divided by it.
	/// </summary>
	private static float movingTime = 1f;
	// 开始/需要触屏类型
	protected int triggerType;
	/// <summary>
	/// Only these two trigger values are named; derived steps match other TriggerType values
	/// against NewbEventType numbers.
	/// </summary>
	protected const int TRIGGER_TYPE_0_AFTER_RUN = 0, TRIGGER_TYPE_3_CUSTOM = 3;
	//移动摄像机
	private bool movingCamera;
	private float timer;
	private Vector3 cameraTargetPos;
	private Transform cameraTrans;
	private Vector2 speed;
	/// <summary>
	/// True from the anchor check until the pan ends, which keeps canBeRun false meanwhile.
	/// </summary>
	private bool needMoveCamera;

	public NewbStep(INewb s, NewbFSM fsm)
	{
		spec = s;
		this.fsm = fsm;
		// The name is the Idx so NewbFSM can pop this state by it.
		name = s.Idx.ToString();
        triggerType = s.TriggerType;
	}

	public INewb NewbSpec
	{
		get
		{
			return spec;
		}
	}

    public bool canBeRun
    {
        get
        {
            string curScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
            // The spec scene must start with the current scene name. Example: spec "Home" with
            // current "Home" passes; with current "City" it fails.
            return spec.Scene.StartsWith(curScene) && !needMoveCamera;
        }
    }


    public virtual void processEvent(NewbFSM.NewbEvent eve)
    { }

	public override void onEnter()
	{
		string curScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
		// Outside its scene the step only requests a switch; run finishes entering once the scene
		// matches.
		if (!spec.Scene.StartsWith(curScene))
		{
			GameEvent tempGameEvent = LuaUtil.createGameEvent("Game.SwitchScene");
						LuaUtil.setGameEventParam(tempGameEvent, "sceneName", spec.Scene);
						EventManager.Instance.pushEvent(tempGameEvent, FennoDexApplication.Instance.gameObject);
            return;
		}
		onEnterImpl();
	}

	private void onEnterImpl()
	{
		if (hasEnter)
		{
			return;
		}
		string curScene = FennoDexApplication.Instance.Variables["current_scene"] as string;

		// The string "null" means no camera pan.
		if (!spec.CameraAnchor.Equals("null"))
		{
            // Set before the anchor search, so a missing anchor holds the step with canBeRun false
            // while run retries the search on each call until the anchor appears.
            needMoveCamera = true;
			GameObject curScenceRoot = FennoDexApplication.Instance.Variables[curScene+"Root"] as GameObject;
			GameObject target = GameObject.Find(spec.CameraAnchor);
			if (target != null)
			{
				hasEnter = true;
				movingCamera = true;
				Vector3 pos = target.transform.position;
				SceneController controller = curScenceRoot.GetComponent<SceneController>();
				cameraTrans = controller.cameraTrans;
				// Target in the camera parent's local space, so speed matches localPosition.
				// Example: local x 0 to a target at x 10 with movingTime 1 gives speed.x 10 per
				// second.
				cameraTargetPos = cameraTrans.parent.InverseTransformPoint(pos);
				speed = new Vector2((cameraTargetPos.x - cameraTrans.localPosition.x) / movingTime,
				                    (cameraTargetPos.y - cameraTrans.localPosition.y) / movingTime);
				// "x" pans only horizontally and "y" only vertically, by zeroing the other speed
				// and keeping that coordinate.
				if (spec.CameraAnchorRef.Equals("x"))
				{
					speed.y = 0;
					cameraTargetPos.y = cameraTrans.localPosition.y;
				}
				else if (spec.CameraAnchorRef.Equals("y"))
				{
					speed.x = 0;
					cameraTargetPos.x = cameraTrans.localPosition.x;
				}
			}
		}
	}

	public override void run()
	{
		if (needMoveCamera &&movingCamera)
		{
			// Unscaled time keeps the pan moving even when timeScale is 0.
			cameraTrans.Translate(speed.x * Time.unscaledDeltaTime, speed.y * Time.unscaledDeltaTime, 0);
			timer += Time.unscaledDeltaTime;
			if (timer >= movingTime)
			{
				// After one second the camera snaps to the exact target, removing any overshoot
				// from the last frame, and canBeRun is released.
				cameraTrans.localPosition = new Vector3(cameraTargetPos.x, cameraTargetPos.y, cameraTrans.localPosition.z);
				movingCamera = false;
                needMoveCamera = false;
            }
		}
		string curScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
		// Here the current scene must start with the spec scene, the reverse of the canBeRun
		// check.
		if(curScene.StartsWith(spec.Scene))
		{
			onEnterImpl();
		}
		// Checked on every run, so a condition met during play ends the step without any event.
		if (isNewbStepFinished())
		{
			NewbFSM.instance.executeNextStep(true);
		}

	}

    public override void onExit()
    {
    }

    public bool isNewbStepFinished()
    {
        // Condition 0 never finishes here, so such a step must be ended by its own logic; unknown
        // values also return false. NewbFSM also calls this to skip steps already done.
        switch (spec.Condition)
        {
            case 0 :
                return false;
            case 1 :
                return conditionForPVE(spec);
            case 2 :
                return conditionForBuilding(spec);
            case 3 :
                return conditionForHero(spec);
            case 4:
                return conditionForDungeon(spec);
            case 5:
                return conditionForKing(spec);
                
        }
        return false;
    }

    private bool conditionForPVE(INewb newbInfo)
    {
        // ConditionParam holds numbers as strings; int.Parse throws FormatException on anything
        // else.
        int type = int.Parse(newbInfo.ConditionParam[0]);
        int count = int.Parse(newbInfo.ConditionParam[1]);
        switch (type)
        {
            // Only type 2 is handled: the battle team needs at least count members, so params "2"
            // and "3" need three.
            case 2 :
                DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
                if (profile.BattleTeam != null)
                {
                    int temp = profile.BattleTeam.Count;
                    if (temp >= count)
                    {
                        return true;
                    }
                }
                break;
        }
        return false;
    }

    private bool conditionForBuilding(INewb newbInfo)
    {
        int type = int.Parse(newbInfo.ConditionParam[0]);
        
        DCity sci = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        switch (type)
        {
            case 1 :
                int count = int.Parse(newbInfo.ConditionParam[1]);
                if (sci.BuildingList.Count >= count)
                {
                    return true;
                }
                return false;
            case 2 :
                // Looks up each building id in the BuildingList variable. The first building with
                // this RefId decides, true only if its State matches, so later buildings with that
                // RefId are never checked.
                string refId = newbInfo.ConditionParam[1];
                int state = int.Parse(newbInfo.ConditionParam[2]);
                System.Collections.IList bc = FennoDexApplication.Instance.Variables["BuildingList"] as System.Collections.IList;
                foreach (string item in sci.BuildingList)
                {
                    DBuilding b = LuaUtil.getValueWithIdFromList(bc, "Id_I", item) as DBuilding;
                    if (b.RefId.Equals(refId))
                    {
                        if (b.State == state)
                        {
                            return true;
                        }
                        break;
                    }
                }
                break;
        }
        return false;
    }

    private bool conditionForDungeon(INewb newbInfo)
    {
        string curScene = (string)FennoDexApplication.Instance.Variables["current_scene"];
        // Dungeon conditions read the Home scene's underTable and are false in any other scene.
        if (curScene.Equals("Home"))
        {
            GameObject roomRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
            HomeController homeController = roomRoot.GetComponent<HomeController>();
            // ConditionParam[1] is the underTable index; an empty slot returns false before the
            // count is parsed.
            int pos = int.Parse(newbInfo.ConditionParam[1]);
            DDungeon dd = homeController.underTable[pos].data;
            int type = int.Parse(newbInfo.ConditionParam[0]);
            if (dd == null)
            {
                return false;
            }
            int count = int.Parse(newbInfo.ConditionParam[2]);
            switch (type)
            {
                case 1 :
                    // Type 1 holds once fighting has started or State reaches the count; type 2
                    // counts heroes; type 3 compares FightState with the count.
                    if (dd.FightState > 0 || dd.State >= count)
                    {
                        return true;
                    }
                    break;
                case 2:
                    if (dd.Heros.Count >= count)
                    {
                        return true;
                    }
                    break;
                case 3:
                    if (dd.FightState >= count)
                    {
                        return true;
                    }
                    break;
            }
        }
        return false;
    }

    private bool conditionForKing(INewb newbInfo)
    {
        int type = int.Parse(newbInfo.ConditionParam[0]);
        switch (type)
        {
            case 1 :
                // Type 1 holds once a DKingdom variable exists with a non-empty Name.
                if (FennoDexApplication.Instance.Variables.ContainsKey("DKingdom"))
                {
                    DKingdom dk = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
                    if (dk.Name != null && !dk.Name.Equals(string.Empty))
                    {
                        return true;
                    }
                    return false;
                }
                break;
        }
        return false;
    }
	//条件为获得英雄
	private bool conditionForHero(INewb newbInfo)
	{
		// Only type 3 is handled: the bag's hero list must reach ConditionParam[1].
		int type = int.Parse(newbInfo.ConditionParam[0]);
		int count = int.Parse(newbInfo.ConditionParam[1]);
		switch (type)
		{
		case 3 :
			DBag bag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
			int temp = bag.HeroList.Count;
			if (temp >= count)
			{
				return true;
			}
			break;
		}
		return false;
	}
}
