/*
 * Fills a ranking screen. init takes the current player's DKingdom from the shared Variables and
 * builds up to 100 rows from the "top100" list. It then shows the player's own ranking, or a
 * localized text when that ranking is 0. Each row is a fresh instance formatted by its
 * UIKingRankThreeItemController.setInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using FennoDex.Resource;
using FennoDex.Application;
using FennoDex.Util;
using com.model.thrift.game;

public class UIKingRankingController : UIController
{
    public UnityEngine.Object uikingRinkItem1;
    public UnityEngine.Object uikingRinkItem2;
    public UIScrollView view;
    public Transform rinkGridTransform;
    public UILabel rank;
    public override void init(object param)
    {
        DKingdom kingdom = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;

        tenList(kingdom);

        JsonData lan = FennoDexApplication.Instance.Config["string"] as JsonData;
        // A DungeonRanking of 0 means no place, so the label gets the "ui.Pvp.isnotreach" string
        // from the string config instead.
        if (kingdom.DungeonRanking != 0)
        {
            rank.text = kingdom.DungeonRanking.ToString();
        }
        else
        {
            rank.text = JsonUtil.getString(lan, "ui.Pvp.isnotreach",2000);
        }
    }
    

    private void OnEnable()
    {

    }
    private void OnDisable()
    {

    }

    private void tenList(DKingdom kingdom)
    {
        object value;
        bool b = FennoDexApplication.Instance.Variables.TryGetValue("top100", out value);
        // Without a "top100" entry the list stays empty and no rows are built.
        List<DKingdom> kingdomList = new List<DKingdom>();
        if (b)
        {
            kingdomList = FennoDexApplication.Instance.Variables["top100"] as List<DKingdom>;
        }
        // The row count is capped at 100: a 150-entry list yields 100 rows, a 7-entry list yields
        // 7.
        int i = 0;
        if (kingdomList.Count > 100)
        {
            i = 100;
        }
        else
        {
            i = kingdomList.Count;
        }

        UIGrid grid = rinkGridTransform.GetComponent<UIGrid>();
        // j counts from 1, so kingdomList[j - 1] walks the list from index 0 in order, and each
        // row is added to the UIGrid on rinkGridTransform.
        for (int j = 1; j <= i; j++)
        {

            GameObject go = Instantiate(uikingRinkItem1) as GameObject;

            LuaUtil.initGameObject(go, rinkGridTransform, kingdom.DungeonRanking.ToString());

            go.GetComponent<UIKingRankThreeItemController>().setInfo(kingdomList[j - 1]);
            grid.AddChild(go.transform);
        }
    }
}
