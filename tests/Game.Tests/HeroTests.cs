/*
 * Drives the hero jobs end to end inside a test host, through the same UI delegates a player would
 * click. Each fact seeds the player's state at Home, registers the panel prefabs the job will
 * open, clicks the delegates, and lets the host run frames until the expected panel or dialog is
 * on top. Where a job talks to the server, h.Server.Responder fills in the reply on the outgoing
 * message, and h.Sent reads the request back so its fields can be checked next to the stored
 * variables and labels the reply updated. The shared state is the application's Variables
 * dictionary, reached through Vars, which the delegates both read and write. Every fact ends by
 * asserting that the player logged no exceptions, with Errors() as the failure message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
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
    /// <summary>The hero jobs: summon, details, skills, star-up, break-through, devour, chips, smelt, rebirth, placement.</summary>
    public class HeroTests
    {
        /// <summary>
        /// The timed tavern: it shows the diamond and voucher counts, and picking a timed draw
        /// sends an ADJUST_STATE request for that activity before the draw panel opens with the
        /// draw's own prices, animation and soul box entrance.
        /// </summary>
        [Fact]
        public void TavernOpensTheTimedDrawsAndAChosenDrawAsksTheServer()
        {
            // Home() seeds prop pr1 with PropNum 2, and that is the voucher count the tavern shows
            // in liQuan1 below.
            using (Host h = Home())
            {
                // The draw panel's prefab has to be registered before any delegate opens it; this
                // local is replaced once the real panel is on top.
                UIPubHeroExtractionController extraction = Extraction();
                // With isTime true the grid lists the timed draws. The expected child order and
                // the texture of item 1 are what the tavern builds from the activity data seeded
                // at Home.
                UIPubHeroSummonController summon = Tavern(h, true);
                Assert.Equal("20", summon.diamond.text);
                Assert.Equal("2", summon.liQuan1.text);
                Assert.Equal(new[] { "3", "1", "2" }, Names(summon.gridAnchor));
                Assert.Equal("jiuguan2", summon.gridAnchor.Find("1").GetComponent<UIPubHeroSummonItemController>().texture.mainTexture.name);

                // The reply only sets the activity's state. The draw panel opens after this reply
                // is handled, so RunUntil waits for it rather than checking at once.
                h.Server.Responder = m => { ((MTimeRecruitOperation)m).TimeRecruit = new DTimeRecruit { State = 1 }; return m; };
                summon.gridAnchor.Find("1").GetComponentInChildren<K0.PubHeroSummonInDelegate>().onClick(null);
                // Errors() is the assert message, so a wait that runs out reports every exception
                // the player logged along the way.
                Assert.True(h.RunUntil(() => Host.Top<UIPubHeroExtractionController>() != null), Errors());
                // h.Sent returns the last request of that type the server received: here the state
                // change for activity-1 with AcType 1.
                MTimeRecruitOperation sent = h.Sent<MTimeRecruitOperation>();
                Assert.Equal(MTimeRecruitOperationConstants.ADJUST_STATE, sent.OpType);
                Assert.Equal("activity-1", sent.TimeRecruitName);
                Assert.Equal(1, sent.AcType);
                extraction = Host.Top<UIPubHeroExtractionController>();
                Assert.Equal("1", extraction.itemCtrl.name);
                // One draw costs 50 and ten cost 300 on this timed panel, and the voucher label
                // shows 1 for this draw.
                Assert.Equal("50", extraction.drawOncePrice.text);
                Assert.Equal("300", extraction.drawTenPrice.text);
                Assert.Equal("1", extraction.lijuan.text);
                Assert.Equal("idle", extraction.baseAnimation);
                Assert.True(extraction.soulBox.activeSelf);

                // Opening the draw panel again through the plain summon delegate puts a new panel
                // on top, so the wait asks for an instance other than the timed one.
                new GameObject().AddComponent<SummonOneHeroDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIPubHeroExtractionController>() != extraction && Host.Top<UIPubHeroExtractionController>() != null));
                // Unity's overloaded == reports destroyed objects as null, so this holds only when
                // both the timed draw panel and the tavern were destroyed as the new panel opened.
                Assert.True(extraction == null && summon == null);
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// One summon: confirm, send SUMMON_HERO, store the hero in the bag and take the reply's
        /// profile, then play the reveal through animation events and close it with Gain.
        /// </summary>
        [Fact]
        public void SummonOneConfirmsAsksTheServerStoresTheHeroAndRevealsIt()
        {
            // CurRes holds gold at index 0 and diamonds at index 1, as the diamond label checks in
            // this file show; 60 diamonds lets a single draw through.
            using (Host h = Home(e => e.PlayerProfile.CurRes = new List<long> { 100, 60 }))
            {
                Extraction();
                new GameObject().AddComponent<SummonOneHeroDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIPubHeroExtractionController>() != null), Errors());
                UIPubHeroExtractionController panel = Host.Top<UIPubHeroExtractionController>();
                SummonHeroDelegate one = panel.GetComponentInChildren<SummonHeroDelegate>();

                // The reply carries the new hero and a profile with 10 diamonds. The client stores
                // that profile as it comes, which is why the stored diamonds and the main label
                // both read 10 afterwards.
                h.Server.Responder = m =>
                {
                    MHotelOperation o = (MHotelOperation)m;
                    o.ResHero = new DHero { Id_I = "h2", RefId = "hero-2" };
                    o.ResPlayerProfile = Reply(100, 10);
                    return m;
                };
                // The click is given the button's own game object; nothing is sent until the
                // confirmation dialog is accepted.
                one.onClick(one.summonOneButton.gameObject);
                Assert.True(h.RunUntil(() => Host.Top<ConfirmDialogue>() != null));
                // Host.Dialog() gives the text key of the dialog on top, or null while none is
                // shown, which the waits on it rely on.
                Assert.Equal("ui.confirm.name.summonOneHero", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                // summonHero is set when the reply has been handled, so it marks the request as
                // complete.
                Assert.True(h.RunUntil(() => one.summonHero != null), Errors());
                MHotelOperation sent = h.Sent<MHotelOperation>();
                Assert.Equal(MHotelOperationConstants.SUMMON_HERO, sent.OpType);
                Assert.Equal("c1", sent.CityId);
                // The one-draw button is disabled from the reply until Gain closes the reveal,
                // where the end of this fact sees it enabled again.
                Assert.False(one.summonOneButton.isEnabled);
                Assert.Equal(10, Profile().CurRes[1]);
                Assert.Contains(Vars["HeroBagList"] as List<DHero>, x => x.Id_I == "h2");
                Assert.Equal("10", UIMainController.Instance.diamondLabel.text);

                // RunUntil with a condition that never holds just lets the given number of frames
                // pass, here so the panel has switched to its draw animation.
                h.RunUntil(() => false, 3);
                Assert.Equal("chouqu", panel.baseAnimation);
                // The animation events are raised by hand on the avatar's listener: heroAppear
                // places one hero under roleAnchor, and kuang, two frames later, has the
                // single-card reveal shown.
                panel.avatorObj.GetComponent<AnimationEventListener>().handleAnimationEvent("heroAppear");
                Assert.Equal(1, one.roleAnchor.childCount);
                panel.avatorObj.GetComponent<AnimationEventListener>().handleAnimationEvent("kuang");
                h.RunUntil(() => false, 2);
                Assert.True(one.summonOne.activeSelf);
                // The card's name label holds the localisation key built from the hero's RefId,
                // hero-2.
                Assert.Equal("ui.hero.name.hero-2", one.summonOne.GetComponentInChildren<UIPubHeroExtractionItemController>().name.text);

                // Gain hides the single card and enables the one-draw button again.
                panel.transform.Find("Gain").GetComponent<GainHeroDelegate>().onClick(null);
                h.RunUntil(() => false, 2);
                Assert.False(one.summonOne.activeSelf);
                Assert.True(one.summonOneButton.isEnabled);
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// Ten summons: a short purse raises the buy dialog with nothing sent; with enough diamonds
        /// the reply's ten heroes are revealed, but only TrueHeroList reaches the bag. The plain
        /// ten-draw button then sends at once.
        /// </summary>
        [Fact]
        public void SummonTenRevealsTenCardsAndWithTooFewDiamondsRaisesBuyField()
        {
            using (Host h = Home(e => e.PlayerProfile.CurRes = new List<long> { 100, 200 }))
            {
                Extraction();
                new GameObject().AddComponent<SummonOneHeroDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIPubHeroExtractionController>() != null));
                UIPubHeroExtractionController panel = Host.Top<UIPubHeroExtractionController>();
                SummonHeroDelegate summon = panel.GetComponentInChildren<SummonHeroDelegate>();
                // 200 diamonds is refused here and 500 is accepted below, so the ten-draw cost
                // lies between them. The refusal comes before any request exists, as the empty
                // Received list shows.
                summon.onClick(summon.summonTenButton.gameObject);
                Assert.Equal("ui.buy.equip.no.enough.money", Host.Dialog());
                Assert.Empty(h.Server.Received);
                Host.Top<ConfirmDialogue>().onConfirm();

                Profile().CurRes[1] = 500;
                List<DHero> ten = new List<DHero>();
                // Ten heroes t0 to t9, alternating between hero-1 and hero-2 by i % 2.
                for (int i = 0; i < 10; i++) ten.Add(new DHero { Id_I = "t" + i, RefId = "hero-" + (1 + i % 2) });
                // TrueHeroList holds the first three. The bag count of 3 below shows that the bag
                // takes this list, not the ten the reveal shows.
                h.Server.Responder = m => { ((MHotelOperation)m).ResTenHeroList = ten; ((MHotelOperation)m).TrueHeroList = ten.GetRange(0, 3); return m; };
                summon.onClick(summon.summonTenButton.gameObject);
                Confirm(h);
                // summonHeroList is set when the ten-draw reply is handled, marking the request as
                // complete.
                Assert.True(h.RunUntil(() => summon.summonHeroList != null), Errors());
                Assert.Equal(MHotelOperationConstants.SUMMON_TEN_HERO, h.Sent<MHotelOperation>().OpType);
                Assert.Equal(3, (Vars["HeroBagList"] as List<DHero>).Count);
                // kuang starts the ten-card reveal; queding becomes active once the reveal has
                // finished.
                panel.avatorObj.GetComponent<AnimationEventListener>().handleAnimationEvent("kuang");
                Assert.True(h.RunUntil(() => summon.queding.gameObject.activeSelf));
                Assert.True(summon.summonTen.activeSelf);
                // At the end of the reveal the slot named 10 holds one card; GainTen empties it
                // and hides the ten-card view.
                Assert.Equal(1, summon.summonTen.transform.Find("10").childCount);

                panel.transform.Find("GainTen").GetComponent<GainHeroListDelegate>().onClick(null);
                h.RunUntil(() => false, 2);
                Assert.Equal(0, summon.summonTen.transform.Find("10").childCount);
                Assert.False(summon.summonTen.activeSelf);

                // The plain ten-draw button asks at once, with no confirm and no reveal.
                Profile().CurRes[1] = 100;
                // The SummonTenHeroDelegate child is the plain ten-draw button wired up in
                // Extraction().
                SummonTenHeroDelegate plain = panel.GetComponentInChildren<SummonTenHeroDelegate>();
                plain.onClick(null);
                // Closed returns the refusal text and dismisses it; 100 diamonds is too few and
                // 400 is enough below.
                Assert.Equal("ui.buy.equip.no.enough.money", Closed(h));
                Profile().CurRes[1] = 400;
                h.Server.Responder = m => { ((MHotelOperation)m).ResPlayerProfile = Reply(100, 100); return m; };
                plain.onClick(null);
                // This path has no reveal, so the finished request is seen through the main
                // diamond label taking the reply's 100.
                Assert.True(h.RunUntil(() => UIMainController.Instance.diamondLabel.text == "100"), Errors());
                Assert.Equal(MHotelOperationConstants.SUMMON_TEN_HERO, h.Sent<MHotelOperation>().OpType);
                Assert.Equal("c1", h.Sent<MHotelOperation>().CityId);
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// A voucher draw whose reply carries chips: the chips are stored, the bag stays empty, and
        /// Gain asks for the hero-to-chips confirmation.
        /// </summary>
        [Fact]
        public void VoucherDrawOfAnOwnedHeroGivesChips()
        {
            using (Host h = Home())
            {
                Extraction();
                // With isTime false the grid lists the fixed draws. Item 5 is the voucher draw,
                // and opening it sends no request.
                UIPubHeroSummonController tavern = Tavern(h, false);
                tavern.gridAnchor.Find("5").GetComponentInChildren<K0.PubHeroSummonInDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIPubHeroExtractionController>() != null), Errors());
                Assert.Empty(h.Server.Received);
                UIPubHeroExtractionController panel = Host.Top<UIPubHeroExtractionController>();
                SummonHeroDelegate summon = panel.GetComponentInChildren<SummonHeroDelegate>();
                h.Server.Responder = m =>
                {
                    ((MHotelOperation)m).ResHero = new DHero { Id_I = "h9", RefId = "hero-1" };
                    ((MHotelOperation)m).HeroChipList = new List<DChip> { new DChip { Id_I = "c1", RefId = "hero-1", ChipNum = 10 } };
                    return m;
                };
                // summonSpecButton is the voucher button named lijuan in Extraction(), and the
                // draw uses prop pr1 seeded by Home().
                summon.onClick(summon.summonSpecButton.gameObject);
                Confirm(h);
                // isChip turns true once a reply with HeroChipList has been handled.
                Assert.True(h.RunUntil(() => summon.isChip), Errors());
                MHotelOperation sent = h.Sent<MHotelOperation>();
                Assert.Equal(MHotelOperationConstants.GIFT_CERTIFICATE, sent.OpType);
                // Job matches the grid item 5 that was clicked, and PropId names the voucher prop.
                Assert.Equal(5, sent.Job);
                Assert.Equal("pr1", sent.PropId);
                // The stored chip count is the reply's 10, and no hero is added to the bag.
                Assert.Equal(10, (Vars["HeroChipList"] as List<DChip>)[0].ChipNum);
                Assert.Empty(Vars["HeroBagList"] as List<DHero>);

                panel.transform.Find("Gain").GetComponent<GainHeroDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<ConfirmDialogue>() != null));
                // For a chip result Gain raises the HeroToChips confirmation, served by the
                // SummonHeroToChipsConfirmAction registered in Extraction().
                Assert.Equal("ui.confirm.name.HeroToChips", Host.Dialog());
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// After a chip draw, a plain single summon has to clear isChip and store its hero, so its
        /// result is not handled as chips.
        /// </summary>
        [Fact]
        public void ASingleSummonAfterAChipDrawStoresTheSummonedHero()
        {
            using (Host h = Home(e => e.PlayerProfile.CurRes = new List<long> { 100, 60 }))
            {
                Extraction();
                UIPubHeroSummonController tavern = Tavern(h, false);
                tavern.gridAnchor.Find("5").GetComponentInChildren<K0.PubHeroSummonInDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIPubHeroExtractionController>() != null), Errors());
                UIPubHeroExtractionController panel = Host.Top<UIPubHeroExtractionController>();
                SummonHeroDelegate summon = panel.GetComponentInChildren<SummonHeroDelegate>();
                h.Server.Responder = m =>
                {
                    ((MHotelOperation)m).ResHero = new DHero { Id_I = "h9", RefId = "hero-1" };
                    ((MHotelOperation)m).HeroChipList = new List<DChip> { new DChip { Id_I = "c1", RefId = "hero-1", ChipNum = 10 } };
                    return m;
                };
                summon.onClick(summon.summonSpecButton.gameObject);
                Confirm(h);
                Assert.True(h.RunUntil(() => summon.isChip), Errors());
                // Gain and its confirmation close the chip result before the next draw.
                panel.transform.Find("Gain").GetComponent<GainHeroDelegate>().onClick(null);
                Confirm(h);

                h.Server.Responder = m =>
                {
                    ((MHotelOperation)m).ResHero = new DHero { Id_I = "h2", RefId = "hero-2" };
                    ((MHotelOperation)m).ResPlayerProfile = Reply(100, 10);
                    return m;
                };
                summon.onClick(summon.summonOneButton.gameObject);
                Confirm(h);
                // The wait checks the id as well, because summonHero still holds h9 from the chip
                // draw until the new reply is handled.
                Assert.True(h.RunUntil(() => summon.summonHero != null && summon.summonHero.Id_I == "h2"), Errors());
                Assert.False(summon.isChip);
                Assert.Contains(Vars["HeroBagList"] as List<DHero>, x => x.Id_I == "h2");
            }
        }

        /// <summary>
        /// The preview asks the server for the pool with PREVIEW_HEROLIST and lays it out in
        /// quality bars, each with a grid of cells, the first bar sitting 240 units below the
        /// panel's anchor.
        /// </summary>
        [Fact]
        public void PreviewShowsThePoolInBarsByQuality()
        {
            // The bag profile names hero-1 as owned by DheroList and has an empty HeroList.
            using (Host h = Home(e => { e.BagProfile.DheroList = new Dictionary<string, string> { { "hero-1", "h1" } }; e.BagProfile.HeroList = new Dictionary<string, string>(); }))
            {
                UIPubHeroSummonPreviewController preview = Host.Prefab<UIPubHeroSummonPreviewController>("UIPubHeroSummonPreview");
                UIPubHeroSummonPreviewItemBarController bar = Host.Prefab<UIPubHeroSummonPreviewItemBarController>("PreviewBar");
                UIPubHeroSummonPreviewItemController cell = Host.Prefab<UIPubHeroSummonPreviewItemController>("PreviewCell");
                // Each cell needs children named NullWidget and pinzhikuang, which the preview
                // turns on or off per cell.
                LaunchScene.Child(cell.gameObject, "NullWidget");
                LaunchScene.Child(cell.gameObject, "pinzhikuang");
                bar.itemPrefab = cell.gameObject;
                preview.hengTiaoObj = bar.gameObject;
                // The click delegate's object is named UIPubHeroExtraction, and its uiRoot is that
                // same object.
                HeroSummonPreviewDelegate click = new GameObject("UIPubHeroExtraction").AddComponent<HeroSummonPreviewDelegate>();
                click.uiRoot = click.gameObject;
                h.Server.Responder = m => { ((MHotelOperation)m).PreviewHeroList = new List<string> { "hero-1", "hero-2" }; return m; };

                click.onClick(click.gameObject);
                Assert.True(h.RunUntil(() => Host.Top<UIPubHeroSummonPreviewController>() != null), Errors());
                Assert.Equal(MHotelOperationConstants.PREVIEW_HEROLIST, h.Sent<MHotelOperation>().OpType);
                preview = Host.Top<UIPubHeroSummonPreviewController>();
                // anchor1 holds the bar named 1, whose grid has five cells; its label key shows
                // quality 3.
                Transform purple = preview.anchor1.Find("1/grid");
                Assert.Equal("ui.preview.quality.3", preview.anchor1.GetComponentInChildren<UIPubHeroSummonPreviewItemBarController>().text.text);
                Assert.Equal(5, purple.childCount);
                Assert.Equal("pinzhik3", purple.Find("0").GetComponent<UIPubHeroSummonPreviewItemController>().quilatyKuang.spriteName);
                // Cell 0 shows its quality frame while cell 1 shows its NullWidget.
                Assert.True(purple.Find("0/pinzhikuang").gameObject.activeSelf);
                Assert.True(purple.Find("1/NullWidget").gameObject.activeSelf);
                // The bar in anchor2 shows the hero-1 job corner sprite on its first cell.
                Assert.Equal("zhanshi1", preview.anchor2.Find("2/grid/0").GetComponent<UIPubHeroSummonPreviewItemController>().quilatyJiao.spriteName);
                Assert.Equal(preview.anchor.localPosition.y - 240, preview.anchor1.localPosition.y);
                // Building the preview leaves five specs in HeroSpecGreenList.
                Assert.Equal(5, (Vars["HeroSpecGreenList"] as List<com.model.bean.game.spec.IHero>).Count);
                h.RunUntil(() => false, 3);
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// The soul box: it is gated by VIP level, priced in diamonds, its buy button is enabled
        /// only after a box is chosen, and it opens through an animation whose over event shows the
        /// award.
        /// </summary>
        [Fact]
        public void SoulBoxAsksForVipThenOpensTheChosenBoxAndMergesTheAward()
        {
            // Three heroes fill the soul box, and s1 and s3 share hero-1.
            using (Host h = Home(e => e.PlayerProfile.SoulBoxHeroList = new List<DHero> { Hero("s1", "hero-1", 1), Hero("s2", "hero-2", 1), Hero("s3", "hero-1", 1) }))
            {
                UISoulBoxManagerController manager = Host.Prefab<UISoulBoxManagerController>("UIPubHeroHunXia");
                SoulBoxController box = Host.Prefab<SoulBoxController>("SoulBox");
                box.animator = box.gameObject.AddComponent<Animator>();
                box.gameObject.AddComponent<AnimationEventListener>();
                manager.boxItem = box.gameObject;
                UISoulBoxHeadItemController head = Host.Prefab<UISoulBoxHeadItemController>("SoulBoxHead");
                // Each head has an Info child whose delegate opens that head's hero in the details
                // panel.
                LaunchScene.Child(head.gameObject, "Info").AddComponent<HeroInfoForSoulBoxHeroDelegate>().itemCtrl = head;
                manager.headItem = head.gameObject;
                // Details() registers the hero details panel that the heads open.
                Details();
                // Three boxes and three heads are named 1 to 3 to match the slots; each pass also
                // adds a Select child carrying SelectSoulBoxDelegate on the manager.
                for (int i = 1; i <= 3; i++)
                {
                    LaunchScene.Child(manager.boxtrans.gameObject, i.ToString());
                    LaunchScene.Child(manager.headtrans.gameObject, i.ToString());
                    LaunchScene.Child(manager.gameObject, "Select").AddComponent<SelectSoulBoxDelegate>().uiRoot = manager.gameObject;
                }
                RoleRoot();
                Host.Prefab<UISummonSoulBoxController>("UIPubHeroHunXia-1").boxItem = box.gameObject;
                UICommonHuoDe2Controller award = Host.Prefab<UICommonHuoDe2Controller>("UICommonHuoDe-2");
                UIAwardItemController item = Host.Prefab<UIAwardItemController>("AwardItem");
                // StringCollection pairs keys with values, mapping the award type gold to the
                // texture name the award item shows.
                item.textureNames = new StringCollection { keys = { "gold" }, values = { "icon-gold" } };
                award.itemObj = item.gameObject;

                new GameObject().AddComponent<OpenUISouBoxManagerDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                // At the VIP level seeded at Home the manager does not open; the dialog names the
                // level that shows the box and the one that opens it.
                Assert.Equal("Seen from VIP 1, opened from VIP 2.", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();

                (Vars["DVip"] as DVip).VipLevel = 2;
                // At VIP 2 with 40 diamonds the manager opens; the price reads 30 but the buy
                // button stays disabled until a box is chosen.
                Profile().CurRes[1] = 40;
                new GameObject().AddComponent<OpenUISouBoxManagerDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UISoulBoxManagerController>() != null), Errors());
                manager = Host.Top<UISoulBoxManagerController>();
                Assert.Equal("30", manager.price.text);
                Assert.False(manager.priceButton.isEnabled);
                Assert.Equal("ui.hero.name.hero-2", manager.headtrans.Find("2").GetComponentInChildren<UISoulBoxHeadItemController>().heroName.text);
                // The head in slot 2 opens the details of s2 with noOperation true, so the panel
                // only shows the hero.
                manager.headtrans.Find("2").GetComponentInChildren<HeroInfoForSoulBoxHeroDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroInfoController>() != null), Errors());
                Assert.Equal("s2", Host.Top<UIHeroInfoController>().heroData.Id_I);
                Assert.True(Host.Top<UIHeroInfoController>().noOperation);
                // popUI removes the details panel so the manager is on top again.
                UIManager.Instance.popUI();
                // The clicked object is named 2, and selectSoulhero becomes hero-2, the RefId of
                // the hero in slot 2; the buy button is then enabled.
                manager.GetComponentInChildren<SelectSoulBoxDelegate>().onClick(new GameObject("2"));
                Assert.Equal("hero-2", Vars["selectSoulhero"]);
                Assert.True(manager.priceButton.isEnabled);

                h.Server.Responder = m =>
                {
                    MHotelOperation o = (MHotelOperation)m;
                    // The award holds five hero-2 chips, and the stored chip list takes that count
                    // as given.
                    o.Award = new com.fennodex.framework.message.common.AwardWrapper { HeroChipList = new List<DChip> { new DChip { Id_I = "c2", RefId = "hero-2", ChipNum = 5 } } };
                    // The award panel's count label shows the X100 part of this award id.
                    o.AwardIdList = new List<string> { "r0X100" };
                    return m;
                };
                // This delegate sends the SOUL_BOX request with the chosen hero and city, and
                // opens the box animation panel.
                new GameObject().AddComponent<OpenUISummonSouBoxDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UISummonSoulBoxController>() != null), Errors());
                // The award panel opens only after the over animation event, raised here by hand.
                Host.Top<UISummonSoulBoxController>().GetComponentInChildren<AnimationEventListener>().handleAnimationEvent("over");
                Assert.True(h.RunUntil(() => Host.Top<UICommonHuoDe2Controller>() != null), Errors());
                MHotelOperation sent = h.Sent<MHotelOperation>();
                Assert.Equal(MHotelOperationConstants.SOUL_BOX, sent.OpType);
                Assert.Equal("hero-2", sent.SoulBoxSelectHero);
                Assert.Equal("c1", sent.CityId);
                Assert.Equal(5, (Vars["HeroChipList"] as List<DChip>)[0].ChipNum);
                Assert.Equal("X100", Host.Top<UICommonHuoDe2Controller>().oneTrans.GetComponentInChildren<UIAwardItemController>().resItemNum.text);
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// The hero list sorts the main list, narrows it by job toggle, and switches to the bag
        /// heroes with the bag toggle.
        /// </summary>
        [Fact]
        public void HeroListSortsByQualityAndFiltersByJobAndBag()
        {
            using (Host h = Home(e =>
            {
                // Hero() gives each hero HomeId b1 and no dungeon, so all three are in the main
                // list while b1 is in the bag list.
                e.HeroList = new List<DHero> { Hero("h1", "hero-1", 5), Hero("h2", "hero-2", 3), Hero("h3", "hero-1", 9) };
                e.HeroBagList = new List<DHero> { Hero("b1", "hero-2", 1) };
                // NewHero is copied into the ui-hero-mark preference when the list opens.
                e.BagProfile.NewHero = 4;
            }))
            {
                HeroListPanel();
                // The rebirth pick delegate opens the list with click type RebirthHeroList.
                new GameObject().AddComponent<OpenRebirthHeroListDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroListController>() != null), Errors());
                UIHeroListController list = Host.Top<UIHeroListController>();
                Assert.Equal("RebirthHeroList", Vars["heroList_click_type"]);
                Assert.Equal(4, PlayerPrefs.GetInt("ui-hero-mark"));
                // h2 comes first, then the two hero-1 heroes with the level 9 one ahead of the
                // level 5 one; heroNum counts all three.
                Assert.Equal(new[] { "h2", "h3", "h1" }, list.showList.ConvertAll(x => x.Id_I).ToArray());
                Assert.Equal("3", list.heroNum.text);
                UIHeroCommonListItemController row = list.gridTrans.Find("1").GetComponent<UIHeroCommonListItemController>();
                // Row 1 is h3: level 9, the hero-1 job sprite and quality frame, and 188 as its
                // first battle property.
                Assert.Equal(new[] { "9", "zhanshi1", "pinzhik2" }, new[] { row.level.text, row.jobSprite.spriteName, row.quality.spriteName });
                Assert.Equal("188", row.battlePropretyLabels[0].text);

                // With job toggle 0 all three heroes showed; switching to toggle 1 and pressing
                // Filter keeps only the hero-1 heroes, and the grid rebuilds to two rows.
                list.jobToggles[0].value = false;
                list.jobToggles[1].value = true;
                list.GetComponentInChildren<HeroListToggleDelegate>().onClick(null);
                Assert.Equal(new[] { "h3", "h1" }, list.showList.ConvertAll(x => x.Id_I).ToArray());
                Assert.Equal(2, list.gridTrans.childCount);

                // Turning bag toggle 0 off with job toggle 0 back on switches the list to the bag
                // heroes, here only b1.
                list.heroBagToggles[0].value = false;
                list.jobToggles[1].value = false;
                list.jobToggles[0].value = true;
                list.GetComponentInChildren<HeroListToggleDelegate>().onClick(null);
                Assert.Equal("1", list.heroNum.text);
                Assert.Equal("b1", list.showList[0].Id_I);
                h.RunUntil(() => false, 3);
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// Details show the chosen hero's labels, stars, attributes and skills, and Right and Left
        /// step through the list order.
        /// </summary>
        [Fact]
        public void HeroDetailsShowTheRowsHeroAndStepToTheNext()
        {
            using (Host h = Home(e =>
            {
                e.HeroList = new List<DHero> { Hero("h1", "hero-5", 5), Hero("h2", "hero-2", 3), Hero("h3", "hero-1", 9) };
                // CurExp 3800 and QhLevel 1 on h3 show up below as the 200 and 900 experience
                // labels and as +1.
                e.HeroList[2].CurExp = 3800;
                e.HeroList[2].QhLevel = 1;
            }))
            {
                // Row 1 of the sorted list is h3, so the details open on it with the reason
                // backpack.
                UIHeroInfoController info = OpenDetails(h, "1");
                Assert.Equal("h3", info.heroData.Id_I);
                Assert.Equal("backpack", info.reason);
                // In order: the name key, quality frame, job sprite, break level, level, and the
                // two experience labels.
                Assert.Equal(new[] { "ui.hero.name.hero-1", "pinzhik2", "zhanshi1", "+1", "9", "200", "900" },
                    new[] { info.nameLabel.text, info.qualityFrame.spriteName, info.jobS.spriteName, info.jiaji.text, info.curLvUp.text, info.curExp.text, info.curNeedExp.text });
                Assert.Equal("1", info.addressContentL.text);
                // One star is shown for a Hero() with Star 1, and star 2 is hidden.
                Assert.True(info.starRoot.Find("1").gameObject.activeSelf);
                Assert.False(info.starRoot.Find("2").gameObject.activeSelf);
                // The expected text is built with ToString("P1") so it follows the current
                // culture's percent format.
                Assert.Equal(0.15f.ToString("P1"), info.LevelTwoAttribute[0].text);
                UISkillController active = info.girdTrans.Find("0").GetComponent<UISkillController>();
                // With ActiveSkillLv 1 the first skill shows level 1 and an upgrade cost of 100.
                Assert.Equal(new[] { "s1", "1", "100" }, new[] { active.skillIcon.spriteName, active.skillLevel.text, active.goldL.text });
                Assert.True(info.normalRoot.Find("shengxing").gameObject.activeSelf);

                // Pressing the skill's Tips child shows the tips panel.
                active.GetComponentInChildren<SkillTipsDelegate>().onPress(null, true);
                Assert.True(info.uiTips.activeSelf);
                HeroInfoRightDelegate right = info.GetComponentInChildren<HeroInfoRightDelegate>();
                h.RunUntil(() => false, 2);
                // Right moves to the next hero in list order, h1 in the last row, and hides the
                // right button there.
                right.onClick(null);
                Assert.Equal("h1", info.heroData.Id_I);
                // At h1 the level is 5, the first attribute 144 and element 1 reads 1.
                Assert.Equal(new[] { "5", "144", "1" }, new[] { info.curLvUp.text, info.attributeRoot.transform.Find("ShuZhi1").GetComponent<UILabel>().text, info.elementRoot.transform.Find("1/shuzidi/shuzi").GetComponent<UILabel>().text });
                Assert.False(right.rightButton.activeSelf);
                // Left steps back to h3.
                info.GetComponentInChildren<HeroInfoLeftDelegate>().onClick(null);
                Assert.Equal("h3", info.heroData.Id_I);
                h.RunUntil(() => false, 3);
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// The skill upgrade sends HEROSKILLUPGRADE and applies the reply. The cost grows with
        /// level: level 3 shows 300, and after the upgrade level 4 shows 400, just as level 1 shows
        /// 100 in the details fact.
        /// </summary>
        [Fact]
        public void SkillUpgradeSendsTheSkillAndShowsTheNewLevel()
        {
            using (Host h = Home(e =>
            {
                e.HeroList = new List<DHero> { Hero("h1", "hero-1", 5) };
                e.HeroList[0].ActiveSkillLv = 3;
                // Five skill points with a level 3 skill show the upgrade flag and enable the
                // button.
                e.PlayerProfile.CurSkillPoint = 5;
            }))
            {
                UIHeroInfoController info = OpenDetails(h, "0");
                UISkillController active = info.girdTrans.Find("0").GetComponent<UISkillController>();
                Assert.Equal(new[] { "3", "300" }, new[] { active.skillLevel.text, active.goldL.text });
                Assert.True(active.skillUpgradeFlag.activeSelf);
                Assert.True(active.button.isEnabled);
                h.Server.Responder = m =>
                {
                    MHeroOperation o = (MHeroOperation)m;
                    o.ResHero = Hero("h1", "hero-1", 5);
                    o.ResHero.ActiveSkillLv = 4;
                    o.ResHero.Mark = 1;
                    // The reply leaves 4 skill points, one fewer than the 5 seeded, with 20
                    // diamonds.
                    o.ResPlayerProfile = Reply(100, 20, 4);
                    return m;
                };
                active.button.GetComponent<HeroSkillUpgradeDelegate>().onClick(active.button.gameObject);
                // The level label turns 4 once the reply's hero is applied.
                Assert.True(h.RunUntil(() => active.skillLevel.text == "4"), Errors());
                MHeroOperation sent = h.Sent<MHeroOperation>();
                // The request names the city, the hero and skill-1 as the active skill, with
                // AwakeSkillNum -1.
                Assert.Equal(new object[] { MHeroOperationConstants.HEROSKILLUPGRADE, "c1", "h1", "skill-1", -1, true },
                    new object[] { sent.OpType, sent.CityId, sent.HeroId, sent.SkillId, sent.AwakeSkillNum, sent.IsActiveSkill });
                Assert.Equal("400", active.goldL.text);
                Assert.Equal("4", info.curSkillPoint.text);
                // The stored hero takes the reply's ActiveSkillLv 4, and the upgrade effect is
                // shown.
                Assert.Equal(4, (Vars["HeroList"] as List<DHero>)[0].ActiveSkillLv);
                Assert.True(active.skillUpEffect.activeSelf);
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// Buying skill points is checked on the client in this order: VIP level, the VIP's buy
        /// times, diamonds. Only after every check passes does a confirmed request reset the
        /// points.
        /// </summary>
        [Fact]
        public void BuyingSkillPointsChecksVipTimesAndDiamondsThenResets()
        {
            using (Host h = Home(e => e.HeroList = new List<DHero> { Hero("h1", "hero-1", 5) }))
            {
                UIHeroInfoController info = OpenDetails(h, "0");
                ResetSkillPointDelegate buy = info.GetComponentInChildren<ResetSkillPointDelegate>();
                DVip vip = Vars["DVip"] as DVip;
                string[] errors = new string[3];
                // Pass 0 has VIP 0; pass 1 has VIP 1 but no buy times; pass 2 has VIP 1 with 2
                // times but only 10 diamonds against the 20 the message asks for.
                for (int i = 0; i < 3; i++)
                {
                    vip.VipLevel = i == 0 ? 0 : 1;
                    vip.VipBuySkillPointTimes = i < 2 ? 0 : 2;
                    Profile().CurRes[1] = 10;
                    buy.onClick(null);
                    Assert.True(h.RunUntil(() => Host.Dialog() != null));
                    errors[i] = Host.Dialog();
                    Host.Top<ConfirmDialogue>().onConfirm();
                    h.RunUntil(() => false, 2);
                }
                // Each pass stops at a different check, and none of them sends a request.
                Assert.Equal(new[] { "ui.confirmDlg.error.this function need 1 of vipLevel", "ui.confirmDlg.error.no.skillPoint.buy.times", "ui.confirmDlg.error.need 20 diamond" }, errors);
                Assert.Empty(h.Server.Received);

                // 50 diamonds passes all three checks, so the click now raises the reset
                // confirmation.
                Profile().CurRes[1] = 50;
                h.Server.Responder = m =>
                {
                    MPlayerProfileOperation o = (MPlayerProfileOperation)m;
                    // The reply sets 30 diamonds and 10 skill points and lowers the VIP's buy
                    // times to 1.
                    o.PlayerProfile = Reply(100, 30, 10);
                    o.VipData = new DVip { VipLevel = 1, VipBuySkillPointTimes = 1, Mark = 1 };
                    return m;
                };
                buy.onClick(null);
                Assert.Equal("ui.confirmDlg.confirm.reset skill point or not", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.True(h.RunUntil(() => info.curSkillPoint.text == "10"), Errors());
                Assert.Equal(MPlayerProfileOperationConstants.RESET_SKILL_POINT, h.Sent<MPlayerProfileOperation>().OpType);
                Assert.Equal("30", UIMainController.Instance.diamondLabel.text);
                Assert.Equal(1, (Vars["DVip"] as DVip).VipBuySkillPointTimes);
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// Star-up is refused for a five-star hero. For a lower one it shows the stone, gold and
        /// attribute costs, spends the stones, and reveals the new star in the success panel.
        /// </summary>
        [Fact]
        public void StarUpOfAFiveStarHeroIsRefusedAndOfALowerOneSpendsTheStonesAndShowsTheResult()
        {
            using (Host h = Home(e =>
            {
                e.HeroList = new List<DHero> { Hero("h1", "hero-1", 5), Hero("h2", "hero-2", 3) };
                // h1 has three stars and h2 five; 32 prop-2 stones and 500 gold are held.
                e.HeroList[0].Star = 3;
                e.HeroList[1].Star = 5;
                e.PropList.Add(new DProp { Id_I = "pr2", RefId = "prop-2", PropNum = 32 });
                e.PlayerProfile.CurRes = new List<long> { 500, 20 };
                // BagId bag is sent with the star-up request.
                e.CityProfile.BagId = "bag";
            }))
            {
                RoleRoot();
                UIHeroStarUpController starUp = Host.Prefab<UIHeroStarUpController>("UIHeroStarUp-1");
                starUp.avatorRole = Host.Prefab<UIHeroController>("StarUpRole").gameObject;
                Stars(starUp.starRoot);
                // starConversionRoot gets zhuangtai1 to zhuangtai4, and the one matching the
                // current star count is shown.
                for (int i = 1; i <= 4; i++) LaunchScene.Child(starUp.starConversionRoot.gameObject, "zhuangtai" + i);
                // The third effect is loaded as an asset, while the first two are bare objects.
                starUp.effect = new[] { new GameObject("e0"), new GameObject("e1"), Player.Asset("starUpEffect") };
                starUp.battleAttribute = Labels(starUp.gameObject, 12);
                GameObject button = LaunchScene.Child(starUp.gameObject, "StarUp");
                button.AddComponent<BoxCollider>();
                button.AddComponent<StarUpDelegate>().uiRoot = starUp.gameObject;
                UIHeroStarUpSuccessController result = Host.Prefab<UIHeroStarUpSuccessController>("UIHeroStarUp-2");
                result.avatorRole = starUp.avatorRole;
                Stars(result.starRoot);
                result.effectAnchor = new[] { result.transform, result.transform, result.transform, result.transform, result.transform };
                result.attributeLabel = Labels(result.gameObject, 12);

                UIHeroInfoController info = OpenDetails(h, "0");
                GameObject shengxing = info.normalRoot.Find("shengxing").gameObject;
                // The details open on row 0, h2 with five stars, so star-up is refused as highest.
                shengxing.GetComponent<OpenHeroOperationDelegate>().onClick(shengxing);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.hero.star.is.highest", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                // Right moves to h1, whose star-up icon is shown.
                info.GetComponentInChildren<HeroInfoRightDelegate>().onClick(null);
                Assert.Equal("h1", info.heroData.Id_I);
                Assert.True(info.heroStarUpIcon.activeSelf);

                shengxing.GetComponent<OpenHeroOperationDelegate>().onClick(shengxing);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroStarUpController>() != null), Errors());
                starUp = Host.Top<UIHeroStarUpController>();
                // Level 5, 30 stones needed of 32 held, 300 gold, and attribute 174 with +20 for
                // the next star.
                Assert.Equal(new[] { "5", "30", "32", "300", "174", "+20" }, new[] { starUp.heroLevel.text, starUp.stoneNum.text, starUp.stoneNumAll.text, starUp.goldCostOn.text, starUp.battleAttribute[0].text, starUp.battleAttribute[1].text });
                Assert.True(starUp.goldOn.activeSelf);
                // Three stars show zhuangtai3.
                Assert.True(starUp.starConversionRoot.Find("zhuangtai3").gameObject.activeSelf);

                h.Server.Responder = m =>
                {
                    MHeroOperation o = (MHeroOperation)m;
                    o.ResHero = Hero("h1", "hero-1", 5);
                    o.ResHero.Star = 4;
                    o.ResHero.Mark = 1;
                    o.ResPlayerProfile = Reply(0, 20);
                    // After the reply 2 stones remain, 32 minus the 30 spent; ResBag maps prop-2
                    // to pr2 so the prop stays in the bag.
                    o.ResPropList = new List<DProp> { new DProp { Id_I = "pr2", RefId = "prop-2", PropNum = 2, Mark = 1 } };
                    o.ResBag = new DBag { PropList = new Dictionary<string, string> { { "prop-2", "pr2" } } };
                    return m;
                };
                starUp.GetComponentInChildren<StarUpDelegate>().onClick(starUp.transform.Find("StarUp").gameObject);
                // This wait is given a larger bound of 200 frames for the success panel to appear.
                Assert.True(h.RunUntil(() => Host.Top<UIHeroStarUpSuccessController>() != null, 200), Errors());
                MHeroOperation sent = h.Sent<MHeroOperation>();
                Assert.Equal(new object[] { MHeroOperationConstants.HERO_STAR_UP_DONE, "h1", "bag" }, new object[] { sent.OpType, sent.HeroId, sent.BagId });
                Assert.Equal(4, (Vars["HeroList"] as List<DHero>).Find(x => x.Id_I == "h1").Star);
                Assert.Equal(2, (Vars["PropList"] as List<DProp>).Find(x => x.Id_I == "pr2").PropNum);
                result = Host.Top<UIHeroStarUpSuccessController>();
                // The fourth star is shown by the success animation: hidden at first, visible
                // fifteen frames later.
                Assert.False(result.starRoot.Find("4").gameObject.activeSelf);
                h.RunUntil(() => false, 15);
                Assert.True(result.starRoot.Find("4").gameObject.activeSelf);
                // The success panel shows 194 as the first attribute and 20 as the seventh.
                Assert.Equal(new[] { "194", "20" }, new[] { result.attributeLabel[0].text, result.attributeLabel[6].text });
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// The break-through cap comes from the hero spec: lowering hero-2's BreakLvLimit to 1
        /// makes a hero already at QhLevel 1 get the highest-level message.
        /// </summary>
        [Fact]
        public void BreakThroughOfAHeroAtItsSpecsCapIsRefusedWithTheHighestLevelMessage()
        {
            using (Host h = Home(e =>
            {
                e.HeroList = new List<DHero> { Hero("h1", "hero-2", 10) };
                e.HeroList[0].Star = 5;
                e.HeroList[0].QhLevel = 1;
            }))
            {
                // The client checks the spec returned here, so this change sets the limit for this
                // fact.
                FennoDexApplication.getSpecItem<com.model.bean.game.spec.IHero>("hero-2").BreakLvLimit = 1;
                GameObject tupo = OpenDetails(h, "0").normalRoot.Find("tupo").gameObject;
                tupo.GetComponent<OpenHeroOperationDelegate>().onClick(tupo);
                Assert.True(h.RunUntil(() => Host.Dialog() != null), Errors());
                Assert.Equal("ui.hero.qhLevel.is.highest", Host.Dialog());
            }
        }

        /// <summary>
        /// Break-through needs five stars. For h1 it shows the chip, stone and gold costs, sends
        /// HERO_BREAK, and the success panel moves from +0 to +1 as its detail animation ends.
        /// </summary>
        [Fact]
        public void BreakThroughNeedsFiveStarsThenSpendsChipsAndShowsTheNewLevel()
        {
            using (Host h = Home(e =>
            {
                e.HeroList = new List<DHero> { Hero("h1", "hero-2", 10), Hero("h2", "hero-1", 3) };
                e.HeroList[0].Star = 5;
                e.HeroChipList = new List<DChip> { new DChip { Id_I = "ch1", RefId = "hero-2", ChipNum = 12 } };
                e.PropList.Add(new DProp { Id_I = "pr3", RefId = "prop-3", PropNum = 6 });
                e.PlayerProfile.CurRes = new List<long> { 500, 20 };
            }, p =>
            {
                // The RA avatar prefab gets an ae-3 child, registered under the key ae-3 in its
                // parameter list.
                RoleAvatorController ra = ((GameObject)Resources.Load("RA")).GetComponent<RoleAvatorController>();
                ra.gameObjectParam.param.Add(new GameObjectCollectionItem { key = "ae-3", obj = LaunchScene.Child(ra.avatorObj, "ae-3") });
            }))
            {
                UIHeroUpController up = Host.Prefab<UIHeroUpController>("UIHeroUp-1");
                up.avatorRole = Host.Prefab<UIHeroController>("HeroUpRole").gameObject;
                Stars(up.starRoot);
                up.heroAttributeLabel = Labels(up.gameObject, 6);
                up.addAttribue = Labels(up.gameObject, 6);
                up.heroExtendAttributeLabel = Labels(up.gameObject, 7);
                up.addExtendAttribue = Labels(up.gameObject, 7);
                LaunchScene.Child(up.gameObject, "Begin").AddComponent<BeginHeroUpDelegate>().uiRoot = up.gameObject;
                UIHeroUpSuccessedController done = Host.Prefab<UIHeroUpSuccessedController>("UIHeroUp-2");
                done.avatorRole = up.avatorRole;
                done.effectPrefab.AddComponent<ParticleSystem>();
                done.effectPrefab2.AddComponent<ParticleSystem>();
                Stars(done.starRoot);
                done.attributeLabel = Labels(done.gameObject, 26);
                // detailAttribute starts hidden, and its activation marks the end of the success
                // animation.
                done.detailAttribute.SetActive(false);

                // Row 1 is h2 with one star, so break-through is refused as not at the highest
                // star.
                UIHeroInfoController info = OpenDetails(h, "1");
                GameObject tupo = info.normalRoot.Find("tupo").gameObject;
                tupo.GetComponent<OpenHeroOperationDelegate>().onClick(tupo);
                Assert.True(h.RunUntil(() => Host.Dialog() != null));
                Assert.Equal("ui.hero.star.is.not.hightest", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                // Left from row 1 reaches h1 in row 0, with five stars, so break-through is
                // enabled and its icon shown.
                info.GetComponentInChildren<HeroInfoLeftDelegate>().onClick(null);
                Assert.Equal("h1", info.heroData.Id_I);
                Assert.True(tupo.activeSelf && tupo.GetComponent<UIButton>().isEnabled);
                Assert.True(info.breakIcon.activeSelf);

                tupo.GetComponent<OpenHeroOperationDelegate>().onClick(tupo);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroUpController>() != null), Errors());
                up = Host.Top<UIHeroUpController>();
                // +0 to +1, 10 chips needed of 12, 5 stones of 6, and 300 gold.
                Assert.Equal(new[] { "+0", "+1", "10", "12", "5", "6", "300" }, new[] { up.curQhLevel.text, up.nextQhLevel.text, up.chipNum.text, up.chipNumAll.text, up.stoneNum.text, up.stoneNumAll.text, up.goldCostOn.text });
                Assert.True(up.goldOn.activeSelf);
                // The extended attribute gain is 8%, formatted with P1 in the current culture.
                Assert.Equal("(+" + 0.08f.ToString("P1") + ")", up.addExtendAttribue[0].text);

                h.Server.Responder = m =>
                {
                    MHeroOperation o = (MHeroOperation)m;
                    o.ResHero = Hero("h1", "hero-2", 10);
                    o.ResHero.Star = 5;
                    o.ResHero.QhLevel = 1;
                    o.ResHero.Mark = 1;
                    // A chip that comes back with ChipNum 0 is removed from the stored list, as
                    // the empty HeroChipList below shows.
                    o.ResChipList = new List<DChip> { new DChip { Id_I = "ch1", RefId = "hero-2", ChipNum = 0, Mark = 1 } };
                    o.ResPlayerProfile = Reply(200, 20);
                    return m;
                };
                up.GetComponentInChildren<BeginHeroUpDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroUpSuccessedController>() != null), Errors());
                MHeroOperation sent = h.Sent<MHeroOperation>();
                Assert.Equal(new object[] { MHeroOperationConstants.HERO_BREAK, "h1", "bag" }, new object[] { sent.OpType, sent.HeroId, sent.BagId });
                Assert.Equal(1, (Vars["HeroList"] as List<DHero>).Find(x => x.Id_I == "h1").QhLevel);
                Assert.Empty(Vars["HeroChipList"] as List<DChip>);
                // The main gold label takes the reply's 200.
                Assert.Equal("200", UIMainController.Instance.goldLabel.text);
                done = Host.Top<UIHeroUpSuccessedController>();
                // The success panel first shows the old +0 and switches to +1 once detailAttribute
                // becomes active.
                Assert.Equal(new[] { "+0", "319", "20" }, new[] { done.qhLevel.text, done.attributeLabel[0].text, done.attributeLabel[6].text });
                Assert.True(h.RunUntil(() => done.detailAttribute.activeSelf, 200));
                Assert.Equal("+1", done.qhLevel.text);
                // One object is left under uiHeroUpAnchor after the success.
                Assert.Equal(1, UIManager.Instance.uiHeroUpAnchor.childCount);
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// Devour feeds one hero to another. The result may not rise above the player's level and
        /// the player must hold the gold; after that a confirmed request removes the eaten hero and
        /// stores the fed one.
        /// </summary>
        [Fact]
        public void DevourPicksAHeroChecksLevelAndGoldAndFeedsIt()
        {
            using (Host h = Home(e => e.HeroList = new List<DHero> { Hero("h1", "hero-1", 1), Hero("h2", "hero-2", 3) }))
            {
                UIHeroChipItemInController devour = Host.Prefab<UIHeroChipItemInController>("UIHeroChipItemIn-1");
                devour.avatorPrefab = Host.Prefab<UIHeroController>("DevourRole").gameObject;
                Stars(devour.starRoot);
                Stars(devour.starRoot2);
                // The panel's ActionProcessor gets actions under Game.DevourHero and
                // Game.BuyField.
                devour.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
                LaunchScene.AddAction<DevourHeroAction>(devour.gameObject, devour.gameObject, "Game.DevourHero");
                LaunchScene.AddAction<BuyFieldAction>(devour.gameObject, devour.gameObject, "Game.BuyField");
                LaunchScene.Child(devour.gameObject, "Pick").AddComponent<HeroDevourDelegate>().uiRoot = devour.gameObject;
                LaunchScene.Child(devour.gameObject, "Begin").AddComponent<BeginDevourDelegate>().uiRoot = devour.gameObject;
                Host.Prefab<DevourSucceedController>("UIHeroChipItemIn-2").avatorPrefab = devour.avatorPrefab;

                UIHeroInfoController info = OpenDetails(h, "0");
                GameObject qiangHua = info.normalRoot.Find("QiangHua").gameObject;
                // QiangHua on the details of row 0, h2, opens devour with h2 as the hero being
                // fed.
                qiangHua.GetComponent<OpenHeroOperationDelegate>().onClick(qiangHua);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroChipItemInController>() != null), Errors());
                h.RunUntil(() => false, 2);
                devour = Host.Top<UIHeroChipItemInController>();
                Assert.Equal("h2", devour.heroData1.Id_I);
                Assert.Equal("3", devour.uiLevel.text);
                devour.GetComponentInChildren<HeroDevourDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroListController>() != null), Errors());
                Assert.Equal("DevourHeroList", Vars["heroList_click_type"]);
                // Row 1 of the DevourHeroList picks h1 as the hero to be eaten, and the devour
                // panel returns to the top.
                Host.Top<UIHeroListController>().gridTrans.Find("1").GetComponentInChildren<UIHeroCommonListDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroChipItemInController>() == devour));
                Assert.Equal("h1", devour.heroData2.Id_I);
                // The cost is 975 gold, the inherited experience 150, and the eaten hero's level
                // 1.
                Assert.Equal(new[] { "975", "150", "1" }, new[] { devour.devourCost.text, devour.inheritExp.text, devour.uiLevel2.text });

                BeginDevourDelegate begin = devour.GetComponentInChildren<BeginDevourDelegate>();
                begin.onClick(null);
                // The player's level at Home is too low for the result; at level 7 the next check,
                // gold, refuses.
                Assert.Equal("ui.confirm.error.can.not.more.than.playerLevel", Closed(h));
                Profile().Level = 7;
                begin.onClick(null);
                Assert.Equal("ui.buy.equip.no.enough.money", Closed(h));
                Assert.Empty(h.Server.Received);

                // 2000 gold covers the 975; the reply's 1025 is exactly what is left, 2000 minus
                // 975.
                Profile().CurRes[0] = 2000;
                h.Server.Responder = m =>
                {
                    MDevourHeroOperation o = (MDevourHeroOperation)m;
                    o.ResHero = Hero("h2", "hero-2", 6);
                    o.ResHero.CurExp = 1800;
                    o.ResHero.Mark = 1;
                    // ResHeroList holds only h2, and h1 disappears from the stored list.
                    o.ResHeroList = new List<DHero> { o.ResHero };
                    // The building and city in the reply carry Mark 1, as Reply() does for
                    // profiles.
                    o.ResBuilding = HomeTests.Building("b1", 0, "building-1");
                    o.ResBuilding.Mark = 1;
                    o.ResCity = new DCity { Id_I = "c1", Mark = 1 };
                    o.ResPlayerProfile = Reply(1025, 20);
                    return m;
                };
                begin.onClick(null);
                Assert.Equal("ui.devour.hero", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.True(h.RunUntil(() => Host.Top<DevourSucceedController>() != null), Errors());
                MDevourHeroOperation sent = h.Sent<MDevourHeroOperation>();
                // HeroId_1 is the fed hero h2 and HeroId_2 the eaten h1, with Pos 0 and the city.
                Assert.Equal(new object[] { MDevourHeroOperationConstants.DEVOUR_HERO_REGIST, "h2", "h1", 0, "c1" }, new object[] { sent.OpType, sent.HeroId_1, sent.HeroId_2, sent.Pos, sent.CityId });
                Assert.DoesNotContain(Vars["HeroList"] as List<DHero>, x => x.Id_I == "h1");
                Assert.Equal(1800, (Vars["HeroList"] as List<DHero>).Find(x => x.Id_I == "h2").CurExp);
                Assert.Equal("1025", UIMainController.Instance.goldLabel.text);
                h.RunUntil(() => false, 2);
                // Level 6 with 1800 exp: 300 of its 600 still to go.
                Assert.Equal(new[] { "6", "50%" }, new[] { Host.Top<DevourSucceedController>().dengji.text, Host.Top<DevourSucceedController>().expPresent.text });
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// Chips compose a hero only when that hero is not already owned: hero-1 is refused on the
        /// client and hero-2 composes, spending 20 of its 30 chips.
        /// </summary>
        [Fact]
        public void HeroChipsComposeAHeroUnlessItIsOwned()
        {
            using (Host h = Home(e =>
            {
                e.HeroChipList = new List<DChip> { new DChip { Id_I = "c1", RefId = "hero-1", ChipNum = 25 }, new DChip { Id_I = "c2", RefId = "hero-2", ChipNum = 30 } };
                // The bag profile maps each chip's RefId to its chip id.
                e.BagProfile.HeroChipList = new Dictionary<string, string> { { "hero-1", "c1" }, { "hero-2", "c2" } };
            }))
            {
                RoleRoot();
                UIHeroChipSyntheticController synthetic = Host.Prefab<UIHeroChipSyntheticController>("UIHeroChipSynthetic");
                foreach (Transform stars in new[] { synthetic.starTrans1, synthetic.starTrans2, synthetic.starTrans3 }) Stars(stars);
                synthetic.avatorItem1 = Host.Wire(LaunchScene.Child(synthetic.gameObject, "item1").AddComponent<UIAwardItemController>());
                synthetic.avatorItem2 = Host.Wire(LaunchScene.Child(synthetic.gameObject, "item2").AddComponent<UIAwardItemController>());
                Stars(synthetic.avatorItem1.starsTrans);
                Stars(synthetic.avatorItem2.starsTrans);
                LaunchScene.Child(LaunchScene.Child(synthetic.gameObject, "shangdi"), "avatorAnchor");
                LaunchScene.Child(synthetic.gameObject, "avatorAnchorLeft");
                LaunchScene.Child(synthetic.gameObject, "avatorAnchorRight");
                synthetic.roleRoot = Host.Prefab<UIHeroController>("ChipRole").gameObject;
                synthetic.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
                // A BuyFieldAction is registered under Game.HaveSameHero, the key for the
                // owned-hero refusal.
                LaunchScene.AddAction<BuyFieldAction>(synthetic.gameObject, synthetic.gameObject, "Game.HaveSameHero");
                LaunchScene.Child(synthetic.gameObject, "Compose").AddComponent<ComposeHeroChipDelegate>().rootCtrl = synthetic.gameObject;
                UIHeroChipCompoundController compound = Host.Prefab<UIHeroChipCompoundController>("UIHeroChipCompound");
                UIPubHeroExtractionItemController card = Host.Prefab<UIPubHeroExtractionItemController>("ComposedCard");
                Stars(card.starRoot);
                card.heroObj = synthetic.roleRoot;
                compound.heroInfoPrefab = card.gameObject;
                OpenHeroChipSyntheticDelegate open = new GameObject().AddComponent<OpenHeroChipSyntheticDelegate>();
                // The synthetic panel opens from a back item whose ItemName label holds the hero
                // RefId to compose.
                open.uiRoot = Host.Wire(new GameObject().AddComponent<UIBackItemController>()).gameObject;

                foreach (string hero in new[] { "hero-1", "hero-2" })
                {
                    open.uiRoot.GetComponent<UIBackItemController>().ItemName.text = hero;
                    open.onClick(null);
                    // The wait checks chipData too, so the panel on top is the one for this pass's
                    // hero.
                    Assert.True(h.RunUntil(() => Host.Top<UIHeroChipSyntheticController>() != null && Host.Top<UIHeroChipSyntheticController>().chipData != null && Host.Top<UIHeroChipSyntheticController>().chipData.RefId == hero), Errors());
                    Host.Top<UIHeroChipSyntheticController>().GetComponentInChildren<ComposeHeroChipDelegate>().onClick(null);
                    // hero-1 is owned at Home, so composing it raises Have.Same.Hero; hero-2 is
                    // only opened here and composed after the loop.
                    if (hero == "hero-1") Assert.Equal("ui.compose.hero.Have.Same.Hero", Closed(h));
                }
                Assert.Empty(h.Server.Received);
                synthetic = Host.Top<UIHeroChipSyntheticController>();
                // 30 chips held, 20 needed, and a cost of 50 gold.
                Assert.Equal(new[] { "30", "20", "50" }, new[] { synthetic.hasChipNum.text, synthetic.needChipNum.text, synthetic.costMoney.text });
                Assert.True(synthetic.canCompase.gameObject.activeSelf);

                h.Server.Responder = m =>
                {
                    MChipOperation o = (MChipOperation)m;
                    // 10 chips remain, 30 minus 20, and the gold becomes 50.
                    o.ResChip = new DChip { Id_I = "c2", RefId = "hero-2", ChipNum = 10, Mark = 1 };
                    o.ResHero = Hero("h9", "hero-2", 1);
                    o.ResPlayerProfile = Reply(50, 20);
                    return m;
                };
                synthetic.GetComponentInChildren<ComposeHeroChipDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroChipCompoundController>() != null), Errors());
                MChipOperation sent = h.Sent<MChipOperation>();
                // Id is the chip id c2, with the city and the bag.
                Assert.Equal(new object[] { MChipOperationConstants.HERO_CHIP, "c2", "c1", "bag" }, new object[] { sent.OpType, sent.Id, sent.CityId, sent.BagId });
                Assert.Contains(Vars["HeroBagList"] as List<DHero>, x => x.Id_I == "h9");
                Assert.Equal(10, (Vars["HeroChipList"] as List<DChip>).Find(x => x.Id_I == "c2").ChipNum);
                Assert.Equal("ui.hero.name.hero-2", Host.Top<UIHeroChipCompoundController>().anchor.GetComponentInChildren<UIPubHeroExtractionItemController>().name.text);
                h.RunUntil(() => false, 3);
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// Equipment chips compose when the gold covers the cost: with 40 gold nothing is sent and
        /// the panel stays, with 100 gold the chip becomes an equipment.
        /// </summary>
        [Fact]
        public void EquipmentChipsComposeAnEquipmentWhenGoldIsEnough()
        {
            using (Host h = Home(e =>
            {
                e.EquipChipList = new List<DChip> { new DChip { Id_I = "ec5", RefId = "equip-k1", ChipNum = 4 } };
                e.EquipList = new List<DEquip>();
            }))
            {
                UIEquipChipSyntheticController synthetic = Host.Prefab<UIEquipChipSyntheticController>("UIEquipChipSynthetic");
                foreach (Transform stars in new[] { synthetic.starTrans1, synthetic.starTrans2, synthetic.starTrans3 }) Stars(stars);
                LaunchScene.Child(synthetic.gameObject, "Compose").AddComponent<ComposeChipDelegate>().rootCtrl = synthetic.gameObject;
                UIEquipChipSuccessController success = Host.Prefab<UIEquipChipSuccessController>("UIEquipChipSuccess");
                Stars(success.starTransform);
                // Each suit piece gets a mingzi label, and starRoot gets three rows xingdengji-1
                // to 3 of five stars each.
                foreach (Transform piece in new[] { success.suit1, success.suit2, success.suit3 }) LaunchScene.Child(piece.gameObject, "mingzi").AddComponent<UILabel>();
                for (int i = 1; i <= 3; i++)
                {
                    GameObject pieceStars = LaunchScene.Child(success.starRoot.gameObject, "xingdengji-" + i);
                    for (int star = 1; star <= 5; star++) LaunchScene.Child(pieceStars, "xing-" + star);
                }
                // ChooseChip taps the row of the only equipment chip, which opens its synthetic
                // panel.
                ChooseChip((Vars["EquipChipList"] as List<DChip>)[0]);
                Assert.True(h.RunUntil(() => Host.Top<UIEquipChipSyntheticController>() != null), Errors());
                synthetic = Host.Top<UIEquipChipSyntheticController>();
                h.RunUntil(() => false, 2);

                Profile().CurRes[0] = 40;
                // No dialog is awaited for the shortage; the checks are that nothing was sent and
                // the same panel is still on top.
                synthetic.GetComponentInChildren<ComposeChipDelegate>().onClick(null);
                h.RunUntil(() => false, 2);
                Assert.Empty(h.Server.Received);
                Assert.Equal(synthetic, Host.Top<UIEquipChipSyntheticController>());

                Profile().CurRes[0] = 100;
                h.Server.Responder = m =>
                {
                    MChipOperation o = (MChipOperation)m;
                    o.ResChip = new DChip { Id_I = "ec5", RefId = "equip-k1", ChipNum = 0, Mark = 1 };
                    o.ResEquip = new DEquip { Id_I = "e9", RefId = "equip-k1", Level = 1 };
                    o.ResPlayerProfile = Reply(50, 20);
                    return m;
                };
                synthetic.GetComponentInChildren<ComposeChipDelegate>().onClick(null);
                // The wait also needs EquipList to hold the composed equipment, which arrives with
                // the reply.
                Assert.True(h.RunUntil(() => Host.Top<UIEquipChipSuccessController>() != null && (Vars["EquipList"] as List<DEquip>).Count == 1), Errors());
                MChipOperation sent = h.Sent<MChipOperation>();
                Assert.Equal(new object[] { MChipOperationConstants.EQUIP_CHIP, "ec5", "c1", "bag" }, new object[] { sent.OpType, sent.Id, sent.CityId, sent.BagId });
                // The chip returned with ChipNum 0 is removed from the stored list.
                Assert.Empty(Vars["EquipChipList"] as List<DChip>);
                Assert.Equal("50", UIMainController.Instance.goldLabel.text);
                h.RunUntil(() => false, 2);
                success = Host.Top<UIEquipChipSuccessController>();
                // The icon and the set data come from the spec of equip-k1: its suit's third piece
                // is equip-k3 and its third set text is property-3100.
                Assert.Equal(new[] { "k1", "ui.equip.name.equip-k3", "ui.equip.suit.property-3100" },
                    new[] { success.equipIcon.spriteName, success.suit3.Find("mingzi").GetComponent<UILabel>().text, success.taozhuang3.text });
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// Smelt: the selection is kept as RefId X count strings, with a c- prefix for chips. It is
        /// confirmed back to the rebirth panel, can be edited there, and is sent as the request's
        /// SmeltList.
        /// </summary>
        [Fact]
        public void SmeltTurnsTheChosenHeroesAndChipsIntoHeroSoul()
        {
            using (Host h = Home(e =>
            {
                e.HeroList = new List<DHero> { Hero("h1", "hero-4", 1), Hero("h2", "hero-2", 3) };
                e.HeroChipList = new List<DChip> { new DChip { Id_I = "c1", RefId = "hero-4", ChipNum = 6 } };
            }))
            {
                // RebirthPanel opens the rebirth screen past its level gate.
                UIRebrithHeroController rebirth = RebirthPanel(h);
                UISmeltHeroListController list = Host.Prefab<UISmeltHeroListController>("UIHeroSmeltList");
                UIHeroListItemWithSmeltController heroRow = Host.Prefab<UIHeroListItemWithSmeltController>("SmeltHeroRow");
                heroRow.roleRoot = Host.Prefab<UIHeroController>("SmeltRole").gameObject;
                heroRow.markObj.AddComponent<UIToggle>();
                heroRow.battlePropretyLabels = Labels(heroRow.gameObject, 4);
                for (int i = 1; i <= 5; i++) LaunchScene.Child(heroRow.starRoot.gameObject, "xing-" + i);
                LaunchScene.Child(heroRow.gameObject, "Select").AddComponent<SelectSmeltHeroDelegate>().rootCtrl = heroRow;
                list.heroItemPrefab = heroRow.gameObject;
                UIHeroChipListItemController chipRow = Host.Prefab<UIHeroChipListItemController>("SmeltChipRow");
                chipRow.battlePropretyLabels = Labels(chipRow.gameObject, 4);
                chipRow.seletChipNum.text = "0";
                LaunchScene.Child(chipRow.gameObject, "Max").AddComponent<SelectMaxSmeltHeroChipDelegate>().rootCtrl = chipRow;
                LaunchScene.Child(chipRow.gameObject, "Less").AddComponent<CancelSmeltHeroChipDelegate>().rootCtrl = chipRow;
                list.heroChipItemPrefab = chipRow.gameObject;
                LaunchScene.Child(list.gameObject, "Confirm").AddComponent<ConfirmSelectSmeltHeroListDelegate>().rootCtrl = list;

                // The smelt tab is selected, so the slots open the smelt list.
                rebirth.smeltToggle.value = true;
                rebirth.rebirthToggle.value = false;
                rebirth.itemList[0].GetComponentInChildren<OpenHeroSmeltListDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UISmeltHeroListController>() != null), Errors());
                list = Host.Top<UISmeltHeroListController>();
                Assert.True(list.heroToggle.value);
                // Selecting the first hero row marks h1.
                list.heroGird.Find("0").GetComponentInChildren<SelectSmeltHeroDelegate>().onClick(null);
                UIHeroChipListItemController chip = list.heroChipGird.Find("0").GetComponent<UIHeroChipListItemController>();
                // Max selects all 6 chips and Less takes one back, leaving 5.
                chip.GetComponentInChildren<SelectMaxSmeltHeroChipDelegate>().onClick(null);
                chip.GetComponentInChildren<CancelSmeltHeroChipDelegate>().onClick(null);
                Assert.Equal("5", chip.seletChipNum.text);
                Assert.Equal("ui.fusion.fusionnum", list.selectState.text);
                list.GetComponentInChildren<ConfirmSelectSmeltHeroListDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIRebrithHeroController>() == rebirth));
                // hero-4X1 is one hero-4, and c-hero-4X5 is five chips of hero-4.
                Assert.Equal(new[] { "hero-4X1", "c-hero-4X5" }, rebirth.smeltHeroList.ToArray());
                Assert.Equal("hero-4", rebirth.itemList[0].refId);
                Assert.True(rebirth.itemList[1].isChip);
                // The returns preview shows X10 for this selection.
                Assert.Equal("X10", rebirth.girdTrans.GetComponentInChildren<UIAwardItemController>().resItemNum.text);

                // Cancelling slot 0 drops the hero entry and keeps the chips.
                rebirth.itemList[0].GetComponentInChildren<CancelSmeltHeroListDelegate>().onClick(null);
                Assert.Equal(new[] { "c-hero-4X5" }, rebirth.smeltHeroList.ToArray());
                // AutoChips replaces the chip entry with all 6 chips and sets openType to 2.
                rebirth.GetComponentInChildren<AutoSmeltHeroChipDelegate>().onClick(null);
                Assert.Equal(new[] { "c-hero-4X6" }, rebirth.smeltHeroList.ToArray());
                Assert.Equal(2, rebirth.openType);

                h.Server.Responder = m =>
                {
                    MHeroOperation o = (MHeroOperation)m;
                    // DeletChipList removes chip c1 from the stored list.
                    o.DeletChipList = new List<DChip> { new DChip { Id_I = "c1", RefId = "hero-4" } };
                    o.ResPlayerProfile = Reply(100, 20);
                    return m;
                };
                rebirth.GetComponentInChildren<SmeltHeroDelegate>().onClick(null);
                // back becomes active once the reply has been shown.
                Assert.True(h.RunUntil(() => rebirth.back.activeSelf), Errors());
                MHeroOperation sent = h.Sent<MHeroOperation>();
                Assert.Equal(new object[] { MHeroOperationConstants.HERO_SMELT, "bag", "c-hero-4X6" }, new object[] { sent.OpType, sent.BagId, sent.SmeltList[0] });
                Assert.Empty(Vars["HeroChipList"] as List<DChip>);
                // The returns show X6 for the six chips.
                Assert.Equal("X6", rebirth.backGirdTrans.GetComponentInChildren<UIAwardItemController>().resItemNum.text);
                h.RunUntil(() => false, 2);
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// Picking a hero twice in the smelt list unpicks it; confirming then leaves an empty
        /// selection, and Smelt sends nothing.
        /// </summary>
        [Fact]
        public void ClearingTheSmeltSelectionAndConfirmingLeavesNothingToSmelt()
        {
            using (Host h = Home(e => e.HeroList = new List<DHero> { Hero("h1", "hero-4", 1) }))
            {
                UIRebrithHeroController rebirth = RebirthPanel(h);
                UISmeltHeroListController list = Host.Prefab<UISmeltHeroListController>("UIHeroSmeltList");
                UIHeroListItemWithSmeltController heroRow = Host.Prefab<UIHeroListItemWithSmeltController>("SmeltHeroRow");
                heroRow.roleRoot = Host.Prefab<UIHeroController>("SmeltRole").gameObject;
                heroRow.markObj.AddComponent<UIToggle>();
                heroRow.battlePropretyLabels = Labels(heroRow.gameObject, 4);
                for (int i = 1; i <= 5; i++) LaunchScene.Child(heroRow.starRoot.gameObject, "xing-" + i);
                LaunchScene.Child(heroRow.gameObject, "Select").AddComponent<SelectSmeltHeroDelegate>().rootCtrl = heroRow;
                list.heroItemPrefab = heroRow.gameObject;
                LaunchScene.Child(list.gameObject, "Confirm").AddComponent<ConfirmSelectSmeltHeroListDelegate>().rootCtrl = list;
                rebirth.smeltToggle.value = true;
                rebirth.rebirthToggle.value = false;

                // The hero is picked and confirmed, then unpicked and confirmed.
                for (int pass = 0; pass < 2; pass++)
                {
                    rebirth.itemList[0].GetComponentInChildren<OpenHeroSmeltListDelegate>().onClick(null);
                    Assert.True(h.RunUntil(() => Host.Top<UISmeltHeroListController>() != null), Errors());
                    list = Host.Top<UISmeltHeroListController>();
                    list.heroGird.Find("0").GetComponentInChildren<SelectSmeltHeroDelegate>().onClick(null);
                    list.GetComponentInChildren<ConfirmSelectSmeltHeroListDelegate>().onClick(null);
                    Assert.True(h.RunUntil(() => Host.Top<UIRebrithHeroController>() == rebirth), Errors());
                    // The first pass keeps hero-4X1, and the second leaves an empty list.
                    Assert.Equal(pass == 0 ? new[] { "hero-4X1" } : new string[0], rebirth.smeltHeroList.ToArray());
                }
                rebirth.GetComponentInChildren<SmeltHeroDelegate>().onClick(null);
                h.RunUntil(() => false, 2);
                // h.Sent returns null when no request of that type was received.
                Assert.Null(h.Sent<MHeroOperation>());
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// Cancelling a hero slot removes only that hero's entry, not the chip entry with the same
        /// RefId.
        /// </summary>
        [Fact]
        public void CancellingASmeltHeroRemovesItAndNotTheChipsOfTheSameHero()
        {
            using (Host h = Home(e =>
            {
                e.HeroList = new List<DHero> { Hero("h1", "hero-4", 1) };
                e.HeroChipList = new List<DChip> { new DChip { Id_I = "c1", RefId = "hero-4", ChipNum = 6 } };
            }))
            {
                UIRebrithHeroController rebirth = RebirthPanel(h);
                rebirth.smeltToggle.value = true;
                rebirth.rebirthToggle.value = false;
                // The selection is written to both the panel and the shared variable before
                // initSmeltHero builds the slots in list order.
                Vars["smeltHeroList"] = rebirth.smeltHeroList = new List<string> { "c-hero-4X5", "hero-4X1" };
                rebirth.initSmeltHero();
                // Slot 1 holds the hero, so its cancel removes hero-4X1 only.
                Assert.False(rebirth.itemList[1].isChip);
                rebirth.itemList[1].GetComponentInChildren<CancelSmeltHeroListDelegate>().onClick(null);
                Assert.Equal(new[] { "c-hero-4X5" }, rebirth.smeltHeroList.ToArray());
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// Rebirth refuses with no hero or with a hero not above level five, needs diamonds, and
        /// shows and gives back part of the materials the hero consumed.
        /// </summary>
        [Fact]
        public void RebirthTakesAHeroAboveLevelFiveAndGivesBackItsMaterials()
        {
            using (Host h = Home(e =>
            {
                e.HeroList = new List<DHero> { Hero("h1", "hero-1", 5), Hero("h2", "hero-2", 8) };
                // h2 has consumed 1000 gold.
                e.HeroList[1].Materials = new Dictionary<string, int> { { "gold", 1000 } };
            }))
            {
                HeroListPanel();
                UIRebrithHeroController rebirth = RebirthPanel(h);
                K0.RebrithHeroDelegate reborn = rebirth.GetComponentInChildren<K0.RebrithHeroDelegate>();
                reborn.onClick(null);
                // With no hero chosen, the rebirth button refuses with nohero.
                Assert.Equal("ui.rebirth.nohero", Closed(h));

                rebirth.GetComponentInChildren<OpenRebirthHeroListDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroListController>() != null), Errors());
                UIHeroListController list = Host.Top<UIHeroListController>();
                list.gridTrans.Find("1").GetComponentInChildren<UIHeroCommonListDelegate>().onClick(null);
                // Row 1 holds h1 at level 5, which is refused as not over level five.
                Assert.Equal("ui.rebirth.overlv5", Closed(h));
                list.gridTrans.Find("0").GetComponentInChildren<UIHeroCommonListDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIRebrithHeroController>() == rebirth));
                Assert.Equal("h2", rebirth.heroData.Id_I);
                // 800 gold back is the 1000 consumed times RebirthHeroBackPercent 0.8 set in
                // RebirthPanel; the price is 75 diamonds, and sijiao shows the job sprite.
                Assert.Equal(new[] { "8", "800", "75", "fashi1" }, new[] { rebirth.level.text, rebirth.gold.text, rebirth.rebirthDiamond.text, rebirth.starRoot.Find("sijiao").GetComponent<UISprite>().spriteName });
                Assert.Equal("X800", rebirth.girdTrans.GetComponentInChildren<UIAwardItemController>().resItemNum.text);

                reborn.onClick(null);
                // The diamonds held at Home are short of the 75, and 80 below is enough.
                Assert.Equal("ui.confirm.error.diamondNotEnough", Closed(h));
                Assert.Empty(h.Server.Received);
                Profile().CurRes[1] = 80;
                h.Server.Responder = m =>
                {
                    MHeroOperation o = (MHeroOperation)m;
                    o.ResHero = Hero("h2", "hero-2", 1);
                    o.ResHero.Mark = 1;
                    o.ResPlayerProfile = Reply(900, 10);
                    return m;
                };
                reborn.onClick(null);
                Assert.True(h.RunUntil(() => rebirth.back.activeSelf), Errors());
                MHeroOperation sent = h.Sent<MHeroOperation>();
                Assert.Equal(new object[] { MHeroOperationConstants.HERO_REBRITH, "h2", "bag" }, new object[] { sent.OpType, sent.HeroId, sent.BagId });
                Assert.Equal(1, (Vars["HeroList"] as List<DHero>).Find(x => x.Id_I == "h2").Level);
                // After the rebirth the button is disabled, h2 is back at level 1, and the returns
                // still show X800.
                Assert.False(rebirth.rebirthButton.isEnabled);
                Assert.Equal("X800", rebirth.backGirdTrans.GetComponentInChildren<UIAwardItemController>().resItemNum.text);
                h.RunUntil(() => false, 2);
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// Buying energy or gold: the diamond check comes first, then the VIP's remaining times for
        /// each purchase; with times left, a confirmed buy sends FULL_POWER or GIVE_MONEY.
        /// </summary>
        [Fact]
        public void BuyingEnergyOrGoldChecksDiamondsAndTimesThenRefills()
        {
            using (Host h = Home())
            {
                FullPowerDelegate buy = new GameObject().AddComponent<FullPowerDelegate>();
                // The two objects differ only in name, power+ and gold+, and one delegate serves
                // both.
                GameObject power = new GameObject("power+"), gold = new GameObject("gold+");
                DVip vip = Vars["DVip"] as DVip;
                buy.onClick(power);
                Assert.Equal("ui.confirmDlg.error.diamond is not enough", Closed(h));
                // With 60 diamonds the power buy is stopped by its times and the gold buy by its
                // own.
                Profile().CurRes[1] = 60;
                buy.onClick(power);
                Assert.Equal("ui.condirmDlg.error.buy power times is not enough", Closed(h));
                buy.onClick(gold);
                Assert.Equal("ui.buygold.notime", Closed(h));
                Assert.Empty(h.Server.Received);

                vip.PowerBuyTimes = vip.GoldBuyTimes = 2;
                h.Server.Responder = m =>
                {
                    MPlayerProfileOperation o = (MPlayerProfileOperation)m;
                    // The responder sets gold by OpType, 5100 for GIVE_MONEY and 100 otherwise,
                    // and copies OpType into the Mark of both the profile and the VIP data.
                    o.PlayerProfile = Reply(o.OpType == MPlayerProfileOperationConstants.GIVE_MONEY ? 5100 : 100, 10);
                    o.PlayerProfile.CurPower = 60;
                    o.PlayerProfile.Mark = o.OpType;
                    o.VipData = new DVip { Mark = o.OpType, PowerBuyTimes = 1, GoldBuyTimes = 1 };
                    return m;
                };
                buy.onClick(power);
                Assert.Equal("ui.confirmDlg.confirm.are you sure to buy power", Host.Dialog());
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.True(h.RunUntil(() => Profile().CurPower == 60), Errors());
                MPlayerProfileOperation sent = h.Sent<MPlayerProfileOperation>();
                Assert.Equal(new object[] { MPlayerProfileOperationConstants.FULL_POWER, "p1" }, new object[] { sent.OpType, sent.PlayerId });
                // The power label takes the reply's 60, and one power buy is left.
                Assert.Equal("60", UIMainController.Instance.powerRoot.Find("xianyou").GetComponent<UILabel>().text);
                Assert.Equal(1, (Vars["DVip"] as DVip).PowerBuyTimes);

                // 60 diamonds again, since the power reply left 10.
                Profile().CurRes[1] = 60;
                buy.onClick(gold);
                Host.Top<ConfirmDialogue>().onConfirm();
                Assert.True(h.RunUntil(() => UIMainController.Instance.goldLabel.text == "5100"), Errors());
                Assert.Equal(MPlayerProfileOperationConstants.GIVE_MONEY, h.Sent<MPlayerProfileOperation>().OpType);
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// The king skill choice panel opens with the clicked object as transData, and the passive
        /// skill delegate opens the combat prepare panel.
        /// </summary>
        [Fact]
        public void SkillChoicePanelsOpen()
        {
            using (Host h = Home())
            {
                GameObject choice = Player.Asset("UIKingSkillchoice");
                // Both assets get a UIController with an empty background name.
                choice.AddComponent<UIController>().backgroundName = "";
                GameObject prepare = Player.Asset("UICombatPrepareSkill");
                prepare.AddComponent<UIController>().backgroundName = "";
                OpenSkillChoiceDelegate open = new GameObject("UIKingDetail-1").AddComponent<OpenSkillChoiceDelegate>();
                open.uiRoot = open.gameObject;
                open.onClick(open.gameObject);
                Assert.True(h.RunUntil(() => Host.Top<UIController>() != null && Host.Top<UIController>().name == "UIKingSkillchoice"), Errors());
                Assert.Same(open.gameObject, Host.Top<UIController>().transData);
                new GameObject().AddComponent<PassiveSkillSelectDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIController>().name == "UICombatPrepareSkill"), Errors());
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// Placing a bag hero: the building info lists its heroes, slot 1 opens a list of bag
        /// heroes, and the pick sends HEROTOBUILDING and moves the hero from the bag to the main
        /// list.
        /// </summary>
        [Fact]
        public void ABagHeroIsPlacedInABuildingSlotFromTheList()
        {
            using (Host h = Home(e =>
            {
                e.HeroList = new List<DHero> { Hero("h1", "hero-1", 5) };
                DHero bagHero = Hero("hb", "hero-2", 2);
                // An empty HomeId keeps hb out of every building, so it is the only row offered.
                bagHero.HomeId = "";
                e.HeroBagList = new List<DHero> { bagHero };
            }))
            {
                UIBuildingInfoController info = HomeTests.InfoPanel();
                GameObject item = (GameObject)info.infoItemPrefab;
                LaunchScene.Child(item, "Add").AddComponent<NotCheckHeroInfoDelegate>().uiRoot = item;
                LaunchScene.Child(LaunchScene.Child(item, "Hero"), "Info").AddComponent<HeroInfoForBuildingDelegate>();
                HeroListPanel();
                Details();
                BuildingController b1 = HomeTests.City().buildingTable[0];
                // The building's button gets anniu1 as its selected button name before its click
                // opens the info panel.
                b1.buildedButtonCtrl.seclectButtonName = "anniu1";
                b1.buildedButtonCtrl.onClick();
                Assert.True(h.RunUntil(() => Host.Top<UIBuildingInfoController>() != null), Errors());
                info = Host.Top<UIBuildingInfoController>();
                // Page 0 shows h1, staying in b1, whose details open with reason building and only
                // the building actions.
                info.pageTrans.Find("0").GetComponentInChildren<HeroInfoForBuildingDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroInfoController>() != null), Errors());
                Assert.Equal("building", Host.Top<UIHeroInfoController>().reason);
                Assert.True(Host.Top<UIHeroInfoController>().noOperation && Host.Top<UIHeroInfoController>().bulidingRoot.gameObject.activeSelf);
                UIManager.Instance.popUI();

                info.pageTrans.Find("1").GetComponentInChildren<NotCheckHeroInfoDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroListController>() != null), Errors());
                UIHeroListController list = Host.Top<UIHeroListController>();
                Assert.Equal(new[] { "hb" }, list.showList.ConvertAll(x => x.Id_I).ToArray());
                h.Server.Responder = m =>
                {
                    MHeroOperation o = (MHeroOperation)m;
                    o.ResHero = Hero("hb", "hero-2", 2);
                    o.ResHero.Mark = 1;
                    o.ResBuilding = HomeTests.Building("b1", 0, "building-1", "h1", "hb");
                    o.ResBuilding.Mark = 1;
                    o.ResCity = new DCity { Id_I = "c1", Mark = 1, SlotType = 3 };
                    return m;
                };
                list.gridTrans.Find("0").GetComponentInChildren<UIHeroCommonListDelegate>().onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIBuildingInfoController>() == info), Errors());
                MHeroOperation sent = h.Sent<MHeroOperation>();
                // Pos 0 matches the position passed to HomeTests.Building for b1, BedPos 1 the
                // slot clicked, and the request carries the hero itself.
                Assert.Equal(new object[] { MHeroOperationConstants.HEROTOBUILDING, "c1", 0, 1, "hb" }, new object[] { sent.OpType, sent.CityId, sent.Pos, sent.BedPos, sent.ResHero.Id_I });
                Assert.Empty(Vars["HeroBagList"] as List<DHero>);
                Assert.Contains(Vars["HeroList"] as List<DHero>, x => x.Id_I == "hb");
                // The reply's building holds h1 and hb, and slot 1 of the stored building is hb.
                Assert.Equal("hb", b1.data.StayHero[1]);
                // The slot item gets its heroData once the panel has refreshed.
                Assert.True(h.RunUntil(() => info.pageTrans.Find("1").GetComponentInChildren<UIBuildingInfoItemController>().heroData != null), Errors());
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// A battle: the priest chases, waits and sings before attacking, damage lowers
        /// curBattle[2], a huge hit kills, and killing the monster leaves the priest in Victory.
        /// </summary>
        [Fact]
        public void BattleHeroesChaseAttackSingAndDie()
        {
            using (Host h = BattleTests.InBattle())
            {
                BattlePVEWorldController battle = BattleTests.Scene<BattlePVEWorldController>();
                battle.battleUIScript.GetComponentInChildren<StartBattleDelegate>().onClick(null);
                BattleHeroController warrior = battle.teamList.Find(x => x.data.Id_I == "h1"), priest = battle.teamList.Find(x => x.data.Id_I == "h3");
                List<string> priestStates = new List<string>();
                for (int i = 0; i < 200; i++)
                {
                    // A state is recorded only when it differs from the last one, so the array is
                    // the sequence of distinct states over 200 frames.
                    if (priestStates.Count == 0 || priestStates[priestStates.Count - 1] != priest.getCurStateName()) priestStates.Add(priest.getCurStateName());
                    h.RunUntil(() => false, 1);
                }
                Assert.Equal(new[] { "NORMAL", "CHASE", "ATTACK_WAIT", "SING", "ATTACK" }, priestStates.ToArray());
                Assert.Equal("ATTACK", warrior.getCurStateName());
                Assert.Same(battle.monsterCtrl, warrior.curTargetCtrl);

                float hp = priest.curBattle[2];
                // beHit takes damage as a negative value, and index 2 of curBattle falls by
                // exactly 10.
                priest.beHit(battle.monsterCtrl, -10, false, AttackType.NORMAL_ATTACK);
                Assert.Equal(hp - 10, priest.curBattle[2]);
                warrior.beHit(battle.monsterCtrl, -100000, false, AttackType.NORMAL_ATTACK);
                Assert.Equal("DIE", warrior.getCurStateName());
                // The dead warrior is deactivated within 1000 frames.
                Assert.True(h.RunUntil(() => !warrior.gameObject.activeSelf, 1000), Errors());

                battle.monsterCtrl.beHit(priest, -100000, false, AttackType.NORMAL_ATTACK);
                h.RunUntil(() => false, 5);
                Assert.Equal("Victory", priest.getCurStateName());
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// A dungeon team: a filled slot opens its hero's details, and an empty slot opens the hero
        /// list, which refuses a hero busy in another dungeon and refuses while the city has five
        /// fights, then fills d1 with a free hero.
        /// </summary>
        [Fact]
        public void ADungeonTeamTakesAFreeHeroButNotABusyOneNorAFifthFight()
        {
            using (Host h = DungeonTests.AtDungeons(e =>
            {
                e.DungeonList.Add(DungeonTests.Floor("d1", 1, 4, "h1"));
                // h1 sits in d1 and h4 in d2.
                e.HeroList.Find(x => x.Id_I == "h1").DungeonId = "d1";
                e.DungeonList.Add(DungeonTests.Floor("d2", 2, 4, "h4"));
                e.HeroList.Find(x => x.Id_I == "h4").DungeonId = "d2";
            }))
            {
                UIUndergroundInfoController info = DungeonTests.InfoPanel();
                for (int i = 1; i <= 5; i++) info.iconRoot.Find(i.ToString()).gameObject.AddComponent<HeroListDelegate>().uiRoot = info.gameObject;
                HeroListPanel();
                HomeTests.City().underTable[1].onClick();
                Assert.True(h.RunUntil(() => Host.Top<UIUndergroundInfoController>() != null), Errors());
                info = Host.Top<UIUndergroundInfoController>();
                Assert.Equal("d1", Vars["current_dungeon_id"]);
                Details();
                GameObject slot1 = info.iconRoot.Find("1").gameObject;
                slot1.GetComponent<HeroListDelegate>().onClick(slot1);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroInfoController>() != null), Errors());
                Assert.Equal(new[] { "h1", "dungeonTeam" }, new[] { Host.Top<UIHeroInfoController>().heroData.Id_I, Host.Top<UIHeroInfoController>().reason });
                UIManager.Instance.popUI();
                GameObject slot2 = info.iconRoot.Find("2").gameObject;
                slot2.GetComponent<HeroListDelegate>().onClick(slot2);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroListController>() != null), Errors());
                Assert.Equal("DungeonHeroList", Vars["heroList_click_type"]);
                UIHeroListController list = Host.Top<UIHeroListController>();
                Row(list, "h4").onClick(null);
                Assert.Equal("error.client.dungeon.heroBusy", Closed(h));
                DCity city = Vars["DCity"] as DCity;
                // Five entries in FightDungeon trip the fight limit.
                city.FightDungeon = new List<string> { "a", "b", "c", "d", "e" };
                Row(list, "h2").onClick(null);
                // This refusal is a plain string with a trailing space rather than a key.
                Assert.Equal("over dungeonFight ", Closed(h));
                Assert.Empty(h.Server.Received);

                city.FightDungeon.Clear();
                h.Server.Responder = m =>
                {
                    MDungeonOperation o = (MDungeonOperation)m;
                    DHero hero = Hero("h2", "hero-b1", 1);
                    hero.DungeonId = "d1";
                    hero.Mark = 1;
                    o.ResHeroList = new List<DHero> { hero };
                    // The reply's floor holds h1 and h2, so the floor ends with two heroes.
                    o.ResDungeon = DungeonTests.Floor("d1", 1, 4, "h1", "h2");
                    o.ResDungeon.Mark = 1;
                    return m;
                };
                Row(list, "h2").onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIUndergroundInfoController>() == info), Errors());
                MDungeonOperation sent = h.Sent<MDungeonOperation>();
                Assert.Equal(new object[] { MDungeonOperationConstants.FILL_DUNGEON, "d1", "h2" }, new object[] { sent.OpType, sent.DungeonId, sent.HeroIdList[0] });
                Assert.Equal("d1", (Vars["HeroList"] as List<DHero>).Find(x => x.Id_I == "h2").DungeonId);
                Assert.Equal(2, HomeTests.City().underTable[1].data.Heros.Count);
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// A world team slot writes the pick into the team variable under the slot's name, 2, and
        /// sends no dungeon request.
        /// </summary>
        [Fact]
        public void AWorldTeamSlotTakesAHeroWithoutAMessage()
        {
            using (Host h = BattleTests.InWorld(BattleTests.Team))
            {
                HeroListPanel();
                Vars["team"] = new Dictionary<string, string> { { "1", "h1" } };
                HeroListDelegate slot = new GameObject("2").AddComponent<HeroListDelegate>();
                // The type world parameter sends the slot to the world team rather than a dungeon.
                slot.stringParam = new StringCollection { keys = { "type" }, values = { "world" } };
                slot.onClick(slot.gameObject);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroListController>() != null), Errors());
                UIHeroListController list = Host.Top<UIHeroListController>();
                // h1, already in slot 1, is not offered.
                Assert.Equal(new[] { "h3" }, list.showList.ConvertAll(x => x.Id_I).ToArray());
                Row(list, "h3").onClick(null);
                Assert.True(h.RunUntil(() => Host.Top<UIHeroListController>() == null));
                Assert.Equal("h3", (Vars["team"] as Dictionary<string, string>)["2"]);
                Assert.Null(h.Sent<MDungeonOperation>());
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        /// <summary>
        /// An assist hero: the mage on a fighting floor attacks, sings and attacks again; clicking
        /// the guide NPC requests the wait hero, which walks to the floor, becomes its assistHero,
        /// attacks, goes home and is destroyed.
        /// </summary>
        [Fact]
        public void AnAssistHeroRunsToAFightingFloorAttacksSingsAndGoesHome()
        {
            using (Host h = DungeonTests.AtDungeons(e =>
            {
                // Floor d1 is fighting with h1 to h3.
                e.DungeonList.Add(DungeonTests.Floor("d1", 1, (int)DungeonState.DS_FIGHTING, "h1", "h2", "h3"));
                e.DungeonList[0].FightState = 1;
                foreach (string id in new[] { "h1", "h2", "h3" }) e.HeroList.Find(x => x.Id_I == id).DungeonId = "d1";
                // The city's wait hero is offered as an assist hero.
                e.CityProfile.WaitHero = Hero("h9", "hero-b1", 1);
                e.CityProfile.WaitHeroType = (int)GuideType.GT_ASSIST_FIGHT_HERO;
            }, home =>
            {
                NewbieTests.GuideNpc(home);
                // Both the home's role prefab and HomeHeroRoot get the listener, move and timing
                // actions from HomeHero.
                HomeHero(home.GetComponent<HomeController>().roleRoot);
                GameObject root = Player.Asset("HomeHeroRoot");
                root.AddComponent<ActionProcessor>().actionList = new ActionCollection();
                HomeHero(Host.Wire(root.AddComponent<HomeHeroController>()).gameObject);
                home.GetComponent<HomeController>().door.transform.position = new Vector3(-500, 0, 0);
                home.GetComponent<HomeController>().bottomRoot.GetComponent<DungeonController>().monsterRoot.Find("m-1/attack-4").localPosition = new Vector3(300, 0, 0);
            }))
            {
                DungeonController floor = HomeTests.City().underTable[1];
                // The floor's role at index 3 is a HomeHeroController already in ATTACK.
                HomeHeroController mage = (HomeHeroController)floor.roleTable[3];
                Assert.Equal("ATTACK", mage.getCurStateName());
                Assert.True(h.RunUntil(() => mage.avatorCtrl != null), Errors());
                // attack-over sends the mage into its sing animation yinchang and then attack2.
                mage.avatorCtrl.handleAnimationEvent("attack-over");
                Assert.True(h.RunUntil(() => mage.baseAnimation == "yinchang"), Errors());
                Assert.True(h.RunUntil(() => mage.baseAnimation == "attack2"), Errors());

                GameGuideNpcController npc = HomeTests.City().GetComponentInChildren<GameGuideNpcController>();
                HomeHeroController assist = npc.heroAnchor.Find("waitHero").GetComponent<HomeHeroController>();
                h.Server.Responder = m =>
                {
                    MCityWaitHero o = (MCityWaitHero)m;
                    o.ResHero = Hero("h9", "hero-b1", 1);
                    o.ResDungeon = (Vars["DungeonList"] as List<DDungeon>)[0];
                    return m;
                };
                // SendMessage calls the NPC's onClick by name.
                npc.SendMessage("onClick");
                Assert.True(h.RunUntil(() => assist.getCurStateName() == "GO_DUNGEON"), Errors());
                Assert.Equal(MCityWaitHeroConstants.GET_ASSIST_HERO, h.Sent<MCityWaitHero>().OpType);
                Assert.Equal("d1", h.Sent<MCityWaitHero>().DungeonId);
                // Unity's == reports the destroyed waiting hero as null once the floor's
                // assistHero exists.
                Assert.True(h.RunUntil(() => floor.assistHero != null && assist == null, 500), Errors());
                HomeHeroController helper = floor.assistHero;
                Assert.True(helper.isAssist);
                Assert.True(h.RunUntil(() => helper.getCurStateName() == "ATTACK", 500), Errors());
                Assert.True(h.RunUntil(() => helper.getCurStateName() == "GO_HOME", 400), Errors());
                Assert.True(h.RunUntil(() => helper == null, 500), Errors());
                Assert.True(Player.Exceptions.Count == 0, Errors());
            }
        }

        // ---- the Home scene and its panels, as the game's prefabs hold them ----

        static Dictionary<string, object> Vars { get { return FennoDexApplication.Instance.Variables; } }

        /// <summary>The player at Home (HomeTests.AtHome) with a voucher and the Global fireworks.</summary>
        internal static Host Home(Action<MEnterGame> state = null, Action<GameObject> home = null)
        {
            // Wraps HomeTests.AtHome. The state callback runs after the voucher list is set, so a
            // fact that adds to PropList keeps pr1 while one that replaces it would drop it.
            return HomeTests.AtHome(e =>
            {
                e.PropList = new List<DProp> { new DProp { Id_I = "pr1", RefId = "prop-1", PropNum = 2 } };
                if (state != null) state(e);
            }, p =>
            {
                // The firework asset gets its controller before the optional home callback runs.
                Player.Asset("firework").AddComponent<fireworkEffectController>();
                if (home != null) home(p);
            });
        }

        /// <summary>The tavern's draw options (UIPubHeroSummon) opened from the Home scene, timed or not.</summary>
        static UIPubHeroSummonController Tavern(Host h, bool isTime)
        {
            // Registers the tavern prefab and its item with five named textures; the item's In
            // child carries the click that opens a draw.
            UIPubHeroSummonController summon = Host.Prefab<UIPubHeroSummonController>("UIPubHeroSummon");
            summon.gridAnchor.gameObject.AddComponent<UIGrid>();
            UIPubHeroSummonItemController item = Host.Prefab<UIPubHeroSummonItemController>("SummonItem");
            foreach (string name in new[] { "jiuguan1", "jiuguan2", "jiuguan3", "jiuguan4", "jiuguan5" })
                item.textureList.Add(new Texture2D(1, 1) { name = name });
            LaunchScene.Child(item.gameObject, "In").AddComponent<K0.PubHeroSummonInDelegate>().root = item;
            summon.pubHeroSummonItem = item.gameObject;
            // isTime in Vars chooses between the timed and fixed draws.
            Vars["isTime"] = isTime;
            new GameObject().AddComponent<HotelSummonHeroDelegate>().onClick(null);
            Assert.True(h.RunUntil(() => Host.Top<UIPubHeroSummonController>() != null));
            return Host.Top<UIPubHeroSummonController>();
        }

        /// <summary>Confirms the dialog that the job raises.</summary>
        static void Confirm(Host h)
        {
            // Waits for the dialog and accepts it.
            Assert.True(h.RunUntil(() => Host.Top<ConfirmDialogue>() != null), Errors());
            Host.Top<ConfirmDialogue>().onConfirm();
        }

        internal static DHero Hero(string id, string refId, int level)
        {
            // Star 1, skills at level 1, six battle buffs, five element buffs and fifteen extended
            // buffs; HomeId b1 puts the hero in building b1, and an empty DungeonId keeps it out
            // of dungeons.
            return new DHero { Id_I = id, RefId = refId, Level = level, Star = 1, BattleBuff = new List<double> { 0, 0, 0, 0, 0, 0 }, ElementBuff = new List<int> { 0, 0, 0, 0, 0 }, ExtendBuff = new List<double>(new double[15]),
                DungeonId = "", HomeId = "b1", Equip = new List<DEquip>(), ActiveSkillLv = 1, PassiveSkillLv = 1 };
        }

        /// <summary>The hero list panel (UIBagHeroList): bag and job toggles, the grid and its rows.</summary>
        internal static UIHeroListController HeroListPanel()
        {
            UIHeroListController list = Host.Prefab<UIHeroListController>("UIBagHeroList");
            list.gridTrans.gameObject.AddComponent<UIGrid>();
            // Two bag toggles and four job toggles, with bag 0 and job 0 on as the default filter.
            for (int i = 0; i < 2; i++) list.heroBagToggles.Add(LaunchScene.Child(list.gameObject, "bag" + i).AddComponent<UIToggle>());
            for (int i = 0; i < 4; i++) list.jobToggles.Add(LaunchScene.Child(list.gameObject, "job" + i).AddComponent<UIToggle>());
            list.heroBagToggles[0].value = list.jobToggles[0].value = true;
            LaunchScene.Child(list.gameObject, "Filter").AddComponent<HeroListToggleDelegate>().uiRootCtrl = list;
            UIHeroCommonListItemController row = Host.Prefab<UIHeroCommonListItemController>("HeroRow");
            // battlePropretyLabels is filled by index 0 to 3, so the row prefab's array already
            // has four slots.
            for (int i = 0; i < 4; i++) row.battlePropretyLabels[i] = LaunchScene.Child(row.gameObject, "bp" + i).AddComponent<UILabel>();
            for (int i = 1; i <= 5; i++) LaunchScene.Child(row.starRoot.gameObject, "xing-" + i);
            row.roleRoot = Host.Prefab<UIHeroController>("HeroRowRole").gameObject;
            // The Click child holds the row's UIHeroCommonListDelegate, which Row() and the facts
            // click.
            LaunchScene.Child(row.gameObject, "Click").AddComponent<UIHeroCommonListDelegate>().rootCtrl = row;
            list.itemPrefab = row.gameObject;
            return list;
        }

        /// <summary>The hero details panel (UIHeroInfo_now): labels, stars, elements, attributes, action groups, skills.</summary>
        internal static UIHeroInfoController Details()
        {
            UIHeroInfoController info = Host.Prefab<UIHeroInfoController>("UIHeroInfo_now");
            info.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            info.girdTrans.gameObject.AddComponent<UIGrid>();
            // Each equipment anchor gets an anchor child.
            foreach (Transform anchor in new[] { info.weaponAnchorR, info.shieldAnchor, info.headAnchor, info.upperAnchor, info.lowerAnchor }) LaunchScene.Child(anchor.gameObject, "anchor");
            Stars(info.starRoot);
            for (int i = 1; i <= 5; i++)
            {
                // Element rows 1 to 5 each hold a wenzi label and a shuzidi/shuzi label, which the
                // details fact reads.
                GameObject element = LaunchScene.Child(info.elementRoot, i.ToString());
                LaunchScene.Child(element, "wenzi").AddComponent<UILabel>();
                LaunchScene.Child(LaunchScene.Child(element, "shuzidi"), "shuzi").AddComponent<UILabel>();
            }
            for (int i = 1; i <= 6; i++) LaunchScene.Child(info.attributeRoot, "ShuZhi" + i).AddComponent<UILabel>();
            info.LevelTwoAttribute = Labels(info.gameObject, 7);
            // tupo, shengxing and QiangHua each get an OpenHeroOperationDelegate, and the facts
            // click each with its own object.
            foreach (string name in new[] { "tupo", "shengxing", "QiangHua" })
            {
                GameObject button = LaunchScene.Child(info.normalRoot.gameObject, name);
                button.AddComponent<UIButton>();
                button.AddComponent<OpenHeroOperationDelegate>().uiRoot = info.gameObject;
            }
            LaunchScene.Child(info.backpackRoot.gameObject, "QuZhu").AddComponent<UIButton>();
            info.quzhuRoot.gameObject.AddComponent<UIButton>();
            LaunchScene.Child(info.bulidingRoot.gameObject, "SetTeam").AddComponent<UIButton>();
            info.eatExpButton.AddComponent<BoxCollider>();
            info.avatorPrefab = Host.Prefab<UIHeroController>("InfoRole").gameObject;
            UISkillController skill = Host.Prefab<UISkillController>("SkillItem");
            LaunchScene.Child(skill.gameObject, "Tips").AddComponent<SkillTipsDelegate>().ctrl = skill;
            HeroSkillUpgradeDelegate upgrade = skill.button.gameObject.AddComponent<HeroSkillUpgradeDelegate>();
            upgrade.uiRoot = skill;
            ResetSkillPointDelegate reset = LaunchScene.Child(info.gameObject, "BuyPoints").AddComponent<ResetSkillPointDelegate>();
            reset.uiRootCtrl = info;
            info.skillItemObj = skill.gameObject;
            // Right and Left share the panel and the same two buttons, you and zuo.
            HeroInfoRightDelegate right = LaunchScene.Child(info.gameObject, "Right").AddComponent<HeroInfoRightDelegate>();
            HeroInfoLeftDelegate left = LaunchScene.Child(info.gameObject, "Left").AddComponent<HeroInfoLeftDelegate>();
            right.uiRoot = left.uiRoot = info.gameObject;
            right.rightButton = left.rightButton = info.you;
            right.leftButton = left.leftButton = info.zuo;
            return info;
        }

        /// <summary>The hero list from the main menu, then the details of the row named row.</summary>
        internal static UIHeroInfoController OpenDetails(Host h, string row)
        {
            // Both panels are registered before the main menu's bag button opens the list.
            HeroListPanel();
            Details();
            new GameObject().AddComponent<OpenHeroBagListDelegate>().onClick(null);
            Assert.True(h.RunUntil(() => Host.Top<UIHeroListController>() != null), Errors());
            Host.Top<UIHeroListController>().gridTrans.Find(row).GetComponentInChildren<UIHeroCommonListDelegate>().onClick(null);
            Assert.True(h.RunUntil(() => Host.Top<UIHeroInfoController>() != null), Errors());
            // Two frames let the details panel finish building.
            h.RunUntil(() => false, 2);
            return Host.Top<UIHeroInfoController>();
        }

        /// <summary>The role prefab that hero head textures are drawn from (UIRoleRoot).</summary>
        internal static void RoleRoot()
        {
            LaunchScene.Child(Host.Prefab<UIHeroController>("UIRoleRoot").gameObject, "cameraAnchor");
        }

        /// <summary>Taps a chip's row of the equipment chip list (UIEquipChip), which opens its synthetic panel.</summary>
        internal static void ChooseChip(DChip chip)
        {
            // The row's parent panel is inactive and only supplies the uiRoot the row refers to.
            UIEquipChipIconController row = new GameObject("row").AddComponent<UIEquipChipIconController>();
            row.equipData = chip;
            GameObject chips = new GameObject("UIEquipChip");
            chips.SetActive(false);
            row.uiRoot = chips.AddComponent<UIEquipChipController>();
            ChooseChipDelegate choose = LaunchScene.Child(row.gameObject, "Button").AddComponent<ChooseChipDelegate>();
            choose.uiRoot = row.gameObject;
            choose.onClick(choose.gameObject);
        }

        static void Stars(Transform root)
        {
            // Children named 1 to 5, as star rows are looked up by digit name.
            for (int i = 1; i <= 5; i++) LaunchScene.Child(root.gameObject, i.ToString());
        }

        static UILabel[] Labels(GameObject parent, int n)
        {
            UILabel[] labels = new UILabel[n];
            // Labels named label0 onwards, returned in index order.
            for (int i = 0; i < n; i++) labels[i] = LaunchScene.Child(parent, "label" + i).AddComponent<UILabel>();
            return labels;
        }

        /// <summary>The profile a reply carries: a newer mark, the player's level and tasks, gold and diamonds.</summary>
        static DPlayerProfile Reply(long gold, long diamonds, int skillPoints = 0)
        {
            // Id p1 is the PlayerId the power request carries; Mark 1 and level 3 come with every
            // reply.
            return new DPlayerProfile { Id_I = "p1", NickName_K = "Hero", Level = 3, Mark = 1, CurSkillPoint = skillPoints, CurRes = new List<long> { gold, diamonds }, TaskList = new List<DTask>() };
        }

        /// <summary>The text of the dialog the job raises, which is then closed.</summary>
        static string Closed(Host h)
        {
            // Waits for the dialog, keeps its text, accepts it and lets two frames pass.
            Assert.True(h.RunUntil(() => Host.Dialog() != null), Errors());
            string text = Host.Dialog();
            Host.Top<ConfirmDialogue>().onConfirm();
            h.RunUntil(() => false, 2);
            return text;
        }

        /// <summary>The rebirth and smelt panel opened from the main menu, past its level gate (the player levels up to 6).</summary>
        static UIRebrithHeroController RebirthPanel(Host h)
        {
            // Builds four smelt slots, the slot prefab with Open and Cancel, the returns item, and
            // the Smelt, AutoChips, Rebirth and Pick buttons.
            UIRebrithHeroController panel = Host.Prefab<UIRebrithHeroController>("UIRebirthHero");
            panel.girdTrans.gameObject.AddComponent<UIGrid>();
            panel.rebirthToggle.value = true;
            panel.smeltHeroTrans = new Transform[4];
            for (int i = 0; i < 4; i++) panel.smeltHeroTrans[i] = LaunchScene.Child(panel.gameObject, "slot" + i).transform;
            UIHeroSmeltItemController slot = Host.Prefab<UIHeroSmeltItemController>("SmeltSlot");
            LaunchScene.Child(slot.gameObject, "Open").AddComponent<OpenHeroSmeltListDelegate>().rootCtrl = slot;
            LaunchScene.Child(slot.gameObject, "Cancel").AddComponent<CancelSmeltHeroListDelegate>().rootCtrl = slot;
            panel.smeltItemObj = slot.gameObject;
            UIAwardItemController back = Host.Prefab<UIAwardItemController>("BackItem");
            back.textureNames = new StringCollection { keys = { "gold" }, values = { "icon-gold" } };
            panel.backObj = back.gameObject;
            panel.roleRoot = Host.Prefab<UIHeroController>("RebirthRole").gameObject;
            LaunchScene.Child(panel.starRoot.gameObject, "sijiao").AddComponent<UISprite>();
            for (int i = 1; i <= 5; i++) LaunchScene.Child(panel.starRoot.gameObject, "xing-" + i);
            LaunchScene.Child(panel.gameObject, "Smelt").AddComponent<SmeltHeroDelegate>().root = panel.gameObject;
            LaunchScene.Child(panel.gameObject, "AutoChips").AddComponent<AutoSmeltHeroChipDelegate>().rootCtrl = panel;
            K0.RebrithHeroDelegate reborn = LaunchScene.Child(panel.gameObject, "Rebirth").AddComponent<K0.RebrithHeroDelegate>();
            reborn.root = panel.gameObject;
            LaunchScene.Child(panel.gameObject, "Pick").AddComponent<OpenRebirthHeroListDelegate>();
            RoleRoot();
            (Vars["DGlobalProfile"] as com.model.thrift.global.DGlobalProfile).RebirthHeroBackPercent = 0.8;
            // RebirthHeroBackPercent 0.8 is set above; opening then needs level above five, so the
            // first open is refused, level 6 opens it, and ui-rebirth becomes 2.
            PopUIHeroBagDelegate open = new GameObject().AddComponent<PopUIHeroBagDelegate>();
            open.uiName = "UIRebirthHero";
            open.bundleName = "Global";
            open.onClick(null);
            Assert.Equal("ui.rebirth.overlv5", Closed(h));
            Profile().Level = 6;
            open.onClick(null);
            h.RunUntil(() => false, 2);
            Assert.Equal(2, PlayerPrefs.GetInt("ui-rebirth"));
            return Host.Top<UIRebrithHeroController>();
        }

        /// <summary>The click on the list row of the hero id.</summary>
        static UIHeroCommonListDelegate Row(UIHeroListController list, string id)
        {
            // Returns the click of the first row whose hero has the id, or null when no row has
            // it.
            foreach (UIHeroCommonListItemController row in list.gridTrans.GetComponentsInChildren<UIHeroCommonListItemController>())
                if (row.heroData.Id_I == id) return row.GetComponentInChildren<UIHeroCommonListDelegate>();
            return null;
        }

        /// <summary>What the home hero's prefab holds for its moves and attacks: its listener, quick moves and runs,
        /// the idle and sing timers, and an avatar loaded wherever the camera is.</summary>
        static void HomeHero(GameObject role)
        {
            // Distance and cache thresholds of 100000 are set on the controller, and both move
            // actions get speed 2000.
            role.AddComponent<HomeHeroActionListener>();
            HomeHeroController hero = role.GetComponent<HomeHeroController>();
            hero.distanceX = hero.distanceY = hero.cacheX = hero.cacheY = 100000;
            foreach (string key in new[] { "Game.MoveTo", "Game.RunTo" })
            {
                MoveToAction move = LaunchScene.AddAction<MoveToAction>(role, role, key);
                move.roleObject = role;
                move.speed = 2000;
            }
            // Game.IdleTiming and Game.SingTiming get TimingActions.
            foreach (string key in new[] { "Game.IdleTiming", "Game.SingTiming" }) LaunchScene.AddAction<TimingAction>(role, role, key);
        }

        /// <summary>
        /// The stored player profile in Vars.
        /// </summary>
        static DPlayerProfile Profile() { return Vars["DPlayerProfile"] as DPlayerProfile; }

        /// <summary>The draw panel: its avatar, the three draw buttons and what their reveal shows, its confirm actions.</summary>
        static UIPubHeroExtractionController Extraction()
        {
            // Registers the draw panel with its avatar listener, its three confirm actions, and
            // the summon delegate with its buttons and reveal cards.
            UIPubHeroExtractionController c = Host.Prefab<UIPubHeroExtractionController>("UIPubHeroExtraction");
            c.avatorObj.AddComponent<Animator>();
            c.avatorObj.AddComponent<AnimationEventListener>();
            c.gameObject.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            LaunchScene.AddAction<SummonOneHeroConfirmAction>(c.gameObject, c.gameObject, "Game.SummonOneHero");
            LaunchScene.AddAction<BuyFieldAction>(c.gameObject, c.gameObject, "Game.BuyField");
            LaunchScene.AddAction<SummonHeroToChipsConfirmAction>(c.gameObject, c.gameObject, "Game.HeroToChips");
            SummonHeroDelegate d = LaunchScene.Child(c.gameObject, "Summon").AddComponent<SummonHeroDelegate>();
            d.uiRoot = c.gameObject;
            Host.Wire(d);
            // The three draw buttons are given the names they carry in the panel, and the facts
            // click each by its object.
            d.summonOneButton.name = "1chouqu";
            d.summonTenButton.name = "10chouqu";
            d.summonSpecButton.name = "lijuan";
            // summonTen gets ten slots 1 to 10 and summonOne a slot 1 for the reveal cards.
            for (int i = 1; i <= 10; i++) LaunchScene.Child(d.summonTen, i.ToString());
            LaunchScene.Child(d.summonOne, "1");
            // The five buttons get colliders.
            foreach (UIButton b in new[] { d.payButton, d.summonOneButton, d.summonTenButton, d.summonSpecButton, d.heroPreview }) b.gameObject.AddComponent<BoxCollider>();
            d.heroPrefab = Host.Prefab<UIHeroController>("SummonedHero").gameObject;
            d.heroPrefab.AddComponent<ActionProcessor>().actionList = new ActionCollection();
            // The summoned hero moves with a UIMoveToAction under Game.MoveTo.
            LaunchScene.AddAction<UIMoveToAction>(d.heroPrefab, d.heroPrefab, "Game.MoveTo").roleObject = d.heroPrefab;
            UIPubHeroExtractionItemController card = Host.Prefab<UIPubHeroExtractionItemController>("SummonedCard");
            for (int i = 0; i < 5; i++) LaunchScene.Child(card.starRoot.gameObject, i.ToString());
            card.heroObj = d.heroPrefab;
            d.heroInfoPrefab = card.gameObject;
            LaunchScene.Child(c.gameObject, "Ten").AddComponent<SummonTenHeroDelegate>().uiRoot = c.gameObject;
            // Gain and GainTen point at the same SummonHeroDelegate whose results they close.
            LaunchScene.Child(c.gameObject, "Gain").AddComponent<GainHeroDelegate>().summonHero = d;
            LaunchScene.Child(c.gameObject, "GainTen").AddComponent<GainHeroListDelegate>().summonHero = d;
            return c;
        }

        static string[] Names(Transform parent)
        {
            // Child names in sibling order.
            List<string> names = new List<string>();
            foreach (Transform t in parent) names.Add(t.name);
            return names.ToArray();
        }

        static string Errors()
        {
            // The player's exceptions, one per line.
            return string.Join("\n", Player.Exceptions);
        }
    }
}
