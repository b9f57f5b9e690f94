/*
 * Removes the tapped item from the shared "smeltHeroList" selection and resets the item's state.
 * It then writes the list back to the parent controller and recomputes its will-back preview. With
 * no "smeltHeroList" entry the tap does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Event;
using FennoDex.UI;
using com.message.thrift.city;
using com.model.thrift.game;


public class CancelSmeltHeroListDelegate : UIDelegate
{
    public UIHeroSmeltItemController rootCtrl;

    public void onClick(GameObject obj)
    {
        if (FennoDexApplication.Instance.Variables.ContainsKey("smeltHeroList"))
        {
            List<string> heroList = FennoDexApplication.Instance.Variables["smeltHeroList"] as List<string>;

            rootCtrl.setNoneState();

            foreach (string heroId in heroList)
            {
                // Entries are "idXcount" and fragment ids carry a "c-" prefix; the id part is
                // compared whole, and only the first entry found is removed.
                if (rootCtrl.isChip && heroId.Split('X')[0] == "c-" + rootCtrl.refId)
                {
                    heroList.Remove(heroId);
                    // The loop stops right after Remove, so the list is not enumerated again after
                    // being changed, which would throw.
                    break;
                }
                if (!rootCtrl.isChip && heroId.Split('X')[0] == rootCtrl.refId)
                {
                    heroList.Remove(heroId);
                    break;
                }
            }

            // heroList is the same instance held in the shared variables, so the removal is
            // visible there as well.
            rootCtrl.rootCtrl.smeltHeroList = heroList;

            rootCtrl.rootCtrl.initWillBackHeroSoul();
        }
    }
}
