/*
 * Runs the soul box selection screen, building three boxes and three hero heads from the player's
 * SoulBoxHeroList. init and later re-enables re-read the profile, set the price button through
 * judgePrivilege, and restore a stored choice through judgeSelectBox. The choice is shared through
 * the "selectSoulhero" variable that SoulBoxController.selectBox writes. setSoulBoxState triggers
 * that write for one box and returns the others to idle.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.Application;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Network.Http;
using com.message.thrift.city;
using FennoDex.Network.Http.Request;
using FennoDex.UI;

public class UISoulBoxManagerController : UIController {
    public Object boxItem;
    public Object headItem;
    public Transform boxtrans;
    public Transform headtrans;
	public UILabel price;
    public UIButton priceButton;

    private DPlayerProfile dp;

    private ISoulBox soulBoxInfo;

    /// <summary>
    /// Keys 1 to 3 match the child names under boxtrans. setSoulBoxState indexes them directly, so
    /// createBox must have run first.
    /// </summary>
    public Dictionary<int, SoulBoxController> soulBoxList = new Dictionary<int,SoulBoxController>();

    /// <summary>
    /// This is set only at the end of init, so OnEnable skips its refresh on the first enable,
    /// before dp and soulBoxInfo are loaded.
    /// </summary>
    private bool inited;

    private bool soulBoxState = false;

    void Start()
    {
        initBackground();
    }

	public override void init(object param)
	{
        dp = HomeController.getPlayerProfile(false);
        soulBoxInfo = FennoDexApplication.getSpecItem<ISoulBox>("1");
        createBox();
        createHead();
        judgePrivilege();
        price.text = soulBoxInfo.Price.ToString();
        judgeSelectBox();
        inited = true;
    }

    /// <summary>
    /// 当选定一个魂匣之后的状态改变，如果当当前其他魂匣没有选定，则刷新按钮可以进入刷魂匣界面状态
    /// </summary>
    /// <param name="state">If set to <c>true</c> state.</param>
    /// <param name="num">Number.</param>
    public void setSoulBoxState(bool state,int num) {
        soulBoxState = state;
        for (int i = 1; i <= 3; i++) {
            if (i == num) {
                // selectBox stores this box's hero first, so the check below already sees the new
                // choice. This code only enables the button; judgePrivilege is what turns it off.
                soulBoxList[i].selectBox();
                if (FennoDexApplication.Instance.Variables.ContainsKey("selectSoulhero") 
                    && (dp.CurRes[1] >= soulBoxInfo.Price)) {
                    priceButton.isEnabled = true;
                }
            } else
                soulBoxList[i].playIdle();
        }
    }

    void OnEnable()
    {
        if (inited)
        {
            dp = HomeController.getPlayerProfile(false);
            judgePrivilege();
            judgeSelectBox();
        }
    }

    /// <summary>
    /// 加载魂匣
    /// </summary>
    private void createBox() {
        for (int i = 1; i <= 3; i++) {
            GameObject go = Instantiate(boxItem) as GameObject;
            go.initGameObject(boxtrans.FindChild(i.ToString()), null);
            SoulBoxController sbc = go.GetComponent<SoulBoxController>();
            // An empty slot leaves heroRefId null for that box.
            if (dp.SoulBoxHeroList[i-1] != null) {
                sbc.heroRefId = dp.SoulBoxHeroList[i - 1].RefId;
            }
            // Type 1 makes each of these a selecting box rather than an opening one.
            sbc.setBoxType(1);
            soulBoxList.Add(i, sbc);
        }
    }

    private void createHead() {
        for (int i = 1; i <= 3; i++) {
            GameObject go = Instantiate(headItem) as GameObject;
            go.initGameObject(headtrans.FindChild(i.ToString()), null);
            UISoulBoxHeadItemController uhic = go.GetComponent<UISoulBoxHeadItemController>();
            if (dp.SoulBoxHeroList[i-1] != null) {
                uhic.setData(dp.SoulBoxHeroList[i-1]);
            }
        }
    }


    private void judgePrivilege()
    {
        // A VIP result of 0 disables the button even when a choice is stored and the currency is
        // enough. Otherwise the button is on only when CurRes[1] covers the price, so Price 100
        // with CurRes[1] 80 disables it.
        int curVip = VipPrivilegeManager.instance.getVipSoulBox(soulBoxInfo);

        if (FennoDexApplication.Instance.Variables.ContainsKey("selectSoulhero") )
        {
            if (curVip == 0)
            {
                priceButton.isEnabled = false;
            } 
            else if ((dp.CurRes[1] >= soulBoxInfo.Price))
			{
                priceButton.isEnabled = true;
            }
            else
            {
                priceButton.isEnabled = false;
            }
        }
        else
        {
            priceButton.isEnabled = false;
        }
    }


    private void judgeSelectBox() {
        if (FennoDexApplication.Instance.Variables.ContainsKey("selectSoulhero")) {
            string hero = (string)FennoDexApplication.Instance.Variables["selectSoulhero"];
            // Finds the slot whose hero matches the stored choice and reselects it, which replays
            // its selection animation. Slot index i maps to box key i + 1.
            for (int i = 0; i < dp.SoulBoxHeroList.Count; i++) {
                if (dp.SoulBoxHeroList[i] != null && dp.SoulBoxHeroList[i].RefId == hero) {
                    setSoulBoxState(true, i + 1);
                    break;
                }
            }
        }
    }
}
