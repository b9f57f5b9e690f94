/*
 * Asks the player to confirm buying one equipment item and, once confirmed, posts a shop BUY_EQUIP
 * request for the home city. execute stores the equip from the event and shows the prompt.
 * onConfirm builds and posts the request, and handleMessage applies the reply to player data and
 * the main UI. Start must have run first, because onConfirm reads homeCtrl and the handler reads
 * mainCtrl.
 */
using FennoDex.Event;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Network.Http;
using FennoDex.UI;
using FennoDex.Util;
using com.message.thrift.city;
using com.model.thrift.game;
using LitJson;
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.Network.Http.Request;
using K0;


// 购买装备
public class BuyEquipAction : ConfirmAction
{
    /// <summary>
    /// The item chosen in execute; its Id is sent in onConfirm.
    /// </summary>
    private IEquip equip;
    private HomeController homeCtrl;
    private UIMainController mainCtrl;

    public BuyEquipAction() : base() { }

    void Start()
    {
        // Requires "HomeRoot" in the application Variables to be a GameObject that carries a
        // HomeController.
        GameObject homeRoot = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
        homeCtrl = homeRoot.GetComponent<HomeController> ();
        mainCtrl = homeCtrl.mainUIObject.GetComponent<UIMainController>();
    }

    public override void execute(IEvent e)
    {
        base.execute(e);
        JsonData config = FennoDexApplication.Instance.Config["string"] as JsonData;

        // The as-cast yields null if the "equip" param is not an IEquip.
        equip = e.Param["equip"] as IEquip;

        show(JsonUtil.getString(config, "ui.buy.equip.confirm"));
    }

    protected override void onConfirm()
    {

        // The handler is attached before posting so that the server reply is routed to
        // handleMessage.
        HttpRequest httpReq = HttpRequest.createInstance(typeof(MShopOperation));
        httpReq.HandleMessage = handleMessage;

        MShopOperation req = httpReq.RequestData as MShopOperation;
        req.OpType = MShopOperationConstants.BUY_EQUIP;
        req.CityId = homeCtrl.data.Id_I;
        req.EquipId = equip.Id;

        HttpTransport.Instance.post(httpReq);
        // The waiting indicator shown here is hidden at the end of handleMessage; onCancel never
        // shows it.
        UIManager.waiting.show();
        hide(false);
        finish();
    }

    protected override void onCancel()
    {
        hide(false);
        finish();
    }

    private void handleMessage(IRequest req)
    {
        MShopOperation res = MessageUtil.getResponseData(req) as MShopOperation;
        DEquip resEquip = res.ResEquip;
        DBag resBag = res.ResBag;
        DCity resCity = res.ResCity;
        // Profile and equipment are each applied only when present, and the equipment is merged
        // into "EquipList" as a single item rather than as a list.
        if (res.ResPlayerProfile != null) {
            K0Util.instance.updatePlayerData (res.ResPlayerProfile);
            mainCtrl.updateRes ();
        }

        if (resEquip != null) {
            K0Util.instance.updatePlayerData ("EquipList", resEquip);
            mainCtrl.SetGoldAndDiamondAndFriend();
        }

        UIManager.waiting.hide();
        K0Util.instance.checkMessageExtension(res);
    }
}
