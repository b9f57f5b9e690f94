/*
 * Shows one equipment item's details from an argument dictionary passed to init. The dictionary
 * must carry an IEquip under "equipInfo" and a string under "openType". It fills the icon, the
 * localized slot and item names and one non-zero battle property. detailType then uses openType to
 * choose which action panel in the type array to show. For the "buy" case, the panel's confirm
 * button is disabled when the player's currency for the current shop kind is below that shop
 * item's price.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using com.model.bean.game.spec;
using com.model.thrift.game;
using System.Collections.Generic;

public class UIKingEquipDetailInfoController : UIController
{


    public UISprite equipIconSprite;
    public UILabel equipName;
    public UILabel buwei;

    public UILabel battlePropertyLabel;
    public UILabel battlePropertyName;

    public IEquip equipInfo;
    public string openType;

    public GameObject[] type;

    public override void init(object param)
    {
        Dictionary<string,object> args=param as Dictionary<string,object>;
        this.equipInfo = args["equipInfo"] as IEquip;
        this.openType = (string)args["openType"];
        JsonData lang = FennoDexApplication.Instance.Config["string"] as JsonData;

        equipIconSprite.spriteName = equipInfo.Icon;
        int type = equipInfo.Type;

        // Types 1 to 7 each map to a localized slot name. Any other type leaves buwei with its
        // previous text.
        if (type == 1)
        {
            buwei.text = JsonUtil.getString(lang, "ui.common.buwei.odd");
        }
        else if (type == 2)
        {
            buwei.text = JsonUtil.getString(lang, "ui.common.buwei.shield");

        }
        else if (type == 3)
        {
            buwei.text = JsonUtil.getString(lang, "ui.common.buwei.both");

        }
        else if (type == 4)
        {
            buwei.text = JsonUtil.getString(lang, "ui.common.buwei.head");

        }
        else if (type == 5)
        {
            buwei.text = JsonUtil.getString(lang, "ui.common.buwei.upper");

        }
        else if (type == 6)
        {
            buwei.text = JsonUtil.getString(lang, "ui.common.buwei.et_lower");

        }
        else if (type == 7)
        {
            buwei.text = JsonUtil.getString(lang, "ui.common.buwei.wing");

        }

        equipName.text = JsonUtil.getString(lang, "ui.equip.name." + equipInfo.Id);
        bool flag=false;
        // Only one name and value pair can be shown, so when several properties are non-zero the
        // last one wins. The language key uses a one-based index, so array index 0 reads
        // "ui.commom.attribute.1".
        for (int i = 0; i < equipInfo.BattleProperty.Length; i++)
        {
            if (equipInfo.BattleProperty[i] != 0)
            {
                battlePropertyName.text = JsonUtil.getString(lang, "ui.commom.attribute." + (i + 1));
                battlePropertyLabel.text = equipInfo.BattleProperty[i].ToString("F0");
                flag = true;
            }
        }
        // If every property is zero, both labels are hidden instead of being left with prefab
        // text.
        if(!flag)
        {
            battlePropertyName.gameObject.SetActive(false);
            battlePropertyLabel.gameObject.SetActive(false);
        }

        detailType();
    }

    private void detailType()
    {
        // Panel indexes: "king" shows 0, "equip" 1, "bag" or "choose" 2, and "buy" 3. Any other
        // openType shows no panel.
        if (openType == "king")
        {
            type[0].SetActive(true);
            DKingdom kingInfo = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
            com.model.bean.game.spec.IKingdom kingSpec = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IKingdom>("kingdom-" + kingInfo.KingdomImage);

            // If this item is one of the kingdom spec's own Equip ids, the "xiexia" child of the
            // king panel is hidden.
            foreach(string equip in kingSpec.Equip)
            {
                if (equip ==equipInfo.Id)
                {
                    type[0].transform.FindChild("xiexia").gameObject.SetActive(false);
                }
            }


            
        }
        else if (openType == "equip")
        {
            type[1].SetActive(true);
        }
        else if (openType == "bag"|| openType == "choose")
        {
            type[2].SetActive(true);
        }
        else if (openType == "buy")
        {
            type[3].SetActive(true);
            DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
            string selectedId = FennoDexApplication.Instance.Variables["selectShopItem"] as string;
            string pvpType = FennoDexApplication.Instance.Variables["shopType"] as string;
            UIButton buyButton = type[3].transform.FindChild("queding").GetComponent<UIButton>();
            // The shop kind stored under "shopType" decides which spec table and which currency
            // are compared. The button is only ever disabled here, never re-enabled.
            if(pvpType.Equals("normal"))
            {
                IShop shopSpec = FennoDexApplication.getSpecItem<IShop>(selectedId);
                // The gold-shop price is scaled by the VIP discount and floored. For example, a
                // price of 100 with a discount of 0.85 needs 85 of CurRes[0].
                if (player.CurRes[0] < Mathf.FloorToInt(shopSpec.DrawPrice* VipPrivilegeManager.instance.getVipGoldShopDiscount()))
                {
					buyButton.GetComponent<UIButton>().isEnabled = false;
                }
            }
            else if (pvpType.Equals("pvp"))
            {
                IPvpShop shopSpec = FennoDexApplication.getSpecItem<IPvpShop>(selectedId);
                if (player.PvpRes < shopSpec.DrawPrice)
                {
						buyButton.GetComponent<UIButton>().isEnabled = false;
                }
            }
            else if (pvpType.Equals("guild"))
            {
                IGuildShop shopSpec = FennoDexApplication.getSpecItem<IGuildShop>(selectedId);
                if (player.GuildRes < shopSpec.DrawPrice)
                {
						buyButton.GetComponent<UIButton>().isEnabled = false;
                }
            }
            else if (pvpType.Equals("kingdom"))
            {
                IKingdomShop shopSpec = FennoDexApplication.getSpecItem<IKingdomShop>(selectedId);
                if (player.KingdomRes < shopSpec.DrawPrice)
                {
						buyButton.GetComponent<UIButton>().isEnabled = false;
                }
            }
            else if (pvpType.Equals("activity"))
            {
                IActivityShop shopSpec = FennoDexApplication.getSpecItem<IActivityShop>(selectedId);
                if (player.CurRes[1] < shopSpec.DrawPrice)
                {
						buyButton.GetComponent<UIButton>().isEnabled = false;
                }
            }
            else if (pvpType.Equals("heroSoul"))
            {
                IHeroSoulShop shopSpec = FennoDexApplication.getSpecItem<IHeroSoulShop>(selectedId);
                if (player.HeroRes < shopSpec.DrawPrice)
                {
						buyButton.GetComponent<UIButton>().isEnabled = false;
                }
            }
        }

    }




}
