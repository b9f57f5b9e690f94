/*
 * Fills one vertical task row. setData builds award items for entries with a non-zero count,
 * decides whether to show the progress view, and fills the description and progress labels. It
 * then calls setReceived to set the claim button from the task state. The description key is kept
 * in descriptionStr.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Util;
using FennoDex.Application;
using com.model.thrift.game;
using LitJson;
using com.model.bean.game.spec;

public class UIActivityVerticaltemControllercs : UIController
{
	public DTask taskData {get;set;}
	public string descriptionStr {get;set;}
	private ITask taskSpec;
	public Object itemObj;
	public Transform girdTrans;
	public UILabel content;
	public UILabel maxProgress;
	public UILabel curProgress;
	public UIButton complete;
	public GameObject completeClick;
	public GameObject progressView;
	
	public void setData(DTask task,string str)
	{
		taskData = task;
		descriptionStr = str;
		taskSpec = FennoDexApplication.getSpecItem<ITask>(task.RefId);
		string[] awardlist = taskSpec.AwardList;
		for(int i = 0 ; i < awardlist.Length ; i ++)
		{
			if(awardlist[i] != "null")
			{
				string[] temp = awardlist[i].Split('X');
				// Entries look like name X count and temp[1] is the count; the literal null or a
				// count of 0 adds no item.
				if(!temp[1].Equals("0"))
				{
					GameObject itemObj1 = (GameObject)Instantiate(itemObj);
					LuaUtil.initGameObject(itemObj1,girdTrans,null);
					UIAwardItemController hero = itemObj1.GetComponent<UIAwardItemController>();
					Dictionary<string,object> param = new Dictionary<string, object>();
					param.Add("itemName",awardlist[i]);
					hero.InitItem(param);
					hero.inintWenzi();
				}
			}
		}
		// GUIDE_MENU tasks whose first condition parameter is 3 show no progress view.
		if(taskSpec.Type == (int)TaskType.GUIDE_MENU && taskSpec.ConditionParam[0].Equals("3"))
		{
			progressView.SetActive(false);
		}
		else
		{
			progressView.SetActive(true);
		}
		JsonData stringSheet = FennoDexApplication.Instance.Config["string"] as JsonData;
		content.text = JsonUtil.getString(stringSheet,str);
		maxProgress.text = taskSpec.MaxProgress;
		// Progress is compared as integers, so both strings must parse. Below the maximum it shows
		// in red; otherwise it is capped at the maximum and shown in green, so 7 of 5 shows 5 in
		// green.
		if(int.Parse(taskSpec.MaxProgress) > int.Parse(task.Progress))
		{
			curProgress.text = task.Progress;
			curProgress.color = Color.red;
		}
		else{
			curProgress.text = taskSpec.MaxProgress;
			curProgress.color = Color.green;
		}
		setReceived();
	}
	
	public void setReceived()
	{
		// Completed enables the claim button, awarded hides it and shows completeClick, and any
		// other state disables it.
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
