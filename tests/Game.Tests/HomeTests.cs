using System;
using System.Collections.Generic;
using System.Reflection;
using com.message.thrift.login;
using com.model.thrift.game;
using com.model.thrift.global;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The home city: the Home scene, its buildings, camera, carriage, sky-land map and team preparation.</summary>
    public class HomeTests
    {
        [Fact]
        public void HomeBuildsTheCityFromThePlayersData()
        {
            using (Host h = AtHome())
            {
                HomeController city = City();
                Assert.Same(city, UIManager.Instance.curSceneCtrl);
                BuildingController b = city.buildingTable[0];
                Assert.Equal("0", b.name);
                Assert.Equal(new[] { "1", "x1", "x1", "x0", "x1" }, new[] { b.buildingNum.text, b.idleL.text, b.lockL.text, b.fixL.text, b.noFixL.text });
                Assert.Equal("+5", b.shuxingRoot.Find("shuxing/Text").GetComponent<TextMesh>().text);
                Assert.Equal(2, b.element);
                Assert.NotNull(b.transform.Find("avator"));
                Assert.Equal("-1", city.buildMark.name);
                Assert.Equal(new Vector3(375, 0, 0), city.buildMark.transform.localPosition);
                Assert.Equal("ready", city.buildMark.textMesh.text);
                Assert.Equal("-101", city.hotel.name);
                Assert.Equal(new[] { 1, 2, 3 }, new List<int>(city.underTable.Keys).ToArray());
                Assert.Equal("100", city.underMark.openDungeonGold.text);
                Assert.True(city.underMark.uiYes.activeSelf);
                UIMainController main = UIMainController.Instance;
                Assert.Equal(new[] { "100", "20", "Hero", "3" }, new[] { main.goldLabel.text, main.diamondLabel.text, main.playerName.text, main.dengji.text });

                // The building AI sends one of the stationed heroes out to wander.
                Assert.True(h.RunUntil(() => b.stragglerAnchor.childCount == 1));
                Assert.Equal("h1", b.stragglerAnchor.GetChild(0).GetComponent<HomeHeroController>().data.Id_I);
                Assert.Empty(Player.Exceptions);
            }
        }

        // ---- The Home scene's setup, shared with the home dungeon jobs ----

        /// <summary>The player at home: one finished building b1 at position 0 (slots 0 and 1 open, h1 stationed
        /// in slot 0, a +5 buff of the second element), a building limit of 3, SlotType 3 and no dungeon yet;
        /// state changes the enter-game reply, home adds to the Home prefab.</summary>
        public static Host AtHome(Action<MEnterGame> state = null, Action<GameObject> home = null)
        {
            return Host.InGame(e =>
            {
                e.PlayerProfile.TaskList = new List<DTask>();
                e.CityProfile.SlotType = 3;
                e.GlobalProfile = new DGlobalProfile { Id_I = "global", BuildingLimit = 3, ActivityName = "" };
                e.BagProfile = new DBag { Id_I = "bag" };
                e.VipData = new DVip();
                e.BuildingList = new List<DBuilding> { Building("b1", 0, "building-1", "h1") };
                if (state != null) state(e);
            }, prefab =>
            {
                HomeScene(prefab);
                MainUI();
                if (home != null) home(prefab);
            });
        }

        /// <summary>A finished building at pos, slots 0 and 1 open, the heroes stationed from slot 0 on.</summary>
        public static DBuilding Building(string id, int pos, string refId, params string[] heroes)
        {
            DBuilding b = new DBuilding { Id_I = id, RefId = refId, Position = pos, State = 1, OpenList = new List<int> { 0, 1 }, BuffList = new List<int> { 0, 5, 0, 0, 0 }, StayHero = new Dictionary<int, string>() };
            for (int i = 0; i < heroes.Length; i++) b.StayHero[i] = heroes[i];
            return b;
        }

        public static HomeController City()
        {
            return (FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject).GetComponent<HomeController>();
        }

        /// <summary>The Home prefab as its inspector wires it: HomeController with its camera, anchors and fixed
        /// buildings, the prefabs of a building, a dungeon layer and a home hero, and the actions of its events.</summary>
        public static HomeController HomeScene(GameObject home)
        {
            HomeController city = home.AddComponent<HomeController>();
            city.cameraObject = LaunchScene.Child(home, "Camera");
            city.cameraObject.AddComponent<Camera>();
            city.cameraObject.AddComponent<tk2dCamera>();
            city.cameraObject.AddComponent<HomeCameraController>();
            city.cameraTrans = city.cameraObject.transform;
            city.buildingRoot = BuildingPrefab();
            city.activityBuildingRoot = city.buildingRoot;
            city.bottomRoot = DungeonPrefab();
            city.roleRoot = Player.Asset("HomeHero");
            city.roleRoot.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            Widgets(city.roleRoot.AddComponent<HomeHeroController>());
            Widgets(city);
            city.undergroundRoot.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            foreach (string name in new[] { "door", "hotel", "shop", "airShip", "airShipPlatform", "pvp", "carriage", "guild" })
            {
                GameObject fixedBuilding = (GameObject)typeof(HomeController).GetField(name).GetValue(city);
                fixedBuilding.tag = name;
                Widgets(fixedBuilding.AddComponent<BuildingController>());
            }
            LaunchScene.AddAction<PopUIAction>(home, home, "Game.PopUI");
            LaunchScene.AddAction<SlotStateAction>(home, home, "Game.SlotState").cityObject = home;
            LaunchScene.AddAction<BuildingAIAction>(home, home, "Game.BuildingAI");
            return city;
        }

        /// <summary>A building: BuildingController with its labels, anchors and both button rings, loading its
        /// model near the camera, and BuildingStateAction on "Game.BuildingState".</summary>
        static GameObject BuildingPrefab()
        {
            GameObject prefab = Player.Asset("BuildingRoot");
            prefab.tag = "building";
            prefab.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            BuildingController b = Widgets(prefab.AddComponent<BuildingController>());
            b.distanceX = b.distanceY = b.cacheX = b.cacheY = 100000;
            b.textObject.AddComponent<TextMesh>();
            for (int i = 1; i <= 5; i++) LaunchScene.Child(b.overlayObject, i.ToString());
            GameObject shuxing = LaunchScene.Child(b.shuxingRoot.gameObject, "shuxing");
            LaunchScene.Child(shuxing, "icon").AddComponent<tk2dSprite>();
            LaunchScene.Child(shuxing, "Text").AddComponent<TextMesh>();
            LaunchScene.Child(prefab, "a-1");
            LaunchScene.Child(prefab, "a-1-1").transform.localPosition = new Vector3(300, 0, 0);
            b.buildedButtonCtrl = Ring<BuildedButtonController>(b);
            b.buildingButtonCtrl = Ring<BuildingButtonController>(b);
            BuildingStateAction state = LaunchScene.AddAction<BuildingStateAction>(prefab, prefab, "Game.BuildingState");
            state.buildingObject = prefab;
            state.text = b.textMesh;
            GameObject slot = Player.Asset("building-0");
            LaunchScene.Child(slot, "building");
            LaunchScene.Child(slot, "slot");
            return prefab;
        }

        static T Ring<T>(BuildingController b) where T : BuildButtonController
        {
            T ring = Widgets(LaunchScene.Child(b.gameObject, typeof(T).Name).AddComponent<T>());
            ring.gameObject.AddComponent<Animator>();
            ring.buildCtrl = b;
            return ring;
        }

        /// <summary>A dungeon layer: DungeonController with its door, badges and job icons, and the placeholder
        /// BottomItem-0 with its Background.</summary>
        static GameObject DungeonPrefab()
        {
            GameObject prefab = Player.Asset("BottomRoot");
            prefab.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            DungeonController d = Widgets(prefab.AddComponent<DungeonController>());
            d.doorMark.AddComponent<TextMesh>();
            for (int j = 1; j < 6; j++)
            {
                GameObject icon = LaunchScene.Child(d.jobRoot.gameObject, "ZhiYeTuBiao-" + j);
                icon.AddComponent<tk2dSprite>();
                LaunchScene.Child(icon, "Zhiye").AddComponent<tk2dSprite>();
            }
            LaunchScene.Child(Player.Asset("BottomItem-0"), "Background");
            return prefab;
        }

        /// <summary>The MainUI prefab (bundle Global) with UIMainController and its widgets.</summary>
        public static UIMainController MainUI()
        {
            GameObject prefab = Player.Asset("MainUI");
            prefab.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            UIMainController ui = Widgets(prefab.AddComponent<UIMainController>());
            LaunchScene.Child(ui.powerRoot.gameObject, "zuida").AddComponent<UILabel>();
            LaunchScene.Child(ui.powerRoot.gameObject, "xianyou").AddComponent<UILabel>();
            LaunchScene.Child(ui.powerRoot.gameObject, "Progress Bar").AddComponent<UISlider>();
            ui.icon.AddComponent<BoxCollider>();
            ui.friendRightBottom.AddComponent<UIButton>();
            LaunchScene.Child(ui.friendRightBottom, "Background").AddComponent<UISprite>();
            for (int i = 0; i <= 15; i++) LaunchScene.Child(ui.vipLevelParent.gameObject, i.ToString());
            return ui;
        }

        /// <summary>What a prefab's inspector holds for c: each empty public field of an object, a transform or
        /// an engine or plug-in component gets a child of the field's name (holding that component).</summary>
        public static T Widgets<T>(T c) where T : Component
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                bool widget = typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly != typeof(HomeController).Assembly;
                if (f.GetValue(c) as UnityEngine.Object != null || !(widget || t == typeof(GameObject))) continue;
                GameObject child = LaunchScene.Child(c.gameObject, f.Name);
                f.SetValue(c, t == typeof(GameObject) ? child : t == typeof(Transform) ? child.transform : (object)child.AddComponent(t));
            }
            return c;
        }
    }
}
