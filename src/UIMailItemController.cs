/*
 * Fills one mailbox row from a DMail: sender nickname, localized content, send time and an avatar.
 * When Face resolves to a kingdom spec, the avatar is a generated king head texture. Otherwise the
 * system sprite "gmyoujian" is shown. uiMailCtrl is set by UIMailBoxController after InitItem.
 */
using UnityEngine;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Application;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;
using LitJson;

public class UIMailItemController : UIItemController
{
	public UILabel senderName;
	public UILabel mailDiscription;
	public UILabel sendDate;
	public UITexture face;
	public GameObject newFlag;
	public UISprite system;
	public UIMailBoxController uiMailCtrl{get;set;}
	public DMail mailData{get;private set;}
	public override void InitItem (object param)
	{
		mailData = param as DMail;
		JsonData stringData = FennoDexApplication.Instance.Config["string"] as JsonData;
		senderName.text = mailData.NickName_K;
		mailDiscription.text = JsonUtil.getString(stringData,mailData.MailContent);
		sendDate.text = mailData.Time;
		IKingdom userIcon = null;
		// A missing Face or a Face with no matching spec both fall through to the system sprite.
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

		
		//如果已读则
		if(mailData.HaveRead == true)
		{
			// The flag is only ever turned off here, so unread rows keep the prefab's visible
			// state.
			newFlag.SetActive(false);
		}
	}
}
