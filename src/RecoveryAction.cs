/*
 * Counts down a tired hero's recovery each frame. execute takes the hero data and item controller
 * from the event, falling back to the controller on the same GameObject. Update shows the
 * remaining time until RecoverTime is reached. It then un-grays the hero, marks the item finished,
 * hides the recovery object and finishes. onFinish posts REVIVE_HERO for the hero, and its reply
 * handler stores the returned hero in "HeroList".
 */
using UnityEngine;

using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Action;
using LitJson;

using com.model.thrift.game;

public class RecoveryAction : FennoDex.Action.FrameAction {
	public UILabel text;
	
	private UIBuildingInfoItemController itemCtrl;
	private DHero heroData;
	public GameObject recovery;

	public override void execute (FennoDex.Event.IEvent e)
	{
		base.execute(e);
		
		heroData = e.Param["BuildingItemHeroData"] as DHero;

		itemCtrl = e.Param["UIBuildingInfoItemController"] as UIBuildingInfoItemController;
		initItem();
	}
	private void initItem()
	{
		// The fallback applies only when the event supplied no controller or a controller of
		// another type.
		if(itemCtrl == null)
		{
			itemCtrl = GetComponent<UIBuildingInfoItemController>();
		}
	}
	void Update () {
		if(itemCtrl == null)
		{
			return;
		}
		// Once recoveryFinsh is set, Update does nothing more, so finish runs only once per item.
		if(itemCtrl.recoveryFinsh)
		{
			return;
		}

		if(heroData == null || !heroData.TiredState || itemCtrl.recoveryFinsh)
		{
			return;
		}
		if(heroData.TiredState)
			{
				// The check is inclusive: RecoverTime 1000 at global time 1000 counts as finished.
				if(heroData.RecoverTime <= FennoDexApplication.Instance.getGlobalTime())
				{//时间结束
					if(itemCtrl.heroCtrl!=null)
						itemCtrl.heroCtrl.isGray=false;
					itemCtrl.recoveryFinsh = true;
					recovery.SetActive(false);
					finish();
					
				}else{
					recovery.SetActive(true);
					// The countdown text is rebuilt every frame while recovery is pending.
					string s = LuaUtil.getTimeString(heroData.RecoverTime);					
					text.text = s;
				}
			}
	}
	private void onFinish()
	{
		FennoDex.Network.Http.Request.HttpRequest request = 
			FennoDex.Network.Http.Request.HttpRequest.createInstance(typeof(com.message.thrift.city.MHeroOperation));
		request.HandleMessage = handleHttpMessage;
		
		com.message.thrift.city.MHeroOperation postdata = request.RequestData as com.message.thrift.city.MHeroOperation;
		postdata.OpType = com.message.thrift.city.MHeroOperationConstants.REVIVE_HERO;
		postdata.HeroId = heroData.Id_I;
		FennoDex.Network.Http.HttpTransport.Instance.post(request);
		
	}
	private void handleHttpMessage(FennoDex.Network.Http.Request.IRequest req)
	{
		object data = FennoDex.Util.MessageUtil.getResponseData(req);
		
		com.message.thrift.city.MHeroOperation response = data as com.message.thrift.city.MHeroOperation;
		
		if(response.ResHero != null)
		{
			K0Util.instance.updatePlayerData("HeroList",response.ResHero);
		}
		K0Util.instance.checkMessageExtension(response);
		
	}
	
}
