/*
 * Shows a prop's detail panel and its actions. Start reads the spec and a mode from transData and
 * hands them to Detail. Detail fills in the icon, name, owned count, price and description, then
 * picks which buttons to show by mode: choose, buy or bag. The buy action raises a game event.
 * Slotting and using post HTTP requests whose callbacks refresh cached player data, close UI and
 * hide the waiting indicator the request showed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using FennoDex.Application;
using FennoDex.Resource;
using FennoDex.UI;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Event;
using FennoDex.Util;
using com.model.thrift.game;
using com.message.thrift.city;
using com.model.bean.game.spec;

public class UIPropDetailController : UIController
{
    public UISprite propIcon;

    public UILabel propName;

    public UILabel propNum;

    public UILabel propPrice;

    public UILabel propDetailInfo;

    public GameObject buy;

    public GameObject use;

    public GameObject slot;

    public GameObject sure;

    public DProp propData
    {
        get;
        set;
    }

    public IProp propSpec
    {
        get;
        set;
    }

    /// <summary>
    /// Set from transData in Start; Detail and its button branches read "spec" and "reason" from
    /// it.
    /// </summary>
    public Dictionary<string, object> temp = new Dictionary<string, object>();

    // Use this for initialization
    void Start()
    {
        initBackground();

        // transData must be a dictionary holding an IProp under "spec" and a mode string under
        // "reason".
        temp = transData as Dictionary<string, object>;
        propSpec = temp["spec"] as IProp;
        Detail(propSpec);
        
    }

    //道具Detail
    public void Detail(IProp propSpec)
    {
        JsonData jsonData = FennoDexApplication.Instance.Config["string"] as JsonData;

        List<DProp> propList = FennoDexApplication.Instance.Variables["PropList"] as List<DProp>;

        // Finds the owned DProp matching the spec. If several match, the last one wins; if none
        // does, propData keeps its earlier value and the count label is left unchanged.
        foreach (DProp d in propList)
        {
            if (d.RefId == propSpec.Id)
            {
                propData = d;
            }
        }

        propIcon.spriteName = propSpec.Icon;
        propName.text = JsonUtil.getString(jsonData, "ui.prop.name." + propSpec.Id);
        if (propData != null)
        {
            propNum.text = propData.PropNum.ToString();
        }
        // Shows the first SalePrice entry only.
        propPrice.text = propSpec.SalePrice[0].ToString();
        propDetailInfo.text = JsonUtil.getString(jsonData, "ui.prop.description." + propSpec.Id);

        string reason = temp["reason"] as string;

        // choose: shows the count picked in the shop and only the confirm button.
        if (reason.Equals("choose"))
        {
            int itemNum = (int)FennoDexApplication.Instance.Variables["selectShopItemNum"];
            propNum.text = itemNum.ToString();
            buy.SetActive(false);
            use.SetActive(false);
            slot.SetActive(false);
            sure.SetActive(true);
        }
        else if (reason.Equals("buy"))
        {
            // buy: the button is enabled first, then disabled if the player cannot pay for the
            // item selected in the shop named by shopType.
            buy.SetActive(true);
            buy.GetComponent<UIButton>().isEnabled = true;

            DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
            string selectId = FennoDexApplication.Instance.Variables["selectShopItem"] as string;
            string shop = FennoDexApplication.Instance.Variables["shopType"] as string;

            if (shop.Equals("normal"))
            {
                IShop sp = FennoDexApplication.getSpecItem<IShop>(selectId);
                propNum.text = sp.PropNum.ToString();
                // Normal shop prices get the VIP discount, rounded down: a DrawPrice of 100 at
                // 0.85 gives 85, so a balance of 84 in CurRes[0] disables buying.
                if (player.CurRes[0] < Mathf.FloorToInt(sp.DrawPrice * VipPrivilegeManager.instance.getVipGoldShopDiscount()))
                {
                    buy.GetComponent<UIButton>().isEnabled = false;
                }
            }
            else if (shop.Equals("pvp"))
            {
                // The other shops compare the undiscounted DrawPrice with their own currency:
                // PvpRes, GuildRes, KingdomRes, CurRes[1] for activity and HeroRes for heroSoul.
                // An unknown shopType leaves the button enabled and the count untouched.
                IPvpShop sp = FennoDexApplication.getSpecItem<IPvpShop>(selectId);
                propNum.text = sp.PropNum.ToString();
                if (player.PvpRes < sp.DrawPrice)
                {

                    buy.GetComponent<UIButton>().isEnabled = false;
                }
            }
			else if (shop.Equals("guild"))
            {
                IGuildShop sp = FennoDexApplication.getSpecItem<IGuildShop>(selectId);
                propNum.text = sp.PropNum.ToString();
                if (player.GuildRes < sp.DrawPrice)
                {

                    buy.GetComponent<UIButton>().isEnabled = false;
                }
            }
            else if (shop.Equals("kingdom"))
            {
                IKingdomShop sp = FennoDexApplication.getSpecItem<IKingdomShop>(selectId);
                propNum.text = sp.PropNum.ToString();
                if (player.KingdomRes < sp.DrawPrice)
                {

                    buy.GetComponent<UIButton>().isEnabled = false;
                }
            }
            else if (shop.Equals("activity"))
            {
                IActivityShop sp = FennoDexApplication.getSpecItem<IActivityShop>(selectId);
                propNum.text = sp.PropNum.ToString();
                if (player.CurRes[1] < sp.DrawPrice)
                {


                    buy.GetComponent<UIButton>().isEnabled = false;
                }
            }else if(shop.Equals("heroSoul")){
				
				IHeroSoulShop sp=FennoDexApplication.getSpecItem<IHeroSoulShop>(selectId);
				propNum.text=sp.PropNum.ToString();
				if(player.HeroRes<sp.DrawPrice){
					
					buy.GetComponent<UIButton>().isEnabled=false;
				}
			}

            use.SetActive(false);
            slot.SetActive(false);
            sure.SetActive(false);
        }
        else if (reason.Equals("bag"))
        {
            buy.SetActive(false);
            slot.SetActive(true);
            // bag: slotting is always offered, and use only for the four listed prop types.
            if (propSpec.Type == (int)PROP_TYPE.SYNTHESIS_MATERIAL || propSpec.Type == (int)PROP_TYPE.GIVE_POWER || 
                propSpec.Type == (int)PROP_TYPE.PHYSICAL_STRENGTH || propSpec.Type == (int)PROP_TYPE.REDUCE_IMPRISON_TIME)
            {
                use.SetActive(true);
            }
            else
            {
                use.SetActive(false);
            }
            sure.SetActive(false);
        }
    }

    //购买道具
    public void shopBuy()
    {
        DCity myCity = FennoDexApplication.Instance.Variables["DCity"] as DCity;
                                           
        // Buying goes through a Game.BuyEquip event carrying the spec Id as awardId, pushed with
        // this panel's GameObject.
        GameEvent e = LuaUtil.createGameEvent("Game.BuyEquip");
        e.Param.Add("awardId", propSpec.Id);
        EventManager.Instance.pushEvent(e, gameObject);
    }

    //确定
    public void confirm()
    {
        // Pops the top entry of the UI layer.
        UIManager.Instance.popUI((int)TAG_LAYER.UI, true);
    }

    //背包放置道具
    public void slotProp()
    {
        DBag myBag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
        // Sends a SLOT bag operation naming the bag, the prop's RefId and its instance id, so
        // propData must be set, meaning the prop is owned. The waiting indicator stays up until
        // handleMessage hides it.
        HttpRequest req = HttpRequest.createInstance(typeof(MBagOperation));
        req.HandleMessage = new RequestCallback(handleMessage);
        MBagOperation data = req.RequestData as MBagOperation;
        data.OpType = MBagOperationConstants.SLOT;				//操作id
		data.BagId = myBag.Id_I;
        data.BagRefId = propData.RefId;							//道具RefId
        data.SlotAwardId = propData.Id_I;						//道具实例id
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }

    private void handleMessage(IRequest req)
    {
        MBagOperation response = MessageUtil.getResponseData(req) as MBagOperation;

        DProp propData = response.Prop;

        // A returned Prop replaces the cached entry in PropList. If none comes back the prop is
        // gone, so the panel's own propData is removed.
        if (propData != null)
        {
            K0Util.instance.updatePlayerData("PropList", propData);
        }
        else
        {
            K0Util.instance.removePlayerData("PropList", this.propData);
        }

        UIManager.Instance.popUI((int)TAG_LAYER.UI, true);

        K0Util.instance.checkMessageExtension(response);

        UIManager.waiting.hide();
    }

    //使用道具
    public void useProp(){
        DPlayerProfile player = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        HttpRequest req = HttpRequest.createInstance(typeof(MPlayerProfileOperation));
        req.HandleMessage = new RequestCallback(propHandleHttpMessage);
        MPlayerProfileOperation data = req.RequestData as MPlayerProfileOperation;
        DProp prop= this.propData;
        // Only prop-8 maps to a request, GIVE_POWER; any other RefId returns before posting, so no
        // waiting indicator is shown.
        if (prop.RefId == "prop-8")
        {
            data.OpType = MPlayerProfileOperationConstants.GIVE_POWER;
        }
        else
        {
            return;
        }
        data.PlayerId = player.Id_I;
        HttpTransport.Instance.post(req);
        UIManager.waiting.show();
    }
    private void propHandleHttpMessage(IRequest req)
    {
        MPlayerProfileOperation response = MessageUtil.getResponseData(req) as MPlayerProfileOperation;
        // Stores the returned profile both in player data and on the main view, refreshes its
        // resource display, then closes all UI.
        K0Util.instance.updatePlayerData(response.PlayerProfile);
        UIMainController main = UIMainController.Instance;
        main.playerProfileData = response.PlayerProfile;
        main.updateRes();
        UIManager.Instance.popAllUI();
        K0Util.instance.checkMessageExtension(response);
        UIManager.waiting.hide();
    }
}
