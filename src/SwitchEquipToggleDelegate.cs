/*
 * On the equipment tab, writes the number of entries in EquipList into the shijigeshu label after
 * calling the base onClick.
 */
using com.model.thrift.game;
using System.Collections.Generic;
using FennoDex.UI;
using FennoDex.Application;
/// <summary>
/// 背包界面，装备按钮代理
/// </summary>
public class SwitchEquipToggleDelegate : SwitchBagToggleDelegate
{

    public override void onClick(UnityEngine.GameObject obj)
    {
        base.onClick(obj);
        List<DEquip> equipLists = FennoDexApplication.Instance.Variables["EquipList"] as List<DEquip>;
        uiRoot.gameObjectParam.getValue("shijigeshu").GetComponent<UILabel>().text = equipLists.Count.ToString();
    }
}
