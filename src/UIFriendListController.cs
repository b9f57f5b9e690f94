/*
 * Runs the friend screen with two grids, the player's own friends and recommended players. init
 * sorts both lists, builds a row per friend and records which own friends can receive or give
 * diamonds. It then sets the give-and-get button from those records. Rows for own friends are
 * indexed by friend id in myfriendListItme. removeFriendFromFriendList and deleteFriend use that
 * index to drop a row, the list entry and any pending diamond entry. deleteFriend runs on each
 * re-enable after init, driven by a "deleteFriendId" entry in the shared Variables.
 */
using System;
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;
using UnityEngine;
using com.model.bean.game.spec;

public class UIFriendListController : UIController {
	public GameObject friendListPanel;
	public GameObject searchFriendPanel;

	public GameObject itemPrefab1;
	public GameObject itemPrefab2;

	public Transform gridTrans1;
	public Transform gridTrans2;

	public UIScrollView myFriendView;
    
	public UILabel friendNum;
	public UILabel maxFriendNum;

    public UIInput friendId;

    public GameObject viewCamera;

	public UIButton giveandgetButton;

	/// <summary>
	/// Set only at the end of init, so OnEnable skips deleteFriend until the lists exist.
	/// </summary>
	public bool inited = false;
    private List<DFriend> ownFriendList ;
    private List<DFriend> recommendFriendList;


    public enum FriendListType
    {
        FLT_OWN = 0,
        FLT_RECOMMEND
    }

    public enum SortCondition
    {
        SC_PLAYERLEVEL = 0,
        SC_LOGINTIME
    }

    public DPlayerProfile playerProfile
    {
        get;
        set;
    }

    public DFriend selfTypeFriend
    {
        get;
        set;
    }

    public FriendListType friendListType
    {
        get;
        set;
    }
    //save the friend ids whose diamonds can be got
    public List<string> getDiamondFriendIdList
    {
        get;
        set;
    }
    //save the friend ids who the player can give diamond
    public List<string> giveDiamondFriendIdList
    {
        get;
        set;
    }
	/// <summary>
	/// Own-friend rows keyed by friend id; a duplicate id keeps only the last row.
	/// </summary>
	public Dictionary<string,UIMyFriendListItemController> myfriendListItme=new Dictionary<string, UIMyFriendListItemController>();

    void OnEnable()
    {
       if(!inited)
        {
            return;
        }
       deleteFriend();
    }
    //---------------------------------------- super class functions -------------------
    public override void init(object param)
    {
        // Order matters here. The diamond lists must exist and selfTypeFriend must be loaded
        // before myFriends, because adjustGiveDiamond and adjustGetDiamond read and fill them.
        // judgeGiveandGet must run after myFriends.
        transData = param;
        giveDiamondFriendIdList = new List<string>();
        getDiamondFriendIdList = new List<string>();
        Dictionary<string,List<DFriend>> dataDic = param as Dictionary<string,List<DFriend>>;
        ownFriendList = dataDic["ownFriendList"];
        recommendFriendList = dataDic["recommendFriendList"];
		// Both lists are sorted by level descending, with ties broken by latest login first.
		ownFriendList.Sort(levelAndLoginTimeCamparer);
		recommendFriendList.Sort(levelAndLoginTimeCamparer);
        playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        selfTypeFriend = FennoDexApplication.Instance.Variables["DFriend"] as DFriend;
        myFriends();
        detailInfo();
        recommendFriends();
		judgeGiveandGet();
        inited = true;
    }
public void judgeGiveandGet()
	{
		// The button is enabled when at least one friend can be given or can give diamonds.
		if (getDiamondFriendIdList.Count==0&&giveDiamondFriendIdList.Count==0)
		{
			giveandgetButton.isEnabled=false;
			return;
		}
		giveandgetButton.isEnabled=true;
		
	}

	//---------------------------------------- private apis -------------------
    private void detailInfo ()
	{
        playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        
        // The friend cap comes from the spec row keyed by the player's level as a string.
        IPlayer item = FennoDexApplication.getSpecItem<IPlayer>(playerProfile.Level.ToString());
		maxFriendNum.text = item.FiredNum.ToString ();
		friendNum.text=ownFriendList.Count.ToString();
	}

