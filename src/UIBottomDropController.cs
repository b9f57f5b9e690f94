/*
 * Fills a dungeon's drop tip. init takes the item name from a dictionary parameter and localizes
 * it. When "battleDunData" is in the application variables, the description uses the third value
 * of the spec's Num1, Num2 or Num3, chosen by challenge state. OnDestroy removes "battleDunData",
 * so that variable lasts only as long as this panel.
 */
using System;
using System.Collections.Generic;
using FennoDex.Util;
using com.model.bean.game.spec;
using com.model.thrift.global;
using com.model.thrift.game;
using FennoDex.Application;

public class UIBottomDropController : UIController
{
    public UILabel tip;
    public UILabel[] description;
    void Start()
    {
        initBackground();
    }
    public override void init(Object param)
    {
        Dictionary<String, Object> dict = param as Dictionary<String, Object>;
        String itemName = (String)dict["itemName"];
        LitJson.JsonData config = FennoDex.Application.FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
        itemName = JsonUtil.getString(config, itemName);
        Object result = null;
        String score = String.Empty;
        if (FennoDexApplication.Instance.Variables.TryGetValue("battleDunData", out result))
        {
            DDungeon dunData = result as com.model.thrift.game.DDungeon;
            DCity city = HomeController.getCity();
            LitJson.JsonData config2 = FennoDex.Application.FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
            IDungeon spec = FennoDexApplication.getSpecItem<IDungeon>(dunData.RefId);

            String constant1 = "ui.dungeon.droptip1";
            // With no spec found the method returns before the tip is set, leaving both labels
            // unchanged.
            if (spec == null)
            {
                return;
            }
            // Every pass overwrites description[0], so only the last one counts: a ChallenageState
            // of 2 uses Num2[2], and 3 or more uses Num3[2].
            for (Int32 i = 0; i < dunData.ChallenageState; i++)
            {
                if (i == 0)
                {
                    score = spec.Num1[2].ToString();
                }
                else if (i == 1)
                {
                    score = spec.Num2[2].ToString();
                }
                else
                {
                    score = spec.Num3[2].ToString();
                }
                String time = spec.Time[i].ToString();
                description[0].text = JsonUtil.getString(config2, constant1, new String[] { itemName, score});
            }
            // When the city's challenge state is 0, the description falls back to Num1[2],
            // whatever the loop wrote.
            if (city.ChallenageState == 0)
            {
                score = spec.Num1[2].ToString();
                String time = spec.Time[0].ToString();
                description[0].text = JsonUtil.getString(config2, constant1, new String[] { itemName, score });
            }
            tip.text = JsonUtil.getString(config2, "ui.dungeon.droptip2");
        }
    }

    void OnDestroy()
    {
        FennoDexApplication.Instance.Variables.Remove("battleDunData");
    }
}
