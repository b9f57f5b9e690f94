/*
 * Composes a hero from its chips unless the player already owns a hero with the same RefId.
 * onClick searches HeroList and then HeroBagList. With no match it posts a HERO_CHIP
 * MChipOperation; otherwise it raises Game.HaveSameHero on rootCtrl. handleHttpMessage adds the
 * returned hero to HeroBagList and removes the chip record at zero count, or updates it otherwise.
 * It refreshes the profile and pops UIHeroChipCompound on the current scene's root with a list
 * holding the new hero.
 */
using UnityEngine;
using System.Collections.Generic;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Delegate;
using FennoDex.UI;

public class ComposeHeroChipDelegate : UIDelegate {
	public GameObject rootCtrl;
	/// <summary>
	/// Reset to false at the start of each click, then set when a matching hero is found.
	/// </summary>
	private bool isHaveSameHero = false;
	/// <summary>
	/// Hero from the most recent reply, set at the start of handleHttpMessage and read within it.
	/// </summary>
	private DHero resHero;

	public void onClick(GameObject obj)
	{
		isHaveSameHero = false;
		UIHeroChipSyntheticController ctrl = rootCtrl.GetComponent<UIHeroChipSyntheticController>();
		//获取武将合成书的数据
		string heroRefId = ctrl.chipData.RefId;
		DBag bagData = FennoDexApplication.Instance.Variables["DBag"] as DBag;
		//预览的时候判定是否已经有了这个武将
		List<DHero> heroListForBag = FennoDexApplication.Instance.Variables["HeroBagList"] as List<DHero>;
		List<DHero> heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
		GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		HomeController homeController = homeRoot.GetComponent<HomeController>();
		// A list missing from Variables is skipped. Each search stops at the first RefId match.
		if(heroList !=null)
		{	
			for(int i=0;i<heroList.Count;i++)
			{
				if(heroRefId.Equals(heroList[i].RefId))
				{
					isHaveSameHero = true;
				}
				if(isHaveSameHero)
				{
					break;
				}
			}
		}
		if(heroListForBag != null)
		{
			// The bag list is still entered after a match in HeroList. Its loop then ends after
			// the first element because the flag is already set.
			for(int i=0;i<heroListForBag.Count;i++)
			{
				if(heroRefId.Equals(heroListForBag[i].RefId))
				{
					isHaveSameHero = true;
				}
				if(isHaveSameHero)
				{
					break;
				}
			}
		}
		if(!isHaveSameHero)
		{
			var req = HttpRequest.createInstance(typeof(MChipOperation));
			req.HandleMessage=new RequestCallback(handleHttpMessage);
			MChipOperation _requestData = req.RequestData as MChipOperation;
			_requestData.Id = ctrl.chipData.Id_I;
			_requestData.OpType=MChipOperationConstants.HERO_CHIP;
			_requestData.CityId = homeController.data.Id_I;
			_requestData.BagId = bagData.Id_I;
			HttpTransport.Instance.post(req);
			UIManager.waiting.show();
		}
		else
		{
			GameEvent e = LuaUtil.createGameEvent("Game.HaveSameHero");
			EventManager.Instance.pushEventAndExcute(e, rootCtrl);
		}
	}
	
	private void handleHttpMessage(IRequest req) 
	{
		MChipOperation resp = MessageUtil.getResponseData(req) as MChipOperation;
		DChip chipData = resp.ResChip;
		resHero = resp.ResHero;

		K0Util.instance.updatePlayerData("HeroBagList",resHero);
		if (chipData.ChipNum == 0) 
		{
			// A chip record at zero count is removed from HeroChipList; otherwise its new count is
			// written back.
			K0Util.instance.removePlayerData("HeroChipList",chipData);	
		}
		else
		{
			K0Util.instance.updatePlayerData("HeroChipList",chipData);
		}
		
		GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		HomeController homeController = homeRoot.GetComponent<HomeController>();
		UIMainController ctrl1 = homeController.mainUIObject.GetComponent<UIMainController>();
		if(resp.ResPlayerProfile != null)
		{
			K0Util.instance.updatePlayerData(resp.ResPlayerProfile);
			ctrl1.updateRes();
		}
		// 人物属性更新发生变化
		K0Util.instance.checkMessageExtension(resp);
		
		// 弹出合成之后的界面
		string ui = FennoDexApplication.Instance.Variables["current_scene"] as string;
		GameObject uiRoot = FennoDexApplication.Instance.Variables[ui + "Root"] as GameObject;
		List<DHero> HeroList = new List<DHero>();
		// The popped view receives a list as its param, here holding only the hero from this
		// reply.
		HeroList.Add(resHero);
		GameEvent e = LuaUtil.createGameEvent("Game.PopUI");
		e.Param.Add("uiName", "UIHeroChipCompound");
		e.Param.Add("bundleName", "Home");
		e.Param.Add("param",HeroList);
		EventManager.Instance.pushEvent(e,uiRoot);
		
		UIManager.waiting.hide();
	}
}
