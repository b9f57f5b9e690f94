/*
 * Fills the PvP rules popup with rule lines "ui.Pvp.rule1" to "ui.Pvp.rule6" from the string
 * config. It then shows the reward for the player's current arena ranking, which comes from the
 * IArenaAward spec whose id range contains that ranking.
 */
using System;
using UnityEngine;

public class UIPvpRuleController : UIController
{
    public UILabel content;
    public UILabel gold;
    public UILabel diamond;
    public UILabel pvpRes;
    public GameObject mask;

    private void Start() { 
    }

    public override void init(object param)
    {
        LitJson.JsonData config = FennoDex.Application.FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
        String rule = String.Empty;
        for (int i = 1; i <= 6; i++)
        {
            rule += FennoDex.Util.JsonUtil.getString(config, "ui.Pvp.rule" + i) + "\n";
        }
        this.content.text = rule;
        // Labels start at "0", and they stay that way if no award range matches or the award lists
        // no such kind.
        this.gold.text = "0";
        this.diamond.text = "0";
        this.pvpRes.text = "0";

		var selfArena = FennoDex.Application.FennoDexApplication.Instance.Variables ["selfArena"] as com.model.thrift.game.DArena;

		var awardArena = this.getArenaAward (selfArena.Ranking_K);
		if (awardArena != null) {
			for (int i = 0; i < awardArena.AwardIdList.Length; i++) {
				// Entries have the form kind X amount: "r0X500" puts 500 in gold, "r1" fills
				// diamond and "rp" fills pvpRes.
				var award = awardArena.AwardIdList [i].Split (new Char[]{ 'X' });
				if (award [0].Equals ("r1")) {
					this.diamond.text = award [1];
				} else if (award [0].Equals ("r0")) {
					this.gold.text = award [1];
				} else if (award [0].Equals ("rp")) {
					this.pvpRes.text = award [1];
				}
			}
		}



    }

    /// <summary>
    /// Ids are read as "low-high" inclusive ranges, so ranking 15 matches "11-20"; ids without "-"
    /// are skipped, and the first match in enumeration order wins.
    /// </summary>
    private global::com.model.bean.game.spec.IArenaAward getArenaAward(long ranking)
    {
        var dict = FennoDex.Application.FennoDexApplication.getAllSpecItem<global::com.model.bean.game.spec.IArenaAward>();
        foreach (global::com.model.bean.game.spec.IArenaAward value in dict)
        {
            String id = value.Id;
            if (id.Contains("-"))
            {
                String[] strs = id.Split(new Char[] { '-' });
                // Int64.Parse throws if either side of the "-" is not a number.
                Int64 lowRanking = Int64.Parse(strs[0]);
                Int64 upRanking = Int64.Parse(strs[1]);
                if (ranking <= upRanking && ranking >= lowRanking)
                {
                    return value;
                }
            }
        }
        return null;
    }
}
