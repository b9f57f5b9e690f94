/*
 * Creates a guild in two steps. A click first checks the player's resources and the typed name,
 * then opens a confirm dialog whose callback posts a CREATE_GUILD operation. A failed check shows
 * an error dialog instead. The waiting indicator stays up from the post until the response
 * callback hides it.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Network;
using FennoDex.Network.Http;
using com.model.thrift.game;
using com.message.thrift.city;
using NHttp = FennoDex.Network.Http;

public class CreateGuildDelegate : UIDelegate{
	
	public UIInput guildName;
	
	public UISprite guildIcon;
	
	public void onClick(GameObject obj){
		DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		// The resource check runs before the name check, so a player short of resources sees that
		// error even with a bad name; slot 1 of CurRes must hold at least 500.
		if (profile.CurRes[1] >= 500L) {
			if (LuaUtil.isNameValid(guildName.value)) {
				// createGuild runs only if the player confirms, and it reads guildName again, so
				// text edited while the dialog is open is what gets sent.
				UIManager.Instance.popConfirmDlg("ui.confirm.text.confirmCreateGuild", new PopConfirmDlgAction.callBack(createGuild), null, "CommonConfirm-2");
			} else {
				UIManager.Instance.popErrorDlg("ui.confirm.error.invalidName");
			}
		} else {
			UIManager.Instance.popErrorDlg("ui.confirm.error.diamondNotEnough");
		}
		
	}
	
	private void createGuild() {
		DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		
		NHttp.Request.HttpRequest http = NHttp.Request.HttpRequest.createInstance(typeof(MGuildOperation));
		http.HandleMessage = new NHttp.Request.RequestCallback(handleMessage);
		MGuildOperation mGuildRequest = http.RequestData as MGuildOperation;
		mGuildRequest.OpType = MGuildOperationConstants.CREATE_GUILD;
		mGuildRequest.GuildName = guildName.value;
		mGuildRequest.PlayerId = profile.Id_I;
		// The icon goes out as an empty string; guildIcon is not read here.
		mGuildRequest.Icon = string.Empty;
		NHttp.HttpTransport.Instance.post(http);
		UIManager.waiting.show();
		
	}
	
	void handleMessage(NHttp.Request.IRequest req){
		MGuildOperation guildOperationResponse = MessageUtil.getResponseData(req) as MGuildOperation;
   		UIManager.waiting.hide();
	}
	
}
