/*
 * Forwards a tap to onCancelSmeltHeroChip on the assigned list item controller, where all the work
 * happens.
 */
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

using com.model.bean.game.spec;


public class CancelSmeltHeroChipDelegate : UIDelegate
{
    public UIHeroChipListItemController rootCtrl;

    public void onClick(GameObject obj)
    {
        rootCtrl.onCancelSmeltHeroChip();
    }
}
