/*
 * Switches a dungeon to normal mode and covers the change with a mask fade driven from Update.
 * execute blocks re-entry through running, shows the mask at alpha 0 and posts the request. Update
 * fades the mask in over 0.5 s. Once the handler has set hasReceiveMsg, Update applies the new
 * dungeon and city data in one frame at full opacity, then fades out over 2 s. At the end it
 * resets every flag, hides the mask, reinitialises the challenge controller and finishes. The
 * handler only stores the reply, so all data work happens on the main Update path.
 */
using UnityEngine;

using FennoDex.Util;
using FennoDex.Event;

using com.model.bean.game.spec;
using com.model.thrift.game;


public class OpenDungeonAction : FennoDex.Action.FrameAction
{
	
	public GameObject switchMask;
	/// <summary>
	/// True from execute until the fade-out ends. While it is set, a repeated execute returns
	/// immediately.
	/// </summary>
	private bool running;
	
	private bool hasReceiveMsg;
	private DungeonController dungeonCtrl;
	private tk2dSprite mask;
	private float timer;
	private com.message.thrift.city.MDungeonOperation res;
	//用于switchMask切换动画
	private bool forward = true;
	/// <summary>
	/// Makes the data update run exactly once, on the first frame after both the fade-in and the
	/// reply are done.
	/// </summary>
	private bool tempMark;
	
	public override void execute (FennoDex.Event.IEvent e)
	{
		if(running)
		{
			return;
		}
		
		running = true;
		
		base.execute (e);

		if(switchMask != null)
		{
			switchMask.SetActive(true);
			mask = switchMask.GetComponent<tk2dSprite>();
			mask.color = new Color(1f,1f,1f,0f);
		}
		
		dungeonCtrl = e.Param["dungeonCtrl"] as DungeonController;
		
		FennoDex.Network.Http.Request.HttpRequest request = 
			FennoDex.Network.Http.Request.HttpRequest.createInstance(typeof(com.message.thrift.city.MDungeonOperation));
		request.HandleMessage = handleHttpMessage;
	
	
		com.message.thrift.city.MDungeonOperation postdata = request.RequestData as com.message.thrift.city.MDungeonOperation;
		postdata.OpType = com.message.thrift.city.MDungeonOperationConstants.CHANGE_TO_NORMAL;
		postdata.DungeonId = dungeonCtrl.data.Id_I;
		
		FennoDex.Network.Http.HttpTransport.Instance.post(request);
	}
	
	private void handleHttpMessage(FennoDex.Network.Http.Request.IRequest req)
	{
		object data = FennoDex.Util.MessageUtil.getResponseData(req);
		
		res = data as com.message.thrift.city.MDungeonOperation;
		// The fade-in always completes first even if the reply arrives early, because Update
		// checks this flag only after forward turns false.
		hasReceiveMsg = true;
	}
	
	void Update()
	{

		
		if(running && mask != null)
		{
			if(forward)
			{
				timer += Time.deltaTime;
				// Alpha is timer / 0.5 clamped to 0..1, so at 0.25 s the mask is half visible.
				mask.color = new Color(1f,1f,1f,Mathf.Clamp(timer / 0.5f, 0f, 1f));
				if(timer >= 0.5f)
				{
					// Resetting here makes the fade-out timer start from zero.
					timer = 0f;
					forward =false;
				}
			}
			else if(hasReceiveMsg)
			{
				if(!tempMark)
				{
					//完全显示遮罩,更新数据
					mask.color = new Color(1f,1f,1f,1f);
					DDungeon data = K0Util.instance.updatePlayerData("DungeonList",res.ResDungeon) as DDungeon;
					dungeonCtrl.setData(data);
					dungeonCtrl.homeRoot.adjustDungeon();
					
					com.model.thrift.game.DCity city = res.ResCity;
					if( city != null )
					{
						city = K0Util.instance.updatePlayerData(city) as DCity;
						dungeonCtrl.homeRoot.setData(city);
					}
					tempMark = true;
				}
				else
				{
					timer += Time.deltaTime;
					// Alpha is 1 − timer / 2, so 0.5 s into the fade-out it is 0.75.
					mask.color = new Color(1f,1f,1f,Mathf.Clamp(1f - (timer / 2f), 0f, 1f));
					if(timer >= 2f)
					{
						timer = 0f;
						forward =true;
						//遮罩淡出结束
						running = false;
						tempMark = false;
						hasReceiveMsg = false;
						switchMask.SetActive(false);
						if(dungeonCtrl != null)
						{
							dungeonCtrl.challenageCtrl.init();
						}
						finish();
					}
				}
			}
		}
			
	}
}
