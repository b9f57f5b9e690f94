/*
 * Builds the daily sign-in calendar. init reads the counts from the parameter dictionary, reloads
 * the player profile, fills the total and refresh-time labels, then creates one item per day. Each
 * item receives this controller and its day's state from the profile's SignInList.
 */
using UnityEngine;
using System.Collections.Generic;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using LitJson;

public class UIEveryDaySignInController : UIController 
{
    public Object itemObj;
    public Transform gridTrans;
	
	public UILabel sumSingInDay;
	public UILabel refreshTime;
	
	public DPlayerProfile playerProfile { get; set;}
	
	int maxDay;
	int signInDay;
	int signInMonth;
	
	private JsonData str;
    
    void Start () 
	{
		initBackground();
	}
	
	public override void init(object param)
	{
		// Expects int values under "maxDay", "signInDay" and "signInMonth". SignInList must have
		// at least maxDay entries.
		Dictionary<string,object> resout = param as Dictionary<string,object>;
		
		maxDay = (int)resout["maxDay"];
		signInDay = (int)resout["signInDay"];
		signInMonth = (int)resout["signInMonth"];
		
		str = FennoDexApplication.Instance.Config["string"] as JsonData;
		
		// Must run before the loop, because createItem and the items read the playerProfile it
		// loads.
		DetailInfo();
		getRefreshtime();
		for(int i = 0; i < maxDay; i++)
		{
			createItem(i);
		}
		
	}
	
	private void createItem(int i)
	{
		GameObject itemGameObj = Instantiate(itemObj) as GameObject;
		LuaUtil.initGameObject(itemGameObj,gridTrans,i.ToString());
		UIEveryDaySignInItemController ctrl = itemGameObj.GetComponent<UIEveryDaySignInItemController>();
		// Values 0, 1 and 2 pass through, and any other value falls back to 0.
		int state = 0;
		if(playerProfile.SignInList[i] == 0)
		{
			state = 0;
		}
		else if(playerProfile.SignInList[i] == 1)
		{
			state = 1;
		}
		else if(playerProfile.SignInList[i] == 2)
		{
			state = 2;
		}
		ctrl.DetailAward(this,state,i);
	}
	
	public void DetailInfo()
	{
		playerProfile = HomeController.getPlayerProfile(false);
		sumSingInDay.text = JsonUtil.getString(str,"ui.sign.total",playerProfile.SignInNum);
	}

	private void getRefreshtime()
	{
		IConstant constantInfo = FennoDexApplication.getSpecItem<IConstant>("constant-22");
		string refreshTimeStr = string.Empty;
		int tempi = 0;
		// Clamps the hour: a negative value becomes 0 and 24 or more wraps. For example, 30 gives
		// 6, shown as "06:00", while 15 gives "15:00".
		if(constantInfo.Value < 0)
		{
			tempi = 0;
		}
		else if(constantInfo.Value >= 24)
		{
			tempi = (int)constantInfo.Value % 24;
		}
		else
		{
			tempi = (int)constantInfo.Value;
		}
		if(tempi > 9)
		{
			refreshTimeStr = tempi.ToString() + ":00";
		}
		else
		{
			refreshTimeStr = "0" + tempi.ToString() + ":00";
		}
		refreshTime.text = JsonUtil.getString(str,"ui.sign.refresh",refreshTimeStr);
	}
}
