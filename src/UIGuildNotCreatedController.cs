/*
 * Fills a grid with guild rows. init either shows a single guild passed in, or posts a RAND_GUILD
 * request whose response adds one row per returned guild. Each row is a fresh copy of itemPrefab
 * under gridTrans, registered in itemTable by guild name. The grid is repositioned after rows are
 * added.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Cache;
using FennoDex.Network;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Application;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;
using com.model.bean.game.spec;
using com.message.thrift.city;
using com.model.thrift.game;

public class UIGuildNotCreatedController : UIController {

	public GameObject itemPrefab;
	
	public Transform gridTrans;
	
	/// <summary>
	/// Keyed by each guild's Name_K, one entry per row.
	/// </summary>
	public Dictionary<string, UIItemController> itemTable = new Dictionary<string, UIItemController>();
	
	public override void init(object param)
	{
		// A searched guild is shown as the one row; without one, asks the server for a random
		// set of guilds to show before the player has joined or created one.
		DGuild guild = param as DGuild;
		if (guild != null) {
			addItem(guild);
			gridTrans.GetComponent<UIGrid>().Reposition();
			return;
		}
		HttpRequest http = HttpRequest.createInstance( typeof(MGuildOperation) );
		http.HandleMessage = new RequestCallback( handleMessage );
		MGuildOperation mGuildRequest = http.RequestData as MGuildOperation;
		mGuildRequest.OpType = MGuildOperationConstants.RAND_GUILD;
		HttpTransport.Instance.post(http);
		UIManager.waiting.show();
	}
	
	void handleMessage(IRequest req)
	{
		MGuildOperation guildOperationResponse = MessageUtil.getResponseData(req) as MGuildOperation;
		// Rows are added only while itemTable is empty, so a response that arrives once rows exist
		// adds none. A null GuildList also adds nothing, but the indicator is hidden in every
		// case.
		if (itemTable.Count == 0 && guildOperationResponse.GuildList != null) {
			foreach ( DGuild guild in guildOperationResponse.GuildList )
			{
				addItem(guild);
			}
			gridTrans.GetComponent<UIGrid>().Reposition();
		}
		UIManager.waiting.hide();
	}
	
	void addItem(DGuild guild)
	{
		GameObject itemPrefabInstance = Instantiate(itemPrefab) as GameObject;
		itemPrefabInstance.initGameObject(gridTrans);
		UIItemController uIItemController = itemPrefabInstance.GetComponent<UIItemController>();
		// Dictionary.Add throws on a repeated Name_K, so a second guild with the same name stops
		// the fill there, after its row object has already been created.
		itemTable.Add(guild.Name_K, uIItemController);
		uIItemController.InitItem(guild);
	}
	
}
