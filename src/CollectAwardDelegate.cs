/*
 * On confirming an award dialog, maps each awarded ref id to a hero id through the bag's DheroList
 * and HeroList, and finds that hero in HeroBagList, then in HeroList. If any heroes are found it
 * opens UIHeroChipCompound with them; otherwise, or when there are no ref ids, it closes
 * popUINumber dialogs.
 */
using UnityEngine;
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.UI;

public class CollectAwardDelegate : FennoDex.Delegate.UIDelegate
{
	public UICommonHuoDeController ctrl;
	public int popUINumber = 1;
	/// <summary>
	/// The list is replaced on each click, so a click never carries heroes from an earlier one.
	/// </summary>
	private List<DHero> heroList = new List<DHero>();

	public void onClick(GameObject obj)
	{
		if(ctrl.refIdList.Count>0)
		{
			heroList = new List<DHero>();
			DBag bag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
			List<DHero> bagHeroList = FennoDexApplication.Instance.Variables["HeroBagList"] as List<DHero>;
			List<DHero> inTeamHeroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
			for(int j=0;j<ctrl.refIdList.Count;j++)
			{
				string bagIdHeroRef = string.Empty;
				if(bag.DheroList.ContainsKey(ctrl.refIdList[j]))
				{
					bagIdHeroRef = bag.DheroList[ctrl.refIdList[j]];
				}
				// When both maps hold the key, the HeroList entry wins because it is read last.
				if(bag.HeroList.ContainsKey(ctrl.refIdList[j]))
				{
					bagIdHeroRef = bag.HeroList[ctrl.refIdList[j]];
				}
				// Ref ids with no hero mapping are skipped rather than ending the loop.
				if(bagIdHeroRef==string.Empty)
				{
					continue;
				}
				DHero heroData = LuaUtil.getValueWithIdFromList(bagHeroList,"Id_I",bagIdHeroRef) as DHero;
				if(heroData==null)
				{
					heroData = LuaUtil.getValueWithIdFromList(inTeamHeroList,"Id_I",bagIdHeroRef) as DHero;
				}
				if(heroData!=null)
				{
					heroList.Add(heroData);
				}
			}
			if(heroList.Count!=0)
			{
				GameEvent e = LuaUtil.createGameEvent( "Game.PopUI" );
				e.Param.Add( "uiName" , "UIHeroChipCompound" );
				e.Param.Add( "bundleName" , "Home" );
				e.Param.Add( "param" , heroList);
				EventManager.Instance.pushEvent(e,FennoDexApplication.Instance.gameObject);
			}
			else
			{
				UIManager.Instance.popUI( popUINumber , false );
			}
			
		} else {
			UIManager.Instance.popUI( popUINumber , false );
		}
	}
}
