/*
 * Tests the king feature end to end through a scripted host. Each test builds the player's state
 * with AtHome, InKing or Equipped, then drives the delegates a tap would reach. It answers every
 * outgoing message through h.Server.Responder and checks labels, shared application variables and
 * the messages that were sent. The helpers at the bottom register the prefabs the panels load
 * (KingScene, ProfilePanels, Equipped) and replay common journeys (Inspect, Profile, KingBattle).
 * A responder must be set before the click that sends its message, and Received is cleared between
 * steps so that Single and Sent see only the next request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.message.thrift.city;
using com.message.thrift.battle;
using com.message.thrift.login;
using com.model.thrift.game;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static Game.Tests.ArenaTests;

namespace Game.Tests
{
    /// <summary>The king competition, the king's profile, equipment, skills and ranking, and the warning prompts.</summary>
    public class KingTests
    {
        /// <summary>
        /// Entering with three known rivals hides the main UI and hangs the scene UI under
        /// uiMainAttach. The rivals keep their given order (Ka, Kb, Kc), with difficulty keys
        /// level1..level3 and awards 100, 200 and 300 by slot. The attempt count comes from
        /// King()'s three, and the currency comes from AtHome's KingdomRes of 40.
        /// </summary>
        [Fact]
        public void TheKingSceneShowsTheAttemptsTheCurrencyAndTheKnownRivals()
        {
            using (Host h = InKing(e => { }, Rivals()))
            {
                KingSceneController scene = BattleTests.Scene<KingSceneController>();
                UIKingSceneController ui = UIKingSceneController.Instance;
                Assert.False(UIMainController.Instance.gameObject.activeSelf);
                Assert.Same(UIManager.Instance.uiMainAttach, ui.transform.parent);
                Assert.Equal(new[] { "3 attempts left", "40" }, new[] { ui.times.text, ui.kingRes.text });
                Assert.Equal(new[] { "Ka", "Kb", "Kc" }, ui.uiEnemyList.ConvertAll(x => x.kingName.text));
                Assert.Equal(new[] { "ui.kings.level1", "ui.kings.level2", "ui.kings.level3" }, ui.uiEnemyList.ConvertAll(x => x.diffL.text));
                Assert.Equal(new[] { "100", "200", "300" }, ui.uiEnemyList.ConvertAll(x => x.award.text));
                Assert.IsType<RenderTexture>(ui.uiEnemyList[0].head.mainTexture);
                Assert.Equal(new Vector3(568, 320, 0), scene.cameraTrans.localPosition);
                NoExceptions();

                // isKing is set first so the test can check that the back-home button removes it
                // again on the way out.
                FennoDexApplication.Instance.Variables["isKing"] = true;
                Button<KingBackHomeDelegate>(ui.gameObject).onClick(null);
                Until(h, () => "Home".Equals(Var("current_scene")) && !ReplaceSceneAction.isSwitching);
                // Two more frames run so that the old scene's objects are destroyed; Unity's
                // overloaded equality then makes the destroyed ui compare equal to null.
                h.RunUntil(() => false, 2);
                Assert.True(ui == null);
                Assert.Null(Var("isKing"));
                NoExceptions();
            }
        }

        /// <summary>
        /// The PopUIDelegate found on the scene UI is pointed at the rules prefab, so the rules
        /// open through the same pop-up event as a button. They list rule1..rule6, each followed by
        /// a newline. exchange() then opens the shop prefab UIShop-2 with "King" handed over as
        /// transData.
        /// </summary>
        [Fact]
        public void TheRulesListTheirSixLinesAndTheShopOpensWithTheKingsCurrency()
        {
            using (Host h = InKing())
            {
                // Both prefabs are registered before any click so that the pop-up can load them by
                // name.
                Host.Prefab<UIKingRuleController>("UIKingguize");
                Host.Prefab<UIController>("UIShop-2");
                PopUIDelegate rules = Button<PopUIDelegate>(UIKingSceneController.Instance.gameObject);
                rules.bundleName = "KingScene";
                rules.uiName = "UIKingguize";
                rules.onClick(null);
                Assert.Equal(string.Concat(Enumerable.Range(1, 6).Select(i => "ui.King.rule" + i + "\n")), Host.Top<UIKingRuleController>().content.text);
                UIManager.Instance.popUI();

                UIKingSceneController.Instance.exchange();
                Until(h, () => Host.Top<UIController>() != null);
                Assert.Equal("UIShop-2", Host.Top<UIController>().name);
                Assert.Equal("King", Host.Top<UIController>().transData);
                NoExceptions();
            }
        }

        /// <summary>
        /// The matching reply sends the rivals out of order: Kc 3000, Ka 1000, Kb 2000. They are
        /// stored and shown sorted by KingFighting ascending, as ka, kb, kc. The reply's VIP map
        /// and the own kingdom with 2 attempts replace the stored variables. While matching runs,
        /// the restart button shows, the state is "wait" and a countdown starts at 01:30.
        /// </summary>
        [Fact]
        public void MatchingShowsTheRivalsWeakestFirstWaitsAndStartsAgainOrWarnsThatNoneWasFound()
        {
            using (Host h = InKing())
            {
                UIKingSceneController ui = UIKingSceneController.Instance;
                h.Server.Responder = m =>
                {
                    MKingdomOperation op = (MKingdomOperation)m;
                    op.ResKingdom = King(e => { e.KingCompetitionNum = 2; e.Mark = 1; });
                    op.ResEnemyKings = new List<DKingdom> { Enemy("kc", "Kc", 3000), Enemy("ka", "Ka", 1000), Enemy("kb", "Kb", 2000) };
                    op.ResVipLvList = new Dictionary<string, int> { { "kb", 4 } };
                    return op;
                };
                KingMatchingDelegate match = ui.GetComponentInChildren<KingMatchingDelegate>();
                match.onClick(null);
                Until(h, () => ui.matching);

                MKingdomOperation sent = Single<MKingdomOperation>(h);
                // The matching request carries OpType COMPETITION_MATCHING and MatchingType "1" as
                // a string, not a number.
                Assert.Equal(new object[] { MKingdomOperationConstants.COMPETITION_MATCHING, "1" }, new object[] { sent.OpType, sent.MatchingType });
                Assert.Equal(new[] { "ka", "kb", "kc" }, ((List<DKingdom>)Var("RandEnemyKings")).ConvertAll(k => k.Id_I));
                Assert.Equal(4, ((Dictionary<string, int>)Var("RandEnemyVips"))["kb"]);
                Assert.Equal(2, ((DKingdom)Var("DKingdom")).KingCompetitionNum);
                Assert.Equal(new[] { "Ka", "Kb", "Kc" }, ui.uiEnemyList.ConvertAll(x => x.kingName.text));
                Assert.True(ui.reStar.activeSelf);
                Assert.False(ui.star.activeSelf);
                Assert.Equal("wait", ui.curState);
                Assert.Equal("01:30", ui.timeL.text);
                Assert.True(ui.animator.GetCurrentAnimatorStateInfo(0).IsName("king-2Animation"));
                // The "overBack" animation event leaves the animator in king-2Animation; only
                // "over" moves it on to king-3Animation.
                ui.animator.GetComponent<AnimationEventListener>().callback("overBack");
                Assert.True(ui.animator.GetCurrentAnimatorStateInfo(0).IsName("king-2Animation"));
                ui.animator.GetComponent<AnimationEventListener>().callback("over");
                Assert.True(ui.animator.GetCurrentAnimatorStateInfo(0).IsName("king-3Animation"));

                // After 60 frames the countdown has dropped from 01:30 to 01:28. Matching then
                // ends by itself, the start button returns and the state becomes "star".
                h.RunUntil(() => false, 60);
                Assert.Equal("01:28", ui.timeL.text);
                Until(h, () => !ui.matching);
                Assert.True(ui.star.activeSelf);
                Assert.False(ui.reStar.activeSelf);
                Assert.Equal("star", ui.curState);

                // The echoed reply carries no rivals, so the next match warns with
                // "ui.matching.field". The three rivals already stored stay as they were.
                h.Server.Responder = m => m;
                match.onClick(null);
                Until(h, () => Host.Dialog() != null);
                Assert.Equal("ui.matching.field", Host.Dialog());
                Assert.Equal(3, ((List<DKingdom>)Var("RandEnemyKings")).Count);
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.Null(Host.Top<ConfirmDialogue>());
                NoExceptions();
            }
        }

        /// <summary>
        /// Tapping slot 1 turns off the effect of every slot while the info is open, and popping
        /// the info turns them all back on. The info stores the rival as EnemyKingdom and the
        /// 1-based slot as KingBattleDifficulty, so slot index 1 gives 2. The labels show fighting
        /// 2000, "LV.4 Kb" and the first four KingBattleProperty values, with 120.6 rounded to 121.
        /// </summary>
        [Fact]
        public void ARivalKingShowsItsStatsVipKingAndSkillsAndTheCountdownWhileTheOwnFightWaits()
        {
            using (Host h = InKing(null, Rivals()))
            {
                UIKingSceneController ui = UIKingSceneController.Instance;
                ui.uiEnemyList[1].GetComponentInChildren<OpenEnemyKingInfoDelegate>().onClick(null);
                Assert.All(ui.uiEnemyList, x => Assert.False(x.effect.activeSelf));
                Until(h, () => Host.Top<UIKingEnemyInfo>() != null);
                UIKingEnemyInfo info = Host.Top<UIKingEnemyInfo>();
                Assert.Equal("kb", info.enemy.Id_I);
                Assert.Same(info.enemy, Var("EnemyKingdom"));
                Assert.Equal(2, Var("KingBattleDifficulty"));
                Assert.Equal(new[] { "2000", "LV.4 Kb", "121", "30", "900", "50" }, new[] { info.fighting.text, info.name.text }.Concat(info.kingBattleProperty.Select(l => l.text)));
                // InKing gives every rival VIP 3. A one-digit level fills sprite "1" with
                // vipshuzi-3 and hides digit "2".
                Assert.Equal("vipshuzi-3", info.vipTrans.Find("1").GetComponent<UISprite>().spriteName);
                Assert.False(info.vipTrans.Find("2").gameObject.activeSelf);
                Assert.Equal("kb", info.kingAnchor.GetChild(0).GetComponent<UIKingdomController>().data.Id_I);
                UIKingDetailSkillIconController[] skills = info.skillAnchor.GetComponentsInChildren<UIKingDetailSkillIconController>();
                // The first two icons match the kind-7 spec skills, skill-p1 and skill-p3. The
                // third, skill-icon-1, is the sprite the skill choice test shows for skill-m1, the
                // rival's first own skill. The fourth icon has its enemy object shown.
                Assert.Equal(new[] { "skill-p1-icon", "skill-p3-icon", "skill-icon-1" }, skills.Take(3).Select(x => x.uiSkillIcon.spriteName));
                Assert.True(skills[3].enemy.activeSelf);
                // With no KingCompetitionTime pending, the fight button [0] is shown and the
                // countdown button [1] stays hidden.
                Assert.True(info.KingCompetitionButton[0].gameObject.activeSelf);
                Assert.False(info.KingCompetitionButton[1].gameObject.activeSelf);
                UIManager.Instance.popUI();
                Assert.All(ui.uiEnemyList, x => Assert.True(x.effect.activeSelf));

                DKingdom own = (DKingdom)Var("DKingdom");
                // Setting the time 65500 ahead of the global time switches the info to waiting.
                // The timing action writes 00:01:05 on button [1] (65.5 seconds, with the half
                // second dropped) and hides the fight button.
                own.KingCompetitionTime = FennoDexApplication.Instance.getGlobalTime() + 65500;
                ui.uiEnemyList[0].GetComponentInChildren<OpenEnemyKingInfoDelegate>().onClick(null);
                Until(h, () => Host.Top<UIKingEnemyInfo>() != null);
                info = Host.Top<UIKingEnemyInfo>();
                KingFightTimingAction timing = info.GetComponent<KingFightTimingAction>();
                Until(h, () => timing.text.text == "00:01:05");
                Assert.False(info.KingCompetitionButton[0].gameObject.activeSelf);
                Assert.True(info.KingCompetitionButton[1].gameObject.activeSelf);
                // Moving the time one unit into the past brings the fight button back without
                // reopening the panel. This shows the action keeps following the stored time while
                // the info is open.
                own.KingCompetitionTime = FennoDexApplication.Instance.getGlobalTime() - 1;
                Until(h, () => info.KingCompetitionButton[0].gameObject.activeSelf);
                Assert.False(info.KingCompetitionButton[1].gameObject.activeSelf);
                NoExceptions();
            }
        }

        /// <summary>
        /// After a rival's info has been built, the own profile still marks only the first two
        /// skill points as held, so the rival's skill-m1 does not carry over. The kind-7 spec also
        /// keeps its SkillIdList of two skills and two "null" entries.
        /// </summary>
        [Fact]
        public void ARivalsSkillsStayItsOwnAndTheKingsProfileShowsOnlyTheKingsOfTheSameKind()
        {
            using (Host h = InKing(null, Rivals()))
            {
                Inspect(h, 1);
                UIManager.Instance.popUI();
                UIKingDetailSkillIconController[] skills = Profile(h).skillGrid.GetComponentsInChildren<UIKingDetailSkillIconController>();
                Assert.Equal(new[] { true, true, false, false }, skills.Select(x => x.have.activeSelf));
                Assert.Equal(new[] { "skill-p1", "skill-p3", "null", "null" }, FennoDexApplication.getSpecItem<com.model.bean.game.spec.IKingdom>("kingdom-7").SkillIdList);
                NoExceptions();
            }
        }

        /// <summary>
        /// With KingCompetitionNum at 0, the fight button warns "ui.challent.num", the info stays
        /// on top and no KingTeam is stored. With 3 attempts the prepare opens.
        /// </summary>
        [Fact]
        public void ARivalIsFoughtOnlyWithAttemptsLeftAndThePrepareShowsTheKingTeamAndPicksOne()
        {
            using (Host h = InKing(e =>
            {
                e.Kingdom.KingCompetitionNum = 0;
                e.PlayerProfile.KingBattleTeam = new List<string> { "h1", "h9", "h3" };
            }, Rivals()))
            {
                UIKingEnemyInfo info = Inspect(h, 1);
                info.GetComponentInChildren<ToKingCombatPrepareDelegate>().SendMessage("onClick", null);
                Assert.Equal("ui.challent.num", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.Same(info, Host.Top<UIKingEnemyInfo>());
                Assert.Null(Var("KingTeam"));

                ((DKingdom)Var("DKingdom")).KingCompetitionNum = 3;
                info.GetComponentInChildren<ToKingCombatPrepareDelegate>().SendMessage("onClick", null);
                Until(h, () => Host.Top<UICombatPrepareController>() != null);
                // KingTeam is built from the rival's KingFightTeam (h2, h9, h1) and team from the
                // player's KingBattleTeam (h1, h9, h3). Both are keyed by list index, and the h9
                // entry at index 1 gets no key.
                Assert.Equal(new Dictionary<string, string> { { "0", "h2" }, { "2", "h1" } }, Var("KingTeam"));
                UICombatPrepareController prepare = Host.Top<UICombatPrepareController>();
                Assert.Equal(BattleType.BT_PVE_KING, prepare.battleType);
                Assert.Equal(10, prepare.gridTrans.childCount);
                Assert.Equal(new Dictionary<string, string> { { "0", "h1" }, { "2", "h3" } }, Var("team"));
                NoExceptions();
                // The fight force label reads 1200 under the caption key ui.king.fightForce. The
                // odds labels split 50/0/50 across warrior, wizard and priest for the two heroes
                // placed.
                Assert.Equal("1200", prepare.fightForce.text);
                Assert.Equal("ui.king.fightForce", prepare.fightForce.transform.parent.GetComponent<UILabel>().text);
                Assert.Equal(new[] { "50%", "0%", "50%" }, new[] { prepare.warriorBubbleOdds.text, prepare.wizardBubbleOdds.text, prepare.preistBubbleOdds.text });

                // Battle buffs are written straight into the stored hero list, which changes how
                // the auto-allocate ranks the heroes. Two frames run before the click.
                List<DHero> heroes = (List<DHero>)Var("HeroList");
                heroes[3].BattleBuff[1] = 50;
                heroes[1].BattleBuff[0] = 30;
                heroes[4].BattleBuff[0] = 20;
                h.RunUntil(() => false, 2);
                prepare.GetComponentInChildren<KingAutoAllocateDelegate>().onClick(null);
                // The best defender leads; then the strongest of each job, round by round.
                Assert.Equal(new Dictionary<string, string> { { "0", "h4" }, { "1", "h5" }, { "2", "h2" }, { "3", "h3" }, { "4", "h1" } }, Var("team"));
                // The grid is rebuilt to match, and the chosen team's skill becomes skill-p1.
                Assert.Equal("h4", prepare.gridTrans.Find("0").GetComponent<UICombatPrepareItemController>().heroData.Id_I);
                Assert.Equal("skill-p1", Var("teamSkill"));
                NoExceptions();
            }
        }

        /// <summary>
        /// From Home, OpenKingCombatPreDelegate opens the king team prepare without setting isKing.
        /// The first host is disposed before InKing builds the second.
        /// </summary>
        [Fact]
        public void TheKingTeamPanelOpensFromTheKingSceneAndFromHome()
        {
            using (Host h = Host.InGame(null, home => LaunchScene.AddAction<PopUIAction>(home, home, "Game.PopUI")))
            {
                Host.Prefab<UIController>("UIKingCombatPrepare");
                Button<OpenKingCombatPreDelegate>(new GameObject("UIMain")).onClick(null);
                Until(h, () => Host.Top<UIController>() != null);
                Assert.Equal("UIKingCombatPrepare", Host.Top<UIController>().name);
                Assert.Null(Var("isKing"));
            }
            using (Host h = InKing())
            {
                Host.Prefab<UIController>("UIKingCombatPrepare");
                // From the king scene, its own delegate opens the same panel and sets isKing to
                // true.
                Button<OpenUIKingFromKingSceneCombatPrepareDelegate>(UIKingSceneController.Instance.gameObject).onClick(null);
                Until(h, () => Host.Top<UIController>() != null);
                Assert.Equal("UIKingCombatPrepare", Host.Top<UIController>().name);
                Assert.Equal(true, Var("isKing"));
                NoExceptions();
            }
        }

        /// <summary>
        /// KingBattle leaves the battle loaded in auto mode, with team h1 and h3 and rival kb as
        /// the only enemy. The rival's curBattle[2] of 900 comes from KingBattleProperty[2]. The
        /// limit label starts at 0M 4S, and 30 frames after the start button it reads 0M 2S, with
        /// the first fighter targeting the king.
        /// </summary>
        [Fact]
        public void TheKingBattleIsFoughtAgainstTheRivalKingAndWonWithTheRewardOfItsDifficulty()
        {
            using (Host h = InKing(null, Rivals()))
            {
                BattleKingPVPController battle = KingBattle(h);
                Assert.False(UIMainController.Instance.gameObject.activeSelf);
                Assert.True(battle.isAuto);
                Assert.Equal(new[] { "h1", "h3" }, battle.teamList.Select(x => x.data.Id_I));
                BattleKingController king = Assert.IsType<BattleKingController>(Assert.Single(battle.enemyList));
                Assert.Equal("kb", king.dKingdom.Id_I);
                Assert.Equal(900, king.curBattle[2]);
                Assert.Equal("Kb", battle.battleUIScript.monstername.text);
                Assert.IsType<RenderTexture>(battle.battleUIScript.kingHead.GetComponent<UITexture>().mainTexture);
                Assert.Equal("0M 4S", battle.battleUIScript.limitTiming.text);
                Assert.NotNull(battle.transform.Find("b-king"));
                Assert.Equal(2, battle.battleUIScript.gridTrans.GetComponentsInChildren<UIBattleSkillItemKingController>().Length);
                Assert.True(battle.battleUIScript.kingBattleQuitButton.activeSelf);

                battle.battleUIScript.GetComponentInChildren<StartBattleDelegate>().onClick(null);
                h.RunUntil(() => false, 30);
                NoExceptions();
                Assert.Same(king, battle.teamList[0].curTargetCtrl);
                Assert.Equal("0M 2S", battle.battleUIScript.limitTiming.text);

                // The reply to the win brings new rivals, Kd 5000 and Ke 4000. They are stored
                // weakest first, as ke then kd, just as in matching.
                h.Server.Responder = m =>
                {
                    MKingdomOperation op = (MKingdomOperation)m;
                    op.ResKingdom = King(k => { k.KingCompetitionNum = 2; k.Mark = 1; });
                    op.ResEnemyKings = new List<DKingdom> { Enemy("kd", "Kd", 5000), Enemy("ke", "Ke", 4000) };
                    op.ResVipLvList = new Dictionary<string, int>();
                    return op;
                };
                // A hit of -100000 ends the king. The success report carries kb and difficulty 2,
                // the slot's value stored when its info opened.
                king.beHit(battle.teamList[0], -100000, false, AttackType.NORMAL_ATTACK);
                Until(h, () => Host.Top<UIKingCombatSuccessController>() != null);
                NoExceptions();
                MKingdomOperation sent = Single<MKingdomOperation>(h);
                Assert.Equal(new object[] { MKingdomOperationConstants.COMPETITION_SUCCESS, "kb", 2 }, new object[] { sent.OpType, sent.EnemyId, sent.Difficulty });
                Assert.Equal(2, ((DKingdom)Var("DKingdom")).KingCompetitionNum);
                Assert.Equal(new[] { "ke", "kd" }, ((List<DKingdom>)Var("RandEnemyKings")).ConvertAll(k => k.Id_I));
                UIKingCombatSuccessController win = Host.Top<UIKingCombatSuccessController>();
                // The win panel shows the award 200, as on the second slot of the scene, and shows
                // the own kingdom k1 in its anchor.
                Assert.Equal("200", win.resLabel.text);
                Assert.Equal("k1", win.anchor.GetChild(0).GetComponent<UIKingdomController>().data.Id_I);

                // Going back to the world reloads KingScene, whose attempts label now reads the
                // reply's 2.
                win.GetComponentInChildren<BattleToWorldDelegate>().onClick(null);
                Until(h, () => "KingScene".Equals(Var("current_scene")) && !ReplaceSceneAction.isSwitching);
                h.RunUntil(() => false, 3);
                Assert.Null(Host.Top<UIKingCombatSuccessController>());
                Assert.Equal("2 attempts left", UIKingSceneController.Instance.times.text);
                NoExceptions();
            }
        }

        /// <summary>
        /// A win can also be reported straight from the info of slot 2 (kc) with
        /// EnterKingBattleDelegate. The info closes, and the reply's single attempt replaces the
        /// own kingdom.
        /// </summary>
        [Fact]
        public void AWinIsReportedFromTheRivalsInfoAndTheChallengeWinReloadsTheKingdoms()
        {
            using (Host h = InKing(null, Rivals()))
            {
                UIKingEnemyInfo info = Inspect(h, 2);
                h.Server.Responder = m =>
                {
                    MKingdomOperation op = (MKingdomOperation)m;
                    op.ResKingdom = King(k => { k.KingCompetitionNum = 1; k.Mark = 1; });
                    op.ResKingdomList = new List<DKingdom> { King(k => k.Mark = 2), Enemy("ka", "Ka", 1000) };
                    return op;
                };
                Button<EnterKingBattleDelegate>(info.gameObject).onClick(null);
                Until(h, () => Host.Top<UIKingEnemyInfo>() == null && !UIManager.waiting.isShow);
                MKingdomOperation sent = Single<MKingdomOperation>(h);
                Assert.Equal(new object[] { MKingdomOperationConstants.COMPETITION_SUCCESS, "kc", 1 }, new object[] { sent.OpType, sent.EnemyId, sent.Difficulty });
                Assert.Equal(1, ((DKingdom)Var("DKingdom")).KingCompetitionNum);

                // ChallentSuccessDelegate sends CHALLENGE_SUCCESS and stores the reply's list, k1
                // then ka, as KingdomList.
                Button<ChallentSuccessDelegate>(UIKingSceneController.Instance.gameObject).onClick(null);
                Until(h, () => Var("KingdomList") != null && !UIManager.waiting.isShow);
                Assert.Equal(MKingdomOperationConstants.CHALLENGE_SUCCESS, h.Sent<MKingdomOperation>().OpType);
                Assert.Equal("237a94d6-d63c-40bc-bd9d-7123cfcee9f6", h.Sent<MKingdomOperation>().EnemyId);
                Assert.Equal(new[] { "k1", "ka" }, ((List<DKingdom>)Var("KingdomList")).ConvertAll(k => k.Id_I));
                NoExceptions();
            }
        }

        /// <summary>
        /// Quitting first asks through the CommonConfirm-2 dialog. Cancel closes it, and three
        /// frames later nothing has been sent.
        /// </summary>
        [Fact]
        public void QuittingTheKingBattleAsksFirstThenReportsTheLossAndGoesBackToTheKingScene()
        {
            using (Host h = InKing(null, Rivals()))
            {
                BattleKingPVPController battle = KingBattle(h);
                battle.battleUIScript.GetComponentInChildren<StartBattleDelegate>().onClick(null);
                K0.QuitKingBattleDelegate quit = Button<K0.QuitKingBattleDelegate>(battle.battleUIScript.kingBattleQuitButton);
                quit.onClick(null);
                Assert.Equal("ui.Pvp.run ", Host.Dialog());
                Assert.Equal("CommonConfirm-2", Host.Top<ConfirmDialogue>().name);
                Host.Top<ConfirmDialogue>().onCancel();
                Assert.Null(Host.Top<ConfirmDialogue>());
                h.RunUntil(() => false, 3);
                Assert.Null(h.Sent<MKingdomOperation>());

                // Confirming sends COMPETITION_LOSE and returns to KingScene, which shows the
                // reply's 2 attempts. The only log exceptions accepted are those naming
                // 'BattleRoot'.
                h.Server.Responder = m => { ((MKingdomOperation)m).ResKingdom = King(k => { k.KingCompetitionNum = 2; k.Mark = 1; }); return m; };
                quit.onClick(null);
                Host.Top<ConfirmDialogue>().onConfirm();
                Until(h, () => "KingScene".Equals(Var("current_scene")) && !ReplaceSceneAction.isSwitching);
                h.RunUntil(() => false, 3);
                Assert.Equal(MKingdomOperationConstants.COMPETITION_LOSE, Single<MKingdomOperation>(h).OpType);
                Assert.Equal("2 attempts left", UIKingSceneController.Instance.times.text);
                Assert.All(Player.Exceptions, x => Assert.Contains("'BattleRoot'", x));
            }
        }

        /// <summary>
        /// Running from the rival in slot 0 sends RUN and closes its info. The label shows the
        /// reply's single attempt as "1 attempts left".
        /// </summary>
        [Fact]
        public void RunningFromARivalRefreshesTheAttemptsAndClosesItsInfo()
        {
            using (Host h = InKing(null, Rivals()))
            {
                UIKingEnemyInfo info = Inspect(h, 0);
                h.Server.Responder = m => { ((MKingdomOperation)m).ResKingdom = King(k => { k.KingCompetitionNum = 1; k.Mark = 1; }); return m; };
                Button<RunToKingSceneDelegate>(info.gameObject).onClick(null);
                Until(h, () => Host.Top<UIKingEnemyInfo>() == null && !UIManager.waiting.isShow);
                Assert.Equal(MKingdomOperationConstants.RUN, Single<MKingdomOperation>(h).OpType);
                Assert.Equal("1 attempts left", UIKingSceneController.Instance.times.text);
                NoExceptions();
            }
        }

        /// <summary>
        /// With VIP 7 and one buy left from AtHome, the confirm offers "1 of 3 buys left".
        /// Confirming sends BUY_CHALLENGE_NUM, and the reply sets 4 attempts and KingBuyTimes 0.
        /// </summary>
        [Fact]
        public void AttemptsAreBoughtWithDiamondsAfterTheConfirmAndThroughTheVipButton()
        {
            using (Host h = InKing())
            {
                UIKingSceneController ui = UIKingSceneController.Instance;
                h.Server.Responder = m =>
                {
                    MKingdomOperation op = (MKingdomOperation)m;
                    op.ResKingdom = King(k => { k.KingCompetitionNum = 4; k.Mark = 1; });
                    op.ResVip = new DVip { VipLevel = 7, KingBuyTimes = 0, Mark = 1 };
                    return op;
                };
                BuyKingChallentNumDelegate buy = Button<BuyKingChallentNumDelegate>(ui.gameObject);
                buy.onClick(null);
                Assert.Equal("Buy one more attempt? 1 of 3 buys left.", Host.Dialog());
                Assert.Equal("CommonConfirm-2", Host.Top<ConfirmDialogue>().name);
                Host.Top<ConfirmDialogue>().onConfirm();
                Until(h, () => !UIManager.waiting.isShow && h.Server.Received.Count > 0);
                Assert.Equal(MKingdomOperationConstants.BUY_CHALLENGE_NUM, Single<MKingdomOperation>(h).OpType);
                Assert.Equal("4 attempts left", ui.times.text);
                Assert.Equal(4, ((DKingdom)Var("DKingdom")).KingCompetitionNum);
                Assert.Equal(0, ((DVip)Var("DVip")).KingBuyTimes);

                // buyNum() takes the VIP route, BUY_KINGDOM, instead. Its reply sets the times
                // label to ChallengeNum 5 alone and sets the profile's diamonds, CurRes[1], to 0.
                h.Server.Responder = m =>
                {
                    MVipOperation vip = (MVipOperation)m;
                    vip.ResVipData = new DVip { VipLevel = 7, KingBuyTimes = 0, Mark = 2 };
                    vip.ResPlayerProfile = new DPlayerProfile { Id_I = "p1", NickName_K = "Hero", KingdomRes = 40, CurRes = new List<long> { 100, 0 }, Mark = 1 };
                    vip.ResKingdom = King(k => k.ChallengeNum = 5);
                    return vip;
                };
                ui.buyNum();
                Until(h, () => ui.times.text == "5");
                Assert.Equal(MVipOperationConstants.BUY_KINGDOM, h.Sent<MVipOperation>().OpType);
                Assert.Equal(0, ((DPlayerProfile)Var("DPlayerProfile")).CurRes[1]);
                NoExceptions();
            }
        }

        /// <summary>
        /// Buying checks diamonds before buys left. With 19 diamonds (CurRes[1]) the diamond
        /// warning shows, even though no buys remain. With 20 diamonds that check passes and
        /// "ui.King.notime" follows. Neither path sends a message.
        /// </summary>
        [Fact]
        public void BuyingAttemptsIsRefusedWithoutDiamondsOrBuysLeft()
        {
            using (Host h = InKing(e => { e.VipData.KingBuyTimes = 0; e.PlayerProfile.CurRes = new List<long> { 100, 19 }; }))
            {
                BuyKingChallentNumDelegate buy = Button<BuyKingChallentNumDelegate>(UIKingSceneController.Instance.gameObject);
                buy.onClick(null);
                Until(h, () => Host.Dialog() != null);
                Assert.Equal("ui.confirmDlg.error.diamond is not enough", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();

                ((DPlayerProfile)Var("DPlayerProfile")).CurRes[1] = 20;
                buy.onClick(null);
                Until(h, () => Host.Dialog() != null);
                Assert.Equal("ui.King.notime", Host.Dialog());
                h.RunUntil(() => false, 3);
                Assert.Null(h.Sent<MKingdomOperation>());
                NoExceptions();
            }
        }

        /// <summary>
        /// Opening the profile sends SORT. The reply replaces the own kingdom, so DungeonRanking 4
        /// becomes the 2 shown as myRank. top100 is stored ordered by DungeonRanking, so ka (1)
        /// comes before kb (3).
        /// </summary>
        [Fact]
        public void TheProfileShowsTheKingsVipLevelCountsEquipmentStatsAndSkills()
        {
            using (Host h = AtHome(e =>
            {
                e.Kingdom.DungeonRanking = 4;
                e.Kingdom.SkillList = new List<string> { "skill-a1", "null" };
                e.Kingdom.EquipList = new List<DEquip> { new DEquip { Id_I = "ek1", RefId = "equip-k1" }, new DEquip { Id_I = "eki", RefId = "equip-king" } };
            }))
            {
                h.Server.Responder = m =>
                {
                    MKingdomOperation op = (MKingdomOperation)m;
                    op.ResKingdom = King(k => { k.Mark = 1; k.DungeonRanking = 2; k.SkillList = new List<string> { "skill-a1", "null" }; k.EquipList = ((DKingdom)Var("DKingdom")).EquipList; });
                    op.ResKingdomList = new List<DKingdom> { Enemy("kb", "Kb", 0), Enemy("ka", "Ka", 0) };
                    op.ResKingdomList[0].DungeonRanking = 3;
                    op.ResKingdomList[1].DungeonRanking = 1;
                    return op;
                };
                Button<OpenKingInfoDelegate>(UIMainController.Instance.gameObject).onClick(null);
                Until(h, () => Host.Top<UIKingDetailController>() != null);
                Assert.Equal(MKingdomOperationConstants.SORT, Single<MKingdomOperation>(h).OpType);
                Assert.Equal(new[] { "ka", "kb" }, ((List<DKingdom>)Var("top100")).ConvertAll(k => k.Id_I));
                UIKingDetailController detail = Host.Top<UIKingDetailController>();
                Assert.Equal("vipshuzi-7", detail.vipNow.Find("1").GetComponent<UISprite>().spriteName);
                Assert.False(detail.vipNow.Find("2").gameObject.activeSelf);
                // CurExp 150 shows as 50 of 200, and the bar holds 50 / 200 = 0.25. VIP 7 fills
                // only digit sprite "1".
                Assert.Equal(new[] { "Hero", "1200", "3", "50", "200" }, new[] { detail.kingName.text, detail.kingFightForceLabel.text, detail.kingLevel.text, detail.curLevelExp.text, detail.needExp.text });
                Assert.Equal(0.25f, detail.kingExpBar.value);
                Assert.Equal(new[] { "0", "1", "3", "hero1", "0", "5", "2", "10" },
                    new[] { detail.dungeonNum.text, detail.buildingNum.text, detail.lvMax.text, detail.playerId.text, detail.bagHeroNum.text, detail.heroNum.text, detail.myRank.text, detail.fightHero.text });
                // ek1 shows its k1 sprite in the head slot and the wing shows e-king in the
                // second-hand anchor. The first-hand anchor stays empty because no piece for it is
                // worn.
                Assert.Equal("k1", detail.headEquipAnchor.GetComponentInChildren<UIKingEquipItemController>().uiEquipicon.spriteName);
                Assert.Equal("e-king", detail.secondHandEquipAnchor.GetComponentInChildren<UIKingEquipItemController>().uiEquipicon.spriteName);
                Assert.Equal(0, detail.firstHandEquipAnchor.childCount);
                Assert.Equal(new[] { "150", "20", "2300", "0" }, detail.battlePropretyLabels.Select(l => l.text));
                UIKingDetailSkillIconController[] skills = detail.skillGrid.GetComponentsInChildren<UIKingDetailSkillIconController>(true);
                // The learnt skill-a1 comes after the two kind skills. The fourth icon, for the
                // "null" entry, has its enemy object shown.
                Assert.Equal(new[] { "skill-p1-icon", "skill-p3-icon", "skill-a1-icon" }, skills.Take(3).Select(x => x.uiSkillIcon.spriteName));
                Assert.True(skills[3].enemy.activeSelf);
                Assert.Equal("k1", detail.avatorTrans1.GetComponentInChildren<UIKingdomController>().data.Id_I);
                // The avatar's RoleAvatorController is only checked after two frames. The gift
                // panel starts hidden.
                h.RunUntil(() => false, 2);
                Assert.NotNull(detail.avatorTrans1.GetComponentInChildren<RoleAvatorController>());
                Assert.False(detail.giftAnchor.GetChild(0).gameObject.activeSelf);
                NoExceptions();

                UIManager.Instance.popUI();
                Host.Prefab<UIController>("UIKingDetail-2");
                // With isFriend set, the same button opens the UIKingDetail-2 variant instead.
                UIMainController.Instance.isFriend = true;
                Button<OpenKingInfoDelegate>(UIMainController.Instance.gameObject).onClick(null);
                Until(h, () => Host.Top<UIController>() != null);
                Assert.Equal("UIKingDetail-2", Host.Top<UIController>().name);
                NoExceptions();
            }
        }

        /// <summary>
        /// OpenConvertGiftDelegate shows the gift child, whose rootCtrl is the profile. The typed
        /// code is sent as ConversionCodeId in a ConversionCode operation and answered with
        /// "ui.reward.sent".
        /// </summary>
        [Fact]
        public void TheGiftPanelTogglesAndSendsTheTypedCode()
        {
            using (Host h = AtHome())
            {
                UIKingDetailController detail = Profile(h);
                GameObject gift = detail.giftAnchor.GetChild(0).gameObject;
                detail.GetComponentInChildren<OpenConvertGiftDelegate>().onClick(null);
                Assert.True(gift.activeSelf);
                UIGiftController panel = gift.GetComponent<UIGiftController>();
                Assert.Same(detail, panel.rootCtrl);
                panel.put.value = "GIFT-2016";
                panel.GetComponentInChildren<ConvertGiftDelegate>().onClick(null);
                Until(h, () => Host.Dialog() != null);
                MActivityOperation sent = Single<MActivityOperation>(h);
                Assert.Equal(new object[] { MActivityOperationConstants.ConversionCode, "GIFT-2016" }, new object[] { sent.OpType, sent.ConversionCodeId });
                Assert.Equal("ui.reward.sent", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();

                // Hiding the gift only deactivates the child; the profile stays the top panel.
                panel.GetComponentInChildren<HideConvertGiftDelegate>().onClick(null);
                Assert.False(gift.activeSelf);
                Assert.Same(detail, Host.Top<UIKingDetailController>());
                NoExceptions();
            }
        }

        /// <summary>
        /// The helmet's detail shows the head slot key and the unload child xiexia inside type[0].
        /// </summary>
        [Fact]
        public void AnEquippedPieceIsShownChangedForOneOfTheBagAndTakenOff()
        {
            using (Host h = Equipped())
            {
                UIKingDetailController detail = Profile(h);
                UIKingEquipDetailInfoController info = Piece(h, detail.headEquipAnchor);
                Assert.Equal(new[] { "k1", "ui.common.buwei.head", "ui.equip.name.equip-k1" }, new[] { info.equipIconSprite.spriteName, info.buwei.text, info.equipName.text });
                Assert.True(info.type[0].activeSelf);
                Assert.True(info.type[0].transform.Find("xiexia").gameObject.activeSelf);

                // Opening the change marks kingEquipMod true and shows the bag. Tapping ek2 there
                // opens its detail in "equip" mode.
                info.GetComponentInChildren<OpenKingEquipChangeDelegate>().onClick(null);
                Until(h, () => Host.Top<UIBackpackController>() != null);
                Assert.Equal(true, Var("kingEquipMod"));
                UIBackItemController cell = Host.Top<UIBackpackController>().equipGridTransform.GetComponentsInChildren<UIBackItemController>().First(c => c.ItemData is DEquip && ((DEquip)c.ItemData).Id_I == "ek2");
                cell.GetComponent<OpenEquipDetailDelegate>().onClick(null);
                Until(h, () => Host.Top<UIKingEquipDetailInfoController>() != null);
                Assert.Equal("equip", Host.Top<UIKingEquipDetailInfoController>().openType);
                h.Server.Responder = m =>
                {
                    MKingdomOperation op = (MKingdomOperation)m;
                    op.ResKingdom = King(k => { k.Mark = 1; k.EquipList = new List<DEquip> { new DEquip { Id_I = "ek2", RefId = "equip-k2" }, new DEquip { Id_I = "eki", RefId = "equip-king" } }; });
                    op.ResEquipList = new List<DEquip> { new DEquip { Id_I = "ek1", RefId = "equip-k1", Level = 2, Mark = 1 } };
                    return op;
                };
                // Confirming sends CHANGE_EQUIP with bag b1, player p1 and equip ek2. The reply's
                // EquipList becomes the own equipment, the head icon turns to k2 and kingEquipMod
                // is removed.
                Host.Top<UIKingEquipDetailInfoController>().GetComponentInChildren<ChangeKingEquipDelegate>().onClick(null);
                Until(h, () => Host.Top<UIKingDetailController>() != null && !UIManager.waiting.isShow);
                MKingdomOperation sent = Single<MKingdomOperation>(h);
                Assert.Equal(new object[] { MKingdomOperationConstants.CHANGE_EQUIP, "b1", "p1", "ek2" }, new object[] { sent.OpType, sent.BagId, sent.PlayerId, sent.EquipId });
                Assert.Null(Var("kingEquipMod"));
                Assert.Equal("k2", detail.headEquipAnchor.GetComponentInChildren<UIKingEquipItemController>().uiEquipicon.spriteName);
                Assert.Equal(new[] { "ek2", "eki" }, ((DKingdom)Var("DKingdom")).EquipList.ConvertAll(e => e.Id_I));

                // Received is cleared under its lock so that the next Single sees only the unload
                // request.
                lock (h.Server.Received) h.Server.Received.Clear();
                h.Server.Responder = m => { ((MKingdomOperation)m).ResKingdom = King(k => { k.Mark = 2; k.EquipList = new List<DEquip> { new DEquip { Id_I = "eki", RefId = "equip-king" } }; }); return m; };
                // Unloading the new helmet sends UNLOAD_EQUIP for ek2 and leaves only the wing eki
                // worn.
                Piece(h, detail.headEquipAnchor).type[0].GetComponentInChildren<UnloadKingEquipDelegate>().onClick(null);
                Until(h, () => Host.Top<UIKingDetailController>() != null && !UIManager.waiting.isShow);
                sent = Single<MKingdomOperation>(h);
                Assert.Equal(new object[] { MKingdomOperationConstants.UNLOAD_EQUIP, "b1", "p1", "ek2" }, new object[] { sent.OpType, sent.BagId, sent.PlayerId, sent.EquipId });
                Assert.Equal(new[] { "eki" }, ((DKingdom)Var("DKingdom")).EquipList.ConvertAll(e => e.Id_I));
                Assert.Null(Var("kingEquipMod"));
                NoExceptions();
            }
        }

        /// <summary>
        /// The king's own wing eki has its unload child hidden. Clicking it anyway sends nothing in
        /// three frames and leaves the detail on top.
        /// </summary>
        [Fact]
        public void TheKingsOwnGearCannotBeTakenOff()
        {
            using (Host h = Equipped())
            {
                UIKingEquipDetailInfoController info = Piece(h, Profile(h).secondHandEquipAnchor);
                Assert.Equal("ui.common.buwei.wing", info.buwei.text);
                Assert.False(info.type[0].transform.Find("xiexia").gameObject.activeSelf);
                info.type[0].transform.Find("xiexia").GetComponent<UnloadKingEquipDelegate>().onClick(null);
                h.RunUntil(() => false, 3);
                Assert.Empty(h.Server.Received);
                Assert.Same(info, Host.Top<UIKingEquipDetailInfoController>());
                NoExceptions();
            }
        }

        /// <summary>
        /// The replace panels open through a Game.PopUI event on HomeRoot, with the first worn
        /// piece as param. The first panel shows k1 +2 with stats 12, 22 and 320. Two of the suit's
        /// three names are marked held, and the third, equip-k3, is listed as missing.
        /// </summary>
        [Fact]
        public void TheReplacePanelsListTheSlotsPiecesTheSuitAndCompareTheStats()
        {
            using (Host h = Equipped())
            {
                FennoDex.Event.GameEvent open = LuaUtil.createGameEvent("Game.PopUI");
                open.Param.Add("uiName", "UIKingEquipReplaceItem");
                open.Param.Add("bundleName", "Home");
                open.Param.Add("param", ((DKingdom)Var("DKingdom")).EquipList[0]);
                EventManager.Instance.pushEvent(open, (GameObject)Var("HomeRoot"));
                Until(h, () => Host.Top<UIKingEquipReplaceItemController>() != null);
                h.RunUntil(() => false, 2);
                UIKingEquipReplaceItemController first = Host.Top<UIKingEquipReplaceItemController>();
                Assert.Equal(new[] { "k1", "+2", "12", "22", "320" }, new[] { first.equipIcon.GetComponent<UISprite>().spriteName, first.strengthenLv.text, first.liliang.text, first.fangyu.text, first.shengming.text });
                Assert.Equal(new[] { true, true, false }, first.suitHave.Select(l => l.gameObject.activeSelf));
                Assert.Equal("ui.equip.name.equip-k3", first.suitNoHave[2].text);

                // The second panel lists the bag's pieces k1 (+2) and k2, which has an empty
                // reinforce label.
                first.GetComponentInChildren<OpenKingItemSecondDelegate>().onClick(null);
                Until(h, () => Host.Top<UIKingEquipReplaceItemController>() != first);
                h.RunUntil(() => false, 2);
                UIKingEquipReplaceItemController list = Host.Top<UIKingEquipReplaceItemController>();
                Assert.Equal("UIKingEquipReplaceItem2", list.name);
                UIKingEquipIconController[] pieces = list.kingBackpackGrid.GetComponentsInChildren<UIKingEquipIconController>();
                Assert.Equal(new[] { "k1", "k2" }, pieces.Select(p => p.uiEquipicon.spriteName));
                Assert.Equal(new[] { "+2", "" }, pieces.Select(p => p.reinforce.text));

                // The third panel compares k2 with the worn k1 and hides the suit block. 15 - 12 =
                // 3 shows up, 10 - 22 = -12 shows down and 400 - 320 = 80 shows up.
                pieces[1].GetComponent<OpenKingItemThridDelegate>().onClick(null);
                Until(h, () => Host.Top<UIKingEquipReplaceItemController>() != list);
                h.RunUntil(() => false, 2);
                UIKingEquipReplaceItemController compare = Host.Top<UIKingEquipReplaceItemController>();
                Assert.Equal("UIKingEquipReplaceItem3", compare.name);
                Assert.False(compare.suitHaveOrNoHave.gameObject.activeSelf);
                Assert.Equal(new[] { "15", "10", "400" }, new[] { compare.liliang.text, compare.fangyu.text, compare.shengming.text });
                Assert.Equal(new[] { true, false, true }, compare.attributeChangeUp.Select(l => l.gameObject.activeSelf));
                Assert.Equal(new[] { "3", "-12", "80" }, new[] { compare.attributeChangeUp[0].text, compare.attributeChangeDown[1].text, compare.attributeChangeUp[2].text });
                NoExceptions();
            }
        }

        /// <summary>
        /// Point jineng4 opens a choice listing SkillAllList minus the learnt skill-a1, which
        /// leaves skill-a3 and skill-m1 (sprite skill-icon-1).
        /// </summary>
        [Fact]
        public void AKingSkillIsLearntIntoAFreePointAndSwappedForOneOfTheOthers()
        {
            using (Host h = AtHome(e =>
            {
                e.Kingdom.SkillList = new List<string> { "skill-a1", "null" };
                e.Kingdom.SkillAllList = new List<string> { "skill-a1", "skill-a3", "skill-m1" };
            }))
            {
                UIKingDetailController detail = Profile(h);
                GameObject point = detail.transform.Find("jineng4").gameObject;
                point.GetComponent<OpenSkillChoiceDelegate>().onClick(point);
                Until(h, () => Host.Top<UIKingSkillChoiceController>() != null);
                h.RunUntil(() => false, 1);
                UIKingSkillChoiceController choice = Host.Top<UIKingSkillChoiceController>();
                Assert.Equal(point, choice.obj);
                UIKingSkillItemController[] items = choice.gridTrans.GetComponentsInChildren<UIKingSkillItemController>();
                Assert.Equal(new[] { "skill-a3-icon", "skill-icon-1" }, items.Select(i => i.uiSkillIcon.spriteName));
                Assert.Equal(new[] { "ui.skill.name.skill-a3", "ui.skill.discription.skill-a3" }, new[] { items[0].uiSkillName.text, items[0].uiSkillDescription.text });
                h.Server.Responder = m => { ((MKingdomOperation)m).ResKingdom = King(k => { k.Mark = 1; k.SkillList = new List<string> { "skill-a1", "skill-a3" }; k.SkillAllList = ((DKingdom)Var("DKingdom")).SkillAllList; }); return m; };
                // Choosing skill-a3 sends ADD_SKILL with IndexPoint 3, the 0-based index of
                // jineng4, and the reply's SkillList replaces the own one.
                items[0].GetComponentInChildren<ChooseKingSkillDelegate>().onClick(null);
                Until(h, () => Host.Top<UIKingDetailController>() != null && !UIManager.waiting.isShow);
                MKingdomOperation sent = Single<MKingdomOperation>(h);
                Assert.Equal(new object[] { MKingdomOperationConstants.ADD_SKILL, "p1", "skill-a3", 3 }, new object[] { sent.OpType, sent.PlayerId, sent.SkillId, sent.IndexPoint });
                Assert.Equal(new[] { "skill-a1", "skill-a3" }, ((DKingdom)Var("DKingdom")).SkillList);

                // The learnt skill's icon in the first point, as the king's panel holds it.
                UIKingSkillIconController icon = detail.transform.Find("jineng1/skillIcon").GetComponent<UIKingSkillIconController>();
                icon.setInfo(FennoDexApplication.getSpecItem<com.model.bean.game.spec.ISkill>("skill-a1"));
                lock (h.Server.Received) h.Server.Received.Clear();
                // Tapping the learnt icon opens the choice tied to that icon, with jineng1 as its
                // index object. Picking the last item, skill-m1, sends CHANGE_SKILL from skill-a1
                // with IndexPoint 0.
                icon.GetComponent<OpenSkillChoiceDelegate>().onClick(icon.gameObject);
                Until(h, () => Host.Top<UIKingSkillChoiceController>() != null);
                h.RunUntil(() => false, 1);
                Assert.Same(icon, Host.Top<UIKingSkillChoiceController>().iconCtrl);
                Assert.Equal("jineng1", icon.indexObj.name);
                h.Server.Responder = m => { ((MKingdomOperation)m).ResKingdom = King(k => { k.Mark = 2; k.SkillList = new List<string> { "skill-m1", "skill-a3" }; }); return m; };
                Host.Top<UIKingSkillChoiceController>().gridTrans.GetComponentsInChildren<ChooseKingSkillDelegate>().Last().onClick(null);
                Until(h, () => Host.Top<UIKingDetailController>() != null && !UIManager.waiting.isShow);
                sent = Single<MKingdomOperation>(h);
                Assert.Equal(new object[] { MKingdomOperationConstants.CHANGE_SKILL, "skill-a1", "skill-m1", 0 }, new object[] { sent.OpType, sent.SkillId, sent.SkillIdChange, sent.IndexPoint });
                Assert.Equal(new[] { "skill-m1", "skill-a3" }, ((DKingdom)Var("DKingdom")).SkillList);
                NoExceptions();
            }
        }

        /// <summary>
        /// Ranking rows sort by DungeonRanking, so ka (1), kb (2) and kc (5) appear in that order.
        /// Rank 1 shows item1, rank 2 shows item2 and rank 5 shows item4. Kc's row shows 5 points,
        /// layer 9 and its LastPveTime laid out with dashes and colons.
        /// </summary>
        [Fact]
        public void TheRankingListsTheTopKingdomsWithTheirBadgesAndTheOwnRankAndOpensAHeroList()
        {
            using (Host h = AtHome())
            {
                Host.Prefab<UIController>("UIBagHeroList");
                List<DKingdom> top = new List<DKingdom> { Ranked("kc", 5), Ranked("ka", 1), Ranked("kb", 2) };
                UIKingDetailController detail = Profile(h, top);
                Button<OpenKingRankingDelegate>(detail.gameObject).onClick(null);
                Until(h, () => Host.Top<UIKingRankingController>() != null);
                UIKingRankingController ranking = Host.Top<UIKingRankingController>();
                // The own DungeonRanking is unset here, so the own rank reads "ui.Pvp.isnotreach".
                // Once it is set to 4, it reads "4".
                Assert.Equal("ui.Pvp.isnotreach", ranking.rank.text);
                UIKingRankThreeItemController[] rows = ranking.rinkGridTransform.GetComponentsInChildren<UIKingRankThreeItemController>();
                Assert.Equal(new[] { "Ka", "Kb", "Kc" }, rows.Select(r => r.name.text));
                Assert.Equal(new[] { true, false, false, false }, new[] { rows[0].item1, rows[0].item2, rows[0].item3, rows[0].item4 }.Select(x => x.activeSelf));
                Assert.True(rows[1].item2.activeSelf);
                Assert.True(rows[2].item4.activeSelf);
                Assert.Equal(new[] { "5", "9", "2016-12-05 12:30:00" }, new[] { rows[2].Integration.text, rows[2].dungeonLayer.text, rows[2].timeL.text });

                // The hero list opens with kc's PveBattleArray (kc-h1, kc-h2) and click type
                // dungeonRankList. popUI(2) returns to the profile.
                rows[2].GetComponentInChildren<OpenDungeonRankHeroListDelegate>().onClick(null);
                Until(h, () => Host.Top<UIController>().name == "UIBagHeroList");
                Assert.Equal("dungeonRankList", Var("heroList_click_type"));
                Assert.Equal(new[] { "kc-h1", "kc-h2" }, ((List<DHero>)Var("dungeonRankList")).ConvertAll(x => x.Id_I));
                UIManager.Instance.popUI(2);

                ((DKingdom)Var("DKingdom")).DungeonRanking = 4;
                Button<OpenKingRankingDelegate>(detail.gameObject).onClick(null);
                Until(h, () => Host.Top<UIKingRankingController>() != null);
                Assert.Equal("4", Host.Top<UIKingRankingController>().rank.text);

                // RankingDelegate sends SORT and stores the reply's list as KingdomList.
                h.Server.Responder = m => { ((MKingdomOperation)m).ResKingdomList = new List<DKingdom> { Ranked("ka", 1) }; return m; };
                Button<K0.RankingDelegate>(Host.Top<UIKingRankingController>().gameObject).onClick(null);
                Until(h, () => Var("KingdomList") != null && !UIManager.waiting.isShow);
                Assert.Equal(MKingdomOperationConstants.SORT, Single<MKingdomOperation>(h).OpType);
                Assert.Equal("ka", ((List<DKingdom>)Var("KingdomList"))[0].Id_I);
                NoExceptions();
            }
        }

        /// <summary>
        /// The confirm button stays disabled until a look is picked. girlSelect lights light2, and
        /// boySelect switches back to light1.
        /// </summary>
        [Fact]
        public void TheKingsLookIsPickedOfTheTwoAndNamedAfter()
        {
            using (Host h = AtHome())
            {
                // avator1 is given the kingdom root prefab so that both avatars can be built.
                UIKingSelectController select = BattleTests.Panel<UIKingSelectController>("UIKingSelect", p => p.avator1 = (GameObject)Resources.Load("UIKingdomRoot"));
                LaunchScene.Child(select.gameObject, "Confirm").AddComponent<OpenKingdomNameDelegate>().uiRoot = select.gameObject;
                Host.Prefab<UIKingNameController>("UIKingName");
                // As the newbie step that shows it.
                FennoDex.Event.GameEvent open = LuaUtil.createGameEvent("Game.PopUI");
                open.Param.Add("uiName", "UIKingSelect");
                open.Param.Add("bundleName", "Home");
                EventManager.Instance.pushEvent(open, FennoDexApplication.Instance.gameObject);
                Until(h, () => Host.Top<UIKingSelectController>() != null);
                select = Host.Top<UIKingSelectController>();
                Assert.False(select.contentButton.isEnabled);
                h.RunUntil(() => false, 2);
                Assert.NotNull(select.avatorTrans1.GetComponentInChildren<RoleAvatorController>());
                Assert.NotNull(select.avatorTrans2.GetComponentInChildren<RoleAvatorController>());

                select.girlSelect();
                Assert.True(select.contentButton.isEnabled);
                Assert.False(select.light1.gameObject.activeSelf);
                Assert.True(select.light2.gameObject.activeSelf);
                select.boySelect();
                Assert.True(select.light1.gameObject.activeSelf);
                Assert.False(select.light2.gameObject.activeSelf);
                // The name panel opens with chooseSex 1 and key ui.chooseSex.name.1, matching the
                // last (boy) choice.
                select.GetComponentInChildren<OpenKingdomNameDelegate>().onClick(null);
                Until(h, () => Host.Top<UIKingNameController>() != null);
                h.RunUntil(() => false, 2);
                Assert.Equal(1, Host.Top<UIKingNameController>().chooseSex);
                Assert.Equal("ui.chooseSex.name.1", Host.Top<UIKingNameController>().contentLabel.text);
                NoExceptions();
            }
        }

        /// <summary>
        /// Three chips warn "ui.have.no.enough.chip". Four chips with 40 gold (CurRes[0]) warn
        /// about money. With 50 gold both checks pass, no dialog opens and no message is sent.
        /// </summary>
        [Fact]
        public void ComposingChipsWarnsOfTooFewChipsThenOfTooLittleGold()
        {
            using (Host h = AtHome(e => e.EquipChipList = new List<DChip> { new DChip { Id_I = "ec5", RefId = "equip-5", ChipNum = 3 } }))
            {
                UIEquipChipSyntheticController synthetic = Host.Prefab<UIEquipChipSyntheticController>("UIEquipChipSynthetic");
                foreach (Transform stars in new[] { synthetic.starTrans1, synthetic.starTrans2, synthetic.starTrans3 })
                    for (int i = 1; i <= 5; i++) LaunchScene.Child(stars.gameObject, i.ToString());
                LaunchScene.Child(synthetic.gameObject, "Compose").AddComponent<ComposeFieldDelegate>().uiRoot = synthetic.gameObject;
                synthetic.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
                // Both warning events map to a BuyFieldAction on the panel itself, which raises
                // the dialogs.
                foreach (string key in new[] { "Game.NumNotEnough", "Game.BuyField" })
                    LaunchScene.AddAction<BuyFieldAction>(synthetic.gameObject, synthetic.gameObject, key);
                HeroTests.ChooseChip(((List<DChip>)Var("EquipChipList"))[0]);
                Until(h, () => Host.Top<UIEquipChipSyntheticController>() != null);
                h.RunUntil(() => false, 2);
                synthetic = Host.Top<UIEquipChipSyntheticController>();

                GameObject compose = synthetic.transform.Find("Compose").gameObject;
                compose.GetComponent<ComposeFieldDelegate>().onClick(compose);
                Assert.Equal("ui.have.no.enough.chip", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.Same(synthetic, Host.Top<UIEquipChipSyntheticController>());

                synthetic.chipData.ChipNum = 4;
                ((DPlayerProfile)Var("DPlayerProfile")).CurRes[0] = 40;
                compose.GetComponent<ComposeFieldDelegate>().onClick(compose);
                Assert.Equal("ui.buy.equip.no.enough.money", Host.Dialog());
                Host.Top<ConfirmDialogue>().onCancel();
                Assert.Same(synthetic, Host.Top<UIEquipChipSyntheticController>());

                ((DPlayerProfile)Var("DPlayerProfile")).CurRes[0] = 50;
                compose.GetComponent<ComposeFieldDelegate>().onClick(compose);
                Assert.Same(synthetic, Host.Top<UIEquipChipSyntheticController>());
                Assert.Empty(h.Server.Received);
                NoExceptions();
            }
        }

        /// <summary>
        /// Before the attack time is chosen, the floor info's bottom is hidden;
        /// SelectAttackTimeDelegate shows it.
        /// </summary>
        [Fact]
        public void ChoosingTheAttackTimeShowsTheFloorInfosBottom()
        {
            using (Host h = DungeonTests.AtDungeons(e => e.DungeonList.Add(DungeonTests.Floor("d1", 1, 4, "h1"))))
            {
                UIUndergroundInfoController prefab = DungeonTests.InfoPanel();
                LaunchScene.Child(prefab.gameObject, "AttackTime").AddComponent<SelectAttackTimeDelegate>().uiRoot = prefab.gameObject;
                HomeTests.City().underTable[1].onClick();
                UIUndergroundInfoController info = (UIUndergroundInfoController)HomeTests.Opened(h);
                h.RunUntil(() => false, 1);
                Assert.False(info.uibottom.activeSelf);
                info.GetComponentInChildren<SelectAttackTimeDelegate>().onClick(null);
                Assert.True(info.uibottom.activeSelf);
                NoExceptions();
            }
        }

        /// <summary>
        /// From the start button, Time.time advances between 4 and 4.1 seconds before isStarted
        /// clears, matching the 0M 4S limit. The loss then sends COMPETITION_LOSE and shows a lose
        /// panel with restart disabled. Going back reloads KingScene with 2 attempts.
        /// </summary>
        [Fact]
        public void TheKingBattleIsLostWhenTheTimeRunsOut()
        {
            using (Host h = InKing(null, Rivals()))
            {
                BattleKingPVPController battle = KingBattle(h);
                h.Server.Responder = m => { ((MKingdomOperation)m).ResKingdom = King(k => { k.KingCompetitionNum = 2; k.Mark = 1; }); return m; };
                battle.battleUIScript.GetComponentInChildren<StartBattleDelegate>().onClick(null);
                float start = Time.time;
                Until(h, () => !battle.isStarted);
                Assert.InRange(Time.time - start, 4f, 4.1f);
                Assert.Equal("0M 0S", battle.battleUIScript.limitTiming.text);
                Until(h, () => Host.Top<UICombatLoseController>() != null);
                Assert.Equal(MKingdomOperationConstants.COMPETITION_LOSE, Single<MKingdomOperation>(h).OpType);
                Assert.Equal(2, ((DKingdom)Var("DKingdom")).KingCompetitionNum);
                UICombatLoseController lose = Host.Top<UICombatLoseController>();
                Assert.False(lose.restartBattleButton.isEnabled);
                lose.GetComponentInChildren<LoseToWorldDelegate>().onClick(null);
                Until(h, () => "KingScene".Equals(Var("current_scene")) && !ReplaceSceneAction.isSwitching);
                h.RunUntil(() => false, 3);
                Assert.Equal("2 attempts left", UIKingSceneController.Instance.times.text);
                NoExceptions();
            }
        }

        // ---- The king's setup ----

        /// <summary>Fights rival Kb (slot 2, difficulty 2) as the player does: its info, the fight button, the
        /// prepare with the king team (h1, h3), its start (ENTER_BATTLE_KING); runs frames until the Battle-King
        /// scene (BattleTests.BattleScene, with the king as its enemy prefab, the b-king backdrop and the king's
        /// win panel) stands. The messages are then forgotten.</summary>
        static BattleKingPVPController KingBattle(Host h)
        {
            // The Battle-King scene prefab is built first. The king enemy gets five melee and five
            // remote attack positions as children.
            BattleKingPVPController battle = BattleTests.BattleScene<BattleKingPVPController>("Battle-King", BattleType.BT_PVE_KING);
            BattleKingController king = BattleTests.Panel<BattleKingController>("BattleKing", m =>
            {
                m.meleeAttackPosList = new List<Transform>();
                m.remoteAttackPosList = new List<Transform>();
                for (int i = 0; i < 5; i++)
                {
                    m.meleeAttackPosList.Add(LaunchScene.Child(m.gameObject, "Melee" + i).transform);
                    m.remoteAttackPosList.Add(LaunchScene.Child(m.gameObject, "Remote" + i).transform);
                }
            });
            // All four range fields are set to 100000 before the scene loads the king.
            king.distanceX = king.distanceY = king.cacheX = king.cacheY = 100000;
            battle.enemyRoot = king.gameObject;
            Player.Asset("b-king");
            // The battle UI prefab gets the texture for the king's head and the king skill item
            // that each battle skill is drawn with.
            UIBattleController ui = ((GameObject)Resources.Load("UIBattle")).GetComponent<UIBattleController>();
            ui.kingHead.AddComponent<UITexture>();
            ui.kingBattleSkillItem = BattleTests.Panel<UIBattleSkillItemKingController>("KingBattleSkillItem").gameObject;
            UIKingCombatSuccessController win = BattleTests.Panel<UIKingCombatSuccessController>("UIKingCombatSuccess", p => p.kingRolePrefab = (GameObject)Resources.Load("UIKingdomRoot"));
            LaunchScene.Child(win.gameObject, "Back").AddComponent<BattleToWorldDelegate>();

            ((DPlayerProfile)Var("DPlayerProfile")).KingBattleTeam = new List<string> { "h1", "h3" };
            Inspect(h, 1).GetComponentInChildren<ToKingCombatPrepareDelegate>().SendMessage("onClick", null);
            Until(h, () => Host.Top<UICombatPrepareController>() != null);
            Host.Top<UICombatPrepareController>().GetComponentInChildren<ToBattleDelegate>().onClick(null);
            Until(h, () => "Battle".Equals(Var("current_scene")) && !ReplaceSceneAction.isSwitching);
            h.RunUntil(() => false, 3);
            NoExceptions();
            MEnterBattle sent = Single<MEnterBattle>(h);
            Assert.Equal(MEnterBattleConstants.ENTER_BATTLE_KING, sent.OpType);
            Assert.Equal(new[] { "h1", "h3" }, sent.TeamList);
            // The enter message is checked and then forgotten, so a caller's Single sees only its
            // own requests.
            lock (h.Server.Received) h.Server.Received.Clear();
            return BattleTests.Scene<BattleKingPVPController>();
        }

        /// <summary>Opens the king's profile from the main UI as its button does (SORT answered with the own
        /// kingdom and the top kingdoms); the job's messages are then forgotten.</summary>
        static UIKingDetailController Profile(Host h, List<DKingdom> top = null)
        {
            // The responder echoes the stored own kingdom, so opening the profile leaves it
            // unchanged. top (null by default) becomes the ranking list.
            h.Server.Responder = m => { ((MKingdomOperation)m).ResKingdom = (DKingdom)Var("DKingdom"); ((MKingdomOperation)m).ResKingdomList = top; return m; };
            Button<OpenKingInfoDelegate>(UIMainController.Instance.gameObject).onClick(null);
            Until(h, () => Host.Top<UIKingDetailController>() != null && !UIManager.waiting.isShow);
            NoExceptions();
            lock (h.Server.Received) h.Server.Received.Clear();
            // Later messages are echoed back unchanged unless a test sets its own responder.
            h.Server.Responder = m => m;
            return Host.Top<UIKingDetailController>();
        }

        /// <summary>Opens the info of rival slot i (0-based) as its tap does.</summary>
        static UIKingEnemyInfo Inspect(Host h, int i)
        {
            UIKingSceneController.Instance.uiEnemyList[i].GetComponentInChildren<OpenEnemyKingInfoDelegate>().onClick(null);
            Until(h, () => Host.Top<UIKingEnemyInfo>() != null);
            return Host.Top<UIKingEnemyInfo>();
        }

        /// <summary>A button of a panel with its delegate T, as the prefab holds it.</summary>
        static T Button<T>(GameObject panel) where T : Component
        {
            // The first T found anywhere under the panel is used. Otherwise a child named after
            // the type is added to the live panel and given a new T.
            T button = panel.GetComponentInChildren<T>();
            return button != null ? button : LaunchScene.Child(panel, typeof(T).Name).AddComponent<T>();
        }

        /// <summary>Three rival kings, the weakest first, with their VIP levels.</summary>
        static List<DKingdom> Rivals()
        {
            return new List<DKingdom> { Enemy("ka", "Ka", 1000), Enemy("kb", "Kb", 2000), Enemy("kc", "Kc", 3000) };
        }

        /// <summary>The player's kingdom: Rex of kind 7, level 3, three attempts; with what set changes.</summary>
        static DKingdom King(Action<DKingdom> set = null)
        {
            // set runs after the defaults, so it can override any of them, including the attempt
            // count of 3.
            DKingdom k = new DKingdom { Id_I = "k1", Name = "Rex", KingdomImage = 7, Level = 3, KingCompetitionNum = 3, EquipList = new List<DEquip>(), SkillList = new List<string>(), SkillAllList = new List<string>() };
            if (set != null) set(k);
            return k;
        }

        /// <summary>A kingdom of the dungeon ranking, at layer 9, last fought on 5 December 2016.</summary>
        static DKingdom Ranked(string id, int rank)
        {
            // The name is the id with its first letter upper-cased, so "kc" gives "Kc". The two
            // heroes come out as kc-h1 and kc-h2.
            DKingdom k = Enemy(id, char.ToUpper(id[0]) + id.Substring(1), 0);
            k.DungeonRanking = rank;
            k.DungeonLayer = 9;
            k.LastPveTime = 20161205123000;
            k.PveBattleArray = Heroes(id + "-h", 2);
            return k;
        }

        /// <summary>
        /// Level 4 makes the "LV.4" prefix. Only the first four of the six KingBattleProperty
        /// values are shown. KingFightTeam h2, h9, h1 is what the prepare turns into KingTeam.
        /// </summary>
        static DKingdom Enemy(string id, string name, int fighting)
        {
            return new DKingdom { Id_I = id, Name = name, KingdomImage = 7, Level = 4, KingFighting = fighting, KingBattleProperty = new List<double> { 120.6, 30, 900, 50, 4, 0 }, SkillList = new List<string> { "skill-m1", "null" }, EquipList = new List<DEquip>(), KingFightTeam = new List<string> { "h2", "h9", "h1" } };
        }

        /// <summary>The player at Home with five fighters (h1 and h3 stationed in a building), VIP 7, 150 exp at
        /// level 3, two fight dungeons and a kingdom (KingdomImage 7, three attempts, 40 of its currency); the
        /// Home scene's PopUIAction, the main UI and the king's panels.</summary>
        static Host AtHome(Action<MEnterGame> state = null)
        {
            // state runs last inside the enter-game hook, so a test's changes override these
            // defaults. The UI prefabs are then registered for every later panel.
            Host h = Host.InGame(e =>
            {
                e.PlayerProfile.KingdomRes = 40;
                e.PlayerProfile.CurExp = 150;
                e.CityProfile.FightDungeon = new List<string> { "d1", "d2" };
                e.HeroList = Fighters("h");
                e.BuildingList = new List<DBuilding> { new DBuilding { Id_I = "b1", StayHero = new Dictionary<int, string> { { 0, "h1" }, { 1, "h3" } } } };
                e.VipData = new DVip { VipLevel = 7, KingBuyTimes = 1 };
                e.Kingdom = King();
                if (state != null) state(e);
            }, home => LaunchScene.AddAction<PopUIAction>(home, home, "Game.PopUI"));
            BattleTests.MainUI();
            UIMainController.createMainUI();
            KingScene();
            ProfilePanels();
            return h;
        }

        /// <summary>AtHome wearing the helmet ek1 (equip-k1 +2, of the suit suit-k) and the king's own wing eki
        /// (equip-king), with the helmet ek2 (equip-k2) in the bag; the bag and the equipment panels.</summary>
        static Host Equipped()
        {
            Host h = AtHome(e =>
            {
                List<DEquip> worn = new List<DEquip> { new DEquip { Id_I = "ek1", RefId = "equip-k1", Level = 2 }, new DEquip { Id_I = "eki", RefId = "equip-king" } };
                e.Kingdom.EquipList = worn;
                // A new list is built from worn, so adding ek2 to the bag does not change the
                // kingdom's EquipList.
                e.EquipList = new List<DEquip>(worn) { new DEquip { Id_I = "ek2", RefId = "equip-k2" } };
                e.BagProfile = new DBag { Id_I = "b1" };
                e.HeroBagList = new List<DHero>();
                e.HeroChipList = new List<DChip>();
                e.GemList = new List<DGem>();
                e.MedicaList = new List<DMedica>();
            });
            ItemTests.BackpackPrefab();
            // The equipment detail gets unload (xiexia) and change (genghuan) in type[0] and
            // confirm (queding) in type[1].
            UIKingEquipDetailInfoController info = ((GameObject)Resources.Load("UIKingDetailInfo-1")).GetComponent<UIKingEquipDetailInfoController>();
            LaunchScene.Child(info.type[0], "xiexia").AddComponent<UnloadKingEquipDelegate>().uiRoot = info.gameObject;
            LaunchScene.Child(info.type[0], "genghuan").AddComponent<OpenKingEquipChangeDelegate>().ctrl = info;
            LaunchScene.Child(info.type[1], "queding").AddComponent<ChangeKingEquipDelegate>().uiRoot = info.gameObject;

            UIKingEquipIconController icon = BattleTests.Panel<UIKingEquipIconController>("KingEquipReplaceIcon");
            icon.gameObject.AddComponent<OpenKingItemThridDelegate>().uiRoot = icon.gameObject;
            // The three replace panels share one layout: a Bag/Scroll/Grid holding the replace
            // icon, and a Replace child that opens the next panel.
            foreach (string name in new[] { "UIKingEquipReplaceItem", "UIKingEquipReplaceItem2", "UIKingEquipReplaceItem3" })
            {
                UIKingEquipReplaceItemController replace = BattleTests.Panel<UIKingEquipReplaceItemController>(name, p =>
                {
                    p.kingBackpackGrid = LaunchScene.Child(LaunchScene.Child(LaunchScene.Child(p.gameObject, "Bag"), "Scroll"), "Grid").AddComponent<UIGrid>().transform;
                    p.equipIconPrefab = icon.gameObject;
                });
                replace.equipIcon.AddComponent<UISprite>();
                LaunchScene.Child(replace.gameObject, "Replace").AddComponent<OpenKingItemSecondDelegate>().uiRoot = replace.gameObject;
            }
            return h;
        }

        /// <summary>Opens the detail of the piece in a profile's equipment slot as its icon's tap does.</summary>
        static UIKingEquipDetailInfoController Piece(Host h, Transform slot)
        {
            slot.GetComponentInChildren<OpenKingEquipDetailDelegate>().onClick(null);
            Until(h, () => Host.Top<UIKingEquipDetailInfoController>() != null);
            return Host.Top<UIKingEquipDetailInfoController>();
        }

        /// <summary>AtHome, with rivals known as the carriage leaves them, and the king scene entered through
        /// "Game.SwitchScene" as the carriage does.</summary>
        static Host InKing(Action<MEnterGame> state = null, List<DKingdom> rivals = null)
        {
            // The rivals and their VIP levels (all 3) are stored before the switch, so the scene
            // shows them as soon as it loads.
            Host h = AtHome(state);
            if (rivals != null)
            {
                FennoDexApplication.Instance.Variables["RandEnemyKings"] = rivals;
                FennoDexApplication.Instance.Variables["RandEnemyVips"] = rivals.ToDictionary(k => k.Id_I, k => 3);
            }
            BattleTests.SwitchScene(h, "KingScene");
            return h;
        }

        /// <summary>The Global bundle's king profile UIKingDetail-1: UIKingDetailController with its VIP digits,
        /// four stat labels, the equipment slots and their icon (with its detail button), the king's avatar, the
        /// skill icon, the skill points "jineng1".."jineng4" that open the choice (the first holding a learnt
        /// skill's icon), the skill choice panel, and the gift panel (UIGiftController with its code input and
        /// buttons).</summary>
        static void ProfilePanels()
        {
            // The equipment icon carries a Detail child that opens Piece's panel. The gift panel
            // gets Convert and Hide buttons.
            UIKingEquipItemController icon = BattleTests.Panel<UIKingEquipItemController>("KingEquipIcon");
            LaunchScene.Child(icon.gameObject, "Detail").AddComponent<OpenKingEquipDetailDelegate>().uiRoot = icon.gameObject;
            UIGiftController gift = BattleTests.Panel<UIGiftController>("UIGift");
            LaunchScene.Child(gift.gameObject, "Convert").AddComponent<ConvertGiftDelegate>().uiRoot = gift.gameObject;
            LaunchScene.Child(gift.gameObject, "Hide").AddComponent<HideConvertGiftDelegate>().uiRoot = gift;
            UIKingDetailController detail = BattleTests.Panel<UIKingDetailController>("UIKingDetail-1", p =>
            {
                // The four stat labels are created in the order the profile fills them.
                p.battlePropretyLabels = Enumerable.Range(0, 4).Select(i => LaunchScene.Child(p.gameObject, "property" + i).AddComponent<UILabel>()).ToArray();
                p.equipIconPrefab = icon.gameObject;
                p.avatorPrefab1 = (GameObject)Resources.Load("UIKingdomRoot");
                p.kingDetailSkillItem = Resources.Load("KingSkillIcon");
                p.giftObj = gift.gameObject;
            });
            foreach (string digit in new[] { "1", "2" })
                LaunchScene.Child(detail.vipNow.gameObject, digit).AddComponent<UISprite>();
            LaunchScene.Child(detail.gameObject, "Gift").AddComponent<OpenConvertGiftDelegate>().uiRoot = detail.gameObject;
            for (int i = 1; i <= 4; i++)
                LaunchScene.Child(detail.gameObject, "jineng" + i).AddComponent<OpenSkillChoiceDelegate>().uiRoot = detail.gameObject;
            // jineng1 holds a wired skill icon that opens the choice itself, so the swap test can
            // tap a learnt skill.
            UIKingSkillIconController learnt = Host.Wire(LaunchScene.Child(detail.transform.Find("jineng1").gameObject, "skillIcon").AddComponent<UIKingSkillIconController>());
            learnt.gameObject.AddComponent<OpenSkillChoiceDelegate>().uiRoot = learnt.gameObject;

            UIKingSkillItemController item = BattleTests.Panel<UIKingSkillItemController>("KingSkillItem");
            LaunchScene.Child(item.gameObject, "Choose").AddComponent<ChooseKingSkillDelegate>().uiRoot = item.gameObject;
            // Every choice row is built from item and carries a Choose delegate.
            UIKingSkillChoiceController choice = BattleTests.Panel<UIKingSkillChoiceController>("UIKingSkillchoice", p => p.skillItem = item.gameObject);
            choice.gridTrans.gameObject.AddComponent<UIGrid>();

            UIKingRankThreeItemController row = BattleTests.Panel<UIKingRankThreeItemController>("KingRankItem");
            LaunchScene.Child(row.gameObject, "Heroes").AddComponent<OpenDungeonRankHeroListDelegate>().itemCtrl = row;
            // Ranking rows are built from row, whose Heroes child opens the hero list.
            BattleTests.Panel<UIKingRankingController>("UIKingtop", p => p.uikingRinkItem1 = row.gameObject).rinkGridTransform.gameObject.AddComponent<UIGrid>();
        }

        /// <summary>The KingScene prefab: KingSceneController with its cameras and carriage, the actions its
        /// events need; and UIKingScene with UIKingSceneController, its three rival slots and the rival item.</summary>
        static void KingScene()
        {
            GameObject root = BattleTests.ScenePrefab("KingScene");
            // Game.NoEnemy and Game.ChallentNum both map to MatchingFieldAction, which raises the
            // no-rival and no-attempt warnings.
            LaunchScene.AddAction<PopUIAction>(root, root, "Game.PopUI");
            foreach (string key in new[] { "Game.NoEnemy", "Game.ChallentNum" })
                LaunchScene.AddAction<MatchingFieldAction>(root, root, key);
            KingSceneController scene = root.AddComponent<KingSceneController>();
            scene.cameraInst = BattleTests.SceneCamera<KingdomCameraController>(root, "Camera");
            scene.cameraObject = scene.cameraInst.gameObject;
            scene.cameraTrans = scene.cameraInst.transform;
            scene.bkCameraObject = BattleTests.SceneCamera<KingdomCameraController>(root, "BKCamera").gameObject;
            Host.Wire(scene);

            UIKingEnemy enemy = BattleTests.Panel<UIKingEnemy>("KingEnemy");
            LaunchScene.Child(enemy.gameObject, "Info").AddComponent<OpenEnemyKingInfoDelegate>().ctrl = enemy;
            UIKingSceneController ui = BattleTests.Panel<UIKingSceneController>("UIKingScene", p => p.enemyItemObj = enemy.gameObject);
            ui.animator.gameObject.AddComponent<AnimationEventListener>();
            LaunchScene.Child(ui.gameObject, "Match").AddComponent<KingMatchingDelegate>().ctrl = ui;

            BattleTests.PreparePanels();
            UICombatPrepareController prepare = ((GameObject)Resources.Load("UICombatPrepare")).GetComponent<UICombatPrepareController>();
            KingAutoAllocateDelegate auto = LaunchScene.Child(prepare.gameObject, "Auto").AddComponent<KingAutoAllocateDelegate>();
            auto.uiRootCtrl = prepare;
            auto.maxTeamNum = 5;
            // fightForce is re-parented under a Caption label, which the prepare fills with the
            // king's caption key.
            prepare.fightForce.transform.parent = LaunchScene.Child(prepare.gameObject, "Caption").AddComponent<UILabel>().transform;
            prepare.passiveSkillName.transform.parent = LaunchScene.Child(prepare.gameObject, "Passive").transform;
            GameObject king = (GameObject)Resources.Load("UIKingdomRoot");
            LaunchScene.Child(king, "cameraAnchor");
            UIKingDetailSkillIconController skill = BattleTests.Panel<UIKingDetailSkillIconController>("KingSkillIcon");
            // The rival info gets four stat labels, the kingdom root for the avatar and the skill
            // icon prefab.
            UIKingEnemyInfo info = BattleTests.Panel<UIKingEnemyInfo>("UIKingCombatInfo-1", p =>
            {
                p.kingBattleProperty = Enumerable.Range(0, 4).Select(i => LaunchScene.Child(p.gameObject, "property" + i).AddComponent<UILabel>()).ToArray();
                p.kingPrefab = king;
                p.skillItem = skill.gameObject;
            });
            foreach (string digit in new[] { "1", "2" })
                LaunchScene.Child(info.vipTrans.gameObject, digit).AddComponent<UISprite>();
            LaunchScene.Child(info.gameObject, "Fight").AddComponent<ToKingCombatPrepareDelegate>().uiRootCtrl = info;
            // The countdown is driven by Game.UpdateKingTime and writes into button [1], which
            // starts hidden until a competition time lies ahead.
            KingFightTimingAction timing = LaunchScene.AddAction<KingFightTimingAction>(info.gameObject, info.gameObject, "Game.UpdateKingTime");
            timing.text = info.KingCompetitionButton[1].gameObject.AddComponent<UILabel>();
            timing.kingObject = info.gameObject;
            info.KingCompetitionButton[1].gameObject.SetActive(false);
        }
    }
}
