using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using com.message.thrift.login;
using com.model.thrift.game;
using com.model.thrift.global;
using FennoDex.Action;
using FennoDex.Application;
using Thrift.Protocol;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Does the host's part as Unity would: a fresh engine and game (as a new process would start),
    /// the application object with its action processor, the server stand-in, and frames.
    /// </summary>
    public sealed class Host : IDisposable
    {
        public readonly GameObject App;
        public readonly GameObject Scene;
        public GameServer.Server Server;

        /// <summary>launchScene: the objects of the Launch scene (see example/LaunchScene.cs), which boots.</summary>
        public Host(bool startServer = true, bool launchScene = false)
        {
            Player.Reset();
            ResetStatics();
            Player.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            if (startServer)
            {
                Server = new GameServer.Server(DataDir);
                PlayerPrefs.SetString("GateIp", Server.Url);
            }
            if (launchScene)
            {
                PlayerPrefs.SetString("VersionName", "1.0.0");
                Scene = LaunchScene.Build();
                App = GameObject.Find("Application");
                return;
            }
            App = new GameObject("Application");
            App.AddComponent<FennoDexApplication>();
            App.AddComponent<ActionProcessor>().actionList = new ActionCollection();
        }

        static Dictionary<FieldInfo, object> initial;

        /// <summary>The game's static state as in a new process: values as first set (null where first null), collections emptied,
        /// singletons and references to scene objects cleared.</summary>
        static void ResetStatics()
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            foreach (Type t in typeof(FennoDexApplication).Assembly.GetTypes())
                if (!t.ContainsGenericParameters)
                {
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral) fields.Add(f);
                }
            if (initial == null)
            {
                initial = new Dictionary<FieldInfo, object>();
                foreach (FieldInfo f in fields)
                    if (!f.IsInitOnly && (f.FieldType.IsValueType || f.FieldType == typeof(string) || f.GetValue(null) == null)) initial[f] = f.GetValue(null);
            }
            foreach (FieldInfo f in fields)
            {
                object value = f.GetValue(null), first;
                if (initial.TryGetValue(f, out first)) f.SetValue(null, first);
                else if (!f.IsInitOnly && (value is UnityEngine.Object || f.FieldType == f.DeclaringType)) f.SetValue(null, null);
                else if (value != null && !(value is Array) && value.GetType().GetMethod("Clear", Type.EmptyTypes) != null) value.GetType().GetMethod("Clear", Type.EmptyTypes).Invoke(value, null);
            }
        }

        /// <summary>The player in the game as the program puts them there: boots, logs in through LoginDelegate,
        /// the enter-game reply (the defaults of LoginReply, then what state sets) goes through the game's own
        /// handler and K0Util, and the Home scene is placed. home adds to the Home scene's prefab what the
        /// job's scene holds; the Global bundle holds the "TimingCallBackAction" of timed calls (the notice poll).
        /// The messages of the login are then forgotten.</summary>
        public static Host InGame(Action<MEnterGame> state = null, Action<GameObject> home = null)
        {
            Host h = new Host(true, true);
            h.Server.Responder = m => h.LoginReply(m, state);
            RoleAvatorPrefab();
            RoleAvatorPrefab("KINGMan");
            Player.Asset("TimingCallBackAction").AddComponent<TimingCallBackAction>();
            LoginDelegate login = h.BootToLogin("hero1", home);
            login.onClick(login.gameObject);
            Assert.True(h.RunUntil(() => "Home".Equals(FennoDexApplication.Instance.Variables["current_scene"]) && !ReplaceSceneAction.isSwitching), string.Join("\n", Player.Exceptions));
            h.RunUntil(() => false, 3);
            h.Server.Responder = m => m;
            lock (h.Server.Received) h.Server.Received.Clear();
            return h;
        }

        /// <summary>The role avatar prefab "RA" that entering a scene preloads (or a king's, a monster type's):
        /// its body "shenti", its animated bodies "A-MO" and "A-MO-1" among its parts, and the effect anchors "ae-0" to "ae-15".
        /// The heroes' "RA" is a HeroAvatorController, pooling the Global bundle's attack effects (the hit "beat-phy" among them) under its "CacheAnchor".</summary>
        public static RoleAvatorController RoleAvatorPrefab(string name = "RA")
        {
            GameObject prefab = Player.Asset(name);
            RoleAvatorController avator = name == "RA" ? prefab.AddComponent<HeroAvatorController>() : prefab.AddComponent<RoleAvatorController>();
            if (avator is HeroAvatorController)
            {
                ((HeroAvatorController)avator).cacheAnchor = LaunchScene.Child(prefab, "CacheAnchor").transform;
                SkillEffectController hit = Player.Asset("beat-phy").AddComponent<SkillEffectController>();
                hit.psList = new List<ParticleSystem>();
                hit.tkList = new List<tk2dSpriteAnimator>();
            }
            avator.avatorObj = LaunchScene.Child(avator.gameObject, "Avator");
            avator.avatorObj.AddComponent<Animator>();
            avator.avatorObj.AddComponent<AnimationEventListener>();
            avator.doNotRatate = new List<GameObject>();
            avator.gameObjectParam = new GameObjectCollection();
            foreach (string part in new[] { "A-MO", "A-MO-1" })
            {
                GameObject body = LaunchScene.Child(avator.avatorObj, part);
                body.AddComponent<tk2dSprite>();
                body.AddComponent<tk2dSpriteAnimator>();
                avator.gameObjectParam.param.Add(new GameObjectCollectionItem { key = part, obj = body });
            }
            LaunchScene.Child(avator.avatorObj, "shenti");
            for (int i = 0; i <= 15; i++)
                avator.gameObjectParam.param.Add(new GameObjectCollectionItem { key = "ae-" + i, obj = LaunchScene.Child(avator.avatorObj, "ae-" + i) });
            return avator;
        }

        /// <summary>The server's side of the login: the world list, the account and the player's state.</summary>
        public TBase LoginReply(TBase m, Action<MEnterGame> state)
        {
            if (m is MGetSeverList)
            {
                DWorld world = new DWorld { Id_I = "w1", Name = "World 1", Status = 1, Url = Server.Url };
                ((MGetSeverList)m).WorldList = new List<DWorld> { world };
            }
            else if (m is MLogin)
            {
                ((MLogin)m).AccountId = "acc-1";
                ((MLogin)m).Token = "token-1";
            }
            else if (m is MEnterGame)
            {
                MEnterGame e = (MEnterGame)m;
                e.PlayerProfile = new DPlayerProfile { Id_I = "p1", NickName_K = "Hero", Level = 3, CurRes = new List<long> { 100, 20 } };
                e.CityProfile = new DCity { Id_I = "c1" };
                e.HeroList = new List<DHero> { new DHero { Id_I = "h1", RefId = "hero-1" } };
                e.PropList = new List<DProp>();
                e.HeroBagList = new List<DHero>();
                e.HeroChipList = new List<DChip>();
                e.DungeonList = new List<DDungeon>();
                e.GlobalProfile = new DGlobalProfile();
                if (state != null) state(e);
            }
            return m;
        }

        /// <summary>Registers the Login prefab (LoginPrefab), boots, waits for the world list and types the account.</summary>
        public LoginDelegate BootToLogin(string account, Action<GameObject> home = null)
        {
            LoginController ctrl = LoginPrefab(home);
            Assert.True(RunUntil(() => ctrl != null && Server.Received.Exists(m => m is MGetSeverList) && FennoDexApplication.Instance.Variables.ContainsKey("WorldId")));
            LoginController live = Scene.GetComponentInChildren<LoginController>();
            Assert.Equal("World 1", live.severName.text);
            live.account.value = account;
            live.password.value = "secret";
            return live.GetComponentInChildren<LoginDelegate>();
        }

        /// <summary>Registers the prefabs that the Launch bundle holds (Login, its background, loading and
        /// dialog) and the Home scene's, with what home adds.</summary>
        public static LoginController LoginPrefab(Action<GameObject> home = null)
        {
            GameObject background = Player.Asset("LaunchBackground");
            LaunchScene.Child(LaunchScene.Child(background, "DLJM-2"), "tk2dCamera").AddComponent<tk2dCamera>();
            LaunchScene.Child(LaunchScene.Child(LaunchScene.Child(background, "DLJM-3"), "DLJM-1a"), "DLJM-3a");
            GameObject loading = Player.Asset("Loading");
            loading.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            ResourceLoadAction resources = LaunchScene.AddAction<ResourceLoadAction>(loading, loading, "Game.StartScene");
            resources.resultAction = LaunchScene.AddAction<ConfigLoadAction>(loading, loading, "Game.ConfigLoad");
            GameObject homePrefab = Player.Asset("Home");
            homePrefab.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            if (home != null) home(homePrefab);
            foreach (string name in new[] { "CommonConfirm", "CommonConfirm-2" })
            {
                ConfirmDialogue dialog = Player.Asset(name).AddComponent<ConfirmDialogue>();
                dialog.backgroundName = "";
                dialog.text = dialog.gameObject.AddComponent<UILabel>();
            }

            GameObject prefab = Player.Asset("Login");
            prefab.AddComponent<AudioSource>();
            LoginController ctrl = prefab.AddComponent<LoginController>();
            ctrl.launchBackground = background;
            ctrl.loadingPrefab = loading;
            ctrl.ver = prefab.AddComponent<UILabel>();
            ctrl.startView = LaunchScene.Child(prefab, "Start");
            ctrl.serverView = LaunchScene.Child(prefab, "Server");
            ctrl.inputView = LaunchScene.Child(prefab, "Input");
            ctrl.registerView = LaunchScene.Child(prefab, "Register");
            ctrl.severName = LaunchScene.Child(ctrl.startView, "Name").AddComponent<UILabel>();
            ctrl.severStates = LaunchScene.Child(ctrl.startView, "States").transform;
            for (int i = 0; i < 3; i++) LaunchScene.Child(ctrl.severStates.gameObject, i.ToString());
            ctrl.account = LaunchScene.Child(ctrl.inputView, "Account").AddComponent<UIInput>();
            ctrl.password = LaunchScene.Child(ctrl.inputView, "Password").AddComponent<UIInput>();
            LoginDelegate button = LaunchScene.Child(ctrl.startView, "Login").AddComponent<LoginDelegate>();
            button.accountUIInput = ctrl.account.gameObject;
            button.passwordUIInput = ctrl.password.gameObject;
            button.loginCtrl = ctrl;
            return ctrl;
        }

        /// <summary>What a prefab's inspector holds for c: each empty public field of an object, a transform or an
        /// engine or plug-in component gets a child of the field's name holding it; a panel's background is none.</summary>
        public static T Wire<T>(T c) where T : Component
        {
            if (c is UIController) (c as UIController).backgroundName = "";
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                bool widget = typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly != typeof(FennoDexApplication).Assembly;
                if (f.GetValue(c) as UnityEngine.Object != null || !(widget || t == typeof(GameObject))) continue;
                GameObject child = LaunchScene.Child(c.gameObject, f.Name);
                f.SetValue(c, t == typeof(GameObject) ? child : t == typeof(Transform) ? child.transform : (object)child.AddComponent(t));
            }
            return c;
        }

        /// <summary>A panel's prefab (Player.Asset) holding T, wired as Wire does.</summary>
        public static T Prefab<T>(string name) where T : Component
        {
            return Wire(Player.Asset(name).AddComponent<T>());
        }

        /// <summary>T on the panel on top of the UI stack, or null.</summary>
        public static T Top<T>() where T : Component
        {
            GameObject ui = FennoDex.UI.UIManager.Instance.getCurUI();
            return ui == null ? null : ui.GetComponent<T>();
        }

        /// <summary>The text of the dialog on top, or null.</summary>
        public static string Dialog()
        {
            ConfirmDialogue d = Top<ConfirmDialogue>();
            return d == null ? null : d.text.text;
        }

        /// <summary>The last message of type T the server got, or null.</summary>
        public T Sent<T>() where T : TBase
        {
            lock (Server.Received) return (T)Server.Received.FindLast(m => m is T);
        }

        /// <summary>The repository's data/ folder.</summary>
        public static string DataDir
        {
            get
            {
                string dir = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "Game.slnx")))
                    dir = Path.GetDirectoryName(dir);
                return Path.Combine(dir, "data");
            }
        }

        /// <summary>An action on the object's processor, as the inspector would wire it.</summary>
        public static T AddAction<T>(GameObject holder, string fireKey) where T : AbstractAction
        {
            T action = holder.AddComponent<T>();
            action.fireKey = fireKey;
            ActionCollectionItem item = new ActionCollectionItem();
            item.Action = action;
            holder.GetComponent<ActionProcessor>().actionList.Param.Add(item);
            return action;
        }

        /// <summary>Runs frames until the condition holds; false if it never does.</summary>
        public bool RunUntil(Func<bool> done, int frames = 300)
        {
            for (int i = 0; i < frames; i++)
            {
                if (done()) return true;
                Player.Frame(0.04f);
            }
            return done();
        }

        public void Dispose()
        {
            Player.Reset();
            if (Server != null) Server.Dispose();
            if (Directory.Exists(Player.PersistentDataPath)) Directory.Delete(Player.PersistentDataPath, true);
        }
    }
}
