/*
 * Fills a friend detail panel from a DFriend: level, counts of heroes, expansions and buildings,
 * last login time and a kingdom avatar. init takes the DFriend directly as its parameter and runs
 * both fill steps.
 */
using UnityEngine;
using com.model.thrift.game;
using FennoDex.Util;
using System;
using FennoDex.Application;

public class UIFriendInfoController : UIController {
	
	public UILabel level;
	public UILabel kingLv;
	public UILabel timeLabel;
	
	public UILabel heroNum;
	public UILabel dungeonNum;
    public UILabel buildingNum;
	
	public GameObject uiKingRoot;
	public Transform avatorTrans;
	public Transform cameraTrans;
	public DFriend friendData
    {
        get;
        set;
    }

	public override void init (object param)
	{
        // A parameter that is not a DFriend leaves friendData null.
        friendData = param as DFriend;
		friendInfo ();
		
		insertKing ();
	}
    //---------------------------------------- private functions ------------------
	private void friendInfo ()
	{
        level.text = friendData.Level.ToString();
        // Both labels show the same Level value.
        kingLv.text = friendData.Level.ToString();

        heroNum.text = friendData.HeroNum.ToString();
        // The dungeon label is filled from ExpansionNum.
        dungeonNum.text = friendData.ExpansionNum.ToString();
        buildingNum.text = friendData.BuildingNum.ToString();
		
		setLastLoginTime (friendData.LastLoginTime);
	}
	
	private void insertKing ()
	{
		GameObject role = Instantiate (uiKingRoot) as GameObject;
        LuaUtil.initGameObject(role, avatorTrans, null);
		
		UIKingdomController kingCtroller = role.GetComponent<UIKingdomController> ();
		// The avatar faces the camera transform set on this panel, not the list's view camera.
		kingCtroller.refCameraTrans = cameraTrans;
        kingCtroller.setData(friendData.Kingdom);
        kingCtroller.setBaseAnimation("idle", 1.0f);
		kingCtroller.turnRight ();
	}
	
	private void setLastLoginTime (long lastLoginTime)
	{
		DateTime dateTime = LuaUtil.GetTime (lastLoginTime);

        // The login stamp goes through LuaUtil.GetTime and is shown as a UTC date using the
        // default DateTime format.
        timeLabel.text = dateTime.ToUniversalTime().ToString();
	}
}
