/*
 * Drives the game's UI framework end to end through a test Host, covering scene switching, panel
 * and dialog stacks, tasks and rewards, payment and SDK callbacks, quitting, the HTTP and TCP
 * transports, the player data cache and visual effects. Each test opens a Host in a using block
 * (in game, at home, in battle or at login) and registers prefabs as assets. It scripts the
 * Server's Responder to shape replies, then fires delegates, events or native callbacks and steps
 * frames with RunUntil. The asserts then read UI objects, Variables, loaded bundles and the
 * messages the Server received. The static helpers at the end build the prefabs and data records
 * that the tests share.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using com.fennodex.framework.message.common;
using com.jalledex.kings.ui;
using com.message.thrift;
using com.message.thrift.city;
using com.message.thrift.global;
using com.message.thrift.login;
using com.model.thrift.game;
using com.model.thrift.global;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Tcp;
using FennoDex.Network.Tcp.Handler;
using FennoDex.Resource;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The framework's jobs: scene switch, panels, dialogs, tasks, rewards, payment and SDK callbacks, quit, server I/O.</summary>
    public class FrameworkTests
    {
        /// <summary>
        /// Shortcut to the application's shared Variables dictionary. Tests read scene roots, the
        /// current scene name, profiles and cached lists from it, so what it holds depends on the
        /// Host that is alive at the time.
        /// </summary>
        static Dictionary<string, object> Variables { get { return FennoDexApplication.Instance.Variables; } }

        /// <summary>
        /// Switches Home to World, then back to Home with the same button, then into a battle
        /// through a Game.SwitchScene event. Each time it checks the mask during loading, which
        /// root is detached or destroyed, what Variables point at, and which bundles are loaded or
        /// released.
        /// </summary>
        [Fact]
        public void SwitchSceneGoesToWorldAndBackHomeAndIntoABattle()
        {
            // The extra dungeon d1 and hero h2 are the records that CurDungeonId and the battle
            // team below refer to by id.
            using (Host h = Host.InGame(e =>
            {
                e.DungeonList.Add(new DDungeon { Id_I = "d1", RefId = "dungeon-fw" });
                e.HeroList.Add(new DHero { Id_I = "h2", RefId = "hero-fw" });
            }))
            {
                // CurDungeonId names the d1 record added above; it is set before the button is
                // clicked, so it is in place when the switch runs.
                Variables["CurDungeonId"] = "d1";
                GameObject world = Player.Asset("World");
                // The World asset gets a SceneController and an ActionProcessor with a counting
                // action on Game.StartScene, so the test can check that the start event ran
                // exactly once after loading.
                world.AddComponent<SceneController>();
                world.AddComponent<ActionProcessor>().actionList = new ActionCollection();
                Host.AddAction<CoreTests.CountAction>(world, "Game.StartScene");
                GameObject home = h.Scene.transform.Find("Home").gameObject;
                // The delegate is given no settings: onClick alone toggles between Home and World,
                // as the two clicks below show.
                SwitchSceneDelegate button = new GameObject("Switch").AddComponent<SwitchSceneDelegate>();

                button.onClick(button.gameObject);
                // Right after the click, with no frame stepped, the mask is already up with a
                // loading tip, so the switch starts synchronously and completes over later frames.
                Assert.True(UIManager.switchSceneMask.gameObject.activeSelf);
                Assert.StartsWith("Tip:ui.loading.pictips", UIManager.switchSceneMask.tipText.text);
                // Steps frames until the static isSwitching flag clears; the failure message joins
                // the exceptions the player caught, so a broken load shows its cause.
                Assert.True(h.RunUntil(() => !ReplaceSceneAction.isSwitching), string.Join("\n", Player.Exceptions));
                Assert.Equal("World", Variables["current_scene"]);
                // Home is detached (its parent is null) rather than destroyed, and HomeRoot is
                // taken out of Variables while WorldRoot and SceneCtrl point at the new World
                // objects.
                Assert.Null(home.transform.parent);
                Assert.Same(h.Scene.transform.Find("World").gameObject, Variables["WorldRoot"]);
                Assert.Same(h.Scene.transform.Find("World").GetComponent<SceneController>(), Variables["SceneCtrl"]);
                Assert.False(Variables.ContainsKey("HomeRoot"));
                Assert.NotNull(ResourceManager.Instance.getBundle("WorldBK-3"));
                Assert.NotNull(ResourceManager.Instance.getBundle("boss-fw"));
                Assert.Equal(1, h.Scene.transform.Find("World").GetComponent<CoreTests.CountAction>().runs);
                Assert.False(UIManager.switchSceneMask.gameObject.activeSelf);
                // Entering World also sends an MNotice request to the server.
                Assert.Contains(h.Server.Received, m => m is MNotice);

                // The same button now leads back Home: World is destroyed, so Find returns null,
                // its WorldBK-3 bundle is released and mon-fw is loaded.
                button.onClick(button.gameObject);
                Assert.True(h.RunUntil(() => !ReplaceSceneAction.isSwitching));
                Assert.Equal("Home", Variables["current_scene"]);
                Assert.Null(h.Scene.transform.Find("World"));
                Assert.NotNull(ResourceManager.Instance.getBundle("mon-fw"));
                Assert.Null(ResourceManager.Instance.getBundle("WorldBK-3"));

                // Battle-World is the prefab name, but the scene it becomes is named Battle, as
                // current_scene and the Find below show.
                GameObject battlePrefab = Player.Asset("Battle-World");
                battlePrefab.AddComponent<SceneController>();
                battlePrefab.AddComponent<ActionProcessor>().actionList = new ActionCollection();
                // The battle reads the current level and the team from Variables; the team maps
                // slot "0" to hero id h2.
                Variables["current_level"] = new DLevel { RefId = "lv-fw" };
                Variables["team"] = new Dictionary<string, string> { { "0", "h2" } };
                GameEvent battle = LuaUtil.createGameEvent("Game.SwitchScene");
                battle.Param.Add("sceneName", "Battle-World");
                EventManager.Instance.pushEvent(battle, h.App);
                // The wait also requires current_scene to read Battle, so the false isSwitching
                // left over from the previous switch cannot end it before the event is handled.
                Assert.True(h.RunUntil(() => !ReplaceSceneAction.isSwitching && "Battle".Equals(Variables["current_scene"])));
                Assert.NotNull(h.Scene.transform.Find("Battle").GetComponent<SceneController>());
                // The five listed bundles must be loaded for this battle, while ae-1 must stay
                // unloaded.
                foreach (string bundle in new[] { "me-pugong-1", "boss-fw", "bk-fw", "ae-0", "ae-2" })
                    Assert.NotNull(ResourceManager.Instance.getBundle(bundle));
                Assert.Null(ResourceManager.Instance.getBundle("ae-1"));
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// Opens panels through the Game.PopUI event and PopUIDelegate, then closes them one at a
        /// time with CloseDlgDelegate and all at once with SucceedAndPopAllUIDelegate. It checks
        /// which panel is current, what init received, and that a tutorial step hears of each close
        /// in order.
        /// </summary>
        [Fact]
        public void PanelsOpenAndCloseThroughTheirActionAndDelegates()
        {
            using (Host h = Host.InGame(null))
            {
                Panel("UIFw");
                Panel("UIFw-2");
                // Pushing ClosingStep onto the tutorial machine lets it receive NET_CLOSE_UI
                // events, which is how the test sees the order in which panels close.
                ClosingStep step = new ClosingStep();
                NewbFSM.instance.pushState(step, false);
                // The same dictionary instance must reach both init and transData, so Assert.Same
                // checks that it is passed through and not rebuilt.
                Dictionary<string, object> param = new Dictionary<string, object> { { "id", "x" } };
                GameEvent open = LuaUtil.createGameEvent("Game.PopUI");
                open.Param.Add("uiName", "UIFw");
                open.Param.Add("bundleName", "Global");
                open.Param.Add("param", param);
                EventManager.Instance.pushEvent(open, h.App);
                // The condition never holds, so RunUntil steps its limit of two frames, giving the
                // event time to be dispatched and the panel loaded.
                h.RunUntil(() => false, 2);
                RecordingPanel first = UIManager.Instance.getCurUI().GetComponent<RecordingPanel>();
                Assert.Equal("UIFw", first.name);
                Assert.Same(param, first.got);
                Assert.Same(param, first.transData);
                Assert.False(UIManager.waiting.isShow);

                // The delegate opens synchronously: getCurUI is read right after onClick, without
                // stepping a frame.
                PopUIDelegate pop = new GameObject("Open").AddComponent<PopUIDelegate>();
                pop.bundleName = "Global";
                pop.uiName = "UIFw-2";
                pop.transData = "chips";
                pop.onClick(pop.gameObject);
                RecordingPanel second = UIManager.Instance.getCurUI().GetComponent<RecordingPanel>();
                Assert.Equal("chips", second.got);
                // Opening a second panel hides the first rather than destroying it.
                Assert.False(first.gameObject.activeSelf);

                CloseDlgDelegate close = new GameObject("Close").AddComponent<CloseDlgDelegate>();
                close.onClick(close.gameObject);
                // second == null relies on Unity's overloaded equality, which is true for a
                // destroyed component even though the reference is still set.
                Assert.True(second == null);
                Assert.Same(first.gameObject, UIManager.Instance.getCurUI());
                Assert.True(first.gameObject.activeSelf);
                // Each close is reported with the panel's object, and ClosingStep records its
                // name.
                Assert.Equal(new[] { "UIFw-2" }, step.closed);

                // UIFw-2 is reopened on top of UIFw; popping all closes from the top down, so
                // UIFw-2 and then UIFw follow the earlier UIFw-2 in the list.
                pop.onClick(pop.gameObject);
                SucceedAndPopAllUIDelegate all = new GameObject("All").AddComponent<SucceedAndPopAllUIDelegate>();
                all.onClick(all.gameObject);
                Assert.Null(UIManager.Instance.getCurUI());
                Assert.Equal(new[] { "UIFw-2", "UIFw-2", "UIFw" }, step.closed);

                // Given a UIEquipUp root with an Effect child, the delegate's click must destroy
                // that root without throwing.
                CompleteEquipUpDelegate done = new GameObject("Done").AddComponent<CompleteEquipUpDelegate>();
                done.uiRoot = new GameObject("UIEquipUp");
                LaunchScene.Child(done.uiRoot, "Effect");
                GameObject result = done.uiRoot;
                done.onClick(done.gameObject);
                Assert.True(result == null);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>
        /// The rebirth button answers with the ui.rebirth.overlv5 dialog while the player is below
        /// level six, and opens the filled panel once Level is 6.
        /// </summary>
        [Fact]
        public void RebirthPanelOpensAboveLevelFiveOnly()
        {
            // The setup swaps in a freshly made GlobalProfile before the game starts.
            using (Host h = Host.InGame(e => e.GlobalProfile = new com.model.thrift.global.DGlobalProfile()))
            {
                RebirthPanel();
                PopUIHeroBagDelegate rebirth = new GameObject("Rebirth").AddComponent<PopUIHeroBagDelegate>();
                rebirth.bundleName = "Global";
                rebirth.uiName = "UIRebrithHero";
                rebirth.onClick(rebirth.gameObject);
                h.RunUntil(() => false, 2);
                Assert.Equal("ui.rebirth.overlv5", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();

                (Variables["DPlayerProfile"] as DPlayerProfile).Level = 6;
                // Level was set directly on the profile object in Variables; 6 is the first level
                // above five, so the same button now opens the panel.
                rebirth.onClick(rebirth.gameObject);
                h.RunUntil(() => false, 2);
                UIRebrithHeroController panel = UIManager.Instance.getCurUI().GetComponent<UIRebrithHeroController>();
                // With no heroes chosen the panel shows its empty marker and zero gold, and lists
                // one item per slot that RebirthPanel made (four). Opening it also stores 2 under
                // ui-rebirth in PlayerPrefs.
                Assert.True(panel.empty.activeSelf);
                Assert.Equal("0", panel.gold.text);
                Assert.Equal(4, panel.itemList.Count);
                Assert.Equal(2, PlayerPrefs.GetInt("ui-rebirth"));
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// Checks that error, confirm and function-not-open dialogs show their texts and that each
        /// button runs its callback and closes the dialog, plus the task guide's not-satisfied
        /// dialog.
        /// </summary>
        [Fact]
        public void DialogsShowTheirTextsAndAnswerTheirButtons()
        {
            using (Host h = Host.InGame(null))
            {
                AudioClip clip = new AudioClip();
                // Maps the key error-1 to a clip, so the sound played with the error dialog can be
                // checked on the SoundAudioSource asset's AudioSource.
                AudioManager.instance.audioMap = new ObjectCollection { keys = { "error-1" }, values = { clip } };
                SoundAudioController sound = Player.Asset("SoundAudioSource").AddComponent<SoundAudioController>();
                sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
                // The two numbers fill the ui.box.vip text, 2 as the level the box is seen from
                // and 5 as the level it opens from, as the expected string shows.
                UIManager.Instance.popErrorDlg("ui.box.vip", 2, 5);
                h.RunUntil(() => Host.Dialog() != null);
                Assert.Equal("Seen from VIP 2, opened from VIP 5.", Host.Dialog());
                Assert.Same(clip, h.App.GetComponentInChildren<SoundAudioController>().audioSource.clip);
                Host.Top<ConfirmDialogue>().onCancel();
                Assert.Null(Host.Dialog());

                List<string> answers = new List<string>();
                // Confirm runs only the first callback and cancel only the second, so two dialogs
                // answered confirm then cancel leave yes then no.
                UIManager.Instance.popConfirmDlg("ui.building.isMove", () => answers.Add("yes"), () => answers.Add("no"));
                Assert.Equal("ui.building.isMove", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                UIManager.Instance.popConfirmDlg("ui.building.isMove", () => answers.Add("yes"), () => answers.Add("no"));
                Host.Top<ConfirmDialogue>().onCancel();
                Assert.Equal(new[] { "yes", "no" }, answers);
                Assert.Null(Host.Dialog());

                // The function-not-open event goes to HomeRoot, where FounctionNotOpenAction is
                // registered for it.
                GameObject home = (GameObject)Variables["HomeRoot"];
                Host.AddAction<FounctionNotOpenAction>(home, "Game.FounctionNotOpen");
                EventManager.Instance.pushEvent(LuaUtil.createGameEvent("Game.FounctionNotOpen"), home);
                h.RunUntil(() => Host.Dialog() != null);
                Assert.Equal("ui.confirm.name.founctionNotOpen", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.Null(Host.Dialog());

                // Clicking the guide on a task in state 2 raises Game.NotSatisfied on the icon.
                // NotSatisfiedAction handles it there, which is why the icon needs its own
                // ActionProcessor, and the dialog is up with no frame stepped.
                UITaskIconController icon = TaskIcon(new DTask { Id_I = "t1", RefId = "task-fw", State = 2 }, AwardItem());
                icon.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
                Host.AddAction<NotSatisfiedAction>(icon.gameObject, "Game.NotSatisfied");
                TaskGuideDelegate guide = LaunchScene.Child(icon.gameObject, "Go").AddComponent<TaskGuideDelegate>();
                guide.uiRoot = icon.gameObject;
                guide.onClick(guide.gameObject);
                Assert.Equal("ui.task.Not.Satisfied", Host.Dialog());
                Host.Top<ConfirmDialogue>().onCancel();
                Assert.Null(Host.Dialog());
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// Logs in with a reply that carries no account, expects the player-info error dialog with
        /// no waiting indicator left up, and checks that confirming it turns the login screen to
        /// its register view.
        /// </summary>
        [Fact]
        public void LoginWithNoAccountTellsTheErrorAndConfirmOpensRegister()
        {
            using (Host h = new Host(true, true))
            {
                // The MLogin request is echoed back unfilled, so its reply holds no player; every
                // other message gets LoginReply with null.
                h.Server.Responder = m => m is MLogin ? m : h.LoginReply(m, null);
                LoginDelegate login = h.BootToLogin("hero1");
                login.onClick(login.gameObject);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.playerInfo.error", Host.Dialog());
                Assert.False(UIManager.waiting.isShow);
                // Confirming the error hides the start view and shows the register view.
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.Null(Host.Dialog());
                Assert.True(login.loginCtrl.registerView.activeSelf);
                Assert.False(login.loginCtrl.startView.activeSelf);
            }
        }

        /// <summary>
        /// The bill board opens on its own after entering Home, with rows ordered by priority. A
        /// second Game.ShowBill does not ask the server again.
        /// </summary>
        [Fact]
        public void AnnouncementBoardShowsOncePerProcessSortedByPriority()
        {
            // ShowBillBoardAction is registered on Home for Game.ShowBill; the test fires nothing
            // before the wait below, so entering Home is what triggers the board.
            using (Host h = HomeTests.AtHome(null, home => LaunchScene.AddAction<ShowBillBoardAction>(home, home, "Game.ShowBill")))
            {
                Host.Prefab<UIBillBoardController>("UIBillBoard");
                Host.Prefab<UIBillItemController>("BillItem-1");
                // Every reply gets the same two announcements; the cast relies on
                // MAnnouncementList being the only message sent here.
                h.Server.Responder = m =>
                {
                    ((MAnnouncementList)m).AnnouncementList = new List<DAnnouncement> { Bill("a1", 1), Bill("a2", 5) };
                    return m;
                };
                Assert.True(h.RunUntil(() => Host.Top<UIBillBoardController>() != null));
                Transform rows = Host.Top<UIBillBoardController>().billAnchor;
                // Priority 5 sorts above priority 1, so a2 comes before a1; a third row,
                // bill.spec, follows that did not come from the reply.
                Assert.Equal(new[] { "bill.a2", "bill.a1", "bill.spec" }, new[] { Title(rows, 0), Title(rows, 1), Title(rows, 2) });
                Assert.Equal("bill.a2.content", rows.GetChild(0).GetComponent<UIBillItemController>().content1.text);
                Assert.False(UIManager.waiting.isShow);

                // Even with delay 0 and ten frames to act, the server still holds just one
                // announcement request.
                GameEvent again = LuaUtil.createGameEvent("Game.ShowBill");
                again.Param.Add("delay", "0");
                EventManager.Instance.pushEvent(again, (GameObject)Variables["HomeRoot"]);
                h.RunUntil(() => false, 10);
                Assert.Single(h.Server.Received, m => m is MAnnouncementList);
            }
        }

        /// <summary>
        /// While the tutorial runs, Home never requests announcements and leaves no waiting
        /// indicator up.
        /// </summary>
        [Fact]
        public void AnnouncementBoardStaysAwayDuringTheTutorial()
        {
            using (Host h = HomeTests.AtHome(null, home => LaunchScene.AddAction<ShowBillBoardAction>(home, home, "Game.ShowBill")))
            {
                // The execute_newb constant lets the tutorial run, and init(9) starts it; 40
                // frames are stepped to give a board request time to happen.
                FennoDexApplication.Instance.Constant["execute_newb"] = true;
                NewbFSM.instance.init(9);
                Assert.True(NewbFSM.instance.isRunning);
                h.RunUntil(() => false, 40);
                Assert.DoesNotContain(h.Server.Received, m => m is MAnnouncementList);
                Assert.False(UIManager.waiting.isShow);
            }
        }

        /// <summary>
        /// With the SDK on, buying diamonds sends nothing to the server. The native pay-success
        /// callback then sends PAY_SUCCESS, and its reply updates VIP data, the profile and every
        /// label showing them.
        /// </summary>
        [Fact]
        public void PaymentIsUnpaidFromTheGameAndAppliedWhenReportedAsMade()
        {
            using (Host h = HomeTests.AtHome(e => e.VipData = new DVip { VipExp = 50 }))
            {
                // VipPanel returns the registered prefab; after the panel is opened, vip is
                // replaced by the live instance from Host.Top.
                UIVipController vip = VipPanel();
                // WithSDK set to 1 sends the purchase to the native side: after confirming, the
                // waiting indicator shows and then hides while the server receives nothing.
                PlayerPrefs.SetString("WithSDK", "1");
                GameEvent open = LuaUtil.createGameEvent("Game.PopUI");
                open.Param.Add("uiName", "UIVip");
                open.Param.Add("bundleName", "Global");
                open.Param.Add("param", 0);
                EventManager.Instance.pushEvent(open, h.App);
                Assert.True(h.RunUntil(() => Host.Top<UIVipController>() != null));
                vip = Host.Top<UIVipController>();
                Assert.Equal("20", vip.curDiamondNum1.text);
                BuyDiamondDelegate buy = vip.grid.GetChild(0).GetComponentInChildren<BuyDiamondDelegate>();
                buy.onClick(buy.gameObject);
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.True(UIManager.waiting.isShow);
                Assert.True(h.RunUntil(() => !UIManager.waiting.isShow));
                Assert.Empty(h.Server.Received);

                // The reply's CurRes is {100, 80} and the diamond labels show 80, the second
                // entry; the task test shows gold reading the first entry.
                h.Server.Responder = m =>
                {
                    MVipOperation op = (MVipOperation)m;
                    op.ResVipData = new DVip { Mark = 1, VipLevel = 1, VipExp = 110 };
                    op.ResPlayerProfile = new DPlayerProfile { Id_I = "p1", Mark = 1, Level = 3, CurRes = new List<long> { 100, 80 }, TaskList = new List<DTask>() };
                    return op;
                };
                // The native callback carries the order id; the MVipOperation it sends holds that
                // id and the city c1.
                h.App.GetComponent<K0.Native.NativeCallback>().onPaySuccessed("order-7");
                Assert.True(h.RunUntil(() => vip.curDiamondNum1.text == "80"), string.Join("\n", Player.Exceptions));
                MVipOperation sent = h.Sent<MVipOperation>();
                Assert.Equal(MVipOperationConstants.PAY_SUCCESS, sent.OpType);
                Assert.Equal(new[] { "order-7", "c1" }, new[] { sent.AppOrderId, sent.CityId });
                // VipLevel 1 from the reply is stored and activates row "1" both on the main
                // screen and in the panel's progress rows.
                Assert.Equal(1, (Variables["DVip"] as DVip).VipLevel);
                Assert.True(UIMainController.Instance.vipLevelParent.Find("1").gameObject.activeSelf);
                Assert.Equal("80", UIMainController.Instance.diamondLabel.text);
                Assert.True(vip.vipProgressLevelParent.Find("1").gameObject.activeSelf);
                Assert.False(UIManager.waiting.isShow);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// Without an SDK login the account is none_null and the channel none. A success message
        /// sets both, a failure shows its reason as a dialog key, and logout clears the account and
        /// returns to login.
        /// </summary>
        [Fact]
        public void SdkSignInSetsTheChannelAndAccountAndTellsAFailure()
        {
            using (Host h = new Host(true, true))
            {
                h.Server.Responder = m => h.LoginReply(m, null);
                PlayerPrefs.SetString("WithSDK", "1");
                h.BootToLogin("hero1");
                // The ContainsKey guard keeps the wait from throwing before account exists in
                // Variables.
                Assert.True(h.RunUntil(() => "none_null".Equals(Variables.ContainsKey("account") ? Variables["account"] : null)));
                Assert.Equal("none", Variables["ChannelId"]);

                // SendMessage on the app stands for the native callback; its argument is channel
                // and user split at the colon. For 800004 the account is prefixed with 160101_,
                // while for 800100 it is prefixed with the channel id itself.
                h.App.SendMessage("onLoginSuccessed", "800004:u7");
                Assert.Equal(new[] { "800004", "160101_u7" }, new[] { Variables["ChannelId"], Variables["account"] });
                h.App.SendMessage("onLoginSuccessed", "800100:u8");
                Assert.Equal("800100_u8", Variables["account"]);

                // The failure text timeout is shown as the dialog key ui.confirm.error.timeout.
                h.App.SendMessage("onLoginFailed", "timeout");
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.confirm.error.timeout", Host.Dialog());

                // Logout removes the account at once, and within three frames a LoginController is
                // back in the scene.
                h.App.SendMessage("onLogoutSuccessed", "switch");
                Assert.False(Variables.ContainsKey("account"));
                h.RunUntil(() => false, 3);
                Assert.NotNull(h.Scene.GetComponentInChildren<LoginController>());
            }
        }

        /// <summary>
        /// Escape asks to quit. Cancel closes the dialog, a second Escape closes it without
        /// quitting, and confirm sets QuitRequested.
        /// </summary>
        [Fact]
        public void EscapeAsksToQuitConfirmQuitsAndASecondEscapeClosesTheDialog()
        {
            using (Host h = Host.InGame())
            {
                // The quit dialog is built from the CommonConfirm-2 prefab, so it is registered
                // before the first key press.
                ConfirmDialog("CommonConfirm-2");
                // KeysDown holds a simulated press for the player to report on a coming frame.
                Player.KeysDown.Add(KeyCode.Escape);
                // The quit dialog lives under uiMaskRootAttach, so its child count tells whether a
                // dialog is up.
                Assert.True(h.RunUntil(() => UIManager.Instance.uiMaskRootAttach.childCount == 1));
                ConfirmDialogue quit = UIManager.Instance.uiMaskRootAttach.GetComponentInChildren<ConfirmDialogue>();
                Assert.Equal("ui.confirm.context.quit game or not", quit.text.text);
                quit.onCancel();
                h.RunUntil(() => false, 1);
                // After cancel and one frame, the dialog object is destroyed (Unity null).
                Assert.True(quit == null);

                Player.KeysDown.Add(KeyCode.Escape);
                Assert.True(h.RunUntil(() => UIManager.Instance.uiMaskRootAttach.childCount == 1));
                // Escape while the dialog is open closes it, leaving no children and no quit
                // request.
                Player.KeysDown.Add(KeyCode.Escape);
                h.RunUntil(() => false, 3);
                Assert.Equal(0, UIManager.Instance.uiMaskRootAttach.childCount);
                Assert.False(Player.QuitRequested);

                Player.KeysDown.Add(KeyCode.Escape);
                Assert.True(h.RunUntil(() => UIManager.Instance.uiMaskRootAttach.childCount == 1));
                // Only confirming sets QuitRequested.
                UIManager.Instance.uiMaskRootAttach.GetComponentInChildren<ConfirmDialogue>().onConfirm();
                Assert.True(Player.QuitRequested);
            }
        }

        /// <summary>
        /// Two requests posted together reach the server as two messages, and each reply goes only
        /// to its own request's handler. An error container shows its message, hides the waiting
        /// indicator and runs no handler.
        /// </summary>
        [Fact]
        public void HttpTransportSendsAFramesRequestsInOneContainerAndHandsEachReplyToItsRequest()
        {
            using (Host h = Host.InGame())
            {
                List<object> handled = new List<object>();
                // createInstance makes a request for a message type; HandleMessage is called with
                // the finished request.
                HttpRequest notice = HttpRequest.createInstance(typeof(MNotice));
                notice.HandleMessage = r => handled.Add(r.ResponseData);
                HttpRequest bills = HttpRequest.createInstance(typeof(MAnnouncementList));
                bills.HandleMessage = r => handled.Add(MessageUtil.getResponseData(r));
                // No reply for MNotice: sent alone, its container would come back empty and its handler
                // would get a null reply; sent with MAnnouncementList, it gets nothing.
                h.Server.Responder = m =>
                {
                    if (m is MNotice) return null;
                    ((MAnnouncementList)m).AnnouncementList = new List<DAnnouncement> { Bill("a1", 1) };
                    return m;
                };
                // Both posts go out before any frame is stepped; the server sees two messages, but
                // only the bills handler runs, as the comment above explains.
                HttpTransport.Instance.post(notice);
                HttpTransport.Instance.post(bills);
                h.RunUntil(() => false, 3);
                Assert.Equal(2, h.Server.Received.Count);
                // The one handled reply is the MAnnouncementList, carrying the a1 announcement
                // from the Responder.
                Assert.Equal("a1", Assert.IsType<MAnnouncementList>(Assert.Single(handled)).AnnouncementList[0].Id_I);

                // Every reply is now a bare container with code 300 and a message; the message
                // becomes the dialog text, the waiting indicator is dismissed and handled stays at
                // one entry.
                h.Server.Responder = m => new CommonThriftContainer { Parameters = new Dictionary<string, string> { { "code", "300" }, { "message", "error.fw.busy" } } };
                UIManager.waiting.show();
                HttpTransport.Instance.post(notice);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("error.fw.busy", Host.Dialog());
                Assert.False(UIManager.waiting.isShow);
                Assert.Single(handled);
            }
        }

        /// <summary>
        /// Over a real socket to the Server's TCP port, an MNotice goes to its registered handler,
        /// and a ping follows five to seven seconds after connecting.
        /// </summary>
        [Fact]
        public void TcpTransportSendsAMessageHandsTheReplyToItsHandlerAndPingsEveryFiveSeconds()
        {
            using (Host h = new Host())
            {
                h.Server.Responder = m =>
                {
                    if (m is MNotice) ((MNotice)m).ResNoticeList = new List<DNotice> { new DNotice() };
                    return m;
                };
                // The handler is registered under MNotice's full type name; its luaName names the
                // onNotice method of the NoticeReceiver on the same object.
                MessageHandler handler = new GameObject("Notices").AddComponent<MessageHandler>();
                handler.luaName = "onNotice";
                NoticeReceiver receiver = handler.gameObject.AddComponent<NoticeReceiver>();
                TcpTransport.Instance.registerHandler(typeof(MNotice).FullName, handler);
                // connectToServer returns whether the connection was made, and the transport must
                // then report it is running.
                Assert.True(TcpTransport.Instance.connectToServer("127.0.0.1", h.Server.TcpPort));
                Assert.True(TcpTransport.Instance.IsRunning);

                float connected = Time.time;
                TcpTransport.Instance.sendMessage(new MNotice());
                // Each poll sleeps 10 ms so that real time passes while the reply travels over the
                // socket between frames.
                Assert.True(h.RunUntil(() => { Thread.Sleep(10); return receiver.got.Count == 1; }));
                Assert.Single(receiver.got[0].ResNoticeList);
                // The received list is read under its lock because the server adds to it as
                // messages arrive; up to 500 polls allow for the ping delay.
                Assert.True(h.RunUntil(() => { Thread.Sleep(10); lock (h.Server.Received) return h.Server.Received.Exists(m => m is MPing); }, 500));
                // The first ping is expected between 5 and 7 seconds after connecting, which
                // leaves room for frame and sleep timing.
                Assert.InRange(Time.time - connected, 5f, 7f);
                // Ping traffic must not reach the notice handler, so only the one notice was
                // received.
                Assert.Single(receiver.got);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>
        /// Keeps each MNotice that the handler delivers to onNotice, in arrival order.
        /// </summary>
        public class NoticeReceiver : MonoBehaviour
        {
            public List<MNotice> got = new List<MNotice>();

            void onNotice(MNotice notice)
            {
                got.Add(notice);
            }
        }

        /// <summary>
        /// The player data cache keeps the record with the higher Mark, refuses records no newer
        /// than a removal, and rebuilds the hero sort tables. Updates to EquipList also set or
        /// clear the bag's new icon.
        /// </summary>
        [Fact]
        public void PlayerDataCacheKeepsTheNewestRecordsRefusesRemovedOnesAndRebuildsTheSortTablesAndMarks()
        {
            using (Host h = HomeTests.AtHome(e =>
            {
                // The Home setup marks the bag as new and sets the first hero's level before the
                // cache is exercised.
                e.BagProfile.NewBag = 2;
                e.HeroList[0].Level = 1;
            }))
            {
                K0Util cache = K0Util.instance;
                // d1 is set with FightState 1, and hero b1 below is placed in d1.
                cache.updatePlayerDataList("DungeonList", new List<DDungeon> { new DDungeon { Id_I = "d1", RefId = "dungeon-1", FightState = 1 } });
                cache.updatePlayerDataList("HeroBagList", new List<DHero> { Hero("b1", "hero-fwb", 0, "d1"), Hero("b2", "hero-fw", 0, null), Hero("b3", "hero-fwb", 0, null) });
                // The sorted table holds b2, h1 and b3, leaving out b1, which is in d1; the
                // level-limited table also drops b3.
                Assert.Equal(new[] { "b2", "h1", "b3" }, Ids("HeroBlueAndPurpleListSort"));
                Assert.Equal(new[] { "b2", "h1" }, Ids("HeroBlueAndPurpleListSortLimitLv"));

                // stale has the same Mark 0 as the stored b3, so the update is refused and returns
                // the stored record, Level 1, not 9.
                DHero stale = Hero("b3", "hero-fwb", 0, null);
                stale.Level = 9;
                Assert.Equal(1, ((DHero)cache.updatePlayerData("HeroBagList", stale)).Level);
                // Mark 2 is newer, so the passed object itself is returned and stored in b3's
                // place at index 2.
                DHero newer = Hero("b3", "hero-fwb", 2, null);
                Assert.Same(newer, cache.updatePlayerData("HeroBagList", newer));
                Assert.Same(newer, (Variables["HeroBagList"] as List<DHero>)[2]);

                // Removing with Mark 3 takes b3 out of the tables; a list update with Mark 3, no
                // newer than the removal, is refused, while Mark 4 adds it back at the end.
                cache.removePlayerData("HeroBagList", Hero("b3", "hero-fwb", 3, null));
                Assert.Equal(new[] { "b2", "h1" }, Ids("HeroBlueAndPurpleListSort"));
                cache.updatePlayerDataList("HeroBagList", new List<DHero> { Hero("b3", "hero-fwb", 3, null) });
                Assert.Equal(new[] { "b1", "b2" }, Ids("HeroBagList"));
                cache.updatePlayerDataList("HeroBagList", new List<DHero> { Hero("b3", "hero-fwb", 4, null) });
                Assert.Equal(new[] { "b1", "b2", "b3" }, Ids("HeroBagList"));

                // New equipment turns on the bag's new icon; with ui-bag-mark at 2, an update
                // carrying Mark 1 turns it off.
                cache.updatePlayerDataList("EquipList", new List<DEquip> { new DEquip { Id_I = "e1", RefId = "equip-fw" } });
                Assert.True(UIMainController.Instance.bagNewIcon.activeSelf);
                PlayerPrefs.SetInt("ui-bag-mark", 2);
                cache.updatePlayerData("EquipList", new DEquip { Id_I = "e1", RefId = "equip-fw", Mark = 1 });
                Assert.False(UIMainController.Instance.bagNewIcon.activeSelf);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// Checks the summed battle and extended attributes for one hero, plus two previews.
        /// LevelUpX1 raises the first value from 449.9 to 464.2, and QhLvUpX-2 lowers the extended
        /// values from 14, 8, 2, 1 to 11, 6, 1, 1.
        /// </summary>
        [Fact]
        public void HeroBattlePropertiesSumLevelStarPassiveEquipmentAndBuildingBuffs()
        {
            using (Host h = Host.InGame())
            {
                DHero hero = new DHero
                {
                    Id_I = "h9", RefId = "hero-fwb", Level = 25, Star = 3, QhLevel = 2, BuildingBuff = 0.1, AwakenSkillOpenLv = new List<int> { 3 },
                    BattleBuff = new List<double> { 5, 3, 0 }, ExtendBuff = new List<double> { 1, 1, 1, 1 }
                };
                float[] battle = LuaUtil.getBattleAttribute(hero);
                // The float sums are compared with a 0.01 tolerance, since exact equality would
                // fail on rounding.
                Assert.Equal(new[] { 449.9f, 140.8f, 39.6f }, battle, (a, b) => System.Math.Abs(a - b) < 0.01f);
                Assert.Equal(464.2f, LuaUtil.getBattleAttribute(hero, "LevelUpX1")[0], 2);
                Assert.Equal(new[] { 14f, 8f, 2f, 1f }, LuaUtil.getExtendAttribute(hero));
                Assert.Equal(new[] { 11f, 6f, 1f, 1f }, LuaUtil.getExtendAttribute(hero, "QhLvUpX-2"));
            }
        }

        /// <summary>
        /// Movement, jump and disappear, fading damage titles, flash, squash, shake and the
        /// avatar's effect pool, each checked on its own objects.
        /// </summary>
        [Fact]
        public void VisualsMoveFadeFlashScaleShakeAndPoolTheirEffects()
        {
            using (Host h = Host.InGame())
            {
                Transform camera = new GameObject("Camera").transform;
                // The camera is placed far away, so the roles Role builds never load their
                // avatars.
                camera.position = new Vector3(0, 5000, 0);

                // A hero jumps, walks off to its building and is gone; its move action takes the role it is handed.
                HeroController hero = Role<HeroController>("Hero", camera);
                GameObject heroObj = hero.gameObject;
                // The move action is created here and handed to the disappear action as
                // moveAction; the event's roleCtrl names which role moves.
                MoveToAction walk = LaunchScene.AddAction<MoveToAction>(heroObj, heroObj, "Game.MoveTo");
                walk.speed = 100;
                MoveDisappearAction disappear = LaunchScene.AddAction<MoveDisappearAction>(heroObj, heroObj, "Game.MoveDisappear");
                disappear.roleObject = heroObj;
                disappear.moveAction = walk;
                disappear.jumpAction = LaunchScene.AddAction<TimingAction>(heroObj, heroObj, "Game.JumpTiming");
                GameEvent leave = LuaUtil.createGameEvent("Game.MoveDisappear");
                leave.Param.Add("roleCtrl", hero);
                leave.Param.Add("targetPos", new Vector3(-40, 0, 0));
                leave.Param.Add("run", false);
                leave.Param.Add("jump", true);
                // pushEventAndExcute runs the event at once, so the role is already in its shengli
                // animation.
                EventManager.Instance.pushEventAndExcute(leave, heroObj);
                Assert.Equal("shengli", hero.baseAnimation);
                // After 15 frames the role is still at the origin, since the jump comes before the
                // walk.
                h.RunUntil(() => false, 15);
                Assert.Equal(Vector3.zero, heroObj.transform.localPosition);
                Assert.True(h.RunUntil(() => hero.baseAnimation == "walk"));
                h.RunUntil(() => false, 5);
                // Five walking frames at speed 100 leave it partway to -40, between -39 and -1;
                // the role is destroyed once it arrives.
                Assert.InRange(heroObj.transform.localPosition.x, -39f, -1f);
                Assert.True(h.RunUntil(() => heroObj == null));

                // A UI role walks right, turning to face its way, and idles at the target.
                UIMonsterController monster = Role<UIMonsterController>("Monster", camera);
                UIMoveToAction uiWalk = LaunchScene.AddAction<UIMoveToAction>(monster.gameObject, monster.gameObject, "Game.MoveTo");
                uiWalk.speed = 200;
                GameEvent move = LuaUtil.createGameEvent("Game.MoveTo");
                move.Param.Add("roleCtrl", monster);
                move.Param.Add("targetPos", new Vector3(30, 20, 0));
                EventManager.Instance.pushEventAndExcute(move, monster.gameObject);
                // The target lies to the right, so isRight is set; the animation names walk_L and
                // idle_L are used as they stand, and the role ends exactly on the target.
                Assert.True(monster.isRight);
                Assert.Equal("walk_L", monster.baseAnimation);
                Assert.True(h.RunUntil(() => uiWalk.Finished));
                Assert.Equal(new Vector3(30, 20, 0), monster.transform.localPosition);
                Assert.Equal("idle_L", monster.baseAnimation);

                // A damage title made of one sprite a character, centred, rising and fading, then back in the cache.
                EffectTitleController titlePrefab = Player.Asset("EffectTitle").AddComponent<EffectTitleController>();
                tk2dSpriteCollectionData font = titlePrefab.gameObject.AddComponent<tk2dSpriteCollectionData>();
                foreach (string digit in new[] { "Exp1", "Exp2" }) font.spriteDefinitions.Add(new tk2dSpriteDefinition { name = digit, size = new Vector3(10, 10, 0) });
                titlePrefab.template = titlePrefab.gameObject.AddComponent<tk2dSprite>();
                titlePrefab.template.Collection = font;
                BottomExpController exp = new GameObject("Exp").AddComponent<BottomExpController>();
                exp.anchor = LaunchScene.Child(exp.gameObject, "Anchor").transform;
                // setData(121) gives three glyphs at x 0, 8 and 16; the title is shifted by -8,
                // half of the 16-unit span, which centres it on the anchor.
                exp.setData(121);
                EffectTitleController title = exp.anchor.GetComponentInChildren<EffectTitleController>();
                Assert.Equal(3, title.transform.childCount);
                Assert.Equal(new[] { 0f, 8f, 16f }, new[] { 0, 1, 2 }.Select(i => title.transform.GetChild(i).localPosition.x));
                Assert.Equal(-8f, title.transform.localPosition.x);
                // After 13 frames the first glyph's alpha is about 0.5 and the title has risen
                // above y 80; it is later deactivated and kept for reuse.
                h.RunUntil(() => false, 13);
                Assert.InRange(title.transform.GetChild(0).GetComponent<tk2dSprite>().color.a, 0.45f, 0.55f);
                Assert.True(title.transform.localPosition.y > 80);
                Assert.True(h.RunUntil(() => !title.gameObject.activeSelf));

                // A flash swings the sprites' colour and stops on white; a squash-and-stretch ends at its size.
                GameObject target = new GameObject("Target");
                tk2dSprite body = LaunchScene.Child(target, "Body").AddComponent<tk2dSprite>();
                FlashController flash = target.AddComponent<FlashController>();
                flash.target = target;
                flash.freq = 2;
                PingPongScaleController squash = body.gameObject.AddComponent<PingPongScaleController>();
                // One frame is stepped before play and start so that both components are
                // initialised.
                h.RunUntil(() => false, 1);
                flash.play();
                squash.start();
                h.RunUntil(() => false, 4);
                // After four frames alpha is 0.68; the scale x gains exactly what y loses (0.1067
                // each), so the two always sum to 2.
                Assert.Equal(0.68f, body.color.a, 2);
                Assert.Equal(new[] { 1.1067f, 0.8933f }, new[] { body.scale.x, body.scale.y }, (a, b) => System.Math.Abs(a - b) < 0.001f);
                // stop sets the colour back to white at once; the scale returns to one within 12
                // more frames.
                flash.stop();
                Assert.Equal(Color.white, body.color);
                h.RunUntil(() => false, 12);
                Assert.Equal(Vector3.one, body.scale);

                // A shake pushes the object away from the blow and brings it back.
                ShakeController shake = target.AddComponent<ShakeController>();
                shake.shakeObject = body.gameObject;
                // A blow of +10 on x pushes the body to -5, half the force and opposite to it,
                // then back to 0; exact float comparison is used.
                shake.shake(new Vector3(10, 0, 0));
                Assert.True(h.RunUntil(() => body.transform.localPosition.x == -5f));
                Assert.True(h.RunUntil(() => body.transform.localPosition.x == 0f));

                // A hero avatar pools two of each attack effect and lends them out.
                GameObject avatorObj = new GameObject("HeroAvator");
                // The object stays inactive while its fields are wired, so the components' setup
                // on activation sees them filled in.
                avatorObj.SetActive(false);
                HeroAvatorController avator = avatorObj.AddComponent<HeroAvatorController>();
                avator.avatorObj = LaunchScene.Child(avatorObj, "Avator");
                avator.avatorObj.AddComponent<Animator>();
                avator.avatorObj.AddComponent<AnimationEventListener>();
                avator.cacheAnchor = LaunchScene.Child(avatorObj, "CacheAnchor").transform;
                avatorObj.SetActive(true);
                // init fills cacheAnchor with 38 pooled effects.
                Assert.True(avator.init());
                Assert.Equal(38, avator.cacheAnchor.childCount);
                // Two loans of emit-1 come back active, unparented and distinct; a third returns
                // null because the pool holds two.
                GameObject first = avator.loadCacheEffect("emit-1"), second = avator.loadCacheEffect("emit-1");
                Assert.True(first.activeSelf && first.transform.parent == null && second != first);
                Assert.Null(avator.loadCacheEffect("emit-1"));
                // Returning an effect deactivates it and puts it back under cacheAnchor.
                avator.removeEffect("emit-1", first);
                Assert.False(first.activeSelf);
                Assert.Same(avator.cacheAnchor, first.transform.parent);
                // Destroying the avatar also destroys the copy still on loan, although it was
                // unparented; this is checked two frames later with Unity null.
                Object.Destroy(avatorObj);
                h.RunUntil(() => false, 2);
                Assert.True(second == null);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// In auto battle a dropped bubble adds its skill point by itself. A tapped bubble adds the
        /// point at once and flies to the hero whose skill it fills.
        /// </summary>
        [Fact]
        public void BattleBubblesAreCollectedByThemselvesInAutoBattleAndFlyToTheirHeroWhenTapped()
        {
            using (Host h = BattleTests.InBattle())
            {
                BattlePVEWorldController battle = BattleTests.Scene<BattlePVEWorldController>();
                // The skill-ready effect that the battle hero's prefab holds.
                GameObject ready = Player.Asset("SkillPrepare");
                GameObject glow = LaunchScene.Child(ready, "xiaoguo1");
                LaunchScene.Child(glow, "guang1").AddComponent<tk2dSprite>();
                LaunchScene.Child(glow, "lizi1").AddComponent<ParticleSystem>();
                foreach (BattleHeroController member in battle.teamList) member.roleEffects = ready;
                // Starts the battle through its start button's delegate, passing null for the
                // clicked object.
                battle.battleUIScript.GetComponentInChildren<StartBattleDelegate>().onClick(null);
                // With auto on, the first bubble's skill starts at 0 points and reaches 1 without
                // any tap.
                battle.isAuto = true;
                BubbleController bubble = Attack(h, battle);
                Assert.NotNull(bubble);
                UIBattleSkillController skill = battle.battleUIScript.skillRoot[bubble.colorType];
                Assert.Equal(0, skill.curSKillPt);
                Assert.True(h.RunUntil(() => skill.curSKillPt == 1));
                // Auto is switched off after the point is counted; the collected bubble still
                // deactivates.
                battle.isAuto = false;
                Assert.True(h.RunUntil(() => !bubble.gameObject.activeSelf));

                bubble = Attack(h, battle);
                Assert.NotNull(bubble);
                skill = battle.battleUIScript.skillRoot[bubble.colorType];
                // A tap adds the point right away; the bubble is expected to end within 5 units of
                // the hero in x and y, with z taken from the bubble so depth is ignored.
                int points = skill.curSKillPt;
                Vector3 hero = battle.getCurSkillHero(bubble.colorType).transform.position;
                bubble.onClick();
                Assert.Equal(points + 1, skill.curSKillPt);
                Assert.True(h.RunUntil(() => !bubble.gameObject.activeSelf));
                Assert.InRange((bubble.transform.position - new Vector3(hero.x, hero.y, bubble.transform.position.z)).magnitude, 0f, 5f);
                BattleTests.NoExceptions();
            }
        }

        /// <summary>Ends the heroes' attacks (the last event of their attack clip) until a bubble drops.</summary>
        static BubbleController Attack(Host h, BattleController battle)
        {
            // At most 300 rounds, so the test cannot hang; if no bubble drops, null is returned
            // and the callers' NotNull fails.
            for (int i = 0; i < 300 && Bubble(battle) == null; i++)
            {
                foreach (BattleHeroController hero in battle.teamList)
                    if (hero.getCurStateName() == "ATTACK") hero.avatorCtrl.avatorObj.SendMessage("handleAnimationEvent", "attack-over");
                h.RunUntil(() => false, 1);
            }
            return Bubble(battle);
        }

        /// <summary>The first bubble of the battle that is out.</summary>
        static BubbleController Bubble(BattleController battle)
        {
            // Bubbles sit under bubbleAnchor; the first active one in hierarchy order is returned,
            // or null if none is out.
            foreach (BubbleController b in battle.bubbleAnchor.GetComponentsInChildren<BubbleController>())
                if (b.gameObject.activeSelf) return b;
            return null;
        }

        /// <summary>A role whose avatar is not loaded (its camera is far away), with its action processor.</summary>
        static T Role<T>(string name, Transform camera) where T : ReloadableController
        {
            GameObject g = new GameObject(name);
            // The ActionProcessor with an empty collection lets actions be added to the role and
            // events be run on it.
            g.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            T role = g.AddComponent<T>();
            // Very large cache distances, together with the far camera, keep the avatar from
            // loading.
            role.cacheX = role.cacheY = 100000;
            role.refCameraTrans = camera;
            return role;
        }

        static DHero Hero(string id, string refId, long mark, string dungeon)
        {
            // Every hero starts at Level 1; Mark is the value the cache compares, and DungeonId
            // ties a hero to a dungeon record.
            return new DHero { Id_I = id, RefId = refId, Mark = mark, Level = 1, DungeonId = dungeon };
        }

        /// <summary>The ids of the list that Variables holds under key.</summary>
        static string[] Ids(string key)
        {
            // ConvertAll keeps list order, so asserting an id array also checks the order of the
            // list.
            return (Variables[key] as List<DHero>).ConvertAll(x => x.Id_I).ToArray();
        }

        /// <summary>A confirm dialog's prefab of the Global bundle.</summary>
        static void ConfirmDialog(string name)
        {
            // Host.Prefab registers the dialog prefab; the label is added so the dialog's text can
            // be read.
            ConfirmDialogue dialog = Host.Prefab<ConfirmDialogue>(name);
            dialog.text = dialog.gameObject.AddComponent<UILabel>();
        }

        /// <summary>The VIP panel's prefab: its level rows and a diamond pack with its buy button.</summary>
        static UIVipController VipPanel()
        {
            UIVipController vip = Host.Prefab<UIVipController>("UIVip");
            // Rows 0 to 15 are made in each of the three parents, so Find can reach the row for
            // any VIP level in that range.
            for (int i = 0; i <= 15; i++)
                foreach (Transform row in new[] { vip.vipLevelParent, vip.vipLogoParent, vip.vipProgressLevelParent })
                    LaunchScene.Child(row.gameObject, i.ToString());
            UIShopDiamondItemController item = Host.Prefab<UIShopDiamondItemController>("DiamondItem");
            item.diamondIcon.atlas = item.gameObject.AddComponent<UIAtlas>();
            // The icon's atlas holds a d-60 sprite, 40 by 40.
            item.diamondIcon.atlas.spriteList.Add(new UISpriteData { name = "d-60", width = 40, height = 40 });
            // The buy button is a child of the pack item and points back at it; the test finds it
            // under the first row of the panel's grid.
            LaunchScene.Child(item.gameObject, "Buy").AddComponent<BuyDiamondDelegate>().uiRootCtrl = item;
            vip.diamondShopItem = item.gameObject;
            ConfirmDialog("CommonConfirm-2");
            return vip;
        }

        static DAnnouncement Bill(string id, int priority)
        {
            // Title and content are derived from the id: a2 gives bill.a2 and bill.a2.content.
            return new DAnnouncement { Id_I = id, Title = "bill." + id, Content = "bill." + id + ".content", Priority = priority };
        }

        static string Title(Transform rows, int i)
        {
            // Reads the title label of row i under the board's anchor.
            return rows.GetChild(i).GetComponent<UIBillItemController>().title.text;
        }

        /// <summary>
        /// Collecting a done task sends COLLECT, merges the award's props and profile, and shows
        /// both the level-up and reward popups. Accepting sends ACCEPT, applies the reply's own
        /// profile and still shows the reward popup.
        /// </summary>
        [Fact]
        public void CollectingOrAcceptingATaskAppliesTheReplyAndShowsTheRewards()
        {
            // State 3 is the task state that the Complete button collects.
            DTask task = new DTask { Id_I = "t1", RefId = "task-fw", State = 3 };
            using (Host h = HomeTests.AtHome(e => e.PlayerProfile.TaskList.Add(task)))
            {
                UIAwardItemController award = AwardItem();
                RewardPopup<UICommonHuoDe1Controller>("UICommonHuoDe", award);
                Host.Prefab<UICombatLevelUpController>("UICombatLevelUp");
                UITaskIconController icon = TaskIcon(task, award);
                // The task-fw task shows two award rows on its icon.
                Assert.Equal(2, icon.awardTrans.childCount);
                CompleteTask button = LaunchScene.Child(icon.gameObject, "Complete").AddComponent<CompleteTask>();
                button.uiRoot = icon.gameObject;
                // The award carries one prop and a profile raising the level to 5 with gold 600.
                h.Server.Responder = m =>
                {
                    ((MTaskOperation)m).Award = new AwardWrapper
                    {
                        PropList = new List<DProp> { new DProp { Id_I = "pr1", RefId = "prop-fw", PropNum = 2 } },
                        PlayerProfile = new DPlayerProfile { Id_I = "p1", Mark = 1, Level = 5, CurRes = new List<long> { 600, 20 }, TaskList = new List<DTask>() }
                    };
                    return m;
                };
                // The waiting indicator is up as soon as the request goes out and is down once the
                // popup has been shown.
                button.onClick(button.gameObject);
                Assert.True(UIManager.waiting.isShow);
                Assert.True(h.RunUntil(() => Host.Top<UICommonHuoDe1Controller>() != null), string.Join("\n", Player.Exceptions));

                MTaskOperation sent = h.Sent<MTaskOperation>();
                Assert.Equal(MTaskOperationConstants.COLLECT, sent.OpType);
                // The request carries city c1, task t1 and bag id bag.
                Assert.Equal(new[] { "c1", "t1", "bag" }, new[] { sent.CityId, sent.TaskId, sent.BagId });
                Assert.Equal("prop-fw", (Variables["PropList"] as List<DProp>)[0].RefId);
                Assert.Equal(5, (Variables["DPlayerProfile"] as DPlayerProfile).Level);
                Assert.Equal("600", UIMainController.Instance.goldLabel.text);
                Assert.False(UIMainController.Instance.taskNumIcon.activeSelf);
                UICombatLevelUpController levelUp = UIManager.Instance.uiAttach.Find("UICombatLevelUp").GetComponent<UICombatLevelUpController>();
                // The level-up popup shows the king level going from 3 to 5, with power up 8.
                Assert.Equal(new[] { "3", "5", "8" }, new[] { levelUp.preKingLevel.text, levelUp.curKingLevel.text, levelUp.powerUpValue.text });
                UICommonHuoDe1Controller popup = Host.Top<UICommonHuoDe1Controller>();
                Assert.Equal(2, popup.itemAhcor.childCount);
                Assert.Equal("X500", popup.itemAhcor.GetChild(0).GetComponent<UIAwardItemController>().resItemNum.text);
                Assert.False(UIManager.waiting.isShow);

                // Accepting: the reply's own profile, no bag merge and no level-up, and the reward popup all the same.
                UIManager.Instance.popAllUI();
                DTask fresh = new DTask { Id_I = "t2", RefId = "task-fw", State = 1 };
                button = LaunchScene.Child(TaskIcon(fresh, award).gameObject, "Accept").AddComponent<CompleteTask>();
                button.uiRoot = button.transform.parent.gameObject;
                h.Server.Responder = m =>
                {
                    ((MTaskOperation)m).PlayerProfile = new DPlayerProfile { Id_I = "p1", Mark = 2, Level = 5, CurRes = new List<long> { 700, 20 }, TaskList = new List<DTask>() };
                    return m;
                };
                button.onClick(button.gameObject);
                Assert.True(h.RunUntil(() => Host.Top<UICommonHuoDe1Controller>() != null));
                Assert.Equal(MTaskOperationConstants.ACCEPT, h.Sent<MTaskOperation>().OpType);
                Assert.Equal("700", UIMainController.Instance.goldLabel.text);
                Assert.Single(Variables["PropList"] as List<DProp>);
                // The accept reply keeps level 5, and no UICombatLevelUp is opened; PropList still
                // holds only the earlier prop.
                Assert.Null(UIManager.Instance.uiAttach.Find("UICombatLevelUp"));
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// collectAward's strings name a resource and a count after X; the first one is shown
        /// apart, while entries with a zero count or no resource produce no row.
        /// </summary>
        [Fact]
        public void SecondRewardPopupShowsTheFirstApartAndCapsGold()
        {
            using (Host h = HomeTests.AtHome())
            {
                RewardPopup<UICommonHuoDe2Controller>("UICommonHuoDe-2", AwardItem());
                // 200000000 gold is shown in oneTrans as X99999999, the cap; only r1X50 makes a
                // row in itemAhcor, and one object is placed under uiPsRootAttach.
                LuaUtil.collectAward(new[] { "r0X200000000", "r1X50", "kexpX0", "null" }, 2);
                Assert.True(h.RunUntil(() => Host.Top<UICommonHuoDe2Controller>() != null));
                UICommonHuoDe2Controller popup = Host.Top<UICommonHuoDe2Controller>();
                UIAwardItemController first = popup.oneTrans.GetChild(0).GetComponent<UIAwardItemController>();
                Assert.Equal(new[] { "icon-gold", "X99999999" }, new[] { first.resIconSprite.spriteName, first.resItemNum.text });
                Assert.Equal(1, popup.itemAhcor.childCount);
                Assert.Equal("X50", popup.itemAhcor.GetChild(0).GetComponent<UIAwardItemController>().resItemNum.text);
                Assert.Equal(1, UIManager.Instance.uiPsRootAttach.childCount);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// Pressing an equipment item opens the tip on its right-hand side with the item's name and
        /// stats; releasing it hides the tip.
        /// </summary>
        [Fact]
        public void PressingAnItemShowsItsTipWithTheEquipmentStats()
        {
            using (Host h = HomeTests.AtHome())
            {
                UITipsController tips = Host.Prefab<UITipsController>("UITips");
                UIAwardItemController item = (UIAwardItemController)UnityEngine.Object.Instantiate(AwardItem());
                // The item name equip-fwX1 is read as equipment equip-fw with count 1.
                item.InitItem(new Dictionary<string, object> { { "itemName", "equip-fwX1" } });
                // One frame lets the new instance start before its press listener is used.
                h.RunUntil(() => false, 1);
                UIEventListener.Get(item.tipTarget).onPress(item.tipTarget, true);
                UITipsController tip = UIManager.Instance.uiAttach.GetComponentInChildren<UITipsController>();
                Assert.True(tip.RTTip.activeSelf);
                Assert.False(tip.LTTip.activeSelf);
                Assert.Equal("ui.equip.name.equip-fw", tip.RTItemNameLabel.text);
                Assert.Equal("Attack 120, defence 30, life 0, speed 5", tip.RTItemDescription.text);

                UIEventListener.Get(item.tipTarget).onPress(item.tipTarget, false);
                Assert.False(tip.gameObject.activeSelf);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>A task row as the task list fills it.</summary>
        static UITaskIconController TaskIcon(DTask task, UIAwardItemController award)
        {
            // init with a taskData entry fills the row the way the task list does; award rows are
            // cloned from the given award item.
            UITaskIconController icon = Host.Wire(new GameObject("TaskIcon").AddComponent<UITaskIconController>());
            icon.awardItem = award.gameObject;
            icon.init(new Dictionary<string, object> { { "taskData", task } });
            return icon;
        }

        /// <summary>A reward row's prefab: UIAwardItemController with its widgets and the icons of the resources.</summary>
        static UIAwardItemController AwardItem()
        {
            UIAwardItemController award = Host.Prefab<UIAwardItemController>("AwardItem");
            // textureNames maps gold, diamond and exp to their icon sprites; five children under
            // starsTrans, named 1 to 5, serve as the item's stars.
            award.textureNames = new StringCollection { keys = { "gold", "diamond", "exp" }, values = { "icon-gold", "icon-diamond", "icon-exp" } };
            for (int i = 1; i <= 5; i++) LaunchScene.Child(award.starsTrans.gameObject, i.ToString());
            return award;
        }

        /// <summary>A reward popup's prefab of the Global bundle, its rows made from award.</summary>
        static T RewardPopup<T>(string name, UIAwardItemController award) where T : UICommonHuoDeController
        {
            T popup = Host.Prefab<T>(name);
            popup.itemObj = award.gameObject;
            // A firework asset with its controller is registered alongside each reward popup.
            Player.Asset("firework").AddComponent<fireworkEffectController>();
            return popup;
        }

        /// <summary>A panel prefab of the Global bundle whose controller keeps what init was given.</summary>
        static RecordingPanel Panel(string name)
        {
            // Player.Asset registers the named asset; the RecordingPanel on it keeps what init
            // receives.
            RecordingPanel panel = Player.Asset(name).AddComponent<RecordingPanel>();
            panel.backgroundName = "";
            return panel;
        }

        /// <summary>The rebirth panel's prefab with the widgets that opening it fills.</summary>
        static void RebirthPanel()
        {
            UIRebrithHeroController panel = Host.Prefab<UIRebrithHeroController>("UIRebrithHero");
            // Four slots, matching the four items expected in itemList when the panel opens.
            panel.smeltHeroTrans = new Transform[4];
            for (int i = 0; i < 4; i++) panel.smeltHeroTrans[i] = LaunchScene.Child(panel.gameObject, "Slot" + i).transform;
            panel.smeltItemObj = Host.Prefab<UIHeroSmeltItemController>("SmeltItem").gameObject;
        }

        /// <summary>
        /// A panel controller whose init records its argument, so tests can check what reached it.
        /// </summary>
        public class RecordingPanel : UIController
        {
            public object got;

            public override void init(object param)
            {
                got = param;
            }
        }

        /// <summary>A tutorial step that keeps the names of the panels whose closing it was told of.</summary>
        public class ClosingStep : NewbStep
        {
            /// <summary>
            /// Names of closed panels, in the order the events arrived.
            /// </summary>
            public List<string> closed = new List<string>();

            /// <summary>
            /// Built from a tutorial entry with Idx 1 on the Home scene; the test pushes it onto
            /// NewbFSM itself.
            /// </summary>
            public ClosingStep() : base(new com.model.bean.game.spec.INewb { Idx = 1, Scene = "Home", CameraAnchor = "null" }, NewbFSM.instance) { }

            public override void processEvent(NewbFSM.NewbEvent e)
            {
                // Only NET_CLOSE_UI events are kept; param[0] is the closed panel's object,
                // recorded by its name.
                if (e.type == NewbFSM.NewbEventType.NET_CLOSE_UI) closed.Add(((GameObject)e.param[0]).name);
            }
        }
}
}
