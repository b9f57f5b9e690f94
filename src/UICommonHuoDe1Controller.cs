/*
 * Shows the received-items popup. The parameter is a string array of "refIdXcount" entries. Each
 * entry that isn't empty or "null" and whose count part isn't "0" gets an award icon under
 * itemAhcor, and one fireworks effect per shown item. Hero refIds are recorded in the inherited
 * refIdList.
 */
using System.Collections.Generic;
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.UI;

public class UICommonHuoDe1Controller : UICommonHuoDeController {

    public override void init(object param) {
        string[] itemNames = param as string[];
        for (int i = 0; i < itemNames.Length; i++) {
            if (itemNames[i] != "null" && itemNames[i] != string.Empty) {
                // Each entry must contain 'X'. Example: "item-1X5" is shown with refId "item-1",
                // while "item-1X0" is skipped.
                if (!itemNames[i].Split('X')[1].Equals("0")) {
                    string refId = itemNames[i].Split('X')[0];
                    GameObject go = Instantiate(itemObj) as GameObject;
                    LuaUtil.initGameObject(go, itemAhcor, i.ToString());

                    UIAwardItemController ctrl = go.GetComponent<UIAwardItemController>();

                    Dictionary<string, object> info = new Dictionary<string, object>();
                    info.Add("itemName", itemNames[i]);
                    ctrl.InitItem(info);
                    if (refId.StartsWith("hero")) {
                        refIdList.Add(refId);
                    }

                    UIManager.Instance.fireworksEffects();
                }
            }
        }
    }
}
