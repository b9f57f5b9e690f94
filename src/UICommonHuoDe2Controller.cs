/*
 * Shows received items with a featured first entry. Entry 0 goes to oneTrans through createOne.
 * The rest, from index 1, get the same filter as the plain popup: not empty, not "null", count not
 * "0". Each of those becomes an award icon under itemAhcor, with a fireworks effect per shown
 * item. Hero refIds from both paths are added to the inherited list.
 */
using System.Collections.Generic;
using UnityEngine;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.UI;

public class UICommonHuoDe2Controller : UICommonHuoDeController {

    public Transform oneTrans;

    public override void init(object param) {
        // This local hides the inherited field of the same name, so the inherited list is reached
        // through this.refIdList.
        string[] refIdList = param as string[];

        // The first entry is shown without the empty, "null" or zero-count checks.
        createOne(refIdList[0]);

        for (int i = 1; i < refIdList.Length; i++) {
            if (refIdList[i] != "null" && refIdList[i] != string.Empty) {
                if (!refIdList[i].Split('X')[1].Equals("0")) {
                    string refId = refIdList[i].Split('X')[0];
                    GameObject go = Instantiate(itemObj) as GameObject;
                    LuaUtil.initGameObject(go, itemAhcor, i.ToString());

                    UIAwardItemController ctrl = go.GetComponent<UIAwardItemController>();

                    Dictionary<string, object> info = new Dictionary<string, object>();
                    info.Add("itemName", refIdList[i]);
                    ctrl.InitItem(info);
                    if (refId.StartsWith("hero")) {
                        this.refIdList.Add(refId);
                    }

                    UIManager.Instance.fireworksEffects();
                }
            }
        }
    }

    /// <summary>
    /// Places the featured entry, named "0", under oneTrans. Its refId is the text before 'X'.
    /// </summary>
    private void createOne(string one) {
        string refId = one.Split('X')[0];
        GameObject go = Instantiate(itemObj) as GameObject;
        LuaUtil.initGameObject(go, oneTrans, "0");

        UIAwardItemController ctrl = go.GetComponent<UIAwardItemController>();

        Dictionary<string, object> info = new Dictionary<string, object>();
        info.Add("itemName", one);
        ctrl.InitItem(info);
        if (refId.StartsWith("hero")) {
            this.refIdList.Add(refId);
        }
    }
}
