/*
 * Shows one found player: name, level, time since last login and a kingdom avatar. init unpacks
 * the player data and the owning list controller from a dictionary, fills the labels and spawns
 * the avatar. Update respawns the avatar whenever it is missing, and OnDisable destroys it, so it
 * is rebuilt each time the object becomes active again.
 */
using UnityEngine;
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Network.Http;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using FennoDex.Delegate;

public class UIFriendFindController : UIController {
	
	public UILabel name;
	public UILabel level;
	public UILabel timeLabel;
	public GameObject uiKingRoot;
	public Transform avatorTrans;
	
	GameObject role;
    public DFriend playerData
    {
        get;
        set;
    }
    public UIFriendListController uiRootCtrl
    {
        get;
        set;
    }
	
	UIFriendListController.FriendListType friendListType;
	
	
	/// <summary>
	/// Expects a Dictionary with a "playerData" DFriend and a "UICtrl" UIFriendListController;
	/// uiRootCtrl must be set before insertKing reads its viewCamera.
	/// </summary>
	public override void init (object param)
	{
		Dictionary<string, object> paramDic = param as Dictionary<string, object>;
        playerData = paramDic["playerData"] as DFriend;
        uiRootCtrl = paramDic["UICtrl"] as UIFriendListController;
		
		
		friendInfo ();
		insertKing ();
	}

    //---------------------------------------- private functions -------------------
	private void friendInfo ()
	{
		name.text = playerData.NickName_K;
        level.text = playerData.Level.ToString();
		setLastLoginTime (playerData.LastLoginTime);
	}
	
	private void insertKing ()
	{
		role = Instantiate (uiKingRoot) as GameObject;
        LuaUtil.initGameObject(role, avatorTrans, null);
		
		UIKingdomController kingCtroller = role.GetComponent<UIKingdomController> ();
        kingCtroller.refCameraTrans = uiRootCtrl.viewCamera.transform;
        kingCtroller.setData(playerData.Kingdom);
        kingCtroller.setBaseAnimation("idle", 1.0f);
		kingCtroller.turnRight ();
	}
	
	private void setLastLoginTime (long lastLoginTime)
	{
		// The difference is treated as milliseconds and converted to whole minutes. For example,
		// 93,780,000 ms gives 1563 minutes, which is 26 hours, so 1 day, 2 hours and 3 minutes,
		// shown as "1D2H3M". Under one day, the result reads like "2H3M".
		long stamp = FennoDexApplication.Instance.getGlobalTime () - lastLoginTime;
		long dif = stamp / (1000 * 60);
		
		long hours = dif / 60;
		long days = hours / 24;
		hours = hours % 24;
		dif = dif % 60;
		string timeString = null;
		if (days != 0)
		{
			timeString = days.ToString () + "D" + hours.ToString () + "H" + dif.ToString () + "M";
		} else
		{
			timeString = hours.ToString () + "H" + dif.ToString () + "M";
		}
		
		// The label text must contain a '#' marker. Text before the first '#' and text after it
		// surround the computed time.
		string[] times = timeLabel.text.Split(new char[]{'#'});
		timeLabel.text = times[0] + timeString + times[1];
	}
	
	/// <summary>
	/// After OnDisable destroys the avatar, role compares equal to null, so the first frame after
	/// re-enabling rebuilds it.
	/// </summary>
	void Update ()
	{
		if (role != null)
		{
			return;
		}
		role = Instantiate (uiKingRoot) as GameObject;
        LuaUtil.initGameObject(role, avatorTrans, null);
        UIKingdomController kingCtroller = role.GetComponent<UIKingdomController>();
        kingCtroller.refCameraTrans = uiRootCtrl.viewCamera.transform;
        kingCtroller.setData(playerData.Kingdom);
        kingCtroller.setBaseAnimation("idle", 1.0f);
        kingCtroller.turnRight();
	}
	
	/// <summary>
	/// DestroyImmediate removes the avatar at once, so the next Update sees it gone.
	/// </summary>
	void OnDisable ()
	{
		if (role != null)
		{
			DestroyImmediate (role);
		}
	}
}
