/*
 * Fills the king-battle victory screen. It reads the stored difficulty from the shared application
 * variables and picks one of three constant spec entries, shown as a whole number in resLabel. It
 * then spawns a king avatar under the anchor and gives its controller the view camera before the
 * kingdom data and the idle animation.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.UI;
using LitJson;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Util;

public class UIKingCombatSuccessController : UIController
{

    public UILabel resLabel;

    public Transform anchor;
    public GameObject kingRolePrefab;
    public Transform viewCamera;

    public override void init(object param)
    {
        int kingBattleDifficulty = (int)FennoDexApplication.Instance.Variables["KingBattleDifficulty"];
        IConstant constantBean = null;
        // Only difficulties 1, 2 and 3 map to a constant; any other value leaves constantBean
        // null, so resLabel keeps whatever text it already had.
        if (kingBattleDifficulty == 1)
        {
            constantBean = FennoDexApplication.getSpecItem<IConstant>("constant-24");

        }
        else if (kingBattleDifficulty == 2)
        {
            constantBean = FennoDexApplication.getSpecItem<IConstant>("constant-25");

        }
        else if (kingBattleDifficulty == 3)
        {
            constantBean = FennoDexApplication.getSpecItem<IConstant>("constant-26");

        }

        if (constantBean != null)
        {
            // The "F0" format rounds to no decimals, so a value of 12.6 shows as "13".
            resLabel.text = constantBean.Value.ToString("F0");
        }

        DKingdom kingInfo = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;

        GameObject kingRole = (GameObject)(Instantiate(kingRolePrefab));
        LuaUtil.initGameObject(kingRole, anchor);
        UIKingdomController uiKingdomController = kingRole.GetComponent<UIKingdomController>();
        uiKingdomController.refCameraTrans = viewCamera;
        uiKingdomController.setData(kingInfo);
        uiKingdomController.setBaseAnimation("idle", 1.0f);
    }
}
