/*
 * On the gem tab, writes the GemList count into the shijigeshu label. It reads the list from the
 * store again instead of using the gemList cached by the base Start.
 */
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.UI;
using FennoDex.Application;

/// <summary>
/// 背包界面，宝石按钮代理
/// </summary>
public class SwitchGemToggleDelegate : SwitchBagToggleDelegate
{

    public override void onClick(UnityEngine.GameObject obj)
    {
        base.onClick(obj);
        List<DGem> GemLists = FennoDexApplication.Instance.Variables["GemList"] as List<DGem>;
        uiRoot.gameObjectParam.getValue("shijigeshu").GetComponent<UILabel>().text = GemLists.Count.ToString();
    }
}
