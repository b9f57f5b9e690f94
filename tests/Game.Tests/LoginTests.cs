using System.Collections.Generic;
using com.message.thrift.login;
using com.model.thrift.game;
using com.model.thrift.global;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Event;
using Thrift.Protocol;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start: the boot to the Login window, and the account login through to Home.</summary>
    public class LoginTests
    {
        [Fact]
        public void BootPlacesTheLoginWindow()
        {
            using (Host h = new Host(true, true))
            {
                Assert.True(h.RunUntil(() => h.Scene.transform.Find("Launch/Frame/Camera/Panel/Login(Clone)") != null));
                Assert.NotNull(FennoDexApplication.Instance.Config["DRootConfig"] as DRootConfig);
                Assert.Equal("Please enter your account.", JsonText("error.login.account"));
            }
        }

        [Fact]
        public void AccountLoginEntersTheGameAndGoesHome()
        {
            using (Host h = new Host(true, true))
            {
                h.Server.Responder = m => Reply(m, h.Server.Url);
                RoleAvatorController avator = Player.Asset("RA").AddComponent<RoleAvatorController>();
                avator.avatorObj = LaunchScene.Child(avator.gameObject, "Avator");
                avator.avatorObj.AddComponent<Animator>();
                avator.avatorObj.AddComponent<AnimationEventListener>();
                LoginDelegate login = BootToLogin(h, "hero1");
                login.onClick(login.gameObject);
                Assert.True(h.RunUntil(() => "Home".Equals(FennoDexApplication.Instance.Variables["current_scene"])), string.Join("\n", Player.Exceptions));

                MLogin sent = h.Server.Received.Find(m => m is MLogin) as MLogin;
                Assert.Equal(MLoginConstants.LOGIN, sent.OpType);
                Assert.Equal("hero1", sent.Account);
                Assert.Equal("w1", sent.WorldId);
                Assert.Equal("acc-1", (h.Server.Received.Find(m => m is MEnterGame) as MEnterGame).AccountId);
                Assert.Equal("p1", FennoDexApplication.Instance.Variables["PlayerId"]);
                Assert.Equal("c1", (FennoDexApplication.Instance.Variables["DCity"] as DCity).Id_I);
                Assert.Equal("h1", ((FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>)[0]).Id_I);
                Assert.NotNull(FennoDexApplication.Instance.Config["spec"]);
                Assert.Equal("hero1", PlayerPrefs.GetString("account"));
                Assert.NotNull(h.Scene.transform.Find("Home"));
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void EmptyAccountRaisesTheErrorAndSendsNothing()
        {
            using (Host h = new Host(true, true))
            {
                h.Server.Responder = m => Reply(m, h.Server.Url);
                LoginDelegate login = BootToLogin(h, "");
                int sent = h.Server.Received.Count;
                login.onClick(login.gameObject);
                h.RunUntil(() => false, 5);
                Assert.Equal(sent, h.Server.Received.Count);
                Assert.Equal("Please enter your account.", Dialog().text.text);
            }
        }

        [Fact]
        public void ReplyWithAnErrorCodeRaisesTheCommonErrorAndHidesTheWaitingMask()
        {
            using (Host h = new Host(true, true))
            {
                h.Server.Responder = m => Reply(m, h.Server.Url);
                LoginDelegate login = BootToLogin(h, "hero1");
                h.Server.Code = "500";
                h.Server.Message = "error.server.busy";
                login.onClick(login.gameObject);
                Assert.True(FennoDex.UI.UIManager.waiting.isShow);
                Assert.True(h.RunUntil(() => Dialog() != null));
                Assert.Equal("error.server.busy", Dialog().text.text);
                Assert.False(FennoDex.UI.UIManager.waiting.isShow);
                Assert.False(FennoDexApplication.Instance.Variables.ContainsKey("AccountId"));
            }
        }

        /// <summary>The server's side of the login: the world list, the account and the player's state.</summary>
        static TBase Reply(TBase m, string worldUrl)
        {
            if (m is MGetSeverList)
            {
                DWorld world = new DWorld { Id_I = "w1", Name = "World 1", Status = 1, Url = worldUrl };
                ((MGetSeverList)m).WorldList = new List<DWorld> { world };
            }
            else if (m is MLogin)
            {
                ((MLogin)m).AccountId = "acc-1";
                ((MLogin)m).Token = "token-1";
            }
            else if (m is MEnterGame)
            {
                MEnterGame e = (MEnterGame)m;
                e.PlayerProfile = new DPlayerProfile { Id_I = "p1", NickName_K = "Hero", Level = 3, CurRes = new List<long> { 100, 20 } };
                e.CityProfile = new DCity { Id_I = "c1" };
                e.HeroList = new List<DHero> { new DHero { Id_I = "h1", RefId = "hero-1" } };
                e.PropList = new List<DProp>();
            }
            return m;
        }

        /// <summary>Registers the Login prefab that the Launch bundle holds, boots and waits for the world list.</summary>
        static LoginDelegate BootToLogin(Host h, string account)
        {
            GameObject background = Player.Asset("LaunchBackground");
            LaunchScene.Child(LaunchScene.Child(background, "DLJM-2"), "tk2dCamera").AddComponent<tk2dCamera>();
            LaunchScene.Child(LaunchScene.Child(LaunchScene.Child(background, "DLJM-3"), "DLJM-1a"), "DLJM-3a");
            GameObject loading = Player.Asset("Loading");
            loading.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            ResourceLoadAction resources = LaunchScene.AddAction<ResourceLoadAction>(loading, loading, "Game.StartScene");
            resources.resultAction = LaunchScene.AddAction<ConfigLoadAction>(loading, loading, "Game.ConfigLoad");
            Player.Asset("Home").AddComponent<ActionProcessor>().actionList = new ActionCollection();
            ConfirmDialogue dialog = Player.Asset("CommonConfirm").AddComponent<ConfirmDialogue>();
            dialog.backgroundName = "";
            dialog.text = dialog.gameObject.AddComponent<UILabel>();

            GameObject prefab = Player.Asset("Login");
            prefab.AddComponent<AudioSource>();
            LoginController ctrl = prefab.AddComponent<LoginController>();
            ctrl.launchBackground = background;
            ctrl.loadingPrefab = loading;
            ctrl.ver = prefab.AddComponent<UILabel>();
            ctrl.startView = LaunchScene.Child(prefab, "Start");
            ctrl.serverView = LaunchScene.Child(prefab, "Server");
            ctrl.inputView = LaunchScene.Child(prefab, "Input");
            ctrl.registerView = LaunchScene.Child(prefab, "Register");
            ctrl.severName = LaunchScene.Child(ctrl.startView, "Name").AddComponent<UILabel>();
            ctrl.severStates = LaunchScene.Child(ctrl.startView, "States").transform;
            for (int i = 0; i < 3; i++) LaunchScene.Child(ctrl.severStates.gameObject, i.ToString());
            ctrl.account = LaunchScene.Child(ctrl.inputView, "Account").AddComponent<UIInput>();
            ctrl.password = LaunchScene.Child(ctrl.inputView, "Password").AddComponent<UIInput>();
            LoginDelegate button = LaunchScene.Child(ctrl.startView, "Login").AddComponent<LoginDelegate>();
            button.accountUIInput = ctrl.account.gameObject;
            button.passwordUIInput = ctrl.password.gameObject;
            button.loginCtrl = ctrl;

            Assert.True(h.RunUntil(() => ctrl != null && h.Server.Received.Exists(m => m is MGetSeverList) && FennoDexApplication.Instance.Variables.ContainsKey("WorldId")));
            LoginController live = h.Scene.GetComponentInChildren<LoginController>();
            Assert.Equal("World 1", live.severName.text);
            live.account.value = account;
            live.password.value = "secret";
            return live.GetComponentInChildren<LoginDelegate>();
        }

        static ConfirmDialogue Dialog()
        {
            GameObject ui = FennoDex.UI.UIManager.Instance.getCurUI();
            return ui == null ? null : ui.GetComponent<ConfirmDialogue>();
        }

        static string JsonText(string key)
        {
            return FennoDex.Util.JsonUtil.getString(FennoDexApplication.Instance.Config["string"] as LitJson.JsonData, key);
        }
    }
}
