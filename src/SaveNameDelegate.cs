/*
 * Checks a typed player name and saves it through a SAVE_PLAYER_NAME request, together with the
 * player id and the sex chosen in UIKingNameController. The checks run in order: empty,
 * whitespace, weighted length over 16, then LuaUtil.isStringtLegality. Each of the first three
 * pushes a COMMON_ERROR with its own message key and stops. handleHttpMessage treats a reply whose
 * ResName differs from the typed value as a duplicate name. On success it updates the stored
 * profile, kingdom and main UI.
 */
using System;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using K0.Native;

public class SaveNameDelegate : UIDelegate {
	public GameObject uiRoot = null;
	public UIInput playerName = null;
			
	public void onClick(GameObject obj) {
						
		if(playerName.value == null || playerName.value.Equals(string.Empty)){
			GameEvent evt = LuaUtil.createGameEvent(FrameworkEventType.COMMON_ERROR);
			evt.Param.Add("message", "ui.confirm.error.emptyName");
			EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);
			return;
		}
		// The alternation is not anchored on its \s branch, so a whitespace character anywhere
		// matches; for example, "Ann Lee" is rejected.
		System.Text.RegularExpressions.Regex rx1 = new System.Text.RegularExpressions.Regex("^\\n\\r|\\s");
		
	    bool flag = rx1.IsMatch(playerName.value);	
		if(flag){
			GameEvent evt = LuaUtil.createGameEvent(FrameworkEventType.COMMON_ERROR);
			evt.Param.Add("message", "ui.word.invalid");
			EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);
			return;
		}
		// Length is weighted, not a character count: eight Chinese characters give 16 and pass,
		// while nine give 18 and fail.
		int nameLength=getStringLength(playerName.value);
		if(nameLength > 16){
			GameEvent evt = LuaUtil.createGameEvent(FrameworkEventType.COMMON_ERROR);
			evt.Param.Add("message", "ui.confirm.error.too.longer");
			EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);
			return;
		}
		// A true result from LuaUtil.isStringtLegality ends the click here with no request and no
		// error event from this method.
		if(LuaUtil.isStringtLegality(playerName.value))
		{
			return;
		}
			
		UIKingNameController uiRootCtrl = uiRoot.GetComponent<UIKingNameController>();
			
		HttpRequest request = HttpRequest.createInstance(typeof(MPlayerNamedOperation));
		request.HandleMessage = handleHttpMessage;
		MPlayerNamedOperation mPlayerNamed = request.RequestData as MPlayerNamedOperation;
		
		DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		mPlayerNamed.OpType = MPlayerNamedOperationConstants.SAVE_PLAYER_NAME ;
		mPlayerNamed.PlayerId = player.Id_I ;
		mPlayerNamed.ResName = playerName.value;
		mPlayerNamed.PlayerSex = uiRootCtrl.chooseSex;
		
		HttpTransport.Instance.post(request);
		
		UIManager.waiting.show();
	}
		
		
	private void handleHttpMessage(IRequest req) {
		MPlayerNamedOperation mPlayerNamed = MessageUtil.getResponseData(req) as MPlayerNamedOperation;
		// An empty echo, or one that no longer equals the input field's current value, is reported
		// as ui.confirm.error.duplicatedName.
		if(mPlayerNamed.ResName == null || mPlayerNamed.ResName.Equals(string.Empty) || !playerName.value.Equals(mPlayerNamed.ResName)){
			GameEvent evt = LuaUtil.createGameEvent(FrameworkEventType.COMMON_ERROR);
			evt.Param.Add("message", "ui.confirm.error.duplicatedName");
			EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);
		}else{
			K0Util.instance.updatePlayerData(mPlayerNamed.PlayerProfile);
			K0Util.instance.updatePlayerData(mPlayerNamed.PlayerKingdom) ;
			UIMainController.Instance.updatePlayerName(mPlayerNamed.PlayerProfile);
			UIMainController.Instance.setKingHeadTexture();
			// Closes two UIs and caches the confirmed NickName in Variables before the native
			// login-role call.
			UIManager.Instance.popUI(2,false);
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "NickName", mPlayerNamed.PlayerProfile.NickName_K) ;
			NativeCaller.submitLoginGameRole("2");
		}
		UIManager.waiting.hide();
	}
	
	/// <summary>
	/// ASCII encoding turns every non-ASCII character into one '?' byte, and each such byte counts
	/// as 2. For example, "ab中" gives 1+1+2 = 4. A '?' typed by the user also counts as 2. An empty
	/// string returns 0.
	/// </summary>
	public int getStringLength(string str){
		if(str.Equals(string.Empty)){
			return 0 ;
		}
		int length = 0;
		System.Text.ASCIIEncoding encoding=new System.Text.ASCIIEncoding();
		byte[] bytebuffer=encoding.GetBytes(str);
		for(int i=0;i<=bytebuffer.Length-1;i++){	
			//Encoding中中文问号的ascii码是63,这个是不可能在正则表达式匹配出来的，所以我们可以使用这种方式动态判断每个字符的长度
			if(bytebuffer[i]=='?'){		
				length+=1;
			}
			
			length+=1;
		}
		return length;
	}
		
		
}
