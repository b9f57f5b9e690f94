/*
 * Drives the home scene's shop, VIP, activity, sign-in, bag, reward and star-up flows end to end
 * under xUnit. Each test builds a Host through Home, or HeroTests.Home, with a seeded enter-game
 * message. It registers the prefabs the panel needs, calls the same delegate a tap would, and
 * advances the Host with RunUntil on a predicate. Server replies are scripted by assigning
 * h.Server.Responder, which gets the outgoing message and returns it filled in. The request is
 * read back through h.Sent and the applied state through Vars and the panels' widgets. Prefab
 * helpers run before the panel opens, and most tests end by asserting Player.Exceptions is empty.
 */
using System;
using System.Collections.Generic;
using com.message.thrift.city;
using com.message.thrift.global;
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
    /// <summary>Shops, VIP and diamonds, activities, sign-in, gift code: each job from its entry in the Home scene.</summary>
    public class ShopTests
    {
        /// <summary>
        /// Reads the application's variable dictionary on every access rather than caching it, so
        /// each test sees the instance its own Host set up; the tests both read results from it and
        /// write state into it (the channel id, a player profile's diamonds).
        /// </summary>
        static Dictionary<string, object> Vars { get { return FennoDexApplication.Instance.Variables; } }

        /// <summary>At home (HomeTests' Home scene), with 5000 gold, 300 diamonds, a shop and VIP level 2.</summary>
        internal static Host Home(Action<MEnterGame> state = null, Action<GameObject> home = null)
        {
            // The setup lambda fills the enter-game message that HomeTests.AtHome builds, and the
            // optional home callback is passed straight through; the tests in this class depend on
            // these defaults (gold 5000, diamonds 300, VIP 2, the general shop list) unless their
            // own state callback overrides them.
            return HomeTests.AtHome(e =>
            {
                // Index 0 of CurRes is read back as gold and index 1 as diamonds throughout the
                // class (the gold and diamond labels, the 49-diamond warning), so the order of
                // these two values matters.
                e.PlayerProfile.CurRes = new List<long> { 5000, 300 };
                e.PlayerProfile.HeroRes = 40;
                // The general list maps in order onto the four numbered shop slots: slot 1 gets
                // s1, slot 2 gets the literal "null" (shown sold out), slot 3 gets an id the table
                // doesn't know (also shown sold out), and slot 4 gets s2, the gem-7 item the
                // detail tests open.
                e.ResShop = new DShop
                {
                    GeneralAwardIdList = new List<string> { "s1", "null", "s-unknown", "s2" },
                    PvpAwardIdList = new List<string>(), GuildAwardIdList = new List<string>(), ActivityAwardIdList = new List<string>(), KingAwardIdList = new List<string>(),
                    HeroSoulAwardIdList = new List<string> { "hs1" },
                    PerShopButTotalTimes = new Dictionary<string, int> { { "normal", 9 } },
                    NextRefreshTime = 201612132530L,
                };
                // PerShopFreeRefreshTimes gives the heroSoul shop 3 free refreshes, which is why
                // the smelter's shop shows freeTimes and hides the paid refresh, while the normal
                // shop with FreeRefreshTimes 0 shows its refresh price.
                e.VipData = new DVip { VipLevel = 2, FreeRefreshTimes = 0, PerShopFreeRefreshTimes = new Dictionary<string, int> { { "heroSoul", 3 } } };
                // Gem and equipment lists start empty so that a bought gem is the first entry of
                // GemList and the owned-equipment case can add exactly one piece.
                e.GemList = new List<DGem>();
                e.EquipList = new List<DEquip>();
                // Runs after the defaults so a test's callback overrides them; called before the
                // defaults, any field it set would be overwritten.
                if (state != null) state(e);
            }, home);
        }

        /// <summary>Taps the shop building of the city: the shop opens on the normal shop.</summary>
        static UIShopController OpenShop(Host h)
        {
            // The shop prefab has to be registered before the building is tapped, or the tap would
            // find no UIShop-2 to open.
            ShopPanel();
            HomeTests.City().shop.GetComponent<BuildingController>().onClick();
            // The failure message joins the recorded exceptions, so a shop that never appears
            // reports why instead of only a false assertion.
            Assert.True(h.RunUntil(() => Host.Top<UIShopController>() != null), string.Join("\n", Player.Exceptions));
            return Host.Top<UIShopController>();
        }

        /// <summary>The UIShop-2 prefab: UIShopController with its widgets, six toggles, the numbered slots and the
        /// slot item prefab; the currency atlas holds the icons.</summary>
        internal static void ShopPanel()
        {
            // Builds the slot item prefab the shop clones into each slot: a child named "1" plus
            // five numbered star anchors, and one texture mapping for gold (keys and values are
            // parallel lists, matched by index).
            UIShopItemController item = Host.Prefab<UIShopItemController>("ShopItem");
            LaunchScene.Child(item.gameObject, "1");
            for (int i = 1; i <= 5; i++) LaunchScene.Child(item.starsTrans.gameObject, i.ToString());
            item.textureNames = new StringCollection();
            item.textureNames.keys.Add("gold");
            item.textureNames.values.Add("ui-icon-jinbi");
            UIShopController shop = Host.Prefab<UIShopController>("UIShop-2");
            shop.shopIcon = item.gameObject;
            // Six toggles are wired by index; the tests expect toggle 0 on for the normal shop and
            // toggle 5 on for the heroSoul shop.
            shop.toggle = new UIToggle[6];
            for (int i = 0; i < 6; i++) shop.toggle[i] = LaunchScene.Child(shop.gameObject, "Toggle" + i).AddComponent<UIToggle>();
            // Numbered slot anchors 1 to 4 are what Slot looks up by name; a slot past 4 would not
            // be found.
            for (int i = 1; i <= 4; i++) LaunchScene.Child(shop.itemTrans.gameObject, i.ToString());
            shop.chooseS.atlas = shop.gameObject.AddComponent<UIAtlas>();
            // Six currency sprites go into the chooser's atlas; the tests expect the normal shop's
            // coin sprite to be ui-icon-daibi-1 and the heroSoul shop's to be ui-icon-daibi-6.
            foreach (string icon in new[] { "ui-icon-daibi-2", "ui-icon-daibi-4", "ui-icon-daibi-5", "ui-icon-daibi-6", "ui-icon-daibi-3", "ui-icon-daibi-1" })
                shop.chooseS.atlas.spriteList.Add(new UISpriteData { name = icon, width = 20, height = 10 });
        }

        /// <summary>
        /// Returns the item cloned under numbered slot anchor i, taking the anchor's first child; i
        /// is 1-based, matching the names ShopPanel gave the anchors.
        /// </summary>
        static UIShopItemController Slot(UIShopController shop, int i)
        {
            return shop.itemTrans.Find(i.ToString()).GetChild(0).GetComponent<UIShopItemController>();
        }

        /// <summary>
        /// Opens the normal shop from the city building and the heroSoul shop from the smelter,
        /// checking slot prices, sold-out marks, the balance, the refresh controls and the summon
        /// buttons.
        /// </summary>
        [Fact]
        public void TheShopBuildingAndTheSmelterOpenTheShopsWithTheirItemsPricesAndBalance()
        {
            // VIP 0 is used so the normal shop's prices are read at the full rate rather than a
            // VIP discount.
            using (Host h = Home(e => e.VipData.VipLevel = 0))
            {
                // The shop building: the normal shop, its prices at VIP 0's rate (the full price), a sold-out and an
                // unknown slot, the price of the ninth refresh (the last of the table), gold short of a diamond summon.
                UIShopController shop = OpenShop(h);
                // The opened shop type is published in Vars under shopType, and later requests
                // (sent.ShopType) carry that same value.
                Assert.Equal("normal", Vars["shopType"]);
                Assert.True(shop.toggle[0].value);
                // Slot 1 (s1) shows price 150 and a count of X500; slot 2 (the "null" id) and slot
                // 3 (the unknown id) both show the sold-out overlay, while slot 1 doesn't.
                Assert.Equal("150", Slot(shop, 1).price.text);
                Assert.Equal("X500", Slot(shop, 1).resItemNum.text);
                Assert.True(Slot(shop, 2).slotOut.activeSelf);
                Assert.True(Slot(shop, 3).slotOut.activeSelf);
                Assert.False(Slot(shop, 1).slotOut.activeSelf);
                // The balance label shows the gold from CurRes[0], 5000, beside the normal shop's
                // coin sprite.
                Assert.Equal("5000", shop.cornNum.text);
                Assert.Equal("ui-icon-daibi-1", shop.cornS.spriteName);
                // The refresh price comes from the ninth refresh, matching PerShopButTotalTimes'
                // count of 9 for normal, with no free refresh left.
                Assert.Equal("40", shop.refreshPrice.text);
                Assert.True(shop.refreshButton.isEnabled);
                Assert.True(shop.refreshGameobj.activeSelf);
                // The diamond summon is disabled and the gold summon enabled, since gold falls
                // short of a diamond summon with the seeded balances.
                Assert.False(shop.summonDiamondButton.isEnabled);
                Assert.True(shop.summonGoldButton.isEnabled);
                // The next-refresh label is a localisation key with the time appended, as derived
                // from the shop's NextRefreshTime.
                Assert.Equal("ui.shop.nexttime01:30", shop.weekDate.text);
                // Pops the shop so the next Host.Top check can't match this instance and must wait
                // for the heroSoul shop.
                UIManager.Instance.popUI(1, true);

                // The smelter's shop button: the hero-soul shop, paid in hero soul, with free refreshes left.
                UIRebrithHeroController smelter = new GameObject("UIRebirth").AddComponent<UIRebrithHeroController>();
                OpenShopFromSmeltDelegate open = LaunchScene.Child(smelter.gameObject, "Shop").AddComponent<OpenShopFromSmeltDelegate>();
                open.rootCtrl = smelter;
                open.onClick(open.gameObject);
                // The wait also checks the type, so a lingering normal shop on top can't satisfy
                // it.
                Assert.True(h.RunUntil(() => Host.Top<UIShopController>() != null && Host.Top<UIShopController>().type == "heroSoul"));
                shop = Host.Top<UIShopController>();
                Assert.Equal("heroSoul", Vars["shopType"]);
                Assert.True(shop.toggle[5].value);
                // The heroSoul shop's balance is the profile's HeroRes, 40, not gold, with the
                // daibi-6 sprite.
                Assert.Equal("40", shop.cornNum.text);
                Assert.Equal("ui-icon-daibi-6", shop.cornS.spriteName);
                // With the default VIP 2, the heroSoul refresh price reads 35 and slot 1 (hs1)
                // reads 12, while the gold summon button is hidden.
                Assert.Equal("35", shop.diamondPrice.text);
                Assert.False(shop.summonGoldButton.gameObject.activeSelf);
                Assert.Equal("12", Slot(shop, 1).price.text);
                Assert.Equal("hs1", Slot(shop, 1).shopItemId);
                // The 3 free heroSoul refreshes from the VIP data show freeTimes and hide the paid
                // refresh block.
                Assert.True(shop.freeTimes.activeSelf);
                Assert.False(shop.refreshGameobj.activeSelf);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>The gem detail (UIBackpackDetail-1) with its buttons, and its actions as the prefab wires them.</summary>
        static void GemDetail()
        {
            // Registers the gem detail prefab wired as the tests expect: the buy object carries a
            // UIButton and BuyShopEquipDelegate, and an Award child carries BuyShopAwardDelegate
            // whose uiRoot is the detail.
            UIGemDetailController detail = Host.Prefab<UIGemDetailController>("UIBackpackDetail-1");
            detail.buy.AddComponent<UIButton>();
            detail.buy.AddComponent<BuyShopEquipDelegate>();
            BuyShopAwardDelegate award = LaunchScene.Child(detail.gameObject, "Award").AddComponent<BuyShopAwardDelegate>();
            award.uiRoot = detail.gameObject;
            // An action processor with a fresh action list must exist before AddAction registers
            // the handlers for Game.BuyEquip and Game.BuyField on the detail; the award delegate's
            // event is answered by BuyShopAwardAction.
            detail.gameObject.AddComponent<FennoDex.Action.ActionProcessor>().actionList = new FennoDex.Action.ActionCollection();
            LaunchScene.AddAction<BuyShopAwardAction>(detail.gameObject, detail.gameObject, "Game.BuyEquip");
            LaunchScene.AddAction<BuyFieldAction>(detail.gameObject, detail.gameObject, "Game.BuyField");
        }

        /// <summary>Taps the shop's slot i as its OpenShopEquipDetailDelegate does.</summary>
        static void Tap(UIShopController shop, int i)
        {
            // Reuses a slot's existing detail delegate or adds one under an Open child, so tapping
            // the same slot twice doesn't stack two delegates.
            OpenShopEquipDetailDelegate open = Slot(shop, i).GetComponentInChildren<OpenShopEquipDetailDelegate>() ?? LaunchScene.Child(Slot(shop, i).gameObject, "Open").AddComponent<OpenShopEquipDetailDelegate>();
            // The delegate reads the tapped slot's controller, so shopCtrl is set on every tap,
            // including a reused delegate.
            open.shopCtrl = Slot(shop, i);
            open.onClick(open.gameObject);
        }

        /// <summary>Taps the shop's slot 4 (gem-7): the gem detail opens.</summary>
        static UIGemDetailController OpenGemDetail(Host h, UIShopController shop)
        {
            Tap(shop, 4);
            // Waiting for gemSpec as well as the panel means the detail has been filled, not only
            // pushed, before its labels are read.
            Assert.True(h.RunUntil(() => Host.Top<UIGemDetailController>() != null && Host.Top<UIGemDetailController>().gemSpec != null));
            return Host.Top<UIGemDetailController>();
        }

        /// <summary>
        /// Buys the normal shop's gem-7 item through the detail's buy button and the confirm, and
        /// checks the request, the merged gem and the redrawn shop.
        /// </summary>
        [Fact]
        public void AShopItemOpensItsDetailAndIsBoughtAfterTheConfirmWithTheRewardMerged()
        {
            using (Host h = Home())
            {
                GemDetail();
                UIShopController shop = OpenShop(h);
                UIGemDetailController detail = OpenGemDetail(h, shop);
                // Opening slot 4 stores its id, s2, in Vars under selectShopItem, which the buy
                // request later sends as EquipId.
                Assert.Equal("s2", Vars["selectShopItem"]);
                Assert.Equal("3", detail.gemNum.text);
                Assert.True(detail.buy.GetComponent<UIButton>().isEnabled);

                // The reply marks slot 4 "null" in the new shop list, sets gold to 4915 and
                // returns three gem-7 gems; the Mark fields are sent back as the reply carries
                // them.
                h.Server.Responder = m =>
                {
                    MShopOperation s = (MShopOperation)m;
                    s.ResPlayerProfile = new DPlayerProfile { Id_I = "p1", Level = 3, CurRes = new List<long> { 4915, 300 }, Mark = 5 };
                    s.ResShop = new DShop { GeneralAwardIdList = new List<string> { "s1", "null", "s-unknown", "null" }, NextRefreshTime = 201612132530L, Mark = 5 };
                    s.Award = new com.fennodex.framework.message.common.AwardWrapper { GemList = new List<DGem> { new DGem { Id_I = "g1", RefId = "gem-7", GemNum = 3 } } };
                    return s;
                };
                detail.buy.GetComponent<BuyShopEquipDelegate>().onClick(detail.buy);
                // Pressing buy only raises the confirm dialog; nothing is sent until onConfirm
                // runs.
                Assert.Equal("ui.buy.equip.confirm", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                // Waiting for the loading indicator to hide as well as for the request ensures the
                // reply has been applied before the state is read.
                Assert.True(h.RunUntil(() => h.Sent<MShopOperation>() != null && !UIManager.waiting.isShow));

                MShopOperation sent = h.Sent<MShopOperation>();
                Assert.Equal(MShopOperationConstants.BUY_EQUIP, sent.OpType);
                Assert.Equal("s2", sent.EquipId);
                Assert.Equal("normal", sent.ShopType);
                // The city id c1 comes from the seeded home, not from the shop, so every shop
                // request carries it.
                Assert.Equal("c1", sent.CityId);
                Assert.Equal(3, (Vars["GemList"] as List<DGem>)[0].GemNum);
                // The detail closed; the shop shows again, drawn from the reply's shop: the item is sold out.
                Assert.Same(shop, Host.Top<UIShopController>());
                // Slot 4 shows sold out only because the reply's shop list has "null" in that
                // position, so the shop is redrawn from the reply rather than from the request.
                Assert.True(Slot(shop, 4).slotOut.activeSelf);
                // 4915 appears only in the reply's profile, so the main gold label showing it
                // proves the reply's profile was applied.
                Assert.Equal("4915", UIMainController.Instance.goldLabel.text);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>
        /// Buys the same gem-7 item through the award delegate, first cancelled and then confirmed,
        /// and then tries again with too few diamonds.
        /// </summary>
        [Fact]
        public void AnAwardPaidInDiamondsIsBoughtAfterItsConfirmAndTooFewDiamondsGiveTheWarning()
        {
            using (Host h = Home())
            {
                GemDetail();
                UIShopController shop = OpenShop(h);
                UIGemDetailController detail = OpenGemDetail(h, shop);
                // The award delegate sits on the detail's Award child, added by GemDetail.
                BuyShopAwardDelegate award = detail.GetComponentInChildren<BuyShopAwardDelegate>();

                // 300 diamonds cover gem-7's 50: "Game.BuyEquip" asks to confirm; cancel sends nothing.
                award.onClick(award.gameObject);
                Assert.True(h.RunUntil(() => Host.Dialog() == "ui.buy.equip.confirm"));
                // Cancelling leaves the detail on top and sends nothing; the following tap must
                // raise the confirm dialog again.
                Host.Top<ConfirmDialogue>().onCancel();
                Assert.Same(detail, Host.Top<UIGemDetailController>());
                award.onClick(award.gameObject);
                Assert.True(h.RunUntil(() => Host.Dialog() == "ui.buy.equip.confirm"));
                // This reply sets the award and profile on the incoming message itself and returns
                // it, so the request fields stay as sent.
                h.Server.Responder = m =>
                {
                    ((MShopOperation)m).Award = new com.fennodex.framework.message.common.AwardWrapper { GemList = new List<DGem> { new DGem { Id_I = "g1", RefId = "gem-7", GemNum = 3 } } };
                    ((MShopOperation)m).ResPlayerProfile = new DPlayerProfile { Id_I = "p1", Level = 3, CurRes = new List<long> { 5000, 250 }, Mark = 5 };
                    return m;
                };
                Host.Top<ConfirmDialogue>().onConfirm();
                // Finishing waits until GemList holds exactly one merged entry and the loading
                // indicator has hidden.
                Assert.True(h.RunUntil(() => Vars.ContainsKey("GemList") && (Vars["GemList"] as List<DGem>).Count == 1 && !UIManager.waiting.isShow));
                MShopOperation sent = h.Sent<MShopOperation>();
                Assert.Equal(MShopOperationConstants.BUY_EQUIP, sent.OpType);
                Assert.Equal("s2", sent.EquipId);
                Assert.Equal("normal", sent.ShopType);
                // 250 is the reply's diamond count; 300 minus gem-7's 50 gives the same figure.
                Assert.Equal("250", UIMainController.Instance.diamondLabel.text);
                // After the purchase the detail is gone and the same shop instance is back on top.
                Assert.Same(shop, Host.Top<UIShopController>());

                // With 49 diamonds: the warning, and nothing sent.
                (Vars["DPlayerProfile"] as DPlayerProfile).CurRes[1] = 49;
                // Records the received count so the check below can show that the refusal sent
                // nothing.
                int count = h.Server.Received.Count;
                award = OpenGemDetail(h, shop).GetComponentInChildren<BuyShopAwardDelegate>();
                award.onClick(award.gameObject);
                Assert.Equal("ui.buy.equip.no.enough.money", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                // The predicate never holds, so only the second argument ends the run and its
                // result goes unchecked; the count check after it confirms that nothing was sent
                // in the meantime.
                h.RunUntil(() => false, 3);
                Assert.Equal(count, h.Server.Received.Count);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>
        /// Runs twice, without and with the equipment already owned: tapping slot 3 opens the
        /// king-equipment detail in the buy mode, or else refuses with a warning.
        /// </summary>
        [Fact]
        public void AShopEquipmentOpensTheKingEquipmentDetailAndAnOwnedOneIsRefused()
        {
            foreach (bool owned in new[] { false, true })
                using (Host h = Home(e =>
                {
                    // Index 2 of the general list is slot 3, replaced here with s3, the equipment
                    // item.
                    e.ResShop.GeneralAwardIdList[2] = "s3";
                    // Owning equip-k1 is what triggers the warning in the owned run.
                    if (owned) e.EquipList.Add(new DEquip { Id_I = "e1", RefId = "equip-k1" });
                }))
                {
                    // The detail prefab needs four type blocks, and the fourth must hold a queding
                    // button, which the unowned run checks as shown and enabled.
                    UIKingEquipDetailInfoController panel = Host.Prefab<UIKingEquipDetailInfoController>("UIKingDetailInfo-1");
                    panel.type = new GameObject[4];
                    for (int i = 0; i < 4; i++) panel.type[i] = LaunchScene.Child(panel.gameObject, "type" + i);
                    LaunchScene.Child(panel.type[3], "queding").AddComponent<UIButton>();
                    UIShopController shop = OpenShop(h);
                    // Slot 3 shows the equipment's sprite k1, a count of X1 and price 85.
                    Assert.Equal(new[] { "k1", "X1", "85" }, new[] { Slot(shop, 3).equipIconSprite.spriteName, Slot(shop, 3).ItemNum.text, Slot(shop, 3).price.text });
                    Tap(shop, 3);
                    Assert.Equal("s3", Vars["selectShopItem"]);
                    if (owned)
                    {
                        // An equipment the player has already: the warning, and no detail.
                        Assert.True(h.RunUntil(() => Host.Dialog() != null));
                        Assert.Equal("ui.King.buySame", Host.Dialog());
                        Host.Top<ConfirmDialogue>().onConfirm();
                        // Runs the loop a few steps after the warning so that any detail opening
                        // late would be on top when the shop check runs.
                        h.RunUntil(() => false, 3);
                        Assert.Same(shop, Host.Top<UIShopController>());
                    }
                    else
                    {
                        Assert.True(h.RunUntil(() => Host.Top<UIKingEquipDetailInfoController>() != null));
                        UIKingEquipDetailInfoController equip = Host.Top<UIKingEquipDetailInfoController>();
                        // openType buy marks the detail as opened from the shop; its icon, slot
                        // label and battle property value come from equip-k1.
                        Assert.Equal("buy", equip.openType);
                        Assert.Equal(new[] { "k1", "ui.common.buwei.head", "300" }, new[] { equip.equipIconSprite.spriteName, equip.buwei.text, equip.battlePropertyLabel.text });
                        Assert.True(equip.type[3].activeSelf);
                        Assert.True(equip.type[3].transform.Find("queding").GetComponent<UIButton>().isEnabled);
                    }
                    Assert.Empty(Player.Exceptions);
                }
        }

        /// <summary>The UIVipLevel-1 prefab: UIVipController with its level rows and labels (their texts the templates),
        /// the pack prefab (UIShopDiamondItemController and its BuyDiamondDelegate) and the award item prefab.</summary>
        static void VipPanel()
        {
            UIShopDiamondItemController pack = Host.Prefab<UIShopDiamondItemController>("DiamondPack");
            // The pack's icon atlas holds one sprite, d-60.
            pack.diamondIcon.atlas = pack.gameObject.AddComponent<UIAtlas>();
            pack.diamondIcon.atlas.spriteList.Add(new UISpriteData { name = "d-60", width = 8, height = 8 });
            LaunchScene.Child(pack.gameObject, "Buy").AddComponent<BuyDiamondDelegate>().uiRootCtrl = pack;
            UIVipController vip = Host.Prefab<UIVipController>("UIVipLevel-1");
            vip.diamondShopItem = pack.gameObject;
            vip.awardItemPrefab = Host.Prefab<UIShopItemController>("VipAward").gameObject;
            vip.vipAwardItemAnchor.gameObject.AddComponent<UIGrid>();
            // Child anchors 0 to 15 under the progress, level and logo parents, so each VIP level
            // from 0 to 15 has an anchor to show; the browse test walks as far as 15.
            for (int i = 0; i <= 15; i++)
            {
                LaunchScene.Child(vip.vipProgressLevelParent.gameObject, i.ToString());
                LaunchScene.Child(vip.vipLevelParent.gameObject, i.ToString());
                LaunchScene.Child(vip.vipLogoParent.gameObject, i.ToString());
            }
            // These label texts act as format templates: the panel formats numbers into them, so
            // "{0} more" becomes "6000 more".
            vip.needDiamond.text = "{0} more";
            vip.needAllDiamond.text = "{0} in all";
            vip.vipLevel.text = "VIP {0}";
        }

        /// <summary>
        /// Finds a pack by its price in hundredths, which the panel uses as the grid child's name.
        /// </summary>
        static UIShopDiamondItemController Pack(UIVipController vip, string price)
        {
            return vip.grid.Find(price).GetComponent<UIShopDiamondItemController>();
        }

        /// <summary>VIP level 7 with 3000 exp, diamond_2 bought before.</summary>
        static void Vip(MEnterGame e)
        {
            e.VipData = new DVip { VipLevel = 7, VipExp = 3000, PurchasedProducts = new List<string> { "diamond_2" } };
        }

        /// <summary>
        /// Opens the VIP panel on the shop view and on the privilege view, browses levels up to the
        /// cap, and buys a diamond pack through the game server.
        /// </summary>
        [Fact]
        public void TheVipPanelShowsProgressPacksAndPrivilegesAndADiamondPackIsBoughtFromTheGameServer()
        {
            using (Host h = Home(Vip))
            {
                VipPanel();
                // An OpenVipShopDelegate on an object named chongzhi opens the shop view; the
                // later one on an object named vip opens the privileges, so the choice follows the
                // name of the clicked object.
                OpenVipShopDelegate open = new GameObject("chongzhi").AddComponent<OpenVipShopDelegate>();
                open.onClick(open.gameObject);
                Assert.True(h.RunUntil(() => Host.Top<UIVipController>() != null), string.Join("\n", Player.Exceptions));
                UIVipController vip = Host.Top<UIVipController>();
                // The shop view: a quarter of the way from level 7 (2800) to 8 (3600), 600 exp short, ten diamonds an exp.
                Assert.True(vip.vipShop.activeSelf);
                Assert.False(vip.vipPrivilege.activeSelf);
                // (3000 - 2800) / (3600 - 2800) gives 200 / 800 = 0.25, and 600 missing exp at ten
                // diamonds per exp gives the 6000 formatted into "{0} more".
                Assert.Equal(0.25f, vip.vipProgress.value);
                Assert.Equal("6000 more", vip.needDiamond.text);
                Assert.Equal("300", vip.curDiamondNum1.text);
                Assert.True(vip.vipProgressLevelParent.Find("7").gameObject.activeSelf);
                Assert.False(vip.vipProgressLevelParent.Find("0").gameObject.activeSelf);
                // The packs by type, then price; prices in yuan from hundredths.
                Assert.Equal(new[] { "600", "3000" }, new[] { vip.grid.GetChild(0).name, vip.grid.GetChild(1).name });
                // Prices are stored in hundredths of a yuan: 600 shows as ￥6 and 3000 as ￥30.
                Assert.Equal("￥6", Pack(vip, "600").price.text);
                Assert.Equal("￥30", Pack(vip, "3000").price.text);
                // The 3000 pack shows its extra-info badge.
                Assert.True(Pack(vip, "3000").extraInfo.gameObject.activeSelf);
                UIManager.Instance.popUI(1, true);

                // Any other button opens it on the privileges of the player's level, browsed with the arrows.
                GameObject privileges = new GameObject("vip");
                privileges.AddComponent<OpenVipShopDelegate>().onClick(privileges);
                Assert.True(h.RunUntil(() => Host.Top<UIVipController>() != null));
                vip = Host.Top<UIVipController>();
                Assert.True(vip.vipPrivilege.activeSelf);
                Assert.Equal("VIP 7", vip.vipLevel.text);
                // The right arrow moves the shown level from 7 to 8; level 8's total of 36000 is
                // its 3600 exp times ten diamonds.
                vip.onRightClick();
                Assert.Equal("VIP 8", vip.vipLevel.text);
                Assert.Equal("36000 in all", vip.needAllDiamond.text);
                // The privilege text is built from localisation keys, one per line, each followed
                // by a newline, including the last.
                Assert.Equal("ui.vip.privilege.discount%\nui.vip.privilege.recruit\nui.vip.privilege.canResetSkill\nui.vip.privilege.areneBuyTimes\nui.vip.privilege.goldBuyTimes\nui.vip.privilege.kingBuyTimes\nui.vip.privilege.soulbox1\nui.vip.privilege.soulbox2\nui.vip.privilege.growplan\n", vip.vipPrivilegeDiscription.text);
                Assert.True(vip.vipLevelParent.Find("8").gameObject.activeSelf);
                // Up to VIP 15, where the right arrow stops.
                for (int level = 9; level <= 16; level++)
                {
                    h.RunUntil(() => false, 5);
                    vip.onRightClick();
                }
                // 120000 at the cap is level 15's 12000 exp times ten.
                Assert.Equal(new[] { "VIP 15", "120000 in all" }, new[] { vip.vipLevel.text, vip.needAllDiamond.text });
                Assert.True(vip.vipLevelParent.Find("15").gameObject.activeSelf);

                // Buy the 6-yuan pack: after the confirm the order goes to the game server; its VIP data and profile are applied.
                h.Server.Responder = m =>
                {
                    MVipOperation v = (MVipOperation)m;
                    v.ResVipData = new DVip { VipLevel = 8, VipExp = 3700, Mark = 5 };
                    v.ResPlayerProfile = new DPlayerProfile { Id_I = "p1", Level = 3, CurRes = new List<long> { 5000, 360 }, Mark = 5 };
                    return v;
                };
                BuyDiamondDelegate buy = Pack(vip, "600").GetComponentInChildren<BuyDiamondDelegate>();
                buy.onClick(buy.gameObject);
                // The purchase goes through a confirm dialog and, unlike the channel test, reaches
                // the game server.
                Assert.Equal("ui.confirmDlg.confirm.context.confrim buy diamond", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.True(h.RunUntil(() => h.Sent<MVipOperation>() != null && !UIManager.waiting.isShow));
                MVipOperation sent = h.Sent<MVipOperation>();
                Assert.Equal(MVipOperationConstants.BUY_DIAMOND, sent.OpType);
                // The request names the pack by its diamond id, diamond-60, rather than by its
                // price.
                Assert.Equal("diamond-60", sent.DiamondId);
                Assert.Equal("c1", sent.CityId);
                Assert.Equal(8, (Vars["DVip"] as DVip).VipLevel);
                Assert.Equal("360", vip.curDiamondNum1.text);
                // After the reply, 3700 exp is 100 past level 8's 3600; the asserted 1/9 fits a
                // 900-exp step to level 9, checked to three places.
                Assert.Equal(1f / 9, vip.vipProgress.value, 3);
                UIMainController main = UIMainController.Instance;
                Assert.Equal("360", main.diamondLabel.text);
                // The main screen's VIP anchor for level 8 is shown, so the reply's VIP data
                // reaches the main screen as well as the panel.
                Assert.True(main.vipLevelParent.Find("8").gameObject.activeSelf);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>
        /// With a channel whose PayFlag is 0, the pack's buy tap shows an error and no request
        /// leaves.
        /// </summary>
        [Fact]
        public void AChannelWithoutPaymentRefusesThePurchase()
        {
            using (Host h = Home(Vip))
            {
                VipPanel();
                OpenVipShopDelegate open = new GameObject("chongzhi").AddComponent<OpenVipShopDelegate>();
                open.onClick(open.gameObject);
                Assert.True(h.RunUntil(() => Host.Top<UIVipController>() != null));
                BuyDiamondDelegate buy = Pack(Host.Top<UIVipController>(), "600").GetComponentInChildren<BuyDiamondDelegate>();

                // A channel whose PayFlag is 0: its error, nothing asked.
                Vars["ChannelId"] = "800002";
                buy.onClick(buy.gameObject);
                Assert.True(h.RunUntil(() => Host.Dialog() == "ui.confirm.error.charge function is not open"));
                // Empty received list: neither the confirm nor the order went out.
                Assert.Empty(h.Server.Received);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>
        /// Opens the first-charge panel by the generic pop-UI delegate and checks its two award
        /// rows.
        /// </summary>
        [Fact]
        public void TheFirstChargePanelListsItsAwards()
        {
            using (Host h = Home())
            {
                UIFirstChargeController panel = Host.Prefab<UIFirstChargeController>("UIFirstCharge");
                UIShopItemController award = Host.Prefab<UIShopItemController>("FirstChargeAward");
                // The award prefab maps gold and diamond to their icons; the second row, X5000,
                // gets the gold icon.
                award.textureNames = new StringCollection { keys = { "gold", "diamond" }, values = { "ui-icon-jinbi", "ui-icon-zuanshi" } };
                panel.awardItem = award.gameObject;
                PopUIDelegate open = new GameObject("FirstCharge").AddComponent<PopUIDelegate>();
                open.uiName = "UIFirstCharge";
                open.bundleName = "Home";
                open.onClick(open.gameObject);
                // A fixed two-step run stands in for a wait, since the panel is fetched right
                // after without a condition.
                h.RunUntil(() => false, 2);
                panel = Host.Top<UIFirstChargeController>();
                Assert.Equal(2, panel.gridTrans.childCount);
                Assert.Equal(new[] { "X100", "X5000" }, new[] { panel.gridTrans.GetChild(0).GetComponent<UIShopItemController>().resItemNum.text, panel.gridTrans.GetChild(1).GetComponent<UIShopItemController>().resItemNum.text });
                Assert.Equal("ui-icon-jinbi", panel.gridTrans.GetChild(1).GetComponent<UIShopItemController>().resIconSprite.spriteName);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>The UIActivity prefab: UIActivityController with its four boards (each a grid in a scroll view), the
        /// category icon, the two row prefabs with their claim button (CompleteActivityDelegate) and the award item.</summary>
        static void ActivityPanel()
        {
            UIAwardItemController award = Host.Prefab<UIAwardItemController>("ActivityAward");
            award.textureNames = new StringCollection { keys = { "gold", "diamond" }, values = { "ui-icon-jinbi", "ui-icon-zuanshi" } };
            award.wenzi.AddComponent<UILabel>();
            UIActivityIconItemControllercs icon = Host.Prefab<UIActivityIconItemControllercs>("ActivityIcon");
            icon.icon.gameObject.AddComponent<UIButton>();
            LaunchScene.Child(icon.gameObject, "Button").AddComponent<ChangeActivityDelegate>().rootCtrl = icon;
            UIActivityVerticaltemControllercs row = Host.Prefab<UIActivityVerticaltemControllercs>("ActivityRow");
            row.itemObj = award.gameObject;
            row.complete.gameObject.AddComponent<CompleteActivityDelegate>().taskItem = row.gameObject;
            UIActivityHorizontalItemControllercs plan = Host.Prefab<UIActivityHorizontalItemControllercs>("ActivityPlanRow");
            plan.itemObj = award.gameObject;
            plan.complete.gameObject.AddComponent<CompleteActivityDelegate>().taskItem = plan.gameObject;

            UIActivityController panel = Host.Prefab<UIActivityController>("UIActivity");
            panel.activityIconObj = icon.gameObject;
            panel.activityItem1 = row.gameObject;
            panel.activityItem2 = plan.gameObject;
            panel.baseboard = new GameObject[4];
            panel.baseGridTran = new Transform[4];
            // Four boards, each with a Scroll child holding a Grid; baseGridTran[i] is the grid of
            // baseboard[i], which is where the tests look for rows.
            for (int i = 0; i < 4; i++)
            {
                panel.baseboard[i] = LaunchScene.Child(panel.gameObject, "Board" + (i + 1));
                GameObject scroll = LaunchScene.Child(panel.baseboard[i], "Scroll");
                scroll.AddComponent<UIScrollView>();
                panel.baseGridTran[i] = LaunchScene.Child(scroll, "Grid").transform;
                panel.baseGridTran[i].gameObject.AddComponent<UIGrid>();
            }
            // The VIP digit holders get sprites named 1 and 2, one per digit shown.
            foreach (Transform digits in new[] { panel.vipNow, panel.vipWill, panel.growPlanVip })
                for (int i = 1; i <= 2; i++) LaunchScene.Child(digits.gameObject, i.ToString()).AddComponent<UISprite>();
        }

        /// <summary>
        /// Builds a task whose RefId drops the id's first character: t2 becomes act-2, and the rows
        /// are named after that RefId.
        /// </summary>
        static DTask Task(string id, int state, string progress)
        {
            return new DTask { Id_I = id, RefId = "act-" + id.Substring(1), State = state, Progress = progress };
        }

        /// <summary>Welfare tasks t2 (claimable) and t1 (under way), a growth-plan task t3 and a charge-feedback task t4.</summary>
        static void Activities(MEnterGame e)
        {
            // State 3 marks a claimable task and 1 a task under way; t2 is listed before t1 so the
            // ordering check isn't just list order.
            e.PlayerProfile.TaskList = new List<DTask> { Task("t2", 3, "1"), Task("t1", 1, "0"), Task("t3", 1, "4"), Task("t4", 1, "0") };
        }

        /// <summary>
        /// Lists a grid's child names in order, so row order can be compared as a list.
        /// </summary>
        static List<string> Rows(Transform grid)
        {
            List<string> rows = new List<string>();
            for (int i = 0; i < grid.childCount; i++) rows.Add(grid.GetChild(i).name);
            return rows;
        }

        /// <summary>
        /// Opens the activities, checks the category icons and the welfare board, and switches
        /// boards through the icons.
        /// </summary>
        [Fact]
        public void TheActivitiesOpenOnTheFirstCategoryOfThePlayersTasksAndSwitchByIcon()
        {
            using (Host h = Home(Activities))
            {
                ActivityPanel();
                // The delegate's onClick takes null as the clicked object and still opens the
                // panel.
                new GameObject("Activity").AddComponent<OpenUIActivityDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIActivityController>() != null), string.Join("\n", Player.Exceptions));
                UIActivityController panel = Host.Top<UIActivityController>();

                // One icon a category, in category order: welfare (1), growth plan (5), charge feedback (type 4, 1 + 5).
                Assert.Equal(new List<string> { "NewWalfe", "GrowthPlan", "ChargeFeedBack" }, Rows(panel.typeGridTrans));
                Assert.Equal("huodongicon7", panel.typeGridTrans.GetChild(0).GetComponent<UIActivityIconItemControllercs>().icon.spriteName);
                // Only the first icon shows its mark.
                Assert.True(panel.typeGridTrans.GetChild(0).GetComponent<UIActivityIconItemControllercs>().iconMark.activeSelf);
                Assert.False(panel.typeGridTrans.GetChild(1).GetComponent<UIActivityIconItemControllercs>().iconMark.activeSelf);
                // The first category's board: the welfare tasks by their order number, the claimable one enabled.
                Assert.True(panel.baseboard[1].activeSelf);
                Assert.Equal("ui.activity.name.NewWalfe", panel.activityName_2.text);
                // act-2 comes before act-1 even though the rows are built from t2 and t1: rows
                // follow the tasks' order numbers.
                Assert.Equal(new List<string> { "act-2", "act-1" }, Rows(panel.baseGridTran[1]));
                UIActivityVerticaltemControllercs claimable = panel.baseGridTran[1].GetChild(0).GetComponent<UIActivityVerticaltemControllercs>();
                // Only the claimable row (t2, state 3) has its claim button enabled; it shows
                // progress 1 and an award of X100.
                Assert.True(claimable.complete.isEnabled);
                Assert.Equal("1", claimable.curProgress.text);
                Assert.False(panel.baseGridTran[1].GetChild(1).GetComponent<UIActivityVerticaltemControllercs>().complete.isEnabled);
                Assert.Equal("X100", claimable.girdTrans.GetChild(0).GetComponent<UIAwardItemController>().resItemNum.text);

                // The growth plan's icon: its board with the VIP limit and its rows; the charge feedback's: its time window.
                ChangeActivityDelegate growth = panel.typeGridTrans.GetChild(1).GetComponentInChildren<ChangeActivityDelegate>();
                growth.onClick(growth.gameObject);
                Assert.True(panel.baseboard[3].activeSelf);
                Assert.False(panel.baseboard[1].activeSelf);
                // The growth plan board shows its VIP limit of 3 with the vipshuzi-3 sprite in the
                // first digit, and its first row shows the task's progress 4 as curLv.
                Assert.Equal("vipshuzi-3", panel.growPlanVip.Find("1").GetComponent<UISprite>().spriteName);
                Assert.Equal("4", panel.baseGridTran[3].GetChild(0).GetComponent<UIActivityHorizontalItemControllercs>().curLv.text);
                ChangeActivityDelegate charge = panel.typeGridTrans.GetChild(2).GetComponentInChildren<ChangeActivityDelegate>();
                charge.onClick(charge.gameObject);
                Assert.True(panel.baseboard[0].activeSelf);
                // The charge-feedback board shows its time window appended to the ui.activity.time
                // key.
                Assert.Equal("ui.activity.time2016/12/01 00:00 - 2016/12/31 23:59", panel.activityTime.text);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>
        /// With welfare tasks only, there is one category icon and its board opens directly.
        /// </summary>
        [Fact]
        public void TheActivitiesOfOneCategoryOpenOnItsBoard()
        {
            using (Host h = Home(e => e.PlayerProfile.TaskList = new List<DTask> { Task("t2", 3, "1"), Task("t1", 1, "0") }))
            {
                ActivityPanel();
                new GameObject("Activity").AddComponent<OpenUIActivityDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIActivityController>() != null), string.Join("\n", Player.Exceptions));
                UIActivityController panel = Host.Top<UIActivityController>();
                Assert.Equal(new List<string> { "NewWalfe" }, Rows(panel.typeGridTrans));
                Assert.True(panel.baseboard[1].activeSelf);
                Assert.Equal(new List<string> { "act-2", "act-1" }, Rows(panel.baseGridTran[1]));
            }
        }

        /// <summary>
        /// Collects a claimable activity task, checking the refusal for one under way, the request,
        /// the merged award, the level-up screen and the reward popup.
        /// </summary>
        [Fact]
        public void AClaimableActivityTaskIsCollectedWithItsAwardAndAnotherIsRefused()
        {
            using (Host h = Home(Activities))
            {
                ActivityPanel();
                // Recording panels stand in for the reward and level-up screens so the test can
                // read what each was given; an empty backgroundName is set on both.
                FrameworkTests.RecordingPanel reward = Player.Asset("UICommonHuoDe").AddComponent<FrameworkTests.RecordingPanel>();
                reward.backgroundName = "";
                Player.Asset("UICombatLevelUp").AddComponent<FrameworkTests.RecordingPanel>().backgroundName = "";
                new GameObject("Activity").AddComponent<OpenUIActivityDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIActivityController>() != null));
                UIActivityController panel = Host.Top<UIActivityController>();

                // A task under way: the error, nothing sent.
                panel.baseGridTran[1].GetChild(1).GetComponentInChildren<CompleteActivityDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Dialog() == "ui.error.coollect.task"));
                Assert.Empty(h.Server.Received);
                Host.Top<ConfirmDialogue>().onConfirm();

                h.Server.Responder = m =>
                {
                    MTaskOperation t = (MTaskOperation)m;
                    // The reply marks the task state 4 with the same id the request sent, raises
                    // the level to 4, sets gold to 5100, and awards one prop-3.
                    t.Task = new DTask { Id_I = t.TaskId, RefId = "act-2", State = 4, Progress = "1" };
                    t.Award = new com.fennodex.framework.message.common.AwardWrapper
                    {
                        PlayerProfile = new DPlayerProfile { Id_I = "p1", Level = 4, CurRes = new List<long> { 5100, 300 }, TaskList = new List<DTask>(), Mark = 5 },
                        PropList = new List<DProp> { new DProp { Id_I = "pr1", RefId = "prop-3", PropNum = 1 } },
                    };
                    return t;
                };
                UIActivityVerticaltemControllercs row = panel.baseGridTran[1].GetChild(0).GetComponent<UIActivityVerticaltemControllercs>();
                row.GetComponentInChildren<CompleteActivityDelegate>().onClick(null);
                // Waits for the request, the end of loading and a recording panel on top, since
                // the reward screen opens after the reply has been applied.
                Assert.True(h.RunUntil(() => h.Sent<MTaskOperation>() != null && !UIManager.waiting.isShow && Host.Top<FrameworkTests.RecordingPanel>() != null));
                MTaskOperation sent = h.Sent<MTaskOperation>();
                Assert.Equal(MTaskOperationConstants.COLLECT, sent.OpType);
                Assert.Equal("t2", sent.TaskId);
                Assert.Equal("c1", sent.CityId);
                // The request carries the city id and bag id from the seeded home.
                Assert.Equal("bag", sent.BagId);
                // The row shows it collected, the award is merged and the gold shown; the level rose: the level-up
                // screen, then the reward popup with the task's awards.
                Assert.False(row.complete.gameObject.activeSelf);
                Assert.True(row.completeClick.activeSelf);
                Assert.Equal("prop-3", (Vars["PropList"] as List<DProp>).Find(p => p.Id_I == "pr1").RefId);
                Assert.Equal(4, (Vars["DPlayerProfile"] as DPlayerProfile).Level);
                Assert.Equal("5100", UIMainController.Instance.goldLabel.text);
                // The level-up screen's recorded value is 3, the level before the reply's 4.
                Assert.Equal(3, Array.Find(UIManager.Instance.uiAttach.GetComponentsInChildren<FrameworkTests.RecordingPanel>(true), p => p.name.StartsWith("UICombatLevelUp")).got);
                // The reward popup is last on top and gets the task's award strings.
                Assert.Equal(new[] { "r0X100", "null" }, (string[])Host.Top<FrameworkTests.RecordingPanel>().got);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>
        /// Buys the growth plan once: refused below its VIP level, refused for too few diamonds,
        /// bought, then refused as already bought.
        /// </summary>
        [Fact]
        public void TheGrowthPlanIsBoughtOnceAtItsVipLevelWithEnoughDiamonds()
        {
            using (Host h = Home(Activities))
            {
                ActivityPanel();
                new GameObject("Activity").AddComponent<OpenUIActivityDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIActivityController>() != null));
                UIActivityController panel = Host.Top<UIActivityController>();
                // The buy delegate is added under the plan board with the panel as its root, since
                // the board prefab has none.
                BuyGrowthPlanDelegate buy = LaunchScene.Child(panel.baseboard[3], "Buy").AddComponent<BuyGrowthPlanDelegate>();
                buy.rootObj = panel.gameObject;
                DPlayerProfile profile = Vars["DPlayerProfile"] as DPlayerProfile;
                // Taps buy, waits for a dialog, reads it and closes it, so the same tap can be
                // retried.
                Func<string> refused = () =>
                {
                    buy.onClick(buy.gameObject);
                    h.RunUntil(() => Host.Dialog() != null);
                    string text = Host.Dialog();
                    Host.Top<ConfirmDialogue>().onConfirm();
                    return text;
                };

                // Below the plan's VIP level 3, then short of its 1000 diamonds: each its error, nothing sent.
                profile.VipLevel = 2;
                Assert.Equal("ui.vipLevel.less.than.limit", refused());
                profile.VipLevel = 3;
                // At VIP 3 the 300 seeded diamonds fall short of the plan's 1000.
                Assert.Equal("ui.money.not.enough.growthplan", refused());
                Assert.Empty(h.Server.Received);

                // 1200 diamonds cover the plan; the reply's 200 is 1200 minus the 1000 price.
                profile.CurRes[1] = 1200;
                h.Server.Responder = m =>
                {
                    ((MActivityOperation)m).ResPlayerProfile = new DPlayerProfile { Id_I = "p1", Level = 3, VipLevel = 3, BuyGrowhPlan = true, CurRes = new List<long> { 5000, 200 }, TaskList = profile.TaskList, Mark = 5 };
                    return m;
                };
                buy.onClick(buy.gameObject);
                Assert.True(h.RunUntil(() => h.Sent<MActivityOperation>() != null && !UIManager.waiting.isShow));
                Assert.Equal(MActivityOperationConstants.GROWTH_PLAN, h.Sent<MActivityOperation>().OpType);
                Assert.Equal("p1", h.Sent<MActivityOperation>().PlayerId);
                // The growth plan board stays shown after the purchase and still lists act-3.
                Assert.True(panel.baseboard[3].activeSelf);
                Assert.Equal("act-3", panel.baseGridTran[3].GetChild(0).name);
                Assert.Equal("200", UIMainController.Instance.diamondLabel.text);

                // Bought already.
                Assert.Equal("ui.plan.is.buy", refused());
                // Only the purchase reached the server; every refusal stayed local.
                Assert.Single(h.Server.Received);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>The UISignInReward prefab: the calendar and its cell (the award, the VIP mark, the box button with
        /// GainEveryDaySingInDelegate), and the award item.</summary>
        static void SignInPanel()
        {
            UIShopItemController award = Host.Prefab<UIShopItemController>("SignInAward");
            award.textureNames = new StringCollection { keys = { "gold", "diamond" }, values = { "ui-icon-jinbi", "ui-icon-zuanshi" } };
            UIEveryDaySignInItemController cell = Host.Prefab<UIEveryDaySignInItemController>("SignInCell");
            cell.itemObj = award.gameObject;
            cell.box.gameObject.AddComponent<GainEveryDaySingInDelegate>().ctrl = cell;
            UIEveryDaySignInController calendar = Host.Prefab<UIEveryDaySignInController>("UISignInReward");
            calendar.itemObj = cell.gameObject;
        }

        /// <summary>
        /// Cells are named by 0-based index: cell 1 is day 2.
        /// </summary>
        static UIEveryDaySignInItemController Cell(UIEveryDaySignInController calendar, int day)
        {
            return calendar.gridTrans.Find(day.ToString()).GetComponent<UIEveryDaySignInItemController>();
        }

        /// <summary>
        /// Opens the sign-in calendar, which first asks the server for the month's size, then signs
        /// the next day and checks the redraw.
        /// </summary>
        [Fact]
        public void TheSignInCalendarShowsTheMonthAndTheNextDayIsSignedWithItsAward()
        {
            using (Host h = Home(e =>
            {
                // The index initializer runs after the 30-element list is built, so it holds 30
                // zeros with element 0 set to 1: day 1 signed.
                e.PlayerProfile.SignInList = new List<int>(new int[30]) { [0] = 1 };
                e.PlayerProfile.SignInNum = 1;
            }))
            {
                SignInPanel();
                h.Server.Responder = m =>
                {
                    MEveryDaySignInOperation s = (MEveryDaySignInOperation)m;
                    // One responder handles both request kinds: MAX_DAY returns a 30-day month,
                    // and any other op gets the signed-in profile.
                    if (s.OpType == MEveryDaySignInOperationConstants.MAX_DAY)
                    {
                        s.MaxDay = 30;
                        s.SignInDay = 1;
                        s.SignInMonth = 12;
                        return s;
                    }
                    // The reply's profile marks days 1 and 2 signed, SignInNum 2, diamonds 310,
                    // and is also the award's profile.
                    s.PlayerProfile = new DPlayerProfile { Id_I = "p1", Level = 3, CurRes = new List<long> { 5000, 310 }, SignInList = new List<int>(new int[30]) { [0] = 1, [1] = 1 }, SignInNum = 2, HaveSignIn = 1, TaskList = new List<DTask>(), Mark = 5 };
                    s.Award = new com.fennodex.framework.message.common.AwardWrapper { PlayerProfile = s.PlayerProfile };
                    return s;
                };
                new GameObject("SignIn").AddComponent<OpenEveryDaySignInDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIEveryDaySignInController>() != null), string.Join("\n", Player.Exceptions));
                // Opening the calendar sends the MAX_DAY request first.
                Assert.Equal(MEveryDaySignInOperationConstants.MAX_DAY, h.Sent<MEveryDaySignInOperation>().OpType);
                UIEveryDaySignInController calendar = Host.Top<UIEveryDaySignInController>();
                // Thirty days: the first signed, the second (a VIP 2 double) the next to sign, the rest not yet.
                Assert.Equal(30, calendar.gridTrans.childCount);
                Assert.True(Cell(calendar, 0).haveSiginGameObj.activeSelf);
                // Cell 1, day 2, is the next to sign; its box is enabled with the VIP double mark,
                // while cell 2 is not yet signable.
                Assert.True(Cell(calendar, 1).box.isEnabled);
                Assert.True(Cell(calendar, 1).vipDouble.activeSelf);
                Assert.False(Cell(calendar, 2).box.isEnabled);
                Assert.Equal("X100", Cell(calendar, 0).itemTrans.GetChild(0).GetComponent<UIShopItemController>().resItemNum.text);
                // The last cell is labelled 30 and its award is X3000, against X100 on the first.
                Assert.Equal(new[] { "30", "X3000" }, new[] { Cell(calendar, 29).dayName.text, Cell(calendar, 29).itemTrans.GetChild(0).GetComponent<UIShopItemController>().resItemNum.text });

                GainEveryDaySingInDelegate sign = Cell(calendar, 1).box.GetComponent<GainEveryDaySingInDelegate>();
                sign.onClick(sign.gameObject);
                Assert.True(h.RunUntil(() => h.Sent<MEveryDaySignInOperation>().OpType == MEveryDaySignInOperationConstants.EVERYDAY_SIGNIN && !UIManager.waiting.isShow));
                // Cell 1 sends SignInDay 2, the 1-based day.
                Assert.Equal(2, h.Sent<MEveryDaySignInOperation>().SignInDay);
                Assert.Equal("c1", h.Sent<MEveryDaySignInOperation>().CityId);
                // Signed once, the VIP double is still to take; the diamonds shown.
                Assert.True(Cell(calendar, 1).haveSiginGameObj.activeSelf);
                // Signed once, day 2's box stays enabled because the VIP double is still to be
                // taken.
                Assert.True(Cell(calendar, 1).box.isEnabled);
                // The calendar keeps its own reference to the profile, now carrying the reply's
                // SignInNum 2.
                Assert.Equal(2, calendar.playerProfile.SignInNum);
                Assert.Equal("310", UIMainController.Instance.diamondLabel.text);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>
        /// Opens the seven-day board by the same Game.PopUI event a building pushes, checks each
        /// day's claim state, and claims day 1.
        /// </summary>
        [Fact]
        public void TheSevenDayBoardShowsEachDaysClaimAndADayIsClaimed()
        {
            // The record maps day to state: day 1 has 0 (claimable), day 2 has 1 (claimed); day 3
            // has no entry and is not claimable.
            using (Host h = Home(e => e.PlayerProfile.SevenDaySignInRecord = new Dictionary<int, int> { { 1, 0 }, { 2, 1 } }))
            {
                UIShopItemController award = Host.Prefab<UIShopItemController>("SevenDayAward");
                award.textureNames = new StringCollection();
                UIGainEverydayController board = Host.Prefab<UIGainEverydayController>("UIGainEveryday");
                board.gameItemPrefab = award.gameObject;
                // Each day anchor gets award slots 1 and 2 and a lingqu claim button with two
                // labels, where the board looks for them by path.
                for (int day = 1; day <= 7; day++)
                {
                    GameObject anchor = LaunchScene.Child(board.gameObject, day.ToString());
                    LaunchScene.Child(anchor, "1");
                    LaunchScene.Child(anchor, "2");
                    GameObject claim = LaunchScene.Child(anchor, "lingqu");
                    claim.AddComponent<UIButton>();
                    claim.AddComponent<GainSevenDaySingInDelegate>();
                    LaunchScene.Child(claim, "Label1");
                    LaunchScene.Child(claim, "Label2");
                }
                // The event the "activity-QD" building of the activity plaza pushes (nothing in the code loads the
                // plaza's "Activity" bundle, so the building itself is not placed).
                FennoDex.Event.GameEvent open = FennoDex.Util.LuaUtil.createGameEvent("Game.PopUI");
                // The event's parameters name the UI and its bundle.
                open.Param.Add("uiName", "UIGainEveryday");
                open.Param.Add("bundleName", "Home");
                // The event is pushed from HomeRoot, the home scene's root.
                FennoDex.Event.EventManager.Instance.pushEvent(open, Vars["HomeRoot"] as GameObject);
                Assert.True(h.RunUntil(() => Host.Top<UIGainEverydayController>() != null), string.Join("\n", Player.Exceptions));
                board = Host.Top<UIGainEverydayController>();
                Func<int, UIButton> claimOf = day => board.transform.Find(day + "/lingqu").GetComponent<UIButton>();
                Assert.True(claimOf(1).isEnabled);
                Assert.False(claimOf(2).isEnabled);
                // The claimed day 2 shows Label2.
                Assert.True(board.transform.Find("2/lingqu/Label2").gameObject.activeSelf);
                Assert.False(claimOf(3).isEnabled);
                // Day 3's first award slot holds an item named r0X300.
                Assert.Equal("r0X300", board.transform.Find("3/1").GetChild(0).name);

                h.Server.Responder = m =>
                {
                    MEveryDaySignInOperation s = (MEveryDaySignInOperation)m;
                    // The reply's award carries a bag hero h9 and gold 5100.
                    s.Award = new com.fennodex.framework.message.common.AwardWrapper
                    {
                        PlayerProfile = new DPlayerProfile { Id_I = "p1", Level = 3, CurRes = new List<long> { 5100, 301 }, TaskList = new List<DTask>(), Mark = 5 },
                        BagHeroList = new List<DHero> { new DHero { Id_I = "h9", RefId = "hero-1" } },
                    };
                    return s;
                };
                GameObject first = claimOf(1).gameObject;
                first.GetComponent<GainSevenDaySingInDelegate>().onClick(first);
                // Checked before the loop runs: the claim button is disabled at once on tap.
                Assert.False(claimOf(1).isEnabled);
                Assert.True(h.RunUntil(() => h.Sent<MEveryDaySignInOperation>() != null && !UIManager.waiting.isShow));
                Assert.Equal(MEveryDaySignInOperationConstants.SEVENDAY_SIGNIN, h.Sent<MEveryDaySignInOperation>().OpType);
                // The request carries the 1-based day, 1.
                Assert.Equal(1, h.Sent<MEveryDaySignInOperation>().SignInDay);
                // The bag hero from the reply is merged into HeroBagList.
                Assert.Equal("h9", (Vars["HeroBagList"] as List<DHero>)[0].Id_I);
                Assert.Equal("5100", UIMainController.Instance.goldLabel.text);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>
        /// Adds bag room and checks the request and the applied bag and profile.
        /// </summary>
        [Fact]
        public void AddingBagRoomSendsTheRequestAndAppliesTheBagAndProfile()
        {
            using (Host h = Home())
            {
                h.Server.Responder = m =>
                {
                    MBagOperation b = (MBagOperation)m;
                    // The reply's bag carries NewBag 1 and the profile 250 diamonds.
                    b.ResBag = new DBag { Id_I = "bag", NewBag = 1, Mark = 5 };
                    b.PlayerProfile = new DPlayerProfile { Id_I = "p1", Level = 3, CurRes = new List<long> { 5000, 250 }, TaskList = new List<DTask>(), Mark = 5 };
                    return b;
                };
                AddBagNumDelegate add = new GameObject("AddBagNum").AddComponent<AddBagNumDelegate>();
                add.onClick(add.gameObject);
                Assert.True(h.RunUntil(() => h.Sent<MBagOperation>() != null && !UIManager.waiting.isShow));
                MBagOperation sent = h.Sent<MBagOperation>();
                Assert.Equal(MBagOperationConstants.ADD_BAG_NUM, sent.OpType);
                Assert.Equal("bag", sent.BagId);
                // The bag ref id comes from the delegate itself, since the test sets no bag ref.
                Assert.Equal("ibag-equip", sent.BagRefId);
                Assert.Equal(1, (Vars["DBag"] as DBag).NewBag);
                Assert.Equal("250", UIMainController.Instance.diamondLabel.text);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>
        /// Collects a reward containing a hero, which opens the chip compound for the bag heroes,
        /// and one without, which just closes the popup.
        /// </summary>
        [Fact]
        public void CollectingARewardOfHeroesOpensTheirChipCompoundAndOtherwiseClosesThePopup()
        {
            using (Host h = Home(e =>
            {
                // DheroList maps hero-1 to bag hero h5, which the compound panel must get.
                e.BagProfile = new DBag { Id_I = "bag", DheroList = new Dictionary<string, string> { { "hero-1", "h5" } }, HeroList = new Dictionary<string, string>() };
                e.HeroBagList = new List<DHero> { new DHero { Id_I = "h5", RefId = "hero-1" } };
            }))
            {
                UIAwardItemController award = Host.Prefab<UIAwardItemController>("AwardRow");
                award.textureNames = new StringCollection { keys = { "gold" }, values = { "icon-gold" } };
                for (int i = 1; i <= 5; i++) LaunchScene.Child(award.starsTrans.gameObject, i.ToString());
                UICommonHuoDe1Controller popup = Host.Prefab<UICommonHuoDe1Controller>("UICommonHuoDe");
                popup.itemObj = award.gameObject;
                // The Collect button's delegate is bound to the popup.
                LaunchScene.Child(popup.gameObject, "Collect").AddComponent<CollectAwardDelegate>().ctrl = popup;
                // The chip compound screen is a recording panel, so the test reads what it was
                // given.
                Player.Asset("UIHeroChipCompound").AddComponent<FrameworkTests.RecordingPanel>().backgroundName = "";
                HeroTests.RoleRoot();
                Player.Asset("firework").AddComponent<fireworkEffectController>();

                // The award strings mix a hero and a resource; the hero is what opens the chip
                // compound.
                FennoDex.Util.LuaUtil.collectAward(new[] { "hero-1X1", "r0X100" });
                Assert.True(h.RunUntil(() => Host.Top<UICommonHuoDe1Controller>() != null));
                Host.Top<UICommonHuoDe1Controller>().GetComponentInChildren<CollectAwardDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<FrameworkTests.RecordingPanel>() != null));
                Assert.Equal("h5", ((List<DHero>)Host.Top<FrameworkTests.RecordingPanel>().got)[0].Id_I);
                // Pops every UI and runs the loop before the second collection, so the stale
                // screens don't satisfy the next waits.
                UIManager.Instance.popAllUI();
                h.RunUntil(() => false, 2);

                FennoDex.Util.LuaUtil.collectAward(new[] { "r0X100" });
                Assert.True(h.RunUntil(() => Host.Top<UICommonHuoDe1Controller>() != null));
                Host.Top<UICommonHuoDe1Controller>().GetComponentInChildren<CollectAwardDelegate>().onClick(null);
                // With no hero in the award, the popup closes and no UIController is left on top.
                Assert.True(h.RunUntil(() => Host.Top<UIController>() == null));
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>
        /// Activates a star slot with the hero's chips and another with stones, checking each
        /// request and each effect.
        /// </summary>
        [Fact]
        public void AStarIsActivatedWithTheHerosChipsOrWithStones()
        {
            using (Host h = HeroTests.Home(e =>
            {
                e.HeroList = new List<DHero> { HeroTests.Hero("h1", "hero-1", 5) };
                // Five chips for hero-1 and twelve prop-2 stones cover the two slots.
                e.HeroChipList = new List<DChip> { new DChip { Id_I = "c1", RefId = "hero-1", ChipNum = 5 } };
                e.PropList.Add(new DProp { Id_I = "pr2", RefId = "prop-2", PropNum = 12 });
                e.CityProfile.BagId = "bag";
            }))
            {
                // The star-up panel (as HeroTests opens it) with its slots: four chip slots and the stone slot 5di,
                // each button two levels below its slot; and the requirement popup UIBackpackDetail-5.
                HeroTests.RoleRoot();
                // Builds the star-up panel: five star anchors, four state anchors, two effect
                // prefabs, twelve attribute labels, and five effect anchors.
                UIHeroStarUpController starUp = Host.Prefab<UIHeroStarUpController>("UIHeroStarUp-1");
                starUp.avatorRole = Host.Prefab<UIHeroController>("StarUpRole").gameObject;
                for (int i = 1; i <= 5; i++) LaunchScene.Child(starUp.starRoot.gameObject, i.ToString());
                for (int i = 1; i <= 4; i++) LaunchScene.Child(starUp.starConversionRoot.gameObject, "zhuangtai" + i);
                starUp.effect = new[] { Player.Asset("chipEffect"), Player.Asset("stoneEffect") };
                starUp.battleAttribute = new UILabel[12];
                for (int i = 0; i < 12; i++) starUp.battleAttribute[i] = LaunchScene.Child(starUp.gameObject, "label" + i).AddComponent<UILabel>();
                starUp.effectAnchor = new Transform[5];
                // Only slots 1di and 5di get a button, two levels below the slot at Icon/Button,
                // which is the path the tap lambda looks up.
                foreach (string slot in new[] { "1di", "5di" })
                {
                    GameObject button = LaunchScene.Child(LaunchScene.Child(LaunchScene.Child(starUp.gameObject, slot), "Icon"), "Button");
                    button.AddComponent<OpenActivitionDelegate>().uiRoot = starUp.gameObject;
                }
                // Every effect anchor is the panel's own transform, so each effect is found by its
                // child name there.
                for (int i = 0; i < 5; i++) starUp.effectAnchor[i] = starUp.transform;
                // The requirement popup's Activate button sends the request.
                UIActivitionChipController need = Host.Prefab<UIActivitionChipController>("UIBackpackDetail-5");
                LaunchScene.Child(need.gameObject, "Activate").AddComponent<ActivitionChipDelegate>().uiRoot = need.gameObject;

                // HeroTests opens the details of hero 0; its shengxing button opens the star-up
                // panel.
                UIHeroInfoController info = HeroTests.OpenDetails(h, "0");
                GameObject shengxing = info.normalRoot.Find("shengxing").gameObject;
                shengxing.GetComponent<OpenHeroOperationDelegate>().onClick(shengxing);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroStarUpController>() != null), string.Join("\n", Player.Exceptions));
                starUp = Host.Top<UIHeroStarUpController>();
                // The reply returns hero h1 and hero-1's chips at 0.
                h.Server.Responder = m =>
                {
                    MHeroOperation o = (MHeroOperation)m;
                    o.ResHero = HeroTests.Hero("h1", "hero-1", 5);
                    o.ResHero.Mark = 1;
                    o.ResChipList = new List<DChip> { new DChip { Id_I = "c1", RefId = "hero-1", ChipNum = 0, Mark = 1 } };
                    return o;
                };
                Func<string, UIActivitionChipController> tap = slot =>
                {
                    GameObject button = starUp.transform.Find(slot + "/Icon/Button").gameObject;
                    button.GetComponent<OpenActivitionDelegate>().onClick(button);
                    Assert.True(h.RunUntil(() => Host.Top<UIActivitionChipController>() != null));
                    return Host.Top<UIActivitionChipController>();
                };

                // A chip slot: a quarter of star-1-0's 20 chips, all five owned; the chips go.
                need = tap("1di");
                Assert.Equal(new[] { "5", "5" }, new[] { need.needNumber.text, need.haveNumber.text });
                need.GetComponentInChildren<ActivitionChipDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => h.Sent<MHeroOperation>() != null && Host.Top<UIHeroStarUpController>() != null));
                Assert.Equal(new object[] { MHeroOperationConstants.HERO_STAR_UP_CHIP, "h1", "bag" }, new object[] { h.Sent<MHeroOperation>().OpType, h.Sent<MHeroOperation>().HeroId, h.Sent<MHeroOperation>().BagId });
                // No c1 chip with a count above 0 is left after the reply.
                Assert.DoesNotContain((Vars["HeroChipList"] as List<DChip>), c => c.Id_I == "c1" && c.ChipNum > 0);
                // The chip effect lands at anchor index 0 under the name "0".
                Assert.Equal("0", starUp.effectAnchor[0].Find("0").name);

                // The stone slot: ten of twelve stones.
                need = tap("5di");
                // The stone slot needs 10 of the 12 stones owned.
                Assert.Equal(new[] { "10", "12" }, new[] { need.needNumber.text, need.haveNumber.text });
                need.GetComponentInChildren<ActivitionChipDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => h.Sent<MHeroOperation>().OpType == MHeroOperationConstants.HERO_STAR_UP_STONE && Host.Top<UIHeroStarUpController>() != null));
                // The stone effect lands at anchor index 4 under the name "4".
                Assert.Equal("4", starUp.effectAnchor[4].Find("4").name);
                // Exactly two requests: one chip activation, one stone activation.
                Assert.Equal(2, h.Server.Received.Count);
                Assert.Empty(Player.Exceptions);
            }
        }

        /// <summary>
        /// Buys a building's locked bed with diamonds: one too dear gives the warning, a cheaper
        /// one is bought.
        /// </summary>
        [Fact]
        public void ABedSlotOfABuildingIsBoughtWithDiamondsAndTooFewGiveTheWarning()
        {
            using (Host h = Home(e => e.BuildingList = new List<DBuilding> { HomeTests.Building("b1", 0, "building-30", "h1") }))
            {
                // The building info panel (HomeTests') whose page is the first; each slot's locked bed holds the buy
                // button (BuyDelegate, two levels below the slot's item) and the item answers "Game.BuyField".
                UIBuildingInfoController info = HomeTests.InfoPanel();
                // The page is named 1 so the panel's page lookup finds it.
                info.pageTrans.name = "1";
                GameObject item = (GameObject)info.infoItemPrefab;
                // Each slot's locked bed holds the BuyDelegate two levels below the slot's item,
                // bound to that item, and the item answers Game.BuyField.
                LaunchScene.Child(LaunchScene.Child(item, "Bed"), "Buy").AddComponent<BuyDelegate>().uiRoot = item;
                LaunchScene.AddAction<BuyFieldAction>(item, item, "Game.BuyField");
                BuildingController b = HomeTests.City().buildingTable[0];
                // anniu1 is the button name that opens the info panel.
                b.buildedButtonCtrl.seclectButtonName = "anniu1";
                b.buildedButtonCtrl.onClick();
                info = (UIBuildingInfoController)HomeTests.Opened(h);
                // Finds bed slot n's buy button by its numbered anchor on the page.
                Func<int, GameObject> buy = slot => info.pageTrans.Find(slot.ToString()).GetChild(0).Find("Bed/Buy").gameObject;
                h.RunUntil(() => false, 2);

                // Bed 3 costs 500 diamonds: short, the warning.
                GameObject button = buy(3);
                button.GetComponent<BuyDelegate>().onClick(button);
                Assert.Equal("ui.buy.equip.no.enough.money", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                // Nothing is sent on the warning.
                Assert.Empty(h.Server.Received);

                // Bed 2 costs 50: bought.
                h.Server.Responder = m =>
                {
                    MBuildingOperation op = (MBuildingOperation)m;
                    op.ResBuilding = HomeTests.Building("b1", 0, "building-30", "h1");
                    // The reply opens beds 0 to 2 and sets diamonds to 250, that is 300 minus bed
                    // 2's 50.
                    op.ResBuilding.OpenList = new List<int> { 0, 1, 2 };
                    op.ResBuilding.Mark = 5;
                    op.ResPlayerProfile = new DPlayerProfile { Id_I = "p1", Level = 3, CurRes = new List<long> { 5000, 250 }, TaskList = new List<DTask>(), Mark = 5 };
                    return op;
                };
                button = buy(2);
                button.GetComponent<BuyDelegate>().onClick(button);
                Assert.True(h.RunUntil(() => h.Sent<MBuildingOperation>() != null && !UIManager.waiting.isShow), string.Join("\n", Player.Exceptions));
                MBuildingOperation sent = h.Sent<MBuildingOperation>();
                // The request carries bed 2, UseDiamond true, the building b1 and the city c1.
                Assert.Equal(new object[] { MBuildingOperationConstants.UPDATEINFO, 2, true, "b1", "c1" }, new object[] { sent.OpType, sent.BedId, sent.UseDiamond, sent.BuildingId, sent.CityId });
                // The reply's open list replaces the stored building's list.
                Assert.Equal(new List<int> { 0, 1, 2 }, (Vars["BuildingList"] as List<DBuilding>)[0].OpenList);
                Assert.Equal("250", UIMainController.Instance.diamondLabel.text);
                Assert.Empty(Player.Exceptions);
            }
        }
    }
}
