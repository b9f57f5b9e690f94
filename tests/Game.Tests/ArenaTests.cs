/*
 * Drives the arena (PvP) flow end to end through a test host, checking the UI, the shared
 * Variables store and the messages the scripted server received. Each test builds the player's
 * state with InArena and opens the arena with Open. It then presses buttons, calls delegates and
 * runs frames. h.Server.Responder is the hook each test replaces to shape the server's reply to
 * the next message. Open resets Responder to an echo and clears Received, so later assertions see
 * only the test's own messages. Fight builds on Open to walk into the Battle-PVP scene, and the
 * setup helpers build the prefabs the game code loads by name.
 */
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
            // Besides the default heroes h1..h5, the bag holds h2 (hero-2); with this state the
            // ui.Pvp.heroNotInHouse dialog is expected on opening, as checked at the end of the
            // first part.
            using (Host h = InArena(e => e.HeroBagList = new List<DHero> { new DHero { Id_I = "h2", RefId = "hero-2" } }))
            {
                // Rivals are sent in the order 10, 30, 2; Open adds the bot "top" ranked 1 in
                // ReArenaList.
                PvpController scene = Open(h, Rival("r1", 10, 3), Rival("r2", 30, 3), Rival("r3", 2, 3));

                List<DArena> rivals = Var("RandEnemyList") as List<DArena>;
                // RandEnemyList merges TenArenaList and ReArenaList and orders them by Ranking_K,
                // highest first: 10, 30, 2 and the bot's 1 become 30, 10, 2, 1.
                Assert.Equal(new[] { 30, 10, 2, 1 }, rivals.ConvertAll(a => a.Ranking_K));
                // selfArena comes from the reply's ReArena, which Open sets to rank 12.
                Assert.Equal(12, ((DArena)Var("selfArena")).Ranking_K);
                PvpRoleItemController first = Slot(scene, 1);
                Assert.Equal("30", first.rank.text);
                Assert.Equal("r2", first.selfName.text);
                // For the rank-2 rival in slot 3, the numeric label is hidden and the badge sprite
                // guowangpaiming2 is shown instead.
                Assert.Equal("guowangpaiming2", Slot(scene, 3).rankS.CurrentSprite.name);
                Assert.True(Slot(scene, 3).rankS.gameObject.activeSelf);
                Assert.False(Slot(scene, 3).rank.gameObject.activeSelf);
                // The bot was sent named "top", yet its slot and its RandEnemyList entry both
                // carry a name beginning with this prefix.
                Assert.StartsWith("ui.playername1.name.", Slot(scene, 4).selfName.text);
                Assert.Equal(Slot(scene, 4).selfName.text, rivals[3].Name);
                // The own slot shows h1, the first of the five heroes Open puts in the own arena's
                // HeroList.
                Assert.Equal("h1", scene.heroCtrl.anchor.GetChild(0).GetComponent<HeroController>().data.Id_I);
                Assert.False(UIMainController.Instance.gameObject.activeSelf);
                UIPvpController ui = UIPvpController.Instance;
                // Rank 12, fight 3400 and 5 attempts come from Open's ReArena; guild g1 and pvpRes
                // 70 come from InArena's profile.
                Assert.Equal(new[] { "12", "Hero", "g1", "3400", "5", "70" }, new[] { ui.rank.text, ui.name.text, ui.guild.text, ui.fight.text, ui.challentNum.text, ui.pvpRes.text });
                Assert.Equal("ui.Pvp.pvpseason1", ui.pvpSeason.text);
                Assert.Equal("ui.Pvp.heroNotInHouse", Host.Dialog());

                // Only the next arena message gets this reply, with an arena ranked 7.
                h.Server.Responder = m => { ((MArenaOperation)m).ReArena = new DArena { Ranking_K = 7 }; return m; };
                // OpenArenaDelegate sends RANDOM_ENEMY again. Its reply lands in the "DArena"
                // variable, while selfArena keeps rank 12 and the scene stays PvpScene.
                Button<OpenArenaDelegate>().onClick(null);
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
                // One rival plus Open's bot, so the later refresh replaces both.
                PvpController scene = Open(h, Rival("r1", 10, 3));
                // The refresh reply holds n1 (8) and n2 (40) in TenArenaList and n3 (20) in
                // ReArenaList, which merge and sort to 40, 20, 8.
                h.Server.Responder = m =>
                {
                    MArenaOperation op = (MArenaOperation)m;
                    op.TenArenaList = new List<DArena> { Rival("n1", 8, 3), Rival("n2", 40, 2) };
                    op.ReArenaList = new List<DArena> { Rival("n3", 20, 1) };
                    return op;
                };
                Button<RefreshEnemyDelegate>().onClick(null);
                // The waiting indicator hides once the reply has been handled.
                Until(h, () => !UIManager.waiting.isShow);

                Assert.Equal(MArenaOperationConstants.REFRESH_ENEMY, Single<MArenaOperation>(h).OpType);
                Assert.Equal(new[] { 40, 20, 8 }, ((List<DArena>)Var("RandEnemyList")).ConvertAll(a => a.Ranking_K));
                Assert.Equal(new[] { "n2", "n3", "n1" }, new[] { Slot(scene, 1).selfName.text, Slot(scene, 2).selfName.text, Slot(scene, 3).selfName.text });
                // The avatar read is the anchor's last child, which carries the new first rival's
                // first hero, n2-h1.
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
                // Tapping the own slot opens the own lineup panel, and the panel keeps a reference
                // back to that slot.
                scene.heroCtrl.onClick();
                Until(h, () => Host.Top<UIPvpPrepareController>() != null);

                UIPvpPrepareController lineup = Host.Top<UIPvpPrepareController>();
                Assert.Same(scene.heroCtrl, lineup.pvpCtrl);
                Assert.Equal("3", lineup.kingdomLv.text);
                Assert.Equal("3400", lineup.fight.text);
                Assert.IsType<RenderTexture>(lineup.kingHeadTex.mainTexture);
                // Index 2 is the third hero, h3. Heroes gives it Level 5 (odd index), Star 2 and
                // QhLevel 3, which explains the "5" and "3" labels.
                UIPvpPrepareItemController third = Item(lineup.anchor, 2);
                Assert.Equal(new[] { "5", "pinzhik4-1", "mushi1", "3" }, new[] { third.herolv.text, third.quilatyKuang.spriteName, third.quilatySprite.spriteName, third.qhLv.text });
                // With Star 2, star child 1 is shown and child 2 is hidden.
                Assert.True(third.starRoot.GetChild(1).gameObject.activeSelf);
                Assert.False(third.starRoot.GetChild(2).gameObject.activeSelf);
                Assert.True(third.have.activeSelf);
                Assert.Equal("h3", third.heroCtrl.data.Id_I);
                // ArenaTeam maps a 0-based slot key to a hero id, so key "4" is the fifth hero,
                // h5.
                Assert.Equal("h5", ((Dictionary<string, string>)Var("ArenaTeam"))["4"]);

                // Popping the panel and opening it again through OpenPvpPrepareController must
                // give the same panel bound to the same slot.
                UIManager.Instance.popUI();
                scene.heroCtrl.GetComponent<OpenPvpPrepareController>().onClick();
                Until(h, () => Host.Top<UIPvpPrepareController>() != null);
                Assert.Same(scene.heroCtrl, Host.Top<UIPvpPrepareController>().pvpCtrl);
                NoExceptions();
            }
        }

        [Fact]
        public void TheLineupIsEditedAndSavedWithFiveHeroes()
        {
            // Six heroes, h1..h6; the own lineup still holds only the first five, which leaves h6
            // free to choose.
            using (Host h = InArena(e => e.HeroList = Heroes("h", 6)))
            {
                PvpController scene = Open(h);
                scene.heroCtrl.onClick();
                Until(h, () => Host.Top<UIPvpPrepareController>() != null);
                Host.Top<UIPvpPrepareController>().GetComponentInChildren<OpenAdjustDelegate>().onClick(null);
                Until(h, () => Host.Top<UIPvpAdjustController>() != null);
                UIPvpAdjustController adjust = Host.Top<UIPvpAdjustController>();
                // In the full list (anchor2), gou marks heroes that are in the lineup: h1 is
                // marked, h6 is not.
                Assert.True(Item(adjust.anchor2, 0).gou.activeSelf);
                Assert.False(Item(adjust.anchor2, 5).gou.activeSelf);

                // Resting the hero in lineup slot 2 (h3) empties that slot and clears h3's mark in
                // the list.
                Item(adjust.anchor1, 2).GetComponentInChildren<PvpChoseRestHeroDelegate>().onClick(null);
                Assert.Null(Item(adjust.anchor1, 2).heroData);
                Assert.False(Item(adjust.anchor2, 2).gou.activeSelf);
                SaveBattleArrayDelegate save = adjust.GetComponentInChildren<SaveBattleArrayDelegate>();
                // A save with four heroes is refused with lessThan5Hero, and nothing reaches the
                // server.
                save.onClick(null);
                Until(h, () => Host.Dialog() != null);
                Assert.Equal("ui.Pvp.lessThan5Hero", Host.Dialog());
                Assert.Empty(h.Server.Received);
                Host.Top<ConfirmDialogue>().onConfirm();

                // Choosing h6 puts it into the emptied slot 2 and marks it in the list.
                Item(adjust.anchor2, 5).GetComponentInChildren<PvpChoseBattleHero>().onClick(null);
                Assert.Equal("h6", Item(adjust.anchor1, 2).heroData.Id_I);
                Assert.True(Item(adjust.anchor2, 5).gou.activeSelf);
                // The reply echoes the sent HeroList into ReArena with a new fight value of 3900.
                h.Server.Responder = m =>
                {
                    MArenaOperation op = (MArenaOperation)m;
                    op.ReArena = new DArena { Ranking_K = 12, FightingCapacity = 3900, ChallentNum = 5, HeroList = op.HeroList };
                    return op;
                };
                save.onClick(null);
                Until(h, () => Host.Top<UIPvpPrepareController>() != null && !UIManager.waiting.isShow);

                MArenaOperation sent = Single<MArenaOperation>(h);
                Assert.Equal(MArenaOperationConstants.SAVE_BATTLEARRAY, sent.OpType);
                // The ids are sorted before comparing, because the order in which they are sent is
                // not checked.
                Assert.Equal(new[] { "h1", "h2", "h4", "h5", "h6" }, sent.HeroList.ConvertAll(x => x.Id_I).OrderBy(x => x));
                // The reply updates selfArena, the arena UI's fight label, and the own lineup
                // panel, which is back on top.
                Assert.Equal(3900, ((DArena)Var("selfArena")).FightingCapacity);
                Assert.Equal("3900", UIPvpController.Instance.fight.text);
                Assert.Equal("h6", Item(Host.Top<UIPvpPrepareController>().anchor, 2).heroData.Id_I);
                NoExceptions();
            }
        }

        [Fact]
        public void ARivalAboveOpensItsLineupAndItsHeroesInfo()
        {
            using (Host h = InArena())
            {
                // The hero-info prefab must be registered before the info button can open it.
                Host.Prefab<UIController>("UIHeroInfo_now");
                // Sorted, slot 1 holds r2 (rank 30, below the own 12) and slot 2 holds r1 (rank
                // 10, above it).
                PvpController scene = Open(h, Rival("r1", 10, 3), Rival("r2", 30, 3));
                // Tapping the rival ranked below opens nothing, even after two frames.
                Slot(scene, 1).onClick();
                h.RunUntil(() => false, 2);
                Assert.Null(Host.Top<UIController>());

                Slot(scene, 2).onClick();
                Until(h, () => Host.Top<UIPvpEnemyPrepareController>() != null);
                UIPvpEnemyPrepareController rival = Host.Top<UIPvpEnemyPrepareController>();
                // The enemy fight value 1010 is Rival's 1000 plus the rank of 10.
                Assert.Equal(new[] { "r1", "1010", "Hero", "3400" }, new[] { rival.enemyName.text, rival.enemyFight.text, rival.selfName.text, rival.selfFight.text });
                Assert.Equal("r1", Var("PVPEnemyName"));
                Assert.Same(rival.profileData, Var("enemyArena"));
                // The panel always holds five team slots, even though r1 has only three heroes, so
                // slot 3 shows the empty marker.
                Assert.Equal(5, rival.teamCtrl.Count);
                Assert.Equal("r1-h2", Item(rival.anchor1, 1).heroData.Id_I);
                Assert.True(Item(rival.anchor1, 3).empty.activeSelf);
                // anchor2 shows the own lineup, whose slot 3 holds h4.
                Assert.Equal("h4", Item(rival.anchor2, 3).heroData.Id_I);

                // The info button closes the rival panel and opens UIHeroInfo_now with the hero,
                // its index and the rival's three heroes as showList, with operations disabled.
                Item(rival.anchor1, 1).GetComponentInChildren<HeroInfoForPvpDelegate>().onClick(null);
                Until(h, () => Host.Top<UIPvpEnemyPrepareController>() == null);
                Dictionary<string, object> info = (Dictionary<string, object>)Host.Top<UIController>().transData;
                Assert.Equal("UIHeroInfo_now", Host.Top<UIController>().name);
                Assert.Equal(new object[] { "r1-h2", "backpack", 1, true }, new[] { ((DHero)info["heroData"]).Id_I, info["reason"], info["index"], info["noOperation"] });
                Assert.Equal(3, ((List<DHero>)info["showList"]).Count);
                NoExceptions();
            }
        }

        [Fact]
        public void AWinIsReportedAgainstTheRival()
        {
            using (Host h = InArena())
            {
                Open(h);
                // The rival is set directly in enemyArena; ArenaSuccessDelegate reads it to fill
                // ReArena in the SUCCESS message.
                FennoDexApplication.Instance.Variables["enemyArena"] = Rival("r1", 10, 5);
                Button<ArenaSuccessDelegate>().onClick(null);
                Until(h, () => !UIManager.waiting.isShow);
                MArenaOperation sent = Single<MArenaOperation>(h);
                Assert.Equal(MArenaOperationConstants.SUCCESS, sent.OpType);
                Assert.Equal("r1", sent.ReArena.Name);
                NoExceptions();
            }
        }

        [Fact]
        public void AttemptsAreBoughtThroughTheVipConfirmAndTheArenaButton()
        {
            using (Host h = InArena())
            {
                Open(h);
                // The VIP buy reply carries the new arena (8 attempts), the VIP data and the
                // profile together.
                h.Server.Responder = m =>
                {
                    MVipOperation vip = (MVipOperation)m;
                    vip.ResArena = new DArena { Ranking_K = 12, ChallentNum = 8, HeroList = Heroes("h", 5) };
                    vip.ResVipData = new DVip { VipLevel = 1, ArenaBuyTimes = 0, Mark = 1 };
                    vip.ResPlayerProfile = new DPlayerProfile { Id_I = "p1", NickName_K = "Hero", CurRes = new List<long> { 100, 0 }, Mark = 1 };
                    return vip;
                };
                // buyNum asks first, and nothing is sent until the isbuy dialog is confirmed.
                UIPvpController.Instance.buyNum();
                Until(h, () => Host.Dialog() != null);
                Assert.Equal("ui.Pvp.isbuy", Host.Dialog());
                Assert.Empty(h.Server.Received);
                Host.Top<ConfirmDialogue>().onConfirm();
                Until(h, () => !UIManager.waiting.isShow && h.Server.Received.Count > 0);

                // After the reply, attempts, VIP buys left and the profile's second resource are
                // all taken from it.
                Assert.Equal(MVipOperationConstants.BUY_ARENA, h.Sent<MVipOperation>().OpType);
                Assert.Equal("8", UIPvpController.Instance.challentNum.text);
                Assert.Equal(8, ((DArena)Var("selfArena")).ChallentNum);
                Assert.Equal(0, ((DVip)Var("DVip")).ArenaBuyTimes);
                Assert.Equal(0, ((DPlayerProfile)Var("DPlayerProfile")).CurRes[1]);

                // The arena UI's own buy button takes a second route: BUY_NUMBER on
                // MArenaOperation instead of the VIP message.
                h.Server.Responder = m => { ((MArenaOperation)m).ReArena = new DArena { ChallentNum = 9 }; return m; };
                Button<BuyChallentNumDelegate>().onClick(null);
                Until(h, () => UIPvpController.Instance.challentNum.text == "9");
                Assert.Equal(MArenaOperationConstants.BUY_NUMBER, h.Sent<MArenaOperation>().OpType);
                NoExceptions();
            }
        }

        [Fact]
        public void BuyingAttemptsIsRefusedWithoutBuysLeftOrDiamonds()
        {
            // There are no buys left and the profile's second resource is set to 19.
            using (Host h = InArena(e => { e.VipData.ArenaBuyTimes = 0; e.PlayerProfile.CurRes = new List<long> { 100, 19 }; }))
            {
                Open(h);
                UIPvpController.Instance.buyNum();
                Until(h, () => Host.Dialog() != null);
                // With zero buys left, the refusal is notime.
                Assert.Equal("ui.Pvp.notime", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();

                ((DVip)Var("DVip")).ArenaBuyTimes = 1;
                // With one buy left but the resource still at 19, the refusal names the diamonds
                // instead.
                UIPvpController.Instance.buyNum();
                Until(h, () => Host.Dialog() != null);
                Assert.Equal("error.client.vipOperation.diamond is not enough", Host.Dialog());
                // Three extra frames confirm that neither refusal sent anything.
                h.RunUntil(() => false, 3);
                Assert.Empty(h.Server.Received);
            }
        }

        [Fact]
        public void TheRulesShowTheRewardOfTheOwnRankBracket()
        {
            using (Host h = InArena())
            {
                // The rules prefab gets its close button before the arena opens, so opening the
                // rules finds it.
                UIPvpRuleController rules = Host.Prefab<UIPvpRuleController>("UIPvpguize");
                LaunchScene.Child(rules.gameObject, "Close").AddComponent<QuitePvpRuleDelegate>();
                Open(h);
                Button<OpenPvpRuleDelegate>().onClick(null);
                Until(h, () => Host.Top<UIPvpRuleController>() != null);
                rules = Host.Top<UIPvpRuleController>();
                // For the own rank of 12, the bracket shows 300 gold, 0 diamonds and 20 arena
                // currency.
                Assert.Equal(new[] { "300", "0", "20" }, new[] { rules.gold.text, rules.diamond.text, rules.pvpRes.text });
                Assert.StartsWith("ui.Pvp.rule1\nui.Pvp.rule2\n", rules.content.text);

                rules.GetComponentInChildren<QuitePvpRuleDelegate>().onClick(null);
                // Closing the rules leaves no UI on the stack.
                Assert.Null(Host.Top<UIController>());
                ((DArena)Var("selfArena")).Ranking_K = 0;
                // With rank 0, the shown gold drops to 0.
                Button<OpenPvpRuleDelegate>().onClick(null);
                Until(h, () => Host.Top<UIPvpRuleController>() != null);
                Assert.Equal("0", Host.Top<UIPvpRuleController>().gold.text);
                NoExceptions();
            }
        }

        [Fact]
        public void TheArenaShopOpensWithTheArenaCurrencyAndBackGoesHome()
        {
            using (Host h = InArena())
            {
                // The shop prefab is registered before exchange opens it; its transData "Pvp"
                // selects the arena currency.
                Host.Prefab<UIController>("UIShop-2");
                Open(h);
                UIPvpController.Instance.exchange();
                Until(h, () => Host.Top<UIController>() != null);
                Assert.Equal("UIShop-2", Host.Top<UIController>().name);
                Assert.Equal("Pvp", Host.Top<UIController>().transData);
                UIManager.Instance.popUI();

                // Going back switches to Home and removes PvpSceneRoot without sending any arena
                // message.
                Button<PvpBackHomeDelegate>().onClick(null);
                Until(h, () => "Home".Equals(Var("current_scene")) && !ReplaceSceneAction.isSwitching);
                Assert.Null(Var("PvpSceneRoot"));
                Assert.Null(h.Sent<MArenaOperation>());
                NoExceptions();
            }
        }

        [Fact]
        public void AFightIsRefusedWithoutTheOwnArenaFiveHeroesOrAnAttempt()
        {
            using (Host h = InArena())
            {
                // Sorted, slot 1 holds r1 (rank 10) and slot 2 holds Open's bot (rank 1), which is
                // the one tapped below.
                PvpController scene = Open(h, Rival("r1", 10, 5));
                DArena own = (DArena)Var("selfArena");
                // Zero attempts gives the first refusal, "have no challent num".
                own.ChallentNum = 0;
                Slot(scene, 2).onClick();
                Until(h, () => Host.Top<UIPvpEnemyPrepareController>() != null);
                EnterPvpDelegate enter = Host.Top<UIPvpEnemyPrepareController>().GetComponentInChildren<EnterPvpDelegate>();
                enter.onClick(null);
                Until(h, () => Host.Dialog() != null);
                Assert.Equal("have no challent num", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();

                own.ChallentNum = 5;
                // With attempts restored, dropping to four heroes gives the second refusal.
                own.HeroList.RemoveAt(4);
                // The rival panel is popped and reopened before the second attempt.
                UIManager.Instance.popUI();
                Slot(scene, 2).onClick();
                Until(h, () => Host.Top<UIPvpEnemyPrepareController>() != null);
                Host.Top<UIPvpEnemyPrepareController>().GetComponentInChildren<EnterPvpDelegate>().onClick(null);
                Until(h, () => Host.Dialog() != null);
                Assert.Equal("ui.confirmDlg.error.people no enough", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();

                // Without selfArena, entering does nothing: the panel stays and nothing is sent.
                FennoDexApplication.Instance.Variables["selfArena"] = null;
                Host.Top<UIPvpEnemyPrepareController>().GetComponentInChildren<EnterPvpDelegate>().onClick(null);
                h.RunUntil(() => false, 3);
                Assert.NotNull(Host.Top<UIPvpEnemyPrepareController>());
                Assert.Empty(h.Server.Received);
                NoExceptions();
            }
        }

        [Fact]
        public void AFightIsEnteredAgainstTheRivalAndBothTeamsTakeTheirPlaces()
        {
            // Own heroes are fighters: warriors h1, h2 and h4, priests h3 and h5.
            using (Host h = InArena(e => e.HeroList = Fighters("h")))
            {
                BattlePVPController battle = Fight(h);
                Assert.Null(Host.Top<UIController>());
                // selfPvpHeroList holds the five heroes sent to the fight.
                Assert.Equal(5, ((List<DHero>)Var("selfPvpHeroList")).Count);
                Assert.Equal(5, battle.teamList.Count);
                Assert.Equal(5, battle.enemyList.Count);
                // Priests take the second anchor's "r-" places in order, so h3, the first priest,
                // stands at r-1.
                Assert.Equal("h3", battle.teamAnchors[1].Find("r-1").GetComponentInChildren<BattleHeroController>().data.Id_I);
                // Warriors take the "m-" places in order, so r1-h4, the rival's third warrior,
                // stands at m-3.
                Assert.Equal("r1-h4", battle.enemyAnchors[0].Find("m-3").GetComponentInChildren<BattleHeroController>().data.Id_I);
                // Fights start in auto mode.
                Assert.True(battle.isAuto);
                Assert.Equal("r1", battle.battleUIScript.enemyName.text);
            }
        }

        [Fact]
        public void TheFightIsWonWhenTheRivalsFallAndTheWinShowsTheRewardAndTheTeam()
        {
            using (Host h = InArena(e => e.HeroList = Fighters("h")))
            {
                BattlePVPController battle = Fight(h, true);
                // Twenty frames let both sides pick targets and start attacking.
                h.RunUntil(() => false, 20);
                NoExceptions();
                Assert.True(battle.isStarted);
                // The first heroes of each side target each other.
                Assert.Same(battle.enemyList[0], battle.teamList[0].curTargetCtrl);
                Assert.Same(battle.teamList[0], battle.enemyList[0].curTargetCtrl);
                Assert.All(battle.teamList, x => Assert.StartsWith("ATTACK", x.getCurStateName()));
                Assert.All(battle.enemyList, x => Assert.StartsWith("ATTACK", ((BattleHeroController)x).getCurStateName()));

                string rivalSent = null;
                // The reply records the rival name sent and returns the own arena at rank 10 with
                // four attempts.
                h.Server.Responder = m =>
                {
                    MArenaOperation op = (MArenaOperation)m;
                    rivalSent = op.ReArena.Name;
                    op.ReArena = new DArena { Name = "Hero", Ranking_K = 10, ChallentNum = 4, HeroList = op.HeroList };
                    return op;
                };
                // Each rival takes a -100000 hit from the first own hero, which the test expects
                // to end the fight in a win.
                foreach (BattleHeroController rival in battle.enemyList)
                    rival.beHit(battle.teamList[0], -100000, false, AttackType.NORMAL_ATTACK);
                Until(h, () => Host.Top<UIPvpCombatSuccessController>() != null);
                NoExceptions();
                MArenaOperation sent = h.Sent<MArenaOperation>();
                Assert.Equal(MArenaOperationConstants.SUCCESS, sent.OpType);
                Assert.Equal("r1", rivalSent);
                Assert.Equal(5, sent.HeroList.Count);
                Assert.Equal(10, ((DArena)Var("selfArena")).Ranking_K);
                UIPvpCombatSuccessController win = Host.Top<UIPvpCombatSuccessController>();
                // The win panel shows 150 in corn and one avatar per own hero.
                Assert.Equal("150", win.corn.text);
                Assert.Equal(5, win.teamAnchor.childCount);
            }
        }

        [Fact]
        public void TheFightIsLostWhenTheTimeRunsOut()
        {
            using (Host h = InArena(e => e.HeroList = Fighters("h")))
            {
                BattlePVPController battle = Fight(h, true);
                // The fight is started without auto attacks ending it, so only the clock decides.
                float start = Time.time;
                Until(h, () => !battle.isStarted);
                // The fight stops between 4 and 4.1 seconds after its start.
                Assert.InRange(Time.time - start, 4f, 4.1f);
                Until(h, () => Host.Top<UICombatLoseController>() != null);
                // After a timeout loss, restarting is disabled and fuzi is shown.
                Assert.False(Host.Top<UICombatLoseController>().restartBattleButton.isEnabled);
                Assert.True(Host.Top<UICombatLoseController>().fuzi.gameObject.activeSelf);
                // At least one rival still has a positive curBattle[2] when the time runs out.
                Assert.Contains(battle.enemyList, r => r.curBattle[2] > 0);

                // A timeout sends no arena message.
                Assert.Null(h.Sent<MArenaOperation>());
                NoExceptions();
            }
        }

        [Fact]
        public void FleeingTheFightAsksFirstThenReportsTheLossAndGoesBackToTheArena()
        {
            using (Host h = InArena(e => e.HeroList = Fighters("h")))
            {
                BattlePVPController battle = Fight(h, true);
                h.RunUntil(() => false, 5);
                K0.QuitPvpDelegate quit = LaunchScene.Child(battle.battleUIScript.gameObject, "Quit").AddComponent<K0.QuitPvpDelegate>();
                quit.onClick(null);
                // Quitting pauses the game (timeScale 0) and asks with the ui.Pvp.run dialog in
                // the CommonConfirm-2 prefab.
                Assert.Equal(0, Time.timeScale);
                Assert.Equal("ui.Pvp.run ", Host.Dialog());
                Assert.Equal("CommonConfirm-2", Host.Top<ConfirmDialogue>().name);
                // Cancelling restores timeScale 1 and closes the dialog.
                Host.Top<ConfirmDialogue>().onCancel();
                Assert.Equal(1, Time.timeScale);
                Assert.Null(Host.Top<ConfirmDialogue>());

                string rivalSent = null;
                h.Server.Responder = m =>
                {
                    MArenaOperation op = (MArenaOperation)m;
                    rivalSent = op.ReArena.Name;
                    op.ReArena = new DArena { Name = "Hero", Ranking_K = 12, ChallentNum = 4, HeroList = Fighters("h") };
                    return op;
                };
                // Quitting again and confirming restores time, sends LOSE against r1 and returns
                // to PvpScene.
                quit.onClick(null);
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.Equal(1, Time.timeScale);
                Until(h, () => "PvpScene".Equals(Var("current_scene")) && !ReplaceSceneAction.isSwitching);
                Assert.Equal(MArenaOperationConstants.LOSE, Single<MArenaOperation>(h).OpType);
                Assert.Equal("r1", rivalSent);
                Assert.Equal(4, ((DArena)Var("selfArena")).ChallentNum);
                Assert.Null(Host.Top<UIController>());
                // After three frames, the arena UI shows the 4 attempts from the LOSE reply.
                h.RunUntil(() => false, 3);
                Assert.Equal("4", UIPvpController.Instance.challentNum.text);
                // The battle's last frame, between the switch and its end-of-frame destroy, reads the
                // BattleRoot that the switch has removed: Unity logs it and goes on.
                Assert.All(Player.Exceptions, x => Assert.Contains("'BattleRoot'", x));
            }
        }

        /// <summary>Enters the fight against r1 (rank 10, five fighters) from the arena as the player does: the
        /// rival's lineup, the enter button, FIGHT, the confirm; runs frames until the Battle-PVP scene stands,
        /// and with start, taps the ready panel's start.</summary>
        public static BattlePVPController Fight(Host h, bool start = false)
        {
            // The Battle-PVP scene and its win panel are registered before the arena opens,
            // because entering loads them.
            PvpBattle();
            DArena r1 = Rival("r1", 10, 5);
            // r1 fields the five fighters r1-h1..r1-h5, so its warriors and priests mirror the own
            // side.
            r1.HeroList = Fighters("r1-h");
            PvpController scene = Open(h, r1);
            // Sorted with Open's bot, r1 (rank 10) is slot 1.
            Slot(scene, 1).onClick();
            Until(h, () => Host.Top<UIPvpEnemyPrepareController>() != null);
            // Pressing enter sends FIGHT first; the ui.Pvp.enter confirm then appears, and the
            // switch to Battle follows only after it is confirmed.
            Host.Top<UIPvpEnemyPrepareController>().GetComponentInChildren<EnterPvpDelegate>().onClick(null);
            Until(h, () => Host.Dialog() != null);
            MArenaOperation sent = Single<MArenaOperation>(h);
            Assert.Equal(MArenaOperationConstants.FIGHT, sent.OpType);
            Assert.Equal("r1", sent.ReArena.Name);
            Assert.Equal("ui.Pvp.enter", Host.Dialog());
            Host.Top<ConfirmDialogue>().onConfirm();
            Until(h, () => "Battle".Equals(Var("current_scene")) && !ReplaceSceneAction.isSwitching);
            h.RunUntil(() => false, 3);
            NoExceptions();
            // Received is locked as in every other access in this class, then cleared so the
            // fight's later messages are the only ones found.
            lock (h.Server.Received) h.Server.Received.Clear();
            BattlePVPController battle = BattleTests.Scene<BattlePVPController>();
            // Without start, the battle stays on its ready panel.
            if (start) battle.battleUIScript.GetComponentInChildren<StartBattleDelegate>().onClick(null);
            return battle;
        }

        // ---- The arena's setup, shared with the king's jobs ----

        /// <summary>The player in the game with five heroes (h1..h5) and a kingdom, the Home scene's
        /// OpenPvpAction on "Game.Pvp", the main UI that Home made, and the PvpScene bundle's prefabs.</summary>
        public static Host InArena(Action<MEnterGame> state = null)
        {
            // The state callback runs after the defaults, so a test can override the heroes, VIP
            // or profile set here.
            Host h = Host.InGame(e =>
            {
                e.PlayerProfile.GuildId = "g1";
                e.PlayerProfile.PvpRes = 70;
                e.HeroList = Heroes("h", 5);
                e.VipData = new DVip { VipLevel = 1, ArenaBuyTimes = 1 };
                e.Kingdom = new DKingdom { Id_I = "k1", KingdomImage = 1, EquipList = new List<DEquip>() };
                if (state != null) state(e);
            }, home => LaunchScene.AddAction<OpenPvpAction>(home, home, "Game.Pvp"));
            GameObject mainUI = Player.Asset("MainUI");
            mainUI.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            // The main controller is added disabled, and createMainUI then builds the main UI from
            // this asset.
            mainUI.AddComponent<UIMainController>().enabled = false;
            UIMainController.createMainUI();
            Host.Prefab<UIKingdomController>("UIKingdomRoot");
            PvpScene();
            LineupPanels();
            return h;
        }

        /// <summary>Opens the arena as the Home scene's arena building does ("Game.Pvp" on the Home root): the
        /// server answers RANDOM_ENEMY with the rivals, the own arena (rank 12, the first five heroes) and one more
        /// rival, a bot ranked 1, in ReArenaList. The job's messages are then forgotten.</summary>
        public static PvpController Open(Host h, params DArena[] rivals)
        {
            // This reply answers the RANDOM_ENEMY message sent while the arena opens.
            h.Server.Responder = m =>
            {
                MArenaOperation op = (MArenaOperation)m;
                op.TenArenaList = new List<DArena>(rivals);
                DArena bot = Rival("top", 1, 3);
                bot.IsPlayer = false;
                op.ReArenaList = new List<DArena> { bot };
                // The own arena takes the first five of the HeroList variable, so the player needs
                // at least five heroes or GetRange throws.
                op.ReArena = new DArena { Name = "Hero", IsPlayer = true, Ranking_K = 12, FightingCapacity = 3400, ChallentNum = 5, HeroList = ((List<DHero>)Var("HeroList")).GetRange(0, 5) };
                return op;
            };
            // The event is pushed on HomeRoot as the arena building would push it.
            EventManager.Instance.pushEvent(LuaUtil.createGameEvent("Game.Pvp"), Var("HomeRoot") as GameObject);
            Until(h, () => "PvpScene".Equals(Var("current_scene")) && !ReplaceSceneAction.isSwitching);
            // Three frames let the arena's UI settle before checking for exceptions.
            h.RunUntil(() => false, 3);
            NoExceptions();
            Assert.Equal(MArenaOperationConstants.RANDOM_ENEMY, Single<MArenaOperation>(h).OpType);
            lock (h.Server.Received) h.Server.Received.Clear();
            // Later messages are echoed unchanged until a test sets its own Responder.
            h.Server.Responder = m => m;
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
            // The platform asset is a role item too; Slot reads a role item as the first child of
            // each numbered slot.
            ctrl.pvpPlatform1Prefab = RoleItem(Player.Asset("PvpPlatform")).gameObject;
            ctrl.heroCtrl = RoleItem(LaunchScene.Child(scene, "Self"));
            // The own slot carries OpenPvpPrepareController and PopUIAction, so it can open the
            // lineup panel either way.
            ctrl.heroCtrl.gameObject.AddComponent<OpenPvpPrepareController>().root = ctrl.heroCtrl.gameObject;
            ctrl.heroCtrl.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            LaunchScene.AddAction<PopUIAction>(ctrl.heroCtrl.gameObject, ctrl.heroCtrl.gameObject, "Game.PopUI");
            PvpLayoutController layout = LaunchScene.Child(scene, "Layout").AddComponent<PvpLayoutController>();
            layout.camera = ctrl.cameraObject;
            layout.cameraTrans = ctrl.cameraTrans;
            layout.followCamera = false;
            layout.transform.localPosition = new Vector3(0, 560, 0);
            // Three rows at heights 80, 240 and 400, each with children "1".."4", give twelve
            // rival slots; itemArray holds the rows.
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
            Host.Prefab<UIPvpController>("UIPvpScene");
        }

        /// <summary>The lineup panels of the PvpScene bundle and their hero item: UIPvpzhenrong-1 (own lineup, with
        /// its adjust button), -2 (a rival's, with the enter and adjust buttons), -3 (adjust, with the save button).</summary>
        public static void LineupPanels()
        {
            // One hero item prefab is shared by all three lineup panels, with info, battle and
            // rest buttons bound to it.
            UIPvpPrepareItemController item = Host.Prefab<UIPvpPrepareItemController>("PvpPrepareItem");
            Slots(item.starRoot);
            item.heroObj = UIHero();
            LaunchScene.Child(item.gameObject, "Info").AddComponent<HeroInfoForPvpDelegate>().itemCtrl = item;
            LaunchScene.Child(item.gameObject, "Battle").AddComponent<PvpChoseBattleHero>().rootCtrl = item;
            LaunchScene.Child(item.gameObject, "Rest").AddComponent<PvpChoseRestHeroDelegate>().rootCtrl = item;

            UIPvpPrepareController own = Host.Prefab<UIPvpPrepareController>("UIPvpzhenrong-1");
            own.itemPrefab = item.gameObject;
            Slots(own.anchor);
            LaunchScene.Child(own.gameObject, "Adjust").AddComponent<OpenAdjustDelegate>().uiRoot = own.gameObject;

            UIPvpEnemyPrepareController rival = Host.Prefab<UIPvpEnemyPrepareController>("UIPvpzhenrong-2");
            rival.itemPrefab = item.gameObject;
            Slots(rival.anchor1);
            Slots(rival.anchor2);
            LaunchScene.Child(rival.gameObject, "Enter").AddComponent<EnterPvpDelegate>().root = rival.gameObject;
            rival.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            LaunchScene.AddAction<EnterPvpAction>(rival.gameObject, rival.gameObject, "Game.EnterPvp");
            LaunchScene.Child(rival.gameObject, "Adjust").AddComponent<OpenAdjustDelegate>().uiRoot = rival.gameObject;

            UIPvpAdjustController adjust = Host.Prefab<UIPvpAdjustController>("UIPvpzhenrong-3");
            // The adjust panel uses the same item for the lineup slots and the full hero list.
            adjust.itemPrefab = adjust.item2Prefab = item.gameObject;
            Slots(adjust.anchor1);
            LaunchScene.Child(adjust.gameObject, "Save").AddComponent<SaveBattleArrayDelegate>();
        }

        /// <summary>A hero's UI avatar prefab (UIHeroController with its bars), made when in view.</summary>
        static GameObject UIHero()
        {
            UIHeroController hero = Host.Prefab<UIHeroController>("UIPvpHero");
            // All four thresholds get 2000, as in RoleItem's hero.
            hero.distanceX = hero.distanceY = hero.cacheX = hero.cacheY = 2000;
            return hero.gameObject;
        }

        /// <summary>Five slots "0".."4" under the anchor.</summary>
        static void Slots(Transform anchor)
        {
            for (int i = 0; i < 5; i++) LaunchScene.Child(anchor.gameObject, i.ToString());
        }

        /// <summary>The hero item at slot i of a five-slot anchor, or the i-th child of a list anchor.</summary>
        static UIPvpPrepareItemController Item(Transform anchor, int i)
        {
            // GetComponentInChildren finds the item whether it sits on the slot itself or below
            // it.
            return anchor.GetChild(i).GetComponentInChildren<UIPvpPrepareItemController>();
        }

        /// <summary>A button of the arena's UI (UIPvpScene) with its delegate, as the prefab holds it.</summary>
        static T Button<T>() where T : Component
        {
            T button = UIPvpController.Instance.GetComponentInChildren<T>();
            // If the prefab has no such button, a child named after the delegate type is added to
            // the arena UI and used.
            return button != null ? button : LaunchScene.Child(UIPvpController.Instance.gameObject, typeof(T).Name).AddComponent<T>();
        }

        /// <summary>
        /// Gives a new child a Camera, a tk2dCamera and the controller T, then returns the
        /// controller.
        /// </summary>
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
            // The "pvp" tag is set before wiring the item.
            holder.tag = "pvp";
            PvpRoleItemController item = Host.Wire(holder.AddComponent<PvpRoleItemController>());
            // The badge and the flag share one sprite collection that holds the three badges and
            // three flags.
            item.rankS.Collection = item.flag.Collection = Player.Asset("PvpSprites").AddComponent<tk2dSpriteCollectionData>();
            foreach (string name in new[] { "guowangpaiming1", "guowangpaiming2", "guowangpaiming3", "qi1", "qi2", "qi3" })
                item.rankS.Collection.spriteDefinitions.Add(new tk2dSpriteDefinition { name = name });
            HeroController hero = Player.Asset("PvpHero").AddComponent<HeroController>();
            // The avatar gets a BoxCollider, so the slot can receive taps.
            hero.distanceX = hero.distanceY = hero.cacheX = hero.cacheY = 2000;
            hero.gameObject.AddComponent<BoxCollider>();
            item.heroObj = hero.gameObject;
            return item;
        }

        /// <summary>Rival slot n (1-based) of the scrolling rows.</summary>
        static PvpRoleItemController Slot(PvpController scene, int n)
        {
            // Example: n = 6 gives row "1" ((6 - 1) / 4) and child "2" ((6 - 1) % 4 + 1), the
            // second slot of the second row.
            Transform row = Array.Find(scene.itemArray, r => r.name == ((n - 1) / 4).ToString());
            return row.Find(((n - 1) % 4 + 1).ToString()).GetChild(0).GetComponent<PvpRoleItemController>();
        }

        /// <summary>Five heroes ready to fight (BattleTests.Hero): warriors 1, 2 and 4, priests 3 and 5.</summary>
        public static List<DHero> Fighters(string prefix)
        {
            List<DHero> heroes = new List<DHero>();
            // Indexes 3 and 5 get hero-b3 and the others hero-b1, so the warriors are 1, 2 and 4.
            for (int i = 1; i <= 5; i++) heroes.Add(BattleTests.Hero(prefix + i, i == 3 || i == 5 ? "hero-b3" : "hero-b1", 600));
            return heroes;
        }

        /// <summary>The Battle-PVP scene (BattleTests.BattleScene) with its places: "m-1".."m-5" for the warriors
        /// on the first anchor of each side, "r-1".."r-5" for the others on the second; the Battle bundle's win panel.</summary>
        public static BattlePVPController PvpBattle()
        {
            // The scene is built as a BT_PVP_ARENA battle.
            BattlePVPController battle = BattleTests.BattleScene<BattlePVPController>("Battle-PVP", BattleType.BT_PVP_ARENA);
            UIPvpCombatSuccessController win = BattleTests.Panel<UIPvpCombatSuccessController>("UIPVPCombatSuccess");
            win.item = BattleTests.Panel<UICombatSuccessHeroItemController>("PvpWinHero", i => i.avatorPrefab = UIHero()).gameObject;
            foreach (Transform[] side in new[] { battle.teamAnchors, battle.enemyAnchors })
                for (int i = 1; i <= 5; i++)
                {
                    // Own places stand at negative x and rival places at positive x: m-1..m-5 at
                    // ±100..±500 and r-1..r-5 at ±600..±1000.
                    LaunchScene.Child(side[0].gameObject, "m-" + i).transform.position = new Vector3((side == battle.teamAnchors ? -100 : 100) * i, 0, 0);
                    LaunchScene.Child(side[1].gameObject, "r-" + i).transform.position = new Vector3((side == battle.teamAnchors ? -100 : 100) * (i + 5), 0, 0);
                }
            return battle;
        }

        public static List<DHero> Heroes(string prefix, int count)
        {
            List<DHero> heroes = new List<DHero>();
            // Example: i = 6 gives RefId hero-1 (the ids wrap every five), Level 9 (even index)
            // and QhLevel 6; every hero has Star 2 and no equipment.
            for (int i = 1; i <= count; i++) heroes.Add(new DHero { Id_I = prefix + i, RefId = "hero-" + ((i - 1) % 5 + 1), Level = i % 2 == 1 ? 5 : 9, Star = 2, QhLevel = i, Equip = new List<DEquip>() });
            return heroes;
        }

        public static DArena Rival(string name, int rank, int heroes)
        {
            // The fight value is 1000 plus the rank, and the heroes are named name-h1, name-h2 and
            // so on.
            return new DArena { Name = name, IsPlayer = true, Ranking_K = rank, FightingCapacity = 1000 + rank, ChallentNum = 5, HeroList = Heroes(name + "-h", heroes) };
        }

        public static object Var(string key)
        {
            object value;
            // A missing key yields null instead of throwing.
            FennoDexApplication.Instance.Variables.TryGetValue(key, out value);
            return value;
        }

        /// <summary>The one message of type T that the job sent.</summary>
        public static T Single<T>(Host h) where T : TBase
        {
            // The received list is filtered under its lock; the test fails unless exactly one
            // message of type T is found.
            lock (h.Server.Received) return (T)Assert.Single(h.Server.Received.FindAll(m => m is T));
        }

        /// <summary>Runs frames until the condition holds, else fails with the exceptions thrown meanwhile.</summary>
        public static void Until(Host h, Func<bool> done)
        {
            // If the frames run out, the failure message lists every exception collected so far.
            Assert.True(h.RunUntil(done), string.Join("\n", Player.Exceptions));
        }

        public static void NoExceptions()
        {
            // Fails with the collected exceptions as the message if any were thrown.
            Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
        }
    }
}
