/*
 * Resets the rebirth hero screen on click. It hides the back button, clears the selected hero and
 * destroys the spawned grid items and hero model. It puts item slots back to the empty state,
 * removes the first effect child and discards the stored "smeltHeroList".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Delegate;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Network.Http;

public class UIBackRebirthDelegate : UIDelegate
{
	public UIRebrithHeroController rootCtrl;
	
	public void onClick(GameObject obj)
	{
		rootCtrl.back.SetActive(false);
		rootCtrl.heroData = null;
		rootCtrl.initHero ();
		// Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
		// and every child by index is reached.
		for(int i=0;i<rootCtrl.backGirdTrans.childCount;i++)
		{
			UnityEngine.Object.Destroy(rootCtrl.backGirdTrans.GetChild(i).gameObject);
		}
		
		for(int i=0;i<rootCtrl.girdTrans.childCount;i++)
		{
			UnityEngine.Object.Destroy(rootCtrl.girdTrans.GetChild(i).gameObject);
		}
		if(rootCtrl.avatorAnchor.FindChild("hero")!= null)
		{
			UnityEngine.Object.Destroy(rootCtrl.avatorAnchor.FindChild("hero").gameObject);
		}
		
		// Loops over smeltHeroList.Count but indexes itemList, so itemList must hold at least that
		// many entries; the list is replaced only afterwards.
		for(int i=0;i<rootCtrl.smeltHeroList.Count;i++)
		{
			rootCtrl.itemList[i].setNoneState();
		}
		
		if(UIManager.Instance.uiPsRootRebirthHero.childCount!=0)
		{
			// Only the first child under the effect root is destroyed.
			UnityEngine.Object.Destroy(UIManager.Instance.uiPsRootRebirthHero.GetChild(0).gameObject);
		}
		
			
		if (FennoDexApplication.Instance.Variables.ContainsKey ("smeltHeroList")) 
		{
			FennoDexApplication.Instance.Variables.Remove("smeltHeroList");
		}
		
		rootCtrl.smeltHeroList = new List<string>();
	}
	
	
}
