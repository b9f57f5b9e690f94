/*
 * Extends the base friend row with give and get buttons and a gift-box indicator. InitItem sets
 * both button states only when the parameter dictionary carries both flags. It then checks the
 * shared DFriend data to decide whether to show the box. The remove methods drop the friend id
 * from the root controller's lists and disable the matching button.
 */
using UnityEngine;
using FennoDex.Application;
using com.model.thrift.game;
using com.model.bean.game.spec;
using System;
using System.Collections.Generic;
using LitJson;
using com.message.thrift.city;
using FennoDex.UI;
using FennoDex.Network.Http;
using FennoDex.Util;
using FennoDex.Network.Http.Request;

// 好友列表子项(在发布栏里)
// 功能: 赠送魔力,领取魔力
public class UIMyFriendListItemController : UIFriendListItemController {

	public UIButton giveButton;		// 赠送按钮
	public UIButton getButton;		// 领取按钮
	public GameObject baoxiang;
	public GameObject wenhao;
	private Boolean initGiveButton;
	private Boolean initGetButton;

	public override void InitItem (object param)
	{
		base.InitItem (param);
		Dictionary<string,object> parameter = param as Dictionary<string,object>;
		// Both flags must be present; otherwise the buttons keep their current enabled state.
		if(parameter.ContainsKey("initGetButton") && parameter.ContainsKey("initGiveButton"))
		{
			initGetButton = (Boolean)parameter["initGetButton"];
			initGiveButton = (Boolean)parameter["initGiveButton"];
			initFriendInteractState();
		}
		haveBox();
		//是否显示红包图标
	}

	private void haveBox()
	{
		DFriend friendList = FennoDexApplication.Instance.Variables["DFriend"] as DFriend;

		// The icons change only when JudgeFriendBox has an entry for this friend; without one both
		// icons keep their prefab state.
		if(friendList.JudgeFriendBox.ContainsKey(playerData.Id_I))
		{
			//游戏配置文件
			IConstant configInfo = (FennoDexApplication.getSpecItem<IConstant>("constant-15"));
			long time = FennoDexApplication.Instance.getGlobalTime() - playerData.LastLoginTime;
			//可以领取及赠送今天红包(
			if(friendList.JudgeFriendBox[playerData.Id_I] == 1)
			{

				baoxiang.SetActive(true);
				wenhao.SetActive(false);

			}
			//不可领取及赠送为赠送
			else
			{
				baoxiang.SetActive(false);
				wenhao.SetActive(false);
			}
		}
	}
	//先调用父类 然后为领取和赠送状态 初始化
	private void initFriendInteractState()
	{
		//调用父类方法
		base.initFriendInteractState();
		// Buttons are enabled exactly when the matching flag is true.
		if(initGiveButton)
		{
			this.giveButton.isEnabled = true;
		}
		else
		{
			this.giveButton.isEnabled = false;
		}

		if(initGetButton)
		{
			this.getButton.isEnabled = true;
		}
		else
		{
			this.getButton.isEnabled = false;
		}
	}

	// 移除可领取魔力的好友ID
	public void removeGetDiamondList(string friendId)
	{
			// Removing an id that is not in the list changes nothing, but the button is still
			// disabled.
			uiRootCtrl.getDiamondFriendIdList.Remove(friendId);
			getButton.isEnabled = false;
	}

	// 移除可赠送魔力的好友ID
	public void addGiveDiamondList(string friendId)
	{
			// Removes the id from the give list and disables the give button.
			uiRootCtrl.giveDiamondFriendIdList.Remove(friendId);
			giveButton.isEnabled = false;
	}
}
