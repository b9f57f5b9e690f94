using UnityEngine;
using FennoDex.Application;
using com.model.thrift.game;
using FennoDex.Event;
using FennoDex.Util;

/// <summary>
/// 世界地图界面 查看单个进度控制器
/// </summary>
public class UIWorldEvolveDetailItemController : UIItemController {
    /// <summary>
    /// 王国预制
    /// </summary>
    public GameObject kingPrefab;
    /// <summary>
    /// 角色昵称
    /// </summary>
    public UILabel friendName;
    /// <summary>
    /// 王国容器
    /// </summary>
    public Transform anchor;

    /// <summary>
    /// 摄像机
    /// </summary>
    /// <value>The camera trans.</value>
    public Transform cameraTrans {get;set;}

    /// <summary>
    /// 好友数据
    /// </summary>
    private DFriend friendData;

    /// <summary>
    /// 王国控制器
    /// </summary>
    private UIKingdomController kingCtrl;

    /// <summary>
    /// Inits the item.
    /// </summary>
    /// <param name="param">参数</param>
    public override void InitItem(object param) {
        friendData = param as DFriend;
        friendName.text = friendData.NickName_K;
        GameObject kingGo = Instantiate(kingPrefab) as GameObject;
        kingGo.initGameObject(anchor,null);
        kingCtrl = kingGo.GetComponent<UIKingdomController>();
        kingCtrl.refCameraTrans = cameraTrans;
        // The data is set before the idle animation and turn so the model exists when it is posed.
        kingCtrl.setData(friendData.Kingdom);
        kingCtrl.setBaseAnimation( "idle",1f);
        kingCtrl.turnRight();
    }

    /// <summary>
    /// 查看好友详情
    /// </summary>
    public void openFriendDetail() {
        GameEvent ge = LuaUtil.createGameEvent("Game.PopUI");
        ge.Param.Add("uiName","UIFriendMessage");
        ge.Param.Add("bundleName","World");
        ge.Param.Add("param",friendData);
        EventManager.Instance.pushEvent(ge,FennoDexApplication.Instance.gameObject);
    }

    /// <summary>
    /// On re-enable, turning left and then right seems to reset the model's facing; kingCtrl is
    /// null until InitItem has run, hence the check.
    /// </summary>
    void OnEnable()
    {
        if (kingCtrl != null)
        {
            kingCtrl.turnLeft();
            kingCtrl.turnRight();
        }
    }

}
