/*
 * Fills one diamond pack entry from an IDiamondShop spec: icon, localised diamond and
 * extra-diamond texts, and the price. The price defaults to the spec Price divided by 100 in CNY.
 * A "ProductInfo" entry for the pack in Variables replaces it, and the price is shown with a
 * symbol from currencySymbolDic or, failing that, with the unit code. Awake fills the symbol map,
 * so it runs before InitItem.
 */
using System;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;

public class UIShopDiamondItemController : UIItemController
{
    public UISprite diamondIcon;
    public UILabel diamondInfo;
    public UILabel extraInfo;
    public UILabel price;
    public UnityEngine.GameObject doubleSprite;
    private JsonData strData;
    public float productPrice { get; set; }

    public string productPriceUnit { get; set; }

    public UIVipController uiRootCtrl { get; set; }

    public com.model.bean.game.spec.IDiamondShop diamondItemInfo { get; set; }

    /// <summary>
    /// Only CNY and USD map to symbols; any other unit is prefixed as its code, for example
    /// "EUR0.99".
    /// </summary>
    Dictionary<string, string> currencySymbolDic = new Dictionary<string, string>();

    void Awake()
    {
        currencySymbolDic.Add("CNY", "￥");
        currencySymbolDic.Add("USD", "$");
    }

    /// <summary>
    /// A null param keeps the previously assigned diamondItemInfo, which must then already be set.
    /// </summary>
    public override void InitItem(object param)
    {
        if(param!=null)
        {
            diamondItemInfo = param as com.model.bean.game.spec.IDiamondShop;
        }
        com.model.thrift.game.DVip vipInfo = FennoDexApplication.Instance.Variables["DVip"] as com.model.thrift.game.DVip;
        if (vipInfo.PurchasedProducts != null)
        {
            // A purchased pack hides the extra and double markers, but a pack with Type above 0
            // shows extraInfo again in the next step.
            if (vipInfo.PurchasedProducts.Contains(diamondItemInfo.Id))
            {
                extraInfo.gameObject.SetActive(false);
                doubleSprite.SetActive(false);
            }
        }
        if (diamondItemInfo.Type > 0)
        {
            extraInfo.gameObject.SetActive(true);
            doubleSprite.SetActive(false);
        }
        strData = FennoDexApplication.Instance.Config["string"] as JsonData;
        diamondIcon.spriteName = diamondItemInfo.Icon;
        diamondIcon.SetDimensions(diamondIcon.GetAtlasSprite().width, diamondIcon.GetAtlasSprite().height);
        string infoKey = "ui.shop.diamond.name."+diamondItemInfo.Id;
        diamondInfo.text = JsonUtil.getString(strData, infoKey,diamondItemInfo.Diamond);
        infoKey = "ui.shop.diamond.name.extra-" + diamondItemInfo.Type.ToString();
        extraInfo.text = JsonUtil.getString(strData, infoKey, diamondItemInfo.ExtraDiamond);
        // Price is in hundredths, so a spec Price of 600 shows "￥6" when no store entry replaces
        // it.
        productPrice = diamondItemInfo.Price/100f;
        productPriceUnit = "CNY";
        if (FennoDexApplication.Instance.Variables.ContainsKey("ProductInfo"))
        {
            Dictionary<string, string> productInfo = FennoDexApplication.Instance.Variables["ProductInfo"] as Dictionary<string, string>;
            if (productInfo != null && productInfo.ContainsKey(diamondItemInfo.Id))
            {
                string info = productInfo[diamondItemInfo.Id];
                // A store entry has the form "UNIT_AMOUNT", for example "USD_0.99". Entries that
                // do not split into exactly two parts keep the CNY spec price. float.Parse uses
                // the invariant culture.
                string[] infoArray = info.Split('_');
                if (infoArray.Length == 2)
                {
                    productPriceUnit = infoArray[0];
                    productPrice = float.Parse(infoArray[1], System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        if(currencySymbolDic.ContainsKey(productPriceUnit))
        {
            price.text = currencySymbolDic[productPriceUnit] + productPrice.ToString();
        }
        else
        {
            price.text = productPriceUnit + productPrice.ToString();
        }
    }
}
