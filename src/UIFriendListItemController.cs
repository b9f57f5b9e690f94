/*
 * One friend row: name, level, last login, VIP digits, a request button and a kingdom avatar.
 * InitItem expects a dictionary with "playerData" and "UICtrl". It disables the request button if
 * the player already asked this friend, fills the labels and spawns the avatar. Update rebuilds
 * the avatar when it is missing, and OnDisable destroys it.
 */
using UnityEngine;
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.Util;
using FennoDex.Application;

public class UIFriendListItemController : UIItemController {
	
	public UILabel name;
	public UILabel level;
	public UILabel timeLabel;
	
	public GameObject uiKingRoot;
	public Transform avatorTrans;

    public UIFriendListController.FriendListType friendListType
    {
        get;
        set;
    }
	
	GameObject role;
    public UIButton friendRequest;
    public UISprite vip1;
    public UISprite vip2;
    public DFriend playerData
    {
        get;
        // Set only through InitItem; delegates read it to get the friend's id.
        private set;
    }
	
    public UIFriendListController uiRootCtrl
    {
        get;
        set;
    }
	
	//---------------------------------------- super class functions -------------------
	public override void InitItem (object param)
	{
		Dictionary< string, object > paramDic = param as Dictionary<string, object > ;
        playerData = paramDic["playerData"] as DFriend;
        uiRootCtrl = paramDic["UICtrl"] as UIFriendListController;
		

        // The player's id comes from uiRootCtrl.playerProfile, so the list controller must have
        // loaded the profile before rows are built.
        if (playerData.RequestFriendList.Count != 0)
        {
            if (playerData.RequestFriendList.Contains(uiRootCtrl.playerProfile.Id_I))
            {
                friendRequest.isEnabled = false;
				
            }
		}
		
		
		friendInfo ();
		insertKing ();
	}
    //---------------------------------------- private apis ------------------------
	private void insertKing ()
	{
        
		role = Instantiate (uiKingRoot) as GameObject;
        LuaUtil.initGameObject(role, avatorTrans, null);
		UIKingdomController kingCtroller = role.GetComponent<UIKingdomController> ();
        // The avatar uses the list controller's view camera.
        kingCtroller.refCameraTrans = uiRootCtrl.viewCamera.transform;
        kingCtroller.setData(playerData.Kingdom);
        kingCtroller.setBaseAnimation("idle", 1.0f);
		kingCtroller.turnRight ();
        
	}

	private void friendInfo ()
	{
        level.text = playerData.Level.ToString();
        name.text = playerData.NickName_K;

        setLastLoginTime(playerData.LastLoginTime);
        setVipLevel();
	}

	private void setLastLoginTime (long lastLoginTime)
	{
        System.DateTime dateTime = LuaUtil.GetTime (lastLoginTime);

        // Shown as a UTC date using the default DateTime format.
        timeLabel.text = dateTime.ToUniversalTime().ToString();
	}

    public void setVipLevel()
    {
        int vipLv = playerData.VipLv;

        // Single-digit levels show only the second sprite. VipLv 7 gives "vipshuzi-7". VipLv 12
        // shows "vipshuzi-1" then "vipshuzi-2".
        if (vipLv / 10 == 0)
        {
            vip1.gameObject.SetActive(false);
            vip2.gameObject.SetActive(true);
            vip2.spriteName = "vipshuzi-" + (vipLv % 10);
        }
        else
        {
            vip1.gameObject.SetActive(true);
            vip2.gameObject.SetActive(true);

            vip1.spriteName = "vipshuzi-" + (vipLv / 10);
            vip2.spriteName = "vipshuzi-" + (vipLv % 10);
        }

    }

    /// <summary>
    /// Empty hook that subclasses may override; nothing here calls it.
    /// </summary>
    protected virtual void initFriendInteractState()
    {
        
    }
	/// <summary>
	/// After OnDisable destroys the avatar, role compares equal to null, so it is rebuilt on the
	/// first frame after re-enabling.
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

	void OnDisable ()
	{
		if (role != null)
		{
			DestroyImmediate (role);
		}
	}
}
