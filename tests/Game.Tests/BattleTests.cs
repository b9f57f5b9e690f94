/*
 * Tests that drive the battle side of the game from its entry points: the world map and its
 * chapters, the level panel with its sweeps and resets, sky levels, the team prepare panels, world
 * and sky battles, skills, auto battle, buffs, pausing and losing. Each test builds the prefabs it
 * needs with WorldScene, BattleScene and Panel, and starts a Host whose MEnterGame state InWorld
 * or another area's entry shapes. It then switches scene through the same Game.SwitchScene event
 * the game raises, taps delegates, and advances the host with RunUntil until a panel, a scene or a
 * sent request shows up. Server replies are scripted by setting h.Server.Responder before the tap
 * that sends the request, and h.Sent reads that request back, or gives null when none went out.
 * State shared between steps lives in FennoDexApplication.Instance.Variables, which the tests both
 * seed and assert on.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using com.fennodex.framework.message.common;
using com.message.thrift.battle;
using com.message.thrift.city;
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
    /// <summary>Battle, world map, sky-land, sweeps and buffs: each job from its entry.</summary>
    public class BattleTests
    {
        [Fact]
        public void WorldMapBuildsTheChapterAndATapOpensTheLevel()
        {
            // before runs ahead of the switch, so NextUnlockedLevel is already in Variables when
            // the World scene starts; the assertion two lines down shows that the world takes the
            // key out again.
            using (Host h = InWorld(null, () => FennoDexApplication.Instance.Variables["NextUnlockedLevel"] = "lv-1-2"))
            {
                WorldController world = Scene<WorldController>();
                Transform king = world.kingAnchor.GetChild(0);
                // RunUntil returns whether its condition came true within its limit; here the test
                // waits for the first child under kingAnchor to reach x 350.
                Assert.True(h.RunUntil(() => king.position.x == 350));
                Assert.False(FennoDexApplication.Instance.Variables.ContainsKey("NextUnlockedLevel"));
                UIWorldController hud = world.uiWorldController;
                // Difficulty 1 is the one InWorld's summary gives chapter 1; it makes the first of
                // difficulityTitles active and leaves the second hidden.
                Assert.Equal(1, world.curDifficulty);
                // whichChapter starts as the format text "Chapter {0}" that WorldScene sets, and
                // the controller writes chapter 1 into it.
                Assert.Equal("Chapter 1", hud.whichChapter.text);
                // curPower shows the CurPower of 30 that InWorld puts in the profile; 30 out of
                // the 60 shown as maxPower gives the bar value 30 / 60 = 0.5.
                Assert.Equal("30", hud.curPower.text);
                Assert.Equal("60", hud.maxPower.text);
                Assert.Equal(0.5f, hud.powerBar.value);
                Assert.True(hud.difficulityTitles[0].activeSelf);
                Assert.False(hud.difficulityTitles[1].activeSelf);

                // Level items sit under the anchors named 1 to 3 that WorldScene places at x 300,
                // 600 and 900; index 2 holds lv-1-2, the boss level.
                WorldLevelItemController boss = LevelItem(world, 2);
                Assert.Equal("1-2", boss.levelName.text);
                Assert.True(boss.bigLevelUnlockedState.activeSelf);
                // The HP text joins what is left of m-boss with the monster's life: InWorld leaves
                // 0.4 of it, and 0.4 × 5000 = 2000, matching the lifeForce of 5000 that the level
                // panel shows further down.
                Assert.Equal("2000/5000", boss.monsterHpBarAnchor.GetComponentInChildren<TextMesh>().text);
                // lv-1-3 has LockState 0 in InWorld, so its big item shows the locked state;
                // lv-1-1 is a small level with LockState 1 and no finish, so it shows the small
                // unlocked state.
                Assert.True(LevelItem(world, 3).bigLevelLockedState.activeSelf);
                Assert.True(LevelItem(world, 1).smallLevelUnlockedState.activeSelf);
                // Turning off the first toggle and on the third, then calling switchDifficulty,
                // moves the world to difficulty 3, one more than the index of the toggle that is
                // on.
                hud.toggles[0].value = false;
                hud.toggles[2].value = true;
                hud.switchDifficulty();
                Assert.Equal(3, world.curDifficulty);

                // A tap on the locked level opens nothing: after two steps the UI stack is still
                // empty.
                LevelItem(world, 3).onClick();
                h.RunUntil(() => false, 2);
                Assert.Null(UIManager.Instance.getCurUI());

                // The boss tap stores its DLevel under current_level and opens UICombatLevels,
                // whose texts come from that level and its spec.
                boss.onClick();
                Assert.True(h.RunUntil(() => UIManager.Instance.getCurUI() != null));
                NoExceptions();
                UICombatLevelsController levels = UIManager.Instance.getCurUI().GetComponent<UICombatLevelsController>();
                Assert.Equal("lv-1-2", (FennoDexApplication.Instance.Variables["current_level"] as DLevel).RefId);
                Assert.Equal("6", levels.taozhan.text);
                // curChallenageTimes shows the ChallengeTimes of 1 that InWorld gives l2.
                Assert.Equal("1", levels.curChallenageTimes.text);
                Assert.Equal("3", levels.totalChallenageTimes.text);
                Assert.Equal("800", levels.attackForce.text);
                Assert.Equal("5000", levels.lifeForce.text);
                Assert.Equal("skill-icon-1", levels.monsterSkillIcon[0].spriteName);
                Assert.NotNull(levels.awardAnchor.Find("prop-2"));
                // With no finish and no stars on l2, sweep one stays disabled; the finished
                // three-star level that Swept builds enables it in the sweep test.
                Assert.False(levels.sweepOneButton.isEnabled);
                NoExceptions();
            }
        }

        /// <summary>
        /// A FinishTimes of 1 on lv-1-1 moves that small item from its unlocked state to its
        /// finished state, while the two big items keep their finished states hidden, since neither
        /// level was finished.
        /// </summary>
        [Fact]
        public void OnlyAFinishedLevelShowsItsFinishedState()
        {
            using (Host h = InWorld(e => e.WorldLevelList[0].FinishTimes = 1))
            {
                WorldController world = Scene<WorldController>();
                Assert.True(LevelItem(world, 1).smallLevelFinishedState.activeSelf);
                Assert.False(LevelItem(world, 1).smallLevelUnlockedState.activeSelf);
                Assert.False(LevelItem(world, 2).bigLevelFinishedState.activeSelf);
                Assert.False(LevelItem(world, 3).bigLevelFinishedState.activeSelf);
                NoExceptions();
            }
        }

        /// <summary>
        /// Covers both ways of changing chapter: the HUD's Chapter button, and the chapter list,
        /// whose items either refuse a locked chapter with an error dialog or replace the World
        /// scene.
        /// </summary>
        [Fact]
        public void ChapterListSwitchesToAnOpenChapterAndRefusesALockedOne()
        {
            using (Host h = InWorld())
            {
                // SwitchChapterDelegate sits on the HUD's Chapter child; the new scene is
                // recognised by the Chapter2 child, which WorldScene gives the World-Chapter2
                // prefab by stripping "World-" from its name.
                Scene<WorldController>().uiWorldController.GetComponentInChildren<SwitchChapterDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => GameObject.Find("Scene/World/Chapter2") != null && !ReplaceSceneAction.isSwitching));
                // Three more steps pass after the switch ends, so that the WorldController read
                // next is the one of the new scene.
                h.RunUntil(() => false, 3);
                WorldController world = Scene<WorldController>();
                world.uiWorldController.GetComponentInChildren<WorldOpenChapterListDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => UIManager.Instance.getCurUI() != null));
                UIWorldChapterController list = UIManager.Instance.getCurUI().GetComponent<UIWorldChapterController>();
                // The true argument includes inactive items; item 1 reads "Chapter 2" from the
                // "Chapter #" format set in WorldScene, and item 2 is chapter 3, which is locked
                // in InWorld's summary.
                UIWorldChapterItemController[] chapters = list.gridTrans.GetComponentsInChildren<UIWorldChapterItemController>(true);
                Assert.Equal("Chapter 2", chapters[1].chapterName.text);
                Assert.True(chapters[2].isLocked);
                Assert.Equal("Pass chapter 2 first", chapters[2].lockedText.text);

                // A locked chapter answers with its error key as the dialog text and nothing
                // switches; popUI removes that dialog before the next tap.
                chapters[2].GetComponentInChildren<WorldSwitchChapterDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.error.chapter is locked", Host.Dialog());
                UIManager.Instance.popUI();

                chapters[1].GetComponentInChildren<WorldSwitchChapterDelegate>().onClick(null);
                // A different WorldController instance shows that the scene was replaced; the
                // switch also closes the chapter list, as the null current UI below asserts.
                Assert.True(h.RunUntil(() => Scene<WorldController>() != world && Scene<WorldController>() != null && !ReplaceSceneAction.isSwitching));
                h.RunUntil(() => false, 3);
                Assert.Equal(2, Scene<WorldController>().curLayer);
                Assert.Equal("Chapter 2", Scene<WorldController>().uiWorldController.whichChapter.text);
                Assert.Null(UIManager.Instance.getCurUI());
                NoExceptions();
            }
        }

        /// <summary>
        /// Swept(3, 5, 2) gives l2 three stars, five sweep tickets (prop-2) and two challenge
        /// times, at VIP 1.
        /// </summary>
        [Fact]
        public void SweepingAFinishedLevelOnceShowsItsRewardRows()
        {
            using (Host h = InWorld(Swept(3, 5, 2)))
            {
                UICombatLevelsController levels = OpenLevel(h);
                Assert.True(levels.sweepOneButton.isEnabled);
                // sweepTicket shows the number of prop-2 in the bag, 5 from Swept.
                Assert.Equal("5", levels.sweepTicket.text);
                // The responder fills in the request it is handed, as a server would: an award, a
                // profile with power 24, the level and the ticket prop down to 4. It must be set
                // before the tap that sends the request.
                h.Server.Responder = m =>
                {
                    MLevelOperation reply = (MLevelOperation)m;
                    reply.Award = new List<AwardWrapper> { new AwardWrapper { Res = new List<int> { 120 }, AwardIdList = new List<string> { "prop-3" } } };
                    reply.PlayerProfile = new DPlayerProfile { Id_I = "p1", NickName_K = "Hero", Mark = 3, Level = 3, CurPower = 24, CurRes = new List<long> { 220, 20 } };
                    reply.ResLevel = new DLevel { Id_I = "l2", RefId = "lv-1-2", LockState = 1, FinishTimes = 2, Star = 3, ChallengeTimes = 1 };
                    reply.ResSweepTicket = new DProp { Id_I = "t1", RefId = "prop-2", PropNum = 4 };
                    return reply;
                };
                levels.GetComponentInChildren<CombatSweepOneDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UICombatSweepController>() != null));
                // The values of the reply reach the panel and the HUD: the level's ChallengeTimes
                // of 1, the ticket PropNum of 4 and the profile's CurPower of 24.
                MLevelOperation sent = h.Sent<MLevelOperation>();
                Assert.Equal(MLevelOperationConstants.SWEEP_ONE, sent.OpType);
                Assert.Equal("l2", sent.LevelId);
                Assert.Equal("c1", sent.CityId);
                Assert.Equal("1", levels.curChallenageTimes.text);
                Assert.Equal("4", levels.sweepTicket.text);
                Assert.Equal("24", Scene<WorldController>().uiWorldController.curPower.text);
                UICombatSweepController sweep = Host.Top<UICombatSweepController>();
                // The test waits for three rows in the sweep grid before it reads the row named 1.
                Assert.True(h.RunUntil(() => sweep.gridTrans.childCount == 3));
                // Row 1 turns the "Battle #" format from WorldScene into "Battle 1", and its gold
                // 120 and prop-3 come from the reply's AwardWrapper.
                UICombatSweepItemController row = sweep.gridTrans.Find("1").GetComponent<UICombatSweepItemController>();
                Assert.Equal("Battle 1", row.battleTimes.text);
                Assert.Equal("120", row.goldLabel.text);
                Assert.Equal("8", row.expLabel.text);
                Assert.NotNull(row.awardAnchor.Find("prop-3"));
                NoExceptions();
            }
        }

        /// <summary>
        /// Each refusal must show its dialog and send no request at all.
        /// </summary>
        [Fact]
        public void SweepChecksVipStarsChallengeTimesPowerAndTickets()
        {
            // Each case holds the state, whether to tap sweep ten, and the dialog key expected.
            // Each state breaks one rule: two stars; no challenge times; no tickets; VIP 1 for
            // ten; VIP 3 with only five times for ten; and VIP 3 with enough of everything except
            // the 30 power from InWorld, which the test expects to be too little for ten.
            Tuple<Action<MEnterGame>, bool, string>[] cases =
            {
                Tuple.Create(Swept(2, 20, 12), false, "ui.confirmDlg.error.level star is not enough"),
                Tuple.Create(Swept(3, 20, 0), false, "ui.confirmDlg.error.challengeTimes is not enough"),
                Tuple.Create(Swept(3, 0, 12), false, "ui.confirmDla.confirm.sweepTicket is not enough"),
                Tuple.Create(Swept(3, 20, 12), true, "ui.confirmDlg.error.vip level is not enough"),
                Tuple.Create(Swept(3, 20, 5, 3), true, "ui.confirmDlg.error.challengeTimes is not enough"),
                Tuple.Create(Swept(3, 20, 12, 3), true, "ui.confirmDlg.error.power is not enough"),
            };
            // Each case gets its own host from InWorld, so the state of one case cannot reach the
            // next.
            foreach (var c in cases)
                using (Host h = InWorld(c.Item1))
                {
                    UICombatLevelsController levels = OpenLevel(h);
                    if (c.Item2) levels.GetComponentInChildren<CombatSweepTenDelegate>().onClick(null);
                    else levels.GetComponentInChildren<CombatSweepOneDelegate>().onClick(null);
                    Assert.True(h.RunUntil(() => Host.Dialog() != null));
                    Assert.Equal(c.Item3, Host.Dialog());
                    // Sent gives null here, which shows that no MLevelOperation was sent for a
                    // refused sweep.
                    Assert.Null(h.Sent<MLevelOperation>());
                }
        }

        /// <summary>The boss level lv-1-2 finished with stars, challenge times left, sweep tickets and a VIP level.</summary>
        static Action<MEnterGame> Swept(int stars, int tickets, int challengeTimes, int vip = 1)
        {
            // Index 1 of WorldLevelList is l2 as InWorld builds it. The prop list and the VIP data
            // are replaced, not added to, so tickets is the whole stock of prop-2.
            return e =>
            {
                DLevel boss = e.WorldLevelList[1];
                boss.FinishTimes = 1;
                boss.Star = stars;
                boss.ChallengeTimes = challengeTimes;
                e.PropList = new List<DProp> { new DProp { Id_I = "t1", RefId = "prop-2", PropNum = tickets } };
                e.VipData = new DVip { VipLevel = vip };
            };
        }

        /// <summary>Taps the boss level lv-1-2 and returns its panel.</summary>
        static UICombatLevelsController OpenLevel(Host h)
        {
            // Returns the top panel once it is a UICombatLevelsController; if it never shows
            // within RunUntil's limit, the assertion fails the test.
            LevelItem(Scene<WorldController>(), 2).onClick();
            Assert.True(h.RunUntil(() => Host.Top<UICombatLevelsController>() != null));
            return Host.Top<UICombatLevelsController>();
        }

        /// <summary>
        /// Swept(3, 5, 0) leaves l2 with no challenge times, which is the case a reset restores.
        /// </summary>
        [Fact]
        public void ResettingALevelAndTheDungeonChallengeAfterTheConfirm()
        {
            using (Host h = InWorld(Swept(3, 5, 0)))
            {
                UICombatLevelsController levels = OpenLevel(h);
                // One responder serves both requests. RESET_LEVEL gets a profile whose CurRes[1]
                // is 0 and the level back at three challenge times; any other op, here the dungeon
                // reset, gets only the level at three times.
                h.Server.Responder = m =>
                {
                    MLevelOperation reply = (MLevelOperation)m;
                    if (reply.OpType == MLevelOperationConstants.RESET_LEVEL)
                    {
                        reply.PlayerProfile = new DPlayerProfile { Id_I = "p1", NickName_K = "Hero", Mark = 3, Level = 3, CurPower = 30, CurRes = new List<long> { 100, 0 } };
                        reply.ResLevel = new DLevel { Id_I = "l2", RefId = "lv-1-2", LockState = 1, FinishTimes = 1, Star = 3, ChallengeTimes = 3 };
                    }
                    else
                        reply.ResLevel = new DLevel { Id_I = "l2", RefId = "lv-1-2", Mark = 5, LockState = 1, ChallengeTimes = 3 };
                    return reply;
                };
                levels.GetComponentInChildren<ResetLevelChallenageTimesDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<ConfirmDialogue>() != null));
                Assert.Equal("ui.confirmDlg.confirm.reset level or not", Host.Dialog());
                // onConfirm acts as the player's yes; the panel only shows 3 after the reply to
                // the request sent from here.
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.True(h.RunUntil(() => levels.curChallenageTimes.text == "3"));
                MLevelOperation sent = h.Sent<MLevelOperation>();
                Assert.Equal(MLevelOperationConstants.RESET_LEVEL, sent.OpType);
                Assert.Equal("l2", sent.LevelId);
                Assert.Equal(0, (FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile).CurRes[1]);

                // The reply left CurRes[1] at 0, so a second reset is refused with the diamond
                // error instead of a confirm.
                levels.GetComponentInChildren<ResetLevelChallenageTimesDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Dialog() == "ui.confirmDlg.error.diamond is not enough"));
                // popAllUI clears both the error and the level panel so the HUD's Reset button is
                // used next.
                UIManager.Instance.popAllUI();

                WorldController world = Scene<WorldController>();
                world.uiWorldController.GetComponentInChildren<ResetDungeonChallenageDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<ConfirmDialogue>() != null));
                Host.Top<ConfirmDialogue>().onConfirm();
                // The wait lasts until Sent reports a RESET_DUNGEON_CHALLENAGE request, since a
                // RESET_LEVEL request was sent earlier in the same host.
                Assert.True(h.RunUntil(() => h.Sent<MLevelOperation>().OpType == MLevelOperationConstants.RESET_DUNGEON_CHALLENAGE));
                Assert.Equal("c1", h.Sent<MLevelOperation>().CityId);
                // The level in the dungeon reply, with ChallengeTimes 3, reaches the data of the
                // world's item 2.
                Assert.True(h.RunUntil(() => LevelItem(world, 2).levelData.ChallengeTimes == 3));
                NoExceptions();
            }
        }

        /// <summary>
        /// AtHome's state: no sky challenge times left, VIP 1, s1 already summoned (LockState 2,
        /// level 2, Exp 250), s2 open to summon (LockState 1), and five prop-3 stones in the bag.
        /// </summary>
        [Fact]
        public void SkyLevelsSummonWithStonesOpenTheirDetailAndResetTheChallenges()
        {
            using (Host h = HomeTests.AtHome(e =>
            {
                e.PlayerProfile.SkyChallengeTimes = 0;
                e.VipData = new DVip { VipLevel = 1 };
                e.SkyLevelList = new List<DSkyland>
                {
                    new DSkyland { Id_I = "s1", RefId = "sky-1", LockState = 2, Level = 2, Exp = 250 },
                    new DSkyland { Id_I = "s2", RefId = "sky-2", LockState = 1 },
                };
                e.PropList = new List<DProp> { new DProp { Id_I = "pr3", RefId = "prop-3", PropNum = 5 } };
            }))
            {
                // The Sky scene, its monster and avatar prefabs and the detail panel are all built
                // before SwitchScene, so they exist when the scene loads.
                HomeTests.SkyScene();
                GameObject monster = Player.Asset("UIMonster");
                monster.AddComponent<UIMonsterController>();
                Host.RoleAvatorPrefab("m-1");
                Player.Asset("MA-1-1").AddComponent<tk2dSpriteCollectionData>();
                ((GameObject)Resources.Load("SkyLevelItem")).GetComponent<SkyLevelItemController>().monsterPrefab = monster;
                // UISkyDetail gets the same UIMonster prefab as the level items, and each of its
                // toggles gains the UIButton and UIToggle below.
                UISkyDetailController detailPrefab = Panel<UISkyDetailController>("UISkyDetail", p => p.monsterPrefab = monster);
                foreach (GameObject toggle in detailPrefab.toggles)
                {
                    toggle.AddComponent<UIButton>();
                    toggle.AddComponent<UIToggle>();
                }
                // Reset and Fight are children of the detail prefab, each wired back to it through
                // uiRootCtrl.
                LaunchScene.Child(detailPrefab.gameObject, "Reset").AddComponent<ResetSkyChallengeTimesDelegate>().uiRootCtrl = detailPrefab;
                LaunchScene.Child(detailPrefab.gameObject, "Fight").AddComponent<ToCombatPrepareDelegate>().uiRootCtrl = detailPrefab;
                Host.Prefab<ConfirmDialogue>("CommonConfirm-2");
                SwitchScene(h, "Sky");
                // Page 0 of levelAnchor holds items 1 and 2, one for each DSkyland in list order.
                Transform page = Scene<SkylandController>().levelAnchor.Find("0");
                SkyLevelItemController summoned = page.Find("1").GetComponentInChildren<SkyLevelItemController>();
                SkyLevelItemController open = page.Find("2").GetComponentInChildren<SkyLevelItemController>();
                // The summoned item shows its level as LV2; the item still to be summoned shows
                // how many prop-3 stones are in the bag, 5.
                Assert.Equal("LV2", summoned.monsterLevel.text);
                Assert.Equal("75%", summoned.expText.text);
                Assert.Equal("5", open.ownMagicStoneNum.text);

                // The summon reply turns s2 into LockState 2 at level 1 and sets prop-3 to 2
                // through the award's PropList; the bag then reads 2, the number from the reply.
                h.Server.Responder = m =>
                {
                    MSkyland reply = (MSkyland)m;
                    reply.ResSkyLevel = new DSkyland { Id_I = "s2", RefId = "sky-2", Mark = 1, LockState = 2, Level = 1, Exp = 0 };
                    reply.Award = new AwardWrapper { PropList = new List<DProp> { new DProp { Id_I = "pr3", RefId = "prop-3", Mark = 1, PropNum = 2 } } };
                    return reply;
                };
                // The tap on an item still to be summoned sends OPEN_SKYLEVEL with the sky id and
                // the bag id, and once the reply is in, the item plays the men-3 state and shows
                // LV1.
                open.onClick();
                Assert.True(h.RunUntil(() => open.levelData.LockState == 2));
                MSkyland sent = h.Sent<MSkyland>();
                Assert.Equal(MSkylandConstants.OPEN_SKYLEVEL, sent.OpType);
                Assert.Equal("s2", sent.SkylandId);
                Assert.Equal("bag", sent.BagId);
                Assert.True(open.doorAnim.GetCurrentAnimatorStateInfo(0).IsName("men-3"));
                Assert.Equal("LV1", open.monsterLevel.text);
                Assert.Equal(2, LuaUtil.getItemNumInBag("prop-3"));

                // The detail of a summoned item is read from the top of the stack right after the
                // tap, with no wait and no request.
                summoned.onClick();
                UISkyDetailController detail = Host.Top<UISkyDetailController>();
                Assert.Equal("2", detail.monsterLevel.text);
                Assert.Equal(0.75f, detail.expBar.value);
                Assert.Equal("skill-icon-1", detail.skillSprites[0].spriteName);
                // SendMessage calls onClick by name; with SkyChallengeTimes 0 the fight is
                // refused, and HomeTests.Confirm returns that dialog's text.
                detail.GetComponentInChildren<ToCombatPrepareDelegate>().SendMessage("onClick", null);
                Assert.Equal("ui.confirmDlg.error.skyLevel challengeTimes is not enough", HomeTests.Confirm(h));

                // The first reset is refused because the DVip carries no sky reset times; once
                // SkyResetTimes is set to 1 in Variables, the second tap reaches the confirm.
                ResetSkyChallengeTimesDelegate reset = detail.GetComponentInChildren<ResetSkyChallengeTimesDelegate>();
                reset.onClick(null);
                Assert.Equal("ui.confirmDlg.error.skyResetTimes is not enough", HomeTests.Confirm(h));
                (FennoDexApplication.Instance.Variables["DVip"] as DVip).SkyResetTimes = 1;
                // The VIP reply's profile sets SkyChallengeTimes to 5, which the detail shows
                // after the confirm.
                h.Server.Responder = m =>
                {
                    ((MVipOperation)m).ResPlayerProfile = new DPlayerProfile { Id_I = "p1", NickName_K = "Hero", Mark = 4, Level = 3, SkyChallengeTimes = 5, CurRes = new List<long> { 100, 0 } };
                    return m;
                };
                reset.onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<ConfirmDialogue>() != null));
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.True(h.RunUntil(() => detail.ownChallengeTimes.text == "5"));
                Assert.Equal(MVipOperationConstants.RESET_SKY, h.Sent<MVipOperation>().OpType);
                NoExceptions();
            }
        }

        /// <summary>
        /// An empty SkyLevelList leaves item 1 of page 0 locked; its tap switches to the Home scene
        /// and opens UICreateBuilding, whose prefab is registered first.
        /// </summary>
        [Fact]
        public void ALockedSkyLevelGuidesBackHomeToWhatOpensIt()
        {
            using (Host h = HomeTests.AtHome(e => e.SkyLevelList = new List<DSkyland>()))
            {
                Host.Prefab<UIController>("UICreateBuilding");
                HomeTests.SkyScene();
                SwitchScene(h, "Sky");
                Scene<SkylandController>().levelAnchor.Find("0/1").GetComponentInChildren<SkyLevelItemController>().onClick();
                Assert.True(h.RunUntil(() => UIManager.Instance.getCurUI() != null), string.Join("\n", Player.Exceptions));
                Assert.Equal("Home", FennoDexApplication.Instance.Variables["current_scene"]);
                Assert.Equal("UICreateBuilding", UIManager.Instance.getCurUI().name);
                NoExceptions();
            }
        }

        /// <summary>
        /// Team gives h1, h3 and hx, but only h1 and h3 exist in HeroList.
        /// </summary>
        [Fact]
        public void PrepareShowsTheTeamPicksTheTeamSkillAndEntersTheWorldBattle()
        {
            using (Host h = InWorld(Team))
            {
                Scene<WorldController>();
                LevelItem(Scene<WorldController>(), 2).onClick();
                Assert.True(h.RunUntil(() => Host.Top<UICombatLevelsController>() != null));
                // The Fight child's ShowCombatPrepareDelegate opens UICombatPrepare with the world
                // battle type.
                Host.Top<UICombatLevelsController>().GetComponentInChildren<ShowCombatPrepareDelegate>().SendMessage("onClick", null);
                Assert.True(h.RunUntil(() => Host.Top<UICombatPrepareController>() != null));
                UICombatPrepareController prepare = Host.Top<UICombatPrepareController>();
                NoExceptions();
                Assert.Equal(BattleType.BT_PVE_WORLD, prepare.battleType);
                // Five hero slots are laid out, while the team variable keeps only h1 and h3,
                // since hx has no DHero.
                Assert.Equal(5, prepare.gridTrans.childCount);
                Dictionary<string, string> team = FennoDexApplication.Instance.Variables["team"] as Dictionary<string, string>;
                Assert.Equal(new[] { "h1", "h3" }, new List<string>(team.Values));
                // The fight force adds up the FightForce of the two heroes: 600 + 700 = 1300.
                Assert.Equal("1300", prepare.fightForce.text);
                // With one warrior, no wizard and one priest among the two heroes, each job's
                // bubble odds are its share: 1 of 2 gives 50%, 0 of 2 gives 0%.
                Assert.Equal("50%", prepare.warriorBubbleOdds.text);
                Assert.Equal("0%", prepare.wizardBubbleOdds.text);
                Assert.Equal("50%", prepare.preistBubbleOdds.text);
                Assert.Equal("skill-p1-icon", prepare.passiveSkillSprite.spriteName);
                UICombatPrepareItemController first = prepare.gridTrans.Find("0").GetComponent<UICombatPrepareItemController>();
                Assert.Equal("zhanshi1", first.zhiye.spriteName);
                // Slot 0 holds the first hero; slot 2 lies beyond the two-member team, so its
                // empty marker shows.
                Assert.True(prepare.gridTrans.Find("2").GetComponent<UICombatPrepareItemController>().empty.activeSelf);

                // Two skill cards are offered; picking the second sets teamSkill to skill-p3 and
                // brings back the same prepare panel, now showing that skill's icon.
                prepare.GetComponentInChildren<PassiveSkillSelectDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UICombatPrepareSkillController>() != null));
                UICombatPrepareSkillItemController[] cards = Host.Top<UICombatPrepareSkillController>().grid.GetComponentsInChildren<UICombatPrepareSkillItemController>();
                Assert.Equal(2, cards.Length);
                Assert.Equal("skill-p3-icon", cards[1].skillIcon.spriteName);
                cards[1].GetComponentInChildren<CombatPrepareSkillItemDelegate>().onClick(null);
                h.RunUntil(() => false, 2);
                Assert.Same(prepare, Host.Top<UICombatPrepareController>());
                Assert.Equal("skill-p3", FennoDexApplication.Instance.Variables["teamSkill"]);
                Assert.Equal("skill-p3-icon", prepare.passiveSkillSprite.spriteName);

                // The enter reply gives the level two chests and a profile with power 24, which
                // replaces the stored DPlayerProfile.
                h.Server.Responder = m =>
                {
                    ((MEnterBattle)m).ResLevel = new DLevel { Id_I = "l2", RefId = "lv-1-2", ChestNum = 2 };
                    ((MEnterBattle)m).ResPlayerProfile = new DPlayerProfile { Id_I = "p1", NickName_K = "Hero", Mark = 1, Level = 3, CurPower = 24, CurRes = new List<long> { 100, 20 }, LevelRecordList = new List<string>() };
                    return m;
                };
                // ToBattleDelegate sends ENTER_BATTLE_WORLD naming level l2, city c1, dungeon d1
                // (the CurDungeonId set in InWorld) and the team h1, h3, then the battle scene
                // replaces the world.
                prepare.GetComponentInChildren<ToBattleDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Scene<BattleController>() != null && !ReplaceSceneAction.isSwitching), string.Join("\n", Player.Exceptions));
                MEnterBattle sent = h.Sent<MEnterBattle>();
                Assert.Equal(MEnterBattleConstants.ENTER_BATTLE_WORLD, sent.OpType);
                Assert.Equal("l2", sent.LevelId);
                Assert.Equal("c1", sent.CityId);
                Assert.Equal("d1", sent.DungeonId);
                Assert.Equal(new[] { "h1", "h3" }, sent.TeamList);
                Assert.Equal(24, (FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile).CurPower);
                Assert.Null(UIManager.Instance.getCurUI());
                NoExceptions();
            }
        }

        /// <summary>
        /// The responder hands back the request unchanged, so the reply has no ResLevel; the battle
        /// scene still loads and the waiting indicator is not left showing.
        /// </summary>
        [Fact]
        public void AWorldReplyWithoutALevelStillEntersTheBattle()
        {
            using (Host h = InWorld(Team))
            {
                LevelItem(Scene<WorldController>(), 2).onClick();
                Assert.True(h.RunUntil(() => Host.Top<UICombatLevelsController>() != null));
                Host.Top<UICombatLevelsController>().GetComponentInChildren<ShowCombatPrepareDelegate>().SendMessage("onClick", null);
                Assert.True(h.RunUntil(() => Host.Top<UICombatPrepareController>() != null));
                h.Server.Responder = m => m;
                Host.Top<UICombatPrepareController>().GetComponentInChildren<ToBattleDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Scene<BattleController>() != null && !ReplaceSceneAction.isSwitching), string.Join("\n", Player.Exceptions));
                Assert.False(UIManager.waiting.isShow);
            }
        }

        /// <summary>
        /// The boss fight runs from its start through one scripted hero attack to the finish
        /// request, the success panel and the return to the world.
        /// </summary>
        [Fact]
        public void BossBattleIsFoughtAndWonWithItsRewards()
        {
            using (Host h = InBattle())
            {
                BattlePVEWorldController battle = Scene<BattlePVEWorldController>();
                Assert.Equal(2, battle.teamList.Count);
                // When monsterCtrl is null the boss is read from enemyList[0]; either way
                // curBattle[2] is its HP, 0.4 × 5000 = 2000.
                Assert.Equal(2000, battle.monsterCtrl == null ? (battle.enemyList[0] as BattleMonsterController).curBattle[2] : battle.monsterCtrl.curBattle[2]);
                // Starting sets isStarted and hides the ready panel at once.
                battle.battleUIScript.GetComponentInChildren<StartBattleDelegate>().onClick(null);
                Assert.True(battle.isStarted);
                Assert.False(battle.battleUIScript.ready.activeSelf);
                // After 100 steps the first hero has the boss as its target and the boss is in one
                // of its fighting states.
                h.RunUntil(() => false, 100);
                NoExceptions();
                BattleMonsterController boss = battle.monsterCtrl;
                Assert.Equal(battle.teamList[0].curTargetCtrl, boss);
                Assert.Contains(boss.getCurStateName(), new[] { "CHASE", "ATTACK_WAIT", "ATTACK", "SKILL" });
                Assert.Equal("skill-icon-1", battle.battleUIScript.skillRootAnchor1.Find("skillICON").GetComponent<UISprite>().spriteName);

                // One attack of the first hero, its animation's events raised as the engine does: the hit, then its end.
                BattleHeroController attacker = battle.teamList[0];
                Assert.True(h.RunUntil(() => attacker.getCurStateName() == "ATTACK"));
                float hp = boss.curBattle[2];
                // attack-continued is the hit: the boss loses HP and gains the beat-phy effect
                // under its ae-2 component.
                attacker.avatorCtrl.avatorObj.SendMessage("handleAnimationEvent", "attack-continued");
                Assert.True(boss.curBattle[2] < hp);
                Assert.NotNull(boss.avatorCtrl.getComponent("ae-2").transform.Find("beat-phy"));
                attacker.avatorCtrl.avatorObj.SendMessage("handleAnimationEvent", "attack-over");
                Assert.Equal("ATTACK_WAIT", attacker.getCurStateName());
                NoExceptions();

                // The finish reply holds 150 gold and 30 king exp with prop-2, a profile with
                // CurRes[0] 250, h1 raised to level 2, and lv-1-3 now unlocked.
                h.Server.Responder = m =>
                {
                    MFinishBattle reply = (MFinishBattle)m;
                    reply.Award = new AwardWrapper { Res = new List<int> { 150 }, KingExp = 30, AwardIdList = new List<string> { "prop-2" } };
                    reply.ResPlayerProfile = new DPlayerProfile { Id_I = "p1", NickName_K = "Hero", Mark = 2, Level = 3, CurExp = 330, CurRes = new List<long> { 250, 20 }, LevelRecordList = new List<string> { "lv-1-2" } };
                    DHero up = Hero("h1", "hero-b1", 600);
                    up.Level = 2;
                    reply.ResHeroList = new List<DHero> { up, Hero("h3", "hero-b3", 700) };
                    reply.ResLevelList = new List<DLevel> { new DLevel { Id_I = "l2", RefId = "lv-1-2", LockState = 1, FinishTimes = 1 }, new DLevel { Id_I = "l3", RefId = "lv-1-3", LockState = 1 } };
                    return reply;
                };
                // A hit of -100000 against the boss's 2000 HP kills it at once, which makes the
                // client report the win.
                boss.beHit(battle.teamList[0], -100000, false, AttackType.NORMAL_ATTACK);
                Assert.Equal("DIE", boss.getCurStateName());
                Assert.True(h.RunUntil(() => Host.Top<UICombatSuccessController>() != null), string.Join("\n", Player.Exceptions));
                NoExceptions();
                MFinishBattle sent = h.Sent<MFinishBattle>();
                Assert.Equal(MFinishBattleConstants.COMBAT_SUCCESSED, sent.OpType);
                Assert.Equal("l2", sent.LevelId);
                Assert.Equal("c1", sent.CityId);
                // The request carries three stars and h1 at its full HP share of 1.0.
                Assert.Equal(3, sent.Star);
                Assert.Equal(1.0, sent.TeamHpMap["h1"]);
                UICombatSuccessController win = Host.Top<UICombatSuccessController>();
                Assert.True(win.stars[2].activeSelf);
                Assert.Equal("150", win.awardGold.text);
                Assert.Equal("30", win.playerExp.text);
                Assert.NotNull(win.awardAnchor.Find("prop-2"));
                Assert.Equal(2, win.teamAnchor.childCount);
                Assert.Equal("2", win.teamAnchor.GetChild(0).GetComponent<UICombatSuccessHeroItemController>().heroLevel.text);
                // The newly unlocked lv-1-3 is kept as NextUnlockedLevel; after the return the
                // World scene takes the key out, as in the first test.
                Assert.Equal("lv-1-3", FennoDexApplication.Instance.Variables["NextUnlockedLevel"]);
                Assert.Equal(250, (FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile).CurRes[0]);

                win.GetComponentInChildren<BattleToWorldDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Scene<WorldController>() != null && !ReplaceSceneAction.isSwitching));
                h.RunUntil(() => false, 3);
                NoExceptions();
                Assert.False(FennoDexApplication.Instance.Variables.ContainsKey("NextUnlockedLevel"));
                // The boss item of the finished level shows its tombstone.
                Assert.True(LevelItem(Scene<WorldController>(), 2).tombstone.activeSelf);
                NoExceptions();
            }
        }

        /// <summary>
        /// Skills can fire only with enough bubbles and not during their cooldown; auto battle
        /// flips on each click.
        /// </summary>
        [Fact]
        public void FiringASkillSpendsItsBubblesAndAutoBattleToggles()
        {
            using (Host h = InBattle())
            {
                BattlePVEWorldController battle = Scene<BattlePVEWorldController>();
                battle.battleUIScript.GetComponentInChildren<StartBattleDelegate>().onClick(null);
                h.RunUntil(() => false, 30);
                // skillRoot[1] is the panel that insertBubble(1, ...) feeds, and its item named 1
                // is the first skill.
                UIBattleSkillController warriors = battle.battleUIScript.skillRoot[1];
                UIBattleSkillItemController item = warriors.skillAnchor.Find("1").GetComponent<UIBattleSkillItemController>();
                Assert.Equal("skill-a1-icon", item.icon.spriteName);
                FireSkillDelegate fire = item.GetComponent<FireSkillDelegate>();

                // With no bubbles the fire does nothing: there is no cooldown and the hero is not
                // in SKILL.
                fire.onClick(item.gameObject);
                Assert.False(item.isCD);
                Assert.NotEqual("SKILL", item.heroCtrl.getCurStateName());

                // With three bubbles of kind 1, the fire spends two (3 - 2 = 1), starts the
                // cooldown and puts the hero in SKILL; a third tap during the cooldown spends
                // nothing.
                battle.insertBubble(1, 3);
                Assert.Equal(3, warriors.curSKillPt);
                fire.onClick(item.gameObject);
                Assert.True(item.isCD);
                Assert.Equal("SKILL", item.heroCtrl.getCurStateName());
                Assert.Equal(1, warriors.curSKillPt);
                Assert.Equal("shuzi1", warriors.curSkillNum1.GetComponent<UISprite>().spriteName);
                fire.onClick(item.gameObject);
                Assert.Equal(1, warriors.curSKillPt);

                // Auto turns on, showing labelOpen, and turns off again on a second click.
                AutoBattleDelegate auto = battle.battleUIScript.GetComponentInChildren<AutoBattleDelegate>();
                auto.onClick(null);
                Assert.True(battle.isAuto);
                Assert.True(auto.labelOpen.activeSelf);
                auto.onClick(null);
                Assert.False(battle.isAuto);
                NoExceptions();
            }
        }

        /// <summary>
        /// In the arena the click leaves isAuto true; in the tutorial battle the click shows the
        /// newb error dialog, and isAuto is still true.
        /// </summary>
        [Fact]
        public void AutoBattleIsNotToggledInTheArenaNorDuringTheTutorial()
        {
            using (Host h = ArenaTests.InArena(e => e.HeroList = ArenaTests.Fighters("h")))
            {
                BattlePVPController battle = ArenaTests.Fight(h, true);
                battle.battleUIScript.GetComponentInChildren<AutoBattleDelegate>().onClick(null);
                Assert.True(battle.isAuto);
            }
            using (Host h = NewbieTests.InTutorialBattle())
            {
                BattlePVENewbController battle = Scene<BattlePVENewbController>();
                battle.battleUIScript.GetComponentInChildren<AutoBattleDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.confirm.error.you are in newb", Host.Dialog());
                Assert.True(battle.isAuto);
                NoExceptions();
            }
        }

        /// <summary>
        /// Runs once as a win and once as a loss, each in a new host with the team and one summoned
        /// sky level, s1.
        /// </summary>
        [Fact]
        public void SkyBattleFinishesWithItsAwardsOrItsLosePanel()
        {
            foreach (bool win in new[] { true, false })
                using (Host h = InWorld(e =>
                {
                    Team(e);
                    e.SkyLevelList = new List<DSkyland> { new DSkyland { Id_I = "s1", RefId = "sky-1", LockState = 2, Level = 1 } };
                }))
                {
                    Dictionary<string, object> vars = FennoDexApplication.Instance.Variables;
                    // These are the variables the sky prepare panel would leave: the sky level as
                    // current_level, the team, and difficulty 2, which comes back in the finish
                    // request.
                    vars["current_level"] = (vars["SkyLevelList"] as List<DSkyland>)[0];
                    vars["team"] = new Dictionary<string, string> { { "0", "h1" }, { "1", "h3" } };
                    vars["skyLevel_difficulty"] = 2;
                    SwitchScene(h, "Battle-Sky");
                    BattlePVESkyController battle = Scene<BattlePVESkyController>();
                    battle.battleUIScript.GetComponentInChildren<StartBattleDelegate>().onClick(null);
                    h.RunUntil(() => false, 30);
                    h.Server.Responder = m =>
                    {
                        MSkyland reply = (MSkyland)m;
                        reply.Award = new AwardWrapper { AwardIdList = new List<string> { "prop-3" } };
                        reply.ResSkyLevel = new DSkyland { Id_I = "s1", RefId = "sky-1", Mark = 1, LockState = 2, Level = 2 };
                        return reply;
                    };
                    // Killing every hero loses the battle; a lost sky battle sends no MSkyland,
                    // and continue skips the win checks.
                    if (!win)
                    {
                        foreach (BattleHeroController hero in battle.teamList)
                            hero.beHit(battle.monsterCtrl, -100000, false, AttackType.NORMAL_ATTACK);
                        Assert.True(h.RunUntil(() => Host.Top<UICombatLoseController>() != null), string.Join("\n", Player.Exceptions));
                        Assert.Null(h.Sent<MSkyland>());
                        continue;
                    }
                    // Killing the boss wins; the reply's level 2 is written into the stored
                    // SkyLevelList entry.
                    battle.monsterCtrl.beHit(battle.teamList[0], -100000, false, AttackType.NORMAL_ATTACK);
                    Assert.True(h.RunUntil(() => Host.Top<UICombatSuccessController>() != null), string.Join("\n", Player.Exceptions));
                    MSkyland sent = h.Sent<MSkyland>();
                    Assert.Equal(MSkylandConstants.FINISH_BATTLE, sent.OpType);
                    Assert.Equal("s1", sent.SkylandId);
                    Assert.Equal(2, sent.Difficulty);
                    Assert.Equal("c1", sent.CityId);
                    Assert.NotNull(Host.Top<UICombatSuccessController>().awardAnchor.Find("prop-3"));
                    Assert.Equal(2, (vars["SkyLevelList"] as List<DSkyland>)[0].Level);
                    NoExceptions();
                }
        }

        /// <summary>
        /// Each buff in the table is attached, read while it lasts, waited out, and read again to
        /// show its effect is undone.
        /// </summary>
        [Fact]
        public void BuffsChangeTheRoleWhileTheyLastAndGiveItBack()
        {
            // The extra hero h2 gives teamList a third member, used as the priest below.
            using (Host h = InBattle(Hero("h2", "hero-b1", 500)))
            {
                BattlePVEWorldController battle = Scene<BattlePVEWorldController>();
                battle.battleUIScript.GetComponentInChildren<StartBattleDelegate>().onClick(null);
                h.RunUntil(() => false, 30);
                BattleHeroController hero = battle.teamList[0], warrior = battle.teamList[1], priest = battle.teamList[2];
                BattleMonsterController boss = battle.monsterCtrl;
                // attack and defence are the hero's values from getBattleProperty(1) and (2)
                // before any buff; the expected values in the table are built from them.
                float attack = hero.getBattleProperty(1), defence = hero.getBattleProperty(2);
                // Worked values in the rows: the shield turns hits of -60 and -70 into -30 in
                // total, absorbing 100; the share puts half of a -90 hit, -45, on the warrior;
                // avoid-damage keeps the priest's -20 and drops the hero's -50; the heal cut
                // halves +50 to 25.
                Func<float> attackOf = () => hero.getBattleProperty(1), defenceOf = () => hero.getBattleProperty(2), bossHp = () => boss.curBattle[2];
                // Each kind: its IBuff rows (data/spec.xml), attached in turn to the role, what is read,
                // its value while the buff lasts and after it has ended (the hero at 400 HP, the boss at 2000).
                var table = new (Type kind, string buffs, RoleController role, Func<float> read, float during, float after)[]
                {
                    // The role's properties, and the battle's, given back at the end.
                    (typeof(BuffPropertyValueController), "buff-b5", hero, attackOf, attack + 40, attack),
                    (typeof(BuffPropertyPercentController), "buff-b6", hero, attackOf, attack * 1.5f, attack),
                    (typeof(BuffWithAliveController), "buff-b21", hero, defenceOf, defence + 5 * 3, defence),
                    (typeof(BuffBattlePropertyValueByPVEController), "buff-b13", hero, defenceOf, defence + 7, defence),
                    (typeof(BuffExtendPropertyPercentByPVEController), "buff-b12", hero, () => hero.percentExtend[0], 0.5f, 0),
                    (typeof(BuffStrengthValueByHPController), "buff-b19", hero, attackOf, attack + 30, attack),
                    (typeof(BuffExchangeAttributeController), "buff-b23", hero, () => hero.curBattle[0], defence, attack),
                    (typeof(BuffChanageAttackSpeedController), "buff-b10", hero, () => hero.fixedAttackTime, 0.5f, 0),
                    (typeof(BuffBubbleRateController), "buff-b15", hero, () => battle.bubbleOddsAddition[0], 0.2f, 0),
                    (typeof(BuffLimitTimeController), "buff-b20", boss, () => battle.bossLimitTimeAddition, 10, 0),
                    // States.
                    (typeof(BuffDizzinessController), "buff-b1", boss, () => boss.getCurStateName() == "DIZZINESS" ? 1 : 0, 1, 0),
                    (typeof(BuffSilenceController), "buff-b22", boss, () => boss.isScilence ? 1 : 0, 1, 0),
                    // The hits the role takes (its HP change) and lands.
                    (typeof(BuffInvincibleController), "buff-b9", hero, () => Hit(hero, boss, -50), 0, -50),
                    (typeof(BuffSumDamageShieldController), "buff-b8", hero, () => Hit(hero, boss, -60) + Hit(hero, boss, -70), -30, -130),
                    (typeof(BuffWithBossAttToRecoveryHpController), "buff-b26", hero, () => Hit(hero, boss, -50), 50, -50),
                    (typeof(BuffNotBackBloodController), "buff-b25", hero, () => Hit(hero, boss, 50), 25, 50),
                    (typeof(BuffShareController), "buff-b4", hero, () => { float hp = warrior.curBattle[2]; Hit(hero, boss, -90); return warrior.curBattle[2] - hp; }, -45, 0),
                    (typeof(BuffAvoidDamageController), "buff-b18", boss, () => Hit(boss, hero, -50) + Hit(boss, priest, -20), -20, -70),
                    (typeof(BuffRecoveryController), "buff-b3", hero, () => { hero.curBattle[3] = 0; Hit(boss, hero, -1); return hero.curBattle[3]; }, 5, 0),
                    // Over time, and at once.
                    (typeof(BuffHpValueController), "buff-b2", boss, () => { float hp = boss.curBattle[2]; h.RunUntil(() => false, 1); return boss.curBattle[2] - hp; }, -10, 0),
                    (typeof(BuffDamageByStrengthController), "buff-b7", boss, bossHp, 2000 - 2 * attack, 2000 - 2 * attack),
                    (typeof(BuffDeBuffDoubleHitController), "buff-b1,buff-b30", boss, bossHp, 1900, 1900),
                    (typeof(BuffRemoveController), "buff-b5,buff-b29", hero, attackOf, attack, attack),
                };
                // Each row's effect asset is named BE- plus the EffectType of the last id in its
                // list, and gets that row's controller. All are registered and loaded before any
                // buff is attached, so the first ids of pairs such as buff-b1,buff-b30 find the
                // assets built for their own rows.
                foreach (var kind in table)
                {
                    // LastIndexOf gives -1 for a single id, so Substring(0) keeps the whole
                    // string.
                    string id = kind.buffs.Substring(kind.buffs.LastIndexOf(',') + 1);
                    Player.Asset("BE-" + Buff(id).EffectType).AddComponent(kind.kind);
                    ResourceManager.Instance.loadBundle("BE-" + Buff(id).EffectType, delegate { });
                }
                foreach (var kind in table)
                {
                    // HP is reset before each row (hero and warrior to 400, boss to 2000), the
                    // numbers the table's values assume.
                    hero.curBattle[2] = warrior.curBattle[2] = 400;
                    boss.curBattle[2] = 2000;
                    // Every id of the row is attached in order, with 1 and the hero as the source.
                    foreach (string id in kind.buffs.Split(','))
                        kind.role.attachBuff(Buff(id), 1, hero);
                    // Two steps let the buffs take hold before the read; some reads hit or wait
                    // themselves, as the rows using Hit or RunUntil do.
                    h.RunUntil(() => false, 2);
                    float read = kind.read();
                    Assert.True(kind.during == read, kind.buffs + " while it lasts: " + read);
                    // Waits up to 100 steps for every buff to end and leave buffTable, then one
                    // more step before the second read.
                    Assert.True(h.RunUntil(() => kind.role.buffTable.Count == 0, 100), kind.buffs);
                    h.RunUntil(() => false, 1);
                    read = kind.read();
                    Assert.True(kind.after == read, kind.buffs + " after: " + read);
                }
                ((RoleController)hero).attachBuff(Buff("buff-b5"), 1, hero);
                // After the table, buff-b5 attached once more shows its icon in slot 1 of the
                // first hero's buff icons.
                h.RunUntil(() => false, 2);
                Assert.Equal("buff-b5-icon", battle.battleUIScript.heroBuffIcons[0].Find("1").GetComponent<UISprite>().spriteName);
                NoExceptions();
            }
        }

        /// <summary>The role's HP change when the attacker hits it by value.</summary>
        static float Hit(RoleController role, RoleController attacker, float value)
        {
            // Reads HP, curBattle[2], before and after beHit, so the result is the change after
            // buffs: -50 against an invincible role gives 0.
            float hp = role.curBattle[2];
            role.beHit(attacker, value, false, AttackType.NORMAL_ATTACK);
            return role.curBattle[2] - hp;
        }

        /// <summary>
        /// Looks up the IBuff spec item with this id through FennoDexApplication.getSpecItem.
        /// </summary>
        static com.model.bean.game.spec.IBuff Buff(string id)
        {
            return FennoDexApplication.getSpecItem<com.model.bean.game.spec.IBuff>(id);
        }

        /// <summary>
        /// Pausing stops time and shows the boss panel, continuing restores time, and running away
        /// returns to the world and releases a friend helper.
        /// </summary>
        [Fact]
        public void PauseStopsTimeContinueResumesAndFleeingReleasesTheFriendHelper()
        {
            using (Host h = InBattle())
            {
                BattlePVEWorldController battle = Scene<BattlePVEWorldController>();
                battle.battleUIScript.GetComponentInChildren<StartBattleDelegate>().onClick(null);
                h.RunUntil(() => false, 30);
                PauseGameDelegate pause = battle.battleUIScript.GetComponentInChildren<PauseGameDelegate>();
                // Pausing opens UIBattleBoss over the battle, with time scale 0 and the battle UI
                // marked paused.
                pause.onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIBattleBossController>() != null));
                Assert.Equal(0, Time.timeScale);
                Assert.True(battle.battleUIScript.paused);
                UIBattleBossController boss = Host.Top<UIBattleBossController>();
                Assert.Equal("skill-icon-1", boss.skillRoot.Find("1").GetComponent<UISprite>().spriteName);
                Assert.Equal("ui-icon-buff-1", boss.monsterElements.spriteName);

                // Continue restores time scale 1, and the panel is gone within two steps.
                boss.GetComponentInChildren<ContinueBattleDelegate>().onClick(null);
                Assert.Equal(1, Time.timeScale);
                h.RunUntil(() => false, 2);
                Assert.Null(UIManager.Instance.getCurUI());

                // A friend's hero (owner f1) in team_friend is the helper that running away must
                // release.
                FennoDexApplication.Instance.Variables["team_friend"] = new Dictionary<string, DHero> { { "friend", new DHero { Id_I = "fh", RefId = "hero-b1", OwnerId_K = "f1" } } };
                pause.onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIBattleBossController>() != null));
                NoExceptions();
                // The battle's last frame, between the switch and its end-of-frame destroy, reads the
                // BattleRoot that the switch has removed: Unity logs it and goes on.
                Host.Top<UIBattleBossController>().GetComponentInChildren<RunToWorldDelegate>().onClick(null);
                Assert.Equal(1, Time.timeScale);
                Assert.True(h.RunUntil(() => Scene<WorldController>() != null && !ReplaceSceneAction.isSwitching));
                // The assist request is the MSocialOperation that is not an UPDATE_FRIENDLIST; it
                // names player p1 and friend f1, and team_friend is removed from Variables.
                MSocialOperation assist = (MSocialOperation)h.Server.Received.Find(m => m is MSocialOperation && ((MSocialOperation)m).OpType != MSocialOperationConstants.UPDATE_FRIENDLIST);
                Assert.Equal(MSocialOperationConstants.ASSIST_CHANGE_STATE, assist.OpType);
                Assert.Equal("p1", assist.PlayerId);
                Assert.Equal("f1", assist.FriendPlayerId);
                Assert.False(FennoDexApplication.Instance.Variables.ContainsKey("team_friend"));
            }
        }

        /// <summary>
        /// The loss is reported with the boss's untouched share and each hero's HP, and the lose
        /// panel leads back to the world.
        /// </summary>
        [Fact]
        public void LosingTheBattleReportsTheBossHpAndShowsTheLosePanel()
        {
            using (Host h = InBattle())
            {
                BattlePVEWorldController battle = Scene<BattlePVEWorldController>();
                battle.battleUIScript.GetComponentInChildren<StartBattleDelegate>().onClick(null);
                h.RunUntil(() => false, 30);
                // The boss is never hit, so the failure reports its share of 0.4 from InWorld
                // unchanged, with h1 at 0.
                foreach (BattleHeroController hero in battle.teamList)
                    hero.beHit(battle.monsterCtrl, -100000, false, AttackType.NORMAL_ATTACK);
                Assert.True(h.RunUntil(() => Host.Top<UICombatLoseController>() != null), string.Join("\n", Player.Exceptions));
                MFinishBattle sent = h.Sent<MFinishBattle>();
                Assert.Equal(MFinishBattleConstants.COMBAT_FAILED, sent.OpType);
                Assert.Equal(0.4, sent.MonsterHpMap["m-boss"], 3);
                Assert.Equal(0, sent.TeamHpMap["h1"]);
                Assert.Equal("c1", sent.CityId);
                Assert.True(Host.Top<UICombatLoseController>().restartBattleButton.isEnabled);

                // LoseToWorldDelegate takes the player back to the World scene.
                Host.Top<UICombatLoseController>().GetComponentInChildren<LoseToWorldDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Scene<WorldController>() != null && !ReplaceSceneAction.isSwitching));
                h.RunUntil(() => false, 3);
                NoExceptions();
            }
        }

        /// <summary>
        /// goToSummonHero goes to the Home scene, which opens UIPubHeroExtraction and leaves isTime
        /// false.
        /// </summary>
        [Fact]
        public void TheLosePanelsGuideLeadsHomeToTheSummon()
        {
            using (Host h = InBattle())
            {
                Lose(h, "UIPubHeroExtraction").goToSummonHero();
                Assert.True(h.RunUntil(() => "Home".Equals(FennoDexApplication.Instance.Variables["current_scene"]) && Host.Top<FrameworkTests.RecordingPanel>() != null), string.Join("\n", Player.Exceptions));
                Assert.Equal("UIPubHeroExtraction", Host.Top<FrameworkTests.RecordingPanel>().name);
                Assert.False((bool)FennoDexApplication.Instance.Variables["isTime"]);
            }
        }

        /// <summary>
        /// The test expects the bag's NewHero of 3 in the ui-hero-mark pref once the hero bag opens
        /// at Home with the MainBagHero click type.
        /// </summary>
        [Fact]
        public void TheLosePanelsHeroBagButtonLeadsHomeToTheHeroBag()
        {
            using (Host h = InBattle())
            {
                (FennoDexApplication.Instance.Variables["DBag"] as DBag).NewHero = 3;
                Lose(h, "UIBagHeroList").goToHeroBag();
                Assert.True(h.RunUntil(() => "Home".Equals(FennoDexApplication.Instance.Variables["current_scene"]) && Host.Top<FrameworkTests.RecordingPanel>() != null), string.Join("\n", Player.Exceptions));
                Assert.Equal("UIBagHeroList", Host.Top<FrameworkTests.RecordingPanel>().name);
                Assert.Equal("MainBagHero", FennoDexApplication.Instance.Variables["heroList_click_type"]);
                Assert.Equal(3, PlayerPrefs.GetInt("ui-hero-mark"));
                NoExceptions();
            }
        }

        /// <summary>The world battle lost, its lose panel on top; the Home bundle pops the panel named (a recording panel).</summary>
        static UICombatLoseController Lose(Host h, string panel)
        {
            // Home's resource gets a PopUI action so the Home scene can open the named panel; that
            // panel's asset gets a RecordingPanel with an empty backgroundName.
            GameObject home = (GameObject)Resources.Load("Home");
            LaunchScene.AddAction<PopUIAction>(home, home, "Game.PopUI");
            Player.Asset(panel).AddComponent<FrameworkTests.RecordingPanel>().backgroundName = "";
            BattlePVEWorldController battle = Scene<BattlePVEWorldController>();
            battle.battleUIScript.GetComponentInChildren<StartBattleDelegate>().onClick(null);
            h.RunUntil(() => false, 30);
            // Every hero takes -100000 from the boss, which ends the battle as a loss.
            foreach (BattleHeroController hero in battle.teamList)
                hero.beHit(battle.monsterCtrl, -100000, false, AttackType.NORMAL_ATTACK);
            Assert.True(h.RunUntil(() => Host.Top<UICombatLoseController>() != null));
            return Host.Top<UICombatLoseController>();
        }

        /// <summary>Two heroes in the player's battle team, a warrior (h1) and a priest (h3); hx is gone.</summary>
        internal static void Team(MEnterGame e)
        {
            // hx in BattleTeam has no hero in HeroList; LevelRecordList holds lv-1-2.
            e.HeroList = new List<DHero> { Hero("h1", "hero-b1", 600), Hero("h3", "hero-b3", 700) };
            e.PlayerProfile.BattleTeam = new List<string> { "h1", "h3", "hx" };
            e.PlayerProfile.LevelRecordList = new List<string> { "lv-1-2" };
        }

        /// <summary>
        /// Builds a one-star hero at level 1 with full HP and MP; BattleBuff, ElementBuff and
        /// ExtendBuff are zero-filled lists of 6, 5 and 15 entries, and Equip is empty.
        /// </summary>
        internal static DHero Hero(string id, string refId, int fightForce)
        {
            return new DHero { Id_I = id, RefId = refId, Level = 1, Star = 1, FightForce = fightForce, PassiveSkillLv = 1, ActiveSkillLv = 1,
                BattleBuff = new List<double>(new double[6]), ElementBuff = new List<int>(new int[5]), ExtendBuff = new List<double>(new double[15]),
                Equip = new List<DEquip>(), RemainHpPercent = 1, RemainMpPercent = 1 };
        }

        // ---- The world: the player's chapter, its levels, and the World scene as its prefab holds it.

        /// <summary>The player in the World scene of chapter 1 (dungeon d1, difficulty 1): level lv-1-1 (small)
        /// and lv-1-2 (the boss, 40% HP left) unlocked, lv-1-3 locked; chapter 2 open (dungeon d2, level lv-2-1), chapter 3 locked; before runs just before the switch.</summary>
        internal static Host InWorld(Action<MEnterGame> state = null, Action before = null)
        {
            // The defaults are set first and state runs after them, so a test's state can change
            // or replace any of them.
            Host h = Host.InGame(e =>
            {
                e.PlayerProfile.CurPower = 30;
                // The boss m-boss has 0.4 of its HP left in this city.
                e.CityProfile.MonsterHpMap = new Dictionary<string, double> { { "m-boss", 0.4 } };
                e.DungeonList = new List<DDungeon>
                {
                    new DDungeon { Id_I = "d1", RefId = "dungeon-1", ChallenageState = 0 },
                    new DDungeon { Id_I = "d2", RefId = "dungeon-2", ChallenageState = 0 },
                };
                e.VipData = new DVip { VipLevel = 1 };
                e.BagProfile = new DBag { Id_I = "b1" };
                e.Kingdom = new DKingdom { Id_I = "k1", KingdomImage = 1, EquipList = new List<DEquip>() };
                // Order matters: index 1 is l2, which Swept and InBattle read by index.
                e.WorldLevelList = new List<DLevel>
                {
                    new DLevel { Id_I = "l1", RefId = "lv-1-1", LockState = 1, FinishTimes = 0 },
                    new DLevel { Id_I = "l2", RefId = "lv-1-2", LockState = 1, ChallengeTimes = 1 },
                    new DLevel { Id_I = "l3", RefId = "lv-1-3", LockState = 0 },
                    new DLevel { Id_I = "l4", RefId = "lv-2-1", LockState = 1 },
                };
                if (state != null) state(e);
            });
            // The prefabs and the main UI must exist before the switch; CurDungeonId d1 is what
            // ENTER_BATTLE_WORLD later names.
            WorldScene();
            UIMainController.createMainUI();
            FennoDexApplication.Instance.Variables["CurDungeonId"] = "d1";
            // before runs after the prefabs are built and just before the switch.
            if (before != null) before();
            SwitchScene(h, "World");
            return h;
        }

        /// <summary>The player in the boss battle of lv-1-2 with the team h1, h3, as ToBattleDelegate's reply
        /// leaves them (two chests).</summary>
        internal static Host InBattle(params DHero[] more)
        {
            // The extra heroes are added to HeroList after Team's two.
            Host h = InWorld(e =>
            {
                Team(e);
                e.HeroList.AddRange(more);
            });
            Dictionary<string, object> vars = FennoDexApplication.Instance.Variables;
            // These are the variables the prepare panel leaves for lv-1-2, entry 1 of
            // WorldLevelList.
            vars["current_level"] = (vars["WorldLevelList"] as List<DLevel>)[1];
            vars["team"] = new Dictionary<string, string> { { "0", "h1" }, { "1", "h3" } };
            Dictionary<string, string> team = vars["team"] as Dictionary<string, string>;
            // Each extra hero takes the next string key: after 0 and 1, one extra hero gets key 2.
            foreach (DHero hero in more)
                team.Add(team.Count.ToString(), hero.Id_I);
            // chestNum 2 matches the two chests in the enter reply of the prepare test.
            vars["chestNum"] = 2;
            SwitchScene(h, "Battle-World");
            return h;
        }

        /// <summary>
        /// Builds every prefab the World scene uses: the level item with its monster and HP bar,
        /// the king, both chapter scenes, the HUD, the level, sweep and chapter panels, the prepare
        /// panels and both PVE battle scenes.
        /// </summary>
        static void WorldScene()
        {
            MainUI();
            WorldLevelItemController item = Player.Asset("WorldLevelItem").AddComponent<WorldLevelItemController>();
            item.monsterPrefab = Player.Asset("UIMonster");
            item.monsterPrefab.AddComponent<UIMonsterController>();
            Host.RoleAvatorPrefab("m-1");
            Player.Asset("MA-1-1").AddComponent<tk2dSpriteCollectionData>();
            item.monsterHpBar = Player.Asset("MonsterHpBar");
            item.monsterHpBar.AddComponent<tk2dUIProgressBar>();
            item.monsterHpBar.AddComponent<TextMesh>();
            Fill(item);
            GameObject king = Player.Asset("King");
            // The level item, its monster and the king each get 100000 for all four of their
            // distance and cache values.
            foreach (ReloadableController r in new ReloadableController[] { item, item.monsterPrefab.GetComponent<UIMonsterController>(), king.AddComponent<UIKingdomController>() })
                r.distanceX = r.distanceY = r.cacheX = r.cacheY = 100000;
            // Both chapter prefabs are built alike; the last child is named World for World and
            // Chapter2 for World-Chapter2.
            foreach (string name in new[] { "World", "World-Chapter2" })
            {
                GameObject root = ScenePrefab(name);
                WorldController world = root.AddComponent<WorldController>();
                world.cameraInst = SceneCamera<WorldCameraController>(root, "Camera");
                world.cameraObject = world.cameraInst.gameObject;
                world.cameraTrans = world.cameraInst.transform;
                world.bkCameraObject = SceneCamera<WorldCameraController>(root, "BKCamera").gameObject;
                world.levelAnchor = LaunchScene.Child(root, "Levels").transform;
                // Level anchors 1 to 3 are placed at x 300, 600 and 900.
                for (int i = 1; i <= 3; i++)
                    LaunchScene.Child(world.levelAnchor.gameObject, i.ToString()).transform.position = new Vector3(300 * i, 0, 0);
                world.kingAnchor = LaunchScene.Child(root, "King").transform;
                world.kingPrefab = king;
                world.shadowPrefab = Player.Asset("Shadow");
                world.levelItemPrefab = item.gameObject;
                LaunchScene.Child(root, name.Replace("World-", ""));
            }

            UIWorldController hud = Panel<UIWorldController>("UIWorld");
            // Format texts the controller fills in: "Chapter {0}" becomes "Chapter 1".
            hud.whichChapter.text = "Chapter {0}";
            hud.levelNumText.text = "{0}";
            LaunchScene.Child(hud.gameObject, "Chapter").AddComponent<SwitchChapterDelegate>().uiRootCtrl = hud;
            LaunchScene.Child(hud.gameObject, "Chapters").AddComponent<WorldOpenChapterListDelegate>();

            // One AwardItem prefab is shared by the level panel and the sweep rows.
            GameObject award = Panel<UIAwardItemController>("AwardItem").gameObject;
            UICombatLevelsController levels = Panel<UICombatLevelsController>("UICombatLevels", p =>
            {
                p.monsterPrefab = item.monsterPrefab;
                p.awardItemPrefab = award;
            });
            // Buttons are children of the level panel; each delegate except Fight gets the panel
            // as its uiRootCtrl.
            LaunchScene.Child(levels.gameObject, "Fight").AddComponent<ShowCombatPrepareDelegate>();
            LaunchScene.Child(levels.gameObject, "SweepOne").AddComponent<CombatSweepOneDelegate>().uiRootCtrl = levels;
            LaunchScene.Child(levels.gameObject, "SweepTen").AddComponent<CombatSweepTenDelegate>().uiRootCtrl = levels;
            LaunchScene.Child(levels.gameObject, "Reset").AddComponent<ResetLevelChallenageTimesDelegate>().uiRootCtrl = levels;
            LaunchScene.Child(hud.gameObject, "Reset").AddComponent<ResetDungeonChallenageDelegate>().uiRootCtrl = hud;
            Host.Prefab<ConfirmDialogue>("CommonConfirm-2");
            // The sweep row is its own prefab with "Battle #" as its format text; the panel's
            // processor is the ActionProcessor that Panel added.
            Panel<UICombatSweepController>("UICombatSweep", p =>
            {
                UICombatSweepItemController row = Panel<UICombatSweepItemController>("CombatSweepItem", r => r.awardItemPrefab = award);
                row.battleTimes.text = "Battle #";
                row.awardAnchor.gameObject.AddComponent<UIGrid>();
                p.sweepItem = row.gameObject;
                p.gridTrans = LaunchScene.Child(p.gameObject, "Grid").AddComponent<UIGrid>().transform;
                p.processor = p.GetComponent<ActionProcessor>();
            });
            // The prepare panels and both PVE battle scenes are built together with the world, so
            // InBattle can switch to Battle-World and the sky test to Battle-Sky.
            PreparePanels();
            BattleScene<BattlePVEWorldController>("Battle-World", BattleType.BT_PVE_WORLD);
            BattleScene<BattlePVESkyController>("Battle-Sky", BattleType.BT_PVE_SKY);
            Player.Asset("bk-1");
            // The level panel's avatar anchor gets a child 0 with anchor1 inside it.
            LaunchScene.Child(LaunchScene.Child(levels.avatorAnchor.gameObject, "0"), "anchor1");

            // The chapter list prefab and its item, whose texts are "Chapter #" and "Pass chapter
            // # first".
            Panel<UIWorldChapterController>("UIWorldChapter", p =>
            {
                p.gridTrans = LaunchScene.Child(p.gameObject, "Grid").AddComponent<UIGrid>().transform;
                UIWorldChapterItemController chapter = Panel<UIWorldChapterItemController>("WorldChapterItem", c => c.textures = new Texture[10]);
                chapter.chapterName.text = "Chapter #";
                chapter.lockedText.text = "Pass chapter # first";
                LaunchScene.Child(chapter.gameObject, "Button").AddComponent<WorldSwitchChapterDelegate>().uiRootCtrl = chapter;
                p.worldChapterItem = chapter.gameObject;
            });
        }

        /// <summary>The Global bundle's team panels: UICombatPrepare with its hero slots and buttons, and the
        /// team skill cards of UICombatPrepareSkill.</summary>
        internal static void PreparePanels()
        {
            // One UIHero prefab serves as the role of both the prepare slot and the skill card.
            UIHeroController role = Panel<UIHeroController>("UIHero");
            UICombatPrepareItemController slot = Panel<UICombatPrepareItemController>("CombatPrepareItem", p => p.roleRoot = role.gameObject);
            for (int i = 1; i <= 5; i++)
                LaunchScene.Child(slot.starRoot.gameObject, "xing-" + i);
            UICombatPrepareController prepare = Panel<UICombatPrepareController>("UICombatPrepare", p => p.itemPrefab = slot.gameObject);
            // The prepare panel's view camera is moved to x 100000.
            prepare.viewCamera.transform.position = new Vector3(100000, 0, 0);
            LaunchScene.Child(prepare.gameObject, "Skill").AddComponent<PassiveSkillSelectDelegate>();
            LaunchScene.Child(prepare.gameObject, "Start").AddComponent<ToBattleDelegate>().uiRootCtrl = prepare;

            // The skill card is built by hand, with a stars child holding 1 to 5 and sijiao, and
            // then filled.
            UICombatPrepareSkillItemController card = Player.Asset("CombatPrepareSkillItem").AddComponent<UICombatPrepareSkillItemController>();
            card.rolePrefab = role.gameObject;
            card.stars = LaunchScene.Child(card.gameObject, "stars").transform;
            for (int i = 1; i <= 5; i++)
                LaunchScene.Child(card.stars.gameObject, i.ToString());
            LaunchScene.Child(card.stars.gameObject, "sijiao").AddComponent<UISprite>();
            Fill(card);
            LaunchScene.Child(card.gameObject, "Pick").AddComponent<CombatPrepareSkillItemDelegate>().uiRootCtrl = card;
            Panel<UICombatPrepareSkillController>("UICombatPrepareSkill", p => p.skillItem = card.gameObject).cameraTrans.position = new Vector3(100000, 0, 0);
        }

        /// <summary>The battle scene prefab name (Battle-World, Battle-Sky, Battle-King, Battle-PVP) holding the
        /// controller T of battleType: cameras, team anchors (three jobs, five places each), the hero and
        /// monster prefabs, the boss road, chests and bubbles, the UIBattle panel of the Battle bundle, and on
        /// the scene's processor the win and loss actions (BattleFinishAction for the sky's). Reused by the arena
        /// and king areas.</summary>
        internal static T BattleScene<T>(string name, BattleType type) where T : BattleController
        {
            // The scene root gets the controller T, set to the given battle type.
            GameObject root = ScenePrefab(name);
            T battle = root.AddComponent<T>();
            battle.battleType = type;
            battle.cameraObject = SceneCamera<BattleCameraController>(root, "Camera").gameObject;
            battle.cameraTrans = battle.cameraObject.transform;
            battle.bkCameraObject = SceneCamera<BattleCameraController>(root, "BKCamera").gameObject;
            battle.cameraAnim = battle.cameraObject.AddComponent<Animator>();
            battle.myAudioSource = root.AddComponent<AudioSource>();
            battle.teamAnchors = new Transform[3];
            // Three job anchors, Team1 to Team3, each with places 1 to 5 at (100·i, 100·job):
            // place 2 of job 1 sits at (200, 100).
            for (int job = 0; job < 3; job++)
            {
                battle.teamAnchors[job] = LaunchScene.Child(root, "Team" + (job + 1)).transform;
                for (int i = 1; i <= 5; i++)
                    LaunchScene.Child(battle.teamAnchors[job].gameObject, i.ToString()).transform.position = new Vector3(100 * i, 100 * job, 0);
            }
            BattleHeroController hero = Panel<BattleHeroController>("BattleHero", r =>
            {
                r.singBar = Fill(LaunchScene.Child(r.gameObject, "SingBar").AddComponent<AutoProgressBarController>());
                r.roleEffects = Player.Asset("SkillPrepare");
                GameObject glow = LaunchScene.Child(r.roleEffects, "xiaoguo1");
                LaunchScene.Child(glow, "guang1").AddComponent<tk2dSprite>();
                LaunchScene.Child(glow, "lizi1").AddComponent<ParticleSystem>();
            });
            BattleMonsterController monster = Panel<BattleMonsterController>("BattleMonster", m =>
            {
                m.meleeAttackPosList = new List<Transform>();
                m.remoteAttackPosList = new List<Transform>();
                // Five melee and five remote attack positions for the monster.
                for (int i = 0; i < 5; i++)
                {
                    m.meleeAttackPosList.Add(LaunchScene.Child(m.gameObject, "Melee" + i).transform);
                    m.remoteAttackPosList.Add(LaunchScene.Child(m.gameObject, "Remote" + i).transform);
                }
            });
            foreach (ReloadableController r in new ReloadableController[] { hero, monster })
                r.distanceX = r.distanceY = r.cacheX = r.cacheY = 100000;
            battle.roleRoot = hero.gameObject;
            LaunchScene.Child(Panel<UIHeroController>("UIRoleRoot").gameObject, "cameraAnchor");
            battle.enemyRoot = monster.gameObject;
            // Only PVE battles get the boss road, the chests and the flash-appear effect; the road
            // points sit at x 800, 600 and 400.
            BattlePVEController pve = battle as BattlePVEController;
            if (pve != null)
            {
                pve.roadPointRoot = LaunchScene.Child(root, "Road").transform;
                for (int i = 0; i < 3; i++)
                    LaunchScene.Child(pve.roadPointRoot.gameObject, i.ToString()).transform.position = new Vector3(800 - 200 * i, 0, 0);
                pve.chestPrefab = Player.Asset("BattleChest");
                pve.chestPrefab.AddComponent<tk2dSprite>();
                Fill(pve.chestPrefab.AddComponent<BattleChestController>());
                pve.flashAppearPrefab = Panel<SkillEffectController>("FlashAppear").gameObject;
            }
            battle.skillLight = Panel<SkillEffectController>("SkillLight").gameObject;
            battle.bubblePrefab = Player.Asset("Bubble");
            battle.bubblePrefab.AddComponent<tk2dSprite>();
            battle.bubbleAnchor = LaunchScene.Child(root, "BubbleAnchor").transform;
            battle.bubbleAnchor.gameObject.AddComponent<BoxCollider>();
            Fill(battle.bubblePrefab.AddComponent<BubbleController>());
            Fill(battle);
            Player.Asset("TimingCallBackAction").AddComponent<TimingCallBackAction>();
            Panel<EffectTitleController>("EffectTitle");
            // A sky battle ends both ways through BattleFinishAction; the other types use
            // CombatSuccessedAction and CombatFailedAction.
            if (type == BattleType.BT_PVE_SKY)
                foreach (string key in new[] { "Game.CombatSuccessed", "Game.CombatFailed" })
                    Host.AddAction<BattleFinishAction>(root, key);
            else
            {
                Host.AddAction<CombatSuccessedAction>(root, "Game.CombatSuccessed");
                Host.AddAction<CombatFailedAction>(root, "Game.CombatFailed");
            }
            Host.AddAction<PopUIAction>(root, "Game.PopUI");
            // UIHero rows serve as avatars for the hero items of the success panel.
            UIHeroController row = Panel<UIHeroController>("UIHero");
            Panel<UICombatSuccessController>("UICombatSuccess", p =>
            {
                p.awardItemPrefab = Panel<UIAwardItemController>("AwardItem").gameObject;
                p.heroItemPrefab = Panel<UICombatSuccessHeroItemController>("CombatSuccessHeroItem", i => i.avatorPrefab = row.gameObject).gameObject;
                p.awardAnchor = LaunchScene.Child(p.gameObject, "Awards").AddComponent<UIGrid>().transform;
                p.teamAnchor = LaunchScene.Child(p.gameObject, "Team").AddComponent<UIGrid>().transform;
                p.viewCameraTrans = LaunchScene.Child(p.gameObject, "Camera").transform;
                p.viewCameraTrans.position = new Vector3(100000, 0, 0);
                LaunchScene.Child(p.gameObject, "Back").AddComponent<BattleToWorldDelegate>();
            });
            // The pause panel gets monster skill sprites 1 to 3 and its Continue and Run buttons.
            UIBattleBossController pausePanel = Panel<UIBattleBossController>("UIBattleBoss");
            for (int i = 1; i <= 3; i++)
                LaunchScene.Child(pausePanel.skillRoot.gameObject, i.ToString()).AddComponent<UISprite>();
            LaunchScene.Child(pausePanel.gameObject, "Continue").AddComponent<ContinueBattleDelegate>().uiRoot = pausePanel.gameObject;
            LaunchScene.Child(pausePanel.gameObject, "Run").AddComponent<RunToWorldDelegate>().uiRoot = pausePanel.gameObject;
            LaunchScene.Child(Panel<UICombatLoseController>("UICombatLose").gameObject, "Back").AddComponent<LoseToWorldDelegate>();

            // One skill item prefab is shared by the three job skill panels Skill-1 to Skill-3,
            // assigned in the order warrior, wizard, priest.
            UIBattleController ui = Panel<UIBattleController>("UIBattle", p =>
            {
                UIBattleSkillItemController item = Player.Asset("BattleSkillItem").AddComponent<UIBattleSkillItemController>();
                item.gameObject.AddComponent<UISprite>();
                item.gameObject.AddComponent<BoxCollider>();
                item.gameObject.AddComponent<UIButton>();
                item.gameObject.AddComponent<FireSkillDelegate>();
                item.num1 = Number(item.gameObject);
                item.num2 = Number(item.gameObject);
                item.splash = Fill(LaunchScene.Child(item.gameObject, "Splash").AddComponent<SkillSplashController>());
                Fill(item);
                GameObject[] skills = new GameObject[3];
                for (int job = 1; job <= 3; job++)
                {
                    UIBattleSkillController skill = LaunchScene.Child(p.gameObject, "Skill-" + job).AddComponent<UIBattleSkillController>();
                    skill.skillItem = item.gameObject;
                    skill.curSkillNum1 = Number(skill.gameObject);
                    skill.curSkillNum2 = Number(skill.gameObject);
                    skill.maxSkillNum1 = Number(skill.gameObject);
                    skill.maxSkillNum2 = Number(skill.gameObject);
                    Fill(skill);
                    foreach (string bar in new[] { "Background", "Foreground" })
                        LaunchScene.Child(skill.progressBar, bar).AddComponent<UISprite>();
                    skill.progressBar.AddComponent<UISlider>();
                    skills[job - 1] = skill.gameObject;
                }
                p.warriorSkill = skills[0];
                p.wizardSkill = skills[1];
                p.priestSkill = skills[2];
                p.skillRootAnchor1 = LaunchScene.Child(p.gameObject, "MonsterSkill").transform;
                p.skillRootAnchor2 = LaunchScene.Child(p.gameObject, "MonsterSkill2").transform;
                p.skillRootAnchor3 = LaunchScene.Child(p.gameObject, "MonsterSkill3").transform;
                foreach (Transform anchor in new[] { p.skillRootAnchor1, p.skillRootAnchor2, p.skillRootAnchor3 })
                    LaunchScene.Child(anchor.gameObject, "Progress Bar").AddComponent<UISlider>();
                LaunchScene.Child(p.skillRootAnchor1.gameObject, "skillICON").AddComponent<UISprite>();
                LaunchScene.Child(p.skillRootAnchor1.gameObject, "mingzi").AddComponent<UILabel>();
                LaunchScene.Child(p.skillRootAnchor1.gameObject, "shijian").AddComponent<UILabel>();
            });
            LaunchScene.Child(ui.ready, "Start").AddComponent<StartBattleDelegate>().uiroot = ui.gameObject;
            // Five buff icon slots for each hero row and nine for the monster's debuffs.
            foreach (Transform icons in new[] { ui.heroBuffIcons[0], ui.heroBuffIcons[1], ui.heroBuffIcons[2], ui.monsterDebuff })
                for (int i = 1; i <= (icons == ui.monsterDebuff ? 9 : 5); i++)
                    LaunchScene.Child(icons.gameObject, i.ToString()).AddComponent<UISprite>();
            // The Pause and Auto buttons of the battle panel.
            LaunchScene.Child(ui.gameObject, "Pause").AddComponent<PauseGameDelegate>().uiRoot = ui.gameObject;
            Fill(LaunchScene.Child(ui.gameObject, "Auto").AddComponent<AutoBattleDelegate>());
            return battle;
        }

        /// <summary>
        /// Adds a Digit child with a sprite and returns its UINumerController.
        /// </summary>
        static UINumerController Number(GameObject parent)
        {
            GameObject digit = LaunchScene.Child(parent, "Digit");
            digit.AddComponent<UISprite>();
            return digit.AddComponent<UINumerController>();
        }

        // ---- Scenes and panels as Unity and their prefabs hold them: reused by the other battle areas.

        /// <summary>The component of type T in the current scene.</summary>
        internal static T Scene<T>() where T : Component
        {
            // Searches under the object named Scene, so it finds the controllers of the loaded
            // scene, or null when there is none of type T.
            return GameObject.Find("Scene").GetComponentInChildren<T>();
        }

        /// <summary>Switches scene through "Game.SwitchScene" as the game does, and runs frames until it stands.</summary>
        internal static void SwitchScene(Host h, string sceneName)
        {
            // Raises Game.SwitchScene on the application object, with sceneName as its parameter.
            GameEvent e = LuaUtil.createGameEvent("Game.SwitchScene");
            e.Param.Add("sceneName", sceneName);
            EventManager.Instance.pushEvent(e, FennoDexApplication.Instance.gameObject);
            // The expected current_scene is the bundle name: Battle-World gives Battle, World
            // stays World.
            string bundle = sceneName.Split('-')[0];
            Assert.True(h.RunUntil(() => bundle.Equals(FennoDexApplication.Instance.Variables["current_scene"]) && !ReplaceSceneAction.isSwitching), string.Join("\n", Player.Exceptions));
            // Three more steps let the new scene settle before exceptions are checked.
            h.RunUntil(() => false, 3);
            NoExceptions();
        }

        internal static void NoExceptions()
        {
            // Fails with every recorded exception, joined by newlines, as the message.
            Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
        }

        /// <summary>A scene prefab (bundle name before the '-') with its action processor, and the UI root camera
        /// that scene controllers look up.</summary>
        internal static GameObject ScenePrefab(string name)
        {
            GameObject root = Player.Asset(name);
            root.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            // The UI root camera is created once, by the first scene prefab built.
            if (GameObject.Find("UIRoot/Camera") == null)
                LaunchScene.Child(new GameObject("UIRoot"), "Camera").AddComponent<Camera>();
            return root;
        }

        /// <summary>A scene camera: Unity's camera, tk2d's, and the game's controller of type T.</summary>
        internal static T SceneCamera<T>(GameObject root, string name) where T : Component
        {
            // Builds the camera child with Unity's camera, tk2d's camera and T, and returns T.
            GameObject camera = LaunchScene.Child(root, name);
            camera.AddComponent<Camera>();
            camera.AddComponent<tk2dCamera>();
            return camera.AddComponent<T>();
        }

        /// <summary>The Global bundle's MainUI, which the Home scene places and the world and sky scenes hide.</summary>
        internal static UIMainController MainUI()
        {
            UIMainController main = Panel<UIMainController>("MainUI");
            // The power root's labels and bar, the friend button, the icon's collider and VIP
            // level children 0 to 15.
            foreach (string name in new[] { "zuida", "xianyou" })
                LaunchScene.Child(main.powerRoot.gameObject, name).AddComponent<UILabel>();
            LaunchScene.Child(main.powerRoot.gameObject, "Progress Bar").AddComponent<UISlider>();
            LaunchScene.Child(main.friendRightBottom, "Background").AddComponent<UISprite>();
            main.friendRightBottom.AddComponent<UIButton>();
            main.icon.AddComponent<BoxCollider>();
            for (int i = 0; i <= 15; i++)
                LaunchScene.Child(main.vipLevelParent.gameObject, i.ToString());
            Player.Asset("UIKingdomRoot").AddComponent<UIKingdomController>();
            Host.RoleAvatorPrefab("KINGMan");
            // A Cache object is created when none exists yet.
            if (GameObject.Find("Cache") == null) new GameObject("Cache");
            return main;
        }

        /// <summary>A panel's prefab: its controller, with what set gives it, filled, and the action processor its events go to.</summary>
        internal static T Panel<T>(string name, Action<T> set = null) where T : Component
        {
            // set runs before Fill, so arrays and lists it assigns are kept; Fill fills only what
            // is still null or empty.
            GameObject prefab = Player.Asset(name);
            prefab.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            T panel = prefab.AddComponent<T>();
            if (set != null) set(panel);
            return Fill(panel);
        }

        /// <summary>The level item at the anchor of level index idx.</summary>
        static WorldLevelItemController LevelItem(WorldController world, int idx)
        {
            // Anchors are named by index, 1 to 3 as WorldScene builds them.
            return world.levelAnchor.Find(idx.ToString()).GetComponentInChildren<WorldLevelItemController>();
        }

        /// <summary>Host.Wire, and each empty public array of widgets (GameObject, Transform, NGUI and tk2d
        /// components) gets three, and a public list none, as a prefab's inspector holds them.</summary>
        internal static T Fill<T>(T c) where T : Component
        {
            // Only public instance fields are visited.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // A null List<> field gets a new empty list of its own type.
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                // GetElementType gives null for non-arrays, but the IsArray test short-circuits
                // before t is used.
                Type t = f.FieldType.GetElementType();
                // Skipped are non-arrays, arrays of neither Component nor GameObject, arrays of
                // the game's own types (the assembly of WorldController) and arrays that already
                // hold items.
                if (!f.FieldType.IsArray || !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject) || t.Assembly == typeof(WorldController).Assembly
                    || f.GetValue(c) != null && ((Array)f.GetValue(c)).Length > 0)
                    continue;
                // Three children named after the field plus an index, so toggles gives toggles0 to
                // toggles2; each is stored as is for GameObject, as its transform for Transform,
                // or gets the element component added.
                Array items = Array.CreateInstance(t, 3);
                for (int i = 0; i < 3; i++)
                {
                    GameObject child = LaunchScene.Child(c.gameObject, f.Name + i);
                    items.SetValue(t == typeof(GameObject) ? child : t == typeof(Transform) ? child.transform : (object)child.AddComponent(t), i);
                }
                f.SetValue(c, items);
            }
            return Host.Wire(c);
        }
    }
}
