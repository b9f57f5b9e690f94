/*
 * Activity panel controller. Start calls initBackground. init walks the task list of the player
 * profile, looks up each task's spec and branches on the spec type and its first condition
 * parameter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using com.model.thrift.game;
using com.model.bean.game.spec;

public class UIActivityItemControllercs : UIController {
	
	public object activityIconObj;

	void Start () {
		initBackground();
	}
	
	public override void init(object param)
	{
		DPlayerProfile profile = HomeController.getPlayerProfile(false);
		List<DTask> taskList = profile.TaskList;
		foreach(DTask task in taskList)
		{
			ITask taskSpec = FennoDexApplication.getSpecItem<ITask>(task.RefId);
			// Only GUIDE and GUIDE_MENU tasks reach a switch; tasks of other types pass through.
			if(taskSpec.Type == (int)TaskType.GUIDE)//引导
			{
				// ConditionParam[0] must parse as an integer, otherwise int.Parse throws and the
				// loop ends.
				switch(int.Parse(taskSpec.ConditionParam[0]))
				{
				case 1://每日签到
					break;
				case 2://充值反馈
					break;
				case 3://每日充值
					break;
				case 4://消费反馈
					break;
				case 5://等级奖励
					break;
				}
			}
			else if(taskSpec.Type == (int)TaskType.GUIDE_MENU)//引导菜单
			{
				switch(int.Parse(taskSpec.ConditionParam[0]))
				{
				case 1://成长计划
					
					continue;
				case 2://achievement
					
					continue;
				case 3://新手福利
					
					continue;
				case 4://vip福利
					
					continue;
				}
			}
		}
	}
	
	private void adJustActivity()
	{
	}
	
	private void sortActivity()
	{
	}
	
	private void updateMarkIcon()
	{
	}
	
	private void initAttendanceActivity()
	{
	}

	private void initChargeFeedBackActivity()
	{
	}
	
	private void initDailyChargeActivity()
	{
	}
	
	private void initConsumerFeedBackActivity()
	{
	}
	
	private void initEmigratedActivity()
	{
	}
	
	private void initHolidayActivity()
	{
	}

	private void initNewWalfeActivity()
	{
	}
	
	private void initLevelAwardActivity()
	{
	}
	
	private void initVipWalfeActivity()
	{
	}
	
	private void initGrowthPlanActivity()
	{
	}
	
	void OnDestroy()
	{
	}
}
