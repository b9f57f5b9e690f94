using System.Collections.Generic;
using com.message.thrift.login;
using com.model.thrift.game;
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
            using (Host h = InGame(e =>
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
            using (Host h = InGame(null))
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
            using (Host h = InGame(e => e.GlobalProfile = new com.model.thrift.global.DGlobalProfile()))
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
            using (Host h = InGame(null))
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

        /// <summary>The player in the game with the state the framework's jobs start from.</summary>
        static Host InGame(System.Action<MEnterGame> state, System.Action<GameObject> home = null)
        {
            return Host.InGame(e =>
            {
                e.HeroBagList = new List<DHero>();
                e.HeroChipList = new List<DChip>();
                e.DungeonList = new List<DDungeon>();
                if (state != null) state(e);
            }, home);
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
