using System;
using System.Collections.Generic;
using System.Linq;
using com.message.thrift.city;
using com.message.thrift.login;
using com.model.thrift.game;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Scene;
using FennoDex.UI;
using FennoDex.Util;
using Thrift.Protocol;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The arena (PvP): rivals, lineups, fights, results, attempts, rules, shop.</summary>
    public class ArenaTests
    {
        [Fact]
        public void OpeningTheArenaShowsTheRankedRivalsAndTheOwnArena()
        {
            using (Host h = InArena(e => e.HeroBagList = new List<DHero> { new DHero { Id_I = "h2", RefId = "hero-2" } }))
            {
                PvpController scene = Open(h, Rival("r1", 10, 3), Rival("r2", 30, 3), Rival("r3", 2, 3));

                List<DArena> rivals = Var("RandEnemyList") as List<DArena>;
                Assert.Equal(new[] { 30, 10, 2, 1 }, rivals.ConvertAll(a => a.Ranking_K));
                Assert.Equal(12, ((DArena)Var("selfArena")).Ranking_K);
                PvpRoleItemController first = Slot(scene, 1);
                Assert.Equal("30", first.rank.text);
                Assert.Equal("r2", first.selfName.text);
                Assert.Equal("guowangpaiming2", Slot(scene, 3).rankS.CurrentSprite.name);
                Assert.True(Slot(scene, 3).rankS.gameObject.activeSelf);
                Assert.False(Slot(scene, 3).rank.gameObject.activeSelf);
                Assert.Equal("h1", scene.heroCtrl.anchor.GetChild(0).GetComponent<HeroController>().data.Id_I);
                Assert.False(UIMainController.Instance.gameObject.activeSelf);
                UIPvpController ui = UIPvpController.Instance;
                Assert.Equal(new[] { "12", "Hero", "g1", "3400", "5", "70" }, new[] { ui.rank.text, ui.name.text, ui.guild.text, ui.fight.text, ui.challentNum.text, ui.pvpRes.text });
                Assert.Equal("ui.Pvp.pvpseason1", ui.pvpSeason.text);
                Assert.Equal("ui.Pvp.heroNotInHouse", Dialog().text.text);

                h.Server.Responder = m => { ((MArenaOperation)m).ReArena = new DArena { Ranking_K = 7 }; return m; };
                Button<OpenArenaDelegate>(h).onClick(null);
                Until(h, () => Var("DArena") != null);
                Assert.Equal(MArenaOperationConstants.RANDOM_ENEMY, Single<MArenaOperation>(h).OpType);
                Assert.Equal(7, ((DArena)Var("DArena")).Ranking_K);
                Assert.Equal(12, ((DArena)Var("selfArena")).Ranking_K);
                Assert.Equal("PvpScene", Var("current_scene"));
            }
        }

        [Fact]
        public void RefreshingRivalsRedrawsTheRowsWithTheNewRanking()
        {
            using (Host h = InArena())
            {
                PvpController scene = Open(h, Rival("r1", 10, 3));
                h.Server.Responder = m =>
                {
                    MArenaOperation op = (MArenaOperation)m;
                    op.TenArenaList = new List<DArena> { Rival("n1", 8, 3), Rival("n2", 40, 2) };
                    op.ReArenaList = new List<DArena> { Rival("n3", 20, 1) };
                    return op;
                };
                Button<RefreshEnemyDelegate>(h).onClick(null);
                Until(h, () => !UIManager.waiting.isShow);

                Assert.Equal(MArenaOperationConstants.REFRESH_ENEMY, Single<MArenaOperation>(h).OpType);
                Assert.Equal(new[] { 40, 20, 8 }, ((List<DArena>)Var("RandEnemyList")).ConvertAll(a => a.Ranking_K));
                Assert.Equal(new[] { "n2", "n3", "n1" }, new[] { Slot(scene, 1).selfName.text, Slot(scene, 2).selfName.text, Slot(scene, 3).selfName.text });
                Assert.Equal("n2-h1", Slot(scene, 1).anchor.GetChild(Slot(scene, 1).anchor.childCount - 1).GetComponent<HeroController>().data.Id_I);
                NoExceptions();
            }
        }

        [Fact]
        public void TheOwnSlotOpensTheOwnLineup()
        {
            using (Host h = InArena())
            {
                PvpController scene = Open(h);
                scene.heroCtrl.onClick();
                Until(h, () => Top<UIPvpPrepareController>() != null);

                UIPvpPrepareController lineup = Top<UIPvpPrepareController>();
                Assert.Same(scene.heroCtrl, lineup.pvpCtrl);
                Assert.Equal("3", lineup.kingdomLv.text);
                Assert.Equal("3400", lineup.fight.text);
                Assert.IsType<RenderTexture>(lineup.kingHeadTex.mainTexture);
                UIPvpPrepareItemController third = Item(lineup.anchor, 2);
                Assert.Equal(new[] { "13", "pinzhik4-1", "mushi1", "3" }, new[] { third.herolv.text, third.quilatyKuang.spriteName, third.quilatySprite.spriteName, third.qhLv.text });
                Assert.True(third.starRoot.GetChild(1).gameObject.activeSelf);
                Assert.False(third.starRoot.GetChild(2).gameObject.activeSelf);
                Assert.True(third.have.activeSelf);
                Assert.Equal("h3", third.heroCtrl.data.Id_I);
                Assert.Equal("h5", ((Dictionary<string, string>)Var("ArenaTeam"))["4"]);

                UIManager.Instance.popUI();
                scene.heroCtrl.GetComponent<OpenPvpPrepareController>().onClick();
                Until(h, () => Top<UIPvpPrepareController>() != null);
                Assert.Same(scene.heroCtrl, Top<UIPvpPrepareController>().pvpCtrl);
                NoExceptions();
            }
        }

        [Fact]
        public void TheLineupIsEditedAndSavedWithFiveHeroes()
        {
            using (Host h = InArena(e => e.HeroList = Heroes("h", 6)))
            {
                PvpController scene = Open(h);
                scene.heroCtrl.onClick();
                Until(h, () => Top<UIPvpPrepareController>() != null);
                Top<UIPvpPrepareController>().GetComponentInChildren<OpenAdjustDelegate>().onClick(null);
                Until(h, () => Top<UIPvpAdjustController>() != null);
                UIPvpAdjustController adjust = Top<UIPvpAdjustController>();
                Assert.True(Item(adjust.anchor2, 0).gou.activeSelf);
                Assert.False(Item(adjust.anchor2, 5).gou.activeSelf);

                Item(adjust.anchor1, 2).GetComponentInChildren<PvpChoseRestHeroDelegate>().onClick(null);
                Assert.Null(Item(adjust.anchor1, 2).heroData);
                Assert.False(Item(adjust.anchor2, 2).gou.activeSelf);
                SaveBattleArrayDelegate save = adjust.GetComponentInChildren<SaveBattleArrayDelegate>();
                save.onClick(null);
                Until(h, () => Dialog() != null);
                Assert.Equal("ui.Pvp.lessThan5Hero", Dialog().text.text);
                Assert.Empty(h.Server.Received);
                UIManager.Instance.popUI();

                Item(adjust.anchor2, 5).GetComponentInChildren<PvpChoseBattleHero>().onClick(null);
                Assert.Equal("h6", Item(adjust.anchor1, 2).heroData.Id_I);
                Assert.True(Item(adjust.anchor2, 5).gou.activeSelf);
                h.Server.Responder = m =>
                {
                    MArenaOperation op = (MArenaOperation)m;
                    op.ReArena = new DArena { Ranking_K = 12, FightingCapacity = 3900, ChallentNum = 5, HeroList = op.HeroList };
                    return op;
                };
                save.onClick(null);
                Until(h, () => Top<UIPvpPrepareController>() != null && !UIManager.waiting.isShow);

                MArenaOperation sent = Single<MArenaOperation>(h);
                Assert.Equal(MArenaOperationConstants.SAVE_BATTLEARRAY, sent.OpType);
                Assert.Equal(new[] { "h1", "h2", "h4", "h5", "h6" }, sent.HeroList.ConvertAll(x => x.Id_I).OrderBy(x => x));
                Assert.Equal(3900, ((DArena)Var("selfArena")).FightingCapacity);
                Assert.Equal("3900", UIPvpController.Instance.fight.text);
                Assert.Equal("h6", Item(Top<UIPvpPrepareController>().anchor, 2).heroData.Id_I);
                NoExceptions();
            }
        }

        // ---- The arena's setup, shared with the king's jobs ----

        /// <summary>The player in the game with five heroes (h1..h5) and a kingdom, the Home scene's
        /// OpenPvpAction on "Game.Pvp", the main UI that Home made, and the PvpScene bundle's prefabs.</summary>
        public static Host InArena(Action<MEnterGame> state = null)
        {
            Host h = Host.InGame(e =>
            {
                e.PlayerProfile.GuildId = "g1";
                e.PlayerProfile.PvpRes = 70;
                e.HeroList = Heroes("h", 5);
                e.VipData = new DVip { VipLevel = 1, ArenaBuyTimes = 1 };
                e.Kingdom = new DKingdom { Id_I = "k1", KingdomImage = 1 };
                if (state != null) state(e);
            }, home => LaunchScene.AddAction<OpenPvpAction>(home, home, "Game.Pvp"));
            GameObject mainUI = Player.Asset("MainUI");
            mainUI.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            mainUI.AddComponent<UIMainController>().enabled = false;
            UIMainController.createMainUI();
            LaunchScene.Child(Player.Asset("UIKingdomRoot"), "cameraAnchor").transform.parent.gameObject.AddComponent<UIKingdomController>();
            PvpScene();
            LineupPanels();
            return h;
        }

        /// <summary>Opens the arena as the Home scene's arena building does ("Game.Pvp" on the Home root): the
        /// server answers RANDOM_ENEMY with the rivals, the own arena (rank 12, lineup h1..h5) and one more
        /// rival ranked 1 in ReArenaList. The job's messages are then forgotten.</summary>
        public static PvpController Open(Host h, params DArena[] rivals)
        {
            h.Server.Responder = m =>
            {
                MArenaOperation op = (MArenaOperation)m;
                op.TenArenaList = new List<DArena>(rivals);
                op.ReArenaList = new List<DArena> { Rival("top", 1, 3) };
                op.ReArena = new DArena { Name = "Hero", IsPlayer = true, Ranking_K = 12, FightingCapacity = 3400, ChallentNum = 5, HeroList = Heroes("h", 5) };
                return op;
            };
            EventManager.Instance.pushEvent(LuaUtil.createGameEvent("Game.Pvp"), Var("HomeRoot") as GameObject);
            Until(h, () => "PvpScene".Equals(Var("current_scene")) && !ReplaceSceneAction.isSwitching);
            h.RunUntil(() => false, 3);
            NoExceptions();
            Assert.Equal(MArenaOperationConstants.RANDOM_ENEMY, Single<MArenaOperation>(h).OpType);
            lock (h.Server.Received) h.Server.Received.Clear();
            return (Var("PvpSceneRoot") as GameObject).GetComponent<PvpController>();
        }

        /// <summary>The PvpScene prefab: PvpController with its cameras, the own slot, three rows of four rival
        /// slots under the scrolling layout, PopUIAction on "Game.PopUI"; and UIPvpScene with UIPvpController.</summary>
        public static void PvpScene()
        {
            GameObject scene = Player.Asset("PvpScene");
            scene.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            LaunchScene.AddAction<PopUIAction>(scene, scene, "Game.PopUI");
            PvpController ctrl = scene.AddComponent<PvpController>();
            ctrl.cameraInst = Camera<PvpCameraController>(scene, "Camera");
            ctrl.cameraObject = ctrl.cameraInst.gameObject;
            ctrl.cameraTrans = ctrl.cameraInst.transform;
            ctrl.sc = Camera<SceneCamera>(scene, "RoleCamera");
            ctrl.bkCameraObject = Camera<PvpCameraController>(scene, "BKCamera").gameObject;
            ctrl.pvpPlatform1Prefab = Player.Asset("PvpPlatform");
            RoleItem(ctrl.pvpPlatform1Prefab);
            ctrl.heroCtrl = RoleItem(LaunchScene.Child(scene, "Self"));
            ctrl.heroCtrl.gameObject.AddComponent<OpenPvpPrepareController>().root = ctrl.heroCtrl.gameObject;
            ctrl.heroCtrl.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            LaunchScene.AddAction<PopUIAction>(ctrl.heroCtrl.gameObject, ctrl.heroCtrl.gameObject, "Game.PopUI");
            PvpLayoutController layout = LaunchScene.Child(scene, "Layout").AddComponent<PvpLayoutController>();
            layout.camera = ctrl.cameraObject;
            layout.cameraTrans = ctrl.cameraTrans;
            layout.followCamera = false;
            layout.transform.localPosition = new Vector3(0, 560, 0);
            for (int i = 0; i < 3; i++)
            {
                GameObject row = LaunchScene.Child(layout.gameObject, i.ToString());
                row.transform.localPosition = new Vector3(0, 80 + 160 * i, 0);
                for (int j = 1; j <= 4; j++) LaunchScene.Child(row, j.ToString());
                ctrl.itemArray[i] = row.transform;
            }
            layout.item1Trans = ctrl.itemArray[0];
            layout.item2Trans = ctrl.itemArray[1];
            layout.item3Trans = ctrl.itemArray[2];

            UIPvpController ui = Panel<UIPvpController>("UIPvpScene");
            ui.rank = Label(ui, "Rank");
            ui.fighting = Label(ui, "Fighting");
            ui.name = Label(ui, "Name");
            ui.guild = Label(ui, "Guild");
            ui.challentNum = Label(ui, "ChallentNum");
            ui.fight = Label(ui, "Fight");
            ui.pvpRes = Label(ui, "PvpRes");
            ui.pvpSeason = Label(ui, "Season");
        }

        /// <summary>The lineup panels of the PvpScene bundle and their hero item: UIPvpzhenrong-1 (own lineup, with
        /// its adjust button), -2 (a rival's, with the enter and adjust buttons), -3 (adjust, with the save button).</summary>
        public static void LineupPanels()
        {
            GameObject item = Player.Asset("PvpPrepareItem");
            UIPvpPrepareItemController itemCtrl = item.AddComponent<UIPvpPrepareItemController>();
            itemCtrl.backgroundName = "";
            itemCtrl.starRoot = Slots(item, "Stars");
            itemCtrl.herolv = Label(itemCtrl, "Level");
            itemCtrl.qhLv = Label(itemCtrl, "QhLevel");
            itemCtrl.quilatyKuang = LaunchScene.Child(item, "Quality").AddComponent<UISprite>();
            itemCtrl.quilatySprite = LaunchScene.Child(item, "Job").AddComponent<UISprite>();
            itemCtrl.empty = LaunchScene.Child(item, "Empty");
            itemCtrl.have = LaunchScene.Child(item, "Have");
            itemCtrl.kuang = LaunchScene.Child(item, "Kuang");
            itemCtrl.gou = LaunchScene.Child(item, "Gou");
            itemCtrl.anchor = LaunchScene.Child(item, "Anchor").transform;
            LaunchScene.Child(item, "Info").AddComponent<HeroInfoForPvpDelegate>().itemCtrl = itemCtrl;
            LaunchScene.Child(item, "Battle").AddComponent<PvpChoseBattleHero>().rootCtrl = itemCtrl;
            LaunchScene.Child(item, "Rest").AddComponent<PvpChoseRestHeroDelegate>().rootCtrl = itemCtrl;
            GameObject hero = Player.Asset("UIPvpHero");
            UIHeroController heroCtrl = hero.AddComponent<UIHeroController>();
            heroCtrl.distanceX = heroCtrl.distanceY = heroCtrl.cacheX = heroCtrl.cacheY = 2000;
            heroCtrl.heroHpbar = LaunchScene.Child(hero, "Hp").AddComponent<tk2dUIProgressBar>();
            heroCtrl.heroMpbar = LaunchScene.Child(hero, "Mp").AddComponent<tk2dUIProgressBar>();
            itemCtrl.heroObj = hero;

            UIPvpPrepareController own = Panel<UIPvpPrepareController>("UIPvpzhenrong-1");
            own.itemPrefab = item;
            own.viewCamera = LaunchScene.Child(own.gameObject, "Camera");
            own.anchor = Slots(own.gameObject, "Anchor");
            own.jinru = LaunchScene.Child(own.gameObject, "Jinru");
            own.kingdomLv = Label(own, "Level");
            own.fight = Label(own, "Fight");
            own.kingHeadTex = LaunchScene.Child(own.gameObject, "Head").AddComponent<UITexture>();
            LaunchScene.Child(own.gameObject, "Adjust").AddComponent<OpenAdjustDelegate>().uiRoot = own.gameObject;

            UIPvpAdjustController adjust = Panel<UIPvpAdjustController>("UIPvpzhenrong-3");
            adjust.itemPrefab = adjust.item2Prefab = item;
            adjust.fight = Label(adjust, "Fight");
            adjust.anchor1 = Slots(adjust.gameObject, "Team");
            adjust.anchor2 = LaunchScene.Child(adjust.gameObject, "Heroes").transform;
            adjust.viewCamera = LaunchScene.Child(adjust.gameObject, "Camera");
            adjust.view2Camera = LaunchScene.Child(adjust.gameObject, "Camera2");
            LaunchScene.Child(adjust.gameObject, "Save").AddComponent<SaveBattleArrayDelegate>();
        }

        /// <summary>Five slots "0".."4" under a child of that name.</summary>
        static Transform Slots(GameObject parent, string name)
        {
            GameObject slots = LaunchScene.Child(parent, name);
            for (int i = 0; i < 5; i++) LaunchScene.Child(slots, i.ToString());
            return slots.transform;
        }

        /// <summary>The hero item at slot i of a five-slot anchor, or the i-th child of a list anchor.</summary>
        static UIPvpPrepareItemController Item(Transform anchor, int i)
        {
            return anchor.GetChild(i).GetComponentInChildren<UIPvpPrepareItemController>();
        }

        /// <summary>The top panel's controller of type T, or null.</summary>
        public static T Top<T>() where T : Component
        {
            GameObject ui = UIManager.Instance.getCurUI();
            return ui == null ? null : ui.GetComponent<T>();
        }

        /// <summary>A button of the arena's UI (UIPvpScene) with its delegate, as the prefab holds it.</summary>
        static T Button<T>(Host h) where T : Component
        {
            T button = UIPvpController.Instance.GetComponentInChildren<T>();
            return button != null ? button : LaunchScene.Child(UIPvpController.Instance.gameObject, typeof(T).Name).AddComponent<T>();
        }

        static T Camera<T>(GameObject parent, string name) where T : Component
        {
            GameObject camera = LaunchScene.Child(parent, name);
            camera.AddComponent<Camera>();
            camera.AddComponent<tk2dCamera>();
            return camera.AddComponent<T>();
        }

        /// <summary>A rival's or the own slot: rank, name, badge and flag, and the hero's avatar made at anchor.</summary>
        static PvpRoleItemController RoleItem(GameObject holder)
        {
            holder.tag = "pvp";
            PvpRoleItemController item = holder.AddComponent<PvpRoleItemController>();
            item.rank = LaunchScene.Child(holder, "Rank").AddComponent<TextMesh>();
            item.selfName = LaunchScene.Child(holder, "Name").AddComponent<TextMesh>();
            tk2dSpriteCollectionData sprites = Player.Asset("PvpSprites").AddComponent<tk2dSpriteCollectionData>();
            foreach (string name in new[] { "guowangpaiming1", "guowangpaiming2", "guowangpaiming3", "qi1", "qi2", "qi3" })
                sprites.spriteDefinitions.Add(new tk2dSpriteDefinition { name = name });
            item.rankS = LaunchScene.Child(holder, "RankS").AddComponent<tk2dSprite>();
            item.rankS.Collection = sprites;
            item.flag = LaunchScene.Child(holder, "Flag").AddComponent<tk2dSprite>();
            item.flag.Collection = sprites;
            item.ji = LaunchScene.Child(holder, "Ji");
            item.rankObj = LaunchScene.Child(holder, "RankObj");
            item.anchor = LaunchScene.Child(holder, "Anchor").transform;
            GameObject hero = Player.Asset("PvpHero");
            HeroController heroCtrl = hero.AddComponent<HeroController>();
            heroCtrl.distanceX = heroCtrl.distanceY = heroCtrl.cacheX = heroCtrl.cacheY = 2000;
            hero.AddComponent<BoxCollider>();
            item.heroObj = hero;
            return item;
        }

        /// <summary>A panel's prefab with its controller, shown without a background.</summary>
        public static T Panel<T>(string name) where T : UIController
        {
            T ctrl = Player.Asset(name).AddComponent<T>();
            ctrl.backgroundName = "";
            return ctrl;
        }

        public static UILabel Label(Component holder, string name)
        {
            return LaunchScene.Child(holder.gameObject, name).AddComponent<UILabel>();
        }

        /// <summary>Rival slot n (1-based) of the scrolling rows.</summary>
        static PvpRoleItemController Slot(PvpController scene, int n)
        {
            Transform row = Array.Find(scene.itemArray, r => r.name == ((n - 1) / 4).ToString());
            return row.Find(((n - 1) % 4 + 1).ToString()).GetChild(0).GetComponent<PvpRoleItemController>();
        }

        public static List<DHero> Heroes(string prefix, int count)
        {
            List<DHero> heroes = new List<DHero>();
            for (int i = 1; i <= count; i++) heroes.Add(new DHero { Id_I = prefix + i, RefId = "hero-" + ((i - 1) % 5 + 1), Level = 10 + i, Star = 2, QhLevel = i, Equip = new List<DEquip>() });
            return heroes;
        }

        public static DArena Rival(string name, int rank, int heroes)
        {
            return new DArena { Name = name, IsPlayer = true, Ranking_K = rank, FightingCapacity = 1000 + rank, ChallentNum = 5, HeroList = Heroes(name + "-h", heroes) };
        }

        public static object Var(string key)
        {
            object value;
            FennoDexApplication.Instance.Variables.TryGetValue(key, out value);
            return value;
        }

        /// <summary>The one message of type T that the job sent.</summary>
        public static T Single<T>(Host h) where T : TBase
        {
            lock (h.Server.Received) return (T)Assert.Single(h.Server.Received.FindAll(m => m is T));
        }

        /// <summary>Runs frames until the condition holds, else fails with the exceptions thrown meanwhile.</summary>
        public static void Until(Host h, Func<bool> done)
        {
            Assert.True(h.RunUntil(done), string.Join("\n", Player.Exceptions));
        }

        public static void NoExceptions()
        {
            Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
        }

        public static ConfirmDialogue Dialog()
        {
            GameObject ui = UIManager.Instance.getCurUI();
            return ui == null ? null : ui.GetComponent<ConfirmDialogue>();
        }
    }
}
