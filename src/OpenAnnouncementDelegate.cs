/*
 * Fetches the announcement list over HTTP and, when the reply arrives, pops up UIBillBoard from
 * the Home bundle with that list as its parameter. The waiting indicator shown by onClick is
 * hidden only in the callback, after the pop-up event has been pushed.
 */
using System.Collections.Generic;
using FennoDex.Delegate;

using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;

using com.message.thrift.login;
using com.model.thrift.global;

using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.UI;


public class OpenAnnouncementDelegate : UIDelegate
{
	public OpenAnnouncementDelegate()
	{
	}

	public void onClick(UnityEngine.GameObject obj)
	{
		HttpRequest req = HttpRequest.createInstance(typeof(MAnnouncementList));
		req.HandleMessage = new RequestCallback(handleHttpMessage);
		HttpTransport.Instance.post(req);
		UIManager.waiting.show();

	}

	private void handleHttpMessage(IRequest req)
	{
		MAnnouncementList io = (MessageUtil.getResponseData(req)) as MAnnouncementList;
		UnityEngine.GameObject homeUIRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as UnityEngine.GameObject;
		List<DAnnouncement> datas = io.AnnouncementList;
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName", "UIBillBoard");
		evt.Param.Add("bundleName", "Home");
		evt.Param.Add("param",datas);

		// The event goes to the object stored under HomeRoot, not to the application object.
		EventManager.Instance.pushEvent(evt,homeUIRoot);
		UIManager.waiting.hide();

	}
}
