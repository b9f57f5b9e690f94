/*
 * Fills one sweep row: the battle number written into the label's template, then the gold and exp
 * amounts, then one icon per awarded item id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;

public class UICombatSweepItemController : UIItemController {

    public GameObject awardItemPrefab;

    public UILabel battleTimes;
    public UILabel expLabel;
    public UILabel goldLabel;

    public Transform awardAnchor;

    /// <summary>
    /// Set by the sweep list before InitItem, which reads it.
    /// </summary>
    public int index {
        set;
        get;
    }

    public override void InitItem(object param) {
        Dictionary<string, object> award = param as Dictionary<string, object>;

        //改变battleTimes内容
        string[] battleTimeSplit = battleTimes.text.Split('#');
        // The label text must contain a '#'. The number replaces the first '#'. Example: "Battle
        // #" with index 2 gives "Battle 2".
        battleTimes.text = battleTimeSplit[0] + index + battleTimeSplit[1];

        foreach (string key in award.Keys) {
            if (key.Equals("gold")) {
                // The unboxing cast needs a boxed int; any other boxed type throws
                // InvalidCastException.
                int gold = (int)award["gold"];
                goldLabel.text = gold.ToString();
            } else if (key.Equals("exp")) {
                int exp = (int)award["exp"];
                expLabel.text = exp.ToString();
            } else if (key.Equals("itemIdList")) {
                IList itemList = award[key] as IList;
                // A missing list, or a value that isn't an IList, adds no icons.
                if (itemList == null) {
                    continue;
                }
                foreach (string itemId in itemList) {
                    // Empty and "null" ids are skipped. Each other id gets its own icon object,
                    // named by that id.
                    if (!itemId.Equals(string.Empty) && !itemId.Equals("null")) {
                        GameObject go = Instantiate(awardItemPrefab) as GameObject;
                        LuaUtil.initGameObject(go, awardAnchor, itemId);

                        UIGameItemController ctrl = go.GetComponent<UIGameItemController>();

                        Dictionary<string, object> info = new Dictionary<string, object>();
                        info.Add("itemName", itemId);
                        ctrl.InitItem(info);
                    }
                }
            }
        }
        awardAnchor.GetComponent<UIGrid>().Reposition();
    }
}
