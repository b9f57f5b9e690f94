/*
 * Tests of the framework's core: event-driven actions, the per-frame job queue, spec tables loaded
 * from XML, player data kept by mark, text-to-property conversion, the UI panel stack and the
 * enemy king's setup. Most tests open a Host in a using block. Events are pushed on the
 * application object and handled when Player.Frame advances a 0.04 s frame, so every event check
 * comes after a frame. Spec lookups read tables that LoadXml fills through XmlLoader, player data
 * is read back from FennoDexApplication.Instance.Variables, and the UI tests pair a UIManager and
 * its attach point with panel prefabs registered by name before pushing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test builds its own Host and disposes it, so the singletons it reads
    /// (FennoDexApplication.Instance, EventManager.Instance, K0Util.instance) are used only while
    /// that host lives; the attribute theory needs none because it works on plain objects.
    /// </summary>
    public class CoreTests
    {
        /// <summary>
        /// Two actions share the event name Game.Go and a third listens to Game.Other. After two
        /// raises the counts are 1, 1, 0, so a matching action runs once and then stays spent; only
        /// ActionProcessor.reset lets the third raise take a to 2.
        /// </summary>
        [Fact]
        public void EventRunsTheMatchingActionsOnceUntilReset()
        {
            using (Host h = new Host(false))
            {
                CountAction a = Host.AddAction<CountAction>(h.App, "Game.Go");
                CountAction b = Host.AddAction<CountAction>(h.App, "Game.Go");
                CountAction other = Host.AddAction<CountAction>(h.App, "Game.Other");

                Raise(h, "Game.Go");
                // The second raise finds a and b already spent and runs nothing more.
                Raise(h, "Game.Go");
                Assert.Equal(new[] { 1, 1, 0 }, new[] { a.runs, b.runs, other.runs });

                // reset is called on the processor of the application object, the same object the
                // actions were added to.
                h.App.GetComponent<ActionProcessor>().reset();
                Raise(h, "Game.Go");
                Assert.Equal(2, a.runs);
            }
        }

        /// <summary>
        /// The result action is a second CountAction added as a plain component and bound to no
        /// event name, so raising Game.Go leaves it at 0; only finish on a brings it to 1.
        /// </summary>
        [Fact]
        public void FinishRunsTheResultAction()
        {
            using (Host h = new Host(false))
            {
                CountAction a = Host.AddAction<CountAction>(h.App, "Game.Go");
                a.resultAction = h.App.AddComponent<CountAction>();
                Raise(h, "Game.Go");
                Assert.Equal(0, ((CountAction)a.resultAction).runs);

                a.finish();
                Assert.Equal(1, ((CountAction)a.resultAction).runs);
            }
        }

        /// <summary>
        /// Both actions run on the first raise and both are finished. On the second raise only the
        /// AT_REPEAT one runs again (2), while the AT_ONCE one stays at 1.
        /// </summary>
        [Fact]
        public void FinishReArmsOnlyRepeatActions()
        {
            using (Host h = new Host(false))
            {
                CountAction repeat = Host.AddAction<CountAction>(h.App, "Game.Go");
                repeat.actionType = ActionType.AT_REPEAT;
                CountAction once = Host.AddAction<CountAction>(h.App, "Game.Go");
                once.actionType = ActionType.AT_ONCE;
                Raise(h, "Game.Go");
                repeat.finish();
                once.finish();

                Raise(h, "Game.Go");
                Assert.Equal(2, repeat.runs);
                Assert.Equal(1, once.runs);
            }
        }

        /// <summary>
        /// Seven jobs are queued on ExecutableStack. One frame of 0.04 s runs ids 0 to 4 in the
        /// order they were added, and the next frame runs the remaining 5 and 6.
        /// </summary>
        [Fact]
        public void ApplicationRunsAtMostFiveQueuedJobsAFrameInOrder()
        {
            using (Host h = new Host(false))
            {
                List<int> ran = new List<int>();
                for (int i = 0; i < 7; i++)
                {
                    // The copy gives each lambda its own id; a for loop shares one variable across
                    // iterations, so capturing i directly would make every job add 7.
                    int id = i;
                    FennoDexApplication.Instance.ExecutableStack.AddLast(new FennoDexApplication.FrameExcutable { id = id, func = () => ran.Add(id) });
                }
                Player.Frame(0.04f);
                Assert.Equal(new[] { 0, 1, 2, 3, 4 }, ran);
                Player.Frame(0.04f);
                Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6 }, ran);
            }
        }

        /// <summary>
        /// The group is named IVip, the short name of the interface, and the generic lookups find
        /// the table through that name; keys and items come back in the order of the XML, v1 then
        /// v2.
        /// </summary>
        [Fact]
        public void SpecLookupsUseTheTableOfTheTypesShortName()
        {
            using (Host h = new Host(false))
            {
                LoadXml(@"<Spec><Group name=""IVip""><ItemSpec type=""com.model.bean.game.spec.IVip"" id=""v1"" diamond=""10""/><ItemSpec type=""com.model.bean.game.spec.IVip"" id=""v2"" diamond=""20""/></Group></Spec>");

                Assert.Equal(20, FennoDexApplication.getSpecItem<IVip>("v2").Diamond);
                Assert.Equal(new[] { "v1", "v2" }, FennoDexApplication.getSpecKeys<IVip>());
                Assert.Equal(new[] { 10, 20 }, FennoDexApplication.getAllSpecItem<IVip>().Cast<IVip>().Select(v => v.Diamond));
            }
        }

        /// <summary>
        /// Each attribute is converted to the type of the matching property: text, int, float, a
        /// comma list of ints or strings, a list with an empty entry split into rows (1,2,,3,4
        /// becomes {{1,2},{3,4}}), and name:value pairs into a dictionary. The unknown attribute
        /// does not stop the load.
        /// </summary>
        [Fact]
        public void XmlLoaderConvertsAttributesToThePropertyTypes()
        {
            using (Host h = new Host(false))
            {
                LoadXml(@"<Spec><Group name=""IBuilding""><ItemSpec type=""com.model.bean.game.spec.IBuilding"" id=""b1"" prefab=""Barracks"" level=""3"" bonuses=""1.5"" buildPrice=""10,20"" underCondition=""x,y"" slotPriceList=""1,2,,3,4"" buildingCondition=""b2:4,b3:5"" unknown=""q""/></Group></Spec>");

                IBuilding b = FennoDexApplication.getSpecItem<IBuilding>("b1");
                Assert.Equal("Barracks", b.Prefab);
                Assert.Equal(3, b.Level);
                Assert.Equal(1.5f, b.Bonuses);
                Assert.Equal(new[] { 10, 20 }, b.BuildPrice);
                Assert.Equal(new[] { "x", "y" }, b.UnderCondition);
                Assert.Equal(new[,] { { 1, 2 }, { 3, 4 } }, b.SlotPriceList);
                Assert.Equal(new Dictionary<string, int> { { "b2", 4 }, { "b3", 5 } }, b.BuildingCondition);
            }
        }

        /// <summary>
        /// The building list entry is matched by the id b1. Stored mark 5 beats incoming mark 3, so
        /// the second call returns the kept building with state 1. Mark 6 then replaces it, and the
        /// list still holds a single entry, now with state 2.
        /// </summary>
        [Fact]
        public void UpdatePlayerDataKeepsTheHigherMark()
        {
            using (Host h = new Host(false))
            {
                K0Util.instance.updatePlayerData("BuildingList", Building(5, 1));
                // The return value is the entry that stays stored, not the argument passed in.
                Assert.Equal(1, ((DBuilding)K0Util.instance.updatePlayerData("BuildingList", Building(3, 9))).State);
                K0Util.instance.updatePlayerData("BuildingList", Building(6, 2));

                List<DBuilding> stored = (List<DBuilding>)FennoDexApplication.Instance.Variables["BuildingList"];
                Assert.Equal(2, stored.Single().State);
            }
        }

        /// <summary>
        /// Same rule through the list form. The list read after the second call is the one the
        /// third call changes, so the variable is updated in place rather than replaced.
        /// </summary>
        [Fact]
        public void UpdatePlayerDataListKeepsTheHigherMark()
        {
            using (Host h = new Host(false))
            {
                K0Util.instance.updatePlayerDataList("BuildingList", new List<DBuilding> { Building(5, 1) });
                K0Util.instance.updatePlayerDataList("BuildingList", new List<DBuilding> { Building(3, 9) });
                List<DBuilding> stored = (List<DBuilding>)FennoDexApplication.Instance.Variables["BuildingList"];
                Assert.Equal(1, stored.Single().State);

                K0Util.instance.updatePlayerDataList("BuildingList", new List<DBuilding> { Building(6, 2) });
                Assert.Equal(2, stored.Single().State);
            }
        }

        /// <summary>
        /// Without a key the value is stored under its type's name, DPlayerProfile; mark 3 loses to
        /// 5, and mark 6 wins.
        /// </summary>
        [Fact]
        public void UpdatePlayerDataByTypeNameKeepsTheHigherMark()
        {
            using (Host h = new Host(false))
            {
                K0Util.instance.updatePlayerData(new DPlayerProfile { Mark = 5, Level = 1 });
                K0Util.instance.updatePlayerData(new DPlayerProfile { Mark = 3, Level = 9 });
                Assert.Equal(1, ((DPlayerProfile)FennoDexApplication.Instance.Variables["DPlayerProfile"]).Level);

                K0Util.instance.updatePlayerData(new DPlayerProfile { Mark = 6, Level = 2 });
                Assert.Equal(2, ((DPlayerProfile)FennoDexApplication.Instance.Variables["DPlayerProfile"]).Level);
            }
        }

        /// <summary>
        /// Each row parses text into the property's own type: an int, a long beyond the int range
        /// (8000000000), a double, a float, a bool from True, and a string left as it is.
        /// </summary>
        [Theory]
        [InlineData(typeof(DHero), "Level", "7", 7)]
        [InlineData(typeof(DHero), "CurExp", "8000000000", 8000000000L)]
        [InlineData(typeof(DHero), "BuildingBuff", "0.25", 0.25)]
        [InlineData(typeof(IVip), "SummonTenOdd", "0.5", 0.5f)]
        [InlineData(typeof(DHero), "TiredState", "True", true)]
        [InlineData(typeof(DHero), "RefId", "hero-1", "hero-1")]
        public void SetAttributeConvertsTheTextToThePropertyType(System.Type type, string property, string text, object expected)
        {
            // Activator.CreateInstance needs a public parameterless constructor on every type
            // named in the rows.
            object target = System.Activator.CreateInstance(type);
            LuaUtil.setAttribute(target, property, text);
            Assert.Equal(expected, type.GetProperty(property).GetValue(target));
        }

        /// <summary>
        /// PlainPanel has no prefab of its own, so it is placed directly under uiAttach. PanelB
        /// carries a UIController with a background name, so it is wrapped in a UIBackground node
        /// under uiAttach. The last pushed panel is the current one.
        /// </summary>
        [Fact]
        public void PushUIPutsThePanelUnderTheAttachPointOnTop()
        {
            using (Host h = new Host(false))
            {
                UIManager ui = UIRoot("PanelB");
                GameObject a = ui.pushUI("UI", "PlainPanel");
                GameObject b = ui.pushUI("UI", "PanelB");

                Assert.Same(b, ui.getCurUI());
                Assert.Same(ui.uiAttach, a.transform.parent);
                Assert.Equal("PanelB", b.name);
                Assert.Equal("UIBackground", b.transform.parent.name);
                Assert.Same(ui.uiAttach, b.transform.parent.parent);
            }
        }

        /// <summary>
        /// With A, B and C pushed, popUI closes C and leaves B on top. After C is pushed again,
        /// popUI(2, true) closes C and B, so A is current and is the only child of uiAttach.
        /// </summary>
        [Fact]
        public void PopUIClosesTheTopPanelsInOrder()
        {
            using (Host h = new Host(false))
            {
                UIManager ui = UIRoot("PanelA", "PanelB", "PanelC");
                GameObject a = ui.pushUI("UI", "PanelA");
                ui.pushUI("UI", "PanelB");
                GameObject c = ui.pushUI("UI", "PanelC");

                ui.popUI();
                // Unity's overloaded == reports a destroyed object as null, which Assert.Null
                // would miss because it checks the plain reference.
                Assert.True(c == null);
                Assert.Equal("PanelB", ui.getCurUI().name);
                ui.pushUI("UI", "PanelC");

                ui.popUI(2, true);
                Assert.Same(a, ui.getCurUI());
                Assert.Equal(1, ui.uiAttach.childCount);
            }
        }

        /// <summary>
        /// Pushing hides the panel that was on top: a is hidden under b, and b under the second
        /// PanelB. Popping once shows b again but not a, and only the second pop brings a back.
        /// </summary>
        [Fact]
        public void PushUIHidesTheCoveredPanelUntilItIsOnTopAgain()
        {
            using (Host h = new Host(false))
            {
                UIManager ui = UIRoot("PanelB");
                GameObject a = ui.pushUI("UI", "PlainPanel");
                GameObject b = ui.pushUI("UI", "PanelB");
                ui.pushUI("UI", "PanelB");

                Assert.False(a.activeSelf);
                // b is checked through activeInHierarchy, which also takes its UIBackground parent
                // into account.
                Assert.False(b.activeInHierarchy);
                ui.popUI(1, false);
                Assert.True(b.activeInHierarchy);
                Assert.False(a.activeSelf);
                ui.popUI(1, false);
                Assert.True(a.activeSelf);
            }
        }

        /// <summary>
        /// setData(null) takes its data from the dKingdom set beforehand. KingdomImage 2 selects
        /// the spec kingdom-2, and the six battle values become curBattle as floats. Both lookups
        /// are 1-based: getBattleProperty(3) is 900, the third value, and getExtendProperty(2) is
        /// 0.2, the second of 0.1,0.2.
        /// </summary>
        [Fact]
        public void TheEnemyKingFightsWithItsKingdomsStatsAndSkills()
        {
            using (Host h = new Host(false))
            {
                LoadXml(@"<Spec><Group name=""IKingdom""><ItemSpec type=""com.model.bean.game.spec.IKingdom"" id=""kingdom-2"" skillIdList=""skill-1,skill-2,null,null"" extendProperty=""0.1,0.2"" timeStartAI=""10""/></Group></Spec>");
                // The scene name and a DCity are put in Variables before setData runs.
                FennoDexApplication.Instance.Variables["current_scene"] = "Battle-King";
                FennoDexApplication.Instance.Variables["DCity"] = new DCity();
                BattleKingController king = new GameObject("king").AddComponent<BattleKingController>();
                king.dKingdom = new DKingdom { KingdomImage = 2, SkillList = new List<string> { "skill-9" }, KingBattleProperty = new List<double> { 120, 30, 900, 50, 4, 0 } };

                king.setData(null);
                Assert.Equal(new float[] { 120, 30, 900, 50, 4, 0 }, king.curBattle);
                Assert.Equal(900, king.getBattleProperty(3));
                Assert.Equal(0.2f, king.getExtendProperty(2));
                // The kingdom's own skill-9 takes the first null slot of the spec list
                // skill-1,skill-2,null,null, and the last slot keeps the text null.
                Assert.Equal(new[] { "skill-1", "skill-2", "skill-9", "null" }, king.spec.SkillList);
                Assert.Equal(10, king.spec.TimeStartAI);
            }
        }

        /// <summary>
        /// popAllUI closes both panels, the plain one and the one with a background, leaving no
        /// current panel and no children under uiAttach.
        /// </summary>
        [Fact]
        public void PopAllUIClosesEveryPanel()
        {
            using (Host h = new Host(false))
            {
                UIManager ui = UIRoot("PanelB");
                ui.pushUI("UI", "PlainPanel");
                ui.pushUI("UI", "PanelB");

                ui.popAllUI();
                Assert.Null(ui.getCurUI());
                Assert.Equal(0, ui.uiAttach.childCount);
            }
        }

        // A test-only action that counts its runs.
        public class CountAction : AbstractAction
        {
            /// <summary>
            /// Number of times execute has run on this action.
            /// </summary>
            public int runs;
            public override void execute(IEvent e) { base.execute(e); runs++; }
        }

        // The event as the game raises it on the application object, and the frame that dispatches it.
        static void Raise(Host h, string name)
        {
            // The event is pushed on h.App, the object the tests add their actions to, and the
            // following frame lets the processor handle it before the caller asserts.
            EventManager.Instance.pushEvent(LuaUtil.createGameEvent(name), h.App);
            Player.Frame(0.04f);
        }

        // As the boot loads a spec file: through XmlLoader into Config["spec"].
        static void LoadXml(string xml)
        {
            // The XML text is encoded as UTF-8 bytes and wrapped in a stream for the loader.
            new XmlLoader().loadFromStream(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
        }

        /// <summary>
        /// Every building built here has the id b1, so successive updates address the same stored
        /// entry and differ only in mark and state.
        /// </summary>
        static DBuilding Building(long mark, int state)
        {
            return new DBuilding { Id_I = "b1", Mark = mark, State = state };
        }

        // The UI root with its attach point, and panel prefabs that show under the common background
        // (a panel without a prefab of its own is a blank placeholder, no UIController).
        static UIManager UIRoot(params string[] panels)
        {
            // Each named panel becomes an asset with a UIController whose background is
            // UIBackground; a name not listed here, such as PlainPanel, gets the blank
            // placeholder.
            foreach (string p in panels)
                Player.Asset(p).AddComponent<UIController>().backgroundName = "UIBackground";
            UIManager ui = new GameObject("UIRoot").AddComponent<UIManager>();
            // uiAttach is a separate root object, and the tests count its children to see which
            // panels are still open.
            ui.uiAttach = new GameObject("UIAttach").transform;
            return ui;
        }
    }
}
