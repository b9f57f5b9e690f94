/*
 * Opens the chip synthesis popup for a tapped chip icon. It raises a "Game.PopUI" event that names
 * the "UIEquipChipSynthetic" UI in the "Global" bundle and carries the icon controller's chip data
 * as "param".
 */
using UnityEngine;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Delegate;
using FennoDex.Util;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Application;
 
public class ChooseChipDelegate : UIDelegate
{
    public GameObject uiRoot;

    public void onClick(GameObject obj)
    {
        UIEquipChipIconController ctrl = uiRoot.GetComponent<UIEquipChipIconController>();
        UIEquipChipController selectChipCtrl = ctrl.uiRoot.GetComponent<UIEquipChipController>();
        string index = obj.transform.parent.gameObject.name;
        DChip chipData = ctrl.equipData;
        IEquip equipSpec = ctrl.equipSpec;
        string current_scene = FennoDexApplication.Instance.Variables["current_scene"] as string;
        // The event target is the root of the current scene, looked up as the scene name plus
        // "Root", so a scene "Home" uses "HomeRoot".
        GameObject ui_root = FennoDexApplication.Instance.Variables[current_scene + "Root"] as GameObject;

        GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
        evt.Param.Add("uiName", "UIEquipChipSynthetic");
        evt.Param.Add("bundleName", "Global");
        evt.Param.Add("param", chipData);
        EventManager.Instance.pushEvent(evt, ui_root);
    }
}
