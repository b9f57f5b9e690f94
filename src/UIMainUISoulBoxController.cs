/*
 * Shows the soul box info panel: the VIP levels needed to see and to use the box, and the time
 * until its hero offer refreshes. All of it is read from soul box spec "1" and the player profile.
 * init fills the labels, and detailInfo draws a VIP level with one or two digit sprites.
 */
using UnityEngine;
using FennoDex.Controller;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Network.Http;
using com.message.thrift.city;
using FennoDex.Event;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using LitJson;

public class UIMainUISoulBoxController : UIController {
    /// <summary>
    /// 最少Vip能看到的刷新等级
    /// </summary>
    public Transform minVipL;

    /// <summary>
    /// 最少VIP可以刷新提供魂匣角色
    /// </summary>
    public Transform maxVipL;

    /// <summary>
    ///刷新提供魂匣角色剩余时间 
    /// </summary>
    public UILabel refreshTime;


    void Start()
    {
        initBackground();
    }

    /// <summary>
    /// 初始化界面，显示当前魂匣详情
    /// </summary>
    /// <param name="param">Parameter.</param>
    public override void init(object param)
    {
        ISoulBox iSoulBox = FennoDexApplication.getSpecItem<ISoulBox>("1");

        detailInfo(minVipL, iSoulBox.SeeVipLv);
        detailInfo(maxVipL, iSoulBox.UseVipLv);
        DPlayerProfile dp = HomeController.getPlayerProfile(false);
        JsonData jd = FennoDexApplication.Instance.Config["string"] as JsonData;
        // Day is converted to milliseconds and added to SoulBoxTime, so Day 3 adds 259,200,000.
        // The first two values returned fill the "ui.box.updatecycle" string.
        long timeStamp = iSoulBox.Day * 24 * 60 * 60 * 1000 + dp.SoulBoxTime;
        long[] times = LuaUtil.getTimeDayToHourString(timeStamp);
        
        refreshTime.text = JsonUtil.getString(jd,"ui.box.updatecycle",new object[]{times[0],times[1]});
    }

    private void detailInfo(Transform trans, int vipLevel)
    {
        DVip dVip = FennoDexApplication.Instance.Variables["DVip"] as DVip;

        // Levels 10 and up use child "1" for the first digit and "2" for the second, so 12 gives
        // "vipshuzi-1" and "vipshuzi-2". Only two digits are drawn. Lower levels hide child "2".
        if (vipLevel >= 10)
        {
			trans.FindChild("2").gameObject.SetActive(true);
			trans.FindChild("1").gameObject.SetActive(true);
            trans.FindChild("1").GetComponent<UISprite>().spriteName = "vipshuzi-" + vipLevel.ToString().Substring(0, 1);
			trans.FindChild("2").GetComponent<UISprite>().spriteName = "vipshuzi-" + vipLevel.ToString().Substring(1, 1);
        }
        else
        {
			trans.FindChild("2").gameObject.SetActive(false);
			trans.FindChild("1").gameObject.SetActive(true);
            trans.FindChild("1").GetComponent<UISprite>().spriteName = "vipshuzi-" + vipLevel.ToString();
        }
    }
}
