/*
 * Fills one horizontal task row. setData looks up the task spec and adds an award item under the
 * grid for each award entry whose count is not zero. It then sets the title from the string sheet
 * and the progress labels, and finally calls setReceived to set the claim button from the task
 * state.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Util;
using FennoDex.Application;
using com.model.thrift.game;
using LitJson;
using com.model.bean.game.spec;
using System;

public class UIActivityHorizontalItemControllercs : UIController
{
	private ITask taskSpec;
	public DTask taskData {get;set;}
	public UnityEngine.Object itemObj;
	public Transform girdTrans;
	public UILabel lv;
	public UILabel needLv;
	public UILabel curLv;
	public UIButton complete;
	public GameObject completeClick;
	
	public void setData(DTask task,String str)
	{
		taskData = task;
		taskSpec = FennoDexApplication.getSpecItem<ITask>(task.RefId);
		String[] awardlist = taskSpec.AwardList;
		for(int i = 0 ; i < awardlist.Length ; i ++)
		{
			if(awardlist[i] != "null")
			{
				// Award entries have the form name X count, and the literal null skips a slot. The
				// whole entry, not just the name, is passed to the award item.
				String[] temp = awardlist[i].Split('X');
				if(!temp[1].Equals("0"))
				{
					GameObject itemObj1 = (GameObject)Instantiate(itemObj);
					LuaUtil.initGameObject(itemObj1,girdTrans,null);
					UIAwardItemController hero = itemObj1.GetComponent<UIAwardItemController>();
					Dictionary<string,object> param = new Dictionary<string, object>();
					param.Add("itemName",awardlist[i]);
					hero.InitItem(param);
				}
			}
		}
		JsonData stringSheet = FennoDexApplication.Instance.Config["string"] as JsonData;
		lv.text = JsonUtil.getString(stringSheet,str);
		needLv.text = taskSpec.MaxProgress;
		curLv.text = task.Progress;
		setReceived();
	}
	
	public void setReceived()
	{
		// Completed enables the claim button, awarded hides it and shows completeClick, and any
		// other state shows it disabled.
		if(taskData.State == (int)TaskState.COMPELETED)//已经完成·
		{
			complete.isEnabled = true;
			completeClick.SetActive(false);
		}
		else if(taskData.State == (int)TaskState.AWARDED)
		{
			complete.gameObject.SetActive(false);
			completeClick.SetActive(true);
		}
		else
		{
			complete.isEnabled = false;
			completeClick.SetActive(false);
		}
	}
	void Start () {
	    
	}
	
	void OnDestroy()
	{
	}
}
