/*
 * Toggles automatic combat for the running battle found through the BattleRoot variable, and swaps
 * the on and off labels and the icon to match. Arena PvP battles ignore the click, and the newbie
 * flow blocks it with an error.
 */
using UnityEngine;

using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Delegate;

using FennoDex.Application;
using FennoDex.Util;
using com.model.thrift.game;

public class AutoBattleDelegate:UIDelegate
{
    public GameObject labelClose;
    public GameObject labelOpen;
    public GameObject spriteIcon;
    private BattleController battleCtrl;
    
    public AutoBattleDelegate ()
    {
	
    }

    public void onClick(GameObject obj)
    {
        GameObject battleObject = FennoDexApplication.Instance.Variables["BattleRoot"] as GameObject;
        this.battleCtrl = battleObject.GetComponent<BattleController>();
        if (battleCtrl.battleType == BattleType.BT_PVP_ARENA)
        {
            return;
        }

        DPlayerProfile DPlayerProfile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
        if (NewbFSM.instance.isRunning)
        {
            UIManager.Instance.popErrorDlg("ui.confirm.error.you are in newb");
            return;
        }
        // The state flips on each accepted click; the open label and icon show when it is on, and
        // the close label alone when it is off.
        battleCtrl.isAuto = !battleCtrl.isAuto;

        if (battleCtrl.isAuto)
        {
            labelOpen.SetActive(true);
            labelClose.SetActive(false);
            spriteIcon.SetActive(true);
        }
        else
        {
            labelClose.SetActive(true);
            labelOpen.SetActive(false);
            spriteIcon.SetActive(false);
        }

    }
}
