/*
 * Sends a hero break request for the hero shown in the hero up panel. On reply it updates hero,
 * chip and profile data, refreshes the main UI, plays a sound and opens UIHeroUp-2 with the
 * upgraded hero. onClick stores the panel and main UI controllers in fields because the reply
 * handler uses them later.
 */
using UnityEngine;
using FennoDex.Util;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Application;
using com.model.thrift.game;
using System.Collections.Generic;
using FennoDex.UI;

using FennoDex.Delegate;
using FennoDex.Event;

public class BeginHeroUpDelegate:UIDelegate
{
    public GameObject uiRoot;
    private UIMainController mainCtrl;

    private UIHeroUpController ctrl;
    public BeginHeroUpDelegate()
    {

    }

    public void onClick(GameObject obj)
    {
        //请求服务器网络
        ctrl = uiRoot.GetComponent<UIHeroUpController>();
        int qhLevel = ctrl.heroData.QhLevel;
        int level = ctrl.heroData.Level;
        GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        HomeController homeCtrl = homeRoot.GetComponent<HomeController>();
        mainCtrl = homeCtrl.mainUIObject.GetComponent<UIMainController>();

        DBag bag = FennoDexApplication.Instance.Variables["DBag"] as DBag;

        HttpRequest req = HttpRequest.createInstance(typeof(MHeroOperation));
        req.HandleMessage = new RequestCallback(handleHttpMessage);
        MHeroOperation ret = req.RequestData as MHeroOperation;
        // The request names the hero by Id_I and the player's bag from the DBag variable; the
        // waiting indicator stays up until the handler hides it.
        ret.OpType = MHeroOperationConstants.HERO_BREAK;
        ret.HeroId = ctrl.heroData.Id_I;
        ret.BagId = bag.Id_I;

        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    private void handleHttpMessage(IRequest req)
    {
        MHeroOperation obj = MessageUtil.getResponseData(req) as MHeroOperation;

        DHero resHero = obj.ResHero;
        List<DChip> resChipList = obj.ResChipList;
        DPlayerProfile resPlayerProfile = obj.ResPlayerProfile;

        if (resHero != null)
        {
            K0Util.instance.updatePlayerData("HeroList", resHero);
            // Points the panel at the returned hero so it shows the new state.
            ctrl.heroData = resHero;
        }
        if (resChipList != null)
        {
            K0Util.instance.updatePlayerDataList("HeroChipList", resChipList);

            // Chips whose count reached zero are removed from HeroChipList after the list update.
            for (int i = 0; i < resChipList.Count; i++)
            {
                if (resChipList[i].ChipNum == 0)
                {
                    K0Util.instance.removePlayerData("HeroChipList",resChipList[i]);
                }
            }
        }
        if (resPlayerProfile != null)
        {
            K0Util.instance.updatePlayerData(resPlayerProfile);
        }

        mainCtrl.SetGoldAndDiamondAndFriend();
        mainCtrl.updateRes();

        K0Util.instance.checkMessageExtension(obj);

        UIManager.waiting.hide();

        AudioManager.instance.playUiSound("heroBreach-1", this.gameObject, false);

        GameEvent upLevelEvent = LuaUtil.createGameEvent("Game.PopUI");
        upLevelEvent.Param.Add("uiName", "UIHeroUp-2");
        upLevelEvent.Param.Add("bundleName", "Home");
        // The new panel receives the returned hero, which is null when the reply had none.
        upLevelEvent.Param.Add("param",resHero);
        EventManager.Instance.pushEvent(upLevelEvent, FennoDexApplication.Instance.gameObject);
    }
}
