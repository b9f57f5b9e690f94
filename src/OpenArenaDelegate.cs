/*
 * Posts an arena request of type RANDOM_ENEMY and, in the callback, stores the returned DArena
 * under the DArena application variable before K0Util checks the message extension. No panel is
 * opened here, and the waiting indicator shown on click is hidden once the reply has been handled.
 */
using FennoDex.Delegate;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;
using com.message.thrift.global;
using com.model.thrift.game;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.UI;

public class OpenArenaDelegate : UIDelegate
{
	public OpenArenaDelegate()
	{
	}

	public void onClick(UnityEngine.GameObject obj)
	{
		HttpRequest req = HttpRequest.createInstance(typeof(MArenaOperation));
		req.HandleMessage = new RequestCallback(handleHttpMessage);
		MArenaOperation reaarena = req.RequestData as MArenaOperation;
		reaarena.OpType = MArenaOperationConstants.RANDOM_ENEMY;
		HttpTransport.Instance.post(req);
		UIManager.waiting.show();

	}

	private void handleHttpMessage(IRequest req)
	{
		MArenaOperation io = (MessageUtil.getResponseData(req)) as MArenaOperation;
		DArena reArena = io.ReArena;
		// The indexer assigns rather than adds, so any earlier DArena entry is replaced.
		FennoDexApplication.Instance.Variables["DArena"] = reArena;
		
		K0Util.instance.checkMessageExtension(io);
		UIManager.waiting.hide();
	}
}
