using System.Collections.Generic;
using com.message.thrift.login;
using com.fennodex.framework.message.common;
using com.jalledex.kings.ui;
using com.message.thrift.global;
using com.model.thrift.game;
using com.model.thrift.global;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Event;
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
        static Dictionary<string, object> Variables { get { return FennoDexApplication.Instance.Variables; } }

        [Fact]
        public void SwitchSceneGoesToWorldAndBackHomeAndIntoABattle()
        {
            using (Host h = Host.InGame(e =>
            {
                e.DungeonList.Add(new DDungeon { Id_I = "d1", RefId = "dungeon-fw" });
                e.HeroList.Add(new DHero { Id_I = "h2", RefId = "hero-fw" });
            }))
            {
                Variables["CurDungeonId"] = "d1";
                GameObject world = Player.Asset("World");
                world.AddComponent<SceneController>();
                world.AddComponent<ActionProcessor>().actionList = new ActionCollection();
                Host.AddAction<CoreTests.CountAction>(world, "Game.StartScene");
                GameObject home = h.Scene.transform.Find("Home").gameObject;
                SwitchSceneDelegate button = new GameObject("Switch").AddComponent<SwitchSceneDelegate>();

                button.onClick(button.gameObject);
                Assert.True(UIManager.switchSceneMask.gameObject.activeSelf);
                Assert.StartsWith("Tip:ui.loading.pictips", UIManager.switchSceneMask.tipText.text);
                Assert.True(h.RunUntil(() => !ReplaceSceneAction.isSwitching), string.Join("\n", Player.Exceptions));
                Assert.Equal("World", Variables["current_scene"]);
                Assert.Null(home.transform.parent);
                Assert.Same(h.Scene.transform.Find("World").gameObject, Variables["WorldRoot"]);
                Assert.Same(h.Scene.transform.Find("World").GetComponent<SceneController>(), Variables["SceneCtrl"]);
                Assert.False(Variables.ContainsKey("HomeRoot"));
                Assert.NotNull(ResourceManager.Instance.getBundle("WorldBK-3"));
                Assert.NotNull(ResourceManager.Instance.getBundle("boss-fw"));
                Assert.Equal(1, h.Scene.transform.Find("World").GetComponent<CoreTests.CountAction>().runs);
                Assert.False(UIManager.switchSceneMask.gameObject.activeSelf);
                Assert.Contains(h.Server.Received, m => m is com.message.thrift.city.MNotice);

                button.onClick(button.gameObject);
                Assert.True(h.RunUntil(() => !ReplaceSceneAction.isSwitching));
                Assert.Equal("Home", Variables["current_scene"]);
                Assert.Null(h.Scene.transform.Find("World"));
                Assert.NotNull(ResourceManager.Instance.getBundle("mon-fw"));
                Assert.Null(ResourceManager.Instance.getBundle("WorldBK-3"));

                GameObject battlePrefab = Player.Asset("Battle-World");
                battlePrefab.AddComponent<SceneController>();
                battlePrefab.AddComponent<ActionProcessor>().actionList = new ActionCollection();
                Variables["current_level"] = new DLevel { RefId = "lv-fw" };
                Variables["team"] = new Dictionary<string, string> { { "0", "h2" } };
                GameEvent battle = LuaUtil.createGameEvent("Game.SwitchScene");
                battle.Param.Add("sceneName", "Battle-World");
                EventManager.Instance.pushEvent(battle, h.App);
                Assert.True(h.RunUntil(() => !ReplaceSceneAction.isSwitching && "Battle".Equals(Variables["current_scene"])));
                Assert.NotNull(h.Scene.transform.Find("Battle").GetComponent<SceneController>());
                foreach (string bundle in new[] { "me-pugong-1", "boss-fw", "bk-fw", "ae-0", "ae-2" })
                    Assert.NotNull(ResourceManager.Instance.getBundle(bundle));
                Assert.Null(ResourceManager.Instance.getBundle("ae-1"));
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }
    
        [Fact]
        public void PanelsOpenAndCloseThroughTheirActionAndDelegates()
        {
            using (Host h = Host.InGame(null))
            {
                Panel("UIFw");
                Panel("UIFw-2");
                ClosingStep step = new ClosingStep();
                NewbFSM.instance.pushState(step, false);
                Dictionary<string, object> param = new Dictionary<string, object> { { "id", "x" } };
                GameEvent open = LuaUtil.createGameEvent("Game.PopUI");
                open.Param.Add("uiName", "UIFw");
                open.Param.Add("bundleName", "Global");
                open.Param.Add("param", param);
                EventManager.Instance.pushEvent(open, h.App);
                h.RunUntil(() => false, 2);
                RecordingPanel first = UIManager.Instance.getCurUI().GetComponent<RecordingPanel>();
                Assert.Equal("UIFw", first.name);
                Assert.Same(param, first.got);
                Assert.Same(param, first.transData);
                Assert.False(UIManager.waiting.isShow);

                PopUIDelegate pop = new GameObject("Open").AddComponent<PopUIDelegate>();
                pop.bundleName = "Global";
                pop.uiName = "UIFw-2";
                pop.transData = "chips";
                pop.onClick(pop.gameObject);
                RecordingPanel second = UIManager.Instance.getCurUI().GetComponent<RecordingPanel>();
                Assert.Equal("chips", second.got);
                Assert.False(first.gameObject.activeSelf);

                CloseDlgDelegate close = new GameObject("Close").AddComponent<CloseDlgDelegate>();
                close.onClick(close.gameObject);
                Assert.True(second == null);
                Assert.Same(first.gameObject, UIManager.Instance.getCurUI());
                Assert.True(first.gameObject.activeSelf);
                Assert.Equal(new[] { "UIFw-2" }, step.closed);

                pop.onClick(pop.gameObject);
                SucceedAndPopAllUIDelegate all = new GameObject("All").AddComponent<SucceedAndPopAllUIDelegate>();
                all.onClick(all.gameObject);
                Assert.Null(UIManager.Instance.getCurUI());
                Assert.Equal(new[] { "UIFw-2", "UIFw-2", "UIFw" }, step.closed);

                CompleteEquipUpDelegate done = new GameObject("Done").AddComponent<CompleteEquipUpDelegate>();
                done.uiRoot = new GameObject("UIEquipUp");
                LaunchScene.Child(done.uiRoot, "Effect");
                GameObject result = done.uiRoot;
                done.onClick(done.gameObject);
                Assert.True(result == null);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void RebirthPanelOpensAboveLevelFiveOnly()
        {
            using (Host h = Host.InGame(e => e.GlobalProfile = new com.model.thrift.global.DGlobalProfile()))
            {
                RebirthPanel();
                PopUIHeroBagDelegate rebirth = new GameObject("Rebirth").AddComponent<PopUIHeroBagDelegate>();
                rebirth.bundleName = "Global";
                rebirth.uiName = "UIRebrithHero";
                rebirth.onClick(rebirth.gameObject);
                h.RunUntil(() => false, 2);
                Assert.Equal("ui.rebirth.overlv5", Dialog().text.text);
                Dialog().onConfirm();

                (Variables["DPlayerProfile"] as DPlayerProfile).Level = 6;
                rebirth.onClick(rebirth.gameObject);
                h.RunUntil(() => false, 2);
                UIRebrithHeroController panel = UIManager.Instance.getCurUI().GetComponent<UIRebrithHeroController>();
                Assert.True(panel.empty.activeSelf);
                Assert.Equal("0", panel.gold.text);
                Assert.Equal(4, panel.itemList.Count);
                Assert.Equal(2, PlayerPrefs.GetInt("ui-rebirth"));
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void DialogsShowTheirTextsAndAnswerTheirButtons()
        {
            using (Host h = Host.InGame(null))
            {
                AudioClip clip = new AudioClip();
                AudioManager.instance.audioMap = new ObjectCollection { keys = { "error-1" }, values = { clip } };
                SoundAudioController sound = Player.Asset("SoundAudioSource").AddComponent<SoundAudioController>();
                sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
                UIManager.Instance.popErrorDlg("ui.box.vip", 2, 5);
                h.RunUntil(() => Dialog() != null);
                Assert.Equal("Seen from VIP 2, opened from VIP 5.", Dialog().text.text);
                Assert.Same(clip, h.App.GetComponentInChildren<SoundAudioController>().audioSource.clip);
                Dialog().onCancel();
                Assert.Null(Dialog());

                List<string> answers = new List<string>();
                UIManager.Instance.popConfirmDlg("ui.building.isMove", () => answers.Add("yes"), () => answers.Add("no"));
                Assert.Equal("ui.building.isMove", Dialog().text.text);
                Dialog().onConfirm();
                UIManager.Instance.popConfirmDlg("ui.building.isMove", () => answers.Add("yes"), () => answers.Add("no"));
                Dialog().onCancel();
                Assert.Equal(new[] { "yes", "no" }, answers);
                Assert.Null(Dialog());

                GameObject home = (GameObject)Variables["HomeRoot"];
                Host.AddAction<FounctionNotOpenAction>(home, "Game.FounctionNotOpen");
                EventManager.Instance.pushEvent(LuaUtil.createGameEvent("Game.FounctionNotOpen"), home);
                h.RunUntil(() => Dialog() != null);
                Assert.Equal("ui.confirm.name.founctionNotOpen", Dialog().text.text);
                Dialog().onConfirm();
                Assert.Null(Dialog());

                UITaskIconController icon = TaskIcon(new DTask { Id_I = "t1", RefId = "task-fw", State = 2 }, AwardItem());
                icon.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
                Host.AddAction<NotSatisfiedAction>(icon.gameObject, "Game.NotSatisfied");
                TaskGuideDelegate guide = LaunchScene.Child(icon.gameObject, "Go").AddComponent<TaskGuideDelegate>();
                guide.uiRoot = icon.gameObject;
                guide.onClick(guide.gameObject);
                Assert.Equal("ui.task.Not.Satisfied", Dialog().text.text);
                Dialog().onCancel();
                Assert.Null(Dialog());
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void LoginWithNoAccountTellsTheErrorAndConfirmOpensRegister()
        {
            using (Host h = new Host(true, true))
            {
                h.Server.Responder = m => m is MLogin ? m : h.LoginReply(m, null);
                LoginDelegate login = h.BootToLogin("hero1");
                login.onClick(login.gameObject);
                Assert.True(h.RunUntil(() => Dialog() != null));
                Assert.Equal("ui.playerInfo.error", Dialog().text.text);
                Assert.False(UIManager.waiting.isShow);
                Dialog().onConfirm();
                Assert.Null(Dialog());
                Assert.True(login.loginCtrl.registerView.activeSelf);
                Assert.False(login.loginCtrl.startView.activeSelf);
            }
        }

        [Fact]
        public void AnnouncementBoardShowsOncePerProcessSortedByPriority()
        {
            using (Host h = HomeTests.AtHome(null, home => LaunchScene.AddAction<ShowBillBoardAction>(home, home, "Game.ShowBill")))
            {
                HomeTests.Widgets(Player.Asset("UIBillBoard").AddComponent<UIBillBoardController>()).backgroundName = "";
                HomeTests.Widgets(Player.Asset("BillItem-1").AddComponent<UIBillItemController>());
                h.Server.Responder = m =>
                {
                    ((MAnnouncementList)m).AnnouncementList = new List<DAnnouncement> { Bill("a1", 1), Bill("a2", 5) };
                    return m;
                };
                Assert.True(h.RunUntil(() => Top<UIBillBoardController>() != null));
                Transform rows = Top<UIBillBoardController>().billAnchor;
                Assert.Equal(new[] { "bill.a2", "bill.a1", "bill.spec" }, new[] { Title(rows, 0), Title(rows, 1), Title(rows, 2) });
                Assert.Equal("bill.a2.content", rows.GetChild(0).GetComponent<UIBillItemController>().content1.text);
                Assert.False(UIManager.waiting.isShow);

                GameEvent again = LuaUtil.createGameEvent("Game.ShowBill");
                again.Param.Add("delay", "0");
                EventManager.Instance.pushEvent(again, (GameObject)Variables["HomeRoot"]);
                h.RunUntil(() => false, 10);
                Assert.Single(h.Server.Received, m => m is MAnnouncementList);
            }
        }

        [Fact]
        public void AnnouncementBoardStaysAwayDuringTheTutorial()
        {
            using (Host h = HomeTests.AtHome(null, home => LaunchScene.AddAction<ShowBillBoardAction>(home, home, "Game.ShowBill")))
            {
                FennoDexApplication.Instance.Constant["execute_newb"] = true;
                NewbFSM.instance.init(9);
                Assert.True(NewbFSM.instance.isRunning);
                h.RunUntil(() => false, 40);
                Assert.DoesNotContain(h.Server.Received, m => m is MAnnouncementList);
            }
        }

        static DAnnouncement Bill(string id, int priority)
        {
            return new DAnnouncement { Id_I = id, Title = "bill." + id, Content = "bill." + id + ".content", Priority = priority };
        }

        static string Title(Transform rows, int i)
        {
            return rows.GetChild(i).GetComponent<UIBillItemController>().title.text;
        }

        [Fact]
        public void CollectingATaskMergesTheAwardRaisesTheLevelAndShowsTheRewards()
        {
            DTask task = new DTask { Id_I = "t1", RefId = "task-fw", State = 3 };
            using (Host h = HomeTests.AtHome(e => e.PlayerProfile.TaskList.Add(task)))
            {
                UIAwardItemController award = AwardItem();
                RewardPopup<UICommonHuoDe1Controller>("UICommonHuoDe", award);
                HomeTests.Widgets(Player.Asset("UICombatLevelUp").AddComponent<UICombatLevelUpController>()).backgroundName = "";
                UITaskIconController icon = TaskIcon(task, award);
                Assert.Equal(2, icon.awardTrans.childCount);
                CompleteTask button = LaunchScene.Child(icon.gameObject, "Complete").AddComponent<CompleteTask>();
                button.uiRoot = icon.gameObject;
                h.Server.Responder = m =>
                {
                    ((MTaskOperation)m).Award = new AwardWrapper
                    {
                        PropList = new List<DProp> { new DProp { Id_I = "pr1", RefId = "prop-fw", PropNum = 2 } },
                        PlayerProfile = new DPlayerProfile { Id_I = "p1", Mark = 1, Level = 4, CurRes = new List<long> { 600, 20 }, TaskList = new List<DTask>() }
                    };
                    return m;
                };
                button.onClick(button.gameObject);
                Assert.True(UIManager.waiting.isShow);
                Assert.True(h.RunUntil(() => Top<UICommonHuoDe1Controller>() != null), string.Join("\n", Player.Exceptions));

                MTaskOperation sent = (MTaskOperation)h.Server.Received[0];
                Assert.Equal(MTaskOperationConstants.COLLECT, sent.OpType);
                Assert.Equal(new[] { "c1", "t1", "bag" }, new[] { sent.CityId, sent.TaskId, sent.BagId });
                Assert.Equal("prop-fw", (Variables["PropList"] as List<DProp>)[0].RefId);
                Assert.Equal(4, (Variables["DPlayerProfile"] as DPlayerProfile).Level);
                Assert.Equal("600", UIMainController.Instance.goldLabel.text);
                Assert.False(UIMainController.Instance.taskNumIcon.activeSelf);
                UICombatLevelUpController levelUp = UIManager.Instance.uiAttach.Find("UICombatLevelUp").GetComponent<UICombatLevelUpController>();
                Assert.Equal(new[] { "3", "4", "7" }, new[] { levelUp.preKingLevel.text, levelUp.curKingLevel.text, levelUp.powerUpValue.text });
                UICommonHuoDe1Controller popup = Top<UICommonHuoDe1Controller>();
                Assert.Equal(2, popup.itemAhcor.childCount);
                Assert.Equal("X500", popup.itemAhcor.GetChild(0).GetComponent<UIAwardItemController>().resItemNum.text);
                Assert.False(UIManager.waiting.isShow);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void SecondRewardPopupShowsTheFirstApartAndCapsGold()
        {
            using (Host h = HomeTests.AtHome())
            {
                RewardPopup<UICommonHuoDe2Controller>("UICommonHuoDe-2", AwardItem());
                LuaUtil.collectAward(new[] { "r0X200000000", "r1X50", "kexpX0", "null" }, 2);
                Assert.True(h.RunUntil(() => Top<UICommonHuoDe2Controller>() != null));
                UICommonHuoDe2Controller popup = Top<UICommonHuoDe2Controller>();
                UIAwardItemController first = popup.oneTrans.GetChild(0).GetComponent<UIAwardItemController>();
                Assert.Equal(new[] { "icon-gold", "X99999999" }, new[] { first.resIconSprite.spriteName, first.resItemNum.text });
                Assert.Equal(1, popup.itemAhcor.childCount);
                Assert.Equal("X50", popup.itemAhcor.GetChild(0).GetComponent<UIAwardItemController>().resItemNum.text);
                Assert.Equal(1, UIManager.Instance.uiPsRootAttach.childCount);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void PressingAnItemShowsItsTipWithTheEquipmentStats()
        {
            using (Host h = HomeTests.AtHome())
            {
                UITipsController tips = HomeTests.Widgets(Player.Asset("UITips").AddComponent<UITipsController>());
                UIAwardItemController item = (UIAwardItemController)UnityEngine.Object.Instantiate(AwardItem());
                item.InitItem(new Dictionary<string, object> { { "itemName", "equip-fwX1" } });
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
            UITaskIconController icon = HomeTests.Widgets(new GameObject("TaskIcon").AddComponent<UITaskIconController>());
            icon.awardItem = award.gameObject;
            icon.init(new Dictionary<string, object> { { "taskData", task } });
            return icon;
        }

        /// <summary>A reward row's prefab: UIAwardItemController with its widgets and the icons of the resources.</summary>
        static UIAwardItemController AwardItem()
        {
            UIAwardItemController award = HomeTests.Widgets(Player.Asset("AwardItem").AddComponent<UIAwardItemController>());
            award.textureNames = new StringCollection { keys = { "gold", "diamond", "exp" }, values = { "icon-gold", "icon-diamond", "icon-exp" } };
            for (int i = 1; i <= 5; i++) LaunchScene.Child(award.starsTrans.gameObject, i.ToString());
            return award;
        }

        /// <summary>A reward popup's prefab of the Global bundle, its rows made from award.</summary>
        static T RewardPopup<T>(string name, UIAwardItemController award) where T : UICommonHuoDeController
        {
            T popup = HomeTests.Widgets(Player.Asset(name).AddComponent<T>());
            popup.backgroundName = "";
            popup.itemObj = award.gameObject;
            Player.Asset("firework").AddComponent<fireworkEffectController>();
            return popup;
        }

        static T Top<T>() where T : Component
        {
            GameObject ui = UIManager.Instance.getCurUI();
            return ui == null ? null : ui.GetComponent<T>();
        }

        /// <summary>A panel prefab of the Global bundle whose controller keeps what init was given.</summary>
        static RecordingPanel Panel(string name)
        {
            RecordingPanel panel = Player.Asset(name).AddComponent<RecordingPanel>();
            panel.backgroundName = "";
            return panel;
        }

        /// <summary>The rebirth panel's prefab with the widgets that opening it fills.</summary>
        static void RebirthPanel()
        {
            UIRebrithHeroController panel = Player.Asset("UIRebrithHero").AddComponent<UIRebrithHeroController>();
            panel.backgroundName = "";
            GameObject g = panel.gameObject;
            panel.empty = LaunchScene.Child(g, "Empty");
            panel.have = LaunchScene.Child(g, "Have");
            panel.back = LaunchScene.Child(g, "Back");
            panel.rebirthButton = LaunchScene.Child(g, "RebirthButton").AddComponent<UIButton>();
            panel.rebirthDiamond = LaunchScene.Child(g, "Diamond").AddComponent<UILabel>();
            panel.gold = LaunchScene.Child(g, "Gold").AddComponent<UILabel>();
            panel.girdTrans = LaunchScene.Child(g, "Grid").transform;
            panel.avatorAnchor = LaunchScene.Child(g, "Avator").transform;
            panel.rebirthToggle = LaunchScene.Child(g, "RebirthToggle").AddComponent<UIToggle>();
            panel.smeltHeroTrans = new Transform[4];
            for (int i = 0; i < 4; i++) panel.smeltHeroTrans[i] = LaunchScene.Child(g, "Slot" + i).transform;
            UIHeroSmeltItemController item = Player.Asset("SmeltItem").AddComponent<UIHeroSmeltItemController>();
            item.headTex = LaunchScene.Child(item.gameObject, "Head").AddComponent<UITexture>();
            item.heroItem = LaunchScene.Child(item.gameObject, "Hero");
            item.heroChipItem = LaunchScene.Child(item.gameObject, "Chip");
            item.resItem = LaunchScene.Child(item.gameObject, "Res");
            panel.smeltItemObj = item.gameObject;
        }

        static ConfirmDialogue Dialog()
        {
            GameObject ui = UIManager.Instance.getCurUI();
            return ui == null ? null : ui.GetComponent<ConfirmDialogue>();
        }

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
            public List<string> closed = new List<string>();

            public ClosingStep() : base(new com.model.bean.game.spec.INewb { Idx = 1, Scene = "Home", CameraAnchor = "null" }, NewbFSM.instance) { }

            public override void processEvent(NewbFSM.NewbEvent e)
            {
                if (e.type == NewbFSM.NewbEventType.NET_CLOSE_UI) closed.Add(((GameObject)e.param[0]).name);
            }
        }
}
}
