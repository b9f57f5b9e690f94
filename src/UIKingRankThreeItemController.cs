/*
 * Shows one row of a kingdom ranking list. setInfo stores a DKingdom, fills the name and dungeon
 * layer labels, picks which of four rank visuals to show and reformats the last PvE time. initItem
 * reads the stored kingdomData, so setInfo must assign it before calling initItem.
 */
using System;
using UnityEngine;
using LitJson;
using FennoDex.Resource;
using System.Globalization;

public class UIKingRankThreeItemController : UIController
{
    public UILabel Integration;
    public UILabel name;
    public UILabel dungeonLayer;
    public GameObject item1;
    public GameObject item2;
    public GameObject item3;
    public GameObject item4;

    public UISprite up;
    public UISprite down;

    public UILabel timeL;

    public com.model.thrift.game.DKingdom kingdomData
    {
        get;
        set;
    }

    void Start()
    {
        initBackground();
    }

    public virtual void setInfo(com.model.thrift.game.DKingdom kingdomData)
    {
        this.kingdomData = kingdomData;

        name.text = kingdomData.Name;
        dungeonLayer.text = kingdomData.DungeonLayer.ToString();

        // Every DungeonDifficulty value leads to the same initItem call with DungeonRanking, so
        // the difficulty does not change what is displayed.
        if (kingdomData.DungeonDifficulty.Equals(1))
        {
            initItem(kingdomData.DungeonRanking);
        }
        else if (kingdomData.DungeonDifficulty.Equals(2))
        {
            initItem(kingdomData.DungeonRanking);
        }
        else
        {
            initItem(kingdomData.DungeonRanking);
        }

        // LastPveTime must print as 14 digits in yyyyMMddHHmmss order. ParseExact throws a
        // FormatException for any other length or layout. The result is shown with dashes, a space
        // and colons inserted.
        string time = kingdomData.LastPveTime.ToString();
        DateTime dt = DateTime.ParseExact(time, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        timeL.text = dt.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// Ranks 1, 2 and 3 each activate only item1, item2 or item3. Any other value, including 0 or
    /// negatives, activates item4 and writes the ranking number into Integration.
    /// </summary>
    private void initItem(int rank)
    {
        if (rank == 1)
        {
            item1.SetActive(true);
            item2.SetActive(false);
            item3.SetActive(false);
            item4.SetActive(false);
        }
        else if (rank == 2)
        {
            item1.SetActive(false);
            item2.SetActive(true);
            item3.SetActive(false);
            item4.SetActive(false);
        }
        else if (rank == 3)
        {
            item1.SetActive(false);
            item2.SetActive(false);
            item3.SetActive(true);
            item4.SetActive(false);
        }
        else
        {
            item1.SetActive(false);
            item2.SetActive(false);
            item3.SetActive(false);
            item4.SetActive(true);
            Integration.text = kingdomData.DungeonRanking.ToString();
        }

    }
}
