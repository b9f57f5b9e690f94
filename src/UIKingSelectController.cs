/*
 * Shows two selectable kingdom avatars, built from the same prefab with the specs "kingdom-1" and
 * "kingdom-2", and records which one the player picks. On each enable the confirm button starts
 * disabled until boySelect or girlSelect sets chooseNum to 1 or 2. Both avatars are destroyed on
 * disable, so re-enabling creates them again.
 */
using UnityEngine;
using FennoDex.Application;
using com.model.bean.game.spec;
using FennoDex.Util;
using com.model.thrift.game;
using LitJson;

public class UIKingSelectController : UIController
{
    public int chooseNum { get; set; }

    public Transform light1;
    public Transform light2;
    public GameObject avator1;

    public Transform avatorTrans1;
    public Transform avatorTrans2;
    public GameObject viewCamera;
    public UIButton contentButton;

    /// <summary>
    /// role ends up holding the second avatar, and firstRole keeps the first, so OnDisable can
    /// destroy both.
    /// </summary>
    private GameObject role;
    private GameObject firstRole;

    private IKingdom kingSpec1;
    private IKingdom kingSpec2;
    void OnEnable()
    {
        initBackground();
        contentButton.isEnabled = false;

        kingSpec1 = FennoDexApplication.getSpecItem<IKingdom>("kingdom-1");
        role = Instantiate(avator1) as GameObject;
        firstRole = role;
        LuaUtil.initGameObject(role,avatorTrans1,null);
        UIKingdomController kingCtrl1 = role.GetComponent<UIKingdomController>();
        // Both avatars get the view camera as reference, an idle base animation at rate 1 and a
        // right-facing turn.
        kingCtrl1.refCameraTrans = viewCamera.transform;
        kingCtrl1.setSpec(kingSpec1);
        kingCtrl1.setBaseAnimation("idle", 1f);
        kingCtrl1.turnRight();

        kingSpec2 = FennoDexApplication.getSpecItem<IKingdom>("kingdom-2");
        role = Instantiate(avator1) as GameObject;
        LuaUtil.initGameObject(role,avatorTrans2,null);
        UIKingdomController kingCtrl2 = role.GetComponent<UIKingdomController>();
        kingCtrl2.refCameraTrans = viewCamera.transform;
        kingCtrl2.setSpec(kingSpec2);
        kingCtrl2.setBaseAnimation("idle", 1f);
        kingCtrl2.turnRight();


    }
    void Update()
    {

    }
    public void boySelect()
    {
        // Lighting one side hides the other, so at most one highlight shows at a time.
        light1.gameObject.SetActive(true);
        light2.gameObject.SetActive(false);
        chooseNum = 1;
        contentButton.isEnabled = true;
    }
    public void girlSelect()
    {
        light1.gameObject.SetActive(false);
        light2.gameObject.SetActive(true);
        chooseNum = 2;
        contentButton.isEnabled =true;
    }
    void OnDisable()
    {
        DestroyImmediate(firstRole);
        DestroyImmediate(role);

    }

}
