/*
 * Builds the announcement list. init sorts the given announcements by descending priority, then
 * appends one entry for each IAnnouncement spec, using FirstInit as its priority. The appended
 * entries are not sorted, so they follow the sorted ones. Each entry gets a "BillItem-1" prefab
 * from the "Home" bundle, named by its title.
 */
using System;
using System.Collections.Generic;
using com.model.bean.game.spec;
using com.model.thrift.game;
using com.model.thrift.global;
using UnityEngine;
using Object = UnityEngine.Object;


public class UIBillBoardController : UIController
{
    public Transform billAnchor;


    public override void init(object param)
    {
        List<DAnnouncement> announceList = param as List<DAnnouncement>;

        // The sort changes the caller's list in place; priorities 1, 5 and 3 become 5, 3 and 1.
        announceList.Sort((left, right) =>
        {
            return right.Priority.CompareTo(left.Priority);
        });

        var announceDict = FennoDex.Application.FennoDexApplication.getAllSpecItem<IAnnouncement>();
        foreach (IAnnouncement announce in announceDict)
        {
            DAnnouncement item = new DAnnouncement();
            item.Id_I = announce.Id;
            item.Title = announce.Title;
            item.Content = announce.Content;
            item.Priority = announce.FirstInit;
            announceList.Add(item);
        }


        for (int i = 0; i < announceList.Count; i++)
        {
            DAnnouncement item = announceList[i];

            Object prefab = FennoDex.Resource.ResourceManager.Instance.loadFromBundle("Home", "BillItem-1");
            GameObject temp = Object.Instantiate(prefab) as GameObject;
            FennoDex.Util.LuaUtil.initGameObject(temp, billAnchor, item.Title);
            temp.GetComponent<UIBillItemController>().InitItem(item);

            // Right after the first row is created, "OnClick" is sent to this object, and no
            // receiver is required.
            if (i == 0)
            {
                this.gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
