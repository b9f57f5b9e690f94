/*
 * Timed action whose execute only passes through to TimingAction; its invoke hook does nothing,
 * and its response handler only reads the chat operation reply.
 */
using UnityEngine;
using com.model.thrift.game;
using FennoDex.Action;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;

public class UpdateChatListAction : TimingAction {
	
	public GameObject talkChatItem;
	public Transform tableTrans;
	private int instanceNum = 0;
	private int destroyNum = 20;
	
	public override void execute(IEvent e) {
		base.execute(e);
	}

	protected override void handleInvoke() {
	}
	
	void handleHttpMessage(IRequest req) {
		MChatOperation rs = MessageUtil.getResponseData (req) as MChatOperation;
	}
}
