/*
 * Sends a kingdom skill request when the player confirms a skill. If choiceCtrl has a selected
 * slot object, ADD_SKILL puts skillSpec into that slot; otherwise CHANGE_SKILL swaps the skill on
 * the selected icon's slot for skillSpec. The reply stores the kingdom data and closes the top
 * dialog.
 */
using UnityEngine;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;

public class ChooseKingSkillDelegate : FennoDex.Delegate.UIDelegate
{
	public GameObject uiRoot;
	
	private GameObject objCtrl;
	private UIKingSkillIconController iconCtrl;

	public void onClick(GameObject obj)
	{	
		
		UIKingSkillItemController ctrl = uiRoot.GetComponent<UIKingSkillItemController>();
		DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		// Slot names jineng1 to jineng4 map to indexes 0 to 3; any other name keeps index 0.
		int index=0;
		objCtrl = ctrl.choiceCtrl.obj;
		if(objCtrl!=null)
		{
			if(objCtrl.name.Equals("jineng1"))
			{
				index = 0;
			
			}else if(objCtrl.name.Equals("jineng2"))
			{
				index = 1;
			
			}else if(objCtrl.name.Equals("jineng3"))
			{
				index = 2;
			
			}else if(objCtrl.name.Equals("jineng4"))
			{
				index = 3;
			
			}
			
		
			
			HttpRequest req = HttpRequest.createInstance(typeof(MKingdomOperation));
			req.HandleMessage =this.handleMessage;
			MKingdomOperation data = req.RequestData as MKingdomOperation;
			data.OpType = MKingdomOperationConstants.ADD_SKILL;
			data.PlayerId = profile.Id_I;
			data.SkillId = ctrl.skillSpec.Id;
			data.IndexPoint = index;
			HttpTransport.Instance.post(req);
		}
		else
		{
			// The change path takes the slot from the icon's indexObj and sends the icon's current
			// skill as SkillId and the new skill as SkillIdChange.
			iconCtrl = ctrl.choiceCtrl.iconCtrl;
			if(iconCtrl.indexObj.name.Equals("jineng1"))
			{
				index = 0;
				
			}else if(iconCtrl.indexObj.name.Equals("jineng2"))
			{
				index = 1;
				
			}else if(iconCtrl.indexObj.name.Equals("jineng3"))
			{
				index = 2;
				
			}else if(iconCtrl.indexObj.name.Equals("jineng4"))
			{
				index = 3;
				
			}
			
			
			
			HttpRequest req = HttpRequest.createInstance(typeof(MKingdomOperation));
			req.HandleMessage =this.handleMessage;
			MKingdomOperation data = req.RequestData as MKingdomOperation;
			data.OpType = MKingdomOperationConstants.CHANGE_SKILL;
			data.PlayerId = profile.Id_I;
			data.SkillId = ctrl.choiceCtrl.iconCtrl.skillInfo.Id;
			data.SkillIdChange = ctrl.skillSpec.Id;
			data.IndexPoint = index;
			HttpTransport.Instance.post(req);
		}

		// Shown for both paths and hidden in handleMessage once the reply arrives.
		UIManager.waiting.show();
	}
	
	private void handleMessage(IRequest req)
	{
		MKingdomOperation data = (object)MessageUtil.getResponseData(req) as MKingdomOperation;
		K0Util.instance.updatePlayerData(data.ResKingdom);
		K0Util.instance.checkMessageExtension(data);
		UIManager.Instance.popUI(1,false);
		UIManager.waiting.hide();
	}
}
