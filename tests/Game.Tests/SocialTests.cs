/*
 * Drives the social features end to end inside a simulated game: friends, friend gifts and visits,
 * mail, notices, announcements, world chat, guilds, world-map friend markers, friend assists and
 * friend chests. Each test builds a Host at Home, in the World or in the dungeons, attaches the
 * prefabs and button delegates a feature needs, and then swaps the server's Responder to shape the
 * next reply. Most responders fill in fields on the request object itself and return it, so a
 * reply keeps the request's OpType and ids. A click is followed by RunUntil on a visible effect,
 * and the test then checks the request read back through Sent<T>, the panel state and the shared
 * Variables. Answer is called before each click whose request is checked, because it empties the
 * received list and installs the next reply in one step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.message.thrift.city;
using com.fennodex.framework.message.common;
using com.message.thrift.login;
using com.model.thrift.game;
using com.model.thrift.global;
using FennoDex.Application;
using FennoDex.UI;
using Thrift.Protocol;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The social jobs: friends, mail, chat, notices and guild, each from its entry in the Home scene.</summary>
    public class SocialTests
    {
        /// <summary>
        /// The getter goes through FennoDexApplication.Instance on every access, so it follows
        /// whichever application the current Host runs. Tests read from it what replies stored,
        /// such as DPlayerProfile, DFriend, PropList, haveBoxDungeonLayer and isFriendHome, and
        /// write into it to change the player's state mid-test.
        /// </summary>
        static Dictionary<string, object> Vars { get { return FennoDexApplication.Instance.Variables; } }

        /// <summary>In the game at Home, as the home city's tests place it (with the main UI).</summary>
        static Host Home(Action<MEnterGame> state = null, Action<GameObject> home = null)
        {
            // Forwards both callbacks unchanged, and either may be null. state receives the
            // MEnterGame to edit before entry, and home receives the Home scene object, which
            // carries the HomeController and the children the mail and guide setups look up.
            return HomeTests.AtHome(state, home);
        }

        /// <summary>
        /// Every friend gets the nickname "n-" plus its id, VIP level 12, kingdom image 1 and
        /// non-null equip, request and player lists, so tests can Add to RequestFriendList or
        /// PlayerList directly. login becomes LastLoginTime, which the find test overwrites with a
        /// real timestamp.
        /// </summary>
        static DFriend Friend(string id, int level, long login)
        {
            return new DFriend { Id_I = id, NickName_K = "n-" + id, Level = level, VipLv = 12, LastLoginTime = login, Kingdom = new DKingdom { KingdomImage = 1, EquipList = new List<DEquip>() }, RequestFriendList = new List<string>(), PlayerList = new List<string>() };
        }

        /// <summary>The player's own friend record: gifts already given to f2, one to collect from f1, a chest at f1.</summary>
        internal static void Friends(MEnterGame e)
        {
            // The lists hold per-friend gift state: f2 is in GiveDiamondList, f1 in
            // GetDiamondList, and JudgeFriendBox maps f1 to 1 and f2 to 0. The list test expects
            // f1's give, get and baoxiang controls all on and all three off for f2, and the
            // diamond tests start from this same state.
            e.Friend = new DFriend { Id_I = "p1", GiveDiamondList = new List<string> { "f2" }, GetDiamondList = new List<string> { "f1" }, JudgeFriendBox = new Dictionary<string, int> { { "f1", 1 }, { "f2", 0 } } };
        }

        /// <summary>The Global bundle's king head prefab, which the main UI draws the player's kingdom with.</summary>
        internal static void KingHead(GameObject home)
        {
            // The controller goes on the parent of the asset's cameraAnchor child, not on the
            // asset root.
            LaunchScene.Child(Player.Asset("UIKingdomRoot"), "cameraAnchor").transform.parent.gameObject.AddComponent<UIKingdomController>();
        }

        /// <summary>The UIFriend panel (and the panels it opens) as their prefabs hold them, with the buttons' delegates.</summary>
        static void FriendPanels()
        {
            // Both row prefabs share one FriendKing asset as uiKingRoot. The own-friend row
            // carries five buttons (give, get, delete, info and point), each delegate pointed back
            // at the row; the recommended row carries only the request button.
            UIMyFriendListItemController own = Host.Prefab<UIMyFriendListItemController>("MyFriendRow");
            UIFriendListItemController other = Host.Prefab<UIFriendListItemController>("FriendRow");
            GameObject king = Player.Asset("FriendKing");
            king.AddComponent<UIKingdomController>();
            own.uiKingRoot = other.uiKingRoot = king;
            LaunchScene.Child(own.gameObject, "Give").AddComponent<GiveDiamondToFriendDelegate>().itemCtrl = own;
            LaunchScene.Child(own.gameObject, "Get").AddComponent<GetDiamondFromFriendDelegate>().itemCtrl = own;
            LaunchScene.Child(own.gameObject, "Delete").AddComponent<DeleteFriendFromFriendListDelegate>().itemCtrl = own;
            LaunchScene.Child(own.gameObject, "Info").AddComponent<ShowFriendInfoDelegate>().uiRootCtrl = own;
            LaunchScene.Child(own.gameObject, "Point").AddComponent<SendFriendPointDelegate>().friendItemCtrl = own;
            LaunchScene.Child(other.gameObject, "Request").AddComponent<SendFriendRequestDelegate>().RecCtrl = other;
            // The recommended row gets an ActionProcessor with an empty ActionCollection before
            // AddAction registers RequestFriendFieldAction under the "Game.requestFriend.field"
            // key on that same object.
            other.gameObject.AddComponent<FennoDex.Action.ActionProcessor>().actionList = new FennoDex.Action.ActionCollection();
            LaunchScene.AddAction<RequestFriendFieldAction>(other.gameObject, other.gameObject, "Game.requestFriend.field");

            // itemPrefab1 is the own-friend row and itemPrefab2 the recommended one; the tests
            // read own friends from gridTrans1 and recommendations from gridTrans2.
            UIFriendListController panel = Player.Asset("UIFriend").AddComponent<UIFriendListController>();
            panel.itemPrefab1 = own.gameObject;
            panel.itemPrefab2 = other.gameObject;
            // Wire returns the panel it is given, so gridTrans1 is reachable on the same line to
            // add the UIGrid the own-friend rows are laid out under.
            Host.Wire(panel).gridTrans1.gameObject.AddComponent<UIGrid>();
            FriendFindDelegate find = LaunchScene.Child(panel.gameObject, "Find").AddComponent<FriendFindDelegate>();
            // The find button uses the same panel for both fields; the tests set panel.friendId
            // before clicking it, so that input holds the nickname searched.
            find.friendListCtrl = find.uiRootCtrl = panel;
            LaunchScene.Child(panel.gameObject, "Quick").AddComponent<QuickGetAndGiveDiamondDelegate>().uiRootCtrl = panel;

            UIFriendFindController found = Host.Prefab<UIFriendFindController>("UIFriendFind");
            found.uiKingRoot = king;
            // The "#ago" text is a template: the find test expects "1D2H5Mago", the "#" replaced
            // by the time since the found player's last login.
            found.timeLabel.text = "#ago";
            // The found-player view's Send button mails the friend request; the profile view's
            // buttons delete or visit, and both views reuse the king asset of the rows.
            LaunchScene.Child(found.gameObject, "Send").AddComponent<ConfirmSendMailDelegate>().friendFindCtrl = found;
            UIFriendInfoController info = Host.Prefab<UIFriendInfoController>("UIFriendMessage");
            info.uiKingRoot = king;
            LaunchScene.Child(info.gameObject, "Delete").AddComponent<DeleteFriendDelegate>().rootCtrl = info;
            LaunchScene.Child(info.gameObject, "Visit").AddComponent<VisitFriendDelegate>().friendInfoCtrl = info;
        }

        /// <summary>Opens the friend list through OpenFriendListDelegate: own friends f2 and f1 (level 5), recommended r1.</summary>
        static UIFriendListController OpenFriends(Host h, Action<MSocialOperation> more = null)
        {
            // FriendPanels runs before the click so the prefabs exist when the delegate opens the
            // panel. The responder fills the client's own request instead of building a new
            // message, so the reply keeps OpType RANDOMFRIEND.
            FriendPanels();
            h.Server.Responder = m =>
            {
                MSocialOperation s = (MSocialOperation)m;
                // f2 comes first with the older login (10 against 20), yet the list test expects
                // f1 in gridTrans1's first row, so the panel does its own ordering of the rows.
                s.FriendList = new List<DFriend> { Friend("f2", 5, 10), Friend("f1", 5, 20) };
                s.RandFriendList = new List<DFriend> { Friend("r1", 2, 0) };
                // more runs after the defaults, so a test can append to RandFriendList or
                // FriendList, or edit FriendList[1], which is f1.
                if (more != null) more(s);
                return s;
            };
            // The delegate needs only a host object; it is clicked with that object, and the wait
            // lasts until a UIFriendListController is on top, printing the logged exceptions if it
            // never appears.
            OpenFriendListDelegate open = new GameObject("OpenFriend").AddComponent<OpenFriendListDelegate>();
            open.onClick(open.gameObject);
            Assert.True(h.RunUntil(() => Host.Top<UIFriendListController>() != null), string.Join("\n", Player.Exceptions));
            return Host.Top<UIFriendListController>();
        }

        /// <summary>
        /// Unity's GetComponentInChildren searches the object itself and then its active
        /// descendants depth first and returns the first match, so calling it on one row reaches
        /// that row's button, while on a panel it reaches the panel's own first match.
        /// </summary>
        static T In<T>(Component panel) where T : Component
        {
            return panel.GetComponentInChildren<T>();
        }

        /// <summary>
        /// Clearing before installing the responder means Received, and the requests read back
        /// afterwards, cover only what was sent after this call. The clear takes the list's lock,
        /// as the other reads of Received in this class do, because requests are added to it on the
        /// server side.
        /// </summary>
        static void Answer(Host h, Func<TBase, TBase> responder)
        {
            lock (h.Server.Received) h.Server.Received.Clear();
            h.Server.Responder = responder;
        }

        [Fact]
        public void FriendListShowsOwnAndRecommendedFriends()
        {
            using (Host h = Home(Friends))
            {
                UIFriendListController panel = OpenFriends(h);
                // Opening the list is a single RANDOMFRIEND request; its reply carries both
                // FriendList and RandFriendList.
                Assert.Equal(MSocialOperationConstants.RANDOMFRIEND, h.Sent<MSocialOperation>().OpType);
                // The count is the two FriendList entries; on failure the message prints the
                // exceptions the player logged.
                Assert.True(panel.friendNum.text == "2", string.Join("\n", Player.Exceptions));
                Assert.Equal("30", panel.maxFriendNum.text);
                UIMyFriendListItemController first = panel.gridTrans1.GetChild(0).GetComponent<UIMyFriendListItemController>();
                Assert.Equal("n-f1", first.name.text);
                // VIP level 12 from Friend is drawn digit by digit: vip1 shows 1 and vip2 shows 2.
                Assert.Equal("vipshuzi-1", first.vip1.spriteName);
                Assert.Equal("vipshuzi-2", first.vip2.spriteName);
                // These follow the Friends state: f1 has a gift to collect, is not yet given to
                // and has JudgeFriendBox 1, so all three controls are on; f2 is already given to
                // and has JudgeFriendBox 0, so all three are off.
                Assert.True(first.getButton.isEnabled && first.giveButton.isEnabled && first.baoxiang.activeSelf);
                // myfriendListItme is keyed by friend id, which reaches f2's row without depending
                // on the grid order.
                UIMyFriendListItemController second = panel.myfriendListItme["f2"];
                Assert.False(second.getButton.isEnabled || second.giveButton.isEnabled || second.baoxiang.activeSelf);
                // The quick button stays on while at least one friend still has a gift to give or
                // collect.
                Assert.True(panel.giveandgetButton.isEnabled);
                UIFriendListItemController recommended = panel.gridTrans2.GetChild(0).GetComponent<UIFriendListItemController>();
                Assert.Equal("n-r1", recommended.name.text);
                Assert.True(recommended.friendRequest.isEnabled);
                Assert.Empty(Player.Exceptions);
            }
        }
    
        [Fact]
        public void FindPlayerShowsTheFoundPlayerAndSendsTheRequestMail()
        {
            // The own kingdom uses image 2, which the sent request mail is expected to carry as
            // Face "kingdom-2".
            using (Host h = Home(e => { Friends(e); e.Kingdom = new DKingdom { Id_I = "k1", KingdomImage = 2, EquipList = new List<DEquip>() }; }, KingHead))
            {
                UIFriendListController panel = OpenFriends(h);
                DFriend found = Friend("x1", 7, 0);
                // The login is set 26 hours and 5 minutes, that is 1565 minutes or 93,900,000 ms,
                // before the game clock: 1 day, 2 hours and 5 minutes, which the view writes as
                // "1D2H5M" into the "#ago" template.
                found.LastLoginTime = FennoDexApplication.Instance.getGlobalTime() - (26 * 60 + 5) * 60000L;
                found.PlayerList = new List<string>();
                // The reply puts found into the request's Friend field; it only matters once a
                // search is actually sent.
                Answer(h, m => { ((MSocialOperation)m).Friend = found; return m; });
                // Hero is the player's own nickname, as the request mail text in the next test
                // shows; searching it sends nothing, and five runs later Received is still empty.
                panel.friendId.value = "Hero";
                In<FriendFindDelegate>(panel).onClick(panel.gameObject);
                h.RunUntil(() => false, 5);
                Assert.Empty(h.Server.Received);

                panel.friendId.value = "n-x1";
                In<FriendFindDelegate>(panel).onClick(panel.gameObject);
                // Searching another nickname sends FINDFRIEND with that nickname and opens
                // UIFriendFind on the reply's Friend, showing its name, level 7 and the elapsed
                // time.
                Assert.True(h.RunUntil(() => Host.Top<UIFriendFindController>() != null));
                MSocialOperation sent = h.Sent<MSocialOperation>();
                Assert.Equal(MSocialOperationConstants.FINDFRIEND, sent.OpType);
                Assert.Equal("n-x1", sent.NickName);
                UIFriendFindController view = Host.Top<UIFriendFindController>();
                Assert.Equal("n-x1", view.name.text);
                Assert.Equal("7", view.level.text);
                Assert.Equal("1D2H5Mago", view.timeLabel.text);

                // The echoed SEND_MAIL reply adds nothing; the request mail itself must carry type
                // 1, the player p1 as owner and the kingdom face.
                Answer(h, m => m);
                In<ConfirmSendMailDelegate>(view).onClick(view.gameObject);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                MMail mail = h.Sent<MMail>();
                Assert.Equal(MMailConstants.SEND_MAIL, mail.OpType);
                Assert.Equal("x1", mail.PlayerId);
                Assert.Equal(1, mail.SendMail.Type);
                Assert.Equal("p1", mail.SendMail.OwnerId_K);
                Assert.Equal("kingdom-2", mail.SendMail.Face);
                // After sending, the dialog shows the same key as a repeated request, and the find
                // view is gone from uiAttach.
                Assert.Equal("error.have send this request", Host.Dialog());
                Assert.Null(UIManager.Instance.uiAttach.Find("UIFriendFind"));
            }
        }

        [Fact]
        public void FindPlayerRefusesARequestSentOrAFriendAlready()
        {
            using (Host h = Home(Friends))
            {
                UIFriendListController panel = OpenFriends(h);
                panel.friendId.value = "n-x1";
                // Each round puts p1 into one list of the found player: RequestFriendList for the
                // key starting with "error", PlayerList for the other key, and the search must
                // show that key instead of opening the view.
                foreach (string error in new[] { "error.have send this request", "ui.mail.message.byfreind" })
                {
                    DFriend found = Friend("x1", 7, 0);
                    found.PlayerList = new List<string>();
                    (error.StartsWith("error") ? found.RequestFriendList : found.PlayerList).Add("p1");
                    // found is a fresh local in each round, so the responder captures the current
                    // round's player.
                    Answer(h, m => { ((MSocialOperation)m).Friend = found; return m; });
                    In<FriendFindDelegate>(panel).onClick(panel.gameObject);
                    Assert.True(h.RunUntil(() => Host.Dialog() != null));
                    Assert.Equal(error, Host.Dialog());
                    // The refusal leaves no wait indicator showing.
                    Assert.False(UIManager.waiting.isShow);
                    // Confirming closes the dialog so the next round does not read this one.
                    Host.Top<ConfirmDialogue>().onConfirm();
                }
            }
        }
    
        [Fact]
        public void FriendRequestAndGiftMailsAreSent()
        {
            using (Host h = Home(e => { Friends(e); e.Kingdom = new DKingdom { Id_I = "k1", KingdomImage = 2, EquipList = new List<DEquip>() }; }, KingHead))
            {
                // r2 is added second and given 30 players, equal to the maxFriendNum of 30 the
                // list test shows, so r2's own list is full.
                UIFriendListController panel = OpenFriends(h, s =>
                {
                    s.RandFriendList.Add(Friend("r2", 1, 0));
                    for (int i = 0; i < 30; i++) s.RandFriendList[1].PlayerList.Add("x" + i);
                });
                Answer(h, m => m);
                UIFriendListItemController r1 = panel.gridTrans2.GetChild(0).GetComponent<UIFriendListItemController>();
                In<SendFriendRequestDelegate>(r1).onClick(r1.gameObject);
                // The request button turns off once the mail is sent, which is what the wait keys
                // on.
                Assert.True(h.RunUntil(() => !r1.friendRequest.isEnabled));
                MMail mail = h.Sent<MMail>();
                Assert.Equal(MMailConstants.SEND_MAIL, mail.OpType);
                Assert.Equal("r1", mail.PlayerId);
                Assert.Equal("r1", mail.SendMail.GetMailPlayerId);
                Assert.Equal(1, mail.SendMail.Type);
                // The content is the sender's nickname followed by the key ui.mail.IsAddFriend;
                // keys appear as plain strings throughout these tests.
                Assert.Equal("Hero" + "ui.mail.IsAddFriend", mail.SendMail.MailContent);
                Assert.Equal("kingdom-2", mail.SendMail.Face);

                // A player whose friend list is full gets no request: the confirm dialog says so.
                Answer(h, m => m);
                // There is no wait before the dialog check: the full-list refusal shows its dialog
                // during onClick itself, and five runs later nothing has been sent.
                UIFriendListItemController r2 = panel.gridTrans2.GetChild(1).GetComponent<UIFriendListItemController>();
                In<SendFriendRequestDelegate>(r2).onClick(r2.gameObject);
                Assert.Equal("ui.buy.equip.no.enough.money", Host.Dialog());
                h.RunUntil(() => false, 5);
                Assert.Empty(h.Server.Received);
                Host.Top<ConfirmDialogue>().onConfirm();
                // Confirming returns to the same friend list panel, not a new one.
                Assert.Same(panel, Host.Top<UIFriendListController>());

                // The gift mail to a friend: all panels close.
                Answer(h, m => m);
                UIMyFriendListItemController f1 = panel.myfriendListItme["f1"];
                // The point delegate sends a type 0 mail to f1, and the wait is for every panel to
                // be closed.
                In<SendFriendPointDelegate>(f1).onClick(f1.gameObject);
                Assert.True(h.RunUntil(() => UIManager.Instance.getCurUI() == null), string.Join("\n", Player.Exceptions));
                mail = h.Sent<MMail>();
                Assert.Equal(0, mail.SendMail.Type);
                Assert.Equal("f1", mail.PlayerId);

                // From a rival kingdom's panel.
                Answer(h, m => m);
                // A bare UIKingEnemyInfo is wired and given only the enemy kingdom id k9, which
                // becomes the mail's PlayerId; its addFriendButon turns off once the mail is sent.
                UIKingEnemyInfo rival = Host.Wire(new GameObject("UIKingEnemyInfo").AddComponent<UIKingEnemyInfo>());
                rival.enemy = new DKingdom { Id_I = "k9" };
                SendKingFriendRequestDelegate king = LaunchScene.Child(rival.gameObject, "Add").AddComponent<SendKingFriendRequestDelegate>();
                king.RecCtrl = rival;
                king.onClick(king.gameObject);
                Assert.True(h.RunUntil(() => !rival.addFriendButon.isEnabled));
                mail = h.Sent<MMail>();
                Assert.Equal("k9", mail.PlayerId);
                Assert.Equal(1, mail.SendMail.Type);
                Assert.Equal("kingdom-2", mail.SendMail.Face);
                Assert.Empty(Player.Exceptions);
            }
        }
    
        [Fact]
        public void FriendProfileShowsTheFriendAndDeletesLikeTheRow()
        {
            using (Host h = Home(Friends))
            {
                // FriendList[1] is f1 in OpenFriends' reply; its counts feed the profile labels,
                // with ExpansionNum shown as dungeonNum.
                UIFriendListController panel = OpenFriends(h, s => { s.FriendList[1].HeroNum = 8; s.FriendList[1].ExpansionNum = 4; s.FriendList[1].BuildingNum = 6; });
                UIMyFriendListItemController f1 = panel.myfriendListItme["f1"];
                In<ShowFriendInfoDelegate>(f1).onClick(f1.gameObject);
                Assert.True(h.RunUntil(() => Host.Top<UIFriendInfoController>() != null));
                UIFriendInfoController info = Host.Top<UIFriendInfoController>();
                Assert.Equal("5", info.level.text);
                Assert.Equal("8", info.heroNum.text);
                Assert.Equal("4", info.dungeonNum.text);
                Assert.Equal("6", info.buildingNum.text);
                // The friend list panel is hidden, not destroyed, while the profile is on top; the
                // same object is later checked for the updated count.
                Assert.False(panel.gameObject.activeInHierarchy);

                // Deleting replies with a PlayerProfile of Mark 2, which must replace
                // Vars["DPlayerProfile"].
                Answer(h, m => { ((MSocialOperation)m).PlayerProfile = new DPlayerProfile { Id_I = "p1", Mark = 2, Level = 3, NickName_K = "Hero", CurRes = new List<long> { 100, 20 } }; return m; });
                In<DeleteFriendDelegate>(info).onClick(info.gameObject);
                // After the delete the friend list is back on top with f1's row removed, the count
                // at 1 and deleteFriendId gone from Vars.
                Assert.True(h.RunUntil(() => Host.Top<UIFriendListController>() != null));
                MSocialOperation sent = h.Sent<MSocialOperation>();
                Assert.Equal(MSocialOperationConstants.DELETEFRIEND, sent.OpType);
                Assert.Equal("f1", sent.FriendPlayerId);
                Assert.Equal(2L, (Vars["DPlayerProfile"] as DPlayerProfile).Mark);
                Assert.Equal("1", panel.friendNum.text);
                Assert.False(panel.myfriendListItme.ContainsKey("f1"));
                Assert.False(Vars.ContainsKey("deleteFriendId"));

                // Deleted from its row in the list.
                UIMyFriendListItemController f2 = panel.myfriendListItme["f2"];
                // Deleting from the row reuses the last responder, so that reply carries the
                // profile too; the count reaches 0 and gridTrans1 has no rows left.
                In<DeleteFriendFromFriendListDelegate>(f2).onClick(f2.gameObject);
                Assert.True(h.RunUntil(() => panel.friendNum.text == "0"));
                Assert.Equal("f2", h.Sent<MSocialOperation>().FriendPlayerId);
                Assert.Equal(0, panel.gridTrans1.childCount);
                Assert.Empty(Player.Exceptions);
            }
        }
    
        /// <summary>
        /// Sender, owner and content derive from the id as "from-", "o-" and "text-"; the owner id
        /// becomes the PlayerId of bed and friend-request answers. Materials starts empty and
        /// non-null so one mail can be given an award.
        /// </summary>
        static DMail Mail(string id, int type, bool read, string time)
        {
            return new DMail { Id_I = id, Type = type, HaveRead = read, Time = time, NickName_K = "from-" + id, OwnerId_K = "o-" + id, MailContent = "text-" + id, Materials = new List<string>() };
        }

        /// <summary>The Home scene's mailbox, and the UIMail and UIMailPopup-1 panels with their rows and buttons.</summary>
        static void MailBox(GameObject home)
        {
            // The mailbox button is a wired MailBoxController on the Home scene's MailBox child;
            // its mark is checked after the mail panel closes.
            Host.Wire(LaunchScene.Child(home, "MailBox").AddComponent<MailBoxController>());
            UIMailItemController row = Host.Prefab<UIMailItemController>("MailRow");
            // The row's system sprite starts inactive; type 2 rows are expected to show it with
            // sprite gmyoujian.
            row.system.gameObject.SetActive(false);
            LaunchScene.Child(row.gameObject, "Open").AddComponent<OpenMailDelegate>().uiRootCtrl = row;
            UIMailBoxController box = Host.Prefab<UIMailBoxController>("UIMail");
            box.mailItem = row.gameObject;
            box.gridTrans1.gameObject.AddComponent<UIGrid>();
            box.gridTrans2.gameObject.AddComponent<UIGrid>();
            LaunchScene.Child(box.gameObject, "All").AddComponent<GainAllMailResDelegate>().uiRootCtrl = box;
            LaunchScene.Child(box.gameObject, "Update").AddComponent<UpdateMailDelegate>().uiRootCtrl = box;
            UIAwardItemController award = Host.Prefab<UIAwardItemController>("MailAward");
            // The award row holds one key and value pair, diamond to ui-icon-daibi-2; the s2
            // material "r1X50" is expected with that icon and the count "X50".
            award.textureNames = new StringCollection { keys = { "diamond" }, values = { "ui-icon-daibi-2" } };
            UIMailPopupController popup = Host.Prefab<UIMailPopupController>("UIMailPopup-1");
            popup.awardItem = award.gameObject;
            LaunchScene.Child(popup.gameObject, "Accept").AddComponent<MailAcceptDelegate>().uiRootCtrl = popup;
        }

        /// <summary>
        /// The bag id b1 is what the GAIN_MAIL_RES and GAIN_All_RES requests carry, and the city's
        /// BagId points at the same bag.
        /// </summary>
        static void Bag(MEnterGame e)
        {
            e.BagProfile = new DBag { Id_I = "b1" };
            e.CityProfile.BagId = "b1";
        }

        /// <summary>Opens the mailbox from the Home scene: two system mails (one read), a friend request and a read gift.</summary>
        static UIMailBoxController OpenMailBox(Host h)
        {
            // Five mails: s1 and s2 of type 2 with s1 read, g1 of type 0 read, q1 of type 1 unread
            // and b1 of type 3 unread; only s2 gets a material. The wait requires the panel to be
            // active as well as on top.
            Answer(h, m =>
            {
                ((MMail)m).MailList = new List<DMail> { Mail("s1", 2, true, "2015-03-01 10:00:00"), Mail("s2", 2, false, "2015-03-02 10:00:00"), Mail("g1", 0, true, "2015-03-01 09:00:00"), Mail("q1", 1, false, "2015-03-03 10:00:00"), Mail("b1", 3, false, "2015-03-02 12:00:00") };
                ((MMail)m).MailList[1].Materials.Add("r1X50");
                return m;
            });
            // The click goes straight to the scene's MailBoxController, not through a delegate.
            h.Scene.GetComponentInChildren<MailBoxController>().onClick();
            Assert.True(h.RunUntil(() => Host.Top<UIMailBoxController>() != null && Host.Top<UIMailBoxController>().gameObject.activeSelf), string.Join("\n", Player.Exceptions));
            return Host.Top<UIMailBoxController>();
        }

        /// <summary>
        /// Returns the id of the mail a grid row displays, so the order checks compare ids.
        /// </summary>
        static string Row(Transform grid, int i)
        {
            return grid.GetChild(i).GetComponent<UIMailItemController>().mailData.Id_I;
        }

        [Fact]
        public void MailboxListsSystemAndOtherMailUnreadFirst()
        {
            using (Host h = Home(null, MailBox))
            {
                UIMailBoxController box = OpenMailBox(h);
                MMail sent = h.Sent<MMail>();
                // Opening sends GET_MAIL_LIST for the player p1.
                Assert.Equal(MMailConstants.GET_MAIL_LIST, sent.OpType);
                Assert.Equal("p1", sent.PlayerId);
                // Type 2 mails go into gridTrans2 with the unread s2 before the read s1; the rest
                // go into gridTrans1 as b1, q1, g1, the read g1 last.
                Assert.Equal("s2", Row(box.gridTrans2, 0));
                Assert.Equal("s1", Row(box.gridTrans2, 1));
                Assert.Equal("b1", Row(box.gridTrans1, 0));
                Assert.Equal("q1", Row(box.gridTrans1, 1));
                Assert.Equal("g1", Row(box.gridTrans1, 2));
                UIMailItemController first = box.gridTrans2.GetChild(0).GetComponent<UIMailItemController>();
                Assert.Equal("from-s2", first.senderName.text);
                Assert.Equal("text-s2", first.mailDiscription.text);
                // The type 2 row shows the system sprite gmyoujian, and only the unread row its
                // newFlag.
                Assert.Equal("gmyoujian", first.system.spriteName);
                Assert.True(first.newFlag.activeSelf);
                Assert.False(box.gridTrans2.GetChild(1).GetComponent<UIMailItemController>().newFlag.activeSelf);
                // redPoint is on while unread mail exists, and both empty labels are off because
                // each grid has rows.
                Assert.True(box.redPoint.activeSelf);
                Assert.False(box.emptyLabel1.activeSelf || box.emptyLabel2.activeSelf);

                // Refreshed: the server's list is drawn again.
                Answer(h, m => { ((MMail)m).MailList = new List<DMail> { Mail("s3", 2, false, "2015-03-05 10:00:00") }; return m; });
                // The refresh reply holds only s3, a type 2 mail, so gridTrans1 empties and
                // emptyLabel1 comes on; the wait also needs the wait indicator gone, and the
                // delegate is called with null.
                In<UpdateMailDelegate>(box).onClick(null);
                Assert.True(h.RunUntil(() => box.gridTrans1.childCount == 0 && !UIManager.waiting.isShow));
                Assert.Equal(MMailConstants.GET_MAIL_LIST, h.Sent<MMail>().OpType);
                Assert.Equal("s3", Row(box.gridTrans2, 0));
                Assert.True(box.emptyLabel1.activeSelf);

                // Closing it leaves the mailbox marked: unread mail is waiting.
                MailBoxController mailBox = h.Scene.GetComponentInChildren<MailBoxController>();
                // The mark is off while the mail panel is open, and popping the panel turns it on
                // while the unread s3 remains.
                Assert.False(mailBox.mark.activeSelf);
                UIManager.Instance.popUI();
                Assert.True(mailBox.mark.activeSelf);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void ReadingAndClaimingMailsMergesTheAwardsAndDropsTheMail()
        {
            // Bag supplies the bag id the claim requests carry.
            using (Host h = Home(Bag, MailBox))
            {
                UIMailBoxController box = OpenMailBox(h);
                Answer(h, m => m);
                UIMailItemController s2 = box.gridTrans2.GetChild(0).GetComponent<UIMailItemController>();
                // Opening an unread mail sends CHANGE_MAIL_STATE with its id before the popup
                // shows.
                In<OpenMailDelegate>(s2).onClick(s2.gameObject);
                Assert.True(h.RunUntil(() => Host.Top<UIMailPopupController>() != null));
                Assert.Equal(MMailConstants.CHANGE_MAIL_STATE, h.Sent<MMail>().OpType);
                Assert.Equal("s2", h.Sent<MMail>().MailId);
                UIMailPopupController popup = Host.Top<UIMailPopupController>();
                Assert.Equal("from-s2", popup.senderName.text);
                // A type 2 mail's title is the bysystem key, and the send time is the mail's Time
                // string unchanged.
                Assert.Equal("ui.mail.message.bysystem", popup.mailTitle.text);
                Assert.Equal("text-s2", popup.mailContent.text);
                Assert.Equal("2015-03-02 10:00:00", popup.sendTime.text);
                UIAwardItemController award = popup.gridTrans.GetChild(0).GetComponent<UIAwardItemController>();
                Assert.Equal("ui-icon-daibi-2", award.resIconSprite.spriteName);
                // The material "r1X50" shows as the icon ui-icon-daibi-2 with the count text
                // "X50".
                Assert.Equal("X50", award.resItemNum.text);

                Answer(h, m =>
                {
                    // The award carries one prop and a profile whose second resource is 70;
                    // claiming must store both, replacing PropList and DPlayerProfile in Vars.
                    AwardWrapper award1 = new AwardWrapper { PropList = new List<DProp> { new DProp { Id_I = "pr1", RefId = "prop-1", PropNum = 2 } }, PlayerProfile = new DPlayerProfile { Id_I = "p1", Mark = 3, Level = 3, CurRes = new List<long> { 100, 70 } } };
                    ((MMail)m).Award = new List<AwardWrapper> { award1 };
                    return m;
                });
                // Accept sends GAIN_MAIL_RES with the mail, player and bag ids and returns to the
                // mailbox, where s2's row is gone and s1 is left.
                In<MailAcceptDelegate>(popup).onClick(popup.gameObject);
                Assert.True(h.RunUntil(() => Host.Top<UIMailBoxController>() != null));
                MMail sent = h.Sent<MMail>();
                Assert.Equal(MMailConstants.GAIN_MAIL_RES, sent.OpType);
                Assert.Equal("s2", sent.MailId);
                Assert.Equal("p1", sent.PlayerId);
                Assert.Equal("b1", sent.BagId);
                Assert.Equal(70L, (Vars["DPlayerProfile"] as DPlayerProfile).CurRes[1]);
                Assert.Equal("prop-1", (Vars["PropList"] as List<DProp>)[0].RefId);
                Assert.Equal(1, box.gridTrans2.childCount);
                Assert.Equal("s1", Row(box.gridTrans2, 0));

                // A bed mail opens the bed, a friend request is accepted, both for their sender.
                foreach (string id in new[] { "b1", "q1" })
                {
                    // Each round takes gridTrans1's first row: b1 first, then q1 once b1's row is
                    // gone. The type 1 mail is answered with ACCEPT_FRIEND and the type 3 mail
                    // with OPEN_BED, each for PlayerId "o-" plus the mail id, the owner.
                    UIMailItemController row = box.gridTrans1.GetChild(0).GetComponent<UIMailItemController>();
                    Answer(h, m => m);
                    In<OpenMailDelegate>(row).onClick(row.gameObject);
                    Assert.True(h.RunUntil(() => Host.Top<UIMailPopupController>() != null));
                    In<MailAcceptDelegate>(Host.Top<UIMailPopupController>()).onClick(null);
                    Assert.True(h.RunUntil(() => Host.Top<UIMailBoxController>() != null));
                    sent = h.Sent<MMail>();
                    Assert.Equal(id == "q1" ? MMailConstants.ACCEPT_FRIEND : MMailConstants.OPEN_BED, sent.OpType);
                    Assert.Equal("o-" + id, sent.PlayerId);
                    Assert.Equal(id, sent.MailId);
                }
                // Only the read gift g1 remains in gridTrans1.
                Assert.Equal("g1", Row(box.gridTrans1, 0));

                // Claim all: the server's list replaces the mailbox's.
                Answer(h, m => { ((MMail)m).MailList = new List<DMail>(); return m; });
                // The claim-all reply's empty MailList replaces the displayed mails, leaving both
                // grids empty and emptyLabel1 on.
                In<GainAllMailResDelegate>(box).onClick(box.gameObject);
                Assert.True(h.RunUntil(() => box.emptyLabel1.activeSelf));
                sent = h.Sent<MMail>();
                // GAIN_All_RES carries the bag id b1 as well.
                Assert.Equal(MMailConstants.GAIN_All_RES, sent.OpType);
                Assert.Equal("b1", sent.BagId);
                Assert.Equal(0, box.gridTrans1.childCount + box.gridTrans2.childCount);
                Assert.Empty(Player.Exceptions);
            }
        }
    
        [Fact]
        public void NoticesArePolledAndTickOneAfterAnother()
        {
            using (Host h = Home())
            {
                // n2 is listed first with TimeStamp 20 and n1 second with 10, yet the ticker shows
                // First before Second.
                List<DNotice> notices = new List<DNotice> { new DNotice { Id_I = "n2", Content = "Second", TimeStamp = 20 }, new DNotice { Id_I = "n1", Content = "First", TimeStamp = 10 } };
                // The list is handed out once and then the local is nulled, so every later notice
                // poll gets a reply without notices; other message types pass through unchanged.
                Answer(h, m => { if (m is MNotice) { ((MNotice)m).ResNoticeList = notices; notices = null; } return m; });
                UINoticeController notice = UINoticeController.instance;
                // The first poll gets a longer limit of 200 runs before the ticker must show.
                Assert.True(h.RunUntil(() => notice.noticeObj.activeSelf, 200));
                Assert.True(h.Server.Received[0] is MNotice);
                Assert.Equal("First", notice.noticeText.text);

                // The ticker's tween ends and calls onFinish, as its prefab wires it: the next notice, then none.
                Assert.True(h.RunUntil(() => !notice.tween.enabled));
                notice.onFinish();
                Assert.Equal("Second", notice.noticeText.text);
                notice.onFinish();
                Assert.False(notice.noticeObj.activeSelf);

                // It goes on polling every 5 s.
                int polls = h.Server.Received.Count;
                // The count is taken before the wait, and the wait must produce exactly one more
                // notice poll.
                h.RunUntil(() => false, 130);
                Assert.Equal(polls + 1, h.Server.Received.FindAll(m => m is MNotice).Count);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void AnnouncementsShowTheServersByPriorityThenTheConfigured()
        {
            using (Host h = Home())
            {
                // The bill item and board prefabs must exist before the delegate opens the board.
                UIBillItemController item = Host.Prefab<UIBillItemController>("BillItem-1");
                Host.Prefab<UIBillBoardController>("UIBillBoard");
                // The server returns a1 at priority 1 and a2 at priority 5, in that order.
                Answer(h, m =>
                {
                    ((MAnnouncementList)m).AnnouncementList = new List<DAnnouncement> { new DAnnouncement { Id_I = "a1", Title = "low", Content = "c-low", Priority = 1 }, new DAnnouncement { Id_I = "a2", Title = "high", Content = "c-high", Priority = 5 } };
                    return m;
                });
                OpenAnnouncementDelegate open = new GameObject("Bill").AddComponent<OpenAnnouncementDelegate>();
                open.onClick(open.gameObject);
                Assert.True(h.RunUntil(() => Host.Top<UIBillBoardController>() != null));
                Assert.NotNull(h.Sent<MAnnouncementList>());
                Transform bills = Host.Top<UIBillBoardController>().billAnchor;
                // Three rows: the two server announcements, higher priority first, then one
                // configured row titled bill.spec; the second row's object is named after its
                // title, low.
                Assert.Equal(3, bills.childCount);
                Assert.Equal("high", bills.GetChild(0).GetComponent<UIBillItemController>().title.text);
                Assert.Equal("c-high", bills.GetChild(0).GetComponent<UIBillItemController>().content1.text);
                Assert.Equal("low", bills.GetChild(1).name);
                Assert.Equal("bill.spec", bills.GetChild(2).GetComponent<UIBillItemController>().title.text);
                // The wait indicator must be down once the board is shown.
                Assert.False(UIManager.waiting.isShow);
            }
        }
    
        /// <summary>
        /// CurRes[1] holds the diamonds: after a reply with Profile(2, 25) the main UI's
        /// diamondLabel shows 25. The tests tell stored profiles apart by Mark.
        /// </summary>
        static DPlayerProfile Profile(long mark, long diamonds)
        {
            return new DPlayerProfile { Id_I = "p1", Mark = mark, NickName_K = "Hero", Level = 3, CurRes = new List<long> { 100, diamonds } };
        }

        [Fact]
        public void DiamondsAreGivenAndCollectedOneByOneOrAllAtOnce()
        {
            using (Host h = Home(Friends))
            {
                // f3 is added with no gift history, so after f1 is settled it is the one friend
                // still to be given to.
                UIFriendListController panel = OpenFriends(h, s => s.FriendList.Add(Friend("f3", 1, 0)));
                DFriend mine = Vars["DFriend"] as DFriend;
                UIMyFriendListItemController f1 = panel.myfriendListItme["f1"];
                // Giving replies with an own friend record of Mark 1, which the panel stores as
                // Vars["DFriend"].
                Answer(h, m => { ((MSocialOperation)m).Friend = new DFriend { Id_I = "f1", Mark = 1 }; return m; });
                In<GiveDiamondToFriendDelegate>(f1).onClick(f1.gameObject);
                // f1's give button turns off, and the request's FriendIdList names only f1.
                Assert.True(h.RunUntil(() => !f1.giveButton.isEnabled));
                Assert.Equal(MSocialOperationConstants.GIVE_DIAMOND, h.Sent<MSocialOperation>().OpType);
                Assert.Equal(new List<string> { "f1" }, h.Sent<MSocialOperation>().FriendIdList);
                Assert.Equal(1L, (Vars["DFriend"] as DFriend).Mark);

                // Collecting replies with a friend record and a profile of 25 diamonds: the label
                // updates, the dialog shows the gift count key and getDiamondFriendIdList empties,
                // while the quick button stays on because f3 still has a gift to give.
                Answer(h, m => { MSocialOperation s = (MSocialOperation)m; s.Friend = new DFriend { Id_I = "f1", Mark = 2 }; s.PlayerProfile = Profile(2, 25); return s; });
                In<GetDiamondFromFriendDelegate>(f1).onClick(f1.gameObject);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal(MSocialOperationConstants.GET_DIAMOND, h.Sent<MSocialOperation>().OpType);
                Assert.False(f1.getButton.isEnabled);
                Assert.Equal("25", UIMainController.Instance.diamondLabel.text);
                Assert.Equal("ui.friend.getGiftNum", Host.Dialog());
                Assert.Empty(panel.getDiamondFriendIdList);
                Assert.True(panel.giveandgetButton.isEnabled);
                Host.Top<ConfirmDialogue>().onConfirm();

                // Given to the last friend one by one, the quick button goes off and sends nothing.
                UIMyFriendListItemController f3 = panel.myfriendListItme["f3"];
                // After giving to f3 no friend has anything to give or collect, so the quick
                // button turns off and a click on it sends nothing in five runs.
                Answer(h, m => { ((MSocialOperation)m).Friend = new DFriend { Id_I = "f3", Mark = 3 }; return m; });
                In<GiveDiamondToFriendDelegate>(f3).onClick(f3.gameObject);
                Assert.True(h.RunUntil(() => !f3.giveButton.isEnabled));
                Assert.False(panel.giveandgetButton.isEnabled);
                Answer(h, m => m);
                In<QuickGetAndGiveDiamondDelegate>(panel).onClick(panel.gameObject);
                h.RunUntil(() => false, 5);
                Assert.Empty(h.Server.Received);
                Assert.Empty(Player.Exceptions);
            }

            // All at once: the server collects from f1 and hands back the friends given to.
            using (Host h = Home(Friends))
            {
                // A fresh host restores the Friends state, so f1 can again be collected from.
                UIFriendListController panel = OpenFriends(h, s => s.FriendList.Add(Friend("f3", 1, 0)));
                // The reply's FriendList names f1 and f3, and afterwards both give buttons, f1's
                // get button and the quick button are off.
                Answer(h, m => { MSocialOperation s = (MSocialOperation)m; s.FriendList = new List<DFriend> { Friend("f1", 5, 20), Friend("f3", 1, 0) }; s.PlayerProfile = Profile(3, 25); return s; });
                In<QuickGetAndGiveDiamondDelegate>(panel).onClick(panel.gameObject);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal(MSocialOperationConstants.GET_GIVE_DIAMOND, h.Sent<MSocialOperation>().OpType);
                // The quick request's FriendIdList holds only f1, although f3 could also be given
                // to.
                Assert.Equal(new List<string> { "f1" }, h.Sent<MSocialOperation>().FriendIdList);
                Assert.Equal("ui.friend.getGifts", Host.Dialog());
                Assert.False(panel.myfriendListItme["f1"].getButton.isEnabled);
                Assert.False(panel.myfriendListItme["f1"].giveButton.isEnabled);
                Assert.False(panel.myfriendListItme["f3"].giveButton.isEnabled);
                Assert.False(panel.giveandgetButton.isEnabled);
                Assert.Empty(Player.Exceptions);
            }
        }
    
        /// <summary>The Home scene's guide, which a friend's home switches off.</summary>
        internal static void Guide(GameObject home)
        {
            // Wire returns the controller on the Guider child, which is assigned as the
            // HomeController's gameGuider.
            home.GetComponent<HomeController>().gameGuider = Host.Wire(LaunchScene.Child(home, "Guider").AddComponent<GameGuideNpcController>());
        }

        /// <summary>From the friend list to f1's profile, and visits f1's city: two buildings, what more adds.</summary>
        internal static void Visit(Host h, Action<MCityOperation> more)
        {
            // Goes through the friend list and f1's profile as a player would, then answers the
            // city request with the friend city fc1, f1's profile, a kingdom and two buildings.
            UIFriendListController panel = OpenFriends(h);
            UIMyFriendListItemController f1 = panel.myfriendListItme["f1"];
            In<ShowFriendInfoDelegate>(f1).onClick(f1.gameObject);
            Assert.True(h.RunUntil(() => Host.Top<UIFriendInfoController>() != null));
            Answer(h, m =>
            {
                MCityOperation c = (MCityOperation)m;
                c.ResCity = new DCity { Id_I = "fc1", SlotType = 3 };
                // The friend's CurRes[1] of 8 is what the main UI's diamond label shows during the
                // visit.
                c.ResPlayerProfile = new DPlayerProfile { Id_I = "f1", NickName_K = "n-f1", Level = 3, CurRes = new List<long> { 7, 8 }, TaskList = new List<DTask>() };
                c.ResKingdom = new DKingdom { Id_I = "fk1", KingdomImage = 1, EquipList = new List<DEquip>() };
                c.ResBuildingList = new List<DBuilding> { HomeTests.Building("fb1", 0, "building-1"), HomeTests.Building("fb2", 1, "building-1") };
                c.ResDungeonList = new List<DDungeon>();
                c.ResHeroList = new List<DHero>();
                // more is called after the defaults and without a null check, so every caller
                // passes one; it adds chest layers, heroes, floors or the harvest count.
                more(c);
                return c;
            });
            In<VisitFriendDelegate>(Host.Top<UIFriendInfoController>()).onClick(null);
            // The wait needs isFriendHome set, the scene switch finished and the friend city drawn
            // with both buildings.
            Assert.True(h.RunUntil(() => (bool)Vars["isFriendHome"] && !ReplaceSceneAction.isSwitching && HomeTests.City() != null && HomeTests.City().buildingTable.Count == 2), string.Join("\n", Player.Exceptions));
        }

        [Fact]
        public void VisitingAFriendOpensTheFriendsCity()
        {
            using (Host h = Home(Friends, Guide))
            {
                // The reply marks dungeon layer 2 as holding a chest.
                Visit(h, c => c.HaveBoxDungeonLayer = new List<int> { 2 });
                MCityOperation sent = h.Sent<MCityOperation>();
                // The city request is GET_INFO with the friend's id.
                Assert.Equal(MCityOperationConstants.GET_INFO, sent.OpType);
                Assert.Equal("f1", sent.Id);
                Assert.Null(UIManager.Instance.getCurUI());
                // The friend's city is stored under F-DCity while the player's own DCity c1 stays
                // in place.
                Assert.Equal("fc1", (Vars["F-DCity"] as DCity).Id_I);
                Assert.Equal(new List<int> { 2 }, Vars["haveBoxDungeonLayer"]);
                Assert.Equal(1, Vars["DungeonTaskLayer"]);
                UIMainController main = UIMainController.Instance;
                // In the friend's home the main UI turns to friend mode, with back shown and
                // leftBottom hidden, and its labels show the friend's diamonds and name.
                Assert.True(main.isFriend && main.back.activeSelf && !main.leftBottom.activeSelf);
                Assert.Equal("8", main.diamondLabel.text);
                Assert.Equal("n-f1", main.playerName.text);
                Assert.Equal("c1", (Vars["DCity"] as DCity).Id_I);
                Assert.False(UIManager.waiting.isShow);
            }
        }

        [Fact]
        public void AVisitReplyWithoutACityHidesTheWait()
        {
            using (Host h = Home(Friends, Guide))
            {
                UIMyFriendListItemController f1 = OpenFriends(h).myfriendListItme["f1"];
                In<ShowFriendInfoDelegate>(f1).onClick(f1.gameObject);
                Assert.True(h.RunUntil(() => Host.Top<UIFriendInfoController>() != null));
                // The echoed reply carries no city, so the visit does not start: the wait
                // indicator drops, the profile stays on top and isFriendHome is absent or false.
                Answer(h, m => m);
                In<VisitFriendDelegate>(Host.Top<UIFriendInfoController>()).onClick(null);
                Assert.True(h.RunUntil(() => !UIManager.waiting.isShow));
                Assert.NotNull(Host.Top<UIFriendInfoController>());
                Assert.False(Vars.ContainsKey("isFriendHome") && (bool)Vars["isFriendHome"]);
            }
        }
    
        [Fact]
        public void AFriendIsAskedToOpenABedOrTheDialogSaysThereIsNone()
        {
            // Each round builds its own host, first with f1 as a friend and then with an empty
            // friend list.
            foreach (bool friends in new[] { true, false })
                using (Host h = Home(e => { e.FriendList = friends ? new List<DFriend> { Friend("f1", 5, 0) } : new List<DFriend>(); }))
                {
                    // A bed of the building info panel: page 2, grid 3, its row's panel showing building b1.
                    GameObject page = new GameObject("2");
                    // The page starts inactive; the page and grid names 2 and 3 place the item as
                    // the bed's row, and the item's data is the panel holding building b1.
                    page.SetActive(false);
                    UIBuildingInfoItemController item = LaunchScene.Child(LaunchScene.Child(page, "3"), "item").AddComponent<UIBuildingInfoItemController>();
                    item.data = page.AddComponent<UIBuildingInfoController>();
                    item.data.buildingData = HomeTests.Building("b1", 0, "building-1");
                    item.gameObject.AddComponent<FennoDex.Action.ActionProcessor>().actionList = new FennoDex.Action.ActionCollection();
                    LaunchScene.AddAction<BuyFieldAction>(item.gameObject, item.gameObject, "Game.FriendBed");
                    RequestFriendOpenBedDelegate ask = LaunchScene.Child(LaunchScene.Child(item.gameObject, "bed"), "ask").AddComponent<RequestFriendOpenBedDelegate>();
                    ask.uiRoot = item.gameObject;
                    // The reply's extension carries the player's profile.
                    Answer(h, m => { ((MMail)m).Extension = new Dictionary<string, byte[]> { { typeof(DPlayerProfile).FullName, ThriftMessageTests.Serialize(Profile(6, 20)) } }; return m; });
                    // The reply's Extension maps DPlayerProfile's full type name to the Thrift
                    // bytes of a profile with Mark 6, which is expected in Vars afterwards.
                    ask.onClick(ask.gameObject);
                    // With no friends the dialog appears during onClick itself and the round ends
                    // with no request checked; the using block still disposes that host.
                    if (!friends)
                    {
                        Assert.Equal("ui.have.no.Friend", Host.Dialog());
                        continue;
                    }
                    Assert.True(h.RunUntil(() => h.Sent<MMail>() != null && !UIManager.waiting.isShow));
                    MMail mail = h.Sent<MMail>();
                    // The request is a type 3 mail to the one friend, carrying the bed id and
                    // building b1.
                    Assert.Equal(MMailConstants.SEND_MAIL, mail.OpType);
                    Assert.Equal("f1", mail.PlayerId);
                    Assert.Equal(3, mail.SendMail.Type);
                    Assert.Equal("9", mail.SendMail.BedId);
                    Assert.Equal("b1", mail.SendMail.BuildingId);
                    Assert.Equal(6L, (Vars["DPlayerProfile"] as DPlayerProfile).Mark);
                }
        }
    
        /// <summary>The main UI's chat panel: its open and close buttons, the input and send button, the table of lines.</summary>
        static void Chat(GameObject home)
        {
            // The chat object is the Chat child of the MainUI resource; the king head controller
            // is attached first.
            KingHead(home);
            GameObject chat = LaunchScene.Child(Resources.Load("MainUI") as GameObject, "Chat");
            OpenAndCloseChatDelegate open = Host.Wire(chat.AddComponent<OpenAndCloseChatDelegate>());
            open.TweenObj.AddComponent<TweenPosition>();
            open.shouruTrans = LaunchScene.Child(chat, "shouru").transform;
            open.zhangkaiTrans = LaunchScene.Child(chat, "zhangkai").transform;
            // Both left buttons get colliders so the test can see opening disable them and closing
            // enable them again.
            open.buttonLeft1.AddComponent<BoxCollider>();
            open.buttonLeft2.AddComponent<BoxCollider>();
            SendChatDelegate send = LaunchScene.Child(chat, "Send").AddComponent<SendChatDelegate>();
            send.input = LaunchScene.Child(chat, "Input").AddComponent<UIInput>();
            // One label serves as the input's label and as chatToWorld, and it also gets a UIInput
            // whose value must be empty after sending.
            send.input.label = send.chatToWorld = LaunchScene.Child(send.input.gameObject, "Label").AddComponent<UILabel>();
            send.chatToWorld.gameObject.AddComponent<UIInput>();
            send.tableTrans = LaunchScene.Child(chat, "Table").AddComponent<UITable>().transform;
            send.talkChatItem = Host.Prefab<UITalkChatItemController>("TalkChatItem").gameObject;
        }

        /// <summary>
        /// Sender "s-" and content "c-" plus the id, ChatCreateTime as given and an empty
        /// KingHeadIcon.
        /// </summary>
        static DChat Line(string id, long time)
        {
            return new DChat { Id_I = id, SenderName = "s-" + id, ChatContent = "c-" + id, ChatCreateTime = time, KingHeadIcon = "" };
        }

        [Fact]
        public void WorldChatOpensFromItsLevelAndAppendsTheNewLines()
        {
            // The kingdom image 2 is what the chat request sends as KingHead "2".
            using (Host h = Home(e => e.Kingdom = new DKingdom { Id_I = "k1", KingdomImage = 2, EquipList = new List<DEquip>() }, Chat))
            {
                OpenAndCloseChatDelegate open = UIMainController.Instance.GetComponentInChildren<OpenAndCloseChatDelegate>();
                // At the starting level, clicking zhangkai shows ui.talk.level and the chat stays
                // closed.
                open.onClick(open.zhangkaiTrans.gameObject);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.talk.level", Host.Dialog());
                Assert.True(open.zhangkaiTrans.gameObject.activeSelf);
                Host.Top<ConfirmDialogue>().onConfirm();

                (Vars["DPlayerProfile"] as DPlayerProfile).Level = 4;
                // At level 4 the same click opens the chat, swapping zhangkai for shouru and
                // disabling both left colliders.
                open.onClick(open.zhangkaiTrans.gameObject);
                Assert.True(open.shouruTrans.gameObject.activeSelf && !open.zhangkaiTrans.gameObject.activeSelf);
                Assert.False(open.buttonLeft1.GetComponent<BoxCollider>().enabled || open.buttonLeft2.GetComponent<BoxCollider>().enabled);

                SendChatDelegate send = UIMainController.Instance.GetComponentInChildren<SendChatDelegate>();
                // The text is filtered before sending: the request carries "hi**all" with king
                // head "2", and the input is cleared.
                send.chatToWorld.text = "hi gm all";
                // The reply lists c2 (time 20) before c1 (time 10), yet the table shows c1 first.
                Answer(h, m => { ((MChatOperation)m).ResChatWorldList = new List<DChat> { Line("c2", 20), Line("c1", 10) }; return m; });
                send.onClick(send.gameObject);
                Assert.True(h.RunUntil(() => send.tableTrans.childCount == 2));
                MChatOperation sent = h.Sent<MChatOperation>();
                Assert.Equal(MChatOperationConstants.SEND_WORLD_CHAT, sent.OpType);
                Assert.Equal("hi**all", sent.ChatContent);
                Assert.Equal("2", sent.KingHead);
                Assert.Equal("", send.chatToWorld.GetComponent<UIInput>().value);
                Assert.Equal("s-c1", send.tableTrans.GetChild(0).GetComponent<UITalkChatItemController>().nameLabel.text);
                Assert.Equal("c-c2", send.tableTrans.GetChild(1).GetComponent<UITalkChatItemController>().contentLabel.text);

                // Only the lines after the last one shown are added.
                send.chatToWorld.text = "again";
                // The second reply repeats c1 and c2 and adds c3 out of order; only c3, newer than
                // the last shown line, is appended, so the table and the main UI's chatList both
                // hold 3.
                Answer(h, m => { ((MChatOperation)m).ResChatWorldList = new List<DChat> { Line("c1", 10), Line("c3", 30), Line("c2", 20) }; return m; });
                send.onClick(send.gameObject);
                Assert.True(h.RunUntil(() => h.Sent<MChatOperation>() != null && send.tableTrans.childCount == 3));
                // Five more runs confirm that no duplicate row appears later.
                h.RunUntil(() => false, 5);
                Assert.Equal(3, send.tableTrans.childCount);
                Assert.Equal("s-c3", send.tableTrans.GetChild(2).GetComponent<UITalkChatItemController>().nameLabel.text);
                Assert.Equal(3, UIMainController.Instance.chatList.Count);

                // Nothing to send.
                send.chatToWorld.text = "  ";
                // Whitespace alone counts as empty: the dialog says so and nothing is sent.
                Answer(h, m => m);
                send.onClick(send.gameObject);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.word.isnull", Host.Dialog());
                Assert.Empty(h.Server.Received);

                // Clicking shouru closes the chat and enables the left colliders again.
                open.onClick(open.shouruTrans.gameObject);
                Assert.True(open.zhangkaiTrans.gameObject.activeSelf && open.buttonLeft1.GetComponent<BoxCollider>().enabled);
                Assert.Empty(Player.Exceptions);
            }
        }
    
        [Fact]
        public void DismissingAHeroEmptiesItsBedAndSendsItToTheBag()
        {
            // The entry holds one hero, h1 with RefId hero-1 at level 5.
            using (Host h = HeroTests.Home(e => e.HeroList = new List<DHero> { HeroTests.Hero("h1", "hero-1", 5) }))
            {
                HeroTests.HeroListPanel();
                UIHeroInfoController info = HeroTests.Details();
                // The expel button is added to the details prefab before the bag list opens it.
                LaunchScene.Child(info.gameObject, "Expel").AddComponent<ExpelDelegate>().rooCtrl = info.gameObject;
                new GameObject().AddComponent<OpenHeroBagListDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroListController>() != null));
                // The row named "0" opens h1's details, where canLeave is true.
                Host.Top<UIHeroListController>().gridTrans.Find("0").GetComponentInChildren<UIHeroCommonListDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroInfoController>() != null));
                info = Host.Top<UIHeroInfoController>();
                Assert.True(info.canLeave);

                // The reply edits the request's own ResHero to an empty HomeId and returns
                // building b1 and city c1, each with Mark 2.
                Answer(h, m =>
                {
                    MHeroOperation o = (MHeroOperation)m;
                    o.ResBuilding = HomeTests.Building("b1", 0, "building-1");
                    o.ResBuilding.Mark = 2;
                    o.ResCity = new DCity { Id_I = "c1", SlotType = 3, Mark = 2 };
                    o.ResHero.HomeId = "";
                    return o;
                });
                In<ExpelDelegate>(info).onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroListController>() != null), string.Join("\n", Player.Exceptions));
                MHeroOperation sent = h.Sent<MHeroOperation>();
                Assert.Equal(MHeroOperationConstants.EXPEL, sent.OpType);
                // The request names Pos 0 with IsHome true, city c1 and the hero h1.
                Assert.Equal(0, sent.Pos);
                Assert.True(sent.IsHome);
                Assert.Equal("c1", sent.CityId);
                Assert.Equal("h1", sent.ResHero.Id_I);
                // Afterwards the building stored in Vars and the drawn building both have no
                // staying hero, h1 moves from HeroList to HeroBagList with an empty HomeId, and
                // the stored city takes Mark 2.
                Assert.Empty((Vars["BuildingList"] as List<DBuilding>)[0].StayHero);
                Assert.Empty(HomeTests.City().buildingTable[0].data.StayHero);
                Assert.DoesNotContain(Vars["HeroList"] as List<DHero>, x => x.Id_I == "h1");
                Assert.Contains(Vars["HeroBagList"] as List<DHero>, x => x.Id_I == "h1" && x.HomeId == "");
                Assert.Equal(2L, (Vars["DCity"] as DCity).Mark);
            }
        }
    
        /// <summary>The UIGuild panel: the guild rows with their join buttons, the search and create buttons; and the create confirm dialog.</summary>
        static UIGuildNotCreatedController GuildPanel()
        {
            // Each guild row carries a join button; the Search and Create delegates are wired onto
            // the panel, and their guildName inputs are set by the tests before each click.
            UIGuildItemController row = Host.Prefab<UIGuildItemController>("GuildRow");
            LaunchScene.Child(row.gameObject, "Join").AddComponent<JoinGuildDelegate>().uiRootCtrl = row;
            UIGuildNotCreatedController panel = Host.Prefab<UIGuildNotCreatedController>("UIGuild");
            panel.itemPrefab = row.gameObject;
            panel.gridTrans.gameObject.AddComponent<UIGrid>();
            Host.Wire(LaunchScene.Child(panel.gameObject, "Search").AddComponent<SearchGuildDelegate>());
            Host.Wire(LaunchScene.Child(panel.gameObject, "Create").AddComponent<CreateGuildDelegate>());
            Host.Prefab<ConfirmDialogue>("CommonConfirm-2");
            return panel;
        }

        /// <summary>
        /// Name "name-" plus the id, so a search for "name-g9" matches the name of Guild("g9").
        /// </summary>
        static DGuild Guild(string id)
        {
            return new DGuild { Id_I = id, Name_K = "name-" + id, Announcement = "hello from " + id };
        }

        /// <summary>Opens the guild panel from Home: the server offers g1 and g2.</summary>
        static UIGuildNotCreatedController OpenGuild(Host h)
        {
            GuildPanel();
            // Guild requests are answered with g1 and g2; the wait needs both rows in itemTable,
            // not only the panel on top.
            Answer(h, m => { ((MGuildOperation)m).GuildList = new List<DGuild> { Guild("g1"), Guild("g2") }; return m; });
            new GameObject("Guild").AddComponent<OpenGuildDelegate>().onClick(null);
            Assert.True(h.RunUntil(() => Host.Top<UIGuildNotCreatedController>() != null && Host.Top<UIGuildNotCreatedController>().itemTable.Count == 2));
            return Host.Top<UIGuildNotCreatedController>();
        }

        [Fact]
        public void GuildsAreOfferedSearchedAndJoined()
        {
            using (Host h = Home())
            {
                UIGuildNotCreatedController panel = OpenGuild(h);
                // Opening sends RAND_GUILD.
                Assert.Equal(MGuildOperationConstants.RAND_GUILD, h.Sent<MGuildOperation>().OpType);
                UIGuildItemController g2 = panel.gridTrans.GetChild(1).GetComponent<UIGuildItemController>();
                Assert.Equal("name-g2", g2.guildName.text);

                Answer(h, m => m);
                // Joining g2 sends ACCEPT_APPLY with the guild and player ids and hides that row.
                In<JoinGuildDelegate>(g2).onClick(null);
                Assert.True(h.RunUntil(() => !g2.gameObject.activeSelf));
                MGuildOperation sent = h.Sent<MGuildOperation>();
                Assert.Equal(MGuildOperationConstants.ACCEPT_APPLY, sent.OpType);
                Assert.Equal("g2", sent.GuildId);
                Assert.Equal("p1", sent.PlayerId);

                // The search: no name, no such guild, then one found, which opens in its own guild panel.
                SearchGuildDelegate search = In<SearchGuildDelegate>(panel);
                // With no name the search refuses at once; the echo reply then has no Guild for
                // name-g9, giving noGuild after a FIND_GUILD request.
                search.onClick(null);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.confirm.error.noGuildName", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                search.guildName.value = "name-g9";
                search.onClick(null);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.confirm.error.noGuild", Host.Dialog());
                Assert.Equal(MGuildOperationConstants.FIND_GUILD, h.Sent<MGuildOperation>().OpType);
                Assert.Equal("name-g9", h.Sent<MGuildOperation>().GuildName);
                Host.Top<ConfirmDialogue>().onConfirm();
                // Only FIND_GUILD replies get g9, and the found guild opens as a second
                // UIGuildNotCreatedController holding a single row.
                Answer(h, m => { MGuildOperation o = (MGuildOperation)m; if (o.OpType == MGuildOperationConstants.FIND_GUILD) o.Guild = Guild("g9"); return o; });
                search.onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIGuildNotCreatedController>() != panel && Host.Top<UIGuildNotCreatedController>() != null && !UIManager.waiting.isShow));
                UIGuildNotCreatedController found = Host.Top<UIGuildNotCreatedController>();
                Assert.Equal(1, found.gridTrans.childCount);
                Assert.Equal("name-g9", found.gridTrans.GetChild(0).GetComponent<UIGuildItemController>().guildName.text);
                h.RunUntil(() => false, 5);
                // Under Received's lock, the only guild request since the last Answer is that
                // FIND_GUILD, so the second panel requests nothing when it opens.
                lock (h.Server.Received) Assert.Equal(new[] { MGuildOperationConstants.FIND_GUILD }, h.Server.Received.OfType<MGuildOperation>().Select(o => o.OpType));
                Assert.Empty(Player.Exceptions);
            }

            // A player in a guild has no guild panel to open.
            using (Host h = Home(e => e.PlayerProfile.GuildId = "g1"))
            {
                // With GuildId set the open delegate shows no panel at all within five runs.
                GuildPanel();
                new GameObject("Guild").AddComponent<OpenGuildDelegate>().onClick(null);
                h.RunUntil(() => false, 5);
                Assert.Null(UIManager.Instance.getCurUI());
            }
        }

        [Fact]
        public void AGuildIsCreatedWithEnoughDiamondsAndAName()
        {
            using (Host h = Home())
            {
                // The starting diamonds are too few: with a valid name the create is refused with
                // diamondNotEnough.
                UIGuildNotCreatedController panel = OpenGuild(h);
                CreateGuildDelegate create = In<CreateGuildDelegate>(panel);
                create.guildName.value = "Knights";
                Answer(h, m => m);
                create.onClick(null);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.confirm.error.diamondNotEnough", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();

                (Vars["DPlayerProfile"] as DPlayerProfile).CurRes[1] = 500;
                // With 500 diamonds in CurRes[1] the name check decides, and a whitespace name is
                // invalid; neither refusal has sent a request.
                create.guildName.value = "  ";
                create.onClick(null);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.confirm.error.invalidName", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.Empty(h.Server.Received);

                // A valid name and enough diamonds show the confirm dialog during onClick; only
                // confirming sends CREATE_GUILD with the name, the player p1 and an empty Icon,
                // and the panel stays on top.
                create.guildName.value = "Knights";
                create.onClick(null);
                Assert.Equal("ui.confirm.text.confirmCreateGuild", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.True(h.RunUntil(() => h.Sent<MGuildOperation>() != null && !UIManager.waiting.isShow));
                MGuildOperation sent = h.Sent<MGuildOperation>();
                Assert.Equal(MGuildOperationConstants.CREATE_GUILD, sent.OpType);
                Assert.Equal("Knights", sent.GuildName);
                Assert.Equal("p1", sent.PlayerId);
                Assert.Equal("", sent.Icon);
                Assert.Same(panel, Host.Top<UIGuildNotCreatedController>());
            }
        }
    
        /// <summary>The guild admin panels: the own guild with its two buttons, the applicants with accept and refuse,
        /// the members with leave, and a member's info.</summary>
        static void GuildAdminPanels()
        {
            // Prepares the own-guild panel with its applicants and members buttons, the applicant
            // row and list, the member row and list with the quit button, and the member info
            // whose rank and delete objects get their delegates.
            UIGuildCreatedController guild = Host.Prefab<UIGuildCreatedController>("UIGuildCreated");
            LaunchScene.Child(guild.gameObject, "Applicants").AddComponent<ShowGuildApplicantsController>().uiRootCtrl = guild;
            LaunchScene.Child(guild.gameObject, "Members").AddComponent<ShowGuildMembersDelegate>().uiRootCtrl = guild;
            UIGuildApplicantItemController applicant = Host.Prefab<UIGuildApplicantItemController>("GuildApplicantRow");
            LaunchScene.Child(applicant.gameObject, "Accept").AddComponent<AcceptApplicantDelegate>().uiRootCtrl = applicant;
            LaunchScene.Child(applicant.gameObject, "Refuse").AddComponent<RefuseApplicantDelegate>().uiRootCtrl = applicant;
            UIGuildApplicantsController applicants = Host.Prefab<UIGuildApplicantsController>("UIGuildApplicants");
            applicants.itemPrefab = applicant.gameObject;
            applicants.gridTrans.gameObject.AddComponent<UIGrid>();
            UIGuildMembersController members = Host.Prefab<UIGuildMembersController>("UIGuildMembers");
            UIGuildMemberItemController row = Host.Prefab<UIGuildMemberItemController>("GuildMemberRow");
            // The member row itself is the button: its delegate sits on the row object, not on a
            // child.
            row.gameObject.AddComponent<ShowGuildMemberInfoDelegate>().uiRootCtrl = row;
            members.itemPrefab = row.gameObject;
            members.gridTrans.gameObject.AddComponent<UIGrid>();
            LaunchScene.Child(members.gameObject, "Quit").AddComponent<QuitGuildDelegate>().uiRootCtrl = members;
            UIGuildMemberInfoController info = Host.Prefab<UIGuildMemberInfoController>("UIGuildMemberInfo");
            // raiseRank, reduceRank and deleteMember are objects of the info prefab; the boss test
            // sends onClick to the UIDelegate added here.
            info.raiseRank.AddComponent<RaiseRankDelegate>();
            info.reduceRank.AddComponent<ReduceRankDelegate>();
            info.deleteMember.AddComponent<DeleteMemberDelegate>();
        }

        /// <summary>
        /// Nickname "n-" plus the id at level 3; rank 0 is the boss, 1 a deputy and 2 an ordinary
        /// member, as the admin test's loop states.
        /// </summary>
        static DGuildMember Member(string id, int rank)
        {
            return new DGuildMember { Id_I = id, NickName = "n-" + id, Level = 3, Rank = rank };
        }

        /// <summary>Opens a panel of the bundle as "Game.PopUI" does.</summary>
        static T Open<T>(Host h, string bundle, string uiName, object param) where T : UIController
        {
            // The event carries uiName, bundleName and param in its Param map and is pushed on the
            // application's object; the wait also needs the wait indicator gone.
            FennoDex.Event.GameEvent e = FennoDex.Util.LuaUtil.createGameEvent("Game.PopUI");
            e.Param.Add("uiName", uiName);
            e.Param.Add("bundleName", bundle);
            e.Param.Add("param", param);
            FennoDex.Event.EventManager.Instance.pushEvent(e, FennoDexApplication.Instance.gameObject);
            Assert.True(h.RunUntil(() => Host.Top<T>() != null && !UIManager.waiting.isShow));
            return Host.Top<T>();
        }

        [Fact]
        public void GuildAdminShowsTheGuildItsApplicantsAndMembersByRank()
        {
            using (Host h = Home(e => e.PlayerProfile.GuildId = "g1"))
            {
                GuildAdminPanels();
                // One responder serves the whole test, branching on OpType: 0 gets guild g1, the
                // applicant list holds a1 and a2, the member list holds m2, p1 and m1 out of rank
                // order, and quitting leaves only m1.
                Answer(h, m =>
                {
                    MGuildOperation o = (MGuildOperation)m;
                    if (o.OpType == 0) o.Guild = Guild("g1");
                    if (o.OpType == MGuildOperationConstants.GET_APPLICANT_LIST) o.ApplicantList = new List<DGuildMember> { Member("a1", 2), Member("a2", 2) };
                    if (o.OpType == MGuildOperationConstants.GET_MEMBER_LIST) o.MemberList = new List<DGuildMember> { Member("m2", 2), Member("p1", 0), Member("m1", 1) };
                    if (o.OpType == MGuildOperationConstants.QUIT_GUILD) o.MemberList = new List<DGuildMember> { Member("m1", 1) };
                    return o;
                });
                // Opened with no param, the panel requests its guild by the profile's GuildId g1.
                UIGuildCreatedController guild = Open<UIGuildCreatedController>(h, "Home", "UIGuildCreated", null);
                Assert.Equal("g1", h.Sent<MGuildOperation>().GuildId);
                Assert.Equal("name-g1", guild.guildName.text);
                Assert.Equal("hello from g1", guild.announcement.text);

                In<ShowGuildApplicantsController>(guild).onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIGuildApplicantsController>() != null && !UIManager.waiting.isShow));
                Assert.Equal(MGuildOperationConstants.GET_APPLICANT_LIST, h.Sent<MGuildOperation>().OpType);
                Transform rows = Host.Top<UIGuildApplicantsController>().gridTrans;
                Assert.Equal("n-a1", rows.GetChild(0).GetComponent<UIGuildApplicantItemController>().name.text);
                // Accepting a1 sends ACCEPT_APPLY with the player p1 and member a1 and hides the
                // row; refusing a2 sends REFUSE_APPLY and hides the second row.
                In<AcceptApplicantDelegate>(rows.GetChild(0)).onClick(null);
                Assert.True(h.RunUntil(() => !rows.GetChild(0).gameObject.activeSelf));
                MGuildOperation sent = h.Sent<MGuildOperation>();
                Assert.Equal(MGuildOperationConstants.ACCEPT_APPLY, sent.OpType);
                Assert.Equal("p1", sent.PlayerId);
                Assert.Equal("a1", sent.MemberId);
                In<RefuseApplicantDelegate>(rows.GetChild(1)).onClick(null);
                Assert.True(h.RunUntil(() => !rows.GetChild(1).gameObject.activeSelf));
                Assert.Equal(MGuildOperationConstants.REFUSE_APPLY, h.Sent<MGuildOperation>().OpType);
                Assert.Equal("a2", h.Sent<MGuildOperation>().MemberId);
                // Popping returns to the own-guild panel so its members button can be used.
                UIManager.Instance.popUI();

                In<ShowGuildMembersDelegate>(guild).onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIGuildMembersController>() != null && !UIManager.waiting.isShow));
                UIGuildMembersController members = Host.Top<UIGuildMembersController>();
                Assert.Equal(MGuildOperationConstants.GET_MEMBER_LIST, h.Sent<MGuildOperation>().OpType);
                Assert.Equal("g1", h.Sent<MGuildOperation>().GuildId);
                // Rows are sorted by rank as p1 (0), m1 (1), m2 (2), and the rank text is the key
                // ui.guild.rank plus the rank.
                Assert.Equal(new[] { "n-p1", "n-m1", "n-m2" }, new[] { 0, 1, 2 }.Select(i => members.gridTrans.GetChild(i).GetComponent<UIGuildMemberItemController>().name.text));
                Assert.Equal("ui.guild.rank.1", members.gridTrans.GetChild(1).GetComponent<UIGuildMemberItemController>().rank.text);
                // The player's own member record is stored as DGuildMember.
                Assert.Equal("p1", (Vars["DGuildMember"] as DGuildMember).Id_I);

                // What the boss may do with himself, a deputy and an ordinary member, whose row opens his info.
                for (int i = 0; i < 3; i++)
                {
                    // memberList is in row order, so index i matches row i. reduceRank shows only
                    // for rank 1, raiseRank only for rank 2, and delete, devolve and weChat for
                    // everyone but rank 0.
                    DGuildMember member = members.memberList[i];
                    In<ShowGuildMemberInfoDelegate>(members.gridTrans.GetChild(i)).onClick(null);
                    UIGuildMemberInfoController info = Host.Top<UIGuildMemberInfoController>();
                    Assert.Equal(member.NickName, info.memberName.text);
                    Assert.Equal(member.Rank == 1, info.reduceRank.activeSelf);
                    Assert.Equal(member.Rank == 2, info.raiseRank.activeSelf);
                    Assert.Equal(member.Rank != 0, info.deleteMember.activeSelf && info.devolveGuild.activeSelf && info.weChat.activeSelf);
                    UIManager.Instance.popUI();
                }

                // Quitting sends QUIT_GUILD for p1 in g1, and the reply's single member replaces
                // memberList.
                In<QuitGuildDelegate>(members).onClick(null);
                Assert.True(h.RunUntil(() => members.memberList.Count == 1));
                sent = h.Sent<MGuildOperation>();
                Assert.Equal(MGuildOperationConstants.QUIT_GUILD, sent.OpType);
                Assert.Equal("p1", sent.MemberId);
                Assert.Equal("g1", sent.GuildId);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void AMemberListReplyWithoutMembersLeavesTheMembersPanelEmptyWhenShownAgain()
        {
            using (Host h = Home(e => e.PlayerProfile.GuildId = "g1"))
            {
                GuildAdminPanels();
                // Only the request with OpType 0 gets data, so the member list reply has no
                // MemberList and memberList stays null.
                Answer(h, m =>
                {
                    MGuildOperation o = (MGuildOperation)m;
                    if (o.OpType == 0) o.Guild = Guild("g1");
                    return o;
                });
                UIGuildCreatedController guild = Open<UIGuildCreatedController>(h, "Home", "UIGuildCreated", null);
                In<ShowGuildMembersDelegate>(guild).onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIGuildMembersController>() != null && !UIManager.waiting.isShow));
                UIGuildMembersController members = Host.Top<UIGuildMembersController>();
                Assert.Null(members.memberList);
                // Toggling the panel off and on runs its enable path again with a null list; after
                // one run the grid must be empty and nothing thrown.
                members.gameObject.SetActive(false);
                members.gameObject.SetActive(true);
                h.RunUntil(() => false, 1);
                Assert.Equal(0, members.gridTrans.childCount);
                Assert.Empty(Player.Exceptions);
            }
        }
    
        [Fact]
        public void TheBossPromotesDemotesAndRemovesMembersFromTheirInfo()
        {
            using (Host h = Home(e => e.PlayerProfile.GuildId = "g1"))
            {
                GuildAdminPanels();
                // The responder keeps its own member list: CHANGE_RANK sets the named member's
                // Rank, DELETE_MEMBER removes them, and every reply sends fresh copies, so the
                // client never holds these objects.
                List<DGuildMember> guild = new List<DGuildMember> { Member("p1", 0), Member("m1", 1), Member("m2", 2) };
                Answer(h, m =>
                {
                    MGuildOperation o = (MGuildOperation)m;
                    if (o.OpType == MGuildOperationConstants.CHANGE_RANK) guild.Find(g => g.Id_I == o.MemberId).Rank = o.Rank;
                    if (o.OpType == MGuildOperationConstants.DELETE_MEMBER) guild.RemoveAll(g => g.Id_I == o.MemberId);
                    o.MemberList = guild.Select(g => Member(g.Id_I, g.Rank)).ToList();
                    return o;
                });
                // The members panel opens directly with Guild g1 as param, which supplies the
                // GuildId of the rank changes.
                UIGuildMembersController members = Open<UIGuildMembersController>(h, "Home", "UIGuildMembers", Guild("g1"));
                Func<int, UIGuildMemberItemController> row = i => members.gridTrans.GetChild(i).GetComponent<UIGuildMemberItemController>();
                // act opens row i's info, takes the button chosen from it, checks it is shown,
                // sends onClick to its UIDelegate with the button as argument, waits for the wait
                // indicator to drop and pops the info.
                Action<int, Func<UIGuildMemberInfoController, GameObject>> act = (i, button) =>
                {
                    In<ShowGuildMemberInfoDelegate>(row(i)).onClick(null);
                    GameObject b = button(Host.Top<UIGuildMemberInfoController>());
                    Assert.True(b.activeSelf);
                    b.GetComponent<FennoDex.Delegate.UIDelegate>().SendMessage("onClick", b);
                    Assert.True(h.RunUntil(() => !UIManager.waiting.isShow));
                    UIManager.Instance.popUI();
                };

                // Raising m2 (row 2, rank 2) sends CHANGE_RANK with Rank 1, after which m1 and m2
                // both show rank 1.
                act(2, info => info.raiseRank);
                MGuildOperation sent = h.Sent<MGuildOperation>();
                Assert.Equal(MGuildOperationConstants.CHANGE_RANK, sent.OpType);
                Assert.Equal(new[] { "p1", "m2", "g1" }, new[] { sent.PlayerId, sent.MemberId, sent.GuildId });
                Assert.Equal(1, sent.Rank);
                Assert.Equal(new[] { "ui.guild.rank.0", "ui.guild.rank.1", "ui.guild.rank.1" }, new[] { 0, 1, 2 }.Select(i => row(i).rank.text));

                // Reducing m1 (row 1) sends Rank 2, and the re-sort puts m2 before m1.
                act(1, info => info.reduceRank);
                Assert.Equal(2, h.Sent<MGuildOperation>().Rank);
                Assert.Equal("m1", h.Sent<MGuildOperation>().MemberId);
                Assert.Equal(new[] { "n-p1", "n-m2", "n-m1" }, new[] { 0, 1, 2 }.Select(i => row(i).name.text));

                // Row 2 is now m1, so the delete removes m1 and two rows remain.
                act(2, info => info.deleteMember);
                Assert.Equal(MGuildOperationConstants.DELETE_MEMBER, h.Sent<MGuildOperation>().OpType);
                Assert.Equal("m1", h.Sent<MGuildOperation>().MemberId);
                Assert.Equal(2, members.gridTrans.childCount);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>The World bundle's friend marker and the panel that lists the friends of a level.</summary>
        static void FriendProgress()
        {
            // KingHead is called with null here; it only reaches into the Global bundle's asset.
            KingHead(null);
            UIFriendProgressController marker = Host.Prefab<UIFriendProgressController>("FriendProgress");
            // The marker gets five slots named 1 to 5 under friendItemAnchor; the test checks slot
            // 2 on and slot 3 off for two friends.
            for (int i = 1; i <= 5; i++) LaunchScene.Child(marker.friendItemAnchor.gameObject, i.ToString());
            ((GameObject)Resources.Load("UIWorld")).GetComponent<UIWorldController>().friendProgressPrefab = marker.gameObject;
            // The UIWorld resource's controller takes the marker as its friend progress prefab,
            // and the detail panel's rows carry their own king asset.
            UIWorldEvolveDetailItemController row = Host.Prefab<UIWorldEvolveDetailItemController>("EvolveDetailRow");
            row.kingPrefab = Player.Asset("EvolveDetailKing");
            row.kingPrefab.AddComponent<UIKingdomController>();
            Host.Prefab<UIWorldEvolveDetailController>("UIworldEvolveDetail").itemPrefab = row.gameObject;
        }

        [Fact]
        public void TheWorldMapMarksTheLevelsFriendsHaveReached()
        {
            using (Host h = BattleTests.InWorld(null, FriendProgress))
            {
                // Only MSocialOperation requests are answered with friends; other world requests
                // pass through unchanged.
                Answer(h, m =>
                {
                    MSocialOperation s = m as MSocialOperation;
                    if (s == null) return m;
                    // f1 and f2 both record "lv-1-2" at index 1 and f3 records "lv-2-1"; the map
                    // is expected to show one marker, named lv-1-2, listing f1 and f2.
                    s.FriendList = new List<DFriend> { Friend("f1", 5, 0), Friend("f2", 4, 0), Friend("f3", 4, 0) };
                    s.FriendList[0].LevelRecord = new List<string> { "", "lv-1-2", "null", "" };
                    s.FriendList[1].LevelRecord = new List<string> { "", "lv-1-2", "", "" };
                    s.FriendList[2].LevelRecord = new List<string> { "", "lv-2-1", "", "" };
                    return s;
                });
                BattleTests.SwitchScene(h, "World");
                WorldController world = BattleTests.Scene<WorldController>();
                // The wait ends when the world UI exists with exactly one marker; the friends come
                // from an UPDATE_FRIENDLIST request.
                Assert.True(h.RunUntil(() => world.uiWorldController != null && world.uiWorldController.friendProgressParent.childCount == 1));
                Transform markers = world.uiWorldController.friendProgressParent;
                Assert.Equal(MSocialOperationConstants.UPDATE_FRIENDLIST, h.Sent<MSocialOperation>().OpType);
                UIFriendProgressController marker = markers.Find("lv-1-2").GetComponent<UIFriendProgressController>();
                // The marker is tied to levelAnchor's child "2".
                Assert.Same(world.levelAnchor.Find("2"), marker.levelTrans);
                Assert.Equal(new[] { "f1", "f2" }, marker.friendList.Select(f => f.Id_I));
                // Two friends light slot 2 but not slot 3, and a head texture is set.
                Assert.True(marker.friendItemAnchor.Find("2").gameObject.activeSelf);
                Assert.False(marker.friendItemAnchor.Find("3").gameObject.activeSelf);
                Assert.NotNull(marker.friendHeadTex.mainTexture);

                // The marker's button lists those friends.
                marker.showFriendList();
                // The marker's showFriendList opens the detail panel with one row per marker
                // friend, f2 second.
                Assert.True(h.RunUntil(() => Host.Top<UIWorldEvolveDetailController>() != null));
                Transform rows = Host.Top<UIWorldEvolveDetailController>().itemAnchor;
                Assert.Equal("n-f2", rows.GetChild(1).GetComponent<UIWorldEvolveDetailItemController>().friendName.text);
                Assert.Empty(Player.Exceptions);
            }
        }
    
        /// <summary>The world's friend list panels: the friends who can assist (king rows with their assist button), and a
        /// friend's assist heroes (hero rows with their pick button); the hero details they open.</summary>
        static void AssistPanels()
        {
            KingHead(null);
            // The king row's assist button opens a friend's heroes; the hero row gets a star root
            // with a sijiao sprite and stars xing-1 to xing-5, four battle property labels and a
            // pick button.
            UIFriendKingListItemController king = Host.Prefab<UIFriendKingListItemController>("FriendKingRow");
            king.roleRoot = Player.Asset("FriendKingRole");
            king.roleRoot.AddComponent<UIKingdomController>();
            LaunchScene.Child(king.gameObject, "Assist").AddComponent<OpenFriendAssistDelegate>().uiRoot = king.gameObject;
            UIFriendHeroListItemController hero = Host.Prefab<UIFriendHeroListItemController>("FriendHeroRow");
            hero.roleRoot = Host.Prefab<UIHeroController>("FriendHeroRole").gameObject;
            LaunchScene.Child(hero.starRoot.gameObject, "sijiao").AddComponent<UISprite>();
            for (int i = 1; i <= 5; i++) LaunchScene.Child(hero.starRoot.gameObject, "xing-" + i);
            // Labels bp0 to bp3 are stored by index into the prefab's battlePropretyLabels array.
            for (int i = 0; i < 4; i++) hero.battlePropretyLabels[i] = LaunchScene.Child(hero.gameObject, "bp" + i).AddComponent<UILabel>();
            LaunchScene.Child(hero.gameObject, "Pick").AddComponent<SetFriendDelegate>().uiRoot = hero.gameObject;
            foreach (string name in new[] { "UIWorldFriendList", "UIWorldFriendHeroList" })
            {
                // Both list panels share the king and hero rows; the test tells them apart by
                // which instance is on top.
                UIWorldFriendListController list = Host.Prefab<UIWorldFriendListController>(name);
                list.kingItem = king.gameObject;
                list.roleItem = hero.gameObject;
                list.gridTrans.gameObject.AddComponent<UIGrid>();
            }
            // Details prepares the hero info panel the pick opens.
            HeroTests.Details();
        }

        [Fact]
        public void AFriendsAssistHeroesArePickedFromTheWorldFriendList()
        {
            using (Host h = BattleTests.InWorld(e =>
            {
                // Only f1 and f3 can assist, and the entry has no buildings.
                e.FriendList = new List<DFriend> { Friend("f1", 5, 0), Friend("f2", 4, 0), Friend("f3", 3, 0) };
                e.FriendList[0].CanBeAssist = e.FriendList[2].CanBeAssist = true;
                e.BuildingList = new List<DBuilding>();
            }, AssistPanels))
            {
                UIWorldFriendListController list = Open<UIWorldFriendListController>(h, "World", "UIWorldFriendList", null);
                // Rows are named by the friend's index in FriendList, so the assistable friends
                // show as 0 and 2.
                Assert.Equal(new[] { "0", "2" }, new[] { list.gridTrans.GetChild(0).name, list.gridTrans.GetChild(1).name });
                UIFriendKingListItemController f3 = list.gridTrans.GetChild(1).GetComponent<UIFriendKingListItemController>();
                Assert.Equal("n-f3", f3.kingName.text);
                Assert.Equal("3", f3.level.text);

                // The assist reply carries one level 5 hero with RefId hero-1.
                Answer(h, m => { ((MSocialOperation)m).AssistList = new List<DHero> { HeroTests.Hero("fh1", "hero-1", 5) }; return m; });
                In<OpenFriendAssistDelegate>(f3).onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIWorldFriendListController>() != list && Host.Top<UIWorldFriendListController>() != null), string.Join("\n", Player.Exceptions));
                MSocialOperation sent = h.Sent<MSocialOperation>();
                // FINDASSISTLIST names f3 and opens a second list panel of hero rows.
                Assert.Equal(MSocialOperationConstants.FINDASSISTLIST, sent.OpType);
                Assert.Equal("f3", sent.FriendPlayerId);
                UIFriendHeroListItemController hero = Host.Top<UIWorldFriendListController>().gridTrans.GetChild(0).GetComponent<UIFriendHeroListItemController>();
                Assert.Equal("5", hero.level.text);
                // hero-1 shows job sprite zhanshi1 and exactly one lit star.
                Assert.Equal("zhanshi1", hero.jobSprite.spriteName);
                Assert.True(hero.starRoot.Find("xing-1").gameObject.activeSelf && !hero.starRoot.Find("xing-2").gameObject.activeSelf);

                // Picking opens the hero's info for fh1 with reason setFriendTeam.
                In<SetFriendDelegate>(hero).onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroInfoController>() != null));
                Assert.Equal("fh1", Host.Top<UIHeroInfoController>().heroData.Id_I);
                Assert.Equal("setFriendTeam", Host.Top<UIHeroInfoController>().reason);
                Assert.Empty(Player.Exceptions);
            }
        }
    
        /// <summary>The guide, and the dungeon layer's friend chest prefab, which collects on "Game.FCollectRewardDungeon".</summary>
        static void FriendBox(GameObject home)
        {
            // The chest prefab gets an Animator and a tk2dSpriteAnimator on its xiangzi child,
            // plus an action processor with CollectFriendRewardDungeonAction, and becomes
            // friendBoxObj of the DungeonController on the home's bottomRoot.
            Guide(home);
            DungeonBoxController box = Host.Prefab<DungeonBoxController>("FriendBox");
            box.gameObject.AddComponent<Animator>();
            LaunchScene.Child(box.gameObject, "xiangzi").AddComponent<tk2dSpriteAnimator>();
            box.gameObject.AddComponent<FennoDex.Action.ActionProcessor>().actionList = new FennoDex.Action.ActionCollection();
            LaunchScene.AddAction<CollectFriendRewardDungeonAction>(box.gameObject, box.gameObject, "Game.FCollectRewardDungeon");
            home.GetComponent<HomeController>().bottomRoot.GetComponent<DungeonController>().friendBoxObj = box.gameObject;
        }

        /// <summary>A friend's city with a chest in its first dungeon layer; harvests, the friend's harvest count.</summary>
        static DungeonBoxController FriendChest(Host h, int harvests)
        {
            // The friend's city gets hero fh1, a floor fd1 holding that hero with FightState 2,
            // and layer 1 listed as holding a chest.
            Visit(h, c =>
            {
                c.ResPlayerProfile.HarvestNum = harvests;
                c.ResHeroList.Add(HeroTests.Hero("fh1", "hero-1", 1));
                DDungeon floor = DungeonTests.Floor("fd1", 1, 4, "fh1");
                // The floor hero's RefId is set to hero-1, which the collect request reports in
                // HeroIdList.
                floor.Heros[0].RefId = "hero-1";
                floor.FightState = 2;
                c.ResDungeonList.Add(floor);
                c.HaveBoxDungeonLayer = new List<int> { 1 };
            });
            Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            // The friend chest button in the main UI is on while a chest remains.
            Assert.True(UIMainController.Instance.friendRightBottom.GetComponent<UIButton>().isEnabled);
            // The chest object is found under layer 1's friendBoxTrans.
            return HomeTests.City().underTable[1].friendBoxTrans.GetComponentInChildren<DungeonBoxController>();
        }

        [Fact]
        public void FriendChestIsFoundAndCollected()
        {
            // The entry has the Friends record and no own dungeons; FriendBox adds the guide and
            // the chest prefab.
            using (Host h = DungeonTests.AtDungeons(e => { Friends(e); e.DungeonList = new List<DDungeon>(); }, FriendBox))
            {
                DungeonBoxController box = FriendChest(h, 0);
                FriendBoxDungeonDelegate find = new GameObject("FriendBox").AddComponent<FriendBoxDungeonDelegate>();
                // Finding the chest puts the camera into CameraFriendBoxState at once.
                find.onClick(find.gameObject);
                Assert.True(HomeTests.City().cameraInst.fsm.getCurState() is CameraFriendBoxState);

                Answer(h, m =>
                {
                    MDungeonOperation d = (MDungeonOperation)m;
                    d.Award = new AwardWrapper { PropList = new List<DProp> { new DProp { Id_I = "pr2", RefId = "prop-2", PropNum = 1 } } };
                    // The reply gives prop-2 and an own friend record of Mark 4, both expected in
                    // Vars.
                    d.ResFriend = new DFriend { Id_I = "p1", Mark = 4 };
                    return d;
                });
                box.onClick();
                Assert.True(h.RunUntil(() => h.Sent<MDungeonOperation>() != null && !UIManager.waiting.isShow), string.Join("\n", Player.Exceptions));
                MDungeonOperation sent = h.Sent<MDungeonOperation>();
                // The collect is FCOLLECT_REWARD for friend f1, floor fd1 and city fc1 with Friend
                // true; afterwards no chest layer remains and the button turns off with sprite
                // kaibaoxiang4.
                Assert.Equal(MDungeonOperationConstants.FCOLLECT_REWARD, sent.OpType);
                Assert.Equal("f1", sent.FriendId);
                Assert.Equal("fd1", sent.DungeonId);
                Assert.Equal("fc1", sent.CityId);
                Assert.True(sent.Friend);
                Assert.Equal(new List<string> { "hero-1" }, sent.HeroIdList);
                Assert.Equal("prop-2", (Vars["PropList"] as List<DProp>)[0].RefId);
                Assert.Equal(4L, (Vars["DFriend"] as DFriend).Mark);
                Assert.Empty(Vars["haveBoxDungeonLayer"] as List<int>);
                Assert.False(UIMainController.Instance.friendRightBottom.GetComponent<UIButton>().isEnabled);
                Assert.Equal("kaibaoxiang4", UIMainController.Instance.friendRightBottom.GetComponent<UIButton>().normalSprite);
            }
        }

        [Fact]
        public void FindingTheNextFriendChestAfterOneIsCollectedPansToTheOneLeft()
        {
            using (Host h = DungeonTests.AtDungeons(e => { Friends(e); e.DungeonList = new List<DDungeon>(); }, FriendBox))
            {
                // Layers 1 and 2 each get a floor with fh1 and a chest.
                Visit(h, c =>
                {
                    c.ResHeroList.Add(HeroTests.Hero("fh1", "hero-1", 1));
                    foreach (int layer in new[] { 1, 2 })
                    {
                        DDungeon floor = DungeonTests.Floor("fd" + layer, layer, 4, "fh1");
                        floor.Heros[0].RefId = "hero-1";
                        floor.FightState = 2;
                        c.ResDungeonList.Add(floor);
                    }
                    c.HaveBoxDungeonLayer = new List<int> { 1, 2 };
                });
                FriendBoxDungeonDelegate find = new GameObject("FriendBox").AddComponent<FriendBoxDungeonDelegate>();
                find.onClick(find.gameObject);
                // The wait is for the camera to finish, its state back to null.
                Assert.True(h.RunUntil(() => HomeTests.City().cameraInst.fsm.getCurState() == null), string.Join("\n", Player.Exceptions));

                Answer(h, m =>
                {
                    MDungeonOperation d = (MDungeonOperation)m;
                    d.Award = new AwardWrapper { PropList = new List<DProp>() };
                    return d;
                });
                // Collecting layer 2's chest leaves haveBoxDungeonLayer as [1].
                HomeTests.City().underTable[2].friendBoxTrans.GetComponentInChildren<DungeonBoxController>().onClick();
                Assert.True(h.RunUntil(() => h.Sent<MDungeonOperation>() != null && !UIManager.waiting.isShow), string.Join("\n", Player.Exceptions));
                Assert.Equal(new List<int> { 1 }, Vars["haveBoxDungeonLayer"]);

                // Finding again pans to layer 1, which must be visible once the camera state is
                // null.
                find.onClick(find.gameObject);
                DungeonController first = HomeTests.City().underTable[1];
                Assert.True(h.RunUntil(() => HomeTests.City().cameraInst.fsm.getCurState() == null && first.isDungeonVisible(first.transform)), string.Join("\n", Player.Exceptions));
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void FriendChestIsRefusedAfterFiveHarvests()
        {
            using (Host h = DungeonTests.AtDungeons(e => { Friends(e); e.DungeonList = new List<DDungeon>(); }, FriendBox))
            {
                // With five harvests already recorded the chest refuses at once with overmaxnum,
                // and nothing is sent.
                DungeonBoxController box = FriendChest(h, 5);
                Answer(h, m => m);
                box.onClick();
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.dungeon.harvest.overmaxnum", Host.Dialog());
                Assert.Empty(h.Server.Received);
            }
        }
    
        [Fact]
        public void AHeroFightingInADungeonIsNotDismissed()
        {
            using (Host h = DungeonTests.AtDungeons(e =>
            {
                // Floor d1 has FightState 1, and the entry's first hero is placed in it as h1.
                DDungeon floor = DungeonTests.Floor("d1", 1, 4, "h1");
                floor.FightState = 1;
                e.DungeonList = new List<DDungeon> { floor };
                e.HeroList[0].DungeonId = "d1";
            }))
            {
                HeroTests.HeroListPanel();
                UIHeroInfoController info = HeroTests.Details();
                LaunchScene.Child(info.gameObject, "Expel").AddComponent<ExpelDelegate>().rooCtrl = info.gameObject;
                new GameObject().AddComponent<OpenHeroBagListDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroListController>() != null));
                foreach (UIHeroCommonListDelegate row in Host.Top<UIHeroListController>().gridTrans.GetComponentsInChildren<UIHeroCommonListDelegate>())
                    if (row.rootCtrl.heroData.Id_I == "h1") row.onClick(null);
                // The row is chosen by hero id rather than by position before its details open.
                Assert.True(h.RunUntil(() => Host.Top<UIHeroInfoController>() != null), string.Join("\n", Player.Exceptions));
                info = Host.Top<UIHeroInfoController>();
                // canLeave is false, and expelling shows the fighting error without sending a
                // request.
                Assert.False(info.canLeave);
                Answer(h, m => m);
                In<ExpelDelegate>(info).onClick(null);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("error.client.dungeonHero is fight", Host.Dialog());
                Assert.Empty(h.Server.Received);
            }
        }
    }
}
