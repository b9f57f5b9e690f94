/*
 * Shows the mail detail popup. init expects a dictionary with "mailData" and "mailBox" entries. It
 * fills the sender, time and localized content, and a title chosen by mail type. The avatar is a
 * king head when Face resolves to a kingdom spec, otherwise the system sprite. One award item is
 * spawned into gridTrans for each attachment string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Application;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;
using LitJson;

public class UIMailPopupController : UIController
{
	
	public GameObject awardItem;
	public UILabel senderName;
	public UILabel sendTime;
	public UILabel mailTitle;
	public UILabel mailContent;
	public Transform gridTrans;
	public UITexture face;
	public UISprite system;
	public UIMailBoxController mailBoxController{get;private set;}
	public DMail mailData{get; private set;}
	
	//初始化显示数据
	public override  void init (object param)
	{
		//从有数据的父类 传递 数据

		Dictionary<string,object> dicParam =param as Dictionary<string,object>;
		mailData = dicParam["mailData"] as DMail;
		mailBoxController = dicParam["mailBox"] as UIMailBoxController;
		
		JsonData stringData = FennoDexApplication.Instance.Config["string"] as JsonData;
		
		senderName.text = mailData.NickName_K;
		// Type 1 uses the friend title and Type 2 the system title; any other type leaves
		// mailTitle untouched.
		if(mailData.Type==1)
		{
			mailTitle.text = JsonUtil.getString(stringData,"ui.mail.message.byfriend");
		}
		else if(mailData.Type==2)
		{
			mailTitle.text = JsonUtil.getString(stringData,"ui.mail.message.bysystem");
		}
		IKingdom userIcon = null;
		if(mailData.Face != null)
		{
			userIcon = FennoDexApplication.getSpecItem<IKingdom>(mailData.Face);
		}
		if(userIcon != null)
		{
			face.mainTexture = UIKingdomController.generateKingHeadTexture(userIcon,true,UIRoleController.CS_KING_HEAD);
			
		}
		else
		{
			system.gameObject.SetActive(true);
			system.spriteName="gmyoujian";
		}

		sendTime.text = mailData.Time;
		mailContent.text =JsonUtil.getString(stringData,mailData.MailContent) ;
		//显示附件
		if(mailData.Materials != null)
		{
			// Each attachment string is passed to its item as "itemName"; no attachments means no
			// items are spawned.
			foreach(string awardItemString in mailData.Materials)
			{
				GameObject go = Instantiate(awardItem) as GameObject;
		        LuaUtil.initGameObject(go,gridTrans,null);
				UIItemController item = go.GetComponent<UIItemController>();
				Dictionary<string,object> dic =new Dictionary<string,object>();
				dic.Add("itemName",awardItemString);
				item.InitItem (dic); 
			}
		}

	}
}