    private void recommendFriends()
    {
		int size = recommendFriendList.Count;
		for (int i = 0; i < size; ++i)
		{
			DFriend f = recommendFriendList[i];
			GameObject item = Instantiate( itemPrefab2 ) as GameObject;
			// Each row is named by its index, e.g. "0", "1" and so on.
			LuaUtil.initGameObject(item, gridTrans2, i+"");
			UIFriendListItemController itemCtrl = item.GetComponent<UIFriendListItemController>();
            itemCtrl.friendListType = FriendListType.FLT_RECOMMEND;

			Dictionary<string, object> itemParam = new Dictionary<string, object>();
			itemParam.Add( "playerData", f );
            itemParam.Add("UICtrl", this);
			itemCtrl.InitItem( itemParam );
		}
    }

	private void myFriends ()
	{
		int size = ownFriendList.Count;
        playerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		
		for (int i = 0; i < size; ++i) {
						DFriend f = ownFriendList [i];
						GameObject item = Instantiate (itemPrefab1) as GameObject;
						LuaUtil.initGameObject (item, gridTrans1, i + ""); 
						UIFriendListItemController itemCtrl = item.GetComponent<UIFriendListItemController> ();
						// The row is stored as UIMyFriendListItemController; a prefab without that
						// component leaves a null entry under the id.
						myfriendListItme[f.Id_I] = itemCtrl as UIMyFriendListItemController;
						itemCtrl.friendListType=FriendListType.FLT_OWN;
						Dictionary<string, object> itemParam = new Dictionary<string, object> ();
						itemParam.Add ("playerData", f);
						itemParam.Add ("UICtrl", this);
				
                        // Both checks run before InitItem and may add the id to the give or get
                        // list as a side effect.
                        itemParam.Add("initGiveButton", adjustGiveDiamond(f));
                        itemParam.Add("initGetButton", adjustGetDiamond(f));
					itemCtrl.InitItem (itemParam);
				}
	}
  
    //judge whether player needs give diamonds to this friend
    private bool adjustGiveDiamond(DFriend friend)
    {
        // A friend not yet in the player's GiveDiamondList is queued as one to give to.
        if (selfTypeFriend.GiveDiamondList.Contains(friend.Id_I))
        {
			
            return false;
        }
        this.giveDiamondFriendIdList.Add(friend.Id_I);
        return true;
    }
    
    //judge whether player needs get diamonds from this friend
    private bool adjustGetDiamond(DFriend friend)
    {
        // Unlike the give check, a friend must already be in GetDiamondList to be queued as one to
        // collect from.
        if (selfTypeFriend.GetDiamondList.Contains(friend.Id_I))
        {
            this.getDiamondFriendIdList.Add(friend.Id_I);
			
            return true;
        }
        return false;
    }

	
	/// <summary>
	/// The id must have a row in myfriendListItme, or the lookup throws.
	/// </summary>
	public void removeFriendFromFriendList(string friendId)
	{
		UIGrid grid=gridTrans1.GetComponent<UIGrid>();	
		
		// The row is detached from the grid before it is destroyed, so the grid no longer lays it
		// out.
		grid.RemoveChild(myfriendListItme[friendId].transform);
		DestroyImmediate(myfriendListItme[friendId].gameObject);
		int size = ownFriendList.Count;
		for (int i = 0; i < size; ++i)
		{
			if (friendId == ownFriendList[i].Id_I)
			{
				ownFriendList.RemoveAt(i);
				friendNum.text=ownFriendList.Count.ToString();
				break;
			}
		}

        // Only the get list is cleared of the id here.
        if(getDiamondFriendIdList.Contains(friendId))
        {
            getDiamondFriendIdList.Remove(friendId);
		}
		myfriendListItme.Remove(friendId);
		// Resets the scroll view after the list shrinks.
		myFriendView.ResetPosition();
		
	}

