/*
 * Forwards a filter toggle click to the assigned hero list controller so that it shows the
 * filtered hero list.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;

/// <summary>
/// 英雄列表筛选委托
/// </summary>
public class HeroListToggleDelegate : UIDelegate
{
    public UIHeroListController uiRootCtrl;

    public void onClick(GameObject obj)
    {
        uiRootCtrl.ShowFiltHeroList(); 
    }
}
