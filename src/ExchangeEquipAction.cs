/*
 * Confirms and then performs equipping an item on a hero. execute reads the hero, equipment and
 * heroInfo flag from the event, looks up the equipment's spec by RefId and shows a confirm prompt.
 * onConfirm posts an EXCHANGE_EQUIP request with hero, equipment and bag ids. handleHttpMessage
 * applies the reply to cached player data, closes UI and, when heroInfo is false, opens the hero
 * info panel again.
 */
using FennoDex.Action;
using FennoDex.Event;
using LitJson;
using FennoDex.Resource;
using FennoDex.Network.Http.Request;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.Network.Http;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;

public class ExchangeEquipAction : ConfirmAction 
{
    private DHero hero;
    private DEquip equip;
    /// <summary>
    /// Spec of the chosen equipment, kept so the reply handler can record its Type under EquipType.
    /// </summary>
    private com.model.bean.game.spec.IEquip equipInfo;
    private bool heroInfoPrefab;
    private DBag bag;

    public ExchangeEquipAction()
    {
    }

    
    public override void execute(IEvent e)
    {
        base.execute(e);
        this.hero =  e.Param["hero"] as DHero;
        this.equip = e.Param["equip"] as DEquip;
        this.heroInfoPrefab = (bool)e.Param["heroInfo"];
        string refId = equip.RefId;
        equipInfo = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IEquip>(refId);
        JsonData stringData = FennoDexApplication.Instance.Config["string"] as JsonData;
        show(JsonUtil.getString(stringData, "ui.equip.confirm", new object[0]));
    }

    protected override void onConfirm()
    {
        HttpRequest req = HttpRequest.createInstance(typeof(MHeroOperation));
        req.HandleMessage = new RequestCallback(handleHttpMessage);
        MHeroOperation reqData = req.RequestData as MHeroOperation;
        reqData.OpType = MHeroOperationConstants.EXCHANGE_EQUIP;
        reqData.HeroId = hero.Id_I;
        reqData.EquipId = equip.Id_I;
        object o = null;
        if (FennoDexApplication.Instance.Variables.TryGetValue("DBag", out o))
        {
            bag = o as DBag;
        }
        reqData.BagId = bag.Id_I;
        HttpTransport.Instance.post(req);
    }

    /// <summary>
    /// Cancel only hides the prompt and finishes; no request is sent.
    /// </summary>
    protected override void onCancel()
    {
        hide(false);
        finish();
    }

    private void handleHttpMessage(IRequest req)
    {
        MHeroOperation resData = MessageUtil.getResponseData(req) as MHeroOperation;
        K0Util.instance.updatePlayerData("HeroList", resData.ResHero);
        K0Util.instance.updatePlayerData(resData.ResBag);
        // The chosen equipment is removed from EquipList and the reply's Equip, when present, is
        // stored there; the reply's hero and bag replace their cached copies.
        K0Util.instance.removePlayerData("EquipList", equip);
        if (resData.Equip != null)
        {
            K0Util.instance.updatePlayerData("EquipList", resData.Equip);
        }
        K0Util.instance.checkMessageExtension(resData);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "EquipType", equipInfo.Type);
        UIManager.Instance.popUI(3, true);
        // 武将信息是直接显示的
        if (!heroInfoPrefab)
        {
            UnityEngine.GameObject root = FennoDexApplication.Instance.Variables["HomeRoot"] as UnityEngine.GameObject;
            System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();
            GameEvent g = LuaUtil.createGameEvent("Game.PopUI");
            LuaUtil.setGameEventParam(g, "uiName", "UIHeroInfo_now");
            LuaUtil.setGameEventParam(g, "bundleName", "Global");
            dic.Add("heroData", hero);
            dic.Add("reason", "building");
            LuaUtil.setGameEventParam(g, "param", dic);
            EventManager.Instance.pushEvent(g, root);
        }
        finish();
    }
}