    /// <summary>
    /// Resorts the list selected by friendListType, then rebuilds its grid from scratch. Own-friend
    /// rows are re-registered in myfriendListItme, and each row gets the DFriend itself as its
    /// InitItem parameter.
    /// </summary>
    public void sortFriendList(SortCondition sortCondition)
    {
        List<DFriend> friendList = null;
        GameObject friendItem = null;
        Transform gridTrans = null;

        if (friendListType == FriendListType.FLT_OWN)
        {
            friendList = ownFriendList;
            friendItem = itemPrefab1;
            gridTrans = gridTrans1;
        }
        else if(friendListType == FriendListType.FLT_RECOMMEND)
        {
            friendList = recommendFriendList;
            friendItem = itemPrefab2;
            gridTrans = gridTrans2;
        }

        if (sortCondition == SortCondition.SC_PLAYERLEVEL)
        {
            friendList.Sort(LevelCamparer);
        }
        else if(sortCondition == SortCondition.SC_LOGINTIME)
        {
            friendList.Sort(LoginTimeCamparer);
        }

        // DestroyImmediate is needed here: a deferred Destroy would keep childCount unchanged, and
        // this loop would never end.
        while (gridTrans.childCount != 0)
        {
            DestroyImmediate(gridTrans.GetChild(0).gameObject);
        }

        int size = friendList.Count;

        for (int i = 0; i < size; ++i)
        {
            DFriend f = friendList[i];
            GameObject item = Instantiate(friendItem) as GameObject;
            LuaUtil.initGameObject(item, gridTrans, i.ToString());
            UIItemController itemCtrl = item.GetComponent<UIItemController>();
            if (friendListType == FriendListType.FLT_OWN)
            {
                myfriendListItme[f.Id_I] = item.GetComponent<UIMyFriendListItemController>();
            }
            itemCtrl.InitItem(f);
        }

        gridTrans.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Orders by level, highest first; for example, levels 30 and 12 sort as 30, 12.
    /// </summary>
    private int LevelCamparer(DFriend left, DFriend right)
    {
        if (left.Level == right.Level)
        {
            return 0;
        }
        if (left.Level < right.Level)
        {
            return 1;
        }
        return -1;
    }

    /// <summary>
    /// Orders by LastLoginTime, most recent first.
    /// </summary>
    private int LoginTimeCamparer(DFriend left, DFriend right)
    {
        if (left.LastLoginTime == right.LastLoginTime)
        {
            return 0;
        }
        if (left.LastLoginTime < right.LastLoginTime)
        {
            return 1;
        }
        return -1;
    }

	
	/// <summary>
	/// Sorts by level, highest first, then by most recent login. Friends at level 10 with logins
	/// 500 and 800 sort as 800, 500, after any friend of level 11 or more.
	/// </summary>
	private int levelAndLoginTimeCamparer(DFriend left, DFriend right)
	{
		if (left.Level < right.Level)
		{
			return 1;
		}
		if (left.Level > right.Level)
		{
			return -1;
		}
		if (left.LastLoginTime > right.LastLoginTime)
		{
			return -1;
		}
		if (left.LastLoginTime < right.LastLoginTime)
		{
			return 1;
		}
		return 0;
	}
	
	
	/// <summary>
	/// The shared "deleteFriendId" is removed only when a matching friend is found, so an unmatched
	/// id stays set for later calls.
	/// </summary>
	private void deleteFriend()
	{
		if (FennoDexApplication.Instance.Variables.ContainsKey("deleteFriendId"))
		{
			string FriendId = (string)FennoDexApplication.Instance.Variables["deleteFriendId"];
			int size = ownFriendList.Count;
		// Only the first match is removed; the loop breaks right after.
		for (int i = 0; i < size; ++i)
		{
			if (FriendId == ownFriendList[i].Id_I)
			{
				UIGrid grid=gridTrans1.GetComponent<UIGrid>();
				grid.RemoveChild(myfriendListItme[FriendId].transform);
				DestroyImmediate(myfriendListItme[FriendId].gameObject);
				myfriendListItme.Remove(FriendId);
				ownFriendList.RemoveAt(i);
				FennoDexApplication.Instance.Variables.Remove("deleteFriendId");
				friendNum.text=ownFriendList.Count.ToString();
                if (getDiamondFriendIdList.Contains(FriendId))
                {
                    getDiamondFriendIdList.Remove(FriendId);
                }
				myFriendView.ResetPosition();
				break;
			}
		}
			
		}
	}
}
