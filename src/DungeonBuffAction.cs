/*
 * Picks one visible, fighting dungeon per invocation and shows its buff, cycling through them in
 * Layer order. On each invocation, handleInvoke collects every dungeon in the shared DungeonList
 * whose child transform under the underground root lies inside the camera's vertical band and
 * whose FightState is 1, and pushes that list in a Game.DungeonBuff event with delay 10. execute
 * copies the list from such an event into visibleDunList. The layer field remembers the last
 * buffed layer, so the next invocation moves to the next higher one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Util;
using com.model.thrift.game;
using LitJson;

public class DungeonBuffAction : TimingAction
{
    /// <summary>
    /// Layer of the dungeon whose buff was shown last; 0 means start again from the lowest visible
    /// layer.
    /// </summary>
    private int layer = 0;

    // 底图
    public Transform underGroundTrans;
    // 摄像机
    private Transform cameraTrans;

    public float cameraPosOffset = 160f;
    // 摄像机可视范围高度
    public float cameraViewPortHeight = 689f;

    // 可视的地牢数组 -- 动态变化的
    private List<DDungeon> visibleDunList = new List<DDungeon>();
    // 缓存符合条件的地牢数组
    private List<DDungeon> tempVisibleDunList = new List<DDungeon>();

	private void Start()
	{
        cameraTrans = underGroundTrans.GetComponent<UndergroundController>().CameraTrans;
	}

    /// <summary>
    /// A dungeon counts as visible when its world y lies within half the viewport height of the
    /// camera y plus cameraPosOffset; with camera y 0 and the defaults, the centre is 160 and
    /// visible y runs from -184.5 to 504.5, both bounds included.
    /// </summary>
    private bool isDungeonVisible(Transform dunTrans)
    {
        float y = dunTrans.position.y;
        float cy = cameraTrans.position.y + cameraPosOffset;
        float bottom = cy - 0.5f * cameraViewPortHeight;
        float top = cy + 0.5f * cameraViewPortHeight;
        if (y > top || y < bottom)
        {
            return false;
        }
        return true;
    }

    public override void execute(IEvent e)
    {
        base.execute(e);
        // The event's list is copied into this action's own list, so the later removals and
        // sorting do not touch the list object the event carries.
        if (e.Param.ContainsKey("dunList"))
        {
            List<DDungeon> temp = e.Param["dunList"] as List<DDungeon>;
            visibleDunList.Clear();
            foreach (var item in temp)
            {
                visibleDunList.Add(item);
            }
        }
    }

    protected override void handleInvoke()
    {
        DDungeon dun = null;
        Transform dungeonTrans = null;
        // 获得整个地牢
        List<DDungeon> validDungeonList = FennoDexApplication.Instance.Variables["DungeonList"] as List<DDungeon>;
        int count = validDungeonList.Count;
        tempVisibleDunList.Clear();

        for (int i = 0; i < count; i++)
        {
            dun = validDungeonList[i];
            dungeonTrans = underGroundTrans.FindChild(dun.Layer + "");
            if (dungeonTrans != null)
            {
                bool b = isDungeonVisible(dungeonTrans);
                if (b == true && dun.FightState == 1)
                {
                    tempVisibleDunList.Add(dun);
                }
            }
        }

        GameEvent g = LuaUtil.createGameEvent("Game.DungeonBuff");
        g.Param.Add("dunList", tempVisibleDunList);
        g.Param.Add("delay", 10);
        EventManager.Instance.pushEvent(g, underGroundTrans.gameObject);

		// Drops entries that have left the view or are no longer fighting (FightState other than
		// 1) before the next layer is chosen.
		LuaUtil.RemoveAllFromList<DDungeon>(visibleDunList, delegate(DDungeon data) {
			dungeonTrans = underGroundTrans.FindChild(data.Layer + "");
			bool b = isDungeonVisible(dungeonTrans);
			if (!b || data.FightState != 1){
				return true;
			}
			return false;
		});
        
        // 如果可视范围中没有地牢那么 layer = 0 重新开始排序
        if (visibleDunList.Count == 0)
        {
            layer = 0;
            base.handleInvoke();
            return;
        }

        visibleDunList.Sort(delegate(DDungeon left, DDungeon right) {
            if (left.Layer == right.Layer)
            {
                return 0;
            }
            else if (left.Layer > right.Layer)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        });

        // 如果当前的编号比地牢中最后一个编号还大那么直接设置为第一个
        if (layer >= visibleDunList[visibleDunList.Count - 1].Layer)
        {
            layer = visibleDunList[0].Layer;
        }
        else
        {
            // 设置新的编号
            for (int i = 0; i < visibleDunList.Count; i++)
            {
                dun = visibleDunList[i];
                if (dun.Layer > layer)
                {
                    layer = dun.Layer;
                    break;
                }
            }
        }

        DungeonController ctrl = underGroundTrans.FindChild(layer + "").GetComponent<DungeonController>();
        int rand = UnityEngine.Random.Range(0, 10);
        ctrl.showBuff();

        base.handleInvoke();
    }
}

public class DungeonBuffFinishAction : TimingAction
{
    private HomeHeroController heroCtrl;

    public DungeonBuffFinishAction()
    {
    }

    public override void execute(IEvent e)
    {
        base.execute(e);
        heroCtrl = e.Param["heroCtrl"] as HomeHeroController;
    }

    protected override void handleInvoke()
    {
        heroCtrl.isInDungeonBuff = false;
        base.handleInvoke();
    }
}
