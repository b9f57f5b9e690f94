/*
 * Builds the world chapter list. maxChapter is the highest Layer among the player's WorldLevelList
 * levels, and chapterTotal is the highest Layer over all level specs. One item is created for each
 * chapter from 1 to chapterTotal, locked when above maxChapter, and then the grid is repositioned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FennoDex.Util;
using FennoDex.Application;
using LitJson;
using UnityEngine;

public class UIWorldChapterController : UIController
{
	//-------------------资源-------------------
	public GameObject worldChapterItem;
	public Transform gridTrans;

	//-------------------变量-------------------
	private int chapterTotal;
	public int maxChapter { get; set; }

	public override void init(object param)
	{
		IList worldLevelList = FennoDexApplication.Instance.Variables["WorldLevelList"] as IList;
		foreach (com.model.thrift.game.DLevel worldLevel in worldLevelList)
		{
			com.model.bean.game.spec.ILevel level = FennoDexApplication.getSpecItem<com.model.bean.game.spec.ILevel>(worldLevel.RefId);
			if (level.Layer > maxChapter)
				maxChapter = level.Layer;
		}

		Dictionary<string, object>.KeyCollection allKey = FennoDexApplication.getSpecKeys<com.model.bean.game.spec.ILevel>();
		foreach (String key in allKey)
		{
			com.model.bean.game.spec.ILevel level = FennoDexApplication.getSpecItem<com.model.bean.game.spec.ILevel>(key);
			if (level.Layer > chapterTotal)
				chapterTotal = level.Layer;
		}
		for (int i = 1; i <= chapterTotal; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(worldChapterItem) as UnityEngine.GameObject;

			LuaUtil.initGameObject(gameObject, gridTrans, i.ToString());
			UIWorldChapterItemController _ctrl = gameObject.GetComponent<UIWorldChapterItemController>();
			_ctrl.chapter = i;
			// Example: with chapterTotal 5 and maxChapter 3, items 4 and 5 are locked.
			if (i > maxChapter)
				_ctrl.isLocked = true;
			_ctrl.InitItem(i);
		}
		gridTrans.GetComponent<UIGrid>().Reposition();
	}
}
