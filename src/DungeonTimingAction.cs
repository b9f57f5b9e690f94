/*
 * Counts down to a dungeon's open time every frame while its state is 2. It updates the time text,
 * a progress bar and the `zuanshi` count, and calls `onTimingFinish` once the open time passes or
 * the state changes. The total duration comes from an `IDungeonTime` spec looked up once from the
 * dungeon's `RefId`.
 */
using System;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Util;
using UnityEngine;
using LitJson;
using com.model.bean.game.spec;


public class DungeonTimingAction : FrameAction 
{
    public TextMesh text{get;set;}
    public tk2dUIProgressBar progressbar{get;set;}
    public TextMesh zuanshi{get;set;}
	
	public GameObject dungeonObject;
	
	protected DungeonController dungeonCtrl;

    private IDungeonTime timeSpec;

    void Update()
    {
        if (Finished || isPaused)
        {
            return;
        }
        
        if (dungeonCtrl == null)
        {
			// Fetched on the first unpaused frame and cached after that.
			dungeonCtrl = dungeonObject.GetComponent<DungeonController>();
        }
        
        com.model.thrift.game.DDungeon data = dungeonCtrl.data;
        if (data.State == 2)
        {
            if (data.Opentime <= FennoDexApplication.Instance.getGlobalTime())
            {
                onTimingFinish();
            }
            else
            {
                string timeString = LuaUtil.getTimeString(data.Opentime);
                text.text = timeString;
                // Converted to seconds, so it matches the unit that `progressbar` and `zuanshi`
                // use below.
                long leftTime = (data.Opentime - FennoDexApplication.Instance.getGlobalTime()) / 1000;
                
                if (timeSpec == null)
                {
                    string refid = data.RefId;
                    // `RefId` must contain at least two '-'-separated parts, because the spec id
                    // is the second one. For example, "a-b-c" looks up "b".
                    string[] refids = refid.Split('-');
                    timeSpec = FennoDexApplication.getSpecItem<IDungeonTime>(refids[1]);
                }
                
                // This is the fraction of time left, not the fraction elapsed, so the bar shrinks
                // toward 0 as the open time nears.
                progressbar.Value = (float)leftTime / (float)timeSpec.Time;
                
                // One unit per 300 seconds. For example, 650 s left gives "2", and under 300 s it
                // is forced to "1".
                zuanshi.text = (leftTime / 300).ToString();
                if (leftTime / 300 == 0)
                {
                    zuanshi.text = "1";
                }
            }
        }
        else 
        {
            onTimingFinish();
        }
    }

    /// <summary>
    /// Runs on every frame the finish condition holds, until `Finished` or `isPaused` stops
    /// `Update`.
    /// </summary>
    protected virtual void onTimingFinish()
    {
    }
}
