/*
 * Drives the boot and the account login inside a test host whose fake server answers each message
 * through a swappable responder. It then checks what the server received, the application's
 * Variables and Config maps, prefs and the scene tree. Each test owns one host in a using block,
 * disposed when it ends. RunUntil steps the host until its condition holds or a limit passes.
 */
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
                // Boot is done once the Login prefab's clone sits under the launch camera panel;
                // the root config and the string table are checked as loaded by then.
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
                // Every message gets the host's standard login reply, the source of the acc-1, p1,
                // c1 and h1 values checked below.
                h.Server.Responder = m => h.LoginReply(m, null);
                // The role avatar asset is built by hand, with an avatorObj child holding an
                // Animator and an animation event listener, before Home is entered.
                RoleAvatorController avator = Player.Asset("RA").AddComponent<RoleAvatorController>();
                avator.avatorObj = LaunchScene.Child(avator.gameObject, "Avator");
                avator.avatorObj.AddComponent<Animator>();
                avator.avatorObj.AddComponent<AnimationEventListener>();
                LoginDelegate login = h.BootToLogin("hero1");
                login.onClick(login.gameObject);
                // On failure, the message lists the exceptions the player caught on the way.
                Assert.True(h.RunUntil(() => "Home".Equals(FennoDexApplication.Instance.Variables["current_scene"])), string.Join("\n", Player.Exceptions));

                // The login carries the typed account and world w1; the enter-game message that
                // follows carries account id acc-1.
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
                h.Server.Responder = m => h.LoginReply(m, null);
                LoginDelegate login = h.BootToLogin("");
                // Counted after boot, so only the click could change it.
                int sent = h.Server.Received.Count;
                login.onClick(login.gameObject);
                // The condition never holds, so this just lets up to 5 steps pass for a late send.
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
                h.Server.Responder = m => h.LoginReply(m, null);
                LoginDelegate login = h.BootToLogin("hero1");
                // Set after boot so the boot's own requests still succeed; later replies carry
                // code 500 and this message key.
                h.Server.Code = "500";
                h.Server.Message = "error.server.busy";
                login.onClick(login.gameObject);
                // The waiting mask is already up right after the click, before any step runs.
                Assert.True(FennoDex.UI.UIManager.waiting.isShow);
                Assert.True(h.RunUntil(() => Dialog() != null));
                Assert.Equal("error.server.busy", Dialog().text.text);
                Assert.False(FennoDex.UI.UIManager.waiting.isShow);
                Assert.False(FennoDexApplication.Instance.Variables.ContainsKey("AccountId"));
            }
        }

        /// <summary>
        /// Null when no UI is open or the top UI has no confirm dialogue.
        /// </summary>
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
