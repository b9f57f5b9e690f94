/*
 * Drives the Home city and the screens around it through xUnit facts. Each fact builds a Host from
 * an edited enter-game reply and a wired Home prefab (AtHome, or the World and Arena setups of
 * other classes), then clicks controllers and delegates directly and runs frames with RunUntil. It
 * then checks scene state, the messages the fake server received and the shared
 * FennoDexApplication variables. Server replies come from Responder lambdas, several of them built
 * with Built and Profile. A panel is registered as a prefab before the click that opens it,
 * because Opened and Confirm only wait for what is pushed on top. Most facts end by requiring
 * Player.Exceptions to be empty.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using com.message.thrift.city;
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
        /// <summary>
        /// With the default AtHome state, b1 at position 0 is entry 0 of buildingTable, and its
        /// GameObject is named "0". Its labels read 1, x1, x1, x0 and x1, and the 5 at BuffList
        /// index 1 shows as "+5" with element 2. The build mark takes the next spot, named -1 at x
        /// 375, and reads ready with SlotType 3.
        /// </summary>
        [Fact]
        public void HomeBuildsTheCityFromThePlayersData()
        {
            using (Host h = AtHome())
            {
                HomeController city = City();
                Assert.Same(city, UIManager.Instance.curSceneCtrl);
                // buildingTable is keyed by building position, not by id: later facts find a
                // building at Position 1 under key 1, and its object is named "1".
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
                // underTable already holds keys 1 to 3 although the enter-game reply has no
                // dungeon, and the open-dungeon price label reads 100.
                Assert.Equal(new[] { 1, 2, 3 }, new List<int>(city.underTable.Keys).ToArray());
                Assert.Equal("100", city.underMark.openDungeonGold.text);
                Assert.True(city.underMark.uiYes.activeSelf);
                UIMainController main = UIMainController.Instance;
                Assert.Equal(new[] { "100", "20", "Hero", "3" }, new[] { main.goldLabel.text, main.diamondLabel.text, main.playerName.text, main.dengji.text });

                // The building AI sends one of the stationed heroes out to wander.
                Assert.True(h.RunUntil(() => b.stragglerAnchor.childCount == 1));
                // The wait succeeds only once a wanderer is parented under stragglerAnchor, and it
                // must be h1, the only hero StayHero lists for b1.
                Assert.Equal("h1", b.stragglerAnchor.GetChild(0).GetComponent<HomeHeroController>().data.Id_I);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void TappingABuildingOpensThePanelOfItsKind()
        {
            // SlotType 4 puts the city slot in its building-in-progress state, and that state is
            // what the last click on the build mark runs into.
            using (Host h = AtHome(e => e.CityProfile.SlotType = 4))
            {
                // Each panel that a click will open is registered first, so Opened has an instance
                // to wait for at the top of the UI stack.
                foreach (string ui in new[] { "UIBuildingInfo-1", "UIPubHeroExtraction", "UIShop-2" }) Host.Prefab<UIController>(ui);
                HomeController city = City();
                BuildingController b = city.buildingTable[0];
                // The first tap raises the building's ring and makes it the static
                // curShowButtonBuilding. The ring's own onClick then acts on seclectButtonName, so
                // that name must be set before the call.
                b.onClick();
                Assert.True(b.buildedButtonCtrl.GetComponent<Animator>().GetBool("showButton"));
                Assert.Same(b, BuildingController.curShowButtonBuilding);
                // On the finished-building ring, anniu1 opens the info panel, anniu2 the upgrade
                // panel and anniu3 the create panel for a rebuild. Here the info panel gets the
                // building as transData, and its DBuilding is stored as SelectedBuilding.
                b.buildedButtonCtrl.seclectButtonName = "anniu1";
                b.buildedButtonCtrl.onClick();
                Assert.Equal("UIBuildingInfo-1", Opened(h).name);
                Assert.Same(b, Host.Top<UIController>().transData);
                Assert.Same(b.data, Var("SelectedBuilding"));
                // The fixed buildings go through the same BuildingController.onClick. The hotel
                // opens hero extraction with isTime set to false, and the shop opens UIShop-2 with
                // the string Home as transData.
                city.hotel.GetComponent<BuildingController>().onClick();
                Assert.Equal("UIPubHeroExtraction", Opened(h).name);
                Assert.Equal(false, Var("isTime"));
                city.shop.GetComponent<BuildingController>().onClick();
                Assert.Equal("UIShop-2", Opened(h).name);
                Assert.Equal("Home", Host.Top<UIController>().transData);

                // The closed ones raise their error; the slot waits while a building is going up (SlotType 4).
                city.airShip.GetComponent<BuildingController>().onClick();
                // Confirm both reads the dialog and accepts it, so each following click starts
                // with no dialog on top.
                Assert.Equal("ui.confirm.name.founctionNotOpen", Confirm(h));
                city.guild.GetComponent<BuildingController>().onClick();
                Assert.Equal("ui.function.wait.for.open", Confirm(h));
                city.buildMark.onClick();
                Assert.Equal("ui.have.building.is.building", Confirm(h));
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void CreatingABuildingPlacesItUnderConstruction()
        {
            // Rich starts the player at 5000 gold, so the 4200 in Built's reply shows a charge of
            // 800, the price the panel shows for building-2.
            using (Host h = AtHome(Rich))
            {
                CreateBuildingPanel();
                // The reply puts the new building b2 at position 1 in state 2. Built takes
                // building-2 from the sent BuildingRefId.
                h.Server.Responder = m => Built((MBuildingOperation)m, "b2", 1, 2);
                // The main UI's Build button, given null, opens UICreateBuilding for a new
                // building. Its template table fills on later frames, so the fact waits for three
                // items.
                LaunchScene.Child(UIMainController.Instance.gameObject, "Build").AddComponent<K0.RebuildDelegate>().onClick(null);
                UICreateBuildingController ui = (UICreateBuildingController)Opened(h);
                Assert.True(h.RunUntil(() => ui.tableObject.transform.childCount == 3));
                // The price label starts at 1000 and becomes 800 once the third template,
                // building-2, is chosen and framed by its kuang child.
                Assert.Equal("1000", ui.priceLabelB.text);
                GameObject item = ui.tableObject.transform.GetChild(2).gameObject;
                Assert.Equal("building-2", item.name);
                item.GetComponent<ChooseBuildingDelegate>().onClick(item);
                Assert.Equal("800", ui.priceLabelB.text);
                Assert.True(item.transform.Find("kuang").gameObject.activeSelf);
                // Pressing build sends MBuildingOperation CREATE. The panel closes only after the
                // reply is applied, so the wait below needs both the new table entry and an empty
                // UI stack.
                ui.buildButton.GetComponent<K0.RebuildButtonDelegate>().onClick(ui.buildButton.gameObject);

                HomeController city = City();
                // The second argument of Assert.True is its failure message, so a timed-out wait
                // reports every exception the player logged.
                Assert.True(h.RunUntil(() => city.buildingTable.ContainsKey(1) && Host.Top<UIController>() == null), string.Join("\n", Player.Exceptions));
                MBuildingOperation sent = h.Sent<MBuildingOperation>();
                Assert.Equal(MBuildingOperationConstants.CREATE, sent.OpType);
                Assert.Equal("building-2", sent.BuildingRefId);
                Assert.Equal("c1", sent.CityId);
                BuildingController built = city.buildingTable[1];
                Assert.Equal("1", built.name);
                Assert.True(built.textObject.activeSelf);
                // overKillDiamond is filled on a later frame. With Built's ten minutes and five
                // seconds of construction left, it reads 2.
                Assert.True(h.RunUntil(() => built.overKillDiamond.text == "2"));
                // The build mark moves on by 375, from x 375 beside position 0 to x 750 now that
                // positions 0 and 1 are taken.
                Assert.Equal(new Vector3(750, 0, 0), city.buildMark.transform.localPosition);
                // BuildingList grows to two entries, and the gold label takes the reply's 4200.
                Assert.Equal(2, (Var("BuildingList") as List<DBuilding>).Count);
                Assert.Equal("4200", UIMainController.Instance.goldLabel.text);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void RebuildingABuildingTakesItsMaterialsAndTheChosenBuff()
        {
            using (Host h = AtHome(Rich))
            {
                CreateBuildingPanel();
                UIChooseBuffController buffs = Host.Prefab<UIChooseBuffController>("UIChooseBuff");
                // The chooser prefab gets a CreateBuildingDelegate on its 2/Button child, with
                // myRoot set back to the panel. The opened copy is clicked through that same path
                // further down.
                CreateBuildingDelegate choose = LaunchScene.Child(LaunchScene.Child(buffs.gameObject, "2"), "Button").AddComponent<CreateBuildingDelegate>();
                choose.myRoot = buffs.gameObject;
                // This reply keeps b1 at position 0 in state 1, now on the template the request
                // carries.
                h.Server.Responder = m => Built((MBuildingOperation)m, "b1", 0, 1);
                BuildingController b = City().buildingTable[0];
                b.buildedButtonCtrl.seclectButtonName = "anniu3";
                b.buildedButtonCtrl.onClick();
                // The create panel opened for a rebuild also shows the material rows in
                // materialBack, and it enables reBuildButton only when the chosen template's
                // materials are owned.
                UICreateBuildingController ui = (UICreateBuildingController)Opened(h);
                Assert.True(h.RunUntil(() => ui.tableObject.transform.childCount == 3));
                Assert.True(ui.materialBack.activeSelf);
                // Material labels use the format set in CreateBuildingPanel: a colour code, then
                // the owned count, then the needed count. The one prop Rich gives covers the first
                // template (1/1, button on). building-2 needs 2, so its row turns to 1/2 under the
                // other colour and the button turns off.
                Assert.Equal("[32CD32]1/1", ui.gridAnchor.Find("0").GetComponent<UIBuildingUPItemController>().label.text);
                Assert.True(ui.reBuildButton.GetComponent<UIButton>().isEnabled);
                GameObject item = ui.tableObject.transform.GetChild(2).gameObject;
                item.GetComponent<ChooseBuildingDelegate>().onClick(item);
                Assert.Equal("[FF3030]1/2", ui.gridAnchor.Find("0").GetComponent<UIBuildingUPItemController>().label.text);
                Assert.False(ui.reBuildButton.GetComponent<UIButton>().isEnabled);

                // The buff chooser is opened by pushing Game.PopUI by hand on the city object,
                // with the create panel as param. The PopUIAction that HomeScene registers on the
                // Home prefab answers it.
                FennoDex.Event.GameEvent pop = FennoDex.Util.LuaUtil.createGameEvent("Game.PopUI");
                pop.Param.Add("uiName", "UIChooseBuff");
                pop.Param.Add("bundleName", "Home");
                pop.Param.Add("param", ui);
                FennoDex.Event.EventManager.Instance.pushEvent(pop, City().gameObject);
                UIChooseBuffController live = (UIChooseBuffController)Opened(h);
                // iceL shows "+ 4" only after the chooser fills in, so the wait keeps the click
                // from landing on an empty panel.
                Assert.True(h.RunUntil(() => live.iceL.text == "+ 4"));
                // Clicking the option under the child named 2 sends Choice 1 in the REBUILD
                // request.
                live.transform.Find("2/Button").GetComponent<CreateBuildingDelegate>().onClick(live.transform.Find("2/Button").gameObject);

                // After the rebuild, the same BuildingController stays in buildingTable[0] while
                // its data takes building-2, and its avator child is loaded again on a later
                // frame.
                Assert.True(h.RunUntil(() => b.data.RefId == "building-2" && Host.Top<UIController>() == null), string.Join("\n", Player.Exceptions));
                MBuildingOperation sent = h.Sent<MBuildingOperation>();
                Assert.Equal(MBuildingOperationConstants.REBUILD, sent.OpType);
                Assert.Equal(new object[] { "building-2", "b1", 1 }, new object[] { sent.BuildingRefId, sent.BuildingId, sent.Choice });
                Assert.Same(b, City().buildingTable[0]);
                Assert.True(h.RunUntil(() => b.transform.Find("avator") != null));
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void BuildingNeedsTheGoldAndAFreeSlot()
        {
            // BuildingLimit 1 with b1 already standing leaves no free slot. The default 100 gold
            // also falls short of the first template's price.
            using (Host h = AtHome(e => e.GlobalProfile.BuildingLimit = 1))
            {
                CreateBuildingPanel();
                LaunchScene.Child(UIMainController.Instance.gameObject, "Build").AddComponent<K0.RebuildDelegate>().onClick(null);
                UICreateBuildingController ui = (UICreateBuildingController)Opened(h);
                Assert.True(h.RunUntil(() => ui.tableObject.transform.childCount == 3));
                GameObject item = ui.tableObject.transform.GetChild(0).gameObject;
                // Index 0 is the first template, priced 1000 in the create fact.
                item.GetComponent<ChooseBuildingDelegate>().onClick(item);
                K0.RebuildButtonDelegate build = ui.buildButton.GetComponent<K0.RebuildButtonDelegate>();
                // The gold check answers first with the money error. After CurRes[0] in the shared
                // profile is raised to 5000, the same press hits the limit check and gets
                // ui.building.ismax. Neither press reaches the server.
                build.onClick(build.gameObject);
                Assert.Equal("ui.buy.equip.no.enough.money", Confirm(h));
                (Var("DPlayerProfile") as DPlayerProfile).CurRes[0] = 5000;
                build.onClick(build.gameObject);
                Assert.Equal("ui.building.ismax", Confirm(h));
                Assert.Empty(h.Server.Received);
            }
        }

        [Fact]
        public void UpgradingABuildingAsksAndSendsTheUpgrade()
        {
            using (Host h = AtHome(Rich))
            {
                // UpgradePanel wires the upgrade prefab and its confirm action. It must run before
                // anniu2 opens the panel.
                UpgradePanel();
                BuildingController b = City().buildingTable[0];
                b.buildedButtonCtrl.seclectButtonName = "anniu2";
                b.buildedButtonCtrl.onClick();
                UIBuildingupController ui = (UIBuildingupController)Opened(h);
                // For building-1 the panel shows layer 1 going to 2, slots 2 going to 3, a cost of
                // 2000 with the small icon, and a "+3" buff text with the buff-2 icon.
                Assert.Equal(new[] { "1", "2", "2", "3", "2000", "ui-icon-small-1", "+3", "ui-icon-buff-2" },
                    new[] { ui.layerNum.text, ui.nextLayerNum.text, ui.slotNum.text, ui.nextSlotNum.text, ui.cornL.text, ui.cornS.spriteName, ui.buffUnsure.text, ui.attributeicon.spriteName });
                // The one prop Rich gives meets the need of 1, so the row reads 1/1 and the
                // upgrade button is enabled.
                Assert.Equal("[32CD32]1/1", ui.guild.Find("0").GetComponent<UIBuildingUPItemController>().label.text);
                Assert.True(ui.upgradeButton.isEnabled);
                // Built's answer is reworked for an upgrade: template building-16, gold 3000 (5000
                // less the 2000 shown), and pr1 in the removal list, which leaves PropList empty.
                h.Server.Responder = m =>
                {
                    MBuildingOperation op = Built((MBuildingOperation)m, "b1", 0, 1);
                    op.ResBuilding.RefId = "building-16";
                    op.ResPlayerProfile = Profile(3000, 20);
                    op.ResRemovePropList = new List<DProp> { new DProp { Id_I = "pr1", RefId = "prop-5", Mark = 1 } };
                    return op;
                };
                // The upgrade is sent only after Confirm accepts the upgradeBuilding dialog, so
                // the sent message is read after that wait.
                ui.upgradeButton.GetComponent<BuildingUpgradeDelegate>().onClick(ui.upgradeButton.gameObject);
                Assert.Equal("ui.confirm.name.upgradeBuilding", Confirm(h));

                Assert.True(h.RunUntil(() => b.data.RefId == "building-16"), string.Join("\n", Player.Exceptions));
                MBuildingOperation sent = h.Sent<MBuildingOperation>();
                Assert.Equal(new object[] { MBuildingOperationConstants.UPGRADE, "c1", "b1" }, new object[] { sent.OpType, sent.CityId, sent.BuildingId });
                Assert.Null(Host.Top<UIController>());
                Assert.Equal("3000", UIMainController.Instance.goldLabel.text);
                Assert.Empty(Var("PropList") as List<DProp>);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void UpgradeNeedsTheMaterialsTheGoldAndANextLevel()
        {
            // Without Rich there is no prop and only the default gold. b2 is added on building-16,
            // which the panel treats as having no next level.
            using (Host h = AtHome(e => e.BuildingList.Add(Building("b2", 1, "building-16"))))
            {
                UpgradePanel();
                HomeController city = City();
                BuildedButtonController ring = city.buildingTable[0].buildedButtonCtrl;
                ring.seclectButtonName = "anniu2";
                ring.onClick();
                UIBuildingupController ui = (UIBuildingupController)Opened(h);
                // With no prop owned, the row reads 0/1 under the shortfall colour, and the button
                // is disabled.
                Assert.Equal("[FF3030]0/1", ui.guild.Find("0").GetComponent<UIBuildingUPItemController>().label.text);
                Assert.False(ui.upgradeButton.isEnabled);
                // Calling the delegate on the disabled button still runs it, and it answers with
                // the money error.
                ui.upgradeButton.GetComponent<BuildingUpgradeDelegate>().onClick(ui.upgradeButton.gameObject);
                Assert.Equal("ui.buy.equip.no.enough.money", Confirm(h));
                // popAllUI clears the stack, so the next Opened waits for a fresh panel instead of
                // seeing this one still on top.
                UIManager.Instance.popAllUI();

                ring = city.buildingTable[1].buildedButtonCtrl;
                ring.seclectButtonName = "anniu2";
                ring.onClick();
                ui = (UIBuildingupController)Opened(h);
                // At building-16, nextLayerNum stays null, diamondNum reads 0 and the button is
                // disabled. No press in this fact reaches the server.
                Assert.Null(ui.nextLayerNum.text);
                Assert.Equal("0", ui.diamondNum.text);
                Assert.False(ui.upgradeButton.isEnabled);
                Assert.Empty(h.Server.Received);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void ConstructionEndsWhenItsTimeIsUp()
        {
            using (Host h = AtHome(e =>
            {
                // Two and a half seconds of construction remain, so the countdown reads 00:00:00
                // to 00:00:02 and the finish-now price is 1 diamond.
                e.BuildingList[0].State = 2;
                e.BuildingList[0].UpgradeTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 2500;
            }))
            {
                BuildingController b = City().buildingTable[0];
                h.Server.Responder = m => Built((MBuildingOperation)m, "b1", 0, 1);
                Assert.True(b.textObject.activeSelf);
                Assert.Equal("1", b.overKillDiamond.text);
                Assert.Matches("^00:00:0[0-2]$", b.textMesh.text);
                // Sleeping 20 ms per frame lets real time pass UpgradeTime. The building then asks
                // for its state with GETSTATE and UseDiamond false, and the reply's state 1 ends
                // construction and hides the timer.
                Assert.True(h.RunUntil(() => { Thread.Sleep(20); return b.data.State == 1; }), string.Join("\n", Player.Exceptions));
                MBuildingOperation sent = h.Sent<MBuildingOperation>();
                Assert.Equal(new object[] { MBuildingOperationConstants.GETSTATE, "c1", "b1", false }, new object[] { sent.OpType, sent.CityId, sent.BuildingId, sent.UseDiamond });
                Assert.False(b.textObject.activeSelf);
                // DCity takes the reply's ResCity, and Mark 1 there comes from Built.
                Assert.Equal(1, (Var("DCity") as DCity).Mark);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void QuickBuildPaysDiamondsForTheTimeLeft()
        {
            using (Host h = AtHome(e =>
            {
                // The player holds 1 diamond against 605000 ms left. That is the same ten minutes
                // five seconds that Built gives, and the create fact prices it at 2.
                e.PlayerProfile.CurRes = new List<long> { 100, 1 };
                e.BuildingList[0].State = 2;
                e.BuildingList[0].UpgradeTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 605000;
            }))
            {
                BuildingController b = City().buildingTable[0];
                // An unfinished building raises buildingButtonCtrl rather than the finished ring,
                // and on that ring anniu2 is the finish-now button.
                b.onClick();
                Assert.Same(b, BuildingController.curShowButtonBuilding);
                Assert.True(b.buildingButtonCtrl.GetComponent<Animator>().GetBool("showButton"));
                b.buildingButtonCtrl.seclectButtonName = "anniu2";
                b.buildingButtonCtrl.onClick();
                // The diamond check fails on the client and nothing is sent. After CurRes[1] is
                // raised to 2, the same ring click goes through.
                Assert.Equal("ui.confirm.error.diamondNotEnough", Confirm(h));
                Assert.Empty(h.Server.Received);

                (Var("DPlayerProfile") as DPlayerProfile).CurRes[1] = 2;
                // The reply's profile has 0 diamonds, so the label drops from 2 to 0.
                h.Server.Responder = m =>
                {
                    MBuildingOperation op = Built((MBuildingOperation)m, "b1", 0, 1);
                    op.ResPlayerProfile = Profile(100, 0);
                    return op;
                };
                b.buildingButtonCtrl.onClick();
                // waiting is the shared mask shown during the request, and the wait also requires
                // it hidden again after the reply.
                Assert.True(h.RunUntil(() => b.data.State == 1 && !UIManager.waiting.isShow), string.Join("\n", Player.Exceptions));
                MBuildingOperation sent = h.Sent<MBuildingOperation>();
                // GETSTATE is also the finish-now request; UseDiamond true is what separates it
                // from the timed ending.
                Assert.Equal(new object[] { MBuildingOperationConstants.GETSTATE, "b1", true }, new object[] { sent.OpType, sent.BuildingId, sent.UseDiamond });
                Assert.False(b.textObject.activeSelf);
                Assert.Equal("0", UIMainController.Instance.diamondLabel.text);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void BuyingASlotAsksThePriceAndOpensIt()
        {
            // SlotType 1 makes the build mark an unbought slot. With two buildings in the city's
            // BuildingList its price is 1000, where BuyingASlotNeedsItsGold shows 500 with one.
            using (Host h = AtHome(e =>
            {
                Rich(e);
                e.CityProfile.SlotType = 1;
                e.CityProfile.BuildingList = new List<string> { "b1", "b2" };
                e.BuildingList.Add(Building("b2", 1, "building-2"));
            }))
            {
                HomeController city = City();
                // An unbought slot shows no text and the slot child of the building-0 model. Once
                // bought, it shows the building child and ready.
                Assert.Equal("", city.buildMark.textMesh.text);
                Assert.True(city.buildMark.transform.Find("avator/slot").gameObject.activeSelf);
                h.Server.Responder = m =>
                {
                    MCityOperation op = (MCityOperation)m;
                    op.ResCity = new DCity { Id_I = "c1", Mark = 1, SlotType = 3, BuildingList = new List<string> { "b1", "b2" } };
                    op.PlayerProfile = Profile(4500, 20);
                    return op;
                };
                // Confirming the price sends MCityOperation OPEN_SLOT with the city id, and the
                // reply's SlotType 3 and 4500 gold reach the mark and the main UI.
                city.buildMark.onClick();
                Assert.Equal("ui.building.slot.price1000", Confirm(h));

                Assert.True(h.RunUntil(() => city.data.SlotType == 3 && city.buildMark.textMesh.text == "ready"), string.Join("\n", Player.Exceptions));
                MCityOperation sent = h.Sent<MCityOperation>();
                Assert.Equal(new object[] { MCityOperationConstants.OPEN_SLOT, "c1" }, new object[] { sent.OpType, sent.Id });
                Assert.True(city.buildMark.transform.Find("avator/building").gameObject.activeSelf);
                Assert.Equal("4500", UIMainController.Instance.goldLabel.text);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void BuyingASlotNeedsItsGold()
        {
            using (Host h = AtHome(e =>
            {
                e.CityProfile.SlotType = 1;
                e.CityProfile.BuildingList = new List<string> { "b1" };
            }))
            {
                City().buildMark.onClick();
                // Two dialogs come in order: the price is accepted, then the default gold falls
                // short and nothing is sent.
                Assert.Equal("ui.building.slot.price500", Confirm(h));
                Assert.Equal("ui.buy.equip.no.enough.money", Confirm(h));
                Assert.Empty(h.Server.Received);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void BuildingInfoShowsItsHeroesPagesToTheNeighboursAndUpgrades()
        {
            using (Host h = AtHome(e =>
            {
                // h2 is tired for 3630000 ms, one hour and thirty seconds, and stationed in b2 at
                // position 1.
                e.HeroList.Add(new DHero { Id_I = "h2", RefId = "hero-1", TiredState = true, RecoverTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 3630000 });
                e.BuildingList.Add(Building("b2", 1, "building-2", "h2"));
            }))
            {
                InfoPanel();
                BuildingController b = City().buildingTable[0];
                b.buildedButtonCtrl.seclectButtonName = "anniu1";
                b.buildedButtonCtrl.onClick();
                UIBuildingInfoController ui = (UIBuildingInfoController)Opened(h);
                // Positions show 1-based: at position 0 the panel reads 1, the left label is empty
                // and the right one reads 2. After paging right it reads 2, with 1 on the left.
                Assert.Equal(new[] { "1", "", "2", "ui.building.name.building-1", "ui-icon-buff-6" }, new[] { ui.posL.text, ui.leftL.text, ui.rightL.text, ui.nameL.text, ui.buffS.spriteName });
                // Slot 0 holds h1 in colour. Slot 1 is open but empty, so it shows its jiantou.
                // Slot 2 is not in OpenList, so it has no heroData.
                Assert.True(h.RunUntil(() => Slot(ui, 0).heroCtrl != null), string.Join("\n", Player.Exceptions));
                Assert.Equal("h1", Slot(ui, 0).heroCtrl.data.Id_I);
                Assert.False(Slot(ui, 0).heroCtrl.isGray);
                Assert.True(Slot(ui, 1).jiantou.activeSelf);
                Assert.Null(Slot(ui, 2).heroData);

                // Right pages to the building at position 1. Its tired h2 is drawn grey, and
                // RecoveryAction counts down from just over an hour.
                ui.transform.Find("Right").GetComponent<RightBuildingInfoDelegate>().onClick(null);
                Assert.Equal(new[] { "2", "1", "", "ui.building.name.building-2" }, new[] { ui.posL.text, ui.leftL.text, ui.rightL.text, ui.nameL.text });
                Assert.True(h.RunUntil(() => Slot(ui, 0).heroCtrl != null && Slot(ui, 0).GetComponent<RecoveryAction>().recovery.activeSelf), string.Join("\n", Player.Exceptions));
                Assert.Equal("h2", Slot(ui, 0).heroCtrl.data.Id_I);
                Assert.True(Slot(ui, 0).heroCtrl.isGray);
                Assert.Matches("^01:00:[0-3][0-9]$", Slot(ui, 0).GetComponent<RecoveryAction>().text.text);
                // Left pages back to the building at position 0.
                ui.transform.Find("Left").GetComponent<LeftBuildingInfoDelegate>().onClick(null);
                Assert.Equal("1", ui.posL.text);

                // The panel's own upgrade button sends the upgrade at once and closes the panels.
                h.Server.Responder = m =>
                {
                    MBuildingOperation op = Built((MBuildingOperation)m, "b1", 0, 1);
                    op.ResBuilding.RefId = "building-16";
                    return op;
                };
                // The reply puts b1 on building-16, and the wait needs that template and an empty
                // UI stack.
                ui.transform.Find("Upgrade").GetComponent<UpgradeBuildingDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => b.data.RefId == "building-16" && Host.Top<UIController>() == null), string.Join("\n", Player.Exceptions));
                MBuildingOperation sent = h.Sent<MBuildingOperation>();
                Assert.Equal(new object[] { MBuildingOperationConstants.UPGRADE, "c1", "b1" }, new object[] { sent.OpType, sent.CityId, sent.BuildingId });
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>
        /// Looks up the slot in the page anchor named after i, which InfoPanel creates from 0 to 4.
        /// The slot is taken to be the anchor's first child.
        /// </summary>
        static UIBuildingInfoItemController Slot(UIBuildingInfoController ui, int i)
        {
            return ui.pageTrans.Find(i.ToString()).GetChild(0).GetComponent<UIBuildingInfoItemController>();
        }

        [Fact]
        public void StationingAHeroMovesItIntoTheChosenBuilding()
        {
            using (Host h = AtHome(e =>
            {
                // h2 has no HomeId and is the same object in HeroList and HeroBagList. b2 has only
                // slot 0 open, and h3 already holds it, so b2 is full.
                DHero bagHero = HeroTests.Hero("h2", "hero-1", 5);
                bagHero.HomeId = "";
                e.HeroList = new List<DHero> { HeroTests.Hero("h1", "hero-1", 1), bagHero };
                e.HeroBagList = new List<DHero> { bagHero };
                e.BuildingList.Add(Building("b2", 1, "building-2", "h3"));
                e.BuildingList[1].OpenList = new List<int> { 0 };
            }))
            {
                Host.Prefab<ConfirmDialogue>("CommonConfirm-2");
                // Bag item 0 opens the details of h2.
                UIHeroInfoController info = HeroTests.OpenDetails(h, "0");
                Assert.Equal("h2", info.HeroData.Id_I);
                UIHeroGoHomeController goHome = Host.Prefab<UIHeroGoHomeController>("UIHeroGoHome");
                goHome.roleRoot = (GameObject)Resources.Load("HeroRow");
                LaunchScene.Child(goHome.roleRoot, "diban").AddComponent<BoxCollider>();
                SetBuildingDelegate station = LaunchScene.Child(info.gameObject, "Station").AddComponent<SetBuildingDelegate>();
                station.uiroot = info.gameObject;
                // The station button hides the detail panel and starts placing mode. The checks
                // below show every building and the build mark marked, the camera at b1's x, the
                // hero avatar under uiMainAttach as UIHeroHomeObj, and the main UI hidden.
                station.onClick(station.gameObject);

                HomeController city = City();
                BuildingController b1 = city.buildingTable[0], b2 = city.buildingTable[1];
                Assert.Null(Host.Top<UIController>());
                Assert.True(b1.mark && b2.mark && city.buildMark.mark);
                Assert.Same(info.HeroData, b1.selectHeroData);
                Assert.Equal(b1.transform.position.x, city.cameraTrans.position.x);
                GameObject shown = Var("UIHeroHomeObj") as GameObject;
                Assert.Same(UIManager.Instance.uiMainAttach, shown.transform.parent);
                Assert.True(h.RunUntil(() => shown.transform.Find("avatorTran/avator") != null), string.Join("\n", Player.Exceptions));
                Assert.True(city.cameraInst.isMoveHero);
                Assert.False(UIMainController.Instance.gameObject.activeSelf);

                // A click on a building in placing mode asks to move the hero there. b2 refuses
                // because it is full.
                b2.onClick();
                Assert.Equal("ui.confirmDlg.error.this building is in full", Confirm(h));
                h.Server.Responder = m =>
                {
                    MHeroOperation op = (MHeroOperation)m;
                    op.ResHero = HeroTests.Hero("h2", "hero-1", 5);
                    op.ResHero.Mark = 1;
                    op.ResBuilding = Building("b1", 0, "building-1", "h1", "h2");
                    op.ResBuilding.Mark = 1;
                    op.ResCity = new DCity { Id_I = "c1", Mark = 1, SlotType = 3 };
                    return op;
                };
                // b1 accepts after the isMove dialog. The reply's b1 lists h1 and h2, so idleL
                // becomes x2, and the shown avatar is destroyed, which Unity's == null reports as
                // null.
                b1.onClick();
                Assert.Equal("ui.building.isMove", Confirm(h));
                Assert.True(h.RunUntil(() => b1.idleL.text == "x2" && shown == null), string.Join("\n", Player.Exceptions));
                MHeroOperation sent = h.Sent<MHeroOperation>();
                // HEROTOBUILDING carries the city id, Pos 0 and the moved hero in ResHero.
                Assert.Equal(new object[] { MHeroOperationConstants.HEROTOBUILDING, "c1", 0, "h2" }, new object[] { sent.OpType, sent.CityId, sent.Pos, sent.ResHero.Id_I });
                // h2 leaves the bag list and its HeroList entry takes HomeId b1. Placing mode then
                // ends and the main UI comes back.
                Assert.Empty(Var("HeroBagList") as List<DHero>);
                Assert.Equal("b1", (Var("HeroList") as List<DHero>)[1].HomeId);
                Assert.False(b1.mark || b2.mark || city.cameraInst.isMoveHero);
                Assert.True(UIMainController.Instance.gameObject.activeSelf);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void CameraButtonsPanToTheShopAndToTheLastBuilding()
        {
            using (Host h = AtHome(null, home =>
            {
                // The second AtHome callback edits the Home prefab: the shop moves to x 1500 and
                // buildingLocation to x 3000, the targets of the two pans.
                HomeController scene = home.GetComponent<HomeController>();
                scene.shop.transform.localPosition = new Vector3(1500, 0, 0);
                scene.buildingLocation.localPosition = new Vector3(3000, 0, 0);
            }))
            {
                HomeController city = City();
                // A short run whose condition never holds only lets the camera settle, and its
                // result is ignored. The camera then rests at x 568.
                h.RunUntil(() => false, 2);
                Assert.Equal(568, city.cameraTrans.localPosition.x);
                HomeDelegate toShop = LaunchScene.Child(UIMainController.Instance.gameObject, "Shop").AddComponent<HomeDelegate>();
                // The Shop button puts the camera in its SHOP state, which clears itself on
                // arrival, within 120 of the shop's x.
                toShop.onClick(toShop.gameObject);
                Assert.Equal("SHOP", city.cameraInst.fsm.getCurState().name);
                Assert.True(h.RunUntil(() => city.cameraInst.fsm.getCurState() == null));
                Assert.InRange(city.cameraTrans.localPosition.x, 1500, 1620);

                RightDelegate toRight = LaunchScene.Child(UIMainController.Instance.gameObject, "Right").AddComponent<RightDelegate>();
                // Right pans the same way, to buildingLocation, in the RIGHT state.
                toRight.onClick(toRight.gameObject);
                Assert.Equal("RIGHT", city.cameraInst.fsm.getCurState().name);
                Assert.True(h.RunUntil(() => city.cameraInst.fsm.getCurState() == null));
                Assert.InRange(city.cameraTrans.localPosition.x, 3000, 3120);

                DirectionClickDelegate arrows = LaunchScene.Child(UIMainController.Instance.gameObject, "Arrows").AddComponent<DirectionClickDelegate>();
                arrows.clickObject = arrows.gameObject;
                Animator switcher = arrows.gameObject.AddComponent<Animator>();
                // Each press flips clickSwitch on the added Animator, to 2 and then back to 1.
                arrows.onClick(null);
                Assert.Equal(2, switcher.GetInteger("clickSwitch"));
                arrows.onClick(null);
                Assert.Equal(1, switcher.GetInteger("clickSwitch"));
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void BackHomeLeavesAFriendsCityForTheOwn()
        {
            // SocialTests.Friends edits the enter-game reply and SocialTests.Guide the Home
            // prefab. Visit then shows the friend's city, whose building fb1 takes key 0.
            using (Host h = AtHome(SocialTests.Friends, SocialTests.Guide))
            {
                SocialTests.Visit(h, c => c.HaveBoxDungeonLayer = new List<int> { 2 });
                Assert.Equal("fb1", City().buildingTable[0].data.Id_I);
                h.Server.Responder = m =>
                {
                    MCityOperation c = (MCityOperation)m;
                    c.ResCity = new DCity { Id_I = "c1", SlotType = 3 };
                    c.ResPlayerProfile = Profile(100, 20);
                    c.ResDungeonList = new List<DDungeon>();
                    return c;
                };
                // Received is cleared under its lock, so Sent finds the way back's GET_INFO and
                // not the visit's messages.
                lock (h.Server.Received) h.Server.Received.Clear();
                BackHomeDelegate back = LaunchScene.Child(UIMainController.Instance.back, "Home").AddComponent<BackHomeDelegate>();
                back.onClick(back.gameObject);

                // Going home replaces the scene, so the wait needs isFriendHome false, the switch
                // finished and a rebuilt city with one building. City is fetched again because the
                // Home root is new.
                Assert.True(h.RunUntil(() => !(bool)Var("isFriendHome") && !ReplaceSceneAction.isSwitching && City() != null && City().buildingTable.Count == 1), string.Join("\n", Player.Exceptions));
                MCityOperation sent = h.Sent<MCityOperation>();
                Assert.Equal(new object[] { MCityOperationConstants.GET_INFO, "p1" }, new object[] { sent.OpType, sent.Id });
                Assert.Equal("b1", City().buildingTable[0].data.Id_I);
                // Var reads a missing key as null, so each friend copy and haveBoxDungeonLayer
                // must be gone or null.
                foreach (string friendKey in new[] { "F-DCity", "F-BuildingList", "F-HeroList", "F-DungeonList", "F-DPlayerProfile", "haveBoxDungeonLayer" }) Assert.Null(Var(friendKey));
                UIMainController main = UIMainController.Instance;
                Assert.False(main.isFriend || main.back.activeSelf || main.noTouch.activeSelf);
                Assert.True(main.leftBottom.activeSelf);
                Assert.Equal(new[] { "Hero", "20" }, new[] { main.playerName.text, main.diamondLabel.text });
                Assert.False(UIManager.waiting.isShow);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void BackHomeWithoutACityInTheReplyHidesTheWaiting()
        {
            using (Host h = AtHome(SocialTests.Friends, SocialTests.Guide))
            {
                SocialTests.Visit(h, c => c.HaveBoxDungeonLayer = new List<int>());
                // Echoing the request back gives a reply without a city. The mask must still hide,
                // and isFriendHome stays true.
                h.Server.Responder = m => m;
                BackHomeDelegate back = LaunchScene.Child(UIMainController.Instance.back, "Home").AddComponent<BackHomeDelegate>();
                back.onClick(back.gameObject);
                Assert.True(UIManager.waiting.isShow);
                Assert.True(h.RunUntil(() => !UIManager.waiting.isShow), "the waiting mask stays");
                Assert.True((bool)Var("isFriendHome"));
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void CarriageMatchesRivalsOnceAndOpensTheKingSceneAboveItsLevel()
        {
            using (Host h = AtHome(e =>
            {
                // KingTable 5 against the default level 3 keeps the king scene closed, yet the
                // carriage still asks for rivals with COMPETITION_MATCHING type "2".
                e.GlobalProfile.KingTable = 5;
                e.Kingdom = new DKingdom { Id_I = "k0", KingdomImage = 1, EquipList = new List<DEquip>() };
            }, SocialTests.KingHead))
            {
                h.Server.Responder = m =>
                {
                    MKingdomOperation k = m as MKingdomOperation;
                    if (k == null) return m;
                    // The rivals arrive as k1 at 3000 and k2 at 1000 and are stored as k2, k1, the
                    // lower KingFighting first. Their VIP levels are stored as RandEnemyVips.
                    k.ResEnemyKings = new List<DKingdom> { new DKingdom { Id_I = "k1", KingFighting = 3000 }, new DKingdom { Id_I = "k2", KingFighting = 1000 } };
                    k.ResVipLvList = new Dictionary<string, int> { { "k1", 2 } };
                    return k;
                };
                BuildingController carriage = City().carriage.GetComponent<BuildingController>();
                carriage.onClick();
                Assert.Equal("ui.building.carriage.error", Confirm(h));
                MKingdomOperation sent = h.Sent<MKingdomOperation>();
                Assert.Equal(new object[] { MKingdomOperationConstants.COMPETITION_MATCHING, "2" }, new object[] { sent.OpType, sent.MatchingType });
                Assert.Equal(new[] { "k2", "k1" }, (Var("RandEnemyKings") as List<DKingdom>).ConvertAll(k => k.Id_I).ToArray());
                Assert.Equal(2, (Var("RandEnemyVips") as Dictionary<string, int>)["k1"]);

                // Above the level the cached rivals open the king scene without asking again.
                Player.Asset("KingScene").AddComponent<ActionProcessor>().actionList = new ActionCollection();
                (Var("DPlayerProfile") as DPlayerProfile).Level = 6;
                carriage.onClick();
                Assert.True(h.RunUntil(() => "KingScene".Equals(Var("current_scene")) && !ReplaceSceneAction.isSwitching), string.Join("\n", Player.Exceptions));
                // Counting over the whole Received list covers both carriage clicks.
                Assert.Single(h.Server.Received.FindAll(m => m is MKingdomOperation));
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void SkyLandMapsItsLevelsOnTheThumbnails()
        {
            using (Host h = AtHome(e =>
            {
                // The player has four sky challenges, sky-1 with LockState 1, and one prop-3.
                e.PlayerProfile.SkyChallengeTimes = 4;
                e.SkyLevelList = new List<DSkyland> { new DSkyland { Id_I = "s1", RefId = "sky-1", LockState = 1 } };
                e.PropList = new List<DProp> { new DProp { Id_I = "pr3", RefId = "prop-3", PropNum = 1 } };
            }))
            {
                SkyScene();
                // The Sky scene is reached by pushing Game.SwitchScene on the application object.
                // After the switch, three more frames let the thumbnails fill.
                FennoDex.Event.GameEvent open = FennoDex.Util.LuaUtil.createGameEvent("Game.SwitchScene");
                open.Param.Add("sceneName", "Sky");
                FennoDex.Event.EventManager.Instance.pushEvent(open, FennoDexApplication.Instance.gameObject);
                Assert.True(h.RunUntil(() => "Sky".Equals(Var("current_scene")) && !ReplaceSceneAction.isSwitching), string.Join("\n", Player.Exceptions));
                h.RunUntil(() => false, 3);

                SkylandController sky = (Var("SkyRoot") as GameObject).GetComponent<SkylandController>();
                Assert.Same(sky, UIManager.Instance.curSceneCtrl);
                // The scene is two widths of 378 across and 1136 high.
                Assert.Equal(new Vector3(378 * 2, 1136, 0), sky.cameraInst.sceneSize);
                Assert.Equal("4", UIManager.Instance.uiMainAttach.Find("UISky").GetComponent<UISkyController>().challengeTimes.text);
                Assert.False(UIMainController.Instance.gameObject.activeSelf);
                // The page named 0 is made by the controller under levelAnchor, apart from page0
                // to page2. Its children 1 to 4 hold the thumbnails, and here only 1 and 2 are
                // filled.
                Transform page = sky.levelAnchor.Find("0");
                SkyLevelItemController first = page.Find("1").GetComponentInChildren<SkyLevelItemController>();
                SkyLevelItemController second = page.Find("2").GetComponentInChildren<SkyLevelItemController>();
                // The first thumbnail is sky-1 with 1 stone owned and 2 needed and a boss monster
                // name. Its door animates in men-2, while the next level, sky-2, stays in men-1.
                Assert.Equal(new[] { "sky-1", "1", "2", "ui.monster.name.m-boss" }, new[] { first.name, first.ownMagicStoneNum.text, first.needMagicStoneNum.text, first.monsterName.text });
                Assert.True(first.doorAnim.GetCurrentAnimatorStateInfo(0).IsName("men-2"));
                Assert.True(first.door.activeSelf && first.magicStoneItem.activeSelf);
                Assert.Equal("sky-2", second.name);
                Assert.True(second.doorAnim.GetCurrentAnimatorStateInfo(0).IsName("men-1"));
                Assert.Equal(0, page.Find("3").childCount);

                // An opened level without the stones to summon its monster raises the error and asks nothing.
                first.onClick();
                // One stone against two needed gives the error, and no MSkyland is sent.
                Assert.Equal("ui.confirmDlg.error.the number of magicstone is not enough", Confirm(h));
                Assert.Empty(h.Server.Received.FindAll(m => m is MSkyland));
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void TeamPreparationFillsTheTeamByJobAndFreesASlot()
        {
            using (Host h = BattleTests.InWorld(e =>
            {
                // The roster has two pairs on hero-b1 and hero-b3. w2 (500) gets 50 at BattleBuff
                // index 1 and p1 (700) gets 50 at index 0.
                DHero sturdy = BattleTests.Hero("w2", "hero-b1", 500), strong = BattleTests.Hero("p1", "hero-b3", 700);
                sturdy.BattleBuff[1] = 50;
                strong.BattleBuff[0] = 50;
                e.HeroList = new List<DHero> { BattleTests.Hero("w1", "hero-b1", 600), sturdy, BattleTests.Hero("p2", "hero-b3", 650), strong };
                e.PlayerProfile.BattleTeam = new List<string>();
            }))
            {
                UICombatPrepareController prefab = ((GameObject)Resources.Load("UICombatPrepare")).GetComponent<UICombatPrepareController>();
                // The delegates go on the loaded prefabs themselves, so every instance the panel
                // makes carries them.
                LaunchScene.Child(prefab.gameObject, "Auto").AddComponent<AutoAllocateDelegate>().uiRootCtrl = prefab;
                UICombatPrepareItemController slotPrefab = ((GameObject)Resources.Load("CombatPrepareItem")).GetComponent<UICombatPrepareItemController>();
                LaunchScene.Child(slotPrefab.gameObject, "Leave").AddComponent<SetTeamDelegate>().uiRoot = slotPrefab.gameObject;
                // SendMessage calls the delegate's onClick with a null argument.
                new GameObject("Prepare").AddComponent<ShowCombatPrepareDelegate>().SendMessage("onClick", null);
                Assert.True(h.RunUntil(() => Host.Top<UICombatPrepareController>() != null), string.Join("\n", Player.Exceptions));
                UICombatPrepareController prepare = Host.Top<UICombatPrepareController>();
                // Two frames let the grid fill before auto allocation.
                h.RunUntil(() => false, 2);

                // Auto allocation orders the team w2, p1, w1, p2, putting w2 ahead of w1 despite
                // its lower power. The team maps slot keys 0 to 3 to those ids, and slot 4 stays
                // empty.
                prepare.transform.Find("Auto").GetComponent<AutoAllocateDelegate>().onClick(null);
                Dictionary<string, string> team = Var("team") as Dictionary<string, string>;
                Assert.Equal(new[] { "w2", "p1", "w1", "p2" }, new List<string>(team.Values).ToArray());
                Assert.Equal("p1", prepare.gridTrans.Find("1").GetComponent<UICombatPrepareItemController>().heroData.Id_I);
                Assert.True(prepare.gridTrans.Find("4").GetComponent<UICombatPrepareItemController>().empty.activeSelf);
                // The warrior bubble odds read 50%.
                Assert.Equal("50%", prepare.warriorBubbleOdds.text);

                // Leave on slot 1 drops p1 and its key 1. The force is the sum of the rest: 500 +
                // 600 + 650 = 1750.
                prepare.gridTrans.Find("1/Leave").GetComponent<SetTeamDelegate>().onClick(null);
                Assert.Equal(new[] { "0", "2", "3" }, new List<string>(team.Keys).ToArray());
                Assert.True(prepare.gridTrans.Find("1").GetComponent<UICombatPrepareItemController>().empty.activeSelf);
                Assert.Equal("1750", prepare.fightForce.text);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void ArenaRosterPagesFiveHeroesAtATime()
        {
            // Seven heroes, h1 to h7, fill two pages of five: the second page holds h6, h7 and an
            // empty third item shown by kuang.
            using (Host h = ArenaTests.InArena(e => e.HeroList = ArenaTests.Heroes("h", 7)))
            {
                GameObject prefab = (GameObject)Resources.Load("UIPvpzhenrong-3");
                // you steps forward and zuo back. Both are added on the prefab, so the opened
                // panel has them.
                foreach (string side in new[] { "you", "zuo" }) LaunchScene.Child(prefab, side).AddComponent<SwitchCastDelegate>().uiRoot = prefab;
                PvpController scene = ArenaTests.Open(h);
                scene.heroCtrl.onClick();
                Assert.True(h.RunUntil(() => Host.Top<UIPvpPrepareController>() != null), string.Join("\n", Player.Exceptions));
                Host.Top<UIPvpPrepareController>().GetComponentInChildren<OpenAdjustDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIPvpAdjustController>() != null), string.Join("\n", Player.Exceptions));
                UIPvpAdjustController adjust = Host.Top<UIPvpAdjustController>();
                Transform next = adjust.transform.Find("you"), back = adjust.transform.Find("zuo");

                // counter stays at 1 on the last page and at 0 on the first. h1, back on page 0,
                // shows gou.
                next.GetComponent<SwitchCastDelegate>().onClick(next.gameObject);
                Assert.Equal(1, adjust.counter);
                UIPvpPrepareItemController first = adjust.anchor2.GetChild(0).GetComponent<UIPvpPrepareItemController>();
                Assert.Equal("h6", first.heroData.Id_I);
                Assert.False(first.gou.activeSelf);
                Assert.Equal("h7", adjust.anchor2.GetChild(1).GetComponent<UIPvpPrepareItemController>().heroData.Id_I);
                Assert.True(adjust.anchor2.GetChild(2).GetComponent<UIPvpPrepareItemController>().kuang.activeSelf);
                next.GetComponent<SwitchCastDelegate>().onClick(next.gameObject);
                Assert.Equal(1, adjust.counter);

                back.GetComponent<SwitchCastDelegate>().onClick(back.gameObject);
                Assert.Equal("h1", first.heroData.Id_I);
                Assert.True(first.gou.activeSelf);
                back.GetComponent<SwitchCastDelegate>().onClick(back.gameObject);
                Assert.Equal(0, adjust.counter);
                Assert.Empty(Player.Exceptions);
            }
        }

        // ---- The Home scene's setup, shared with the home dungeon jobs ----

        /// <summary>The player at home: one finished building b1 at position 0 (slots 0 and 1 open, h1 stationed
        /// in slot 0, a +5 buff of the second element), a building limit of 3, SlotType 3 and no dungeon yet;
        /// state changes the enter-game reply, home adds to the Home prefab.</summary>
        public static Host AtHome(Action<MEnterGame> state = null, Action<GameObject> home = null)
        {
            // The defaults are set before state runs, so state can replace any of them,
            // BuildingList included.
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
                // HomeScene and MainUI wire the prefab first, so home sees a complete
                // HomeController.
                HomeScene(prefab);
                MainUI();
                if (home != null) home(prefab);
            });
        }

        /// <summary>5000 gold, 20 diamonds and one prop-5.</summary>
        static void Rich(MEnterGame e)
        {
            // CurRes holds gold at index 0 and diamonds at index 1.
            e.PlayerProfile.CurRes = new List<long> { 5000, 20 };
            e.PropList = new List<DProp> { new DProp { Id_I = "pr1", RefId = "prop-5", PropNum = 1 } };
        }

        /// <summary>A finished building at pos, slots 0 and 1 open, the heroes stationed from slot 0 on.</summary>
        public static DBuilding Building(string id, int pos, string refId, params string[] heroes)
        {
            // BuffList holds one entry per element, and the 5 at index 1 is the +5 of element 2
            // that the city shows. StayHero maps slot index to hero id, filled in order from slot
            // 0 whether or not the slot is in OpenList.
            DBuilding b = new DBuilding { Id_I = id, RefId = refId, Position = pos, State = 1, OpenList = new List<int> { 0, 1 }, BuffList = new List<int> { 0, 5, 0, 0, 0 }, StayHero = new Dictionary<int, string>() };
            for (int i = 0; i < heroes.Length; i++) b.StayHero[i] = heroes[i];
            return b;
        }

        /// <summary>The server's answer to a building operation: the building id at pos, of the sent template (or
        /// the one it had), in state (2: going up for ten minutes), the city, and the profile 800 gold poorer.</summary>
        public static MBuildingOperation Built(MBuildingOperation op, string id, int pos, int state)
        {
            // When the request carries no BuildingRefId, the building falls back to building-1, so
            // callers that need another template set it on ResBuilding afterwards.
            DBuilding b = Building(id, pos, op.BuildingRefId ?? "building-1");
            b.Mark = 1;
            b.State = state;
            // UpgradeTime is on the game's global clock, 605000 ms ahead, which is ten minutes and
            // five seconds.
            b.UpgradeTime = FennoDexApplication.Instance.getGlobalTime() + 600000 + 5000;
            op.ResBuilding = b;
            // ResCity has Mark 1 and SlotType 3, and ConstructionEndsWhenItsTimeIsUp reads that
            // Mark back from DCity.
            op.ResCity = new DCity { Id_I = "c1", Mark = 1, SlotType = 3 };
            op.ResPlayerProfile = Profile(4200, 20);
            return op;
        }

        /// <summary>The player's profile as the server sends it back, with a newer mark.</summary>
        public static DPlayerProfile Profile(long gold, long diamonds)
        {
            // Only gold and diamonds vary. The nickname Hero and level 3 match what the home
            // labels show.
            return new DPlayerProfile { Id_I = "p1", Mark = 1, NickName_K = "Hero", Level = 3, CurRes = new List<long> { gold, diamonds }, TaskList = new List<DTask>() };
        }

        public static HomeController City()
        {
            // HomeRoot holds the current Home root, so callers that switch scenes call this again
            // to reach the new controller.
            return (FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject).GetComponent<HomeController>();
        }

        public static object Var(string key)
        {
            object value;
            // TryGetValue leaves value null for a missing key, so an absent variable and a null
            // one read the same.
            FennoDexApplication.Instance.Variables.TryGetValue(key, out value);
            return value;
        }

        /// <summary>Runs frames until a panel is pushed over the one on top, and returns it.</summary>
        public static UIController Opened(Host h)
        {
            // The top is compared by reference with the one before the wait; before is null when
            // nothing was open.
            UIController before = Host.Top<UIController>();
            Assert.True(h.RunUntil(() => Host.Top<UIController>() != before), string.Join("\n", Player.Exceptions));
            return Host.Top<UIController>();
        }

        /// <summary>The text of the dialog that comes up, which is then confirmed.</summary>
        public static string Confirm(Host h)
        {
            // The text is read before onConfirm, which closes the dialog and may start the next
            // step.
            Assert.True(h.RunUntil(() => Host.Top<ConfirmDialogue>() != null), string.Join("\n", Player.Exceptions));
            string text = Host.Dialog();
            Host.Top<ConfirmDialogue>().onConfirm();
            return text;
        }

        /// <summary>The Home prefab as its inspector wires it: HomeController with its camera, anchors and fixed
        /// buildings, the prefabs of a building, a dungeon layer and a home hero, and the actions of its events.</summary>
        public static HomeController HomeScene(GameObject home)
        {
            // The camera object gets Camera, tk2dCamera and HomeCameraController. Host.Wire then
            // fills the controller's other references, which the lines below rely on.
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
            Host.Wire(city.roleRoot.AddComponent<HomeHeroController>());
            Host.Wire(city);
            city.undergroundRoot.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            foreach (string name in new[] { "door", "hotel", "shop", "airShip", "airShipPlatform", "pvp", "carriage", "guild" })
            {
                // Each name is read by reflection as a public field of HomeController, so a
                // renamed field makes GetField return null here. The tag is set to the same name.
                GameObject fixedBuilding = (GameObject)typeof(HomeController).GetField(name).GetValue(city);
                fixedBuilding.tag = name;
                Host.Wire(fixedBuilding.AddComponent<BuildingController>());
            }
            // These actions on the Home prefab answer the events the city raises. PopUIAction is
            // the one the rebuild fact reaches through Game.PopUI.
            LaunchScene.AddAction<PopUIAction>(home, home, "Game.PopUI");
            LaunchScene.AddAction<SlotStateAction>(home, home, "Game.SlotState").cityObject = home;
            LaunchScene.AddAction<BuildingAIAction>(home, home, "Game.BuildingAI");
            LaunchScene.AddAction<BuyFieldAction>(home, home, "Game.isHaveBuilding");
            LaunchScene.AddAction<OpenSlotAction>(home, home, "Game.OpenSlot");
            LaunchScene.AddAction<OpenCarriageAction>(home, home, "Game.Carriage");
            return city;
        }

        /// <summary>A building: BuildingController with its labels, anchors and both button rings, loading its
        /// model near the camera, and BuildingStateAction on "Game.BuildingState".</summary>
        static GameObject BuildingPrefab()
        {
            GameObject prefab = Player.Asset("BuildingRoot");
            prefab.tag = "building";
            prefab.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            BuildingController b = Host.Wire(prefab.AddComponent<BuildingController>());
            // All four distances share one value, and SkyScene gives its level items the same.
            b.distanceX = b.distanceY = b.cacheX = b.cacheY = 100000;
            b.textObject.AddComponent<TextMesh>();
            // The overlay gets five children named 1 to 5.
            for (int i = 1; i <= 5; i++) LaunchScene.Child(b.overlayObject, i.ToString());
            GameObject shuxing = LaunchScene.Child(b.shuxingRoot.gameObject, "shuxing");
            LaunchScene.Child(shuxing, "icon").AddComponent<tk2dSprite>();
            LaunchScene.Child(shuxing, "Text").AddComponent<TextMesh>();
            LaunchScene.Child(prefab, "a-1");
            // a-1 stays at the origin and a-1-1 sits 300 to its right.
            LaunchScene.Child(prefab, "a-1-1").transform.localPosition = new Vector3(300, 0, 0);
            b.buildedButtonCtrl = Ring<BuildedButtonController>(b);
            b.buildingButtonCtrl = Ring<BuildingButtonController>(b);
            // BuildingStateAction writes into the building's textMesh, where the countdown facts
            // read the timer.
            BuildingStateAction state = LaunchScene.AddAction<BuildingStateAction>(prefab, prefab, "Game.BuildingState");
            state.buildingObject = prefab;
            state.text = b.textMesh;
            LaunchScene.AddAction<BuyFieldAction>(prefab, prefab, "Game.BuyField");
            // building-0 is the build mark's model: its slot child shows for an unbought slot and
            // its building child once bought.
            GameObject slot = Player.Asset("building-0");
            LaunchScene.Child(slot, "building");
            LaunchScene.Child(slot, "slot");
            return prefab;
        }

        static T Ring<T>(BuildingController b) where T : BuildButtonController
        {
            // Each ring is a child named after its type, so both rings sit side by side. The
            // Animator carries the showButton flag the facts read.
            T ring = Host.Wire(LaunchScene.Child(b.gameObject, typeof(T).Name).AddComponent<T>());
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
            DungeonController d = Host.Wire(prefab.AddComponent<DungeonController>());
            d.doorMark.AddComponent<TextMesh>();
            // The job icons are named ZhiYeTuBiao-1 to ZhiYeTuBiao-5, each with a Zhiye sprite.
            for (int j = 1; j < 6; j++)
            {
                GameObject icon = LaunchScene.Child(d.jobRoot.gameObject, "ZhiYeTuBiao-" + j);
                icon.AddComponent<tk2dSprite>();
                LaunchScene.Child(icon, "Zhiye").AddComponent<tk2dSprite>();
            }
            LaunchScene.Child(Player.Asset("BottomItem-0"), "Background");
            return prefab;
        }

        /// <summary>UICreateBuilding (bundle Home): the template table in its scroll view, five levels down, whose
        /// items (UICreateBuildingItemController with ChooseBuildingDelegate) find the panel six levels up; the
        /// material rows; the build and rebuild buttons with RebuildButtonDelegate; BuyFieldAction on
        /// "Game.BuyField". The templates' models are 100 wide.</summary>
        public static UICreateBuildingController CreateBuildingPanel()
        {
            UICreateBuildingController ui = Host.Prefab<UICreateBuildingController>("UICreateBuilding");
            Transform clip = ui.transform;
            // Builds the chain Bg, Panel, Scroll View, Clip under the panel and hangs the template
            // table under Clip.
            foreach (string level in new[] { "Bg", "Panel", "Scroll View", "Clip" }) clip = LaunchScene.Child(clip.gameObject, level).transform;
            ui.tableObject.transform.parent = clip;
            ui.tableObject.AddComponent<UIGrid>();
            ui.gridAnchor.gameObject.AddComponent<UIGrid>();
            foreach (Transform button in new[] { ui.buildButton, ui.reBuildButton })
            {
                button.gameObject.AddComponent<UIButton>();
                // Both buttons share RebuildButtonDelegate with rootCtrl set to the panel root.
                button.gameObject.AddComponent<K0.RebuildButtonDelegate>().rootCtrl = ui.gameObject;
            }
            ui.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            LaunchScene.AddAction<BuyFieldAction>(ui.gameObject, ui.gameObject, "Game.BuyField");

            UICreateBuildingItemController item = Host.Wire(Player.Asset("UICreateBuildingItem").AddComponent<UICreateBuildingItemController>());
            item.giftIcon.transform.parent = LaunchScene.Child(item.gameObject, "Gift").transform;
            // Each template item is 133 square, with a kuang child that the delegate shows when
            // the item is chosen.
            item.gameObject.AddComponent<BoxCollider>().size = new Vector3(133, 133, 1);
            ChooseBuildingDelegate choose = item.gameObject.AddComponent<ChooseBuildingDelegate>();
            choose.rootCtrl = item.gameObject;
            choose.selectFrame = LaunchScene.Child(item.gameObject, "kuang");
            ui.itemPrefab = item.gameObject;
            UIBuildingUPItemController material = Host.Wire(Player.Asset("BuildingMaterial").AddComponent<UIBuildingUPItemController>());
            // The format takes a colour code, the owned count and the needed count; 32CD32, 1 and
            // 1 give [32CD32]1/1.
            material.label.text = "[{0}]{1}/{2}";
            ui.material = material.gameObject;
            // Both template models get a 100-square collider.
            foreach (string model in new[] { "building-1", "building-2" }) Player.Asset(model).AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
            return ui;
        }

        /// <summary>UIBuildingUP (bundle Home): UIBuildingupController with its labels, the model anchors, the
        /// material rows, and the upgrade button with BuildingUpgradeDelegate; ConfirmUpgradeBuildingAction and
        /// BuyFieldAction on its events.</summary>
        public static UIBuildingupController UpgradePanel()
        {
            UIBuildingupController ui = Host.Prefab<UIBuildingupController>("UIBuildingUP");
            // Each model anchor needs a child named 1.
            LaunchScene.Child(ui.avatorAnchor.gameObject, "1");
            LaunchScene.Child(ui.nextAvatorAnchor.gameObject, "1");
            ui.upgradeButton.gameObject.AddComponent<BuildingUpgradeDelegate>().uiCtrl = ui;
            ui.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            LaunchScene.AddAction<ConfirmUpgradeBuildingAction>(ui.gameObject, ui.gameObject, "Game.ConfirmUpgradeBuilding");
            LaunchScene.AddAction<BuyFieldAction>(ui.gameObject, ui.gameObject, "Game.BuyField");
            UIBuildingUPItemController material = Host.Prefab<UIBuildingUPItemController>("BuildingMaterial");
            material.label.text = "[{0}]{1}/{2}";
            ui.material = material.gameObject;
            return ui;
        }

        /// <summary>UIBuildingInfo-1 (bundle Home): UIBuildingInfoController with its labels, five slot anchors
        /// under its page, the slot prefab (UIBuildingInfoItemController with a hero avatar and RecoveryAction on
        /// "Game.Recover"), and its Left, Right and Upgrade buttons.</summary>
        public static UIBuildingInfoController InfoPanel()
        {
            UIBuildingInfoController ui = Host.Prefab<UIBuildingInfoController>("UIBuildingInfo-1");
            ui.buffL.transform.parent = LaunchScene.Child(ui.gameObject, "Buff").transform;
            // The five slot anchors are named 0 to 4, and Slot finds them by those names.
            for (int i = 0; i < 5; i++) LaunchScene.Child(ui.pageTrans.gameObject, i.ToString());
            LaunchScene.Child(ui.gameObject, "Left").AddComponent<LeftBuildingInfoDelegate>().rootCtrl = ui.gameObject;
            LaunchScene.Child(ui.gameObject, "Right").AddComponent<RightBuildingInfoDelegate>().rootCtrl = ui.gameObject;
            LaunchScene.Child(ui.gameObject, "Upgrade").AddComponent<UpgradeBuildingDelegate>().rootCtrl = ui.gameObject;

            UIBuildingInfoItemController item = Host.Prefab<UIBuildingInfoItemController>("BuildingInfoItem");
            item.icon.transform.parent = LaunchScene.Child(item.gameObject, "Buff").transform;
            item.rolePrefab = Host.Prefab<UIHeroController>("BuildingInfoRole").gameObject;
            item.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            // RecoveryAction on Game.Recover drives the tired countdown the info fact checks.
            Host.Wire(LaunchScene.AddAction<RecoveryAction>(item.gameObject, item.gameObject, "Game.Recover"));
            ui.infoItemPrefab = item.gameObject;
            return ui;
        }

        /// <summary>The Sky scene's prefab: SkylandController with its cameras, the level layout (three pages of
        /// four thumbnails, fixed in place) and the level item prefab; and the UISky panel.</summary>
        public static SkylandController SkyScene()
        {
            GameObject scene = Player.Asset("Sky");
            scene.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            SkylandController sky = scene.AddComponent<SkylandController>();
            sky.cameraObject = LaunchScene.Child(scene, "Camera");
            sky.cameraTrans = sky.cameraObject.transform;
            sky.bkCameraObject = LaunchScene.Child(scene, "BKCamera");
            foreach (GameObject camera in new[] { sky.cameraObject, sky.bkCameraObject })
            {
                camera.AddComponent<Camera>();
                camera.AddComponent<tk2dCamera>();
                camera.AddComponent<WorldCameraController>();
            }
            // cameraInst is the main camera's controller; the background camera only gets the same
            // components.
            sky.cameraInst = sky.cameraObject.GetComponent<WorldCameraController>();
            SkyLevelItemController item = Host.Prefab<SkyLevelItemController>("SkyLevelItem");
            item.distanceX = item.distanceY = item.cacheX = item.cacheY = 100000;
            sky.skyLevelItemPrefab = item.gameObject;
            Host.Wire(sky);
            SkylandLayoutController layout = sky.levelAnchor.gameObject.AddComponent<SkylandLayoutController>();
            layout.camera = sky.cameraObject;
            layout.cameraTrans = sky.cameraTrans;
            layout.followCamera = false;
            Transform[] pages = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                pages[i] = LaunchScene.Child(sky.levelAnchor.gameObject, "page" + i).transform;
                // Pages start every 378 * 4 = 1512 units, at 0, 1512 and 3024.
                pages[i].localPosition = new Vector3(i * 378 * 4, 0, 0);
                for (int thumb = 1; thumb <= 4; thumb++) LaunchScene.Child(pages[i].gameObject, thumb.ToString());
            }
            layout.item1Trans = pages[0];
            layout.item2Trans = pages[1];
            layout.item3Trans = pages[2];
            Host.Prefab<UISkyController>("UISky");
            return sky;
        }

        /// <summary>The MainUI prefab (bundle Global) with UIMainController and its widgets.</summary>
        public static UIMainController MainUI()
        {
            GameObject prefab = Player.Asset("MainUI");
            prefab.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            UIMainController ui = Host.Wire(prefab.AddComponent<UIMainController>());
            LaunchScene.Child(ui.powerRoot.gameObject, "zuida").AddComponent<UILabel>();
            LaunchScene.Child(ui.powerRoot.gameObject, "xianyou").AddComponent<UILabel>();
            LaunchScene.Child(ui.powerRoot.gameObject, "Progress Bar").AddComponent<UISlider>();
            ui.icon.AddComponent<BoxCollider>();
            ui.friendRightBottom.AddComponent<UIButton>();
            LaunchScene.Child(ui.friendRightBottom, "Background").AddComponent<UISprite>();
            // vipLevelParent gets sixteen children named 0 to 15.
            for (int i = 0; i <= 15; i++) LaunchScene.Child(ui.vipLevelParent.gameObject, i.ToString());
            return ui;
        }
    }
}
