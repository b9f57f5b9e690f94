using System;
using System.Collections.Generic;
using System.Reflection;
using com.message.thrift.city;
using com.message.thrift.login;
using com.model.thrift.game;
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
        static Dictionary<string, object> Vars { get { return FennoDexApplication.Instance.Variables; } }

        /// <summary>In the game at Home, whose prefab opens panels on "Game.PopUI" as the scene's is wired.</summary>
        static Host Home(Action<MEnterGame> state = null, Action<GameObject> home = null)
        {
            return Host.InGame(state, h =>
            {
                LaunchScene.AddAction<PopUIAction>(h, h, "Game.PopUI");
                if (home != null) home(h);
            });
        }

        /// <summary>A prefab holding T, its widgets made by Wire.</summary>
        static T Prefab<T>(string name) where T : Component
        {
            return Wire(Player.Asset(name).AddComponent<T>());
        }

        /// <summary>The widgets the inspector points at: each unset public field of a widget, object or
        /// transform gets a child of its name holding it.</summary>
        static T Wire<T>(T c) where T : Component
        {
            if (c is UIController) (c as UIController).backgroundName = "";
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(GameObject)) f.SetValue(c, LaunchScene.Child(c.gameObject, f.Name));
                else if (t == typeof(Transform)) f.SetValue(c, LaunchScene.Child(c.gameObject, f.Name).transform);
                else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly != typeof(FennoDexApplication).Assembly)
                    f.SetValue(c, LaunchScene.Child(c.gameObject, f.Name).AddComponent(t));
            }
            return c;
        }

        static T Top<T>() where T : Component
        {
            GameObject ui = UIManager.Instance.getCurUI();
            return ui == null ? null : ui.GetComponent<T>();
        }

        static T Sent<T>(Host h) where T : TBase
        {
            lock (h.Server.Received) return (T)h.Server.Received.FindLast(m => m is T);
        }

        static DFriend Friend(string id, int level, long login)
        {
            return new DFriend { Id_I = id, NickName_K = "n-" + id, Level = level, VipLv = 12, LastLoginTime = login, Kingdom = new DKingdom { KingdomImage = 1 }, RequestFriendList = new List<string>(), PlayerList = new List<string>() };
        }

        /// <summary>The player's own friend record: gifts already given to f2, one to collect from f1, a chest at f1.</summary>
        static void Friends(MEnterGame e)
        {
            e.Friend = new DFriend { Id_I = "p1", GiveDiamondList = new List<string> { "f2" }, GetDiamondList = new List<string> { "f1" }, JudgeFriendBox = new Dictionary<string, int> { { "f1", 1 }, { "f2", 0 } } };
        }

        /// <summary>The UIFriend panel (and the panels it opens) as their prefabs hold them, with the buttons' delegates.</summary>
        static void FriendPanels()
        {
            UIMyFriendListItemController own = Prefab<UIMyFriendListItemController>("MyFriendRow");
            UIFriendListItemController other = Prefab<UIFriendListItemController>("FriendRow");
            GameObject king = Player.Asset("FriendKing");
            king.AddComponent<UIKingdomController>();
            own.uiKingRoot = other.uiKingRoot = king;
            LaunchScene.Child(own.gameObject, "Give").AddComponent<GiveDiamondToFriendDelegate>().itemCtrl = own;
            LaunchScene.Child(own.gameObject, "Get").AddComponent<GetDiamondFromFriendDelegate>().itemCtrl = own;
            LaunchScene.Child(own.gameObject, "Delete").AddComponent<DeleteFriendFromFriendListDelegate>().itemCtrl = own;
            LaunchScene.Child(own.gameObject, "Info").AddComponent<ShowFriendInfoDelegate>().uiRootCtrl = own;
            LaunchScene.Child(own.gameObject, "Point").AddComponent<SendFriendPointDelegate>().friendItemCtrl = own;
            LaunchScene.Child(other.gameObject, "Request").AddComponent<SendFriendRequestDelegate>().RecCtrl = other;
            other.gameObject.AddComponent<FennoDex.Action.ActionProcessor>().actionList = new FennoDex.Action.ActionCollection();
            LaunchScene.AddAction<RequestFriendFieldAction>(other.gameObject, other.gameObject, "Game.requestFriend.field");

            UIFriendListController panel = Player.Asset("UIFriend").AddComponent<UIFriendListController>();
            panel.itemPrefab1 = own.gameObject;
            panel.itemPrefab2 = other.gameObject;
            Wire(panel).gridTrans1.gameObject.AddComponent<UIGrid>();
            FriendFindDelegate find = LaunchScene.Child(panel.gameObject, "Find").AddComponent<FriendFindDelegate>();
            find.friendListCtrl = find.uiRootCtrl = panel;
            LaunchScene.Child(panel.gameObject, "Quick").AddComponent<QuickGetAndGiveDiamondDelegate>().uiRootCtrl = panel;

            UIFriendFindController found = Prefab<UIFriendFindController>("UIFriendFind");
            found.uiKingRoot = king;
            found.timeLabel.text = "#ago";
            LaunchScene.Child(found.gameObject, "Send").AddComponent<ConfirmSendMailDelegate>().friendFindCtrl = found;
            UIFriendInfoController info = Prefab<UIFriendInfoController>("UIFriendMessage");
            info.uiKingRoot = king;
            LaunchScene.Child(info.gameObject, "Delete").AddComponent<DeleteFriendDelegate>().rootCtrl = info;
        }

        /// <summary>Opens the friend list through OpenFriendListDelegate: own friends f2 and f1 (level 5), recommended r1.</summary>
        static UIFriendListController OpenFriends(Host h, Action<MSocialOperation> more = null)
        {
            FriendPanels();
            h.Server.Responder = m =>
            {
                MSocialOperation s = (MSocialOperation)m;
                s.FriendList = new List<DFriend> { Friend("f2", 5, 10), Friend("f1", 5, 20) };
                s.RandFriendList = new List<DFriend> { Friend("r1", 2, 0) };
                if (more != null) more(s);
                return s;
            };
            OpenFriendListDelegate open = new GameObject("OpenFriend").AddComponent<OpenFriendListDelegate>();
            open.onClick(open.gameObject);
            Assert.True(h.RunUntil(() => Top<UIFriendListController>() != null), string.Join("\n", Player.Exceptions));
            return Top<UIFriendListController>();
        }

        static T In<T>(Component panel) where T : Component
        {
            return panel.GetComponentInChildren<T>();
        }

        static string Dialog()
        {
            ConfirmDialogue d = Top<ConfirmDialogue>();
            return d == null ? null : d.text.text;
        }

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
                Assert.Equal(MSocialOperationConstants.RANDOMFRIEND, Sent<MSocialOperation>(h).OpType);
                Assert.Equal("2", panel.friendNum.text);
                Assert.Equal("30", panel.maxFriendNum.text);
                UIMyFriendListItemController first = panel.gridTrans1.GetChild(0).GetComponent<UIMyFriendListItemController>();
                Assert.Equal("n-f1", first.name.text);
                Assert.Equal("vipshuzi-1", first.vip1.spriteName);
                Assert.Equal("vipshuzi-2", first.vip2.spriteName);
                Assert.True(first.getButton.isEnabled && first.giveButton.isEnabled && first.baoxiang.activeSelf);
                UIMyFriendListItemController second = panel.myfriendListItme["f2"];
                Assert.False(second.getButton.isEnabled || second.giveButton.isEnabled || second.baoxiang.activeSelf);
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
            using (Host h = Home(e => { Friends(e); e.Kingdom = new DKingdom { Id_I = "k1", KingdomImage = 2 }; }))
            {
                UIFriendListController panel = OpenFriends(h);
                DFriend found = Friend("x1", 7, 0);
                found.LastLoginTime = FennoDexApplication.Instance.getGlobalTime() - (26 * 60 + 5) * 60000L;
                found.PlayerList = new List<string>();
                Answer(h, m => { ((MSocialOperation)m).Friend = found; return m; });
                panel.friendId.value = "Hero";
                In<FriendFindDelegate>(panel).onClick(panel.gameObject);
                h.RunUntil(() => false, 5);
                Assert.Empty(h.Server.Received);

                panel.friendId.value = "n-x1";
                In<FriendFindDelegate>(panel).onClick(panel.gameObject);
                Assert.True(h.RunUntil(() => Top<UIFriendFindController>() != null));
                MSocialOperation sent = Sent<MSocialOperation>(h);
                Assert.Equal(MSocialOperationConstants.FINDFRIEND, sent.OpType);
                Assert.Equal("n-x1", sent.NickName);
                UIFriendFindController view = Top<UIFriendFindController>();
                Assert.Equal("n-x1", view.name.text);
                Assert.Equal("7", view.level.text);
                Assert.Equal("1D2H5Mago", view.timeLabel.text);

                Answer(h, m => m);
                In<ConfirmSendMailDelegate>(view).onClick(view.gameObject);
                Assert.True(h.RunUntil(() => Dialog() != null));
                MMail mail = Sent<MMail>(h);
                Assert.Equal(MMailConstants.SEND_MAIL, mail.OpType);
                Assert.Equal("x1", mail.PlayerId);
                Assert.Equal(1, mail.SendMail.Type);
                Assert.Equal("p1", mail.SendMail.OwnerId_K);
                Assert.Equal("kingdom-2", mail.SendMail.Face);
                Assert.Equal("error.have send this request", Dialog());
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
                foreach (string error in new[] { "error.have send this request", "ui.mail.message.byfreind" })
                {
                    DFriend found = Friend("x1", 7, 0);
                    found.PlayerList = new List<string>();
                    (error.StartsWith("error") ? found.RequestFriendList : found.PlayerList).Add("p1");
                    Answer(h, m => { ((MSocialOperation)m).Friend = found; return m; });
                    In<FriendFindDelegate>(panel).onClick(panel.gameObject);
                    Assert.True(h.RunUntil(() => Dialog() != null));
                    Assert.Equal(error, Dialog());
                    Assert.False(UIManager.waiting.isShow);
                    Top<ConfirmDialogue>().onConfirm();
                }
            }
        }
    
        [Fact]
        public void FriendRequestAndGiftMailsAreSent()
        {
            using (Host h = Home(e => { Friends(e); e.Kingdom = new DKingdom { Id_I = "k1", KingdomImage = 2 }; }))
            {
                UIFriendListController panel = OpenFriends(h, s =>
                {
                    s.RandFriendList.Add(Friend("r2", 1, 0));
                    for (int i = 0; i < 30; i++) s.RandFriendList[1].PlayerList.Add("x" + i);
                });
                Answer(h, m => m);
                UIFriendListItemController r1 = panel.gridTrans2.GetChild(0).GetComponent<UIFriendListItemController>();
                In<SendFriendRequestDelegate>(r1).onClick(r1.gameObject);
                Assert.True(h.RunUntil(() => !r1.friendRequest.isEnabled));
                MMail mail = Sent<MMail>(h);
                Assert.Equal(MMailConstants.SEND_MAIL, mail.OpType);
                Assert.Equal("r1", mail.PlayerId);
                Assert.Equal("r1", mail.SendMail.GetMailPlayerId);
                Assert.Equal(1, mail.SendMail.Type);
                Assert.Equal("Hero" + "ui.mail.IsAddFriend", mail.SendMail.MailContent);
                Assert.Equal("kingdom-2", mail.SendMail.Face);

                // A player whose friend list is full gets no request: the confirm dialog says so.
                Answer(h, m => m);
                UIFriendListItemController r2 = panel.gridTrans2.GetChild(1).GetComponent<UIFriendListItemController>();
                In<SendFriendRequestDelegate>(r2).onClick(r2.gameObject);
                Assert.Equal("ui.buy.equip.no.enough.money", Dialog());
                h.RunUntil(() => false, 5);
                Assert.Empty(h.Server.Received);
                Top<ConfirmDialogue>().onConfirm();
                Assert.Same(panel, Top<UIFriendListController>());

                // The gift mail to a friend: all panels close.
                Answer(h, m => m);
                UIMyFriendListItemController f1 = panel.myfriendListItme["f1"];
                In<SendFriendPointDelegate>(f1).onClick(f1.gameObject);
                Assert.True(h.RunUntil(() => UIManager.Instance.getCurUI() == null), string.Join("\n", Player.Exceptions));
                mail = Sent<MMail>(h);
                Assert.Equal(0, mail.SendMail.Type);
                Assert.Equal("f1", mail.PlayerId);

                // From a rival kingdom's panel.
                Answer(h, m => m);
                UIKingEnemyInfo rival = Wire(new GameObject("UIKingEnemyInfo").AddComponent<UIKingEnemyInfo>());
                rival.enemy = new DKingdom { Id_I = "k9" };
                SendKingFriendRequestDelegate king = LaunchScene.Child(rival.gameObject, "Add").AddComponent<SendKingFriendRequestDelegate>();
                king.RecCtrl = rival;
                king.onClick(king.gameObject);
                Assert.True(h.RunUntil(() => !rival.addFriendButon.isEnabled));
                mail = Sent<MMail>(h);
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
                UIFriendListController panel = OpenFriends(h, s => { s.FriendList[1].HeroNum = 8; s.FriendList[1].ExpansionNum = 4; s.FriendList[1].BuildingNum = 6; });
                UIMyFriendListItemController f1 = panel.myfriendListItme["f1"];
                In<ShowFriendInfoDelegate>(f1).onClick(f1.gameObject);
                Assert.True(h.RunUntil(() => Top<UIFriendInfoController>() != null));
                UIFriendInfoController info = Top<UIFriendInfoController>();
                Assert.Equal("5", info.level.text);
                Assert.Equal("8", info.heroNum.text);
                Assert.Equal("4", info.dungeonNum.text);
                Assert.Equal("6", info.buildingNum.text);
                Assert.False(panel.gameObject.activeInHierarchy);

                Answer(h, m => { ((MSocialOperation)m).PlayerProfile = new DPlayerProfile { Id_I = "p1", Mark = 2, Level = 3, NickName_K = "Hero", CurRes = new List<long> { 100, 20 } }; return m; });
                In<DeleteFriendDelegate>(info).onClick(info.gameObject);
                Assert.True(h.RunUntil(() => Top<UIFriendListController>() != null));
                MSocialOperation sent = Sent<MSocialOperation>(h);
                Assert.Equal(MSocialOperationConstants.DELETEFRIEND, sent.OpType);
                Assert.Equal("f1", sent.FriendPlayerId);
                Assert.Equal(2L, (Vars["DPlayerProfile"] as DPlayerProfile).Mark);
                Assert.Equal("1", panel.friendNum.text);
                Assert.False(panel.myfriendListItme.ContainsKey("f1"));
                Assert.False(Vars.ContainsKey("deleteFriendId"));

                // Deleted from its row in the list.
                UIMyFriendListItemController f2 = panel.myfriendListItme["f2"];
                In<DeleteFriendFromFriendListDelegate>(f2).onClick(f2.gameObject);
                Assert.True(h.RunUntil(() => panel.friendNum.text == "0"));
                Assert.Equal("f2", Sent<MSocialOperation>(h).FriendPlayerId);
                Assert.Equal(0, panel.gridTrans1.childCount);
                Assert.Empty(Player.Exceptions);
            }
        }
    }
}
