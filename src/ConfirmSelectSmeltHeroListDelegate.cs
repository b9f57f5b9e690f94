/*
 * Confirms the smelt selection, stores it under smeltHeroList and closes the top view. Each
 * selectTable entry becomes its key, the letter X and its value; for example, key a with value 3
 * gives aX3. An empty table stores an empty list, so each confirm replaces the earlier value.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Delegate;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Event;

public class ConfirmSelectSmeltHeroListDelegate : UIDelegate {
	public UISmeltHeroListController rootCtrl;

	public void onClick(GameObject obj)
	{
		//选择列表字典如果有值则传这个动态字典的值
		if(rootCtrl.selectTable.Count!=0)
		{
			List<string> selected = new List<string>();
			foreach(var key in rootCtrl.selectTable.Keys)
			{
				//武将的refId标识X数量
				string s = key + "X" + rootCtrl.selectTable[key].ToString();
				selected.Add(s);
			}
			//同一个key value覆盖
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "smeltHeroList", selected);
		}
		else
		{
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "smeltHeroList", new List<string>());
		}
		UIManager.Instance.popUI();
	}
}
