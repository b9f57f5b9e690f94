/*
 * Fills one leaderboard row from a DKingdom, with score, rank, name and level, and shows an up or
 * down marker from its rank state. setInfo is virtual so a subclass can extend the row.
 */
using UnityEngine;
using FennoDex.UI;
using com.model.thrift.game;
using FennoDex.Application;
using LitJson;
using FennoDex.Util;
using com.model.bean.game.spec;

public class UIKingRankTenItemController : UIController
{
    public UISprite icon;
    public UILabel ranking;
    public UILabel Integration;
    public UILabel name;
    public UILabel lv;
    public UISprite up;
    public UISprite down;


    public DKingdom kingdomData { get; set; }

    void Start()
    {
        initBackground();
    }

    public virtual void setInfo(DKingdom kingdomData)
    {
        this.kingdomData = kingdomData;
        Integration.text = kingdomData.Integration.ToString();
        ranking.text = kingdomData.Ranking.ToString();
        name.text = kingdomData.Name;
        lv.text = kingdomData.Level.ToString();
        // RankState 1 shows only the up marker and 2 shows only the down marker. Any other value
        // hides both, so a reused row never keeps an old arrow.
        if (kingdomData.RankState == 1)
        {
            up.gameObject.SetActive(true);
            down.gameObject.SetActive(false);
        }
        else if (kingdomData.RankState == 2)
        {
            up.gameObject.SetActive(false);
            down.gameObject.SetActive(true);
        }
        else
        {
            up.gameObject.SetActive(false);
            down.gameObject.SetActive(false);
        }
    }
}
