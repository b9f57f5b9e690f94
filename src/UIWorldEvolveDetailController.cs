/*
 * Lists the friends who reached one level, creating one item per DFriend passed to init. Each item
 * is named by the friend's nickname and gets the shared camera transform before InitItem. closeUI
 * pops this UI from UIManager.
 */
using UnityEngine;
using FennoDex.Controller;
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.UI;

/// <summary>
/// 世界地图界面 查看进化控制
/// </summary>
public class UIWorldEvolveDetailController : UIController {

    /// <summary>
    /// 好友item预制
    /// </summary>
    public GameObject itemPrefab;

    /// <summary>
    /// 好友item容器
    /// </summary>
    public Transform itemAnchor;

    /// <summary>
    /// 摄像机
    /// </summary>
    public Transform cameraTrans;

    /// <summary>
    /// 好友列表
    /// </summary>
    private List<DFriend> friendList;


    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="param">参数</param>
    public override void init(object param)
    {
        // param must be a List<DFriend>; the as cast yields null for any other type.
        this.friendList = param as List<DFriend>;
        foreach(DFriend item in friendList) {
            GameObject progress = Instantiate(itemPrefab) as GameObject;
            progress.initGameObject(itemAnchor,item.NickName_K);
            UIWorldEvolveDetailItemController ctrl = progress.GetComponent<UIWorldEvolveDetailItemController>();
            // The camera is set before InitItem because InitItem passes it on to the item's
            // kingdom model.
            ctrl.cameraTrans = cameraTrans;
            ctrl.InitItem(item);
        }
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    public void closeUI() {
        UIManager.Instance.popUI(1,true);

    }
}
