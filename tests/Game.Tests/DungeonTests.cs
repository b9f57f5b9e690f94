/*
 * Scenario tests for the home city's dungeon floors, driven through taps, delegates and a stub
 * server. Each test starts from AtDungeons, which enters the game with five heroes and the floors
 * its lambda adds, then reloads Home so the floors come from the DungeonList variable. A test sets
 * h.Server.Responder to shape the next reply, usually through Reply, whose rising mark lets stored
 * data accept it. It then taps, waits with h.RunUntil, and checks the request with h.Sent along
 * with the UI and Variables. FloorPrefab, InfoPanel and MonsterPrefab build the named child
 * objects the controllers look up.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using com.message.thrift.city;
using com.message.thrift.login;
using com.model.thrift.game;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The home dungeons: their floors, teams, fights, instant kills, rewards and tasks.</summary>
    public class DungeonTests
    {
        /// <summary>
        /// Three taps on the same slot walk a floor through its states. The empty slot below the
        /// beaten d1 opens a new floor and gets d2 locked (state 1). The next tap pays for it and
        /// starts the countdown (state 2). The third, after the diamond prompt, opens it at once
        /// (state 3).
        /// </summary>
        [Fact]
        public void FloorsOpenUnlockWithGoldAndOpenAtOnceWithDiamonds()
        {
            // The state lambda edits the enter-game reply before AtDungeons moves its floors into
            // Variables.
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 3));
                // ChallenageState 1 marks d1 as beaten, which the empty slot below it needs before
                // it will open.
                e.DungeonList[0].ChallenageState = 1;
            }))
            {
                HomeController city = HomeTests.City();
                // underMark is the empty slot under the last floor; with d1 at layer 1 it sits at
                // layer 2.
                DungeonController second = city.underMark;
                Assert.Equal(2, second.layer);
                h.Server.Responder = m => Reply((MDungeonOperation)m, Floor("d2", 2, 1), 200);
                second.onClick();
                // The wait also needs the waiting indicator hidden, so the reply has been fully
                // handled before the checks.
                Assert.True(h.RunUntil(() => second.data != null && !UIManager.waiting.isShow), string.Join("\n", Player.Exceptions));
                MDungeonOperation sent = h.Sent<MDungeonOperation>();
                // Pos is the slot's layer less one (layer 2 sends 1), and no floor exists yet, so
                // DungeonId is null.
                Assert.Equal(new object[] { MDungeonOperationConstants.OPEN_NEW_DUMGEON, "c1", 1, null }, new object[] { sent.OpType, sent.CityId, sent.Pos, sent.DungeonId });
                Assert.True(second.uiYes.activeSelf);
                Assert.Equal("200", second.openDungeonGold.text);
                // Once d2 fills layer 2, underMark moves down to layer 3 and holds no data.
                Assert.Equal(3, city.underMark.layer);
                Assert.Null(city.underMark.data);

                // The locked floor is paid for with its gold and starts its countdown.
                h.Server.Responder = m =>
                {
                    DDungeon opening = Floor("d2", 2, 2);
                    // Opentime is ten minutes (600000 ms) after the global time, so the countdown
                    // is still running at the third tap.
                    opening.Opentime = FennoDexApplication.Instance.getGlobalTime() + 600000;
                    return Reply((MDungeonOperation)m, opening, 0);
                };
                second.onClick();
                Assert.True(h.RunUntil(() => second.data.State == 2 && !UIManager.waiting.isShow), string.Join("\n", Player.Exceptions));
                sent = h.Sent<MDungeonOperation>();
                Assert.Equal(new object[] { MDungeonOperationConstants.OPEN_NEW_DUMGEON, "c1", "d2" }, new object[] { sent.OpType, sent.CityId, sent.DungeonId });
                Assert.False(second.uiYes.activeSelf);
                // Reply's gold of 0 reaches the gold label of the main UI.
                Assert.Equal("0", UIMainController.Instance.goldLabel.text);

                // While it counts down, diamonds open it at once.
                h.Server.Responder = m => Reply((MDungeonOperation)m, Floor("d2", 2, 3), 0, 18);
                second.onClick();
                Assert.Equal("ui.do.you.use.diamond", HomeTests.Confirm(h));
                Assert.True(h.RunUntil(() => second.data.State == 3 && !UIManager.waiting.isShow), string.Join("\n", Player.Exceptions));
                sent = h.Sent<MDungeonOperation>();
                // The diamond opening is a GET_DUMGEON_INFO with UseDiamond set, not another
                // OPEN_NEW_DUMGEON.
                Assert.Equal(new object[] { MDungeonOperationConstants.GET_DUMGEON_INFO, "c1", "d2", true }, new object[] { sent.OpType, sent.CityId, sent.DungeonId, sent.UseDiamond });
                Assert.True(second.uiOpen.activeSelf);
                // Index 1 of the stored DungeonList is d2, now updated to state 3 from the reply.
                Assert.Equal(3, ((List<DDungeon>)HomeTests.Var("DungeonList"))[1].State);
                Assert.Equal("18", UIMainController.Instance.diamondLabel.text);
                // CurRes[1] is the diamond count, matching the 18 passed to Reply and shown in the
                // label.
                Assert.Equal(18, ((DPlayerProfile)HomeTests.Var("DPlayerProfile")).CurRes[1]);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// With 50 gold, the locked d1 answers with the not-enough-money prompt, and the slot below
        /// d3 refuses while d3 is unbeaten; neither sends anything. Once d3 is beaten the slot
        /// opens d4 with Pos 3 (layer 4 less one). The next slot, at layer 5, shows the
        /// no-more-dungeons prompt without a second request.
        /// </summary>
        [Fact]
        public void AFloorNeedsItsGoldTheFloorAboveBeatenAndADungeonLeft()
        {
            using (Host h = AtDungeons(e =>
            {
                // CurRes is set to 50 and 20; index 1 is the diamond count, as other tests read
                // it.
                e.PlayerProfile.CurRes = new List<long> { 50, 20 };
                // d1 is locked (state 1) while d2 and d3 are opened (state 3), so underMark starts
                // at layer 4.
                for (int i = 1; i <= 3; i++) e.DungeonList.Add(Floor("d" + i, i, i == 1 ? 1 : 3));
            }))
            {
                HomeController city = HomeTests.City();
                city.underTable[1].onClick();
                Assert.Equal("ui.buy.equip.no.enough.money", HomeTests.Confirm(h));
                city.underMark.onClick();
                Assert.Equal("ui.comfirm.error.please to pass the previous one", HomeTests.Confirm(h));
                Assert.Empty(h.Server.Received);

                // Only now does d3 count as beaten, so the next tap on underMark gets past the
                // previous-floor check.
                city.underTable[3].data.ChallenageState = 1;
                h.Server.Responder = m => Reply((MDungeonOperation)m, Floor("d4", 4, 3), 50);
                city.underMark.onClick();
                Assert.True(h.RunUntil(() => city.underMark.layer == 5), string.Join("\n", Player.Exceptions));
                Assert.Equal(3, h.Sent<MDungeonOperation>().Pos);
                city.underMark.onClick();
                Assert.Equal("ui.comfirm.text.no more dungeons", HomeTests.Confirm(h));
                // Single counts every message received since AtDungeons cleared the list.
                Assert.Single(h.Server.Received);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// The beaten d2 (state 3, ChallenageState 1) changes to normal and becomes state 4,
        /// showing its challenge control with the hard label. The unbeaten d1 instead switches the
        /// scene to World and records CurDungeonId d1.
        /// </summary>
        [Fact]
        public void ABeatenFloorTurnsNormalAndAnUnbeatenOneIsChallengedInTheWorld()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 3));
                e.DungeonList.Add(Floor("d2", 2, 3));
                e.DungeonList[1].ChallenageState = 1;
            }))
            {
                HomeController city = HomeTests.City();
                DungeonController beaten = city.underTable[2];
                h.Server.Responder = m =>
                {
                    DDungeon normal = Floor("d2", 2, 4);
                    normal.ChallenageState = 1;
                    return Reply((MDungeonOperation)m, normal, 100);
                };
                beaten.onClick();
                // The wait also needs the SwitchMask of OpenDungeonAction hidden again, so the
                // switch effect has run to its end.
                Assert.True(h.RunUntil(() => beaten.data.State == 4 && !beaten.transform.Find("SwitchMask").gameObject.activeSelf), string.Join("\n", Player.Exceptions));
                MDungeonOperation sent = h.Sent<MDungeonOperation>();
                Assert.Equal(new object[] { MDungeonOperationConstants.CHANGE_TO_NORMAL, "d2" }, new object[] { sent.OpType, sent.DungeonId });
                Assert.True(beaten.challenageCtrl.gameObject.activeSelf);
                Assert.True(beaten.challenageCtrl.kunNanLabel.activeSelf);

                // Its harder level stays locked while the city has not reached it.
                Assert.True(beaten.challenageCtrl.lockSprite.activeSelf);
                // A tap on the locked challenge gets the level-locked prompt instead of a request.
                beaten.challenageCtrl.onClick();
                Assert.Equal("ui.confirm.text.level is locked", HomeTests.Confirm(h));

                // A World asset with an empty action list is registered so the scene switch has
                // something to load.
                Player.Asset("World").AddComponent<ActionProcessor>().actionList = new ActionCollection();
                city.underTable[1].onClick();
                // The wait also needs ReplaceSceneAction to finish switching before the scene
                // variables are read.
                Assert.True(h.RunUntil(() => "World".Equals(HomeTests.Var("current_scene")) && !ReplaceSceneAction.isSwitching), string.Join("\n", Player.Exceptions));
                Assert.Equal("d1", HomeTests.Var("CurDungeonId"));
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// A floor in state 2 shows its remaining time, the diamonds needed to open it, and a
        /// progress bar. The ShunOpen tap and the end of the countdown together produce one
        /// GET_DUMGEON_INFO with UseDiamond, after which the floor is open with the 19 diamonds of
        /// the reply.
        /// </summary>
        [Fact]
        public void AFloorsCountdownShowsTheTimeAndTheDiamondsAndAsksForItsStateWhenDone()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 2));
                // Opentime is taken from the wall clock, 2500 ms ahead, so real time has to pass
                // for the countdown to end.
                e.DungeonList[0].Opentime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 2500;
            }))
            {
                DungeonController floor = HomeTests.City().underTable[1];
                DungeonStateAction countdown = floor.GetComponent<DungeonStateAction>();
                // Only dungeon operations are answered through Reply; any other message is
                // returned unchanged.
                h.Server.Responder = m => m is MDungeonOperation ? Reply((MDungeonOperation)m, Floor("d1", 1, 3), 100, 19) : m;
                floor.transform.Find("ShunOpen").GetComponent<ShunOpenDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => countdown.text.text != null));
                // At most 2.5 s remain when the text is first read, so the seconds can be 0, 1 or
                // 2.
                Assert.Matches("^00:00:0[0-2]$", countdown.text.text);
                Assert.Equal("1", countdown.zuanshi.text);
                Assert.InRange(countdown.progressbar.Value, 0f, 0.01f);
                // Each check sleeps 20 ms, so the wait spans enough real time for the 2.5 s to run
                // out.
                Assert.True(h.RunUntil(() => { Thread.Sleep(20); return floor.data.State == 3; }), string.Join("\n", Player.Exceptions));
                MDungeonOperation sent = h.Sent<MDungeonOperation>();
                Assert.Equal(new object[] { MDungeonOperationConstants.GET_DUMGEON_INFO, "c1", "d1", true }, new object[] { sent.OpType, sent.CityId, sent.DungeonId, sent.UseDiamond });
                Assert.True(floor.uiOpen.activeSelf);
                Assert.Equal("19", UIMainController.Instance.diamondLabel.text);
                Assert.Equal(19, ((DPlayerProfile)HomeTests.Var("DPlayerProfile")).CurRes[1]);
                // Exactly one dungeon operation went out; other message types are not counted
                // here.
                Assert.Single(h.Server.Received, m => m is MDungeonOperation);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// Layer 1 (d1, normal, team h1, h3, h5) fills the panel: name and layer keys built from
        /// the RefId dungeon-3, a job sprite per hero, a matching mark per slot, shadows over empty
        /// slots, the monster, the price and the loot. It then browses down to d2 and back up.
        /// </summary>
        [Fact]
        public void TheInfoPanelShowsTheTeamTheMonsterThePriceAndTheLootAndBrowsesTheFloors()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 4, "h1", "h3", "h5"));
                // TotalCollect holds r0 and kexp, but only r0 becomes a loot item.
                e.DungeonList[0].TotalCollect = new Dictionary<string, long> { { "r0", 120 }, { "kexp", 30 } };
                e.DungeonList.Add(Floor("d2", 2, 4));
                e.DungeonList[1].ChallenageState = 1;
            }))
            {
                UIUndergroundInfoController ui = OpenInfo(h, 1);
                // upL is empty because no floor lies above layer 1, and downL shows 2, the layer
                // of the next floor.
                Assert.Equal(new[] { "ui.dungeon.name.dungeon-3", "ui.dungeon.layer.dungeon-3", "ui-icon-buff-2", "1ui.common.time", "", "2" },
                    new[] { ui.dungeonname.text, ui.dungeonLayer.text, ui.attribute.spriteName, ui.time[0].text, ui.upL.text, ui.downL.text });
                // h1 (hero-b1), h3 (hero-2) and h5 (hero-d3) give the warrior, mage and priest
                // sprites of the AtDungeons team.
                Assert.Equal(new[] { "zhanshi1", "fashi1", "mushi1" }, new[] { Job(ui, 1), Job(ui, 2), Job(ui, 3) });
                Assert.Equal(new[] { "lian2", "lian2", "lian1", "lian3", "lian3" }, Array.ConvertAll(new[] { 1, 2, 3, 4, 5 }, i => ui.matchingRoot.Find("di" + i + "/lian").GetComponent<UISprite>().spriteName));
                // shadow is 0-based: shadow[3] covers the empty fourth slot, and shadow[2] is off
                // over h5 in the third.
                Assert.True(ui.shadow[3].activeSelf && !ui.shadow[2].activeSelf);
                Assert.Equal(new[] { "1.1", "7", "300", "ui.monster.name.m-boss" }, new[] { ui.jinbi.text, ui.dpsRoot.Find("shuzi1").GetComponent<UILabel>().text, ui.attackPrice1.text, ui.mIconRoot.Find("1/mingzidi1/mingzi").GetComponent<UILabel>().text });
                // heroDataTable is 0-based too, so index 1 is the second slot, h3.
                Assert.Equal("h3", ui.heroDataTable[1].data.Id_I);
                Assert.NotNull(ui.mIconRoot.Find("1/anchor1/avator").GetComponent<UIDungeonMonsterController>());
                // The attack button stays disabled for this three-hero team, while the auto-fill
                // button is enabled.
                Assert.False(ui.mIconRoot.Find("1/gongji").GetComponent<UIButton>().isEnabled);
                Assert.True(ui.shangzhen.GetComponent<UIButton>().isEnabled);
                // The r0 item shows X120 and kexp adds no item, so the grid has one child.
                Assert.Equal("X120", ui.collectAnchor.Find("r0").GetComponent<com.jalledex.kings.ui.UIUnderHaveCollectItemController>().ItemNum.text);
                Assert.Equal(1, ui.collectAnchor.childCount);

                // The loot is read again from the player's floors every five seconds.
                ((List<DDungeon>)HomeTests.Var("DungeonList"))[0].TotalCollect["r1"] = 3;
                // After r1 is added to the stored floor, a second loot item appears within the
                // wait.
                Assert.True(h.RunUntil(() => ui.collectAnchor.childCount == 2, 200));

                // Down to the next beaten floor, and up again.
                ui.transform.Find("Down").GetComponent<DownundergroundinfoDelegate>().onClick(null);
                // Down moves to d2 at layer 2: up now shows 1, down is empty because nothing lies
                // below, and with no team the first shadow is on.
                Assert.Equal(new[] { "d2", "1", "" }, new[] { ui.data.Id_I, ui.upL.text, ui.downL.text });
                Assert.True(ui.shadow[0].activeSelf);
                ui.transform.Find("Up").GetComponent<UpundergroundinfoDelegate>().onClick(null);
                Assert.Equal("d1", ui.data.Id_I);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void AHeroOfTheTeamOpensItsInfoAtItsPlaceAmongTheHeroesFound()
        {
            // The team is h9 then h3; only h3 is among the player's heroes.
            using (Host h = AtDungeons(e => e.DungeonList.Add(Floor("d1", 1, 4, "h9", "h3"))))
            {
                UIUndergroundInfoController ui = OpenInfo(h, 1);
                GameObject slot = ui.iconRoot.Find("2").gameObject;
                // If the panel left slot 2's anchor empty, a child named hero is added under it
                // before the click.
                if (slot.transform.Find("anchor").childCount == 0) LaunchScene.Child(slot.transform.Find("anchor").gameObject, "hero");
                HeroListDelegate click = slot.AddComponent<HeroListDelegate>();
                click.uiRoot = ui.gameObject;
                // The hero info prefab is registered under the name the click opens.
                Host.Prefab<UIController>("UIHeroInfo_now");
                click.onClick(slot);
                Assert.True(h.RunUntil(() => Host.Top<UIController>().name == "UIHeroInfo_now"), string.Join("\n", Player.Exceptions));
                // h9 is not among the player's heroes, so h3 is the first of the list shown.
                Dictionary<string, object> info = (Dictionary<string, object>)Host.Top<UIController>().transData;
                Assert.Equal("h3", ((DHero)info["heroData"]).Id_I);
                Assert.Equal(new[] { "h3" }, ((List<DHero>)info["showList"]).ConvertAll(x => x.Id_I));
                // index is 0 because h3 is the only entry of showList.
                Assert.Equal(0, info["index"]);
            }
        }

        /// <summary>
        /// A full team of five at d1 attacks from the panel. The request is START_FIGHT on monster
        /// 0 with TimeType 2; the panel closes, and five roles appear and walk in one by one while
        /// the monster leaves its patrol. The reopened panel shows the elapsed time. d2 then cannot
        /// attack, because one fight already runs and AtDungeons set the limit to 1.
        /// </summary>
        [Fact]
        public void AttackingFromThePanelSendsTheTeamDownAndTimesTheFightUpToTheLimitOfFights()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 4, "h1", "h2", "h3", "h4", "h5"));
                e.DungeonList.Add(Floor("d2", 2, 4));
                // Every hero is marked as placed in d1.
                foreach (DHero hero in e.HeroList) hero.DungeonId = "d1";
            }))
            {
                DungeonController floor = HomeTests.City().underTable[1];
                HomeMonsterController monster = floor.monsterTable[1];
                Assert.Equal("MOVE_REPEAT", monster.getCurState().name);
                Vector3 start = monster.transform.localPosition;
                // The monster patrols between walk1 and walk2 from FloorPrefab, so its position
                // changes over frames.
                Assert.True(h.RunUntil(() => monster.transform.localPosition != start), "the monster patrols");

                UIUndergroundInfoController ui = OpenInfo(h, 1);
                Assert.True(ui.mIconRoot.Find("1/gongji").GetComponent<UIButton>().isEnabled);
                h.Server.Responder = m =>
                {
                    DDungeon fighting = Floor("d1", 1, 4, "h1", "h2", "h3", "h4", "h5");
                    fighting.FightState = 1;
                    // StartFight 65 s (65000 ms) in the past makes the reopened panel's timer read
                    // 00:01:05.
                    fighting.StartFight = FennoDexApplication.Instance.getGlobalTime() - 65000;
                    MDungeonOperation op = Reply((MDungeonOperation)m, fighting, 40);
                    // The city's FightDungeon now lists d1, filling the limit of 1 set by
                    // AtDungeons that the later attack on d2 meets.
                    op.ResCity.FightDungeon.Add("d1");
                    return op;
                };
                GameObject attack = ui.mIconRoot.Find("1/gongji").gameObject;
                attack.GetComponent<UIAttackDungeonDelegate>().onClick(attack);
                // Host.Top returns null once the panel has closed.
                Assert.True(h.RunUntil(() => Host.Top<UIController>() == null), string.Join("\n", Player.Exceptions));
                MDungeonOperation sent = h.Sent<MDungeonOperation>();
                Assert.Equal(new object[] { MDungeonOperationConstants.START_FIGHT, 0, "d1", "c1", 2 }, new object[] { sent.OpType, sent.MonsterIdx, sent.DungeonId, sent.CityId, sent.TimeType });
                Assert.Equal("40", UIMainController.Instance.goldLabel.text);
                // roleTable is keyed by team position, so key 1 is h1 at Pos 1.
                Assert.Equal(5, floor.roleTable.Count);
                Assert.Equal("h1", floor.roleTable[1].data.Id_I);

                // The heroes go in one by one to their places at the monster, which stops its patrol.
                Assert.True(h.RunUntil(() => floor.emitTable.Count == 0), string.Join("\n", Player.Exceptions));
                Assert.Equal("MOVE", monster.getCurState().name);

                // The panel of a floor that fights shows the time the fight has run, and so does its monster's timer.
                ui = OpenInfo(h, 1);
                // Either second is accepted because a second can pass between the reply and the
                // read; the monster's timer gets one more second of slack.
                Assert.True(h.RunUntil(() => ui.gTime.text == "00:01:05" || ui.gTime.text == "00:01:06"), ui.gTime.text);
                Assert.Matches("^00:01:0[5-7]$", ui.mIconRoot.Find("1/shijiandi/shijian").GetComponent<UILabel>().text);
                // While the fight runs, the panel shows its stop marker and the first cover of
                // monster slot 1.
                Assert.True(ui.stop.activeSelf && ui.mIconRoot.Find("1/zhegai/1").gameObject.activeSelf);
                Assert.EndsWith("ui.dungeon.fightState.1", ui.dungeonname.text);
                UIManager.Instance.popAllUI();

                ui = OpenInfo(h, 2);
                attack = ui.mIconRoot.Find("1/gongji").gameObject;
                attack.GetComponent<UIAttackDungeonDelegate>().onClick(attack);
                // The prompt comes before any request; the Single below confirms that only the
                // first START_FIGHT was sent.
                Assert.Equal("ui.dungeon.OverDungeonFight", HomeTests.Confirm(h));
                Assert.Single(h.Server.Received, m => m is MDungeonOperation);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// The bubble over a monster acts on the team. On the empty d2 it opens the info panel for
        /// d2. On d1, whose team is h1 and h3, it sends START_FIGHT at once and places both heroes.
        /// </summary>
        [Fact]
        public void TheMonstersBubbleStartsTheFightOfATeamOrOpensThePanelOfAnEmptyFloor()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 4, "h1", "h3"));
                e.DungeonList.Add(Floor("d2", 2, 4));
                // h1 and h3, indexes 0 and 2 of HeroList, are placed in d1.
                e.HeroList[0].DungeonId = e.HeroList[2].DungeonId = "d1";
            }))
            {
                // The panel prefab is registered so the bubble of d2 has a panel to open.
                InfoPanel();
                HomeTests.City().underTable[2].monsterTable[1].GetComponentInChildren<HomeMonsterTopBubbleController>().onClick();
                Assert.Equal("d2", ((UIUndergroundInfoController)HomeTests.Opened(h)).data.Id_I);
                UIManager.Instance.popAllUI();

                DungeonController floor = HomeTests.City().underTable[1];
                h.Server.Responder = m =>
                {
                    DDungeon fighting = Floor("d1", 1, 4, "h1", "h3");
                    fighting.FightState = 1;
                    return Reply((MDungeonOperation)m, fighting, 100);
                };
                floor.monsterTable[1].GetComponentInChildren<HomeMonsterTopBubbleController>().onClick();
                // roleTable reaching two entries means both team members were placed; key 2 is h3
                // at Pos 2.
                Assert.True(h.RunUntil(() => floor.roleTable.Count == 2), string.Join("\n", Player.Exceptions));
                MDungeonOperation sent = h.Sent<MDungeonOperation>();
                Assert.Equal(new object[] { MDungeonOperationConstants.START_FIGHT, 0, "d1", "c1" }, new object[] { sent.OpType, sent.MonsterIdx, sent.DungeonId, sent.CityId });
                Assert.Equal(1, floor.data.FightState);
                Assert.Equal("h3", floor.roleTable[2].data.Id_I);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// Auto fill asks the server to put free heroes into the empty slots of d1, whose team is
        /// only h1. The request lists h2 and h3 first, then h4 and h5. The reply's team and hero
        /// list update the panel, the city floor and the stored heroes. A second tap on the now
        /// full team shows the full prompt and sends nothing.
        /// </summary>
        [Fact]
        public void AutoFillPicksTheFreeHeroesByJobForTheEmptySlots()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 4, "h1"));
                e.HeroList[0].DungeonId = "d1";
            }))
            {
                UIUndergroundInfoController ui = OpenInfo(h, 1);
                h.Server.Responder = m =>
                {
                    MDungeonOperation op = (MDungeonOperation)m;
                    List<string> team = new List<string> { "h1" };
                    // The reply's team is h1 followed by the ids the request asked for, so
                    // positions follow the request's order.
                    team.AddRange(op.HeroIdList);
                    // Reply fills op itself; its return value is the same object and is not needed
                    // here.
                    Reply(op, Floor("d1", 1, 4, team.ToArray()), 100);
                    op.ResHeroList = new List<DHero>();
                    foreach (DHero hero in (List<DHero>)HomeTests.Var("HeroList"))
                    {
                        DHero placed = HeroTests.Hero(hero.Id_I, hero.RefId, 1);
                        placed.ExtendBuff = hero.ExtendBuff;
                        placed.DungeonId = "d1";
                        // Each hero copy gets the mark Reply has just issued, so it passes the
                        // higher-mark check against the stored heroes.
                        placed.Mark = mark;
                        op.ResHeroList.Add(placed);
                    }
                    return op;
                };
                ui.shangzhen.GetComponent<AutoAllocateDungeonDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => ui.data.Heros.Count == 5), string.Join("\n", Player.Exceptions));
                MDungeonOperation sent = h.Sent<MDungeonOperation>();
                Assert.Equal(new object[] { MDungeonOperationConstants.FILL_DUNGEON, "d1" }, new object[] { sent.OpType, sent.DungeonId });
                // The first two picks are h2 then h3; the rest are compared after sorting.
                Assert.Equal(new[] { "h2", "h3" }, sent.HeroIdList.GetRange(0, 2).ToArray());
                sent.HeroIdList.Sort();
                Assert.Equal(new[] { "h2", "h3", "h4", "h5" }, sent.HeroIdList.ToArray());
                Assert.True(ui.mIconRoot.Find("1/gongji").GetComponent<UIButton>().isEnabled);
                // Slot 5 now shows the priest sprite of the last hero added.
                Assert.Equal("mushi1", Job(ui, 5));
                Assert.Equal(5, HomeTests.City().underTable[1].data.Heros.Count);
                // HeroList[4] is h5, now placed in d1 from the reply's hero list.
                Assert.Equal("d1", ((List<DHero>)HomeTests.Var("HeroList"))[4].DungeonId);

                // A full team asks nothing.
                ui.shangzhen.GetComponent<AutoAllocateDungeonDelegate>().onClick(null);
                Assert.Equal("ui.error.hero.full", HomeTests.Confirm(h));
                Assert.Single(h.Server.Received);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// When every hero already belongs to another floor the prompt is no-more-hero, and with an
        /// empty hero list it is no-hero; neither sends a request.
        /// </summary>
        [Fact]
        public void AutoFillNeedsAFreeHero()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 4));
                foreach (DHero hero in e.HeroList) hero.DungeonId = "d2";
            }))
            {
                UIUndergroundInfoController ui = OpenInfo(h, 1);
                AutoAllocateDungeonDelegate fill = ui.shangzhen.GetComponent<AutoAllocateDungeonDelegate>();
                fill.onClick(null);
                Assert.Equal("ui.error.no.more.hero", HomeTests.Confirm(h));
                ((List<DHero>)HomeTests.Var("HeroList")).Clear();
                fill.onClick(null);
                Assert.Equal("ui.error.no.hero", HomeTests.Confirm(h));
                Assert.Empty(h.Server.Received);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// Cancelling the hero in slot 2 (h3) sends LEAVE_DUNGEON_TEAM. The reply's team of h1 and
        /// h5, plus the freed hero h3, then update the panel, the stored hero and the city floor.
        /// </summary>
        [Fact]
        public void LeavingTheTeamFreesTheHeroAndRefreshesThePanel()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 4, "h1", "h3", "h5"));
                e.HeroList[0].DungeonId = e.HeroList[2].DungeonId = e.HeroList[4].DungeonId = "d1";
            }))
            {
                UIUndergroundInfoController ui = OpenInfo(h, 1);
                h.Server.Responder = m =>
                {
                    MDungeonOperation op = Reply((MDungeonOperation)m, Floor("d1", 1, 4, "h1", "h5"), 100);
                    op.ResHero = HeroTests.Hero("h3", "hero-2", 1);
                    // The freed hero gets the 15 buff values every AtDungeons hero has and the
                    // current mark, so it replaces the stored h3.
                    op.ResHero.ExtendBuff = new List<double>(new double[15]);
                    op.ResHero.Mark = mark;
                    return op;
                };
                ui.iconRoot.Find("2/quxiao").GetComponent<LeaveDungeonTeamDelegate>().onClick(ui.iconRoot.Find("2/quxiao").gameObject);
                Assert.True(h.RunUntil(() => ui.data.Heros.Count == 2 && ui.shadow[2].activeSelf), string.Join("\n", Player.Exceptions));
                MDungeonOperation sent = h.Sent<MDungeonOperation>();
                Assert.Equal(new object[] { MDungeonOperationConstants.LEAVE_DUNGEON_TEAM, "d1", "h3" }, new object[] { sent.OpType, sent.DungeonId, sent.HeroId });
                // h5 moves up into the second slot, and the third slot's shadow turns on.
                Assert.Equal("h5", ui.heroDataTable[1].data.Id_I);
                // The stored h3 no longer names a floor.
                Assert.Equal("", ((List<DHero>)HomeTests.Var("HeroList")).Find(x => x.Id_I == "h3").DungeonId);
                Assert.Equal(2, HomeTests.City().underTable[1].data.Heros.Count);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// Leaving from the hero details is refused on both rows without a request: row 0 gets the
        /// not-in-dungeon prompt and row 1 the fighting-team prompt. d1 is fighting, and every hero
        /// but h3 belongs to it.
        /// </summary>
        [Fact]
        public void OnlyAHeroInATeamThatDoesNotFightLeavesIt()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 4, "h1", "h2", "h4", "h5"));
                e.DungeonList[0].FightState = 1;
                foreach (DHero hero in e.HeroList) hero.DungeonId = hero.Id_I == "h3" ? "" : "d1";
            }))
            {
                // The confirm dialog prefab is registered before the taps.
                Host.Prefab<ConfirmDialogue>("CommonConfirm-2");
                foreach (string row in new[] { "0", "1" })
                {
                    UIHeroInfoController info = HeroTests.OpenDetails(h, row);
                    // The Leave button is built on the details panel and pointed at it through
                    // uiRoot.
                    LeaveDungeonTeamDelegate leave = LaunchScene.Child(info.gameObject, "Leave").AddComponent<LeaveDungeonTeamDelegate>();
                    leave.uiRoot = info.gameObject;
                    leave.onClick(leave.gameObject);
                    Assert.Equal(row == "0" ? "ui.confirm.error.hero.not.in.dungeon" : "ui.hero.Fight.In.Dungeons", HomeTests.Confirm(h));
                    // Closing every panel lets the next row open the details afresh.
                    UIManager.Instance.popAllUI();
                }
                Assert.Empty(h.Server.Received);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// A fighting floor starts with its two heroes attacking. The instant kill sends
        /// FIGHT_TO_NORMAL, closes the panel, removes the roles, and sets the floor back to
        /// FightState 0 and the monster back to its patrol. It also applies the 15 diamonds of the
        /// reply.
        /// </summary>
        [Fact]
        public void AnInstantKillEndsTheFightAndCallsTheHeroesHome()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 4, "h1", "h3"));
                e.DungeonList[0].FightState = 1;
                e.HeroList[0].DungeonId = e.HeroList[2].DungeonId = "d1";
            }))
            {
                DungeonController floor = HomeTests.City().underTable[1];
                Assert.Equal(2, floor.roleTable.Count);
                Assert.Equal("ATTACK", floor.roleTable[1].getCurState().name);
                UIUndergroundInfoController ui = OpenInfo(h, 1);
                h.Server.Responder = m => Reply((MDungeonOperation)m, Floor("d1", 1, 4, "h1", "h3"), 100, 15);
                ui.mIconRoot.Find("1/shunsha").GetComponent<ShunShaDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIController>() == null), string.Join("\n", Player.Exceptions));
                MDungeonOperation sent = h.Sent<MDungeonOperation>();
                Assert.Equal(new object[] { MDungeonOperationConstants.FIGHT_TO_NORMAL, 0, "d1", "c1" }, new object[] { sent.OpType, sent.MonsterIdx, sent.DungeonId, sent.CityId });
                Assert.Empty(floor.roleTable);
                Assert.Equal(0, floor.data.FightState);
                Assert.Equal("MOVE_REPEAT", floor.monsterTable[1].getCurState().name);
                Assert.Equal("15", UIMainController.Instance.diamondLabel.text);
                Assert.Equal(15, ((DPlayerProfile)HomeTests.Var("DPlayerProfile")).CurRes[1]);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// setData with a fighting team of h1 and h3 adds only the missing role: h1 keeps its
        /// place, and h3 is added at key 2.
        /// </summary>
        [Fact]
        public void AFightingFloorPlacesEveryHeroOfItsTeamWhenOneIsAlreadyThere()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 4, "h1"));
                e.DungeonList[0].FightState = 1;
                e.HeroList[0].DungeonId = e.HeroList[2].DungeonId = "d1";
            }))
            {
                DungeonController floor = HomeTests.City().underTable[1];
                Assert.Equal(1, floor.roleTable.Count);
                // A reply's team of h1, already at the monster, and h3.
                DDungeon team = Floor("d1", 1, 4, "h1", "h3");
                team.FightState = 1;
                floor.setData(team);
                Assert.Equal(2, floor.roleTable.Count);
                Assert.Equal("h3", floor.roleTable[2].data.Id_I);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// With the dungeon buff wired into the home prefab, tapping the fighting hero h1 sends one
        /// SKILL_SHORTEN_TIME for d1. The floor takes the reply's earlier StartFight, and the buff
        /// effect is added under the hero's avatar.
        /// </summary>
        [Fact]
        public void TheDungeonBuffLetsATapOnAFightingHeroShortenTheFight()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 4, "h1"));
                e.DungeonList[0].FightState = 1;
                e.HeroList[0].DungeonId = "d1";
            }, home =>
            {
                HomeController city = home.GetComponent<HomeController>();
                GameObject underground = city.undergroundRoot.gameObject;
                // The underground root gets an UndergroundController pointing back at the city,
                // and DungeonBuffAction listens on it for Game.DungeonBuff.
                underground.AddComponent<UndergroundController>().homeCtrl = city;
                LaunchScene.AddAction<DungeonBuffAction>(underground, underground, "Game.DungeonBuff").underGroundTrans = city.undergroundRoot;
                // The effect prefab starts with empty particle and sprite-animator lists.
                SkillEffectController effect = Player.Asset("DungeonBuffEffect").AddComponent<SkillEffectController>();
                effect.psList = new List<ParticleSystem>();
                effect.tkList = new List<tk2dSpriteAnimator>();
                HomeHeroController role = city.roleRoot.GetComponent<HomeHeroController>();
                role.distanceX = role.distanceY = role.cacheX = role.cacheY = 100000;
                role.dungeonBuffEffect = effect.gameObject;
            }))
            {
                DungeonController floor = HomeTests.City().underTable[1];
                HomeHeroController hero = (HomeHeroController)floor.roleTable[1];

                // Once the buff has picked the floor in view, a tap on its hero asks to shorten the fight.
                LaunchScene.Child(UIMainController.Instance.gameObject, "Bottom").AddComponent<BottomDungeonDelegate>().onClick(null);
                // The reply's StartFight is ten minutes before now, so the shortened fight can be
                // told apart from the stored one.
                long start = FennoDexApplication.Instance.getGlobalTime() - 600000;
                h.Server.Responder = m =>
                {
                    if (!(m is MDungeonOperation)) return m;
                    DDungeon shortened = Floor("d1", 1, 4, "h1");
                    shortened.FightState = 1;
                    shortened.StartFight = start;
                    return Reply((MDungeonOperation)m, shortened, 100);
                };
                // The lambda taps the hero on every check until isInDungeonBuff turns on; the
                // Single below shows that the repeated taps still sent only one request.
                Assert.True(h.RunUntil(() => { hero.onClick(); return hero.isInDungeonBuff; }, 400), string.Join("\n", Player.Exceptions));
                MDungeonOperation sent = h.Sent<MDungeonOperation>();
                Assert.Equal(new object[] { MDungeonOperationConstants.SKILL_SHORTEN_TIME, "d1", "h1", 0 }, new object[] { sent.OpType, sent.DungeonId, sent.HeroId, sent.MonsterIdx });
                Assert.Single(h.Server.Received, m => m is MDungeonOperation);
                Assert.Equal(start, floor.data.StartFight);
                // The effect is cloned under the avatar component looked up as ae-3.
                Assert.NotNull(hero.avatorCtrl.getComponent("ae-3").transform.Find("DungeonBuffEffect(Clone)"));
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// A won floor (FightState 2) turns back to normal on a tap. FIGHT_TO_NORMAL is sent for
        /// d1, and the reply clears its roles. Both the stored floor and the monster's copy of it
        /// end with FightState 0.
        /// </summary>
        [Fact]
        public void TappingAFloorWhoseFightIsWonTurnsItBackToNormal()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 4, "h1"));
                e.DungeonList[0].FightState = 2;
                e.HeroList[0].DungeonId = "d1";
            }))
            {
                DungeonController floor = HomeTests.City().underTable[1];
                Assert.Equal(1, floor.roleTable.Count);
                h.Server.Responder = m =>
                {
                    MDungeonOperation op = Reply((MDungeonOperation)m, Floor("d1", 1, 4, "h1"), 100);
                    // ResDungeonList repeats the reply's floor.
                    op.ResDungeonList = new List<DDungeon> { op.ResDungeon };
                    return op;
                };
                floor.onClick();
                Assert.True(h.RunUntil(() => floor.roleTable.Count == 0), string.Join("\n", Player.Exceptions));
                MDungeonOperation sent = h.Sent<MDungeonOperation>();
                Assert.Equal(new object[] { MDungeonOperationConstants.FIGHT_TO_NORMAL, 0, "d1", "c1" }, new object[] { sent.OpType, sent.MonsterIdx, sent.DungeonId, sent.CityId });
                Assert.Equal(0, ((List<DDungeon>)HomeTests.Var("DungeonList"))[0].FightState);
                Assert.Equal(0, floor.monsterTable[1].dungeonData.FightState);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// A fighting floor with CollectTime 1 and BoxNum 2 shows two chests. Tapping the first
        /// plays its effect, sends COLLECT_REWARD for monster 0 without the friend flag, drops the
        /// awarded items and applies the 250 gold. The chest then hides, its award ids are cleared,
        /// and the stored CollectTime resets to 0.
        /// </summary>
        [Fact]
        public void AChestOfAFightCollectsItsRewardAndDropsItsItems()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 4, "h1"));
                e.DungeonList[0].FightState = 1;
                e.DungeonList[0].CollectTime = 1;
                e.DungeonList[0].BoxNum = 2;
                e.HeroList[0].DungeonId = "d1";
            }))
            {
                DungeonController floor = HomeTests.City().underTable[1];
                // The first chest sits in slot 0 as baoxiang1, and the second in slot 1 as
                // baoxiang2.
                DungeonBoxController box = floor.boxTrans1.GetChild(0).Find("baoxiang1").GetComponent<DungeonBoxController>();
                Assert.NotNull(floor.boxTrans1.GetChild(1).Find("baoxiang2"));
                // The bottom button moves the camera to the lowest floor, as in the camera test,
                // before the chest is tapped.
                LaunchScene.Child(UIMainController.Instance.gameObject, "Bottom").AddComponent<BottomDungeonDelegate>().onClick(null);
                h.Server.Responder = m =>
                {
                    DDungeon after = Floor("d1", 1, 4, "h1");
                    after.FightState = 1;
                    MDungeonOperation op = Reply((MDungeonOperation)m, after, 250);
                    op.ResDungeonList = new List<DDungeon> { after };
                    op.Award = new com.fennodex.framework.message.common.AwardWrapper();
                    // Each entry is an id and a count joined by X; the drop for r0X150 is titled
                    // 150.
                    op.AwardList = new List<List<string>> { new List<string> { "r0X150", "r1X2" } };
                    return op;
                };
                box.onClick();
                // The effect turns on at the tap itself, before any reply.
                Assert.True(box.effect.gameObject.activeSelf);
                Assert.True(h.RunUntil(() => box.transform.parent.Find("dropItem") != null), string.Join("\n", Player.Exceptions));
                MDungeonOperation sent = h.Sent<MDungeonOperation>();
                Assert.Equal(new object[] { MDungeonOperationConstants.COLLECT_REWARD, 0, "d1", "c1", false }, new object[] { sent.OpType, sent.MonsterIdx, sent.DungeonId, sent.CityId, sent.Friend });
                Assert.Equal("150", box.transform.parent.Find("dropItem").GetComponent<DungeonDropController>().Title);
                Assert.Equal("250", UIMainController.Instance.goldLabel.text);
                Assert.True(h.RunUntil(() => !box.gameObject.activeSelf), string.Join("\n", Player.Exceptions));
                Assert.Null(box.collectAwardIdList);
                Assert.Equal(0, ((List<DDungeon>)HomeTests.Var("DungeonList"))[0].CollectTime);
                Assert.Single(h.Server.Received, m => m is MDungeonOperation);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// Collect-all sends one COLLECT_REWARD with the ids of the won floors d1 and d2; d3,
        /// normal and empty, is left out. The reply's two floors then clear their roles and fight
        /// states.
        /// </summary>
        [Fact]
        public void CollectingAllTakesTheRewardsOfEveryWonFight()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 4, "h1"));
                e.DungeonList.Add(Floor("d2", 2, 4, "h3"));
                e.DungeonList.Add(Floor("d3", 3, 4));
                e.DungeonList[0].FightState = e.DungeonList[1].FightState = 2;
                e.HeroList[0].DungeonId = "d1";
                e.HeroList[2].DungeonId = "d2";
            }))
            {
                HomeController city = HomeTests.City();
                h.Server.Responder = m =>
                {
                    MDungeonOperation op = Reply((MDungeonOperation)m, Floor("d1", 1, 4, "h1"), 300);
                    op.ResDungeonList = new List<DDungeon> { op.ResDungeon, Floor("d2", 2, 4, "h3") };
                    // d2 was built by Floor without a mark, so it takes the mark Reply issued and
                    // passes the higher-mark check.
                    op.ResDungeonList[1].Mark = mark;
                    op.Award = new com.fennodex.framework.message.common.AwardWrapper();
                    // One empty award list per collected floor.
                    op.AwardList = new List<List<string>> { new List<string>(), new List<string>() };
                    return op;
                };
                new GameObject("CollectAll").AddComponent<CollectRewardAllDungeonDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => city.underTable[2].data.FightState == 0), string.Join("\n", Player.Exceptions));
                MDungeonOperation sent = h.Sent<MDungeonOperation>();
                Assert.Equal(new object[] { MDungeonOperationConstants.COLLECT_REWARD, "c1" }, new object[] { sent.OpType, sent.CityId });
                Assert.Equal(new[] { "d1", "d2" }, sent.DungeonIdList.ToArray());
                Assert.Empty(city.underTable[1].roleTable);
                Assert.Empty(city.underTable[2].roleTable);
                Assert.Equal("300", UIMainController.Instance.goldLabel.text);
                Assert.True(((List<DDungeon>)HomeTests.Var("DungeonList")).TrueForAll(d => d.FightState == 0));
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// The idle button pans to d1, whose team is not fighting, and leaves d2 out of view; the
        /// bottom button then pans to d2, the lowest floor.
        /// </summary>
        [Fact]
        public void TheCameraPansToTheFirstIdleTeamAndToTheLowestFloor()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 4, "h1"));
                e.DungeonList.Add(Floor("d2", 2, 4));
                e.HeroList[0].DungeonId = "d1";
            }))
            {
                HomeController city = HomeTests.City();
                DungeonController first = city.underTable[1], second = city.underTable[2];
                // At the start the camera shows neither floor.
                Assert.False(first.isDungeonVisible(first.transform));
                IdleDungeonDelegate idle = LaunchScene.Child(UIMainController.Instance.gameObject, "Idle").AddComponent<IdleDungeonDelegate>();
                idle.onClick(idle.gameObject);
                Assert.Equal("IDLEDUNGEON", city.cameraInst.fsm.getCurState().name);
                Assert.True(h.RunUntil(() => first.isDungeonVisible(first.transform)), string.Join("\n", Player.Exceptions));
                Assert.False(second.isDungeonVisible(second.transform));

                BottomDungeonDelegate bottom = LaunchScene.Child(UIMainController.Instance.gameObject, "Bottom").AddComponent<BottomDungeonDelegate>();
                bottom.onClick(bottom.gameObject);
                Assert.Equal("BOTTOM", city.cameraInst.fsm.getCurState().name);
                Assert.True(h.RunUntil(() => second.isDungeonVisible(second.transform)), string.Join("\n", Player.Exceptions));
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// The idle pan also reaches d2 at layer 2 when that floor holds the only team.
        /// </summary>
        [Fact]
        public void TheCameraPansToAnIdleTeamOnTheTopFloor()
        {
            using (Host h = AtDungeons(e =>
            {
                e.DungeonList.Add(Floor("d1", 1, 4));
                e.DungeonList.Add(Floor("d2", 2, 4, "h1"));
                e.HeroList[0].DungeonId = "d2";
            }))
            {
                DungeonController second = HomeTests.City().underTable[2];
                Assert.False(second.isDungeonVisible(second.transform));
                IdleDungeonDelegate idle = LaunchScene.Child(UIMainController.Instance.gameObject, "Idle").AddComponent<IdleDungeonDelegate>();
                idle.onClick(idle.gameObject);
                Assert.True(h.RunUntil(() => second.isDungeonVisible(second.transform)), string.Join("\n", Player.Exceptions));
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// Tapping a floor's task sends ACCEPT_DUNGEON_TASK and opens UITaskDetail with the task
        /// from the reply. Once DungeonTaskNum reaches 5, a tap sends nothing more.
        /// </summary>
        [Fact]
        public void AFloorsTaskIsAcceptedWhileTheTasksAreFewerThanFive()
        {
            using (Host h = AtDungeons(e => e.DungeonList.Add(Floor("d1", 1, 4))))
            {
                Host.Prefab<UIController>("UITaskDetail");
                DungeonTaskController task = HomeTests.City().underTable[1].task.GetComponent<DungeonTaskController>();
                h.Server.Responder = m =>
                {
                    ((com.message.thrift.global.MTaskOperation)m).Task = new DTask { Id_I = "t9", RefId = "task-2" };
                    // The request object itself is returned as the reply, with its Task filled in.
                    return m;
                };
                task.onClick();
                UIController detail = HomeTests.Opened(h);
                Assert.Equal("UITaskDetail", detail.name);
                Assert.Equal("t9", ((DTask)detail.transData).Id_I);
                Assert.Equal(com.message.thrift.global.MTaskOperationConstants.ACCEPT_DUNGEON_TASK, h.Sent<com.message.thrift.global.MTaskOperation>().OpType);

                ((DPlayerProfile)HomeTests.Var("DPlayerProfile")).DungeonTaskNum = 5;
                task.onClick();
                Assert.Single(h.Server.Received);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// With the city at challenge level 1 and d1 at 3, the treasure shows the icon
        /// ui-icon-small-2, and its drop panel shows the item, tip and description asserted.
        /// Closing the panel clears battleDunData.
        /// </summary>
        [Fact]
        public void AFloorsTreasureShowsItsDropAndItsTipForTheDifficulty()
        {
            using (Host h = AtDungeons(e =>
            {
                e.CityProfile.ChallenageState = 1;
                e.DungeonList.Add(Floor("d1", 1, 4));
                e.DungeonList[0].ChallenageState = 3;
            }))
            {
                UIBottomDropController prefab = Host.Prefab<UIBottomDropController>("UIBottomDrop-1");
                // The drop panel's description is a one-label array built on the prefab.
                prefab.description = new[] { LaunchScene.Child(prefab.gameObject, "description").AddComponent<UILabel>() };
                DungeonTreasureController treasure = HomeTests.City().underTable[1].GetComponentInChildren<DungeonTreasureController>();
                Assert.Equal("ui-icon-small-2", treasure.sprite.CurrentSprite.name);
                treasure.onClick();
                UIBottomDropController drop = (UIBottomDropController)HomeTests.Opened(h);
                Assert.Equal("ui.dungeon.drop5", ((Dictionary<string, object>)drop.transData)["itemName"]);
                Assert.Equal(new[] { "ui.dungeon.droptip2", "Drops 90 ui.dungeon.drop5." }, new[] { drop.tip.text, drop.description[0].text });
                UIManager.Instance.popAllUI();
                // battleDunData is removed from Variables within the wait after the panel closes.
                Assert.True(h.RunUntil(() => HomeTests.Var("battleDunData") == null));
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>
        /// The guide NPC holding the assist hero f7 sends GET_ASSIST_HERO for d2, the fighting
        /// floor. The hero then heads there in state GO_DUNGEON, and the NPC's icon turns off.
        /// </summary>
        [Fact]
        public void TheGuidesAssistingHeroJoinsAFightingFloor()
        {
            // Built before the host so the state lambda and the later checks can share it.
            DHero assistant = HeroTests.Hero("f7", "hero-1", 3);
            using (Host h = AtDungeons(e =>
            {
                e.CityProfile.WaitHero = assistant;
                e.CityProfile.WaitHeroType = (int)GuideType.GT_ASSIST_FIGHT_HERO;
                e.DungeonList.Add(Floor("d1", 1, 3));
                e.DungeonList.Add(Floor("d2", 2, 4, "h1"));
                e.DungeonList[1].FightState = 1;
                e.HeroList[0].DungeonId = "d2";
            }, NewbieTests.GuideNpc))
            {
                GameGuideNpcController npc = NewbieTests.Npc();
                Assert.Equal("xiaojian2", npc.sprite.CurrentSprite.name);
                HomeHeroController hero = npc.heroAnchor.Find("waitHero").GetComponent<HomeHeroController>();
                Assert.Equal("f7", hero.data.Id_I);
                h.Server.Responder = m =>
                {
                    MCityWaitHero op = (MCityWaitHero)m;
                    // ++mark raises the counter here because Reply is not used, and the floor
                    // below takes the same value.
                    op.ResCity = new DCity { Id_I = "c1", Mark = ++mark, SlotType = 3, DungeonList = new List<string> { "d1", "d2" }, FightDungeon = new List<string>() };
                    op.ResDungeon = Floor("d2", 2, 4, "h1");
                    op.ResDungeon.FightState = 1;
                    op.ResDungeon.BoxNum = 1;
                    op.ResDungeon.Mark = mark;
                    op.ResHero = HeroTests.Hero("f7", "hero-1", 3);
                    return op;
                };
                npc.SendMessage("onClick");
                Assert.True(h.RunUntil(() => hero.getCurState() != null && hero.getCurState().name == "GO_DUNGEON"), string.Join("\n", Player.Exceptions));
                MCityWaitHero sent = h.Sent<MCityWaitHero>();
                Assert.Equal(new object[] { MCityWaitHeroConstants.GET_ASSIST_HERO, "c1", "d2" }, new object[] { sent.OpType, sent.CityId, sent.DungeonId });
                // The hero's label reads 2, and its DungeonId becomes d2.
                Assert.Equal(new[] { "2", "d2" }, new[] { hero.text.text, hero.data.DungeonId });
                Assert.True(hero.title.activeSelf);
                // BoxNum 1 from the reply's floor reaches the city's d2.
                Assert.Equal(1, HomeTests.City().underTable[2].data.BoxNum);
                Assert.False(npc.iconSprite.activeSelf);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        static string Job(UIUndergroundInfoController ui, int slot)
        {
            // Sprite name of the job icon in the given slot (1 to 5) of the info panel.
            return ui.iconRoot.Find(slot + "/zhiyedi/zhiye").GetComponent<UISprite>().spriteName;
        }

        /// <summary>Registers the info panel and opens it as the tap on the floor of layer does.</summary>
        static UIUndergroundInfoController OpenInfo(Host h, int layer)
        {
            // The panel prefab is registered before the tap that opens it.
            InfoPanel();
            HomeTests.City().underTable[layer].onClick();
            UIUndergroundInfoController ui = (UIUndergroundInfoController)HomeTests.Opened(h);
            // A condition that never holds, with a limit of 1, just runs the loop that far, so the
            // panel's first updates are done before the caller reads it.
            h.RunUntil(() => false, 1);
            return ui;
        }

        /// <summary>The server's answer to a dungeon operation: the floor, the city holding the player's floors,
        /// and the profile with the gold and the diamonds left (20 unless given).</summary>
        static MDungeonOperation Reply(MDungeonOperation op, DDungeon floor, long gold, long diamonds = 20)
        {
            // The mark rises on every reply, and the floor, city and profile all share it; stored
            // player data keeps the higher mark, so a reply whose mark did not rise would be
            // ignored.
            floor.Mark = ++mark;
            op.ResDungeon = floor;
            // The city lists only this floor's id and no fighting floors.
            op.ResCity = new DCity { Id_I = "c1", Mark = mark, SlotType = 3, DungeonList = new List<string> { floor.Id_I }, FightDungeon = new List<string>() };
            op.ResPlayerProfile = HomeTests.Profile(gold, diamonds);
            op.ResPlayerProfile.Mark = mark;
            return op;
        }

        /// <summary>
        /// Shared by all tests of the class and never reset, so it only rises and each reply
        /// outranks the earlier ones.
        /// </summary>
        static long mark;

        // ---- The dungeons' setup ----

        /// <summary>The player at home (HomeTests.AtHome) with five free heroes (two warriors, a mage, two priests)
        /// and the floors that state puts in the enter-game reply's DungeonList; the dungeon layer's prefab holds
        /// what a fighting floor needs. The player comes home again to find the floors.</summary>
        internal static Host AtDungeons(Action<MEnterGame> state = null, Action<GameObject> home = null)
        {
            // Filled inside the reply lambda and read after AtHome returns.
            List<DDungeon> floors = null;
            Host h = HomeTests.AtHome(e =>
            {
                // No floor is fighting at entry, and only one dungeon may fight at a time, which
                // is the limit the attack test runs into.
                e.CityProfile.FightDungeon = new List<string>();
                e.GlobalProfile.MeanwhileDungeonlimit = 1;
                e.HeroList = new List<DHero>();
                // h1 and h2 are hero-b1, h3 is hero-2, h4 is hero-b3 and h5 is hero-d3, in that
                // order; tests reach them as HeroList indexes 0 to 4.
                foreach (string[] hero in new[] { new[] { "h1", "hero-b1" }, new[] { "h2", "hero-b1" }, new[] { "h3", "hero-2" }, new[] { "h4", "hero-b3" }, new[] { "h5", "hero-d3" } })
                {
                    e.HeroList.Add(HeroTests.Hero(hero[0], hero[1], 1));
                    // Each hero's ExtendBuff is 15 zeros.
                    e.HeroList[e.HeroList.Count - 1].ExtendBuff = new List<double>(new double[15]);
                }
                if (state != null) state(e);
                // The floors are taken out of the reply: the city keeps only their ids and the
                // reply's DungeonList is emptied, so the first home scene is built without them.
                floors = e.DungeonList;
                e.CityProfile.DungeonList = floors.ConvertAll(d => d.Id_I);
                e.DungeonList = new List<DDungeon>();
            }, prefab =>
            {
                // FloorPrefab runs on the home prefab before any extra setup a test passes as
                // home.
                FloorPrefab(prefab.GetComponent<HomeController>());
                if (home != null) home(prefab);
            });
            // The floors go straight into the DungeonList variable, and the Home scene is then
            // loaded again so the new HomeController finds them there.
            FennoDexApplication.Instance.Variables["DungeonList"] = floors;
            HomeController before = HomeTests.City();
            FennoDex.Event.GameEvent e1 = FennoDex.Util.LuaUtil.createGameEvent("Game.SwitchScene");
            e1.Param.Add("sceneName", "Home");
            FennoDex.Event.EventManager.Instance.pushEvent(e1, FennoDexApplication.Instance.gameObject);
            // before == null uses Unity's check for a destroyed object, so the wait ends only
            // after the old city is gone, switching has ended and a new city exists.
            Assert.True(h.RunUntil(() => before == null && !ReplaceSceneAction.isSwitching && HomeTests.City() != null), string.Join("\n", Player.Exceptions));
            // Three more rounds let the new floors settle before the exception check.
            h.RunUntil(() => false, 3);
            Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            // The list is cleared under a lock on itself, so each test counts only its own
            // requests.
            lock (h.Server.Received) h.Server.Received.Clear();
            return h;
        }

        /// <summary>A floor of the player's (RefId dungeon-3) at layer, in state, with the heroes in its team.</summary>
        internal static DDungeon Floor(string id, int layer, int state, params string[] heroes)
        {
            // Heros and TotalCollect start empty rather than null, so tests can add to them.
            DDungeon d = new DDungeon { Id_I = id, Layer = layer, State = state, RefId = "dungeon-3", City_id = "c1", Heros = new List<DDungeonHero>(), TotalCollect = new Dictionary<string, long>() };
            // Positions are 1-based in argument order: Floor("d1", 1, 4, "h1", "h3") puts h1 at
            // Pos 1 and h3 at Pos 2.
            for (int i = 0; i < heroes.Length; i++) d.Heros.Add(new DDungeonHero { Id_I = heroes[i], Pos = i + 1 });
            return d;
        }

        /// <summary>What the dungeon layer's prefab (HomeTests' BottomRoot) holds beyond its labels: the monster's
        /// place (m-1 with its anchors, patrol ends, centre and attack spots), the monster and hero prefabs, the
        /// chest slots, the open effect, and the actions of its events.</summary>
        static void FloorPrefab(HomeController city)
        {
            GameObject floor = city.bottomRoot;
            // The underground root is placed 300 units below its parent.
            city.undergroundRoot.localPosition = new Vector3(0, -300, 0);
            DungeonController d = floor.GetComponent<DungeonController>();
            d.distanceX = d.distanceY = d.cacheX = d.cacheY = 100000;
            GameObject m1 = LaunchScene.Child(d.monsterRoot.gameObject, "m-1");
            foreach (string spot in new[] { "anchor1", "anchor2", "anchor3", "anchor4", "monsterCenterTrans", "attack-1", "attack-2", "attack-3", "attack-4", "attack-5" })
                LaunchScene.Child(m1, spot);
            // walk1 and walk2 are the patrol ends at x -100 and 100, and walk1 also holds
            // jinbiAnchor.
            LaunchScene.Child(LaunchScene.Child(m1, "walk1"), "jinbiAnchor").transform.parent.localPosition = new Vector3(-100, 0, 0);
            LaunchScene.Child(m1, "walk2").transform.localPosition = new Vector3(100, 0, 0);
            SkillEffectController opened = d.uiOpen.AddComponent<SkillEffectController>();
            opened.psList = new List<ParticleSystem>();
            opened.tkList = new List<tk2dSpriteAnimator>();
            // Chest slots 0, 1 and 2; the chest test finds its two chests in the first two.
            for (int i = 0; i < 3; i++) LaunchScene.Child(d.boxTrans1.gameObject, i.ToString());
            LaunchScene.Child(city.roleRoot, "Mark");
            // The role prefab is the city's roleRoot, with a Mark child added.
            d.rolePrefab = city.roleRoot;
            d.monsterPrefab = MonsterPrefab();
            DungeonBoxController box = Host.Prefab<DungeonBoxController>("DungeonBox");
            box.gameObject.AddComponent<Animator>();
            LaunchScene.Child(box.gameObject, "xiangzi").AddComponent<tk2dSpriteAnimator>();
            box.effect.gameObject.SetActive(false);
            // The chest prefab has its own processor with CollectRewardDungeonAction bound to
            // Game.CollectRewardDungeon.
            box.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            LaunchScene.AddAction<CollectRewardDungeonAction>(box.gameObject, box.gameObject, "Game.CollectRewardDungeon");
            d.baoxiang = box.gameObject;
            Host.Prefab<DungeonDropController>("dropItem");
            LaunchScene.Child(Player.Asset("BottomItem-3"), "Background");
            Player.Asset("MA-1-1").AddComponent<tk2dSpriteCollectionData>();
            LaunchScene.AddAction<BuyFieldAction>(floor, floor, "Game.BuyField");
            LaunchScene.AddAction<ShunOpenAction>(floor, floor, "Game.ShunOpen");
            // OpenDungeonAction handles Game.OpenDungeon on the floor and owns a SwitchMask
            // sprite, which the beaten-floor test waits to see hidden.
            OpenDungeonAction toNormal = LaunchScene.AddAction<OpenDungeonAction>(floor, floor, "Game.OpenDungeon");
            toNormal.switchMask = LaunchScene.Child(floor, "SwitchMask");
            toNormal.switchMask.AddComponent<tk2dSprite>();
            d.challenageCtrl = Host.Wire(LaunchScene.Child(floor, "Challenge").AddComponent<DungeonChallenageController>());
            // The challenge control points back at its floor.
            d.challenageCtrl.dungeonCtrl = d;
            // The countdown writes the time to the floor's textMesh, the diamonds to Diamonds and
            // the progress to Progress.
            DungeonStateAction countdown = LaunchScene.AddAction<DungeonStateAction>(floor, floor, "Game.DungeonState");
            countdown.dungeonObject = floor;
            countdown.text = d.textMesh;
            countdown.zuanshi = LaunchScene.Child(floor, "Diamonds").AddComponent<TextMesh>();
            countdown.progressbar = LaunchScene.Child(floor, "Progress").AddComponent<tk2dUIProgressBar>();
            LaunchScene.Child(floor, "ShunOpen").AddComponent<ShunOpenDelegate>().uiRoot = floor;
            d.task.AddComponent<DungeonTaskController>().dunctrl = d;
            DungeonTreasureController treasure = Host.Wire(LaunchScene.Child(floor, "Treasure").AddComponent<DungeonTreasureController>());
            treasure.Root = floor;
            treasure.sprite.Collection = treasure.gameObject.AddComponent<tk2dSpriteCollectionData>();
            treasure.sprite.Collection.spriteDefinitions.Add(new tk2dSpriteDefinition { name = "ui-icon-small-2" });
            // The floor also reacts to Game.CollectRewardDungeon, the event the chest prefab's
            // action is bound to.
            LaunchScene.AddAction<DungeonFightToNormalAction>(floor, floor, "Game.CollectRewardDungeon");
            LaunchScene.AddAction<EmitHeroAction>(floor, floor, "Game.EmitHero").root = floor;
        }

        /// <summary>UIUndergroundInfo (bundle Home): the five hero slots (job, element, cancel), their matching
        /// marks, the damage total, the monster slot 1 (cover, instant kill, attack, name, time, bar, anchors),
        /// the loot grid and the hero, monster and loot prefabs; the attack, instant kill, auto fill, browse and
        /// leave buttons.</summary>
        internal static UIUndergroundInfoController InfoPanel()
        {
            UIUndergroundInfoController ui = Host.Prefab<UIUndergroundInfoController>("UIUndergroundInfo");
            // shadow[i - 1] covers slot i, so the array is 0-based while the slot names run from 1
            // to 5.
            ui.shadow = new GameObject[5];
            ui.time = new UILabel[3];
            for (int i = 1; i <= 5; i++)
            {
                GameObject slot = LaunchScene.Child(ui.iconRoot.gameObject, i.ToString());
                slot.AddComponent<Animator>();
                foreach (string part in new[] { "guang1", "anchor" }) LaunchScene.Child(slot, part);
                // Each slot's cancel button leaves the team through LeaveDungeonTeamDelegate on
                // this panel.
                LaunchScene.Child(slot, "quxiao").AddComponent<LeaveDungeonTeamDelegate>().uiRoot = ui.gameObject;
                GameObject job = LaunchScene.Child(slot, "zhiyedi");
                LaunchScene.Child(job, "zhiye").AddComponent<UISprite>();
                LaunchScene.Child(job, "?");
                GameObject element = LaunchScene.Child(slot, "shuxingdi");
                LaunchScene.Child(element, "shuxing").AddComponent<UISprite>();
                LaunchScene.Child(element, "Label").AddComponent<UILabel>();
                LaunchScene.Child(LaunchScene.Child(ui.matchingRoot.gameObject, "di" + i), "lian").AddComponent<UISprite>();
                ui.shadow[i - 1] = LaunchScene.Child(ui.gameObject, "shadow" + i);
            }
            for (int i = 0; i < 3; i++) ui.time[i] = LaunchScene.Child(ui.gameObject, "time" + i).AddComponent<UILabel>();
            LaunchScene.Child(ui.dpsRoot.gameObject, "shuzi1").AddComponent<UILabel>();
            ui.shangzhen.AddComponent<UIButton>();
            ui.shangzhen.AddComponent<AutoAllocateDungeonDelegate>().uiRootCtrl = ui;
            ui.collectAnchor.gameObject.AddComponent<UIGrid>();
            ui.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            // Two actions listen for Game.DungeonBattle and both write the fight time to gTime:
            // the state action is added on ui.action, and the battle action on the panel itself.
            DungeonBattleStateAction timer = LaunchScene.AddAction<DungeonBattleStateAction>(ui.gameObject, ui.action, "Game.DungeonBattle");
            timer.text = ui.gTime;
            timer.dungeonObject = ui.gameObject;
            DungeonBattleAction fight = LaunchScene.AddAction<DungeonBattleAction>(ui.gameObject, ui.gameObject, "Game.DungeonBattle");
            fight.text = ui.gTime;
            fight.dungeonObject = ui.gameObject;
            GameObject monster = LaunchScene.Child(ui.mIconRoot.gameObject, "1");
            GameObject cover = LaunchScene.Child(monster, "zhegai");
            foreach (string part in new[] { "1", "2", "3" }) LaunchScene.Child(cover, part);
            foreach (string part in new[] { "anchor1", "anchor2", "anchor3", "anchor4" }) LaunchScene.Child(monster, part);
            GameObject kill = LaunchScene.Child(monster, "shunsha");
            kill.AddComponent<ShunShaDelegate>().uiRoot = ui.gameObject;
            LaunchScene.Child(LaunchScene.Child(kill, "henxian"), "shuliang").AddComponent<UILabel>();
            GameObject attack = LaunchScene.Child(monster, "gongji");
            attack.AddComponent<UIButton>();
            attack.AddComponent<UIAttackDungeonDelegate>().uiRoot = ui.gameObject;
            LaunchScene.Child(LaunchScene.Child(monster, "mingzidi1"), "mingzi").AddComponent<UILabel>();
            LaunchScene.Child(LaunchScene.Child(monster, "shijiandi"), "shijian").AddComponent<UILabel>();
            LaunchScene.Child(monster, "Progress Bar").AddComponent<UISlider>();
            LaunchScene.Child(ui.gameObject, "Down").AddComponent<DownundergroundinfoDelegate>().rootctrl = ui.gameObject;
            LaunchScene.Child(ui.gameObject, "Up").AddComponent<UpundergroundinfoDelegate>().rootctrl = ui.gameObject;

            ui.heroRoot = Host.Prefab<UIHeroController>("UndergroundRole").gameObject;
            UIDungeonMonsterController face = Host.Prefab<UIDungeonMonsterController>("UndergroundMonster");
            face.distanceX = face.distanceY = face.cacheX = face.cacheY = 100000;
            ui.monsterRoot = face.gameObject;
            com.jalledex.kings.ui.UIUnderHaveCollectItemController loot = Host.Prefab<com.jalledex.kings.ui.UIUnderHaveCollectItemController>("UndergroundLoot");
            // The loot item maps gold and diamond to their small icons.
            loot.textureNames = new StringCollection { keys = { "gold", "diamond" }, values = { "ui-icon-small-1", "ui-icon-small-2" } };
            ui.collectItem = loot.gameObject;
            return ui;
        }

        /// <summary>The home monster: HomeMonsterController with its processor and its HP bar (daojishi, mingzi,
        /// exp), on the role avatar of its type.</summary>
        static GameObject MonsterPrefab()
        {
            GameObject prefab = Player.Asset("HomeMonster");
            prefab.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            HomeMonsterController monster = prefab.AddComponent<HomeMonsterController>();
            monster.distanceX = monster.distanceY = monster.cacheX = monster.cacheY = 100000;
            GameObject bar = Player.Asset("MonsterHp");
            LaunchScene.Child(bar, "daojishi").AddComponent<TextMesh>();
            LaunchScene.Child(bar, "mingzi");
            LaunchScene.Child(bar, "exp");
            monster.xuetiao = bar;
            Host.RoleAvatorPrefab("m-1");
            // The patrol drives this MoveToAction at speed 100 between the walk points.
            MoveToAction walk = LaunchScene.AddAction<MoveToAction>(prefab, prefab, "Game.MoveTo");
            walk.speed = 100;
            walk.roleObject = prefab;
            MonsterMoveRepeatAction patrol = LaunchScene.AddAction<MonsterMoveRepeatAction>(prefab, prefab, "Game.MoveRepeat");
            patrol.moveAction = walk;
            patrol.roleObject = prefab;
            // The bubble's rootObj is the monster, the object the bubble test reaches through its
            // tap.
            LaunchScene.Child(prefab, "Bubble").AddComponent<HomeMonsterTopBubbleController>().rootObj = prefab;
            return prefab;
        }
    }
}
