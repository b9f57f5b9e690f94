/*
 * An activity icon that switches to its chosen look through chose and shows a mark when any of its
 * tasks is completed.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using com.model.thrift.game;

public class UIActivityIconItemControllercs : UIController {
	
	public object activityIconObj;
	public UISprite icon;
	public GameObject noChose;
	public GameObject haveChose;
	public GameObject iconMark;
	public UIActivityController ctrl {get;set;}
	private List<DTask> taskList;
	
	void Start () {

	}
	
	void OnDestroy()
	{
	}
	
	public void chose()
	{
		noChose.SetActive(false);
		haveChose.SetActive(true);
	}
	
	public void setData(List<DTask> taskList)
	{
		this.taskList = taskList;
		updateMarkIcon();
	}
	
	public void updateMarkIcon()
	{
		bool hasMark = false;
		// Stops at the first completed task, and an empty list leaves the mark hidden. setData
		// must have set taskList before updateMarkIcon is called on its own.
		foreach(DTask task in taskList)
		{
			if(task.State == (int)TaskState.COMPELETED)
			{
				hasMark = true;
				break;
			}
		}
		iconMark.SetActive(hasMark);
	}
}
