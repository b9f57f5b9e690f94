/*
 * On the medicine tab, the shijigeshu label shows the MedicaList and GemList counts added
 * together; for example, 4 medicines and 3 gems show as 7.
 */
using com.model.thrift.game;
using System.Collections.Generic;
using FennoDex.UI;
using FennoDex.Application;

/// <summary>
/// 背包界面，药剂按钮代理
/// </summary>
public class SwitchMedicaToggleDelegate : SwitchBagToggleDelegate {

    public override void onClick(UnityEngine.GameObject obj)
    {
        base.onClick(obj);
        List<DMedica> medicaLists = FennoDexApplication.Instance.Variables["MedicaList"] as List<DMedica>;
        List<DGem> DGemList = FennoDexApplication.Instance.Variables["GemList"] as List<DGem>;
        uiRoot.gameObjectParam.getValue("shijigeshu").GetComponent<UILabel>().text = (medicaLists.Count + DGemList.Count).ToString();
    }
}
