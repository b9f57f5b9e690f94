/*
 * Expands or collapses the chat panel by playing a position tween forwards or backwards, once the
 * player's level reaches a configured threshold. The clicked object is matched by name against the
 * expand and collapse buttons. Each direction shows the opposite button and toggles the colliders
 * of the two left-side buttons.
 */
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using com.message.thrift.city;
using com.model.bean.game.spec;
using FennoDex.Network.Http;

public class OpenAndCloseChatDelegate : UIDelegate
{
    public GameObject TweenObj;
    public Transform shouruTrans;
    public Transform zhangkaiTrans;
    public GameObject buttonLeft1;
    public GameObject buttonLeft2;

    public void onClick(GameObject obj)
    {
        TweenPosition tween = TweenObj.GetComponent<TweenPosition>();
        DPlayerProfile playerProfile = HomeController.getPlayerProfile();
        //世界开放等级
        IConstant constant = FennoDexApplication.getSpecItem<IConstant>("constant-37");
        // Below the threshold an error dialog shows the required level and the panel is left as it
        // is.
        if (playerProfile.Level < constant.Value)
        {
            object[] param = new object[1];
            param[0] = (int)constant.Value;
            UIManager.Instance.popErrorDlg("ui.talk.level", param);
            return;
        }
        if (obj.name.Equals(zhangkaiTrans.gameObject.name))
        {
            tween.PlayForward();

            shouruTrans.gameObject.SetActive(true);
            zhangkaiTrans.gameObject.SetActive(false);
            // Disabling these colliders while the panel is open stops the left buttons from taking
            // clicks; collapsing turns them back on.
            buttonLeft1.GetComponent<BoxCollider>().enabled = false;
            buttonLeft2.GetComponent<BoxCollider>().enabled = false;
        }
        else if (obj.name.Equals(shouruTrans.gameObject.name))
        {
            tween.PlayReverse();

            shouruTrans.gameObject.SetActive(false);
            zhangkaiTrans.gameObject.SetActive(true);

            buttonLeft1.GetComponent<BoxCollider>().enabled = true;
            buttonLeft2.GetComponent<BoxCollider>().enabled = true;
        }
    }
}
