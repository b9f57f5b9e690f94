/*
 * While a dungeon's `FightState` is 1, the label shows the time elapsed since `StartFight`. This
 * runs every frame until `Finished`.
 */
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Cache;
using FennoDex.Util;
using LitJson;

public class DungeonBattleStateAction : FrameAction 
{
	public UILabel text;
	
	public UnityEngine.GameObject dungeonObject;
	
	private UIUndergroundInfoController dungeonCtrl;
	
    public override void execute (IEvent e)
	{
	    base.execute (e);
	}
	
	void Update()
    {
        if (Finished)
        {
            return;
        }
        if (dungeonCtrl == null)
		{
            // The controller is fetched once and cached for later frames.
            dungeonCtrl = dungeonObject.gameObject.GetComponent<UIUndergroundInfoController>();
        }
        
        com.model.thrift.game.DDungeon data = dungeonCtrl.data;
        if (data.FightState == 1)
        {
        	long time = FennoDexApplication.Instance.getGlobalTime() - data.StartFight;
        	// A start time later than the global time gives a negative gap, which is shown as
        	// 00:00:00.
        	time = time < 0?0:time;
			// The limit is 48 hours in milliseconds. Up to it, hours are not wrapped, so 47:59:59
			// can appear.
			if (time <= 48 * 60 * 60 * 1000)
        	{
				// Example: 3723000 ms gives 1 hour, 2 minutes and 3 seconds, shown as "01:02:03".
				string timeString = string.Format ("{0:00}:{1:00}:{2:00}", time / (60 * 60 * 1000), (time % (60 * 60 * 1000)) / (60 * 1000), (time % (60 * 60 * 1000)) % (60 * 1000) / 1000);
				text.text = timeString;
        	}
			else
			{
                JsonData jd = FennoDexApplication.Instance.Config["string"] as JsonData;
                // Beyond 48 hours, a localized text is shown instead, looked up by key in the
                // "string" config.
                text.text = JsonUtil.getString(jd, "ui.dungeon.harvest.longlongtime");
			}
        }
    }
    
    protected virtual void onFinish()
    {
    }
}
