/*
 * Fills a grid with either heroes or assisting friends, depending on init's parameter. A
 * List<DHero> makes one role item per hero. Anything else, including null, falls back to the
 * "FriendList" variable and makes one kingdom item for each friend with CanBeAssist set. Every
 * item links back here through uiRootCtrl, and the grid is repositioned once all items exist.
 */
using UnityEngine;
using FennoDex.Controller;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Util;
using com.model.thrift.game;
using com.model.bean.game.spec;
using com.message.thrift;

/// <summary>
/// 世界地图UI好友列表控制
/// </summary>
public class UIWorldFriendListController : UIController {

    /// <summary>
    /// 王国预制
    /// </summary>
    public GameObject kingItem;

    /// <summary>
    /// 角色预制
    /// </summary>
    public GameObject roleItem;

    /// <summary>
    /// 列表容器
    /// </summary>
    public Transform gridTrans;

    /// <summary>
    /// 屏幕深度层级
    /// </summary>
    public Transform viewCamera;

    /// <summary>
    /// 初始话 参数类型 List<DFriend>,List<DHero>
    /// </summary>
    /// <param name="param">参数.</param>
    public override void init(object param)
    {
        initBackground();
        // The raw parameter is kept in transData before the type check.
        transData = param;
        List<DHero> heroDatas = transData as List<DHero>;
        if (heroDatas == null)
        {
            List<DFriend> data = FennoDexApplication.Instance.Variables["FriendList"] as List<DFriend>;
            for (int i = 0; i < data.Count; i++)
            {
                if(data[i].CanBeAssist) {
                    GameObject friendItem = Instantiate(kingItem) as GameObject;
                    // Items are named by their index in the full friend list, so skipped friends
                    // leave gaps, such as items "0" and "2".
                    friendItem.initGameObject(gridTrans, i + "");
                    UIFriendKingListItemController indexCtrl = friendItem.GetComponent<UIFriendKingListItemController>();
                    indexCtrl.uiRootCtrl = this;
                    indexCtrl.setData(data[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < heroDatas.Count; i++)
            {
                GameObject heroItemController = Instantiate(roleItem) as GameObject;
                heroItemController.initGameObject(gridTrans, i + "");
                UIFriendHeroListItemController indexCtrl = heroItemController.GetComponent<UIFriendHeroListItemController>();
                indexCtrl.uiRootCtrl = this;
                indexCtrl.InitItem(heroDatas[i]);
            }
        }
        // Repositioning once, after all items are added, lays out the grid in a single pass.
        UIGrid grid = gridTrans.gameObject.GetComponent<UIGrid>();
        grid.Reposition();
    }

}
