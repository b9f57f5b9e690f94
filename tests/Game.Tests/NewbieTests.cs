/*
 * Tests the login screen's other paths and the early game at Home, using the same test host and
 * fake server as the login tests. The login-side paths are world choice, the version gate, the
 * server list, register, quick login, log out and the debug helpers; the Home side covers king
 * naming, sound settings, the HUD, task panels, the guide NPC, the tutorial steps and dialogue
 * chains, and the tutorial battle. Helpers build hand-made prefabs, assets and components, and
 * swap the server's responder so each test decides the replies. Results are read back from the
 * application's shared Variables, Config and Constant maps, from PlayerPrefs, and from the UI
 * manager's top UI and mask root.
 */
using System.Collections.Generic;
using System.Linq;
using com.message.thrift.city;
using com.message.thrift.login;
using com.jalledex.kings.ui;
using com.model.thrift.game;
using com.model.thrift.global;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.Resource;
using FennoDex.Scene;
using FennoDex.UI;
using Thrift.Protocol;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The login screen's other jobs, the account, naming, settings, HUD, tutorial and tasks.</summary>
    public class NewbieTests
    {
        /// <summary>
        /// Shorthand for the application's shared variable map, where login and Home keep the
        /// world, ids, the token, the current scene name and the profiles.
        /// </summary>
        static Dictionary<string, object> Variables { get { return FennoDexApplication.Instance.Variables; } }

        /// <summary>
        /// Builds one world entry. Its idx and name make the row label in the server list, such as
        /// 8-World 3 for idx 8 and World 3, and its status picks which severStates child is lit.
        /// </summary>
        static DWorld World(string id, string name, int idx, int priority, int status)
        {
            return new DWorld { Id_I = id, Name = name, Idx = idx, Priority = priority, Status = status };
        }

        /// <summary>The login's replies with three worlds; the one the test expects chosen is "World 1".</summary>
        static Host WithWorlds(string savedWorld, params DWorld[] worlds)
        {
            Host h = new Host(true, true);
            // The saved world is written to prefs before the login screen boots, so the world
            // choice can find it; null leaves prefs untouched.
            if (savedWorld != null) PlayerPrefs.SetString("WorldId", savedWorld);
            // The server-list request is answered with a fresh list of the given worlds, and every
            // other message gets the standard login reply. Each reply also points every world's
            // Url at the fake server, so later traffic reaches it whichever world is chosen.
            h.Server.Responder = m =>
            {
                if (m is MGetSeverList) ((MGetSeverList)m).WorldList = new List<DWorld>(worlds);
                else h.LoginReply(m, null);
                foreach (DWorld w in worlds) w.Url = h.Server.Url;
                return m;
            };
            return h;
        }

        [Fact]
        public void LoginScreenChoosesTheBestWorldSavesItAndShowsItsStatus()
        {
            // No saved world. w2 has priority 1, and w1 and w3 both have priority 2; the expected
            // pick is w1, which is neither the list's first entry nor the last. It is saved to
            // prefs and variables, and its status 1 lights severStates child 1 while child 0 stays
            // off.
            using (Host h = WithWorlds(null, World("w2", "World 2", 9, 1, 0), World("w1", "World 1", 3, 2, 1), World("w3", "World 3", 8, 2, 2)))
            {
                LoginController login = h.BootToLogin("hero1").loginCtrl;
                Assert.Equal("w1", PlayerPrefs.GetString("WorldId"));
                Assert.Equal("w1", Variables["WorldId"]);
                Assert.True(login.severStates.Find("1").gameObject.activeSelf);
                Assert.False(login.severStates.Find("0").gameObject.activeSelf);
                Assert.Equal("v1.0.0", login.ver.text);
                Assert.True(login.startView.activeSelf);
            }
            // With w1 saved, w1 is kept even though w3 has the higher priority 5, and w1's status
            // 2 lights child 2.
            using (Host h = WithWorlds("w1", World("w3", "World 3", 8, 5, 0), World("w1", "World 1", 3, 2, 2)))
            {
                LoginController login = h.BootToLogin("hero1").loginCtrl;
                Assert.Equal("w1", Variables["WorldId"]);
                Assert.True(login.severStates.Find("2").gameObject.activeSelf);
            }
        }

        [Fact]
        public void ClientOlderThanTheRootConfigGetsTheQuitDialogAndNoWorldList()
        {
            using (Host h = new Host(true, true))
            {
                // Only the Login prefab is registered. As soon as the root config appears, its
                // head version is raised to 2, which puts the client behind it.
                Host.LoginPrefab();
                Assert.True(h.RunUntil(() => FennoDexApplication.Instance.Config.ContainsKey("DRootConfig")));
                ((DRootConfig)FennoDexApplication.Instance.Config["DRootConfig"]).VersionHead = 2;
                Assert.True(h.RunUntil(() => Host.Dialog() != null), string.Join("\n", Player.Exceptions));
                Assert.Equal("ui.confirmDlg.error.version is too low", Host.Dialog());
                // Ten more steps pass, and no server-list request is sent in them, so the refusal
                // also stops the world list.
                h.RunUntil(() => false, 10);
                Assert.DoesNotContain(h.Server.Received, m => m is MGetSeverList);
            }
        }

        [Fact]
        public void VersionPartsAreComparedInOrderSoATwoDigitPartNeitherRefusesANewerClientNorPassesAnOlderOne()
        {
            // Each case holds the client version, the root's head, mid and tail, and the expected
            // dialog, empty for none. 1.1.0 against 1.0.11 passes: the heads are equal and the
            // client's mid 1 beats 0 before the tail 11 counts. 1.10.0 against 2.0.0 is refused
            // because head 1 is below 2, whatever its mid 10.
            foreach (string[] c in new[] { new[] { "1.1.0", "1", "0", "11", "" }, new[] { "1.10.0", "2", "0", "0", "ui.confirmDlg.error.version is too low" } })
                using (Host h = new Host(true, true))
                {
                    PlayerPrefs.SetString("VersionName", c[0]);
                    Host.LoginPrefab();
                    Assert.True(h.RunUntil(() => FennoDexApplication.Instance.Config.ContainsKey("DRootConfig")));
                    DRootConfig root = (DRootConfig)FennoDexApplication.Instance.Config["DRootConfig"];
                    root.VersionHead = int.Parse(c[1]);
                    root.VersionMid = int.Parse(c[2]);
                    root.VersionTail = int.Parse(c[3]);
                    // Steps until one of the two outcomes shows, a dialog or a server-list
                    // request; the asserts below expect exactly one of them.
                    h.RunUntil(() => Host.Dialog() != null || h.Server.Received.Exists(m => m is MGetSeverList));
                    Assert.Equal(c[4], Host.Dialog() ?? "");
                    Assert.Equal(c[4] == "", h.Server.Received.Exists(m => m is MGetSeverList));
                }
        }

        [Fact]
        public void ServerListIsBuiltOnceAndPickingAWorldSavesItAndGoesBackToStart()
        {
            using (Host h = WithWorlds(null, World("w2", "World 2", 9, 1, 0), World("w1", "World 1", 3, 2, 1), World("w3", "World 3", 8, 2, 2)))
            {
                LoginController login = h.BootToLogin("hero1").loginCtrl;
                // The server view gets a hand-made grid and row prefab. Each row has a label, a
                // States child with children 0 to 2 for the statuses, and a Toggle child that
                // marks the current world.
                login.serverGrid = LaunchScene.Child(login.serverView, "Grid");
                login.serverGrid.AddComponent<UIGrid>();
                GameObject item = new GameObject("Item");
                UISeverItemController prefab = item.AddComponent<UISeverItemController>();
                prefab.nameLabel = item.AddComponent<UILabel>();
                prefab.states = LaunchScene.Child(item, "States").transform;
                for (int i = 0; i < 3; i++) LaunchScene.Child(prefab.states.gameObject, i.ToString());
                prefab.toggle = LaunchScene.Child(item, "Toggle");
                login.serverItem = item;
                ToServerDelegate toServer = LaunchScene.Child(login.startView, "ToServer").AddComponent<ToServerDelegate>();
                toServer.loginRoot = login.gameObject;

                // Opening the list swaps the start view for the server view. Rows are labelled
                // idx-name: the priority-2 worlds w3 and w1 come before w2, and only w1's row, at
                // index 1, shows its toggle.
                toServer.gameObject.SendMessage("onClick", toServer.gameObject);
                Transform grid = login.serverGrid.transform;
                Assert.True(login.serverView.activeSelf);
                Assert.False(login.startView.activeSelf);
                Assert.Equal(new[] { "8-World 3", "3-World 1", "9-World 2" }, new[] { 0, 1, 2 }.Select(i => grid.GetChild(i).GetComponent<UILabel>().text));
                Assert.False(grid.GetChild(0).GetComponent<UISeverItemController>().toggle.activeSelf);
                Assert.True(grid.GetChild(1).GetComponent<UISeverItemController>().toggle.activeSelf);

                GameObject first = grid.GetChild(0).gameObject;
                // Clicking the w3 row saves w3 to prefs and variables, puts its name on the start
                // view, lights its status 2 and goes back to the start view.
                first.SendMessage("OnClick");
                Assert.Equal("w3", PlayerPrefs.GetString("WorldId"));
                Assert.Equal("w3", Variables["WorldId"]);
                Assert.Equal("World 3", login.severName.text);
                Assert.True(login.startView.activeSelf);
                Assert.True(login.severStates.Find("2").gameObject.activeSelf);

                // Opening the list a second time leaves the same three rows and the very same
                // first row object, so the rows are not rebuilt.
                toServer.gameObject.SendMessage("onClick", toServer.gameObject);
                h.RunUntil(() => false, 2);
                Assert.Equal(3, grid.childCount);
                Assert.Same(first, grid.GetChild(0).gameObject);
            }
        }

        /// <summary>
        /// Adds a T component on a new child named after T's type, which serves as a clickable
        /// button.
        /// </summary>
        static T Button<T>(GameObject parent) where T : Component
        {
            return LaunchScene.Child(parent, typeof(T).Name).AddComponent<T>();
        }

        /// <summary>
        /// Adds a UIInput child holding the value and returns its object, the form the register and
        /// naming delegates take for their fields.
        /// </summary>
        static GameObject Input(GameObject parent, string name, string value)
        {
            UIInput input = LaunchScene.Child(parent, name).AddComponent<UIInput>();
            input.value = value;
            return input.gameObject;
        }

        /// <summary>
        /// Home counts as reached only when the scene variable says Home and no scene replacement
        /// is still running, so the asserts never read a half-switched scene.
        /// </summary>
        static bool AtHome(Host h)
        {
            return "Home".Equals(Variables["current_scene"]) && !ReplaceSceneAction.isSwitching;
        }

        [Fact]
        public void RegisterSendsTheAccountThenLogsInAndEntersTheGame()
        {
            using (Host h = new Host(true, true))
            {
                h.Server.Responder = m => h.LoginReply(m, null);
                Host.RoleAvatorPrefab();
                // Booted with an empty account, so the account can only come from the register
                // form.
                LoginController login = h.BootToLogin("").loginCtrl;
                ToRegisterDelegate toRegister = Button<ToRegisterDelegate>(login.startView);
                toRegister.loginRoot = login.gameObject;
                // The register button on the start view opens the register view.
                toRegister.gameObject.SendMessage("onClick", toRegister.gameObject);
                Assert.True(login.registerView.activeSelf);
                RegisterDelegate register = Button<RegisterDelegate>(login.registerView);
                register.loginCtrl = login;
                register.accountLabel = Input(login.registerView, "Account", "newking1");
                register.passwordLabel = Input(login.registerView, "Password", "pass@123");
                register.confirmLabel = Input(login.registerView, "Confirm", "pass@123");
                // The boot's messages are cleared under the list's lock, so indexes 0 to 2 below
                // are the register, login and enter-game messages in that order.
                lock (h.Server.Received) h.Server.Received.Clear();

                register.gameObject.SendMessage("onClick", register.gameObject);
                Assert.True(h.RunUntil(() => AtHome(h)), string.Join("\n", Player.Exceptions));
                // The register message carries the typed account and password. A login with the
                // new account and world w1 follows, then enter-game with acc-1. The new account is
                // saved to prefs, and the url variable holds the fake server's Url.
                MRegister sent = (MRegister)h.Server.Received[0];
                Assert.Equal("newking1", sent.Account);
                Assert.Equal("pass@123", sent.Password);
                MLogin login2 = (MLogin)h.Server.Received[1];
                Assert.Equal(MLoginConstants.LOGIN, login2.OpType);
                Assert.Equal("newking1", login2.Account);
                Assert.Equal("w1", login2.WorldId);
                Assert.Equal("acc-1", ((MEnterGame)h.Server.Received[2]).AccountId);
                Assert.Equal("newking1", PlayerPrefs.GetString("account"));
                Assert.Equal("p1", Variables["PlayerId"]);
                Assert.Equal(h.Server.Url, Variables["url"]);
            }
        }

        [Fact]
        public void RegisterWithDifferentPasswordsOrABadNameOrPasswordSendsNothing()
        {
            using (Host h = new Host(true, true))
            {
                h.Server.Responder = m => h.LoginReply(m, null);
                LoginController login = h.BootToLogin("").loginCtrl;
                RegisterDelegate register = Button<RegisterDelegate>(login.registerView);
                register.loginCtrl = login;
                register.accountLabel = Input(login.registerView, "Account", "newking1");
                register.passwordLabel = Input(login.registerView, "Password", "pass@123");
                register.confirmLabel = Input(login.registerView, "Confirm", "pass@124");
                int sent = h.Server.Received.Count;
                // Each case gives the account, password, confirmation and expected dialog key:
                // passwords that differ, a four-letter account, and a password with a space.
                string[][] cases = {
                    new[] { "newking1", "pass@123", "pass@124", "ui.error.pwdNotSame" },
                    new[] { "king", "pass@123", "pass@123", "ui.error.usernameError" },
                    new[] { "newking1", "pass 123", "pass 123", "ui.error.pwdError" } };
                foreach (string[] c in cases)
                {
                    register.accountLabel.GetComponent<UIInput>().value = c[0];
                    register.passwordLabel.GetComponent<UIInput>().value = c[1];
                    register.confirmLabel.GetComponent<UIInput>().value = c[2];
                    // Each refusal shows its dialog within three steps, and confirming closes it
                    // before the next case runs.
                    register.gameObject.SendMessage("onClick", register.gameObject);
                    h.RunUntil(() => false, 3);
                    Assert.Equal(c[3], Host.Dialog());
                    Host.Top<ConfirmDialogue>().onConfirm();
                }
                // None of the three cases sent anything to the server.
                Assert.Equal(sent, h.Server.Received.Count);
            }
        }

        [Fact]
        public void QuickLoginRegistersTheDeviceOnceThenLogsInWithTheSavedAccount()
        {
            // Runs once with no saved account and once with king1 saved.
            foreach (string saved in new[] { "", "king1" })
                using (Host h = new Host(true, true))
                {
                    h.Server.Responder = m => h.LoginReply(m, null);
                    // The device id is saved before boot. The saved account and password are set
                    // after boot, just before the quick-login click.
                    PlayerPrefs.SetString("DeviceId", "device-1");
                    Host.RoleAvatorPrefab();
                    LoginController login = h.BootToLogin("").loginCtrl;
                    PlayerPrefs.SetString("account", saved);
                    PlayerPrefs.SetString("password", "secret");
                    K0.QuickLoginDelegate quick = Button<K0.QuickLoginDelegate>(login.startView);
                    quick.loginCtrl = login;
                    // The boot's messages are cleared so the quick login's own messages start at
                    // index 0.
                    lock (h.Server.Received) h.Server.Received.Clear();

                    quick.gameObject.SendMessage("onClick", quick.gameObject);
                    Assert.True(h.RunUntil(() => AtHome(h)), string.Join("\n", Player.Exceptions));
                    List<TBase> received = h.Server.Received;
                    // With no saved account, a register message comes first and uses the device id
                    // as both account and password, with world w1. It is dropped from the list so
                    // the rest lines up with the saved-account case.
                    if (saved == "")
                    {
                        MRegister device = (MRegister)received[0];
                        Assert.Equal(new[] { "device-1", "device-1", "w1" }, new[] { device.Account, device.Password, device.WorldId });
                        received = received.GetRange(1, received.Count - 1);
                    }
                    // The login then uses the device id for both fields, or the saved account and
                    // password. Enter-game follows, and the reply's token ends up in the Token
                    // variable.
                    MLogin sent = (MLogin)received[0];
                    Assert.Equal(MLoginConstants.LOGIN, sent.OpType);
                    Assert.Equal(saved == "" ? "device-1" : "king1", sent.Account);
                    Assert.Equal(saved == "" ? "device-1" : "secret", sent.Password);
                    Assert.Equal("acc-1", ((MEnterGame)received[1]).AccountId);
                    Assert.Equal("p1", Variables["PlayerId"]);
                    Assert.Equal("token-1", Variables["Token"]);
                }
        }

        [Fact]
        public void LogOutTearsTheGameDownAndReturnsToTheLoginWithTheSavedWorldAndAccount()
        {
            // Starts a host already in the game at Home. The standard login reply answers whatever
            // the return to the login screen sends.
            using (Host h = Host.InGame())
            {
                h.Server.Responder = m => h.LoginReply(m, null);
                GameObject home = h.Scene.transform.Find("Home").gameObject;
                BackLoginDelegate back = new GameObject("Back").AddComponent<BackLoginDelegate>();
                back.gameObject.SendMessage("onClick", back.gameObject);
                // Once a login controller exists again, the old Home object has been destroyed;
                // Unity's == null is true for a destroyed object. The backLogin flag is set, and
                // the spec config and player id are gone.
                Assert.True(h.RunUntil(() => h.Scene.GetComponentInChildren<LoginController>() != null), string.Join("\n", Player.Exceptions));
                Assert.True(home == null);
                Assert.Equal("true", Variables["backLogin"]);
                Assert.False(FennoDexApplication.Instance.Config.ContainsKey("spec"));
                Assert.False(Variables.ContainsKey("PlayerId"));
                // The login screen then asks for the server list and picks a world again. Its
                // fields show the saved account and password, and the world is still w1.
                Assert.True(h.RunUntil(() => h.Server.Received.Exists(m => m is MGetSeverList) && Variables.ContainsKey("WorldId")));
                LoginController login = h.Scene.GetComponentInChildren<LoginController>();
                Assert.Equal("hero1", login.account.value);
                Assert.Equal("secret", login.password.value);
                Assert.Equal("w1", PlayerPrefs.GetString("WorldId"));
                Assert.Equal("World 1", login.severName.text);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void DebugHelpersClearTheSavedSettingsAndSwitchTheTutorial()
        {
            using (Host h = new Host(true, true))
            {
                h.Server.Responder = m => h.LoginReply(m, null);
                LoginController login = h.BootToLogin("hero1").loginCtrl;
                // The tutorial toggle's value is copied into the application constant
                // execute_newb, checked for both true and false.
                UIToggle toggle = new GameObject("Newb").AddComponent<UIToggle>();
                toggle.value = true;
                login.excuteNewb(toggle);
                Assert.Equal(true, FennoDexApplication.Instance.Constant["execute_newb"]);
                toggle.value = false;
                login.excuteNewb(toggle);
                Assert.Equal(false, FennoDexApplication.Instance.Constant["execute_newb"]);
                // The clear-profile helper erases the saved world and gate prefs, which then read
                // as empty strings.
                new GameObject("Clear").AddComponent<ClearProfile>().SendMessage("onClick");
                Assert.Equal("", PlayerPrefs.GetString("WorldId"));
                Assert.Equal("", PlayerPrefs.GetString("GateIp"));
            }
        }

        /// <summary>The naming panel opened over the king selection (chooseNum 2) through its delegate; the
        /// server answers a random name "3-7" and saves a name as sent, unless it is "Taken".</summary>
        static UIKingNameController OpenNaming(Host h)
        {
            // A Taken name gets an empty name back instead of a profile, which the save path shows
            // as the duplicate-name dialog.
            h.Server.Responder = m =>
            {
                MPlayerNamedOperation op = m as MPlayerNamedOperation;
                if (op != null && op.OpType == MPlayerNamedOperationConstants.RANDOM_NAME) op.ResName = "3-7";
                else if (op != null && op.ResName != "Taken")
                {
                    op.PlayerProfile = new DPlayerProfile { Id_I = "p1", NickName_K = op.ResName, Mark = 1, CurRes = new List<long> { 100, 20 }, TaskList = new List<DTask>() };
                    op.PlayerKingdom = new DKingdom { Id_I = "k1", Name = op.ResName, KingdomImage = 2, EquipList = new List<DEquip>() };
                }
                else if (op != null) op.ResName = "";
                return m;
            };
            // The king selection is pushed as the current UI on the Home bundle first, so the
            // naming panel opens over it.
            Host.Prefab<UIController>("UIKingSelect");
            UIManager.Instance.pushUI("Home", "UIKingSelect");
            Host.Prefab<UIKingNameController>("UIKingName");
            // The selection controller sits on an inactive object. Its chooseNum 2 is what the
            // panel later reports as chooseSex.
            GameObject select = new GameObject("UIKingSelectController");
            select.SetActive(false);
            select.AddComponent<UIKingSelectController>().chooseNum = 2;
            OpenKingdomNameDelegate open = Button<OpenKingdomNameDelegate>(select);
            open.uiRoot = select;
            open.onClick(open.gameObject);
            // Waits until the naming panel is on top, then lets two more steps pass before its
            // controller is read.
            Assert.True(h.RunUntil(() => UIManager.Instance.getCurUI() != null && UIManager.Instance.getCurUI().name == "UIKingName"));
            h.RunUntil(() => false, 2);
            return UIManager.Instance.getCurUI().GetComponent<UIKingNameController>();
        }

        static SaveNameDelegate SaveButton(UIKingNameController panel)
        {
            // The save button gets an empty Name input; the random-name button in the naming test
            // shares this same input.
            SaveNameDelegate save = Button<SaveNameDelegate>(panel.gameObject);
            save.uiRoot = panel.gameObject;
            save.playerName = Input(panel.gameObject, "Name", "").GetComponent<UIInput>();
            return save;
        }

        [Fact]
        public void NamingTheKingOpensThePanelFillsARandomNameAndSavesIt()
        {
            using (Host h = HomeTests.AtHome())
            {
                // A kingdom root asset with a cameraAnchor child is registered before the panel
                // opens.
                LaunchScene.Child(Player.Asset("UIKingdomRoot").AddComponent<UIKingdomController>().gameObject, "cameraAnchor");
                UIKingNameController panel = OpenNaming(h);
                Assert.Equal(2, panel.chooseSex);
                Assert.Equal("ui.chooseSex.name.2", panel.contentLabel.text);

                SaveNameDelegate save = SaveButton(panel);
                K0.RandomNameDelegate random = Button<K0.RandomNameDelegate>(panel.gameObject);
                random.playerName = save.playerName;
                // The random reply 3-7 fills the input with two keys joined: ui.playername1.name
                // with 3, then ui.playername2.name with 7. The request carries player p1.
                random.onClick(random.gameObject);
                Assert.True(h.RunUntil(() => save.playerName.value != ""));
                Assert.Equal("ui.playername1.name.3ui.playername2.name.7", save.playerName.value);
                MPlayerNamedOperation asked = (MPlayerNamedOperation)h.Server.Received[0];
                Assert.Equal(MPlayerNamedOperationConstants.RANDOM_NAME, asked.OpType);
                Assert.Equal("p1", asked.PlayerId);

                // Saving sends SAVE_PLAYER_NAME with player p1, the typed name and sex 2. The
                // reply's name becomes the NickName, the HUD name and the stored kingdom's name,
                // the king's head texture is set, and the panel and the waiting mask close.
                save.playerName.value = "Arthur";
                save.onClick(save.gameObject);
                Assert.True(h.RunUntil(() => "Arthur".Equals(Variables["NickName"])), string.Join("\n", Player.Exceptions));
                MPlayerNamedOperation sent = (MPlayerNamedOperation)h.Server.Received[1];
                Assert.Equal(new object[] { MPlayerNamedOperationConstants.SAVE_PLAYER_NAME, "p1", "Arthur", 2 }, new object[] { sent.OpType, sent.PlayerId, sent.ResName, sent.PlayerSex });
                Assert.Equal("Arthur", UIMainController.Instance.playerName.text);
                Assert.Equal("Arthur", ((DKingdom)Variables["DKingdom"]).Name);
                Assert.NotNull(UIMainController.Instance.kingHeadTex.mainTexture);
                Assert.Null(UIManager.Instance.getCurUI());
                Assert.False(UIManager.waiting.isShow);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void EmptyBlankLongForbiddenOrTakenKingNamesAreRefused()
        {
            using (Host h = HomeTests.AtHome())
            {
                SaveNameDelegate save = SaveButton(OpenNaming(h));
                // An empty name, a name with a space, a 17-letter name and a word the check
                // refuses all fail before any send. Each dialog is confirmed before the next case.
                string[][] cases = {
                    new[] { "", "ui.confirm.error.emptyName" },
                    new[] { "King Arthur", "ui.word.invalid" },
                    new[] { "Arthurpendragon17", "ui.confirm.error.too.longer" },
                    new[] { "theadmin", "ui.word.invalid" } };
                foreach (string[] c in cases)
                {
                    save.playerName.value = c[0];
                    save.onClick(save.gameObject);
                    Assert.True(h.RunUntil(() => Host.Dialog() != null));
                    Assert.Equal(c[1], Host.Dialog());
                    Host.Top<ConfirmDialogue>().onConfirm();
                }
                Assert.Empty(h.Server.Received);
                // A name the server answers as taken shows the duplicate dialog and leaves the
                // nickname at Hero.
                save.playerName.value = "Taken";
                save.onClick(save.gameObject);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.confirm.error.duplicatedName", Host.Dialog());
                Assert.Equal("Hero", Variables["NickName"]);
            }
        }

        [Fact]
        public void SoundSettingsLoadTheSavedVolumesAndSaveAChangeToTheAudioManager()
        {
            using (Host h = HomeTests.AtHome())
            {
                // The volumes saved before the panel opens are the ones its sliders show.
                PlayerPrefs.SetFloat("SoundVolume", 0.3f);
                PlayerPrefs.SetFloat("MusicVolume", 0.6f);
                Host.Prefab<UISettingController>("UIOption");
                OpenSettingDelegate open = new GameObject("Setting").AddComponent<OpenSettingDelegate>();
                open.onClick(open.gameObject);
                Assert.True(h.RunUntil(() => UIManager.Instance.getCurUI() != null));
                UISettingController panel = UIManager.Instance.getCurUI().GetComponent<UISettingController>();
                Assert.Equal(0.3f, panel.soundEffectSlider.value);
                Assert.Equal(0.6f, panel.musicSlider.value);

                // Moving the sliders saves both volumes to prefs and to the audio manager within
                // two steps. The audio source takes the music volume, 0.2, not the sound volume.
                panel.musicSlider.value = 0.2f;
                panel.soundEffectSlider.value = 0.9f;
                h.RunUntil(() => false, 2);
                Assert.Equal(0.2f, PlayerPrefs.GetFloat("MusicVolume"));
                Assert.Equal(0.9f, PlayerPrefs.GetFloat("SoundVolume"));
                Assert.Equal(0.2f, AudioManager.instance.MusicVolume);
                Assert.Equal(0.9f, AudioManager.instance.SoundVolume);
                Assert.Equal(0.2f, AudioManager.instance.GetComponent<AudioSource>().volume);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void HomeHudShowsTheProfileAndOpensTheLevelUpScreen()
        {
            // Prefs are cleared before the host starts, so the HUD reads only what this profile
            // sets.
            PlayerPrefs.DeleteAll();
            // The profile is changed before Home opens: gold 123456789, exp 150, power 30, VIP 4,
            // one task in state 3, two new bag items and no new hero.
            using (Host h = HomeTests.AtHome(e =>
            {
                DPlayerProfile p = e.PlayerProfile;
                p.CurRes = new List<long> { 123456789, 20 };
                p.CurExp = 150;
                p.CurPower = 30;
                p.FirstCharge = true;
                p.HaveSignIn = 1;
                p.TaskList = new List<DTask> { new DTask { Id_I = "t1", RefId = "task-1", State = 3 } };
                e.VipData = new DVip { VipLevel = 4 };
                e.BagProfile = new DBag { Id_I = "bag", NewBag = 2, NewHero = 0 };
            }))
            {
                UIMainController main = UIMainController.Instance;
                // Gold 123456789 is shown as 99999999, eight nines. Exp reads 50/200, so the bar
                // is 50 / 200 = 0.25. Power 30 of the shown maximum 60 gives the bar 0.5.
                Assert.Equal(new[] { "99999999", "20", "3", "50/200" }, new[] { main.goldLabel.text, main.diamondLabel.text, main.dengji.text, main.experienceLabel.text });
                Assert.Equal(0.25f, main.expBar.value);
                Assert.Equal("60", main.powerRoot.Find("zuida").GetComponent<UILabel>().text);
                Assert.Equal("30", main.powerRoot.Find("xianyou").GetComponent<UILabel>().text);
                Assert.Equal(0.5f, main.powerRoot.Find("Progress Bar").GetComponent<UISlider>().value);
                // Of the VIP children 0 to 15, only child 4 is active.
                Assert.Equal(new[] { "4" }, Enumerable.Range(0, 16).Where(i => main.vipLevelParent.Find(i.ToString()).gameObject.activeSelf).Select(i => i.ToString()));
                // The task and bag badges are on, and the hero badge is off with NewHero 0. The
                // first-charge, sign-in and king-name entries are all hidden.
                Assert.Equal(new[] { true, true, false }, new[] { main.taskNumIcon.activeSelf, main.bagNewIcon.activeSelf, main.heroNewIcon.activeSelf });
                Assert.Equal(new[] { false, false, false }, new[] { main.firstCharge.activeSelf, main.signIn.activeSelf, main.kingName.activeSelf });

                Host.Prefab<UICombatLevelUpController>("UICombatLevelUp");
                // Raising the level from 2 opens the level-up screen, which shows 2 to 3 and the
                // power limit 60.
                main.setUIKingdomLevelUp(2);
                Assert.True(h.RunUntil(() => UIManager.Instance.getCurUI() != null));
                UICombatLevelUpController levelUp = UIManager.Instance.getCurUI().GetComponent<UICombatLevelUpController>();
                Assert.Equal(new[] { "2", "3", "60" }, new[] { levelUp.preKingLevel.text, levelUp.curKingLevel.text, levelUp.curPowerLimit.text });
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>The player at home with a main task (task-1, going, 3 of 5), a finished daily one (task-2) and a
        /// side one without a target (task-3); the task list, row, detail and reward prefabs registered.</summary>
        static Host WithTasks()
        {
            Host h = HomeTests.AtHome(e => e.PlayerProfile.TaskList = new List<DTask> {
                new DTask { Id_I = "t1", RefId = "task-1", State = 2, Progress = "3" },
                new DTask { Id_I = "t2", RefId = "task-2", State = 3 },
                new DTask { Id_I = "t3", RefId = "task-3", State = 2, Progress = "0" } });
            UIUnderHaveCollectItemController award = Host.Prefab<UIUnderHaveCollectItemController>("TaskAward");
            // Reward rows look up their icon sprite by reward kind in this key and value list, so
            // a gold reward shows icon-gold.
            award.textureNames = new StringCollection { keys = { "gold", "diamond", "exp" }, values = { "icon-gold", "icon-diamond", "icon-exp" } };
            UITaskController list = Host.Prefab<UITaskController>("UITask");
            list.gridTrans1.gameObject.AddComponent<UIGrid>();
            list.gridTrans2.gameObject.AddComponent<UIGrid>();
            list.itemPrefab1 = Host.Prefab<UITaskIconController>("TaskRow").gameObject;
            list.itemPrefab1.GetComponent<UITaskIconController>().awardItem = award.gameObject;
            // Both grids use the same row prefab, and each row builds its rewards from the shared
            // award prefab.
            list.itemPrefab2 = list.itemPrefab1;
            UITaskDetailController detail = Host.Prefab<UITaskDetailController>("UITaskDetail");
            detail.awardItem = award.gameObject;
            return h;
        }

        [Fact]
        public void TaskListShowsTheRowsByKindAndRankingAndTheDetailOfARow()
        {
            using (Host h = WithTasks())
            {
                // The task panel opens through the pop-up delegate from the Global bundle and is
                // already on top when the next line reads it.
                PopUIDelegate open = new GameObject("Task").AddComponent<PopUIDelegate>();
                open.uiName = "UITask";
                open.bundleName = "Global";
                open.onClick(open.gameObject);
                UITaskController list = UIManager.Instance.getCurUI().GetComponent<UITaskController>();
                // The main grid lists task-3 before task-1, and the daily grid has task-2. Only
                // the daily tab's badge is lit, since task-2 is the one in state 3.
                Assert.Equal(new[] { "task-3", "task-1" }, new[] { 0, 1 }.Select(i => list.gridTrans1.GetChild(i).name));
                Assert.Equal("task-2", list.gridTrans2.GetChild(0).name);
                Assert.False(list.mainTaskRedIcon.activeSelf);
                Assert.True(list.dailyTaskRedIcon.activeSelf);

                UITaskIconController main = list.gridTrans1.GetChild(1).GetComponent<UITaskIconController>();
                // The task-1 row shows its name key, a total of 5 and 3 done, a go button, and
                // three rewards, the first being gold X500.
                Assert.Equal(new[] { "ui.task.name.task-1", "5", "3" }, new[] { main.taskName.text, main.taskZShu.text, main.taskWCshu.text });
                Assert.Equal(new[] { true, false }, new[] { main.buttonGo.activeSelf, main.buttonComplete.activeSelf });
                Assert.Equal(3, main.awardTrans.childCount);
                UIUnderHaveCollectItemController gold = main.awardTrans.GetChild(0).GetComponent<UIUnderHaveCollectItemController>();
                Assert.Equal(new[] { "icon-gold", "X500" }, new[] { gold.IconSprite.spriteName, gold.ItemNum.text });
                // The state-3 daily row hides its target and go button and shows the complete
                // button. The side row, which has no target, shows neither button.
                UITaskIconController daily = list.gridTrans2.GetChild(0).GetComponent<UITaskIconController>();
                Assert.Equal(new[] { false, false, true }, new[] { daily.taskTarget.activeSelf, daily.buttonGo.activeSelf, daily.buttonComplete.activeSelf });
                UITaskIconController side = list.gridTrans1.GetChild(0).GetComponent<UITaskIconController>();
                Assert.Equal(new[] { false, false }, new[] { side.buttonGo.activeSelf, side.buttonComplete.activeSelf });

                // The detail opens for the clicked row's object, task t1. It shows t1's three text
                // keys, the confirm and qianwang buttons but not submit, and four rewards, the
                // fourth being item p8 X2.
                OpenTaskDetailDelegate openDetail = LaunchScene.Child(main.gameObject, "Detail").AddComponent<OpenTaskDetailDelegate>();
                openDetail.onClick(main.gameObject);
                Assert.True(h.RunUntil(() => UIManager.Instance.getCurUI().name == "UITaskDetail"));
                h.RunUntil(() => false, 2);
                UITaskDetailController detail = UIManager.Instance.getCurUI().GetComponent<UITaskDetailController>();
                Assert.Equal("t1", detail.taskData.Id_I);
                Assert.Equal(new[] { "ui.task.name.task-1", "ui.task.description.task-1", "ui.task.requirement.task-1" }, new[] { detail.taskName.text, detail.taskDescription.text, detail.wenziMidLabel.text });
                Assert.Equal(new[] { true, true, false }, new[] { detail.confirmMission.gameObject.activeSelf, detail.qianwangButton.gameObject.activeSelf, detail.submitMission.gameObject.activeSelf });
                Assert.Equal(4, detail.gridTrans.childCount);
                UIUnderHaveCollectItemController prop = detail.gridTrans.GetChild(3).GetComponent<UIUnderHaveCollectItemController>();
                Assert.Equal(new[] { "p8", "X2" }, new[] { prop.IconSprite.spriteName, prop.ItemNum.text });
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void AFinishedSideTaskLightsTheMainTabsBadge()
        {
            using (Host h = WithTasks())
            {
                ((DPlayerProfile)FennoDexApplication.Instance.Variables["DPlayerProfile"]).TaskList[2].State = 3;
                UIManager.Instance.pushUI("Global", "UITask");
                UITaskController list = UIManager.Instance.getCurUI().GetComponent<UITaskController>();
                Assert.True(list.mainTaskRedIcon.activeSelf);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void GoingToATaskTargetOpensItsPanelOrTellsTheConditionIsUnmet()
        {
            using (Host h = WithTasks())
            {
                // A UICreateBuilding prefab is registered so the go button of task-1 has a panel
                // to open.
                Host.Prefab<UIController>("UICreateBuilding");
                UIManager.Instance.pushUI("Global", "UITask");
                UITaskController list = UIManager.Instance.getCurUI().GetComponent<UITaskController>();
                // Row 1 of the main grid (task-1) is sent to its target first, then row 0 of the
                // daily grid (task-2).
                foreach (int row in new[] { 1, 0 })
                {
                    Transform grid = row == 1 ? list.gridTrans1 : list.gridTrans2;
                    TaskGuideDelegate go = LaunchScene.Child(grid.GetChild(row).gameObject, "Go").AddComponent<TaskGuideDelegate>();
                    go.uiRoot = grid.GetChild(row).gameObject;
                    go.onClick(go.gameObject);
                    // The click closes the task panel at once; whatever opens next shows on a
                    // later step.
                    Assert.Null(UIManager.Instance.getCurUI());
                    Assert.True(h.RunUntil(() => UIManager.Instance.getCurUI() != null));
                    if (row == 1)
                    {
                        Assert.Equal("UICreateBuilding", UIManager.Instance.getCurUI().name);
                        // Task-1 opens the building panel, and the task panel is pushed again so
                        // the next row can be found.
                        UIManager.Instance.pushUI("Global", "UITask");
                        list = UIManager.Instance.getCurUI().GetComponent<UITaskController>();
                    }
                }
                // Task-2 ends in the unmet-condition dialog instead of a panel.
                Assert.Equal("task.error.condition", Host.Dialog());
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>The Home scene's guide NPC, its icon, text and the home hero it shows.</summary>
        internal static void GuideNpc(GameObject home)
        {
            GameGuideNpcController npc = LaunchScene.Child(home, "GuideNpc").AddComponent<GameGuideNpcController>();
            npc.homeHeroRoot = home.GetComponent<HomeController>().roleRoot;
            Host.Wire(npc);
            // A text mesh and a sprite are added. The sprite collection gets the four icon names
            // the NPC picks from, so CurrentSprite.name can be checked.
            npc.text = npc.dialogeText.AddComponent<TextMesh>();
            npc.sprite = npc.iconSprite.AddComponent<tk2dSprite>();
            npc.sprite.Collection = npc.iconSprite.AddComponent<tk2dSpriteCollectionData>();
            foreach (string icon in new[] { "xiaofangza", "xiaojian2", "xiangzi2", "tanhao" })
                npc.sprite.Collection.spriteDefinitions.Add(new tk2dSpriteDefinition { name = icon });
        }

        internal static GameGuideNpcController Npc()
        {
            // Finds the NPC anywhere under the Home city object.
            return HomeTests.City().GetComponentInChildren<GameGuideNpcController>();
        }

        [Fact]
        public void GuideNpcShowsTheWaitingHeroAndSummonsItIntoABuilding()
        {
            DHero waiting = new DHero { Id_I = "h2", RefId = "hero-1", Level = 1, Equip = new List<DEquip>() };
            using (Host h = HomeTests.AtHome(e => { e.CityProfile.WaitHero = waiting; e.CityProfile.WaitHeroType = 1; }, home =>
            {
                GuideNpc(home);
                HomeHeroController near = home.GetComponent<HomeController>().roleRoot.GetComponent<HomeHeroController>();
                near.distanceX = near.distanceY = near.cacheX = near.cacheY = 100000;
            }))
            {
                GameGuideNpcController npc = Npc();
                // With a waiting hero, the NPC shows the xiaofangza icon and places the hero under
                // its anchor as waitHero.
                Assert.True(npc.iconSprite.activeSelf);
                Assert.Equal("xiaofangza", npc.sprite.CurrentSprite.name);
                HomeHeroController hero = npc.heroAnchor.Find("waitHero").GetComponent<HomeHeroController>();
                Assert.Equal("h2", hero.data.Id_I);
                // The click waits until the waiting hero's avatar has loaded.
                Assert.True(h.RunUntil(() => hero.avatorCtrl != null));
                // The reply carries city c1, hero h2 and building b1, with h2 second among b1's
                // stay heroes.
                h.Server.Responder = m =>
                {
                    MCityWaitHero op = (MCityWaitHero)m;
                    op.ResCity = new DCity { Id_I = "c1", Mark = 1, SlotType = 3 };
                    op.ResHero = new DHero { Id_I = "h2", RefId = "hero-1", Level = 1, Mark = 1, Equip = new List<DEquip>() };
                    op.ResBuilding = HomeTests.Building("b1", 0, "building-1", "h1", "h2");
                    op.ResBuilding.Mark = 1;
                    op.Pos = 0;
                    return m;
                };
                // Clicking sends GET_WAIT_HERO for city c1. Then h2 joins HeroList, b1's second
                // stay slot holds h2, the hero label reads 1 with its title shown, and the NPC
                // icon hides.
                npc.SendMessage("onClick");
                Assert.True(h.RunUntil(() => !UIManager.waiting.isShow && h.Server.Received.Count > 0), string.Join("\n", Player.Exceptions));
                MCityWaitHero sent = (MCityWaitHero)h.Server.Received[0];
                Assert.Equal(MCityWaitHeroConstants.GET_WAIT_HERO, sent.OpType);
                Assert.Equal("c1", sent.CityId);
                Assert.Contains((List<DHero>)Variables["HeroList"], x => x.Id_I == "h2");
                Assert.Equal("h2", HomeTests.City().buildingTable[0].data.StayHero[1]);
                Assert.Equal("1", hero.text.text);
                Assert.True(hero.title.activeSelf);
                Assert.False(npc.iconSprite.activeSelf);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void GuideNpcSummonsAHeroIntoABuildingWhenTheReplyHasNoHero()
        {
            DHero waiting = new DHero { Id_I = "h2", RefId = "hero-1", Level = 1, Equip = new List<DEquip>() };
            using (Host h = HomeTests.AtHome(e => { e.CityProfile.WaitHero = waiting; e.CityProfile.WaitHeroType = 1; }, home =>
            {
                GuideNpc(home);
                HomeHeroController near = home.GetComponent<HomeController>().roleRoot.GetComponent<HomeHeroController>();
                near.distanceX = near.distanceY = near.cacheX = near.cacheY = 100000;
            }))
            {
                GameGuideNpcController npc = Npc();
                HomeHeroController hero = npc.heroAnchor.Find("waitHero").GetComponent<HomeHeroController>();
                Assert.True(h.RunUntil(() => hero.avatorCtrl != null));
                // Same reply but without ResHero; the building update alone still places h2 and
                // updates the hero label.
                h.Server.Responder = m =>
                {
                    MCityWaitHero op = (MCityWaitHero)m;
                    op.ResCity = new DCity { Id_I = "c1", Mark = 1, SlotType = 3 };
                    op.ResBuilding = HomeTests.Building("b1", 0, "building-1", "h1", "h2");
                    op.ResBuilding.Mark = 1;
                    op.Pos = 0;
                    return m;
                };
                npc.SendMessage("onClick");
                Assert.True(h.RunUntil(() => !UIManager.waiting.isShow && h.Server.Received.Count > 0), string.Join("\n", Player.Exceptions));
                Assert.Equal("h2", HomeTests.City().buildingTable[0].data.StayHero[1]);
                Assert.Equal("1", hero.text.text);
                Assert.False(npc.iconSprite.activeSelf);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void GuideNpcShowsTheActivityInTurnWhenThereIsNothingElse()
        {
            // With only an activity building set, the dialogue text starts hidden and shows within
            // 600 steps with the activity's description key, and no icon.
            using (Host h = HomeTests.AtHome(e => e.GlobalProfile.ActivityBuilding = new List<string> { "act-1" }, GuideNpc))
            {
                GameGuideNpcController npc = Npc();
                Assert.False(npc.dialogeText.activeSelf);
                Assert.True(h.RunUntil(() => npc.dialogeText.activeSelf, 600));
                Assert.Equal("ui.activity.description.act-1", npc.text.text);
                Assert.False(npc.iconSprite.activeSelf);
                // Without an activity building the turn shows nothing.
                ((DGlobalProfile)Variables["DGlobalProfile"]).ActivityBuilding = null;
                // Calling the refresh directly re-runs the NPC's choice without waiting for its
                // turn.
                npc.updateGuideContent();
                Assert.False(npc.dialogeText.activeSelf);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void GuideNpcPointsToTheDailyTasksAndOpensThem()
        {
            // An extra task in state 3 makes the NPC show xiangzi2. Setting the first task to
            // state 2 and refreshing switches it to tanhao, and clicking then opens the task
            // panel.
            using (Host h = HomeTests.AtHome(e => e.PlayerProfile.TaskList.Add(new DTask { Id_I = "t2", RefId = "task-2", State = 3 }), GuideNpc))
            {
                GameGuideNpcController npc = Npc();
                Assert.Equal("xiangzi2", npc.sprite.CurrentSprite.name);
                ((DPlayerProfile)Variables["DPlayerProfile"]).TaskList[0].State = 2;
                npc.updateGuideContent();
                Assert.Equal("tanhao", npc.sprite.CurrentSprite.name);
                Assert.True(npc.iconSprite.activeSelf);
                Host.Prefab<UIController>("UITask");
                npc.SendMessage("onClick");
                Assert.True(h.RunUntil(() => UIManager.Instance.getCurUI() != null));
                Assert.Equal("UITask", UIManager.Instance.getCurUI().name);
            }
        }

        /// <summary>The tutorial on (the Launch prefab's isExecuteNewb), the Home scene's anchor its hero appears at, the guide NPC it points to, and the prefabs its steps show.</summary>
        static void TutorialHome(GameObject home)
        {
            // The tutorial is switched on through the launcher found under the Scene object.
            GameObject.Find("Scene").GetComponentInChildren<Launcher>().isExecuteNewb = true;
            // The role anchor sits 100 up; the tutorial test later expects the camera at that
            // height.
            LaunchScene.Child(home, "RoleAnchor").transform.localPosition = new Vector3(0, 100, 0);
            GuideNpc(home);
            GameObject role = Player.Asset("RoleRoot");
            role.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            Host.Wire(role.AddComponent<HomeHeroController>());
            LaunchScene.Child(Player.Asset("UIKingdomRoot").AddComponent<UIKingdomController>().gameObject, "cameraAnchor");

            // Each bubble side gets an anchor and a named child with an animator and an animation
            // event listener; the tests fire the say and text events on these.
            UINewbBubbleController bubble = Host.Prefab<UINewbBubbleController>("UIxinshouyindao");
            foreach (GameObject side in new[] { bubble.bubbleObjLeft, bubble.bubbleObjectRight })
            {
                side.AddComponent<UIAnchor>();
                GameObject qipao = LaunchScene.Child(side, side == bubble.bubbleObjLeft ? "XSYDrenwu1-qipao" : "XSYDrenwu2-qipao");
                qipao.AddComponent<Animator>();
                qipao.AddComponent<AnimationEventListener>();
            }
            // The speaker head, the Ikon panel's two camera components and the
            // xinshouyindaotexiao1 asset are built the same way. That asset is tagged quan and has
            // a xinshou child holding shouzhi1 to shouzhi4.
            GameObject speaker = LaunchScene.Child(LaunchScene.Child(Player.Asset("XSYD-guowangtou"), "donghua"), "1");
            speaker.AddComponent<Animator>();
            speaker.AddComponent<AnimationEventListener>();
            IkonController ikon = Host.Prefab<IkonController>("UIIkon");
            ikon.camera.AddComponent<tk2dCamera>();
            ikon.camera.AddComponent<SceneCamera>();
            GameObject finger = Player.Asset("UIxinshouyindaotexiao1");
            finger.tag = "quan";
            finger.AddComponent<InteractionController>();
            GameObject fingers = LaunchScene.Child(finger, "xinshou");
            for (int i = 1; i <= 4; i++) LaunchScene.Child(fingers, "shouzhi" + i);
            Host.Prefab<UIController>("UITask");
        }

        static GameObject Masked(string name)
        {
            // Finds a direct child of the UI manager's mask root by name, or null; the tutorial
            // bubble and pointer asset appear there.
            Transform t = UIManager.maskRoot.transform.Find(name);
            return t == null ? null : t.gameObject;
        }

        [Fact]
        public void TutorialRunsItsStepsInOrderSkipsADoneOneAndSavesProgress()
        {
            using (Host h = HomeTests.AtHome(e =>
            {
                // The tutorial starts at record 1, with an extra task in state 2 and a named
                // kingdom.
                e.PlayerProfile.NewbRecord = 1;
                e.PlayerProfile.TaskList.Add(new DTask { Id_I = "t2", RefId = "task-2", State = 2 });
                e.Kingdom = new DKingdom { Id_I = "k1", Name = "Camelot", KingdomImage = 1, EquipList = new List<DEquip>() };
            }, TutorialHome))
            {
                // The first step shows the bubble under the mask, with left name Hero and the
                // tutorial mask up. Firing say and then text on the bubble fills its line, talk-1.
                Assert.True(h.RunUntil(() => Masked("UIxinshouyindao") != null), string.Join("\n", Player.Exceptions));
                UINewbBubbleController bubble = Masked("UIxinshouyindao").GetComponent<UINewbBubbleController>();
                Assert.Equal("Hero", bubble.leftName.text);
                Assert.True(UIManager.newbMask.gameObject.activeSelf);
                bubble.leftAnchor.GetComponentInChildren<AnimationEventListener>().SendMessage("handleAnimationEvent", "say");
                bubble.bubbleObjLeft.GetComponentInChildren<AnimationEventListener>().SendMessage("handleAnimationEvent", "text");
                Assert.Equal("talk-1", bubble.leftContent.text);

                // Each click on the interaction mask moves one step on. The next step shows the
                // Ikon panel with ikon-1, and the click after that moves past it.
                UIManager.interactionMask.onClick();
                Assert.True(h.RunUntil(() => GameObject.Find("UIIkon(Clone)") != null));
                Assert.Equal("ikon-1", GameObject.Find("UIIkon(Clone)").GetComponent<IkonController>().tm.text);
                UIManager.interactionMask.onClick();

                // The following step moves the camera to the role anchor's height 100 and leaves
                // the anchor empty. It shows the xinshouyindaotexiao1 clone with shouzhi3 active
                // and shouzhi1 hidden.
                Transform camera = HomeTests.City().cameraTrans;
                Assert.True(h.RunUntil(() => Masked("UIxinshouyindaotexiao1(Clone)") != null), string.Join("\n", Player.Exceptions));
                Assert.Equal(100, camera.localPosition.y, 1);
                Assert.Equal(0, GameObject.Find("Scene/Home/RoleAnchor").transform.childCount);
                GameObject finger = Masked("UIxinshouyindaotexiao1(Clone)");
                Assert.True(finger.transform.Find("xinshou/shouzhi3").gameObject.activeSelf);
                Assert.False(finger.transform.Find("xinshou/shouzhi1").gameObject.activeSelf);

                // Clicking that clone opens the task panel and ends the tutorial: the mask hides
                // and isNewB is false. Every step was saved by its own UPDATE_NEWBRECORD, records
                // 2 to 8 in order.
                finger.SendMessage("OnClick");
                Assert.True(h.RunUntil(() => UIManager.Instance.getCurUI() != null));
                Assert.Equal("UITask", UIManager.Instance.getCurUI().name);
                Assert.True(h.RunUntil(() => !UIManager.newbMask.gameObject.activeSelf));
                Assert.False(NewbFSM.instance.isNewB);
                List<MPlayerProfileOperation> saved = h.Server.Received.OfType<MPlayerProfileOperation>().ToList();
                Assert.All(saved, m => Assert.Equal(MPlayerProfileOperationConstants.UPDATE_NEWBRECORD, m.OpType));
                Assert.Equal(new[] { 2, 3, 4, 5, 6, 7, 8 }, saved.Select(m => m.NewbRecord));
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        /// <summary>A player who quit in the tutorial battle logs in with the tutorial on (NewbRecord 11): the tutorial
        /// walks back to its step 10 in Battle-Newb, which has started the tutorial battle.</summary>
        internal static Host InTutorialBattle()
        {
            Host h = new Host(true, true);
            // The login reply starts the player at tutorial record 11.
            h.Server.Responder = m => h.LoginReply(m, e => e.PlayerProfile.NewbRecord = 11);
            // Avatar prefabs for the player and for m-1, the MA-1-1 sprite collection, the bk-1
            // background and the Battle-Newb scene are all registered before login.
            Host.RoleAvatorPrefab();
            Host.RoleAvatorPrefab("m-1");
            Player.Asset("MA-1-1").AddComponent<tk2dSpriteCollectionData>();
            Player.Asset("bk-1");
            BattleTests.BattleScene<BattlePVENewbController>("Battle-Newb", BattleType.BT_PVE_NEWB);
            LoginDelegate login = h.BootToLogin("hero1");
            // The tutorial toggle is set through the login controller before the login click.
            UIToggle newb = new GameObject("Newb").AddComponent<UIToggle>();
            newb.value = true;
            login.loginCtrl.excuteNewb(newb);
            login.onClick(login.gameObject);
            // Waits until the tutorial battle scene is up and no scene switch is running, then
            // lets three more steps pass.
            Assert.True(h.RunUntil(() => BattleTests.Scene<BattlePVENewbController>() != null && !ReplaceSceneAction.isSwitching), string.Join("\n", Player.Exceptions));
            h.RunUntil(() => false, 3);
            return h;
        }

        /// <summary>The king's bubble under the mask root, as its speaker's and bubble's animation events fill it.</summary>
        static string Spoken(Host h)
        {
            // Waits for the bubble with a non-empty name, fires the events that fill its line, and
            // reads the line. Name and line are then cleared, so the next call waits for a new
            // line instead of returning the old one.
            Assert.True(h.RunUntil(() => Masked("UIxinshouyindao") != null && Masked("UIxinshouyindao").GetComponent<UINewbBubbleController>().leftName.text != ""), string.Join("\n", Player.Exceptions));
            UINewbBubbleController bubble = Masked("UIxinshouyindao").GetComponent<UINewbBubbleController>();
            bubble.leftAnchor.GetComponentInChildren<AnimationEventListener>().SendMessage("handleAnimationEvent", "say");
            bubble.bubbleObjLeft.GetComponentInChildren<AnimationEventListener>().SendMessage("handleAnimationEvent", "text");
            string text = bubble.leftContent.text;
            bubble.leftContent.text = "";
            bubble.leftName.text = "";
            return text;
        }

        /// <summary>A named king at home, the tutorial on, at newbRecord; the server keeps the record that is saved.</summary>
        static Host NamedKingAtHome(int newbRecord, int level = 3)
        {
            Host h = HomeTests.AtHome(e =>
            {
                e.PlayerProfile.NewbRecord = newbRecord;
                e.Kingdom = new DKingdom { Id_I = "k1", Name = "Camelot", KingdomImage = 1, EquipList = new List<DEquip>() };
            }, TutorialHome);
            // Each record-save request is answered with a new profile holding the sent record and
            // the given level, so the client's record matches what it sent.
            h.Server.Responder = m =>
            {
                MPlayerProfileOperation op = m as MPlayerProfileOperation;
                if (op != null) op.PlayerProfile = new DPlayerProfile { Id_I = "p1", Mark = 1 - op.NewbRecord, NickName_K = "Hero", Level = level, NewbRecord = op.NewbRecord, CurRes = new List<long> { 100, 20 }, TaskList = new List<DTask>() };
                return m;
            };
            return h;
        }

        [Fact]
        public void LevelTutorialIsMarkedDoneAtOnceAndRunsWhenHomeOpensAtItsLevel()
        {
            // Record -3 at level 10. Switching to Home starts line talk-10, and record -10 is
            // saved once, before the line is dismissed. Closing the line hides the mask and saves
            // nothing more.
            using (Host h = NamedKingAtHome(-3, 10))
            {
                ((DPlayerProfile)Variables["DPlayerProfile"]).Level = 10;
                FennoDex.Event.GameEvent home = FennoDex.Util.LuaUtil.createGameEvent("Game.SwitchScene");
                home.Param.Add("sceneName", "Home");
                FennoDex.Event.EventManager.Instance.pushEvent(home, FennoDexApplication.Instance.gameObject);
                Assert.Equal("talk-10", Spoken(h));
                MPlayerProfileOperation done = h.Server.Received.OfType<MPlayerProfileOperation>().Single();
                Assert.Equal(MPlayerProfileOperationConstants.UPDATE_NEWBRECORD, done.OpType);
                Assert.Equal(-10, done.NewbRecord);
                UIManager.interactionMask.onClick();
                Assert.True(h.RunUntil(() => !UIManager.newbMask.gameObject.activeSelf));
                Assert.Single(h.Server.Received.OfType<MPlayerProfileOperation>());
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void DialogueChainSaysItsLinesInOrderThenCallsBackWithoutSaving()
        {
            using (Host h = NamedKingAtHome(-3))
            {
                bool called = false;
                // A chain with a null entry between two lines says talk-d1, then talk-d2. The
                // callback runs only after the last click, and no record is saved.
                NewbFSM.instance.init(new[] { "newb-d-1", "null", "newb-d-2" }, () => called = true);
                NewbFSM.instance.executeNextStep(true);
                Assert.Equal("talk-d1", Spoken(h));
                UIManager.interactionMask.onClick();
                Assert.Equal("talk-d2", Spoken(h));
                Assert.False(called);
                UIManager.interactionMask.onClick();
                Assert.True(called);
                Assert.True(h.RunUntil(() => Masked("UIxinshouyindao") == null));
                Assert.Empty(h.Server.Received.OfType<MPlayerProfileOperation>());
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void ADialogueChainStartedByTheFinishCallbackKeepsItsOwnCallback()
        {
            using (Host h = NamedKingAtHome(-3))
            {
                bool second = false;
                // The finishing callback starts a second chain, and that chain's own callback
                // still runs when it ends.
                NewbFSM.instance.init(new[] { "newb-d-1" }, () =>
                {
                    NewbFSM.instance.init(new[] { "newb-d-2" }, () => second = true);
                    NewbFSM.instance.executeNextStep(true);
                });
                NewbFSM.instance.executeNextStep(true);
                Assert.Equal("talk-d1", Spoken(h));
                UIManager.interactionMask.onClick();
                Assert.Equal("talk-d2", Spoken(h));
                UIManager.interactionMask.onClick();
                Assert.True(second);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void TutorialBattleStartsAutomaticallyWithItsFixedTeamAgainstTheLevelsBoss()
        {
            using (Host h = InTutorialBattle())
            {
                BattlePVENewbController battle = BattleTests.Scene<BattlePVENewbController>();
                // The battle uses level lv-1000 and five fixed heroes, each with six battle buffs
                // of 12000.
                Assert.Equal("lv-1000", battle.levelSpec.Id);
                Assert.Equal(new[] { "hero-199", "hero-200", "hero-37", "hero-205", "hero-18" }, battle.teamList.Select(x => x.data.RefId));
                Assert.All(battle.teamList, x => Assert.Equal(new double[] { 12000, 12000, 12000, 12000, 12000, 12000 }, x.data.BattleBuff));
                // The second hero sits under a slot named 2, and the fifth hero's grandparent is
                // team anchor 2.
                Assert.Equal("2", battle.teamList[1].transform.parent.name);
                Assert.Equal(battle.teamAnchors[2], battle.teamList[4].transform.parent.parent);
                // The boss m-newb is active and named on the battle UI. The timer shows - -, the
                // ready sign is hidden, the battle has started on auto, and the bk-1 background is
                // cloned under it.
                Assert.Equal("m-newb", battle.enemyList[0].name);
                Assert.True(battle.enemyList[0].gameObject.activeSelf);
                Assert.Equal("ui.monster.name.m-newb", battle.battleUIScript.monstername.text);
                Assert.Equal("- -", battle.battleUIScript.limitTiming.text);
                Assert.False(battle.battleUIScript.ready.activeSelf);
                Assert.True(battle.isStarted);
                Assert.True(battle.isAuto);
                Assert.NotNull(battle.transform.Find("bk-1(Clone)"));
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }
    }
}
