/*
 * Shows a friend's kingdom entry. setData fills in the level and name and creates the kingdom
 * model under anchor, using uiRootCtrl's camera. OnDisable destroys the model and Update recreates
 * it once the reference is gone, so the model is rebuilt each time the entry is enabled again.
 */
using LitJson;
using UnityEngine;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.UI;

public class UIFriendKingListItemController : UIController 
{
	public UILabel level;
	public UILabel kingName;
	public UnityEngine.GameObject roleRoot;
	public Transform anchor;
	
	public UIWorldFriendListController uiRootCtrl { get; set;}
	
	public DFriend friendDate {get; set;}
	
	public GameObject avator { get; set;}
	/// <summary>
	/// uiRootCtrl must be set first, because its viewCamera is passed to the model.
	/// </summary>
	public void setData(DFriend dfriend) 
	{
		friendDate = dfriend;
		level.text = friendDate.Level.ToString();
		kingName.text = friendDate.NickName_K;
		avator = Instantiate(roleRoot) as GameObject;
        LuaUtil.initGameObject(avator, anchor, null);
        UIKingdomController ctrl = avator.GetComponent<UIKingdomController>();
        ctrl.refCameraTrans = uiRootCtrl.viewCamera;
        ctrl.setData(friendDate.Kingdom);
        ctrl.setBaseAnimation("idle", 1.0f);
        ctrl.turnRight();
	
	}
	void Update()
	{
		// Destroyed Unity objects compare equal to null, so the first Update after OnDisable
		// rebuilds the model from friendDate.
		if(this.avator != null)
		{
			return;
		}
		avator = Instantiate(roleRoot) as GameObject;
        LuaUtil.initGameObject(avator, anchor, null);
        UIKingdomController ctrl = avator.GetComponent<UIKingdomController>();
        ctrl.refCameraTrans = uiRootCtrl.viewCamera;
        ctrl.setData(friendDate.Kingdom);
        ctrl.setBaseAnimation("idle", 1.0f);
        ctrl.turnRight();
	
	}
	private void OnDisable()
	{
		 
        GameObject.DestroyImmediate(this.avator);
		
	}
}
