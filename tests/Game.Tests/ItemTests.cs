/*
 * Exercises the bag, item details, potions, equipment strengthening, refining, star-up, gem
 * upgrades, equipment chips, the shop's draw and refresh, and giving equipment between heroes.
 * Each test starts a Host at home (InGame, Armed, or another test class's Home) and builds panel
 * prefabs with the helpers at the bottom. It sets a Server.Responder to shape each reply, then
 * clicks the game's own delegates. Results are checked on panel labels, the shared Variables
 * dictionary (V), PlayerPrefs marks and the messages the server received. Open<T> runs frames
 * until a panel is on top, and every expected count traces back to the state that Bag and Armed
 * set.
 */
using System;
using System.Collections.Generic;
using com.message.thrift.city;
using com.message.thrift.login;
using com.model.thrift.game;
using FennoDex.Action;
using FennoDex.Application;
using FennoDex.UI;
using Thrift.Protocol;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The items and equipment jobs: the bag, item details, potions, equipment upgrades, gems, the equipment shop.</summary>
    public class ItemTests
    {
        [Fact]
        public void BackpackFillsItsThreeGridsAndMarksTheBagSeen()
        {
            // InGame puts the player at home with the Bag state: gem g1 ×5, prop-8 ×2, medica-1 ×3
            // and the two loose equipment pieces e1 and e2, with NewBag 2, which the bag mark
            // below must equal.
            using (Host h = InGame())
            {
                UIBackpackController bag = OpenBackpack();
                Transform props = bag.propGridTransform;
                // Each grid holds four cells however many items fill it; the prop grid lists the
                // gem, the stamina fruit and the potion in cells 1 to 3 and leaves cell 4 empty.
                Assert.Equal(new[] { 4, 4, 4 }, new[] { bag.chipGridTransform.childCount, props.childCount, bag.equipGridTransform.childCount });
                // The counts come straight from Bag, GemNum 5, PropNum 2 and MedicaNum 3, each
                // shown with an X before it.
                Assert.Equal(new[] { "X5", "X2", "X3" }, new[] { Cell(props, 1).ItemNum.text, Cell(props, 2).ItemNum.text, Cell(props, 3).ItemNum.text });
                Assert.Equal(new[] { "g1", "p8", "m1" }, new[] { Cell(props, 1).IconSprite.spriteName, Cell(props, 2).IconSprite.spriteName, Cell(props, 3).IconSprite.spriteName });
                // An empty cell keeps its diban/property child hidden, which is how these tests
                // tell an empty cell from a filled one.
                Assert.False(props.Find("4/diban/property").gameObject.activeSelf);
                Assert.Equal("e2", Cell(bag.equipGridTransform, 2).IconSprite.spriteName);
                Assert.Equal("ui.common.bag.label.2", bag.gameObjectParam.getValue("label2").GetComponent<UILabel>().text);
                // Count reads the shijigeshu label. It is 0 on the tab shown first and 2 after the
                // equipment toggle below, matching the two DEquip entries in Bag.
                Assert.Equal("0", Count(bag));
                // Opening the bag stores the NewBag count of 2 from enter-game in PlayerPrefs and
                // hides the HUD's new-item badge.
                Assert.Equal(2, PlayerPrefs.GetInt("ui-bag-mark"));
                Assert.False(UIMainController.Instance.bagNewIcon.activeSelf);

                // BackpackPrefab wires no toggle delegate, so one is added by hand and pointed at
                // this bag before it is clicked.
                bag.gameObject.AddComponent<SwitchEquipToggleDelegate>().uiRoot = bag;
                bag.GetComponent<SwitchEquipToggleDelegate>().onClick(bag.gameObject);
                Assert.Equal("2", Count(bag));

                // A used-up potion leaves its slot when the bag is shown again.
                ((List<DMedica>)V["MedicaList"])[0].MedicaNum = 0;
                // Switching the panel off and on shows the bag again. MedicaList was edited in
                // place just before, so no server round trip is involved.
                bag.gameObject.SetActive(false);
                bag.gameObject.SetActive(true);
                Assert.Null(Cell(props, 3).ItemData);
                Assert.False(props.Find("3/diban/property").gameObject.activeSelf);
            }
        }

        [Fact]
        public void BackpackOpenedToChangeKingEquipmentShowsOnlyThatSlotsEquipmentWithTabsLocked()
        {
            using (Host h = InGame())
            {
                // Only the bag's prefabs are registered here. The bag is then opened by the king
                // equipment panel's change delegate, not by OpenBackpack.
                BackpackPrefab();
                UIKingEquipDetailInfoController king = new GameObject("king").AddComponent<UIKingEquipDetailInfoController>();
                // equipInfo is the spec of equip-2, the helmet in Bag, so the bag is expected to
                // list only equipment for that slot.
                king.equipInfo = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IEquip>("equip-2");
                OpenKingEquipChangeDelegate change = king.gameObject.AddComponent<OpenKingEquipChangeDelegate>();
                change.ctrl = king;
                change.onClick(change.gameObject);
                UIBackpackController bag = null;
                // Opening takes frames, so the bag is caught by polling the top of the UI stack.
                // On a timeout the player's logged exceptions become the failure message.
                Assert.True(h.RunUntil(() => (bag = Host.Top<UIBackpackController>()) != null), string.Join("\n", Player.Exceptions));

                // Cell 1 holds e2 and cell 2 is empty, so the weapon e1 from Bag is filtered out.
                Assert.Equal("e2", Cell(bag.equipGridTransform, 1).IconSprite.spriteName);
                Assert.False(bag.equipGridTransform.Find("2/diban/property").gameObject.activeSelf);
                // Only tab 0 is on, and its collider is disabled, so the player cannot move to the
                // other tabs while changing the king's equipment.
                Assert.Equal(new[] { true, false, false }, bag.bagToggles.ConvertAll(t => t.value).ToArray());
                Assert.False(bag.bagToggles[0].GetComponent<BoxCollider>().enabled);
            }
        }

        [Fact]
        public void BagCellsOpenTheDetailsOfTheirItems()
        {
            using (Host h = InGame())
            {
                UIBackpackController bag = OpenBackpack();
                // Each cell prefab carries the open delegate that BackpackPrefab gave it, with the
                // cell as its uiRoot, so onClick gets null as the clicked object.
                Cell(bag.propGridTransform, 1).GetComponent<OpenGemDetailDelegate>().onClick(null);
                UIGemDetailController gem = Open<UIGemDetailController>(h);
                // The gem shows its icon, its localisation key, the count 5 from Bag and a price
                // of 30. Opened from the bag, only the sell button is shown; buy and sure stay
                // hidden.
                Assert.Equal(new[] { "g1", "ui.gem.name.gem-1", "5", "30" }, new[] { gem.gemIcon.spriteName, gem.gemName.text, gem.gemNum.text, gem.gemPrice.text });
                Assert.True(gem.slot.activeSelf && !gem.buy.activeSelf && !gem.sure.activeSelf);
                gem.close();

                Cell(bag.propGridTransform, 2).GetComponent<OpenPropDetailDelegate>().onClick(null);
                UIPropDetailController prop = Open<UIPropDetailController>(h);
                // The stamina fruit prop-8 shows count 2 and price 10, and offers both sell and
                // use.
                Assert.Equal(new[] { "p8", "2", "10" }, new[] { prop.propIcon.spriteName, prop.propNum.text, prop.propPrice.text });
                Assert.True(prop.slot.activeSelf && prop.use.activeSelf);
                prop.confirm();

                Cell(bag.propGridTransform, 3).GetComponent<OpenMedicaDetailDelegate>().onClick(null);
                UIMedicaDetailController medica = Open<UIMedicaDetailController>(h);
                // The potion medica-1 shows count 3 and price 20, with sell offered.
                Assert.Equal(new[] { "m1", "3", "20" }, new[] { medica.medicaIcon.spriteName, medica.medicaNum.text, medica.medicaPrice.text });
                Assert.True(medica.slot.activeSelf);
                medica.confirm();

                Cell(bag.equipGridTransform, 1).GetComponent<OpenEquipDetailDelegate>().onClick(null);
                UIKingEquipDetailInfoController equip = Open<UIKingEquipDetailInfoController>(h);
                // Opened from a bag cell, the king equipment panel takes openType bag. Of its type
                // panels (king, equip, bag, buy, in the order BackpackPrefab builds them), only
                // index 2 is shown.
                Assert.Equal("bag", equip.openType);
                Assert.Equal(new[] { "e1", "ui.common.buwei.odd", "ui.equip.name.equip-1" }, new[] { equip.equipIconSprite.spriteName, equip.buwei.text, equip.equipName.text });
                // The weapon equip-1 lists one battle attribute, attribute 1, at 12.
                Assert.Equal(new[] { "ui.commom.attribute.1", "12" }, new[] { equip.battlePropertyName.text, equip.battlePropertyLabel.text });
                Assert.True(equip.type[2].activeSelf && !equip.type[1].activeSelf);
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void SellingABagItemSendsSlotAndTakesItFromTheBag()
        {
            using (Host h = InGame())
            {
                UIBackpackController bag = OpenBackpack();
                // The responder casts every message to MBagOperation because only sales are sent
                // here. Only the gem sale gets a reply item: gem g1 with four left and Mark 1.
                h.Server.Responder = m =>
                {
                    MBagOperation op = (MBagOperation)m;
                    if (op.BagRefId == "gem-1") op.Gem = new DGem { Id_I = "g1", RefId = "gem-1", GemNum = 4, Mark = 1 };
                    return op;
                };
                Cell(bag.propGridTransform, 1).GetComponent<OpenGemDetailDelegate>().onClick(null);
                // slotGem sells the gem; the sale is complete once the bag is back on top of the
                // UI stack.
                Open<UIGemDetailController>(h).slotGem();
                Assert.True(h.RunUntil(() => Host.Top<UIBackpackController>() != null));
                MBagOperation sent = h.Sent<MBagOperation>();
                Assert.Equal(MBagOperationConstants.SLOT, sent.OpType);
                // The sale names bag b1 from Bag, the item's RefId, and the item's own id as
                // SlotAwardId.
                Assert.Equal(new[] { "b1", "gem-1", "g1" }, new[] { sent.BagId, sent.BagRefId, sent.SlotAwardId });
                // GemList now carries the reply's gem: 5 before the sale, 4 after.
                Assert.Equal(4, ((List<DGem>)V["GemList"])[0].GemNum);

                Cell(bag.propGridTransform, 3).GetComponent<OpenMedicaDetailDelegate>().onClick(null);
                Open<UIMedicaDetailController>(h).slotMedica();
                Assert.True(h.RunUntil(() => Host.Top<UIBackpackController>() != null));
                // The potion and fruit replies carry no item back, yet their lists end up empty.
                // MedicaList and PropList each held one entry in Bag.
                Assert.Empty((List<DMedica>)V["MedicaList"]);
                Assert.Null(Cell(bag.propGridTransform, 3).ItemData);

                Cell(bag.propGridTransform, 2).GetComponent<OpenPropDetailDelegate>().onClick(null);
                Open<UIPropDetailController>(h).slotProp();
                Assert.True(h.RunUntil(() => Host.Top<UIBackpackController>() != null));
                Assert.Empty((List<DProp>)V["PropList"]);
                // Three sales produce exactly three received messages, and the waiting indicator
                // is gone once every reply has come in.
                Assert.Equal(3, h.Server.Received.Count);
                Assert.False(UIManager.waiting.isShow);
            }
        }

        [Fact]
        public void HeroBagListOpensOnHomeAndMarksTheNewHeroesSeen()
        {
            using (Host h = InGame())
            {
                // The hero bag list prefab is built with Host.Prefab, its grid gets a UIGrid and
                // one tab toggle is added. The HUD's new-hero badge is lit first so that the test
                // can see it being hidden.
                UIBagHeroListController list = Host.Prefab<UIBagHeroListController>("UIBagHeroList");
                list.gridTrans.gameObject.AddComponent<UIGrid>();
                list.heroBagToggles.Add(Add<UIToggle>(list.gameObject, "bagTab"));
                UIMainController.Instance.heroNewIcon.SetActive(true);

                new GameObject("heroes").AddComponent<OpenHeroBagListDelegate>().onClick(null);
                list = Open<UIBagHeroListController>(h);
                // The delegate records MainBagHero under heroList_click_type in Variables.
                Assert.Equal("MainBagHero", V["heroList_click_type"]);
                // Bag gives an empty HeroBagList, so the count reads 0, and its NewHero 4 becomes
                // the ui-hero-mark.
                Assert.Equal("0", list.heroNum.text);
                Assert.Equal(4, PlayerPrefs.GetInt("ui-hero-mark"));
                Assert.False(UIMainController.Instance.heroNewIcon.activeSelf);
            }
        }

        [Fact]
        public void HeroBagFullPromptClosesOnEitherButton()
        {
            using (Host h = InGame())
            {
                // The confirm action sits on the application object under the fire key
                // Game.HeroBagFull, so pushing that event on the App below reaches it.
                HeroBagFullConfirmAction full = LaunchScene.AddAction<HeroBagFullConfirmAction>(h.App, h.App, "Game.HeroBagFull");
                // The same prompt is raised twice, answered once with confirm and once with
                // cancel. Each answer must leave the UI stack empty.
                foreach (bool confirm in new[] { true, false })
                {
                    FennoDex.Event.EventManager.Instance.pushEvent(FennoDex.Util.LuaUtil.createGameEvent("Game.HeroBagFull"), h.App);
                    ConfirmDialogue dialog = Open<ConfirmDialogue>(h);
                    Assert.Equal("ui.confirm.name.HeroBagFull", dialog.text.text);
                    if (confirm) dialog.onConfirm(); else dialog.onCancel();
                    Assert.Null(UIManager.Instance.getCurUI());
                }
                Assert.Empty(Player.Exceptions);
            }
        }

        [Fact]
        public void ChestShowsItsRewardOnlyOnTheAnimationsEvent()
        {
            using (Host h = InGame())
            {
                // Wire gives every empty public object, transform and plug-in component field its
                // own child. That covers chest, itemAchor and the other fields used below.
                UIChestController chest = Host.Wire(new GameObject("chest").AddComponent<UIChestController>());
                chest.awardItemPrefab = CellPrefab("AwardCell");
                chest.animEvent = chest.chest.AddComponent<AnimationEventListener>();
                // InitItem takes the award under the key itemData. A DGem with GemNum 2 yields one
                // award cell reading X2, kept inactive until the animation reports open.
                chest.InitItem(new Dictionary<string, object> { { "itemData", new DGem { Id_I = "g2", RefId = "gem-1", GemNum = 2 } } });
                UIBackItemController award = chest.itemAchor.GetChild(0).GetComponent<UIBackItemController>();
                Assert.Equal("X2", award.ItemNum.text);
                Assert.False(award.gameObject.activeSelf);

                // The open event arriving through the listener hides the chest and shows the
                // award.
                chest.animEvent.handleAnimationEvent("open");
                Assert.True(award.gameObject.activeSelf);
                Assert.False(chest.chest.activeSelf);
            }
        }

        [Fact]
        public void PotionOfTypeSevenIsUsedFromTheBagAndBattlePotionsArePickedInTheWorld()
        {
            // A second potion, m7 of medica-7 with 2 left, is appended after Bag's m1. It sits at
            // MedicaList index 1 and in prop-grid cell 4.
            using (Host h = InGame(e => e.MedicaList.Add(new DMedica { Id_I = "m7", RefId = "medica-7", MedicaNum = 2 })))
            {
                int uses = 0;
                // Each use bumps the counter, and the profile's mark is the counter plus one: 2 on
                // the first reply, 3 on the second. Only the first reply returns m7, now with one
                // left.
                h.Server.Responder = m =>
                {
                    MMedicaOperation op = m as MMedicaOperation;
                    if (op == null) return m;
                    op.ResPlayer = Profile(++uses + 1, 0);
                    if (uses == 1) op.ResMedica = new DMedica { Id_I = "m7", RefId = "medica-7", MedicaNum = 1, Mark = 1 };
                    return op;
                };
                UIBackpackController bag = OpenBackpack();
                ChooseMedicaDelegate use = new GameObject("use").AddComponent<ChooseMedicaDelegate>();
                use.uiRootCtrl = Cell(bag.propGridTransform, 3);
                // Cell 3 (m1) and then cell 4 (m7) are clicked with the same delegate. The checks
                // below show that only m7 was sent from here.
                use.onClick(use.gameObject);
                use.uiRootCtrl = Cell(bag.propGridTransform, 4);
                use.onClick(use.gameObject);
                Assert.True(h.RunUntil(() => !UIManager.waiting.isShow));
                MMedicaOperation sent = h.Sent<MMedicaOperation>();
                Assert.Equal(MMedicaOperationConstants.USE_MEDICA, sent.OpType);
                Assert.Equal(new[] { "m7", "b1" }, new[] { sent.MedicaId, sent.BagId });
                // Mark 2 is the first reply's profile: ++uses gives 1, plus one makes 2.
                Assert.Equal(2, ((DPlayerProfile)V["DPlayerProfile"]).Mark);
                // The first reply's ResMedica replaced m7's count of 2 with 1.
                Assert.Equal(1, ((List<DMedica>)V["MedicaList"])[1].MedicaNum);

                // Away from home a bag cell uses the potion too; the last one leaves the bag.
                ToWorld(h);
                bag = OpenBackpack();
                // This click sends the second use. That reply carries no ResMedica, and with uses
                // now at 2 its profile mark is 3.
                Cell(bag.propGridTransform, 4).GetComponent<OpenMedicaDetailDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => uses == 2 && !UIManager.waiting.isShow));
                Assert.Equal(new[] { "m1" }, ((List<DMedica>)V["MedicaList"]).ConvertAll(x => x.Id_I).ToArray());

                // Potions of a lower type are picked for the battle from the World bundle's picker.
                PickerPrefab();
                // onClick receives the object named yaoshui1, found by name, as the clicked
                // object.
                new GameObject("yaoshui1").AddComponent<OpenMedicaDelegate>().onClick(GameObject.Find("yaoshui1"));
                UIBattleMedicaController picker = Open<UIBattleMedicaController>(h);
                // The picker shows four cells with the second one empty: only one battle potion,
                // m1, is left after m7 was spent.
                Assert.Equal(4, picker.medicaGridTransform.childCount);
                Assert.False(picker.medicaGridTransform.Find("2/diban/property").gameObject.activeSelf);
                picker.medicaGridTransform.Find("1").GetComponent<ChooseMedicaDelegate>().onClick(null);
                // Choosing a potion only stores its DMedica under medica1. No message is sent, so
                // uses stays at 2 and the bag stays on top.
                Assert.Equal("m1", ((DMedica)V["medica1"]).Id_I);
                Assert.Same(bag, Host.Top<UIBackpackController>());
                Assert.Equal(2, uses);
            }
        }

        [Fact]
        public void StaminaFruitGivesPowerFromTheBagAndFromItsDetail()
        {
            using (Host h = InGame())
            {
                int power = 30;
                // The left operand is read before the compound assignment. The first reply
                // therefore carries mark 3 and power 40, and the second mark 4 and power 50, so
                // each mark beats the last.
                h.Server.Responder = m => { ((MPlayerProfileOperation)m).PlayerProfile = Profile(power / 10, power += 10); return m; };
                UIBackpackController bag = OpenBackpack();
                UseDropDelegate use = new GameObject("use").AddComponent<UseDropDelegate>();
                // The use delegate's uiRoot is cell 2, which holds the stamina fruit prop-8.
                use.uiRoot = Cell(bag.propGridTransform, 2).gameObject;
                use.onClick(use.gameObject);
                Assert.True(h.RunUntil(() => !UIManager.waiting.isShow));
                MPlayerProfileOperation sent = h.Sent<MPlayerProfileOperation>();
                Assert.Equal(MPlayerProfileOperationConstants.GIVE_POWER, sent.OpType);
                Assert.Equal("p1", sent.PlayerId);
                // The HUD's xianyou label under powerRoot shows the reply's CurPower of 40.
                Assert.Equal("40", UIMainController.Instance.powerRoot.Find("xianyou").GetComponent<UILabel>().text);

                // From the fruit's detail every panel closes.
                Cell(bag.propGridTransform, 2).GetComponent<OpenPropDetailDelegate>().onClick(null);
                // Using the fruit from its detail closes every panel, the bag included, which the
                // empty UI stack confirms. The label then shows the second reply's 50.
                Open<UIPropDetailController>(h).useProp();
                Assert.True(h.RunUntil(() => UIManager.Instance.getCurUI() == null));
                Assert.Equal("50", UIMainController.Instance.powerRoot.Find("xianyou").GetComponent<UILabel>().text);
                // Two uses produce two messages.
                Assert.Equal(2, h.Server.Received.Count);
            }
        }

        [Fact]
        public void EquipmentDetailFromTheHerosIconShowsTheHelmetAndWhatCanBeDone()
        {
            // The caller's state runs after Armed's, so Armed's weapon e5 becomes equip-2, the
            // helmet, before the state reaches the game.
            using (Host h = Armed(e => e.HeroList[0].Equip[0].RefId = "equip-2"))
            {
                UIEquipDetailController detail = OpenEquipDetail(h);
                // The detail shows slot head, job 3, sell price 80, and 0 and 9 for the first two
                // level-one attributes.
                Assert.Equal(new[] { "ui.common.buwei.head", "ui.common.job.3", "80", "0", "9" },
                    new[] { detail.buweiLabel.text, detail.zhiyeLabel.text, detail.sellLabel.text, detail.attribute_lvOne[0].text, detail.attribute_lvOne[1].text });
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
                // The name label carries text ending in ] before the key, so only the ending is
                // checked.
                Assert.EndsWith("]ui.equip.name.equip-2", detail.nameLabel.text);
                Assert.Equal(new[] { "ui.attributeTwo.index.2", "1%", "4%" }, new[] { detail.twoAttributeName[0].text, detail.twoAttributeNum[0].text, detail.twoAttributeNum[3].text });
                // Opening the detail stores the wearing hero under HeroInfoData. Popping the panel
                // and running one frame removes it again.
                Assert.Same(Hero(), V["HeroInfoData"]);
                Assert.True(detail.qh.activeSelf && detail.operationRemind1.activeSelf);
                Assert.False(detail.jinglian.activeSelf || detail.slot.activeSelf || detail.operationRemind2.activeSelf);
                UIManager.Instance.popUI(1, true);
                h.RunUntil(() => false, 1);
                Assert.False(V.ContainsKey("HeroInfoData"));

                // In a friend's home the hero's equipment opens nothing.
                V["isFriendHome"] = true;
                HeroInfoIcon().GetComponent<OpenInfoEquipDetailDelegate>().onClick(null);
                // Two frames are run so that a panel about to open would have had time to reach
                // the top.
                h.RunUntil(() => false, 2);
                Assert.Null(UIManager.Instance.getCurUI());
            }
        }

        [Fact]
        public void StrengtheningTheWeaponSpendsGemsAndGoldAndRaisesItsLevel()
        {
            using (Host h = Armed(e => { e.HeroList[0].Equip[0].Quality = 1; e.PlayerProfile.Level = 5; }))
            {
                // The weapon +1 at quality 1 stands at level 3 of the two-level steps: its strengthening reads row 4.
                h.Server.Responder = m => Upgraded((MEquipOperation)m, 2, 1);
                OpenEquipDetail(h).qh.GetComponent<ToEquipUpDelegate>().onClick(null);
                UIEquipUpController up = Open<UIEquipUpController>(h);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
                // The screen needs 2 gems of the 5 held and 70 gold of 100. The attribute pairs
                // read 230 with +10 to come, and 115 with +5.
                Assert.Equal(new[] { "2", "5", "70", "100", "230", "+10", "115", "+5" },
                    new[] { up.gemNeedNum.text, up.gemNumAll.text, up.goldNum.text, up.goldNumAll.text, up.equipAttribute[0].text, up.equipAttribute[1].text, up.equipAttribute[2].text, up.equipAttribute[3].text });
                Assert.Equal(2, up.closeDlg.popUINumber);

                // Its weapon icon opens the weapon's detail with nothing to do there, and the gem's detail.
                up.equipAnchor1.GetChild(0).GetComponent<OpenEquipDetailOnQhDelegate>().onClick(null);
                UIEquipDetailController detail = Open<UIEquipDetailController>(h);
                Assert.Equal("230", detail.attribute_lvOne[0].text);
                Assert.False(detail.qh.activeSelf || detail.slot.activeSelf || detail.jinglian.activeSelf);
                // confirm closes the weapon's detail and leaves the strengthen screen on top.
                detail.confirm();
                Assert.Same(up, Host.Top<UIEquipUpController>());

                up.confirmReinforceEquip();
                Assert.True(h.RunUntil(() => !UIManager.waiting.isShow));
                MEquipOperation sent = h.Sent<MEquipOperation>();
                Assert.Equal(MEquipOperationConstants.EQUIP_UP, sent.OpType);
                Assert.Equal(new[] { "e5", "c1", "b1", "h1" }, new[] { sent.ResEquip.Id_I, sent.CityId, sent.BagId, sent.HeroId });
                // Each figure comes from Upgraded: gem g1 at 3, the weapon at level 2 and the HUD
                // gold at 50.
                Assert.Equal(3, ((List<DGem>)V["GemList"])[0].GemNum);
                Assert.Equal(2, Hero().Equip[0].Level);
                Assert.Equal("50", UIMainController.Instance.goldLabel.text);
                // The button stays disabled while the effect plays. Up to 100 frames, 4 s at 0.04
                // s per frame, are allowed for it to come back.
                Assert.False(up.canStrengthen.GetComponent<UIButton>().isEnabled);

                // After the effect the screen shows the weapon at the top of its quality, ready to refine.
                Assert.True(h.RunUntil(() => up.canStrengthen.GetComponent<UIButton>().isEnabled, 100));
                Assert.True(up.canAdvanced.activeSelf);
                // The JingLian pref reads 1 after this strengthen. The refine test expects 2 after
                // a refine.
                Assert.Equal(1, PlayerPrefs.GetInt("JingLian"));
                Assert.Equal("3", up.gemNumAll.text);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void StrengtheningIsRefusedBelowEachNeed()
        {
            using (Host h = Armed())
            {
                OpenEquipDetail(h).qh.GetComponent<ToEquipUpDelegate>().onClick(null);
                UIEquipUpController up = Open<UIEquipUpController>(h);
                DPlayerProfile player = (DPlayerProfile)V["DPlayerProfile"];
                List<string> errors = new List<string>();
                // The faults are applied in this order and never undone, so each later attempt
                // still carries the earlier faults. Every attempt must raise a dialog, whose text
                // is collected and then confirmed away.
                foreach (Action fault in new Action[] { () => Hero().Level = 1, () => player.Level = 1, () => player.CurRes[0] = 10, () => ((List<DGem>)V["GemList"])[0].GemNum = 1 })
                {
                    fault();
                    up.confirmReinforceEquip();
                    Assert.True(h.RunUntil(() => Host.Dialog() != null));
                    errors.Add(Host.Dialog());
                    Host.Top<ConfirmDialogue>().onConfirm();
                }
                // There is one message per attempt, in the order applied, and no equipment
                // operation ever reached the server.
                Assert.Equal(new[] { "ui.equipLv.not.more.than.hero", "ui.equipLv.not.more.than.player", "ui.have.no.enough.up.gold", "ui.have.no.enough.this.gem" }, errors.ToArray());
                Assert.Null(h.Sent<MEquipOperation>());
            }
        }

        [Fact]
        public void OnePressStrengthenUpdatesTheDetailInPlace()
        {
            using (Host h = Armed())
            {
                // The reply puts the weapon at level 2 and quality 0.
                h.Server.Responder = m => Upgraded((MEquipOperation)m, 2, 0);
                UIEquipDetailController detail = OpenEquipDetail(h);
                detail.qhPress.GetComponent<OnePressUpEquipDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => !UIManager.waiting.isShow));
                Assert.Equal(MEquipOperationConstants.EQUIP_UP_FOR_ONEPRESSS, h.Sent<MEquipOperation>().OpType);
                // The detail already open is updated in place: first attribute 120, icon
                // reinforcement +2, equipData level 2, and it stays the top panel.
                Assert.Equal("120", detail.attribute_lvOne[0].text);
                Assert.Equal("+2", detail.iconAnchor.GetChild(0).GetComponent<UIEquipIconController>().reinforceLevel.text);
                Assert.Equal(2, detail.equipData.Level);
                Assert.Same(detail, Host.Top<UIEquipDetailController>());

                // At the reinforcement cap the button refuses.
                Hero().Equip[0].Level = 4;
                detail.qhPress.GetComponent<OnePressUpEquipDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.equipLv.not.more.than.upLimit", Host.Dialog());
            }
        }

        [Fact]
        public void RefiningTheWeaponAtTheTopOfItsQualitySpendsTheRuneAndRaisesTheQuality()
        {
            // Level 2, with Armed's quality steps of two levels, shows refine (jinglian) instead
            // of strengthen (qh) on the detail.
            using (Host h = Armed(e => e.HeroList[0].Equip[0].Level = 2))
            {
                // The reply uses level 0 and quality 1. Its prop list holds only p1, so the rune
                // p9 disappears from PropList.
                h.Server.Responder = m => Upgraded((MEquipOperation)m, 0, 1);
                UIEquipDetailController detail = OpenEquipDetail(h);
                Assert.True(detail.jinglian.activeSelf && detail.operationRemind2.activeSelf && !detail.qh.activeSelf);
                detail.jinglian.GetComponent<OpenRefineUpDelegate>().onClick(null);
                UIEquipRefineController refine = Open<UIEquipRefineController>(h);
                // Refining needs rune p9, 1 of the 1 held, and 40 of 100 gold. The slot is odd,
                // and the first attribute 120 rises by 100.
                Assert.Equal(new[] { "p9", "1", "1", "40", "100", "ui.common.buwei.odd", "120", "+100" },
                    new[] { refine.propSprite.spriteName, refine.needNum.text, refine.numAll.text, refine.goldNum.text, refine.goldNumAll.text, refine.buwei.text, refine.attribute_LvOne[0].text, refine.attribute_LvOneUp[0].text });

                refine.reinForceButton.GetComponent<ToRefineDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => !UIManager.waiting.isShow));
                MEquipOperation sent = h.Sent<MEquipOperation>();
                Assert.Equal(MEquipOperationConstants.EQUIP_QUALITY_UP, sent.OpType);
                Assert.Equal(new[] { "e5", "c1", "b1", "h1" }, new[] { sent.ResEquip.Id_I, sent.CityId, sent.BagId, sent.HeroId });
                Assert.Equal(new[] { "p1" }, ((List<DProp>)V["PropList"]).ConvertAll(x => x.Id_I).ToArray());
                Assert.Equal(1, Hero().Equip[0].Quality);
                Assert.Equal("pinzhik1", refine.equipItemCtrl1.equipQuality.spriteName);
                // The JingLian pref moves from the 1 set by a strengthen to 2 after a refine.
                Assert.Equal(2, PlayerPrefs.GetInt("JingLian"));
                // The show animation event swaps the before view for the after view, which
                // EquipmentPanels left hidden.
                refine.animEventListener.handleAnimationEvent("show");
                Assert.True(refine.afterReinForce.activeSelf && !refine.beforeReinForce.activeSelf);

                // The rune is spent: the button now refuses.
                refine.reinForceButton.GetComponent<ToRefineDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.have.no.this.prop", Host.Dialog());
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void RefiningIsRefusedWithoutEnoughRunesOrGold()
        {
            using (Host h = Armed(e => e.HeroList[0].Equip[0].Level = 2))
            {
                OpenEquipDetail(h).jinglian.GetComponent<OpenRefineUpDelegate>().onClick(null);
                UIEquipRefineController refine = Open<UIEquipRefineController>(h);
                // The rune's button opens the prop detail over the refine screen, offering only
                // sell.
                refine.propButton.GetComponent<OpenPropDetailFromHeroInfoDelegate>().onClick(null);
                UIPropDetailController rune = Open<UIPropDetailController>(h);
                Assert.Equal(new[] { "p9", "1", "10", "ui.prop.description.prop-9" }, new[] { rune.propIcon.spriteName, rune.propNum.text, rune.propPrice.text, rune.propDetailInfo.text });
                Assert.True(rune.slot.activeSelf && !rune.use.activeSelf && !rune.buy.activeSelf && !rune.sure.activeSelf);
                rune.confirm();
                List<string> errors = new List<string>();
                // Gold is cut to 10 first, then the rune count to 0 while gold is still short. The
                // dialogs give the gold message and then the prop message.
                foreach (Action fault in new Action[] { () => ((DPlayerProfile)V["DPlayerProfile"]).CurRes[0] = 10, () => refine.prop.PropNum = 0 })
                {
                    fault();
                    refine.reinForceButton.GetComponent<ToRefineDelegate>().onClick(null);
                    Assert.True(h.RunUntil(() => Host.Dialog() != null));
                    errors.Add(Host.Dialog());
                    Host.Top<ConfirmDialogue>().onConfirm();
                }
                Assert.Equal(new[] { "ui.have.no.enough.refine.gold", "ui.have.no.enough.this.prop" }, errors.ToArray());
                Assert.Null(h.Sent<MEquipOperation>());
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void StarUpSpendsTheGemAndRuneAndShowsTheNewStar()
        {
            using (Host h = Armed())
            {
                // The star is set on the incoming equip before Upgraded runs, because Upgraded
                // copies op.ResEquip.Star into the new equip before replacing op.ResEquip. The
                // reply is level 1, quality 0.
                h.Server.Responder = m => { ((MEquipOperation)m).ResEquip.Star = 2; return Upgraded((MEquipOperation)m, 1, 0); };
                UIEquipDetailController detail = OpenEquipDetail(h);
                detail.starUp.GetComponent<OpenEquipStarUpDelegate>().onClick(null);
                UIEquipStarUpController star = Open<UIEquipStarUpController>(h);
                // Star-up needs one gem g1 of the five held and one rune p9 of the one held, and
                // the power shown is 110.
                Assert.Equal(new[] { "1", "5", "1", "1", "g1", "p9", "110" },
                    new[] { star.needNum[0].text, star.haveNum[0].text, star.needNum[1].text, star.haveNum[1].text, star.materialSprite[0].spriteName, star.materialSprite[1].spriteName, star.power1.text });
                Assert.True(star.canUp.activeSelf && !star.notCanUp.activeSelf && star.stone[0].activeSelf);
                // Of the five zhuangtai children built in EquipmentPanels, zhuangtai1 is the one
                // shown at one star and zhuangtai2 at two.
                Assert.True(star.equipStarRoot.Find("zhuangtai1").gameObject.activeSelf);

                star.canUp.GetComponent<EquipStarUpDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => !UIManager.waiting.isShow));
                MEquipOperation sent = h.Sent<MEquipOperation>();
                Assert.Equal(MEquipOperationConstants.EQUIP_STAR_UP, sent.OpType);
                Assert.Equal(new[] { "e5", "c1", "b1", "h1" }, new[] { sent.ResEquip.Id_I, sent.CityId, sent.BagId, sent.HeroId });
                Assert.Equal(2, Hero().Equip[0].Star);
                Assert.Equal(new[] { "p1" }, ((List<DProp>)V["PropList"]).ConvertAll(x => x.Id_I).ToArray());
                // The button disables while the effect plays. Up to 150 frames, 6 s, are run
                // before the after view must show.
                Assert.False(star.canUp.GetComponent<UIButton>().isEnabled);
                Assert.True(h.RunUntil(() => star.afterReinForce.activeSelf, 150));
                Assert.False(star.beforeReinForce.activeSelf);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));

                // No needs are listed past two stars: the next star cannot be bought.
                star.colseUI();
                // colseUI empties the UI stack, so the hero's icon is clicked again to reopen the
                // detail and the star-up screen.
                Assert.Null(UIManager.Instance.getCurUI());
                HeroInfoIcon().GetComponent<OpenInfoEquipDetailDelegate>().onClick(null);
                Open<UIEquipDetailController>(h).starUp.GetComponent<OpenEquipStarUpDelegate>().onClick(null);
                star = Open<UIEquipStarUpController>(h);
                Assert.True(star.notCanUp.activeSelf && !star.canUp.activeSelf);
                Assert.True(star.equipStarRoot.Find("zhuangtai2").gameObject.activeSelf);

                // At one star without the rune it cannot either.
                star.colseUI();
                // The star is back at one, but the star-up reply left PropList with only p1. So
                // the rune shows 0 held, and the gems show 3 from the reply.
                Hero().Equip[0].Star = 1;
                HeroInfoIcon().GetComponent<OpenInfoEquipDetailDelegate>().onClick(null);
                Open<UIEquipDetailController>(h).starUp.GetComponent<OpenEquipStarUpDelegate>().onClick(null);
                star = Open<UIEquipStarUpController>(h);
                Assert.True(star.notCanUp.activeSelf && star.stone[3].activeSelf);
                Assert.Equal(new[] { "3", "0" }, new[] { star.haveNum[0].text, star.haveNum[1].text });
            }
        }

        [Fact]
        public void GemsAreUpgradedByTheChosenCountAndTheResultShown()
        {
            using (Host h = InGame())
            {
                // Every message is treated as a gem operation. Old gem g1 falls to 1, new gem g2
                // of gem-2 appears with 2, and gold becomes 40.
                h.Server.Responder = m =>
                {
                    MGemOperation op = (MGemOperation)m;
                    op.ResOldGem = new DGem { Id_I = "g1", RefId = "gem-1", GemNum = 1, Mark = 1 };
                    op.ResNewGem = new DGem { Id_I = "g2", RefId = "gem-2", GemNum = 2, Mark = 1 };
                    op.ResPlayer = Profile(1, 0);
                    op.ResPlayer.CurRes[0] = 40;
                    return op;
                };
                UIBackpackController bag = OpenBackpack();
                Cell(bag.propGridTransform, 1).GetComponent<OpenGemDetailDelegate>().onClick(null);
                Open<UIGemDetailController>(h).lvUp.GetComponent<GemUpgradeDelegate>().onClick(null);
                UIGemUPController up = Open<UIGemUPController>(h);
                // One upgrade needs 2 of the 5 gems held and costs 30.
                Assert.Equal(new[] { "g1", "g2", "2", "5", "1", "30" }, new[] { up.gemIcon1.spriteName, up.gemIcon2.spriteName, up.needGemNum.text, up.ownGemNum.text, up.upgradeNum.text, up.price.text });
                // After two increases, three upgrades would need 6 gems of 5 and the button
                // disables. One step back to 2 upgrades needs 4 gems and 60 gold.
                up.increaseGemNum();
                up.increaseGemNum();
                Assert.False(up.button.isEnabled);
                up.decreaseGemNum();
                Assert.Equal(new[] { "2", "4", "60" }, new[] { up.upgradeNum.text, up.needGemNum.text, up.price.text });
                Assert.True(up.button.isEnabled);

                // upgradeGem sends a GemNum of 2 for g1 in bag b1 and opens the finish panel.
                up.upgradeGem();
                UIGemUpFinishController done = Open<UIGemUpFinishController>(h);
                MGemOperation sent = h.Sent<MGemOperation>();
                Assert.Equal(MGemOperationConstants.UPGRADE_GEM, sent.OpType);
                Assert.Equal(new[] { "b1", "g1", "2" }, new[] { sent.BagId, sent.GemId, sent.GemNum.ToString() });
                // The finish panel shows the old gem with 5 before and 1 after, and the new gem
                // with 0 before and 2 after.
                Assert.Equal(new[] { "5", "1", "0", "2", "g2" }, new[] { done.oldGemNum1.text, done.oldGemNum2.text, done.newGemNum1.text, done.newGemNum2.text, done.newGemIcon.spriteName });
                Assert.Equal(new[] { 1, 2 }, ((List<DGem>)V["GemList"]).ConvertAll(g => g.GemNum).ToArray());
                Assert.Equal("40", UIMainController.Instance.goldLabel.text);
                done.closeUI();
                // Closing the finish panel leaves the same bag instance on top.
                Assert.Same(bag, Host.Top<UIBackpackController>());

                // Gold short of the price refuses.
                Cell(bag.propGridTransform, 1).GetComponent<OpenGemDetailDelegate>().onClick(null);
                Open<UIGemDetailController>(h).lvUp.GetComponent<GemUpgradeDelegate>().onClick(null);
                Open<UIGemUPController>(h);
                ((DPlayerProfile)V["DPlayerProfile"]).CurRes[0] = 10;
                // With gold cut to 10 in the shared profile, pressing upgrade shows the gold
                // message instead of sending.
                Host.Top<UIGemUPController>().upgradeGem();
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.confirmDlg.error.gold is not enough", Host.Dialog());
            }
        }

        [Fact]
        public void FragmentsListTheEquipmentChipsMarkThemSeenAndOpenTheirSynthesis()
        {
            using (Host h = InGame(e =>
            {
                // NewChip 6 becomes the ui-chip-mark once the chip list is opened.
                e.BagProfile.NewChip = 6;
                // A chip of equip-5 with 3 pieces; the row and the synthetic screen show 3 held
                // against 4 needed.
                e.EquipChipList.Add(new DChip { Id_I = "c5", RefId = "equip-5", ChipNum = 3 });
            }))
            {
                UIEquipChipController chips = Host.Prefab<UIEquipChipController>("UIEquipChip");
                chips.gridTransform.gameObject.AddComponent<UIGrid>();
                chips.heroGirdTransform.gameObject.AddComponent<UIGrid>();
                chips.diban2.gameObject.SetActive(false);
                UIEquipChipIconController row = Host.Prefab<UIEquipChipIconController>("EquipChipRow");
                // The row prefab gets star children xing-1 to xing-5 and a Button whose
                // ChooseChipDelegate points back at the row.
                for (int i = 1; i <= 5; i++) LaunchScene.Child(row.star.gameObject, "xing-" + i);
                LaunchScene.Child(row.gameObject, "Button").AddComponent<ChooseChipDelegate>().uiRoot = row.gameObject;
                chips.itemPrefab = row.gameObject;
                UIEquipChipSyntheticController synthetic = Host.Prefab<UIEquipChipSyntheticController>("UIEquipChipSynthetic");
                // Each of the synthetic panel's three star roots gets children named 1 to 5.
                foreach (Transform stars in new[] { synthetic.starTrans1, synthetic.starTrans2, synthetic.starTrans3 })
                    for (int i = 1; i <= 5; i++) LaunchScene.Child(stars.gameObject, i.ToString());

                // A generic PopUIDelegate opens UIEquipChip from the Global bundle with an empty
                // transData, the same way OpenBackpack opens the bag.
                PopUIDelegate open = new GameObject("chips").AddComponent<PopUIDelegate>();
                open.uiName = "UIEquipChip";
                open.bundleName = "Global";
                open.transData = "";
                open.onClick(open.gameObject);
                chips = Open<UIEquipChipController>(h);
                row = chips.gridTransform.Find("1").GetComponent<UIEquipChipIconController>();
                // The row shows 4 needed, 3 held and icon e5, while the panel shows 1 chip held
                // against 99.
                Assert.Equal(new[] { "4", "3", "e5", "1", "99" }, new[] { row.needNum.text, row.nowNum.text, row.equipIcon.spriteName, chips.hasChipNum.text, chips.allChipNum.text });
                Assert.False(row.star.Find("xing-1").gameObject.activeSelf);
                Assert.Equal(6, PlayerPrefs.GetInt("ui-chip-mark"));

                row.GetComponentInChildren<ChooseChipDelegate>().onClick(row.transform.Find("Button").gameObject);
                synthetic = Open<UIEquipChipSyntheticController>(h);
                Assert.Equal(new[] { "3", "4", "50", "ui.equip.name.equip-5" }, new[] { synthetic.hasChipNum.text, synthetic.needChipNum.text, synthetic.costMoney.text, synthetic.equipName.text });
                // With 3 of 4 pieces the cannot-compose view shows, the compose view stays hidden,
                // and the cost reads 50.
                Assert.True(synthetic.canNotCompase.gameObject.activeSelf && !synthetic.canCompase.gameObject.activeSelf);
            }
        }

        [Fact]
        public void EquipmentDrawFlashesTheSlotsAndShowsTheDrawnItem()
        {
            using (Host h = ShopTests.Home(Bag))
            {
                // Non-shop messages pass through untouched. The draw reply returns gem g1 at 7,
                // Num and AwardNum 2, the current DShop unchanged and gold 4000.
                h.Server.Responder = m =>
                {
                    MShopOperation op = m as MShopOperation;
                    if (op == null) return m;
                    op.ResGem = new DGem { Id_I = "g1", RefId = "gem-1", GemNum = 7, Mark = 1 };
                    op.Num = 2;
                    op.AwardNum = 2;
                    op.ResShop = (DShop)V["DShop"];
                    op.ResPlayerProfile = Profile(1, 0);
                    op.ResPlayerProfile.CurRes[0] = 4000;
                    return op;
                };
                UIShopController shop = Shop(h);
                // choujiang-2 is the second draw button that Shop created; its click sends a gold
                // summon for shop type normal.
                ChooseEquipDelegate gold = shop.transform.Find("choujiang-2").GetComponent<ChooseEquipDelegate>();
                gold.onClick(gold.gameObject);
                // Sent returns null until the first shop message arrives, so the wait covers both
                // the send and the end of the waiting indicator.
                Assert.True(h.RunUntil(() => h.Sent<MShopOperation>() != null && !UIManager.waiting.isShow));
                MShopOperation sent = h.Sent<MShopOperation>();
                Assert.Equal(MShopOperationConstants.SUMMON_EQUIP, sent.OpType);
                Assert.Equal(new[] { "c1", "normal", "gold" }, new[] { sent.CityId, sent.ShopType, sent.SummonType });
                Assert.Equal(7, ((List<DGem>)V["GemList"])[0].GemNum);
                Assert.Equal("4000", UIMainController.Instance.goldLabel.text);
                // The mask stays up while the slots flash.
                Assert.True(shop.mask.activeSelf);

                // After five seconds of flashing the frame rests on the drawn slot and the gem's detail opens.
                UIGemDetailController detail = Open<UIGemDetailController>(h);
                // Only slot 3's item shows its frame, marking it as the drawn slot.
                Assert.True(shop.itemTrans.Find("3").GetChild(0).Find("UIShopKuang1").gameObject.activeSelf);
                Assert.False(shop.mask.activeSelf);
                Assert.True(shop.summonGoldButton.isEnabled);
                // selectShopItemNum holds the reply's AwardNum of 2, which the gem detail shows as
                // its count, with sure offered instead of sell.
                Assert.Equal(2, V["selectShopItemNum"]);
                Assert.Equal("2", detail.gemNum.text);
                Assert.True(detail.sure.activeSelf && !detail.slot.activeSelf);
                detail.confirm();

                // Without the gold the draw asks the player to buy more.
                ((DPlayerProfile)V["DPlayerProfile"]).CurRes[0] = 10;
                // With gold at 10 the prompt appears at once, with no frames run, and no second
                // shop message is sent.
                gold.onClick(gold.gameObject);
                Assert.Equal("ui.buy.equip.no.enough.money", Host.Dialog());
                Assert.Single(h.Server.Received, m => m is MShopOperation);
            }
        }

        [Fact]
        public void ShopRefreshPaysDiamondsAndRedrawsTheShop()
        {
            using (Host h = ShopTests.Home(Bag))
            {
                // The refresh reply's general award list holds s1 second among placeholder
                // entries, and the diamonds come back at 260.
                h.Server.Responder = m =>
                {
                    MShopOperation op = m as MShopOperation;
                    if (op == null) return m;
                    op.ResShop = new DShop { Mark = 1, GeneralAwardIdList = new List<string> { "null", "s1", "null", "null" }, PvpAwardIdList = new List<string>(), GuildAwardIdList = new List<string>(),
                        ActivityAwardIdList = new List<string>(), KingAwardIdList = new List<string>(), HeroSoulAwardIdList = new List<string>(), PerShopButTotalTimes = new Dictionary<string, int> { { "normal", 9 } }, NextRefreshTime = 201612132530L };
                    op.ResPlayerProfile = Profile(1, 0);
                    op.ResPlayerProfile.CurRes[1] = 260;
                    return op;
                };
                UIShopController shop = Shop(h);
                // Before the refresh, slot 1's item is not marked sold out.
                Assert.False(shop.itemTrans.Find("1").GetChild(0).GetComponent<UIShopItemController>().slotOut.activeSelf);
                K0.RefreshEquipDelegate refresh = shop.refreshButton.GetComponent<K0.RefreshEquipDelegate>();
                refresh.onClick(refresh.gameObject);
                Assert.True(h.RunUntil(() => h.Sent<MShopOperation>() != null && !UIManager.waiting.isShow));
                MShopOperation sent = h.Sent<MShopOperation>();
                Assert.Equal(MShopOperationConstants.REFRESH_EQUIP, sent.OpType);
                Assert.Equal(new[] { "c1", "normal" }, new[] { sent.CityId, sent.ShopType });
                UIShopItemController slot = shop.itemTrans.Find("1").GetChild(0).GetComponent<UIShopItemController>();
                // After the redraw, slot 1 shows sold out and hides its hero-and-equipment view.
                Assert.True(slot.slotOut.activeSelf && !slot.heroAndEquipItem.activeSelf);
                Assert.Equal("260", UIMainController.Instance.diamondLabel.text);

                // Without the diamonds the refresh asks the player to buy more.
                ((DPlayerProfile)V["DPlayerProfile"]).CurRes[1] = 10;
                // With diamonds cut to 10, the same money prompt shows and there is still only one
                // shop message.
                refresh.onClick(refresh.gameObject);
                Assert.Equal("ui.buy.equip.no.enough.money", Host.Dialog());
                Assert.Single(h.Server.Received, m => m is MShopOperation);
            }
        }

        [Fact]
        public void GivingAHerosWeaponToAnotherHeroSwapsItAfterTheConfirm()
        {
            // There are two heroes of hero-1, h1 at level 4 and h2 at level 5. Bag's loose e1 is
            // removed and an e1 is put on h2 instead.
            using (Host h = HeroTests.Home(e =>
            {
                Bag(e);
                e.GlobalProfile.EquipQualityLimit = 2;
                e.EquipList.RemoveAt(0);
                e.HeroList = new List<DHero> { HeroTests.Hero("h1", "hero-1", 4), HeroTests.Hero("h2", "hero-1", 5) };
                e.HeroList[1].Equip.Add(new DEquip { Id_I = "e1", RefId = "equip-1", HeroId = "h2", Level = 1 });
            }))
            {
                // The exchange reply returns h1 wearing e1, with Mark 1.
                h.Server.Responder = m =>
                {
                    MHeroOperation op = m as MHeroOperation;
                    if (op == null) return m;
                    op.ResHero = HeroTests.Hero("h1", "hero-1", 4);
                    op.ResHero.Mark = 1;
                    op.ResHero.Equip.Add(new DEquip { Id_I = "e1", RefId = "equip-1", HeroId = "h1", Level = 1 });
                    return op;
                };
                // Over the owner's details, as the hero list opens them, the weapon's icon opens its detail.
                EquipmentPanels();
                UIHeroInfoController info = HeroTests.Details();
                // The details panel gets the equipment icon prefab and the uptexiao asset before
                // it is opened.
                info.equipIconPrefab = Resources.Load("EquipIcon");
                info.uptexiao = Player.Asset("uptexiao");
                HeroTests.HeroListPanel();
                new GameObject().AddComponent<OpenHeroBagListDelegate>().onClick(null);
                // Only h2's row delegate is clicked, so the details open on the weapon's current
                // owner.
                foreach (UIHeroCommonListItemController row in Open<UIHeroListController>(h).gridTrans.GetComponentsInChildren<UIHeroCommonListItemController>())
                    if (row.heroData.Id_I == "h2") row.GetComponentInChildren<UIHeroCommonListDelegate>().onClick(null);
                info = Open<UIHeroInfoController>(h);
                // HeroInfoIcon builds an icon for the first equipment of the details' hero, h2's
                // e1.
                HeroInfoIcon(info.heroData).GetComponent<OpenInfoEquipDetailDelegate>().onClick(null);
                Open<UIEquipDetailController>(h).zb.GetComponent<OpenEquipGiveDelegate>().onClick(null);
                UIEquipGiveController give = Open<UIEquipGiveController>(h);
                // The give panel shows the weapon's name, the gift hero and power 22.
                Assert.Equal(new[] { "ui.equip.name.equip-1", "ui.hero.name.hero-1", "22" }, new[] { give.nameL.text, give.giftLabel.text, give.liliang.text });
                Assert.Equal(2, give.gridTrans.childCount);
                UIEquipGiveItemController owner = give.gridTrans.Find("1").GetComponent<UIEquipGiveItemController>();
                UIEquipGiveItemController other = give.gridTrans.Find("2").GetComponent<UIEquipGiveItemController>();
                // Row 1 is the owner h2 at level 5 with power shown as (0); row 2 is h1 at level 4
                // with an empty power label.
                Assert.Equal(new[] { "h2", "5", "zhanshi1", "ui.hero.name.hero-1", "(0)" }, new[] { owner.data.Id_I, owner.levelL.text, owner.jobSprite.spriteName, owner.nameL.text, owner.liliangu.text });
                Assert.Equal(new[] { "h1", "4", "" }, new[] { other.data.Id_I, other.levelL.text, other.liliangu.text });

                // Giving to h1 first asks ui.equip.confirm; only the confirm sends the exchange.
                other.GetComponentInChildren<ExchangeEquipDelegate>().onClick(null);
                Assert.Equal("ui.equip.confirm", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                // The details are rebuilt: a different UIHeroInfoController, now for h1, replaces
                // info on top.
                Assert.True(h.RunUntil(() => Host.Top<UIHeroInfoController>() != info && Host.Top<UIHeroInfoController>() != null), string.Join("\n", Player.Exceptions));
                MHeroOperation sent = h.Sent<MHeroOperation>();
                Assert.Equal(MHeroOperationConstants.EXCHANGE_EQUIP, sent.OpType);
                // The exchange names the receiving hero h1, the equipment e1 and bag b1, and
                // HeroList then shows e1 on h1.
                Assert.Equal(new[] { "h1", "e1", "b1" }, new[] { sent.HeroId, sent.EquipId, sent.BagId });
                Assert.Equal("e1", ((List<DHero>)V["HeroList"]).Find(x => x.Id_I == "h1").Equip[0].Id_I);
                Assert.Equal("h1", Host.Top<UIHeroInfoController>().heroData.Id_I);
                h.RunUntil(() => false, 2);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void TheGivePanelNamesTheGiftDungeonAndTheGiftHeroOfAnEquipThatHasBoth()
        {
            using (Host h = HeroTests.Home(e =>
            {
                Bag(e);
                e.GlobalProfile.EquipQualityLimit = 2;
                e.EquipList.RemoveAt(0);
                e.HeroList = new List<DHero> { HeroTests.Hero("h2", "hero-1", 5) };
                e.HeroList[0].Equip.Add(new DEquip { Id_I = "e1", RefId = "equip-1", HeroId = "h2", Level = 1 });
            }))
            {
                // Setting GiftList on the spec of equip-1 gives it a hero and a dungeon. The label
                // lists the dungeon's key first, then the hero's, separated by a space.
                FennoDexApplication.getSpecItem<com.model.bean.game.spec.IEquip>("equip-1").GiftList = new[] { "hero-1", "dungeon-1" };
                EquipmentPanels();
                UIHeroInfoController info = HeroTests.Details();
                info.equipIconPrefab = Resources.Load("EquipIcon");
                info.uptexiao = Player.Asset("uptexiao");
                HeroTests.HeroListPanel();
                new GameObject().AddComponent<OpenHeroBagListDelegate>().onClick(null);
                // There is only one hero, so the first list delegate opens h2.
                Open<UIHeroListController>(h).gridTrans.GetComponentInChildren<UIHeroCommonListDelegate>().onClick(null);
                info = Open<UIHeroInfoController>(h);
                HeroInfoIcon(info.heroData).GetComponent<OpenInfoEquipDetailDelegate>().onClick(null);
                Open<UIEquipDetailController>(h).zb.GetComponent<OpenEquipGiveDelegate>().onClick(null);
                Assert.Equal("ui.dungeon.name.dungeon-1 ui.hero.name.hero-1", Open<UIEquipGiveController>(h).giftLabel.text);
            }
        }

        [Fact]
        public void HoldingAnExpPotionFeedsTheHeroEveryHalfSecondUntilReleasedOrDownToTheLast()
        {
            using (Host h = HeroTests.Home(e =>
            {
                Bag(e);
                e.HeroList = new List<DHero> { HeroTests.Hero("h1", "hero-1", 1) };
                // prop-e1 ×4 is the exp potion, and the details show its count in exp1.
                e.PropList.Add(new DProp { Id_I = "pe", RefId = "prop-e1", PropNum = 4 });
            }))
            {
                int uses = 0;
                // Each reply sets h1's CurExp to 20 per use and the prop count to the sent count
                // less one. The potions go 4 to 3, then 2, then 1.
                h.Server.Responder = m =>
                {
                    MPropOperation op = m as MPropOperation;
                    if (op == null) return m;
                    uses++;
                    op.ResHero = HeroTests.Hero("h1", "hero-1", 1);
                    op.ResHero.Mark = uses;
                    op.ResHero.CurExp = 20 * uses;
                    op.ResProp = new DProp { Id_I = "pe", RefId = "prop-e1", PropNum = op.ResProp.PropNum - 1, Mark = uses };
                    return op;
                };
                UIHeroInfoController info = HeroTests.Details();
                HeroTests.HeroListPanel();
                new GameObject().AddComponent<OpenHeroBagListDelegate>().onClick(null);
                Open<UIHeroListController>(h).gridTrans.GetComponentInChildren<UIHeroCommonListDelegate>().onClick(null);
                info = Open<UIHeroInfoController>(h);
                Assert.Equal("4", info.exp1.text);
                // The delegate is added on exp1Button and pointed at the open details.
                UseExpMedicaDelegate feed = info.exp1Button.gameObject.AddComponent<UseExpMedicaDelegate>();
                feed.ctrl = info;

                // A short press feeds one potion, on the first frame.
                feed.onPress(info.exp1Button.gameObject, true);
                h.RunUntil(() => false, 1);
                feed.onPress(info.exp1Button.gameObject, false);
                // Thirty frames, 1.2 s, pass after release with no further use.
                h.RunUntil(() => false, 30);
                Assert.Equal(1, uses);
                MPropOperation sent = h.Sent<MPropOperation>();
                Assert.Equal(MPropOperationConstants.USE_EXP_MEDICA, sent.OpType);
                Assert.Equal(new[] { "pe", "h1", "b1" }, new[] { sent.ResProp.Id_I, sent.HeroId, sent.BagId });
                Assert.Equal("3", info.exp1.text);
                Assert.Equal(20, ((List<DHero>)V["HeroList"])[0].CurExp);

                // Held, it feeds every half second and stops when the last potion is sent.
                feed.onPress(info.exp1Button.gameObject, true);
                // Seventy-five frames are 3 s at 0.04 s, enough for six half-second feeds. Feeding
                // stops after two more uses, with one potion left.
                h.RunUntil(() => false, 75);
                Assert.Equal(3, uses);
                Assert.Equal("1", info.exp1.text);
                Assert.Equal(1, ((List<DProp>)V["PropList"]).Find(p => p.Id_I == "pe").PropNum);
                Assert.True(Player.Exceptions.Count == 0, string.Join("\n", Player.Exceptions));
            }
        }

        [Fact]
        public void PotionPickedInTheWorldHealsTheTeamInBattleAndIsSpent()
        {
            using (Host h = BattleTests.InWorld(e =>
            {
                BattleTests.Team(e);
                // There is a single potion, medica-1 with one left.
                e.MedicaList = new List<DMedica> { new DMedica { Id_I = "m1", RefId = "medica-1", MedicaNum = 1 } };
            }))
            {
                PickerPrefab();
                new GameObject("yaoshui1").AddComponent<OpenMedicaDelegate>().onClick(GameObject.Find("yaoshui1"));
                // The picker's first cell chooses m1 before the battle, storing it under medica1.
                Open<UIBattleMedicaController>(h).medicaGridTransform.Find("1").GetComponent<ChooseMedicaDelegate>().onClick(null);
                // The level, the two-hero team h1 and h3 and chestNum are placed in Variables
                // before switching to the battle scene.
                V["current_level"] = ((List<DLevel>)V["WorldLevelList"])[1];
                V["team"] = new Dictionary<string, string> { { "0", "h1" }, { "1", "h3" } };
                V["chestNum"] = 2;
                // The potion's effect, as its bundle holds it.
                BattleTests.Panel<SkillEffectController>("Medicine-huixue");
                BattleTests.SwitchScene(h, "Battle-World");
                BattlePVEWorldController battle = BattleTests.Scene<BattlePVEWorldController>();
                UIBattleController ui = battle.battleUIScript;
                Assert.Equal("m1", ui.medicaData1.Id_I);
                Assert.Null(ui.medicaData2);

                // The use reply returns m1 with zero left.
                h.Server.Responder = m =>
                {
                    MMedicaOperation op = m as MMedicaOperation;
                    if (op == null) return m;
                    op.ResMedica = new DMedica { Id_I = "m1", RefId = "medica-1", MedicaNum = 0, Mark = 1 };
                    return op;
                };
                // Every hero's curBattle[2] is set to 100, and using the potion lifts both to 150.
                foreach (BattleHeroController hero in battle.teamList) hero.curBattle[2] = 100;
                UseMedicaDelegate use = LaunchScene.Child(ui.gameObject, "medica1").AddComponent<UseMedicaDelegate>();
                use.ctrl = ui;
                use.onClick(use.gameObject);
                // The heal is applied on click, before any frame runs or any reply arrives.
                Assert.Equal(new[] { 150f, 150f }, battle.teamList.ConvertAll(x => x.curBattle[2]).ToArray());
                Assert.True(h.RunUntil(() => ui.medicaData1 == null));
                // Each hero's ae-2 anchor receives the Medicine-huixue effect.
                Assert.All(battle.teamList, x => Assert.NotNull(x.avatorCtrl.getComponent("ae-2").transform.Find("Medicine-huixue")));
                MMedicaOperation sent = h.Sent<MMedicaOperation>();
                Assert.Equal(MMedicaOperationConstants.USE_MEDICA, sent.OpType);
                Assert.Equal(new[] { "m1", "b1" }, new[] { sent.MedicaId, sent.BagId });
                Assert.False(ui.medica1L.gameObject.activeSelf || ui.medica1S.gameObject.activeSelf);
                // medica1 is removed from Variables and MedicaList is emptied after the zero-count
                // reply.
                Assert.False(V.ContainsKey("medica1"));
                Assert.Empty((List<DMedica>)V["MedicaList"]);
                BattleTests.NoExceptions();
            }
        }

        // ---- the host's part: the enter-game state, the HUD and the panels' prefabs ----

        static Dictionary<string, object> V { get { return FennoDexApplication.Instance.Variables; } }

        /// <summary>The player's bag at enter-game: a gem, a stamina fruit, a potion, a weapon and a helmet.</summary>
        static void Bag(MEnterGame e)
        {
            // NewBag 2 and NewHero 4 are the counts the bag and hero list tests expect in their
            // PlayerPrefs marks.
            e.BagProfile = new DBag { Id_I = "b1", NewBag = 2, NewHero = 4 };
            e.HeroBagList = new List<DHero>();
            e.GemList = new List<DGem> { new DGem { Id_I = "g1", RefId = "gem-1", GemNum = 5 } };
            e.PropList = new List<DProp> { new DProp { Id_I = "p1", RefId = "prop-8", PropNum = 2 } };
            e.MedicaList = new List<DMedica> { new DMedica { Id_I = "m1", RefId = "medica-1", MedicaNum = 3 } };
            // Both pieces lie loose in the bag at level 1: e1 of equip-1 and e2 of equip-2.
            e.EquipList = new List<DEquip> { new DEquip { Id_I = "e1", RefId = "equip-1", Level = 1 }, new DEquip { Id_I = "e2", RefId = "equip-2", Level = 1 } };
            e.HeroChipList = new List<DChip>();
            e.EquipChipList = new List<DChip>();
        }

        /// <summary>At home with the bag, the hero h1 (level 5, in building b1) wearing the weapon e5 (equip-5 +1,
        /// quality 0, one star), a rune prop-9 and quality steps of two levels; the equipment panels' prefabs.</summary>
        static Host Armed(Action<MEnterGame> state = null)
        {
            // Inside InGame, Bag runs first, then Armed's changes, and the caller's state last so
            // it can override the hero's weapon.
            Host h = InGame(e =>
            {
                e.GlobalProfile.EquipQualityLimit = 2;
                DHero hero = e.HeroList[0];
                hero.Level = 5;
                hero.HomeId = "b1";
                // The hero's Equip list is replaced, so index 0 is e5. Hero, HeroInfoIcon and the
                // tests all read Equip[0].
                hero.Equip = new List<DEquip> { new DEquip { Id_I = "e5", RefId = "equip-5", HeroId = "h1", Level = 1, Star = 1 } };
                e.PropList.Add(new DProp { Id_I = "p9", RefId = "prop-9", PropNum = 1 });
                if (state != null) state(e);
            });
            // The panels are built only after the host has reached home.
            EquipmentPanels();
            return h;
        }

        /// <summary>The equipment panels' prefabs: the detail (its buttons with their delegates), strengthen,
        /// refine and star-up, and the equipment icons they show.</summary>
        static void EquipmentPanels()
        {
            // One equipment icon prefab serves strengthen, refine, star-up and give. Its own
            // delegate opens a detail with no actions, as the strengthen test checks.
            GameObject icon = EquipIcon<UIEquipIconController>("EquipIcon");
            icon.AddComponent<OpenEquipDetailOnQhDelegate>().uiRoot = icon;

            // The detail prefab is UIBackpackDetail-3. Wire creates its button objects qh,
            // qhPress, jinglian, starUp and zb, and they get their delegates here.
            UIEquipDetailController detail = Host.Prefab<UIEquipDetailController>("UIBackpackDetail-3");
            detail.equipIcon = EquipIcon<UIInfoEquipIconController>("InfoEquipIcon");
            // Row makes fixed label arrays: six level-one attributes, fourteen level-two
            // attributes, and four second-attribute names and values.
            detail.attribute_lvOne = Row(detail.gameObject, "one", 6);
            detail.attribute_lvTwo = Row(detail.gameObject, "two", 14);
            detail.twoAttributeName = Row(detail.gameObject, "twoName", 4);
            detail.twoAttributeNum = Row(detail.gameObject, "twoNum", 4);
            detail.qh.AddComponent<ToEquipUpDelegate>().uiRoot = detail.gameObject;
            detail.qhPress.AddComponent<OnePressUpEquipDelegate>().uiRoot = detail.gameObject;
            detail.jinglian.AddComponent<OpenRefineUpDelegate>().uiRoot = detail.gameObject;
            detail.starUp.AddComponent<OpenEquipStarUpDelegate>().uiRoot = detail.gameObject;

            UIEquipUpController up = Host.Prefab<UIEquipUpController>("UIEquipUP");
            up.equipPrefab = icon;
            up.equipAttribute = Row(up.gameObject, "attr", 12);
            // closeDlg is a CloseDlgDelegate placed on the close button; the strengthen test
            // checks it pops 2 panels.
            up.closeDlg = up.close.gameObject.AddComponent<CloseDlgDelegate>();
            up.effect.AddComponent<ParticleSystem>();
            up.canStrengthen.AddComponent<UIButton>();
            Player.Asset("firework").AddComponent<fireworkEffectController>();

            UIEquipRefineController refine = Host.Prefab<UIEquipRefineController>("UIEquipUPUP");
            refine.equipPrefab = icon;
            for (int i = 1; i <= 2; i++) LaunchScene.Child(refine.gemRoot.gameObject, "di" + i);
            refine.attribute_LvOne = Row(refine.gameObject, "one", 6);
            refine.attribute_LvOneUp = Row(refine.gameObject, "oneUp", 6);
            refine.attributeDone_LvOne = Row(refine.gameObject, "oneDone", 6);
            refine.attributeDone_lvOneDone = Row(refine.gameObject, "oneDoneUp", 6);
            refine.attribute_LvTwo = Row(refine.gameObject, "two", 2);
            refine.attribute_LvTwoUp = Row(refine.gameObject, "twoUp", 2);
            refine.attributeDone_LvTwo = Row(refine.gameObject, "twoDone", 2);
            refine.attributeDone_LvTwoDone = Row(refine.gameObject, "twoDoneUp", 2);
            refine.animEventListener = refine.anim.gameObject.AddComponent<AnimationEventListener>();
            refine.canStrengthen.AddComponent<UIButton>();
            // afterReinForce starts hidden, so the show event can be seen switching it on.
            refine.afterReinForce.SetActive(false);
            refine.reinForceButton.gameObject.AddComponent<ToRefineDelegate>().uiRoot = refine.gameObject;
            refine.propButton.gameObject.AddComponent<OpenPropDetailFromHeroInfoDelegate>().uiRoot = refine.gameObject;
            // This is the prop detail prefab that the rune's button on the refine screen opens.
            Host.Prefab<UIPropDetailController>("UIBackpackDetail-2");

            UIEquipStarUpController star = Host.Prefab<UIEquipStarUpController>("UIEquipUPUPUP");
            star.equipPrefab = icon;
            // The star states zhuangtai0 to zhuangtai4 are children of equipStarRoot.
            for (int i = 0; i < 5; i++) LaunchScene.Child(star.equipStarRoot.gameObject, "zhuangtai" + i);
            LaunchScene.Child(star.materialRoot.gameObject, "zuobiao1");
            star.materialSprite = new[] { Add<UISprite>(star.gameObject, "material0"), Add<UISprite>(star.gameObject, "material1") };
            star.needNum = Row(star.gameObject, "need", 2);
            star.haveNum = Row(star.gameObject, "have", 2);
            star.extendPre = Row(star.gameObject, "pre", 9);
            star.extendNext = Row(star.gameObject, "next", 9);
            // stone0 to stone3 are created; the star tests check stone[0] and stone[3].
            star.stone = Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => LaunchScene.Child(star.gameObject, "stone" + i));
            foreach (GameObject button in new[] { star.canUp, star.notCanUp }) Add<UILabel>(LaunchScene.Child(button, "heitiao"), "Label");
            // power2, defence2 and hp2 are each moved under a new child named after the label plus
            // Row.
            foreach (UILabel next in new[] { star.power2, star.defence2, star.hp2 }) next.transform.parent = LaunchScene.Child(star.gameObject, next.name + "Row").transform;
            star.canUp.AddComponent<UIButton>();
            star.afterReinForce.SetActive(false);
            star.canUp.AddComponent<EquipStarUpDelegate>().uiRoot = star.gameObject;
            star.effectStone.AddComponent<ParticleSystem>();
            Add<ParticleSystem>(star.effectStar, "effect1");

            UIEquipGiveController give = Host.Prefab<UIEquipGiveController>("UIEquipGive");
            give.iconPrefab = icon;
            give.gridTrans.gameObject.AddComponent<UIGrid>();
            UIEquipGiveItemController row = Host.Prefab<UIEquipGiveItemController>("EquipGiveRow");
            row.roleRoot = Host.Prefab<UIHeroController>("GiveRole").gameObject;
            row.iconPrefab = icon;
            for (int i = 1; i <= 5; i++) LaunchScene.Child(row.starRoot.gameObject, "xing-" + i);
            LaunchScene.Child(row.gameObject, "Give").AddComponent<ExchangeEquipDelegate>().uiRoot = row.gameObject;
            row.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            // Each give row holds its own processor, with ExchangeEquipAction under
            // Game.ExchangeEquip.
            LaunchScene.AddAction<ExchangeEquipAction>(row.gameObject, row.gameObject, "Game.ExchangeEquip");
            give.itemPrefab = row.gameObject;
            detail.zb.AddComponent<OpenEquipGiveDelegate>().uiRoot = detail.gameObject;
        }

        /// <summary>An equipment icon prefab: sprite, level, quality, five stars (each with its effect anchor), collider.</summary>
        static GameObject EquipIcon<T>(string name) where T : UIEquipIconController
        {
            GameObject icon = Player.Asset(name);
            // starRoot is the icon's own transform, so the children 1 to 5 made next sit directly
            // under it, each holding an anchor child.
            Host.Wire(icon.AddComponent<T>()).starRoot = icon.transform;
            icon.AddComponent<BoxCollider>();
            for (int i = 1; i <= 5; i++) LaunchScene.Child(LaunchScene.Child(icon, i.ToString()), "anchor" + i);
            return icon;
        }

        static DHero Hero()
        {
            // This is always the first hero of the shared HeroList, which replies from the game
            // update.
            return ((List<DHero>)V["HeroList"])[0];
        }

        /// <summary>The weapon's icon as the hero's details show it (UIHeroInfoController.updateEquip), with its
        /// OpenInfoEquipDetailDelegate.</summary>
        static UIInfoEquipIconController HeroInfoIcon()
        {
            return HeroInfoIcon(Hero());
        }

        static UIInfoEquipIconController HeroInfoIcon(DHero hero)
        {
            // The InfoEquipIcon prefab comes from EquipmentPanels through EquipIcon, and each call
            // makes a fresh instance of it.
            GameObject prefab = (GameObject)Resources.Load("InfoEquipIcon");
            UIInfoEquipIconController icon = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<UIInfoEquipIconController>();
            icon.rootName = "UIHeroInfo_now";
            // The icon shows the hero's first equipment together with that equipment's spec.
            icon.setInfo(hero.Equip[0], FennoDexApplication.getSpecItem<com.model.bean.game.spec.IEquip>(hero.Equip[0].RefId));
            icon.heroData = hero;
            icon.gameObject.AddComponent<OpenInfoEquipDetailDelegate>().uiRoot = icon.gameObject;
            return icon;
        }

        static UIEquipDetailController OpenEquipDetail(Host h)
        {
            HeroInfoIcon().GetComponent<OpenInfoEquipDetailDelegate>().onClick(null);
            return Open<UIEquipDetailController>(h);
        }

        /// <summary>The server's reply to an equipment operation: the gems and props left (the rune spent), the
        /// gold left, and the hero wearing the weapon at level and quality.</summary>
        static TBase Upgraded(MEquipOperation op, int level, int quality)
        {
            // Every reply leaves g1 at 3 and gold at 50, whatever level and quality are passed.
            op.ResGemList = new List<DGem> { new DGem { Id_I = "g1", RefId = "gem-1", GemNum = 3, Mark = 1 } };
            op.ResPlayerProfile = Profile(1, 0);
            op.ResPlayerProfile.CurRes[0] = 50;
            DHero hero = new DHero { Id_I = "h1", RefId = "hero-1", Level = 5, HomeId = "b1", Mark = 1 };
            // Star is read from op.ResEquip before the next lines replace it, so a caller that set
            // it first sees it carried into the reply.
            hero.Equip = new List<DEquip> { new DEquip { Id_I = "e5", RefId = "equip-5", HeroId = "h1", Level = level, Quality = quality, Star = op.ResEquip.Star, Mark = 1 } };
            op.ResHero = hero;
            op.ResEquip = hero.Equip[0];
            // The prop list left holds only p1, so the rune p9 is dropped from PropList.
            op.ResPropList = new List<DProp> { new DProp { Id_I = "p1", RefId = "prop-8", PropNum = 2, Mark = 1 } };
            return op;
        }

        static UILabel[] Row(GameObject parent, string name, int n)
        {
            UILabel[] row = new UILabel[n];
            // Labels are named by prefix and index, for example one0 to one5.
            for (int i = 0; i < n; i++) row[i] = Add<UILabel>(parent, name + i);
            return row;
        }

        /// <summary>The World bundle's potion picker, its cells choosing the potion they show.</summary>
        static void PickerPrefab()
        {
            UIBattleMedicaController picker = Host.Prefab<UIBattleMedicaController>("UIBattleMedica");
            // PickCell's choose delegate points at the cell's own UIBackItemController, so each
            // picker cell chooses the potion it shows.
            GameObject cell = CellPrefab("PickCell");
            cell.AddComponent<ChooseMedicaDelegate>().uiRootCtrl = cell.GetComponent<UIBackItemController>();
            picker.medicaItemPrefab = cell;
        }

        /// <summary>Off to the World scene of a dungeon d1, as Game.SwitchScene takes the player there.</summary>
        static void ToWorld(Host h)
        {
            GameObject world = Player.Asset("World");
            world.AddComponent<SceneController>();
            world.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            // d1 is added to DungeonList through K0Util and made the current dungeon before the
            // switch event is pushed.
            K0Util.instance.updatePlayerData("DungeonList", new DDungeon { Id_I = "d1", RefId = "dungeon-fw" });
            V["CurDungeonId"] = "d1";
            FennoDex.Event.GameEvent e = FennoDex.Util.LuaUtil.createGameEvent("Game.SwitchScene");
            e.Param.Add("sceneName", "World");
            FennoDex.Event.EventManager.Instance.pushEvent(e, h.App);
            // The wait ends once current_scene reads World and no scene switch is still running.
            Assert.True(h.RunUntil(() => "World".Equals(V["current_scene"]) && !ReplaceSceneAction.isSwitching));
        }

        /// <summary>The shop opened from the city's shop building (ShopTests.ShopPanel) with eleven slots, each item
        /// with its flashing frame; its draw and refresh buttons, and BuyFieldAction for the prompt.</summary>
        static UIShopController Shop(Host h)
        {
            ShopTests.ShopPanel();
            // UIShop-2 and ShopItem come from ShopPanel. The frame UIShopKuang1 on the shared item
            // prefab starts hidden.
            UIShopController shop = ((GameObject)Resources.Load("UIShop-2")).GetComponent<UIShopController>();
            LaunchScene.Child(((GameObject)Resources.Load("ShopItem")), "UIShopKuang1").SetActive(false);
            // Slots 5 to 11 are added, each with an item child holding its frame.
            for (int i = 5; i <= 11; i++) LaunchScene.Child(LaunchScene.Child(LaunchScene.Child(shop.itemTrans.gameObject, i.ToString()), "item"), "UIShopKuang1");
            // Both draw buttons, choujiang-1 and choujiang-2, get a ChooseEquipDelegate aimed at
            // this shop.
            foreach (string name in new[] { "choujiang-1", "choujiang-2" }) LaunchScene.Child(shop.gameObject, name).AddComponent<ChooseEquipDelegate>().shopCtrl = shop;
            shop.refreshButton.gameObject.AddComponent<K0.RefreshEquipDelegate>().shopCtrl = shop;
            shop.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            LaunchScene.AddAction<BuyFieldAction>(shop.gameObject, shop.gameObject, "Game.BuyField");
            // This is the gem detail prefab that a finished draw opens.
            Host.Prefab<UIGemDetailController>("UIBackpackDetail-1");
            // Clicking the city's shop building is what opens UIShop-2.
            HomeTests.City().shop.GetComponent<BuildingController>().onClick();
            return Open<UIShopController>(h);
        }

        /// <summary>The player's profile as a reply brings it back, newer by mark.</summary>
        static DPlayerProfile Profile(long mark, int power)
        {
            // CurRes index 0 is the gold and index 1 the diamonds that the HUD labels show in
            // these tests; mark is the caller's so replies can be made newer.
            return new DPlayerProfile { Id_I = "p1", Mark = mark, NickName_K = "Hero", Level = 3, CurPower = power, CurRes = new List<long> { 100, 20 }, TaskList = new List<DTask>() };
        }

        /// <summary>At home (HomeTests.AtHome: the Home scene, its HUD and PopUIAction) with the bag.</summary>
        static Host InGame(Action<MEnterGame> state = null)
        {
            // Bag runs before the caller's state, so a state can add to or replace its lists.
            return HomeTests.AtHome(e => { Bag(e); if (state != null) state(e); });
        }

        static T Add<T>(GameObject parent, string name) where T : Component
        {
            return LaunchScene.Child(parent, name).AddComponent<T>();
        }

        /// <summary>Named objects of a gameObjectParam, each with a label.</summary>
        static GameObjectCollection Labels(GameObject parent, params string[] names)
        {
            GameObjectCollection c = new GameObjectCollection();
            // Each key names both the child object and the label it holds.
            foreach (string n in names) c.param.Add(new GameObjectCollectionItem { key = n, obj = Add<UILabel>(parent, n).gameObject });
            return c;
        }

        /// <summary>Runs frames until the panel holding T is on top and started.</summary>
        static T Open<T>(Host h) where T : Component
        {
            Assert.True(h.RunUntil(() => Host.Top<T>() != null), string.Join("\n", Player.Exceptions));
            // One extra frame runs after the panel appears, before it is handed back.
            h.RunUntil(() => false, 1);
            return Host.Top<T>();
        }


        /// <summary>A bag cell prefab: icon, count, name, the equipment mark and diban/property.</summary>
        static GameObject CellPrefab(string name)
        {
            GameObject cell = Player.Asset(name);
            Host.Wire(cell.AddComponent<UIBackItemController>());
            // The diban/property child is what the tests check is hidden in empty cells.
            LaunchScene.Child(LaunchScene.Child(cell, "diban"), "property");
            return cell;
        }

        static UIBackItemController Cell(Transform grid, int i)
        {
            // Cells are children of the grid named by their 1-based index.
            return grid.Find(i.ToString()).GetComponent<UIBackItemController>();
        }

        internal static UIBackpackController BackpackPrefab()
        {
            GameObject prefab = Player.Asset("UIBackpack");
            // Wire fills the three grid transforms, and each then gets a UIGrid.
            UIBackpackController bag = Host.Wire(prefab.AddComponent<UIBackpackController>());
            foreach (Transform grid in new[] { bag.chipGridTransform, bag.propGridTransform, bag.equipGridTransform }) grid.gameObject.AddComponent<UIGrid>();
            bag.chipItemPrefab = CellPrefab("ChipCell");
            GameObject gem = CellPrefab("GemCell"), medica = CellPrefab("MedicaCell"), prop = CellPrefab("PropCell"), equip = CellPrefab("EquipCell");
            // Each cell prefab gets an open delegate whose uiRoot is the cell itself.
            gem.AddComponent<OpenGemDetailDelegate>().uiRoot = gem;
            bag.gemItemPrefab = gem;
            medica.AddComponent<OpenMedicaDetailDelegate>().uiRoot = medica;
            bag.medicaItemPrefab = medica;
            prop.AddComponent<OpenPropDetailDelegate>().uiRoot = prop;
            bag.propItemPrefab = prop;
            equip.AddComponent<OpenEquipDetailDelegate>().uiRoot = equip;
            bag.equipItemPrefab = equip;
            UIGemDetailController gemDetail = Host.Prefab<UIGemDetailController>("UIBackpackDetail-1");
            gemDetail.lvUp.AddComponent<GemUpgradeDelegate>().uiRootCtrl = gemDetail;
            Host.Prefab<UIGemUPController>("UIGemUP");
            Host.Prefab<UIGemUpFinishController>("UIGemUP-OK");
            Host.Prefab<UIPropDetailController>("UIBackpackDetail-2");
            Host.Prefab<UIMedicaDetailController>("UIBackpackDetail-medica");
            UIKingEquipDetailInfoController king = Host.Prefab<UIKingEquipDetailInfoController>("UIKingDetailInfo-1");
            // The type panels are built in the order king, equip, bag, buy and start hidden; the
            // opening openType shows one of them.
            king.type = Array.ConvertAll(new[] { "king", "equip", "bag", "buy" }, n => LaunchScene.Child(king.gameObject, n));
            Array.ForEach(king.type, panel => panel.SetActive(false));
            // Count reads shijigeshu, and the backpack test asserts the text of label2.
            bag.gameObjectParam = Labels(prefab, "shijigeshu", "label1", "label2", "label3");
            for (int i = 0; i < 3; i++)
            {
                // Three tabs, each with a BoxCollider, which the king-equipment test checks is
                // disabled on tab 0.
                UIToggle tab = Add<UIToggle>(prefab, "tab" + i);
                tab.gameObject.AddComponent<BoxCollider>();
                bag.bagToggles.Add(tab);
            }
            return bag;
        }

        /// <summary>The bag opened from the HUD's bag button, a PopUIDelegate with no param.</summary>
        static UIBackpackController OpenBackpack()
        {
            BackpackPrefab();
            // A new PopUIDelegate is added to the HUD on each call.
            PopUIDelegate button = UIMainController.Instance.gameObject.AddComponent<PopUIDelegate>();
            button.uiName = "UIBackpack";
            button.bundleName = "Global";
            button.transData = "";
            button.onClick(button.gameObject);
            // No frames are run, so the bag is expected on top straight after the click.
            return Host.Top<UIBackpackController>();
        }

        static string Count(UIBackpackController bag)
        {
            // This is the shijigeshu label of the bag's gameObjectParam, built in BackpackPrefab
            // by Labels.
            return bag.gameObjectParam.getValue("shijigeshu").GetComponent<UILabel>().text;
        }
    }
}
