/*
 * Fills one chat row with the sender's name, the message text and a head image chosen from
 * KingHeadIcon.
 */
using UnityEngine;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Application;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;

public class UITalkChatItemController : UIController
{

	public UILabel nameLabel;
	public UILabel contentLabel;
	public UISprite kuangSize;
	public UITexture headTexture;
	public GameObject headS;
	private DChat chatData;
	
	public void setData(DChat dChat)
	{
		chatData = dChat;
		// "1" and "2" load the kingdom-1 or kingdom-2 head texture; any other value, including
		// null, hides the texture and shows the headS object instead.
		if(chatData.KingHeadIcon == "1")
		{
			headTexture.gameObject.SetActive(true);
			headS.SetActive(false);
			IKingdom userIcon = FennoDexApplication.getSpecItem<IKingdom>("kingdom-1");
			headTexture.mainTexture = UIKingdomController.generateKingHeadTexture(userIcon,true,UIRoleController.CS_KING_HEAD);
		}
		else if(chatData.KingHeadIcon == "2")
		{
			headTexture.gameObject.SetActive(true);
			headS.SetActive(false);
			IKingdom userIcon = FennoDexApplication.getSpecItem<IKingdom>("kingdom-2");
			headTexture.mainTexture = UIKingdomController.generateKingHeadTexture(userIcon,true,UIRoleController.CS_KING_HEAD);
		}
		else
		{
			headTexture.gameObject.SetActive(false);
			headS.SetActive(true);
		}
			
		nameLabel.text = chatData.SenderName;
		contentLabel.text = chatData.ChatContent;
	}
}
