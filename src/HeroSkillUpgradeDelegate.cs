/*
 * Sends a hero skill upgrade request to the server and refreshes the skill panel with the reply. A
 * click does nothing while visiting a friend's home. Otherwise it builds an MHeroOperation of type
 * HEROSKILLUPGRADE for the current city, hero and skill, posts it and shows the waiting indicator.
 * handleMessage updates the stored player data from the reply, rebuilds the skill and hero info
 * views, fires Game.UpdateSkill and hides the waiting indicator.
 */
using UnityEngine;
using FennoDex.Delegate;
using com.message.thrift.city;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.UI;
using com.model.thrift.game;
using FennoDex.Application;

public class HeroSkillUpgradeDelegate : UIDelegate
{
    #region Variables
    public UISkillController uiRoot;
    private string heroId;
    private bool isActiveSkill;
    private UIButton button;
    private int skillNum;
    #endregion

    void Start()
    {
        string scene = (string)FennoDexApplication.Instance.Variables["current_scene"];
        GameObject sceneRoot = FennoDexApplication.Instance.Variables[scene + "Root"] as GameObject;
    }

    public void onClick(GameObject obj)
    {
        bool phone = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
        if (phone)
        {
            return;
        }

        heroId = uiRoot.heroData.Id_I;
        isActiveSkill = true;
        // Awaken skill panels are named "awaken" followed by a digit; Substring(6, 1) takes that
        // digit, so "awaken2" gives 2. Other panels send -1.
        if (uiRoot.gameObject.name.StartsWith("awaken"))
        {
            skillNum = int.Parse(uiRoot.gameObject.name.Substring(6, 1));
        }
        else
        {
            skillNum = -1;
        }
        
        button = obj.GetComponent<UIButton>();

        HttpRequest req = HttpRequest.createInstance(typeof(MHeroOperation));
        req.HandleMessage = new RequestCallback(handleMessage);
        MHeroOperation rd = req.RequestData as MHeroOperation;
        rd.OpType = MHeroOperationConstants.HEROSKILLUPGRADE;
        DCity city = FennoDexApplication.Instance.Variables["DCity"] as DCity;
        rd.CityId = city.Id_I;
        rd.HeroId = heroId;
        rd.SkillId = uiRoot.skillId;
        rd.AwakeSkillNum = skillNum;
        rd.IsActiveSkill = isActiveSkill;
        HttpTransport.Instance.post(req);
        // The indicator stays up until handleMessage hides it at its end.
        UIManager.waiting.show();
    }

    void handleMessage(IRequest req)
    {
        MHeroOperation rb = MessageUtil.getResponseData(req) as MHeroOperation;
        DHero data = rb.ResHero;
        // The player profile is updated even when no hero comes back.
        K0Util.instance.updatePlayerData(rb.ResPlayerProfile);
        if (data != null)
        {
            K0Util.instance.updatePlayerData("HeroList", data);
        }

        // A still-visible upgrade effect is turned off before the views are rebuilt.
        if (uiRoot.skillUpEffect.activeSelf)
        {
            uiRoot.skillUpEffect.SetActive(false);
        }
        uiRoot.isSkillUpgrade = true;
        // heroData is replaced before initSkill and the list refresh, so both read the upgraded
        // hero.
        uiRoot.heroInfoCtrl.heroData = data;
        uiRoot.initSkill(data);
        uiRoot.heroInfoCtrl.expBarUp();
        uiRoot.heroInfoCtrl.onRefreshList();
        GameEvent evt = LuaUtil.createGameEvent("Game.UpdateSkill");
        LuaUtil.setGameEventParam(evt, "delay", "0");
        EventManager.Instance.pushEvent(evt, uiRoot.heroInfoCtrl.gameObject);
        K0Util.instance.checkMessageExtension(rb);

        UIManager.waiting.hide();
    }
}
