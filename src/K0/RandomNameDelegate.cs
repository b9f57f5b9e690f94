/*
 * Fetches a random player name from the server and writes its localized text into the name input.
 * The reply's ResName is split on '-' into two keys, and each key is looked up in the "string"
 * config. For example, "a-b" yields the texts under "ui.playername1.name.a" and
 * "ui.playername2.name.b", joined with no separator.
 */
using System;
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Network;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.UI;
using com.message.thrift.city;
using com.model.thrift.game;
using com.model.bean.game.spec;

using LitJson;
using K0.Native;

namespace K0 {
public class RandomNameDelegate : UIDelegate
{



	public UIInput playerName;
	
	
	/// <summary>
	/// String table from the config. It is loaded on the first click and kept for later clicks and
	/// for the reply handler.
	/// </summary>
	private JsonData str;

	public void onClick(GameObject obj)
	{
		
		if(str==null){
			str=FennoDexApplication.Instance.Config["string"] as JsonData;
		}
		
		
		HttpRequest httpRequest = HttpRequest.createInstance(typeof (MPlayerNamedOperation));
		httpRequest.HandleMessage = new RequestCallback (handleHttpMessage);
		MPlayerNamedOperation operation = httpRequest.RequestData as MPlayerNamedOperation;
		
		DPlayerProfile player=FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		operation.OpType = MPlayerNamedOperationConstants.RANDOM_NAME;
		operation.PlayerId = player.Id_I;
		
		HttpTransport.Instance.post (httpRequest);	
		UIManager.waiting.show ();
		
	}
	
	
	
	
	
	
	private void handleHttpMessage(IRequest req)
	{
		var resp = MessageUtil.getResponseData (req) as MPlayerNamedOperation;
		
		
		string[] name=resp.ResName.Split('-');
		
		string name1=JsonUtil.getString(str,"ui.playername1.name."+name[0]);
		string name2=JsonUtil.getString(str,"ui.playername2.name."+name[1]);
		playerName.value=name1+name2;
		UIManager.waiting.hide();
		
	}


}
}
