/*
 * Confirms a shop purchase, sends a BUY_EQUIP shop request that also carries the shop type, then
 * applies the returned shop, profile, award lists and bag. execute stores the award id from the
 * event and shows the prompt. onConfirm reads the selected item and shop type from the application
 * Variables and posts. handleMessage merges the reply and pops the shop layer. Start must run
 * before onConfirm and before the reply arrives, because it supplies city and mainCtrl.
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
public class BuyShopAwardAction : ConfirmAction
{
    private string awardId;
    private DCity city ;
    private UIMainController mainCtrl;

    public BuyShopAwardAction() : base() { }

    void Start()
    {
        // The city is read once here, so the CityId sent later is that of the DCity present when
        // Start ran.
        city = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        mainCtrl = UIMainController.Instance;
    }

    public override void execute(IEvent e)
    {
        base.execute(e);
        JsonData config = FennoDexApplication.Instance.Config["string"] as JsonData;

        // This direct cast throws if the value is not a string, where an as-cast would give null.
        awardId = (string)e.Param["awardId"];

        show(JsonUtil.getString(config, "ui.buy.equip.confirm"));
    }

    protected override void onConfirm()
    {

        HttpRequest httpReq = HttpRequest.createInstance(typeof(MShopOperation));
        httpReq.HandleMessage = handleMessage;

        MShopOperation req = httpReq.RequestData as MShopOperation;
        req.OpType = MShopOperationConstants.BUY_EQUIP;
        req.CityId = city.Id_I;
        // The item id and shop type come from Variables at confirm time, not from the event; the
        // as-casts give null for entries that are missing or not strings.
        req.EquipId = FennoDexApplication.Instance.Variables["selectShopItem"] as string;
        req.ShopType = FennoDexApplication.Instance.Variables["shopType"] as string;

        HttpTransport.Instance.post(httpReq);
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
        DBag resBag = res.ResBag;
        DCity resCity = res.ResCity;
        DShop resShop = res.ResShop;
        if (resShop != null) {
            K0Util.instance.updatePlayerData (resShop);
        }
        if (res.ResPlayerProfile != null) {
            K0Util.instance.updatePlayerData (res.ResPlayerProfile);
            mainCtrl.updateRes ();
        }
      
        // res.Award is read without a null check, so the reply must include it; each non-null
        // award list is merged under the player-data list of the same name.
        if (res.Award.EquipList != null) {
            K0Util.instance.updatePlayerDataList ("EquipList", res.Award.EquipList); 
        }

        if (res.Award.GemList != null) {
            K0Util.instance.updatePlayerDataList ("GemList", res.Award.GemList); 
        }

        if (res.Award.MedicaList != null) {
            K0Util.instance.updatePlayerDataList ("MedicaList", res.Award.MedicaList); 
        }

        if (res.Award.PropList != null) {
            K0Util.instance.updatePlayerDataList ("PropList", res.Award.PropList); 
        }

        if (res.Award.HeroChipList != null) {
            K0Util.instance.updatePlayerDataList ("HeroChipList", res.Award.HeroChipList); 
        }

        if (res.ResBag != null) {
            K0Util.instance.updatePlayerData (res.ResBag);
        }

       
        mainCtrl.SetGoldAndDiamondAndFriend();
        // Pops one UI layer passing true, while the cancel path only calls hide(false).
        UIManager.Instance.popUI (1, true);
        UIManager.waiting.hide ();
        K0Util.instance.checkMessageExtension(res);
    }



}
