/*
 * On the props tab, the shijigeshu label shows the PropList, MedicaList and GemList counts added
 * together; for example, 5, 4 and 3 entries give 12. All three lists must be present in the store.
 */
using com.model.thrift.game;
using System.Collections.Generic;
using FennoDex.UI;
using FennoDex.Application;

/// <summary>
/// 背包界面，道具按钮代理
/// </summary>
public class SwitchPropToggleDelegate : SwitchBagToggleDelegate
{

    public override void onClick(UnityEngine.GameObject obj)
    {
        base.onClick(obj);
        List<DProp> PropLists = FennoDexApplication.Instance.Variables["PropList"] as List<DProp>;
        List<DMedica> medicaLists = FennoDexApplication.Instance.Variables["MedicaList"] as List<DMedica>;
        List<DGem> gemLists = FennoDexApplication.Instance.Variables["GemList"] as List<DGem>;
        uiRoot.gameObjectParam.getValue("shijigeshu").GetComponent<UILabel>().text = (PropLists.Count + medicaLists.Count + gemLists.Count).ToString();
    }
}
