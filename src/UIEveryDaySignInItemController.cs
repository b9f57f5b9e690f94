/*
 * Shows one day of the sign-in calendar. DetailAward stores the parent controller, the state and
 * the zero-based day, and loads that day's spec. It then builds the award icon, the VIP double
 * marker and the button state, in that order. The button logic reads the parent's playerProfile,
 * so the parent must have loaded it first.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using FennoDex.Application;
using FennoDex.UI;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Util;

public class UIEveryDaySignInItemController : UIController 
{
    public Object itemObj;
    public Transform itemTrans;
	
	public GameObject vipDouble;
    public GameObject haveSiginGameObj;
    public IDaySignIn signInInfo;
    public UIButton box;

    public UILabel vipLv;
    public UILabel dayName;
    public UIEveryDaySignInController uirootctrl { get; set;}

    private int state;
    private int day;

    private JsonData str;
    /// <summary>
    /// Matches the 0, 1 and 2 values the parent reads from SignInList.
    /// </summary>
    private enum signInSate
    {
        SIGNIN_STATE_NOT = 0,
        SIGNIN_STATE_SIGNGLE = 1,
        SIGNIN_STATE_DOUBLE = 2,
    }

    public void DetailAward(UIEveryDaySignInController ctrl, int state, int day)
    {
        this.uirootctrl = ctrl;

        this.state = state;
        this.day = day;
		
		// Spec ids and the shown day are one-based, so day index 0 loads spec "1" and displays
		// "1".
		signInInfo = FennoDexApplication.getSpecItem<IDaySignIn>((day + 1).ToString());
		
		str = FennoDexApplication.Instance.Config["string"] as JsonData;
		
		dayName.text = (day + 1).ToString();
		createAward();
		vipCorrelation();
		showState();
	}
	
	

    public void changeState(int state,DPlayerProfile profile)
    {
        // Updates the button for a new state. An unsigned day beyond the profile's SignInNum is
        // disabled. A single-signed day stays clickable only while the VIP marker is active, and a
        // double-signed day is disabled.
        switch ((signInSate)state)
        {
            case signInSate.SIGNIN_STATE_NOT:
                haveSiginGameObj.SetActive(false);
                if (day > uirootctrl.playerProfile.SignInNum)
                {
                    box.isEnabled = false;
                }
                break;
            case signInSate.SIGNIN_STATE_SIGNGLE:
                if (vipDouble.activeSelf)
                {
                    box.isEnabled = true;
                }
                else
                {
                    box.isEnabled = false;
                }
                haveSiginGameObj.SetActive(true);
                break;
            case signInSate.SIGNIN_STATE_DOUBLE:
                haveSiginGameObj.SetActive(true);
                box.isEnabled = false;
                break;
        }
    }
	

    private void showState()
    {
        switch ((signInSate)state)
        {
            case signInSate.SIGNIN_STATE_NOT:
                haveSiginGameObj.SetActive(false);

                // && binds tighter than ||. The box is off when the day is unsigned and is not the
                // next day to sign (index equal to SignInNum), or whenever HaveSignIn is non-zero.
                // Example: SignInNum 3 with HaveSignIn 0 enables only day index 3.
                if (uirootctrl.playerProfile.SignInList[day] == 0 && day != uirootctrl.playerProfile.SignInNum || uirootctrl.playerProfile.HaveSignIn != 0)
                {
                    box.isEnabled = false;
                }
                else 
                {
                    box.isEnabled = true;
                }
                break;
            case signInSate.SIGNIN_STATE_SIGNGLE:
                haveSiginGameObj.SetActive(true);
                box.isEnabled = false;
                break;
            case signInSate.SIGNIN_STATE_DOUBLE:
                haveSiginGameObj.SetActive(true);
                box.isEnabled = false;
                break;
        }
    }

    private void createAward()
    {
        GameObject itemGameObj = Instantiate(itemObj) as GameObject;
        LuaUtil.initGameObject(itemGameObj,itemTrans,null);
        UIItemController ctrl = itemGameObj.GetComponent<UIItemController>();
		
		Dictionary <string, object> dic = new Dictionary<string, object>();
		// The award string is handed over as the item name for UIItemController.
		dic.Add("itemName",signInInfo.Award);
		
        ctrl.InitItem(dic);
    }

    private void vipCorrelation()
    {
        // VipLevel 0 means the day has no VIP doubling. Otherwise the marker shows, with the level
        // in its label.
        if (signInInfo.VipLevel == 0)
        {
            vipDouble.SetActive(false);
        }
        else 
        {
            vipDouble.SetActive(true);
			vipLv.text = JsonUtil.getString(str, "ui.sign.vipDouble", signInInfo.VipLevel.ToString());
        }
    }
}
