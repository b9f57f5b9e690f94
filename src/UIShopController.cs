/*
 * Builds the item shop screen for six shop kinds, using spec tables and the shop, player and VIP
 * data stored in FennoDexApplication.Instance.Variables. Each init*ShopList method runs the same
 * steps. It skips work when that kind is already shown and fefresh is false, publishes "shopType",
 * and reads the kind's IShopPrice. It then calls refresh, which reloads profile and shop, then
 * sets the summon buttons and fills the numbered slots under itemTrans. refresh must run before
 * the balance checks that read profile. refreshShop sets fefresh so that the next init call
 * rebuilds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using FennoDex.Application;


/// <summary>
/// All six shop kinds share one set of slots, labels and buttons, so only the last list built is
/// visible.
/// </summary>
public class UIShopController : UIController
{
    /// <summary>
    /// Prefab copied into a numbered slot only when that slot has no child yet; later builds reuse
    /// the copy.
    /// </summary>
    public GameObject shopIcon;
    public GameObject mask;
    /// <summary>
    /// freeTimes and refreshGameobj are always switched opposite to each other by buyState.
    /// </summary>
    public GameObject freeTimes;
    public GameObject refreshGameobj;

    public UnityEngine.Object UIShopEquipIcon;
    /// <summary>
    /// Parent of the slots, whose children are named "1", "2" and so on; a list with n ids needs
    /// children "1" to "n", or FindChild returns null.
    /// </summary>
    public Transform itemTrans;
    /// <summary>
    /// Shows the player's balance of the currency used by the shop kind on screen.
    /// </summary>
    public UILabel cornNum;
    public UILabel freeTimesLabel;
    public UISprite cornS;
    public com.model.bean.game.spec.IEquip[] equipInfo;//装备
    public UILabel diamondPrice;
    public UILabel refreshPrice;
    public UILabel goldPrice;
    public UILabel weekDate;
    public  UISprite chooseS;

    public UIButton summonDiamondButton;
    public UIButton summonGoldButton;
    public UIButton refreshButton;

    /// <summary>
    /// Tab order used by init: 0 normal, 1 pvp, 2 guild, 3 kingdom, 4 the "Rebirth" activity shop,
    /// 5 heroSoul.
    /// </summary>
    public UIToggle[] toggle;//toggle的数组

    /// <summary>
    /// city, profile and shop stay null until the first refresh call assigns them from Variables.
    /// </summary>
    private com.model.thrift.game.DCity city;
    private JsonData str;
    private com.model.thrift.game.DPlayerProfile profile;
    private com.model.thrift.game.DShop shop;
    /// <summary>
    /// Cleared whenever a slot gets a valid spec item; if still true after a build, the diamond
    /// summon button is disabled.
    /// </summary>
    private bool isEmpty;

    /// <summary>
    /// Shop kind currently shown; each init method assigns it and compares against it to skip
    /// repeated builds.
    /// </summary>
    public string type { get; set; }

    /// <summary>
    /// When true, the next init call rebuilds even if its kind is already shown; refreshShop sets
    /// it.
    /// </summary>
    public bool fefresh { get; set; }

    /// <summary>
    /// Loads the string table used by buyState; refresh loads it again, so labels do not depend on
    /// Start having run.
    /// </summary>
    private void Start()
    {
        initBackground();
        str = FennoDexApplication.Instance.Config["string"] as JsonData;
    }

    /// <summary>
    /// param must be a string; any other type makes the cast throw, and null makes StartsWith
    /// throw.
    /// </summary>
    public override void init(object param)
    {
        string startType = (string)param;
        initPvpShopList();
        initKingdomShopList();
        initGuildShopList();
        initActivityShopList();
		initHeroSoulShopList();
        initShopList();
        // Because type is now "normal", the chosen non-Home branch rebuilds its kind, while the
        // Home branch returns early with the normal list already shown. A prefix matching none of
        // these leaves the normal list shown and sets no toggle.
        if (startType.StartsWith("Home"))
        {
            toggle[0].value = true;
            initShopList();
        }
        else if (startType.StartsWith("Pvp"))
        {
            initPvpShopList();
            toggle[1].value = true;
        }
        else if (startType.StartsWith("King"))
        {
            initKingdomShopList();
            toggle[3].value = true;
        }
        else if (startType.StartsWith("Guild"))
        {
            initGuildShopList();
            toggle[2].value = true;
        }
        else if (startType.StartsWith("Rebirth"))
        {
            initActivityShopList();
            toggle[4].value = true;
        }else if (startType.StartsWith("heroSoul"))
        {
            initHeroSoulShopList();
            toggle[5].value = true;
        }
        UIManager.waiting.hide();
    }

    void OnEnable()
    {
        // Registers this GameObject under "shopUI" so other code can reach the open shop;
        // OnDisable clears the entry.
        FennoDex.Util.LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "shopUI", this.gameObject);
        // On the first enable type is usually still null, so nothing is rebuilt until init runs.
        refreshShop(type);
    }

    /// <summary>
    /// Forces a rebuild of the named kind by setting fefresh before dispatching. A null type
    /// changes nothing. An unrecognised string leaves fefresh true, so the next init call for the
    /// current kind rebuilds instead of returning early.
    /// </summary>
    public void refreshShop(string type)
    {
        if (type != null)
        {
            fefresh = true;
            if (type == "normal")
            {
                initShopList();
            }
            if (type == "pvp")
            {
                initPvpShopList();
            }
            if (type == "guild")
            {
                initGuildShopList();
            }
            if (type == "activity")
            {
                initActivityShopList();
            }
            if (type == "kingdom")
            {
                initKingdomShopList();
            }

            if (type == "heroSoul")
            {
                initHeroSoulShopList();
            }
        }
    }

    /// <summary>
    /// Normal shop: the only kind that shows the gold summon button. Price[0] is the gold price and
    /// Price[1] the diamond price, checked against CurRes[0] and CurRes[1].
    /// </summary>
    public void initShopList()
    {
        if (type == "normal" &&!fefresh)
        {
            return;
        }
        fefresh = false;
        summonGoldButton.gameObject.SetActive(true);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "shopType", "normal");
        com.model.bean.game.spec.IShopPrice shopInfo = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IShopPrice>("normal");
        diamondPrice.text = shopInfo.Price[1].ToString();
        goldPrice.text = shopInfo.Price[0].ToString();
        type = "normal";
        // Must come before the checks below, because refresh assigns profile and shop.
        refresh(shopInfo);


        // A button is enabled when the price does not exceed the balance; for example, price 200
        // with balance 200 enables it.
        if (shopInfo.Price[1] > profile.CurRes[1])
        {
            summonDiamondButton.isEnabled = false;
        }
        else
        {
            summonDiamondButton.isEnabled = true;
        }
        if (shopInfo.Price[0] > profile.CurRes[0])
        {
            summonGoldButton.isEnabled = false;
        }
        else
        {
            summonGoldButton.isEnabled = true;
        }

        chooseS.spriteName = "ui-icon-daibi-2";
        UISpriteData sprite3 = chooseS.atlas.GetSprite(chooseS.spriteName);
        chooseS.SetDimensions(sprite3.width, sprite3.height);

        cornS.spriteName = "ui-icon-daibi-1";
        com.model.bean.game.spec.IConstant iConstant = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IConstant>("constant-20");
        // A gold balance above the "constant-20" spec value is shown as the fixed text "99999999"
        // instead of the real number.
        if (profile.CurRes[0] > iConstant.Value)
        {
            cornNum.text = "99999999";
        }
        else
        {
            cornNum.text = profile.CurRes[0].ToString();
        }
        List<string> heroIds = shop.GeneralAwardIdList;
        // Slot i is 1-based and shows heroIds[i - 1]; for example, three ids fill slots "1", "2"
        // and "3". Slots beyond the list keep whatever an earlier build put there.
        for (int i = 1; i <= heroIds.Count; i++)
        {
            UIShopItemController fourItem = null;
            if (itemTrans.FindChild(i.ToString()).childCount != 0)
            {
                // Reuses the item already placed in this slot, so rebuilding does not stack
                // duplicates.
                fourItem =  itemTrans.FindChild(i.ToString()).GetChild(0).GetComponent<UIShopItemController>();
            }
            else
            {
                GameObject fourGo = Instantiate(shopIcon) as GameObject;
                // Parents the new item under slot i through LuaUtil, passing i as the index.
                LuaUtil.initGameObject(fourGo,itemTrans.FindChild(i.ToString()),i);
                fourItem = fourGo.GetComponent<UIShopItemController>();
            }

            // The literal string "null" marks an empty slot: show slotOut and hide the item and
            // its child "1".
            if (heroIds[i - 1].Equals("null"))
            {
                fourItem.slotOut.SetActive(true);
                fourItem.heroAndEquipItem.SetActive(false);
                fourItem.transform.FindChild("1").gameObject.SetActive(false);
            }
            else
            {
                com.model.bean.game.spec.IShop shopItem = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IShop>(heroIds[i - 1]);
                // An id with no spec entry is shown the same way as an empty slot.
                if (shopItem == null)
                {
                    fourItem.slotOut.SetActive(true);
                    fourItem.heroAndEquipItem.SetActive(false);
                    fourItem.transform.FindChild("1").gameObject.SetActive(false);
                }
                else
                {
                    fourItem.slotOut.SetActive(false);
                    fourItem.heroAndEquipItem.SetActive(true);
                    fourItem.transform.FindChild("1").gameObject.SetActive(true);
                    isEmpty = false;
                    fourItem.resIcon.spriteName="ui-icon-daibi-1";
                    Debug.Log(heroIds[i - 1]);
                    // Only the normal shop applies the VIP gold discount, floored to a whole
                    // number; for example, DrawPrice 100 with discount 0.8 shows "80".
                    fourItem.price.text = Mathf.FloorToInt(shopItem.DrawPrice * VipPrivilegeManager.instance.getVipGoldShopDiscount()).ToString();
                    // The "itemName", "itemNum" and "shopItemId" keys are what InitItem reads to
                    // build the slot.
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    param.Add("itemName", shopItem.PropId);
                    param.Add("itemNum", shopItem.PropNum);
                    param.Add("shopItemId", shopItem.Id);
                    fourItem.InitItem(param);
                }
            }
        }
        // With no valid item, gold summon stays enabled while diamond summon is disabled.
        if (isEmpty)
        {
            summonGoldButton.isEnabled = true;
            summonDiamondButton.isEnabled = false;
        }
    }

    /// <summary>
    /// PvP shop: hides the gold button, takes its summon price from Price[3], and checks it and the
    /// balance label against profile.PvpRes. Item prices are shown undiscounted.
    /// </summary>
    public void initPvpShopList()
    {
        if (type == "pvp"&&!fefresh)
        {
            return;
        }
        fefresh = false;
        summonGoldButton.gameObject.SetActive(false);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "shopType", "pvp");
        com.model.bean.game.spec.IShopPrice shopInfo = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IShopPrice>("pvp");
        diamondPrice.text = shopInfo.Price[3].ToString();
        goldPrice.text = shopInfo.Price[0].ToString();
        type = "pvp";
        refresh(shopInfo);
        if (shopInfo.Price[3] > profile.PvpRes)
        {
            summonDiamondButton.isEnabled = false;
        }
        else
        {
            summonDiamondButton.isEnabled = true;
        }


        // heroIds is read after refresh, so it comes from the freshly loaded DShop.
        List<string> heroIds = shop.PvpAwardIdList;
        chooseS.spriteName = "ui-icon-daibi-4";
        UISpriteData sprite3 = chooseS.atlas.GetSprite(chooseS.spriteName);
        chooseS.SetDimensions(sprite3.width, sprite3.height);

        cornS.spriteName = "ui-icon-daibi-4";
        cornNum.text = profile.PvpRes.ToString();
        for (int i = 1; i <= heroIds.Count; i++)
        {
            UIShopItemController fourItem = null;
            if (itemTrans.FindChild(i.ToString()).childCount != 0)
            {
                fourItem =  itemTrans.FindChild(i.ToString()).GetChild(0).GetComponent<UIShopItemController>();
            }
            else
            {
                GameObject fourGo = Instantiate(shopIcon) as GameObject;
                LuaUtil.initGameObject(fourGo, itemTrans.FindChild(i.ToString()), i);
                fourItem = fourGo.GetComponent<UIShopItemController>();
            }

            if (heroIds[i - 1].Equals("null"))
            {
                fourItem.slotOut.SetActive(true);
                fourItem.heroAndEquipItem.SetActive(false);
                fourItem.transform.FindChild("1").gameObject.SetActive(false);
            }
            else
            {
                com.model.bean.game.spec.IPvpShop shopItem = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IPvpShop>(heroIds[i - 1]);
                if (shopItem == null)
                {
                    fourItem.slotOut.SetActive(true);
                    fourItem.heroAndEquipItem.SetActive(false);
                    fourItem.transform.FindChild("1").gameObject.SetActive(false);
                }
                else
                {
                    fourItem.slotOut.SetActive(false);
                    fourItem.heroAndEquipItem.SetActive(true);
                    fourItem.transform.FindChild("1").gameObject.SetActive(true);
                    isEmpty = false;
                    fourItem.resIcon.spriteName = "ui-icon-daibi-4";
                    fourItem.price.text = shopItem.DrawPrice.ToString();
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    param.Add("itemName", shopItem.PropId);
                    param.Add("itemNum", shopItem.PropNum);
                    param.Add("shopItemId", shopItem.Id);
                    fourItem.InitItem(param);
                }
            }
        }

        if (isEmpty)
        {
            summonDiamondButton.isEnabled = false;
        }
    }

    /// <summary>
    /// Guild shop: summon price Price[4], checked against profile.GuildRes, which is also shown as
    /// the balance.
    /// </summary>
    public void initGuildShopList()
    {
        if (type == "guild" && !fefresh)
        {
            return;
        }
        fefresh = false;
        summonGoldButton.gameObject.SetActive(false);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "shopType", "guild");
        com.model.bean.game.spec.IShopPrice shopInfo = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IShopPrice>("guild");
        diamondPrice.text = shopInfo.Price[4].ToString();
        goldPrice.text = shopInfo.Price[0].ToString();
        type = "guild";
        refresh(shopInfo);

        if (shopInfo.Price[4] > profile.GuildRes)
        {
            summonDiamondButton.isEnabled = false;
        }
        else
        {
            summonDiamondButton.isEnabled = true;
        }

        chooseS.spriteName = "ui-icon-daibi-5";
        UISpriteData sprite3 = chooseS.atlas.GetSprite(chooseS.spriteName);
        chooseS.SetDimensions(sprite3.width, sprite3.height);

        cornS.spriteName = "ui-icon-daibi-5";
        cornNum.text = profile.GuildRes.ToString();
        List<string> heroIds = shop.GuildAwardIdList;
        for (int i = 1; i <= heroIds.Count; i++)
        {
            UIShopItemController fourItem = null;
            if (itemTrans.FindChild(i.ToString()).childCount != 0)
            {
                fourItem =  itemTrans.FindChild(i.ToString()).GetChild(0).GetComponent<UIShopItemController>();
            }
            else
            {
                GameObject fourGo = Instantiate(shopIcon) as GameObject;
                LuaUtil.initGameObject(fourGo, itemTrans.FindChild(i.ToString()), i);
                fourItem = fourGo.GetComponent<UIShopItemController>();
            }

            if (heroIds[i - 1].Equals("null"))
            {
                fourItem.slotOut.SetActive(true);
                fourItem.heroAndEquipItem.SetActive(false);
                fourItem.transform.FindChild("1").gameObject.SetActive(false);
            }
            else
            {
                com.model.bean.game.spec.IGuildShop shopItem = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IGuildShop>(heroIds[i - 1]);
                if (shopItem == null)
                {
                    fourItem.slotOut.SetActive(true);
                    fourItem.heroAndEquipItem.SetActive(false);
                    fourItem.transform.FindChild("1").gameObject.SetActive(false);
                }
                else
                {
                    fourItem.slotOut.SetActive(false);
                    fourItem.heroAndEquipItem.SetActive(true);
                    fourItem.transform.FindChild("1").gameObject.SetActive(true);
                    isEmpty = false;
                    fourItem.resIcon.spriteName = "ui-icon-daibi-5";
                    fourItem.price.text = shopItem.DrawPrice.ToString();
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    param.Add("itemName", shopItem.PropId);
                    param.Add("itemNum", shopItem.PropNum);
                    param.Add("shopItemId", shopItem.Id);
                    fourItem.InitItem(param);
                }
            }
        }


        if (isEmpty)
        {
            summonDiamondButton.isEnabled = false;
        }
    }

    /// <summary>
    /// Activity shop: summon price Price[1], paid from CurRes[1], which is the diamond balance
    /// shown on screen.
    /// </summary>
    public void initActivityShopList()
    {
        if (type == "activity" && !fefresh)
        {
            return;
        }
        fefresh = false;
        summonGoldButton.gameObject.SetActive(false);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "shopType", "activity");
        com.model.bean.game.spec.IShopPrice shopInfo = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IShopPrice>("activity");
        diamondPrice.text = shopInfo.Price[1].ToString();
        goldPrice.text = shopInfo.Price[0].ToString();

        type = "activity";
        refresh(shopInfo);
        if (shopInfo.Price[1] > profile.CurRes[1])
        {
            summonDiamondButton.isEnabled = false;
        }
        else
        {
            summonDiamondButton.isEnabled = true;
        }


        chooseS.spriteName = "ui-icon-daibi-2";
        UISpriteData sprite3 = chooseS.atlas.GetSprite(chooseS.spriteName);
        chooseS.SetDimensions(sprite3.width, sprite3.height);

        cornS.spriteName = "ui-icon-daibi-2";
        cornNum.text = profile.CurRes[1].ToString();
        List<string> heroIds = shop.ActivityAwardIdList;
        for (int i = 1; i <= heroIds.Count; i++)
        {
            UIShopItemController fourItem = null;
            if (itemTrans.FindChild(i.ToString()).childCount != 0)
            {
                fourItem = itemTrans.FindChild(i.ToString()).GetChild(0).GetComponent<UIShopItemController>();
            }
            else
            {
                GameObject fourGo = Instantiate(shopIcon) as GameObject;
                LuaUtil.initGameObject(fourGo, itemTrans.FindChild(i.ToString()), i);
                fourItem = fourGo.GetComponent<UIShopItemController>();
            }
           
            if (heroIds[i - 1].Equals("null"))
            {
                fourItem.slotOut.SetActive(true);
                fourItem.heroAndEquipItem.SetActive(false);
                fourItem.transform.FindChild("1").gameObject.SetActive(false);
            }
            else
            {
                com.model.bean.game.spec.IActivityShop shopItem = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IActivityShop>(heroIds[i - 1]);
                if (shopItem == null)
                {
                    fourItem.slotOut.SetActive(true);
                    fourItem.heroAndEquipItem.SetActive(false);
                    fourItem.transform.FindChild("1").gameObject.SetActive(false);
                }
                else
                {
                    fourItem.slotOut.SetActive(false);
                    fourItem.heroAndEquipItem.SetActive(true);
                    fourItem.transform.FindChild("1").gameObject.SetActive(true);
                    isEmpty = false;
                    fourItem.resIcon.spriteName = "ui-icon-daibi-2";
                    fourItem.price.text = shopItem.DrawPrice.ToString();
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    param.Add("itemName", shopItem.PropId);
                    param.Add("itemNum", shopItem.PropNum);
                    param.Add("shopItemId", shopItem.Id);
                    fourItem.InitItem(param);
                }
            }
        }
        if (isEmpty)
        {
            summonDiamondButton.isEnabled = false;
        }
    }

    /// <summary>
    /// Kingdom shop: summon price Price[2], checked against profile.KingdomRes, which is also shown
    /// as the balance.
    /// </summary>
    public void initKingdomShopList()
    {
        if (type == "kingdom" && !fefresh)
        {
            return;
        }
        fefresh = false;
        summonGoldButton.gameObject.SetActive(false);
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "shopType", "kingdom");
        com.model.bean.game.spec.IShopPrice shopInfo = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IShopPrice>("kingdom");
        diamondPrice.text = shopInfo.Price[2].ToString();
        goldPrice.text = shopInfo.Price[0].ToString();
        type = "kingdom";
        refresh(shopInfo);
        if (shopInfo.Price[2] > profile.KingdomRes)
        {
            summonDiamondButton.isEnabled = false;
        }
        else
        {
            summonDiamondButton.isEnabled = true;
        }

        chooseS.spriteName = "ui-icon-daibi-3";
        UISpriteData sprite3 = chooseS.atlas.GetSprite(chooseS.spriteName);
        chooseS.SetDimensions(sprite3.width, sprite3.height);

        cornS.spriteName = "ui-icon-daibi-3";
        cornNum.text = profile.KingdomRes.ToString();
        List<string> heroIds = shop.KingAwardIdList;
        for (int i = 1; i <= heroIds.Count; i++)
        {
            UIShopItemController fourItem = null;
            if (itemTrans.FindChild(i.ToString()).childCount != 0)
            {
                fourItem =  itemTrans.FindChild(i.ToString()).GetChild(0).GetComponent<UIShopItemController>();
            }
            else
            {
                GameObject fourGo = Instantiate(shopIcon) as GameObject;
                LuaUtil.initGameObject(fourGo, itemTrans.FindChild(i.ToString()), i);
                fourItem = fourGo.GetComponent<UIShopItemController>();
            }
            
            if (heroIds[i - 1].Equals("null"))
            {
                fourItem.slotOut.SetActive(true);
                fourItem.heroAndEquipItem.SetActive(false);
                fourItem.transform.FindChild("1").gameObject.SetActive(false);
            }
            else
            {
                com.model.bean.game.spec.IKingdomShop shopItem = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IKingdomShop>(heroIds[i - 1]);
                if (shopItem == null)
                {
                    fourItem.slotOut.SetActive(true);
                    fourItem.heroAndEquipItem.SetActive(false);
                    fourItem.transform.FindChild("1").gameObject.SetActive(false);
                }
                else
                {
                    fourItem.slotOut.SetActive(false);
                    fourItem.heroAndEquipItem.SetActive(true);
                    fourItem.transform.FindChild("1").gameObject.SetActive(true);
                    isEmpty = false;
                    fourItem.resIcon.spriteName = "ui-icon-daibi-3";
                    fourItem.price.text = shopItem.DrawPrice.ToString();
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    param.Add("itemName", shopItem.PropId);
                    param.Add("itemNum", shopItem.PropNum);
                    param.Add("shopItemId", shopItem.Id);
                    fourItem.InitItem(param);
                }
            }

            
        }
        if (isEmpty)
        {
            summonDiamondButton.isEnabled = false;
        } 
    }

    /// <summary>
    /// Hero soul shop: summon price Price[5], checked against profile.HeroRes, which is also shown
    /// as the balance.
    /// </summary>
    public void initHeroSoulShopList() {
		if (type == "heroSoul" && !fefresh)
		{
			return;
		}
		summonGoldButton.gameObject.SetActive(false);
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "shopType", "heroSoul");
		com.model.bean.game.spec.IShopPrice shopInfo = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IShopPrice>("heroSoul");
		diamondPrice.text = shopInfo.Price[5].ToString();
		goldPrice.text = shopInfo.Price[0].ToString();
		type = "heroSoul";
		refresh(shopInfo);
		if (shopInfo.Price[5] > profile.HeroRes)
		{
			summonDiamondButton.isEnabled = false;
		}
		else
		{
			summonDiamondButton.isEnabled = true;
		}
		
		chooseS.spriteName = "ui-icon-daibi-6";
		UISpriteData sprite6 = chooseS.atlas.GetSprite(chooseS.spriteName);
		chooseS.SetDimensions(sprite6.width, sprite6.height);
		
		cornS.spriteName = "ui-icon-daibi-6";
		cornNum.text = profile.HeroRes.ToString();
		List<string> heroIds = shop.HeroSoulAwardIdList;
		for (int i = 1; i <= heroIds.Count; i++)
		{
			UIShopItemController fourItem = null;
			if (itemTrans.FindChild(i.ToString()).childCount != 0)
			{
				fourItem =  itemTrans.FindChild(i.ToString()).GetChild(0).GetComponent<UIShopItemController>();
			}
			else
			{
				GameObject fourGo = Instantiate(shopIcon) as GameObject;
				LuaUtil.initGameObject(fourGo, itemTrans.FindChild(i.ToString()), i);
				fourItem = fourGo.GetComponent<UIShopItemController>();
			}
			
			if (heroIds[i - 1].Equals("null"))
			{
				fourItem.slotOut.SetActive(true);
				Debug.Log("slot");
				fourItem.heroAndEquipItem.SetActive(false);
				fourItem.transform.FindChild("1").gameObject.SetActive(false);
			}
			else
			{
				com.model.bean.game.spec.IHeroSoulShop shopItem = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IHeroSoulShop>(heroIds[i - 1]);
				if (shopItem == null)
				{
					fourItem.slotOut.SetActive(true);
					Debug.Log("slot");
					fourItem.heroAndEquipItem.SetActive(false);
					fourItem.transform.FindChild("1").gameObject.SetActive(false);
				}
				else
				{
					fourItem.slotOut.SetActive(false);
					fourItem.heroAndEquipItem.SetActive(true);
					fourItem.transform.FindChild("1").gameObject.SetActive(true);
					isEmpty = false;
					fourItem.resIcon.spriteName = "ui-icon-daibi-6";
					fourItem.price.text = shopItem.DrawPrice.ToString();
					Dictionary<string, object> param = new Dictionary<string, object>();
					param.Add("itemName", shopItem.PropId);
					param.Add("itemNum", shopItem.PropNum);
					param.Add("shopItemId", shopItem.Id);
					fourItem.InitItem(param);
				}
			}
		}
		if (isEmpty)
		{
			summonDiamondButton.isEnabled = false;
		}
	}

    /// <summary>
    /// Reloads city, profile and shop from Variables using as-casts, so a missing or mistyped entry
    /// leaves null. It then sets the refresh cost label, the refresh button state, the free-refresh
    /// display and the next-refresh time. It reads the type field, so callers assign type before
    /// calling it.
    /// </summary>
    private void refresh(com.model.bean.game.spec.IShopPrice shopInfo)
    {
        city = FennoDexApplication.Instance.Variables["DCity"] as com.model.thrift.game.DCity;
        profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as com.model.thrift.game.DPlayerProfile;
        shop = FennoDexApplication.Instance.Variables["DShop"] as com.model.thrift.game.DShop;

        // Paid refreshes done for this kind index shopInfo.Refresh, capped at its last entry. With
        // 4 costs, 6 refreshes give index 3, 2 refreshes give index 2, and no entry for the kind
        // gives 0.
        int refreshTimes=0;
        if(shop.PerShopButTotalTimes!=null)
        {
            if (shop.PerShopButTotalTimes.ContainsKey(type))
            {
                if (shop.PerShopButTotalTimes[type] >= shopInfo.Refresh.Length)
                {
                    refreshTimes = shopInfo.Refresh.Length - 1;
                }
                else
                {
                    refreshTimes = shop.PerShopButTotalTimes[type];
                }
            }
            else
            {
                refreshTimes = 0;
            }
        }
        else
        {
            refreshTimes = 0;
        }
        if (shopInfo != null)
        {
            refreshPrice.text = shopInfo.Refresh[refreshTimes].ToString();
        }
        // Enabled only when the diamond balance is strictly greater than the cost; for example,
        // cost 50 with balance 50 disables it.
        if (profile.CurRes[1] > shopInfo.Refresh[refreshTimes])
        {
            refreshButton.isEnabled = true;
        }
        else
        {
            refreshButton.isEnabled = false;
        }
        
        // Decides whether the free-refresh count or the paid refresh control is shown.
        buyState();
        // Drops the first eight characters of NextRefreshTime; the next four are hour and minute.
        // An hour of 24 or more has 24 subtracted once, and a one-digit hour is zero-padded. For
        // example, remaining digits starting "2530" show "01:30". A string shorter than twelve
        // characters makes Substring throw.
        string nextTime = shop.NextRefreshTime.ToString();
        nextTime = nextTime.Substring(8);
        string a = nextTime.Substring(0, 4);
        string b = a.Substring(0, 2);
        long c = long.Parse(b);
        if (c >= 24)
        {
            c = c - 24;
            b = c.ToString();
        }
        if (b.Length == 1)
        {
            b = "0" + b;
        }
        a = b + a.Substring(2);
        a = a.Insert(2, ":");
        str = FennoDexApplication.Instance.Config["string"] as JsonData;
        weekDate.text = JsonUtil.getString(str, "ui.shop.nexttime") + a;
    }



    /// <summary>
    /// Sets the layer on go and, recursively, on every descendant, visiting children from last to
    /// first.
    /// </summary>
    private void exchangeLayer(GameObject go,int mask)
    {
        go.layer=mask;
        for (int i = go.transform.childCount; i >= 1; i--)
        {
            exchangeLayer(go.transform.GetChild(i-1).gameObject,mask);
        }
    }

    /// <summary>
    /// Takes the free-refresh count for the current type from PerShopFreeRefreshTimes, falling back
    /// to FreeRefreshTimes when the map is null or lacks the type. A count of 0 shows the paid
    /// refresh object; any other count shows the free label with that number.
    /// </summary>
    void buyState()
    {
        com.model.thrift.game.DVip vipI = FennoDexApplication.Instance.Variables["DVip"] as com.model.thrift.game.DVip;
        int times = 0;
        if(vipI.PerShopFreeRefreshTimes==null)
        {
            times = vipI.FreeRefreshTimes;
        }
        else if(!vipI.PerShopFreeRefreshTimes.ContainsKey(type))
        {
            times = vipI.FreeRefreshTimes;
        }
        else
        {
            times = vipI.PerShopFreeRefreshTimes[type];
        }
        if (times == 0)
        {
            freeTimes.SetActive(false);
            refreshGameobj.SetActive(true);
        }
        else
        {
            freeTimes.SetActive(true);
            // All three branches format the same string key with the count already chosen above.
            if (vipI.PerShopFreeRefreshTimes == null)
            {
                freeTimesLabel.text = JsonUtil.getString(str, "ui.shop.freeRefreshTime",times);
            }
            else if (!vipI.PerShopFreeRefreshTimes.ContainsKey(type))
            {
                freeTimesLabel.text = JsonUtil.getString(str, "ui.shop.freeRefreshTime", times);
            }
            else
            {
                freeTimesLabel.text = JsonUtil.getString(str, "ui.shop.freeRefreshTime", times);
            }
            refreshGameobj.SetActive(false);
        }
    }

    void OnDisable()
    {
        // Clears the "shopUI" entry set in OnEnable so nothing keeps using the disabled screen.
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "shopUI", null);
    }
}
