using System;
using System.Collections.Generic;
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
    /// <summary>Shops, VIP and diamonds, activities, sign-in, gift code: each job from its entry in the Home scene.</summary>
    public class ShopTests
    {
        static Dictionary<string, object> Vars { get { return FennoDexApplication.Instance.Variables; } }

        /// <summary>In the game at Home (whose prefab opens panels on "Game.PopUI"), with a shop and VIP record.</summary>
        static Host Home(Action<MEnterGame> state = null, Action<GameObject> home = null)
        {
            return Host.InGame(e =>
            {
                e.PlayerProfile.CurRes = new List<long> { 5000, 300 };
                e.PlayerProfile.HeroRes = 40;
                e.PlayerProfile.PvpRes = 7;
                e.ResShop = new DShop
                {
                    GeneralAwardIdList = new List<string> { "s1", "null", "s-unknown" },
                    PvpAwardIdList = new List<string>(), GuildAwardIdList = new List<string>(), ActivityAwardIdList = new List<string>(), KingAwardIdList = new List<string>(),
                    HeroSoulAwardIdList = new List<string> { "hs1" },
                    PerShopButTotalTimes = new Dictionary<string, int> { { "normal", 9 } },
                    NextRefreshTime = 201612132530L,
                };
                e.VipData = new DVip { VipLevel = 2, FreeRefreshTimes = 0, PerShopFreeRefreshTimes = new Dictionary<string, int> { { "heroSoul", 3 } } };
                if (state != null) state(e);
            }, h =>
            {
                LaunchScene.AddAction<PopUIAction>(h, h, "Game.PopUI");
                if (home != null) home(h);
            });
        }

        /// <summary>The UIShop-2 prefab: UIShopController with its widgets, six toggles, the numbered slots and the
        /// slot item prefab; the currency atlas holds the icons.</summary>
        static void ShopPanel()
        {
            UIShopItemController item = Host.Prefab<UIShopItemController>("ShopItem");
            LaunchScene.Child(item.gameObject, "1");
            item.textureNames = new StringCollection();
            item.textureNames.keys.Add("gold");
            item.textureNames.values.Add("ui-icon-jinbi");
            UIShopController shop = Host.Prefab<UIShopController>("UIShop-2");
            shop.shopIcon = item.gameObject;
            shop.toggle = new UIToggle[6];
            for (int i = 0; i < 6; i++) shop.toggle[i] = LaunchScene.Child(shop.gameObject, "Toggle" + i).AddComponent<UIToggle>();
            for (int i = 1; i <= 3; i++) LaunchScene.Child(shop.itemTrans.gameObject, i.ToString());
            shop.chooseS.atlas = shop.gameObject.AddComponent<UIAtlas>();
            foreach (string icon in new[] { "ui-icon-daibi-2", "ui-icon-daibi-4", "ui-icon-daibi-5", "ui-icon-daibi-6", "ui-icon-daibi-3", "ui-icon-daibi-1" })
                shop.chooseS.atlas.spriteList.Add(new UISpriteData { name = icon, width = 20, height = 10 });
        }

        static UIShopItemController Slot(UIShopController shop, int i)
        {
            return shop.itemTrans.Find(i.ToString()).GetChild(0).GetComponent<UIShopItemController>();
        }

        [Fact]
        public void TheShopOpensFromTheSmelterOnTheHeroSoulShopAndEachShopShowsItsItemsPricesAndBalance()
        {
            using (Host h = Home())
            {
                ShopPanel();
                UIRebrithHeroController smelter = new GameObject("UIRebirth").AddComponent<UIRebrithHeroController>();
                OpenShopFromSmeltDelegate open = LaunchScene.Child(smelter.gameObject, "Shop").AddComponent<OpenShopFromSmeltDelegate>();
                open.rootCtrl = smelter;
                open.onClick(open.gameObject);
                Assert.True(h.RunUntil(() => Host.Top<UIShopController>() != null), string.Join("\n", Player.Exceptions));

                UIShopController shop = Host.Top<UIShopController>();
                Assert.Equal("heroSoul", shop.type);
                Assert.Equal("heroSoul", Vars["shopType"]);
                Assert.True(shop.toggle[5].value);
                Assert.Equal("40", shop.cornNum.text);
                Assert.Equal("ui-icon-daibi-6", shop.cornS.spriteName);
                Assert.Equal("35", shop.diamondPrice.text);
                Assert.False(shop.summonGoldButton.gameObject.activeSelf);
                Assert.Equal("12", Slot(shop, 1).price.text);
                Assert.Equal("hs1", Slot(shop, 1).shopItemId);
                // Free refreshes left in this shop hide the paid refresh.
                Assert.True(shop.freeTimes.activeSelf);
                Assert.False(shop.refreshGameobj.activeSelf);
                Assert.Equal("ui.shop.nexttime01:30", shop.weekDate.text);

                // The normal shop: the VIP discount floored, a sold-out and an unknown slot, the refresh price of the ninth refresh.
                shop.refreshShop("normal");
                Assert.Equal("normal", Vars["shopType"]);
                Assert.Equal("127", Slot(shop, 1).price.text);
                Assert.Equal("X500", Slot(shop, 1).resItemNum.text);
                Assert.True(Slot(shop, 2).slotOut.activeSelf);
                Assert.True(Slot(shop, 3).slotOut.activeSelf);
                Assert.False(Slot(shop, 1).slotOut.activeSelf);
                Assert.Equal("5000", shop.cornNum.text);
                Assert.Equal("40", shop.refreshPrice.text);
                Assert.True(shop.refreshButton.isEnabled);
                Assert.True(shop.refreshGameobj.activeSelf);
                Assert.False(shop.summonDiamondButton.isEnabled);
                Assert.True(shop.summonGoldButton.isEnabled);
                Assert.Empty(Player.Exceptions);
            }
        }
    }
}
