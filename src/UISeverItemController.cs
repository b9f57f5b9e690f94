/*
 * One row of the server list. initItem stores the world and the login controller, labels the row
 * "Idx-Name" and shows the status child matching the world's Status. A click records the world id
 * in Variables and under "WorldId" in PlayerPrefs, then makes the login controller select the
 * world and show its start view. After initItem has run, OnEnable shows the selection marker only
 * on the row whose world matches loginCtrl.chooseWorld.
 */
using com.model.thrift.global;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using UnityEngine;

/// <summary>
/// 服务器列表条目控制器
/// </summary>
public class UISeverItemController : UIItemController
{
    /// <summary>
    /// 名称-Label
    /// </summary>
    public UILabel nameLabel;
    /// <summary>
    /// 状态-Transform
    /// </summary>
    public Transform states;
    /// <summary>
    /// 选中按钮-GameObject
    /// </summary>
    public GameObject toggle;

    /// <summary>
    /// 登陆控制器
    /// </summary>
    private LoginController loginCtrl;
    /// <summary>
    /// 服务器信息
    /// </summary>
    private DWorld worldInfo;
    /// <summary>
    /// 是否初始化
    /// </summary>
    private bool isInited = false;

    /// <summary>
    /// 初始化条目
    /// </summary>
    /// <param name="world">服务器信息</param>
    /// <param name="ctrl">登陆控制器</param>
    public void initItem(DWorld world, LoginController ctrl)
    {
        this.worldInfo = world;
        this.loginCtrl = ctrl;
        this.nameLabel.text = world.Idx + "-" + world.Name;

        // states needs children named "0", "1" and "2"; only the one equal to Status is active,
        // and a status outside 0 to 2 hides all three.
        for (int i = 0; i < 3; i++)
        {
            if (i == world.Status)
            {
                this.states.FindChild(i.ToString()).gameObject.SetActive(true);
            }
            else
            {
                this.states.FindChild(i.ToString()).gameObject.SetActive(false);
            }
        }

        this.isInited = true;
    }

    public void OnClick()
    {
        // The id is stored both for this session and in PlayerPrefs, so it is also available on a
        // later run.
        LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "WorldId", this.worldInfo.Id_I);
        this.loginCtrl.chooseWorld = this.worldInfo;
        this.loginCtrl.showStart();
        
        PlayerPrefs.SetString("WorldId",this.worldInfo.Id_I);
    }

    public void OnValueChange(bool value)
    {

    }

    /// <summary>
    /// 当前对象激活时
    /// </summary>
    void OnEnable()
    {
        // Rows enabled before initItem has run skip the selection check, since worldInfo and
        // loginCtrl are still unset.
        if (!this.isInited)
        {
			return;
        }

        // Worlds are compared by Id_I, and loginCtrl.chooseWorld must already be set when an
        // initialized row is enabled again.
        if(this.worldInfo.Id_I==this.loginCtrl.chooseWorld.Id_I)
        {
            this.toggle.SetActive(true);
        }
        else
        {
            this.toggle.SetActive(false);
        }
    }
}
