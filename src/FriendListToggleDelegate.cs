/*
 * Switches the friend list controller between its own-friends and recommended views based on the
 * clicked object's tag, "0" or "1"; other tags change nothing.
 */
using FennoDex.Delegate;
using System.Collections.Generic;
using UnityEngine;

public class FriendListToggleDelegate : UIDelegate
{
    public UIFriendListController uiRootCtrl;

    private static Dictionary<string, int> df;

    public void onClick(GameObject obj)
    {
        switch (obj.tag)
        {
            case "0":
                uiRootCtrl.friendListType = UIFriendListController.FriendListType.FLT_OWN;
                break;

            case "1":
                uiRootCtrl.friendListType = UIFriendListController.FriendListType.FLT_RECOMMEND;
                break;

            case "2":
                break;
        }
    }
}
