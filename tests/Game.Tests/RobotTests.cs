/*
 * Runs the robot load client end to end against the Host's in-process server and checks the
 * messages it sends. Each test sets a Responder that edits every received message in place and
 * hands it back as the reply. It then builds a RobotManager with one group and a list of steps,
 * runs frames until the server's Received list meets a condition, stops the robots and checks the
 * order and fields of what arrived. Login only answers accounts that have registered, State gives
 * the enter-game reply one record of each kind a step needs, and Reply answers the steps with
 * records stamped by a rising mark.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using com.message.thrift.battle;
using com.message.thrift.city;
using com.message.thrift.login;
using com.model.thrift.game;
using FennoDex.Application;
using Thrift.Protocol;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The load-test robot against the server stand-in: RobotManager, Group, Robot and its steps.</summary>
    public class RobotTests
    {
        /// <summary>The robot scene's object: a RobotManager of one group of robots with the steps; the robot
        /// reaches the stand-in through the setting launchIP.</summary>
        static RobotManager Start(Host h, int robots, params string[] steps)
        {
            // launchIP is static and read by the manager, so it is set before the object becomes
            // active.
            RobotManager.launchIP = h.Server.Url + "/file/service/config/downloadRoot";
            GameObject go = new GameObject("Robot");
            // Unity defers Awake and OnEnable of components added to an inactive object, so
            // components, groupNum and groupSize are in place before the manager first reads them
            // on activation at the next step.
            go.SetActive(false);
            RobotManager manager = go.AddComponent<RobotManager>();
            manager.components = steps;
            manager.groupNum = 1;
            manager.groupSize = robots;
            go.SetActive(true);
            return manager;
        }

        /// <summary>Runs frames, while the robots' threads run, until the condition on what the server got holds.</summary>
        static bool Wait(Host h, Func<List<TBase>, bool> done)
        {
            // 500 rounds of one frame plus a 20 ms sleep allow at least ten seconds; one last
            // check after the loop decides the result.
            for (int i = 0; i < 500; i++)
            {
                // The robots' threads add to Received, so the condition runs while the list's lock
                // is held.
                lock (h.Server.Received) if (done(h.Server.Received)) return true;
                // The condition is never true, so this only advances the host by its limit of 1,
                // giving main-thread work of the robots a turn.
                h.RunUntil(() => false, 1);
                Thread.Sleep(20);
            }
            lock (h.Server.Received) return done(h.Server.Received);
        }

        /// <summary>Ends the robots through the code's own stop path (OnDestroy stops each group) and waits for their threads.</summary>
        static void Stop(RobotManager manager)
        {
            // The private group list is read before the object is destroyed, because it cannot be
            // reached from the manager afterwards.
            List<Group> groups = (List<Group>)typeof(RobotManager).GetField("groupList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
            UnityEngine.Object.DestroyImmediate(manager.gameObject);
            // Each group's private thread must end within 10 s of the stop, or the assertion
            // fails.
            foreach (Group g in groups)
                Assert.True(((Thread)typeof(Group).GetField("myThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g)).Join(10000));
        }

        /// <summary>A robot's state in the enter-game reply: enough for each step to send.</summary>
        static MEnterGame State(MEnterGame e)
        {
            // Every id is derived from the account id: account 101 gets AccountId "a101" from
            // Login, so its player is "pa101", its city "ca101", its bag "baga101" and its kingdom
            // "ka101".
            string a = e.AccountId;
            // The first CurRes entry is the gold; 5000 covers building-1's cost of 1000, which the
            // gold-shortage test relies on.
            e.PlayerProfile = new DPlayerProfile { Id_I = "p" + a, Level = 3, CurRes = new List<long> { 5000, 1000 }, SkyChallengeTimes = 1 };
            e.CityProfile = new DCity { Id_I = "c" + a, WaitHero = new DHero { Id_I = "w1" }, FinishDungeonLayer = 1, FightDungeon = new List<string>() };
            // One building, b1 of building-1, which the diamond shortcut and the hero placement
            // use.
            e.BuildingList = new List<DBuilding> { new DBuilding { Id_I = "b1", RefId = "building-1", State = 3, StayHero = new Dictionary<int, string>() } };
            // h2 lives in b1 and is in no dungeon, so it is free to fill the dungeon; h1 sits in
            // the bag.
            e.HeroList = new List<DHero> { new DHero { Id_I = "h2", RefId = "hero-901", HomeId = "b1", DungeonId = "" } };
            e.HeroBagList = new List<DHero> { new DHero { Id_I = "h1", RefId = "hero-901" } };
            // Dungeon d1 in state 2 with no heroes, the one the dungeon steps address.
            e.DungeonList = new List<DDungeon> { new DDungeon { Id_I = "d1", State = 2, Heros = new List<DDungeonHero>(), ChallenageState = 0 } };
            e.EquipList = new List<DEquip> { new DEquip { Id_I = "e1", RefId = "equip-901" } };
            e.BagProfile = new DBag { Id_I = "bag" + a };
            e.WorldLevelList = new List<DLevel> { new DLevel { Id_I = "l1", LockState = 1, FinishTimes = 0 } };
            e.SkyLevelList = new List<DSkyland> { new DSkyland { Id_I = "s1", LockState = 1 } };
            e.Kingdom = new DKingdom { Id_I = "k" + a, ChallengeNum = 2 };
            e.PropList = new List<DProp>();
            return e;
        }

        /// <summary>The server's side of the login: an unknown account gets no AccountId until it registers.</summary>
        static TBase Login(TBase m, HashSet<string> registered)
        {
            // An unregistered MLogin comes back unchanged and without an AccountId, which makes
            // the robot register and log in again; a registered one gets AccountId "a" + account
            // and token "t".
            if (m is MRegister) registered.Add(((MRegister)m).Account);
            else if (m is MLogin && registered.Contains(((MLogin)m).Account)) { ((MLogin)m).AccountId = "a" + ((MLogin)m).Account; ((MLogin)m).Token = "t"; }
            else if (m is MEnterGame) return State((MEnterGame)m);
            return m;
        }

        [Fact]
        public void RobotsRegisterLogInEnterTheGameAndStartTheirSteps()
        {
            // No account is registered here, so each robot goes through login, register, login and
            // enter-game.
            using (Host h = new Host())
            {
                HashSet<string> registered = new HashSet<string>();
                h.Server.Responder = m => Login(m, registered);
                // Two robots in one group, each running only the rebuild step.
                RobotManager manager = Start(h, 2, "RebuildBuildingComponent");
                // On a timeout, the failure message lists the exceptions the player recorded.
                Assert.True(Wait(h, r => r.FindAll(m => m is MBuildingOperation).Count == 2), string.Join("\n", UnityEngine.StandIn.Player.Exceptions));
                Stop(manager);

                // The application must have a "spec" entry in its config after the robots started.
                Assert.NotNull(FennoDexApplication.Instance.Config["spec"]);
                // Each message is reduced to type and key field; any type not named is treated as
                // an MBuildingOperation. The expected "101101" shows the login password equals the
                // account.
                List<string> seen = h.Server.Received.ConvertAll(m => m.GetType().Name + ":" + (m is MLogin ? ((MLogin)m).Account + ((MLogin)m).Password : m is MRegister ? ((MRegister)m).Account : m is MEnterGame ? ((MEnterGame)m).AccountId : ((MBuildingOperation)m).CityId));
                // One robot after the other on the group's thread: accounts 101 and 102, each new.
                Assert.Equal(new[] { "MLogin:101101", "MRegister:101", "MLogin:101101", "MEnterGame:a101", "MLogin:102102", "MRegister:102", "MLogin:102102", "MEnterGame:a102", "MBuildingOperation:ca101", "MBuildingOperation:ca102" }, seen);
                // Index 8 is the first building message, that of robot a101.
                MBuildingOperation create = (MBuildingOperation)h.Server.Received[8];
                Assert.Equal(MBuildingOperationConstants.CREATE, create.OpType);
                Assert.Equal("building-1", create.BuildingRefId);
                // Choice is checked only to lie in the range 0 to 2.
                Assert.InRange(create.Choice, 0, 2);
            }
        }

        /// <summary>
        /// The step names in the order the robot runs them; the second test expects the sent
        /// messages in this same order.
        /// </summary>
        static readonly string[] Steps = { "CreatBuildingComponent", "RebuildBuildingComponent", "ShunBuildingComponent", "HeroToBuildingComponent", "PushHeroComponent", "SummonHeroComponent", "EquipChangeComponent", "ShopBuyComponent", "OpenDungeonComponent", "ShunOpenDungeonComponent", "FillDungeonComponent", "DungeonFightComponent", "NormalDungeonComponent", "DungeonCollectComponent", "PvpRandEnemyComponent", "PvpChallentNumComponent", "PvpFightComponent", "KingdomRandEnemyComponent", "KingdomSuccessComponent", "WorldPveStartComponent", "WorldPveFinishComponent", "SkyPveStartComponent", "SkyPveFinishComponent" };

        /// <summary>The server's replies to the steps, made from what was sent; each record newer (a higher Mark) than the robot's.</summary>
        static TBase Reply(TBase m, ref long mark)
        {
            // The counter rises once per reply, so starting from 10 the first reply's records
            // carry Mark 11, newer than State's records, which set no Mark.
            mark++;
            if (m is MBuildingOperation)
            {
                MBuildingOperation b = (MBuildingOperation)m;
                // A create of building-2 yields b2 and any other create b3, so the two creates add
                // b2 and b3 to b1; other building operations return the addressed building in
                // state 1.
                b.ResBuilding = b.OpType == MBuildingOperationConstants.CREATE
                    ? new DBuilding { Id_I = b.BuildingRefId == "building-2" ? "b2" : "b3", RefId = b.BuildingRefId, State = 2, StayHero = new Dictionary<int, string>(), Mark = mark }
                    : new DBuilding { Id_I = b.BuildingId, RefId = "building-1", State = 1, StayHero = new Dictionary<int, string>(), Mark = mark };
                // Gold drops from 5000 to 4000 in every building reply.
                b.ResPlayerProfile = new DPlayerProfile { Id_I = "pa101", Level = 3, CurRes = new List<long> { 4000, 1000 }, SkyChallengeTimes = 1, Mark = mark };
            }
            else if (m is MHotelOperation) ((MHotelOperation)m).TrueHeroList = new List<DHero> { new DHero { Id_I = "h3", RefId = "hero-901", Mark = mark } };
            else if (m is MDungeonOperation)
            {
                MDungeonOperation d = (MDungeonOperation)m;
                d.ResPlayerProfile = new DPlayerProfile { Id_I = "pa101", Level = 3, CurRes = new List<long> { 4000, 1000 }, SkyChallengeTimes = 1, Mark = mark };
                d.ResCity = new DCity { Id_I = "ca101", FinishDungeonLayer = 1, FightDungeon = new List<string>(), Mark = mark };
                DDungeonHero hero = new DDungeonHero { Id_I = "h2" };
                // Each dungeon operation type gets its own reply record; opening a new dungeon
                // adds d2 in state 1.
                if (d.OpType == MDungeonOperationConstants.OPEN_NEW_DUMGEON) d.ResDungeon = new DDungeon { Id_I = "d2", State = 1, Heros = new List<DDungeonHero>(), Mark = mark };
                if (d.OpType == MDungeonOperationConstants.GET_DUMGEON_INFO) d.ResDungeon = new DDungeon { Id_I = "d1", State = 3, Heros = new List<DDungeonHero>(), Mark = mark };
                if (d.OpType == MDungeonOperationConstants.FILL_DUNGEON)
                {
                    d.ResDungeon = new DDungeon { Id_I = "d1", State = 3, Heros = new List<DDungeonHero> { hero }, Mark = mark };
                    // After filling, h2 is listed as in d1.
                    d.ResHeroList = new List<DHero> { new DHero { Id_I = "h2", RefId = "hero-901", HomeId = "b1", DungeonId = "d1", Mark = mark } };
                }
                if (d.OpType == MDungeonOperationConstants.START_FIGHT) d.ResDungeon = new DDungeon { Id_I = "d1", State = 3, FightState = 2, Heros = new List<DDungeonHero> { hero }, Mark = mark };
                if (d.OpType == MDungeonOperationConstants.COLLECT_REWARD) d.Award = new com.fennodex.framework.message.common.AwardWrapper();
            }
            else if (m is MArenaOperation && ((MArenaOperation)m).OpType == MArenaOperationConstants.RANDOM_ENEMY)
            {
                MArenaOperation a = (MArenaOperation)m;
                // The rematch list and the ten-list both hold r5 at rank 5; the robot's own entry
                // is rank 10 with one challenge left.
                a.ReArenaList = new List<DArena> { new DArena { Name = "r5", Ranking_K = 5 } };
                a.TenArenaList = new List<DArena> { new DArena { Name = "r5", Ranking_K = 5 }, new DArena { Name = "r1", Ranking_K = 1 } };
                a.ReArena = new DArena { Name = "own", Ranking_K = 10, ChallentNum = 1, HeroList = new List<DHero>() };
            }
            else if (m is MKingdomOperation && ((MKingdomOperation)m).OpType == MKingdomOperationConstants.REFRUSH_ENEMY_KING)
                ((MKingdomOperation)m).ResKingdom = new DKingdom { Id_I = "enemy-king" };
            else if (m is MEnterBattle)
                ((MEnterBattle)m).ResLevel = new DLevel { Id_I = ((MEnterBattle)m).LevelId, LockState = 1, Mark = mark };
            else if (m is MSkyland) ((MSkyland)m).Award = new com.fennodex.framework.message.common.AwardWrapper();
            // The message is edited in place and returned as the reply.
            return m;
        }

        [Fact]
        public void EachStepSendsItsMessageFromTheRobotsDataInOrderAndItsReplyUpdatesThatData()
        {
            using (Host h = new Host())
            {
                // Account 101 is already registered, so messages 0 and 1 are the successful login
                // and the enter-game, which the range at index 2 skips.
                HashSet<string> registered = new HashSet<string> { "101" };
                // Starting the mark at 10 makes every reply record newer than the robot's state.
                long mark = 10;
                // The three login messages go to Login and every step message goes to Reply,
                // sharing the one mark counter.
                h.Server.Responder = m => m is MLogin || m is MRegister || m is MEnterGame ? Login(m, registered) : Reply(m, ref mark);
                RobotManager manager = Start(h, 1, Steps);
                // The sky finish is the last step's message, so the wait ends once every step has
                // sent.
                Assert.True(Wait(h, r => r.Exists(m => m is MSkyland && ((MSkyland)m).OpType == MSkylandConstants.FINISH_BATTLE)), string.Join("\n", UnityEngine.StandIn.Player.Exceptions));
                // The extra 300 ms lets any message sent after the last step arrive, so it would
                // break the list comparison below.
                Thread.Sleep(300);
                Stop(manager);

                List<TBase> steps = h.Server.Received.GetRange(2, h.Server.Received.Count - 2);
                // OpType is read by reflection; MPushHero has no such property, so its entry ends
                // with an empty value.
                Assert.Equal(new[] {
                    "MBuildingOperation:" + MBuildingOperationConstants.CREATE, "MBuildingOperation:" + MBuildingOperationConstants.CREATE, "MBuildingOperation:" + MBuildingOperationConstants.GETSTATE,
                    "MHeroOperation:" + MHeroOperationConstants.HEROTOBUILDING, "MPushHero:", "MHotelOperation:" + MHotelOperationConstants.SUMMON_TEN_HERO,
                    "MHeroOperation:" + MHeroOperationConstants.EXCHANGE_EQUIP, "MShopOperation:" + MShopOperationConstants.SUMMON_EQUIP,
                    "MDungeonOperation:" + MDungeonOperationConstants.OPEN_NEW_DUMGEON, "MDungeonOperation:" + MDungeonOperationConstants.GET_DUMGEON_INFO,
                    "MDungeonOperation:" + MDungeonOperationConstants.FILL_DUNGEON, "MDungeonOperation:" + MDungeonOperationConstants.START_FIGHT,
                    "MDungeonOperation:" + MDungeonOperationConstants.CHANGE_TO_NORMAL, "MDungeonOperation:" + MDungeonOperationConstants.COLLECT_REWARD,
                    "MArenaOperation:" + MArenaOperationConstants.RANDOM_ENEMY, "MArenaOperation:" + MArenaOperationConstants.FIGHT, "MArenaOperation:" + MArenaOperationConstants.SUCCESS,
                    "MKingdomOperation:" + MKingdomOperationConstants.REFRUSH_ENEMY_KING, "MKingdomOperation:" + MKingdomOperationConstants.CHALLENGE_SUCCESS,
                    "MEnterBattle:" + MEnterBattleConstants.ENTER_BATTLE_WORLD, "MFinishBattle:" + MFinishBattleConstants.COMBAT_SUCCESSED,
                    "MSkyland:" + MSkylandConstants.OPEN_SKYLEVEL, "MSkyland:" + MSkylandConstants.FINISH_BATTLE }, steps.ConvertAll(m => m.GetType().Name + ":" + m.GetType().GetProperty("OpType")?.GetValue(m)));

                // The first create is for building-2; the second, at index 1, is for building-1.
                Assert.Equal("building-2", ((MBuildingOperation)steps[0]).BuildingRefId);
                // The diamond shortcut addresses b1 and pays with diamonds.
                Assert.Equal("b1", ((MBuildingOperation)steps[2]).BuildingId);
                Assert.True(((MBuildingOperation)steps[2]).UseDiamond);
                Assert.Equal("building-1", ((MBuildingOperation)steps[1]).BuildingRefId);
                // The two buildings created came back in the replies: the hero goes to the last of three.
                MHeroOperation toBuilding = (MHeroOperation)steps[3];
                Assert.Equal(2, toBuilding.Pos);
                Assert.Equal("h1", toBuilding.ResHero.Id_I);
                Assert.Equal("ca101", ((MPushHero)steps[4]).CityId);
                // The summoned hero of the reply is the one the equipment goes to.
                Assert.Equal("h3", ((MHeroOperation)steps[6]).HeroId);
                Assert.Equal("e1", ((MHeroOperation)steps[6]).EquipId);
                Assert.Equal("baga101", ((MHeroOperation)steps[6]).BagId);
                // The new dungeon is opened at position 1.
                Assert.Equal(1, ((MDungeonOperation)steps[8]).Pos);
                Assert.Equal("d1", ((MDungeonOperation)steps[9]).DungeonId);
                // The fill sends h2, the hero State left in b1 and out of any dungeon.
                Assert.Equal(new List<string> { "h2" }, ((MDungeonOperation)steps[10]).HeroIdList);
                Assert.Equal("d1", ((MDungeonOperation)steps[11]).DungeonId);
                Assert.Equal("d1", ((MDungeonOperation)steps[12]).DungeonId);
                Assert.Equal(new List<string> { "d1" }, ((MDungeonOperation)steps[13]).DungeonIdList);
                // The arena fight targets r5 from the random-enemy reply.
                Assert.Equal("r5", ((MArenaOperation)steps[15]).ReArena.Name);
                // The lineup is the robot's heroes: the one it placed in a building and the one its dungeon reply moved.
                Assert.Equal(new[] { "h1", "h2" }, ((MArenaOperation)steps[16]).HeroList.ConvertAll(x => x.Id_I));
                Assert.Equal("enemy-king", ((MKingdomOperation)steps[18]).ResKingdom.Id_I);
                MEnterBattle enter = (MEnterBattle)steps[19];
                // The world battle enters level l1 from d1.
                Assert.Equal("l1", enter.LevelId);
                Assert.Equal("d1", enter.DungeonId);
                Assert.Equal("l1", ((MFinishBattle)steps[20]).LevelId);
                Assert.Equal("s1", ((MSkyland)steps[21]).SkylandId);
                Assert.Equal("baga101", ((MSkyland)steps[21]).BagId);
                // The sky finish is sent with difficulty 3.
                Assert.Equal(3, ((MSkyland)steps[22]).Difficulty);
            }
        }

        [Fact]
        public void AStepWithoutEnoughGoldSendsNothingAndAStepWithoutAReplyIsSentAgain()
        {
            using (Host h = new Host())
            {
                HashSet<string> registered = new HashSet<string> { "101" };
                // Counts the building messages the server receives, to drop only the first answer.
                int states = 0;
                h.Server.Responder = m =>
                {
                    // State fills the reply as usual, then the gold is cut to 999.
                    if (m is MEnterGame) { State((MEnterGame)m).PlayerProfile.CurRes[0] = 999; return m; }
                    // The first answer to the diamond shortcut carries no message.
                    if (m is MBuildingOperation) return ++states == 1 ? null : m;
                    // Login handles the remaining login messages, and any other message comes back
                    // unchanged.
                    return Login(m, registered);
                };
                // The create and rebuild steps need gold and the shortcut needs none, so only the
                // shortcut can send.
                RobotManager manager = Start(h, 1, "CreatBuildingComponent", "RebuildBuildingComponent", "ShunBuildingComponent");
                // Four messages: login, enter-game and two shortcut sends, the second after the
                // first got no reply.
                Assert.True(Wait(h, r => r.Count == 4));
                // The wait lets any extra send arrive before the count is checked.
                Thread.Sleep(300);
                Stop(manager);

                // 999 gold is short of building-1's 1000: neither building step sends; the shortcut is sent twice.
                Assert.Equal(4, h.Server.Received.Count);
                // Both messages after the login pair are shortcut operations, so no create reached
                // the server.
                Assert.All(h.Server.Received.GetRange(2, 2), m => Assert.Equal(MBuildingOperationConstants.GETSTATE, ((MBuildingOperation)m).OpType));
            }
        }
    }
}
