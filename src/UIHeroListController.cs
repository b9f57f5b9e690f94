/*
 * Builds a grid of hero rows from hero lists held in the application's shared Variables, and picks
 * the source and sort order from the "heroList_click_type" mode string. init reads the mode and
 * lists, sorts them in place and calls ShowFiltHeroList; OnEnable repeats the sort and the rebuild
 * each time the panel is enabled after init. ShowFiltHeroList reads the toggles through
 * SetFiltCondition, clears the grid, filters by bag choice and by job through FiltHero and
 * JobFilter, and hands the result to InitItems. InitItems creates one row per hero and passes each
 * row a dictionary with the hero, this controller and an index into showList.
 */
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIHeroListController : UIController
{
    // hero or herobag
    public enum HeroBagFiltCondition
    {
        HBFC_HERO = 1,
        HBFC_HEROBAG = 2
    }

    // all or warrior or wizard or priest
    public enum JobFiltCondition
    {
        JFC_ALLJOB = 0,
        JFC_WARRIOR = 1,
        JFC_WIZARD = 2,
        JFC_PRIEST = 3
    }

    /// <summary>
    /// Only the first toggle is read for the source choice: on means heroList, off means
    /// heroBagList.
    /// </summary>
    public List<UIToggle> heroBagToggles = new List<UIToggle>();

    /// <summary>
    /// A toggle's position in this list is cast straight to JobFiltCondition, so the order must
    /// match the enum: index 0 for all jobs, then the job values that JobFilter compares with
    /// IHero.Job.
    /// </summary>
    public List<UIToggle> jobToggles = new List<UIToggle>();

    /// <summary>
    /// Set at the end of init. OnEnable checks it so that an enable before init does not touch the
    /// lists, which are still null then.
    /// </summary>
    private bool inited;

    /// <summary>
    /// After InitItems this holds exactly the heroes that got a row, in row order, so each row's
    /// "index" points into it.
    /// </summary>
    public List<DHero> showList = new List<DHero>();

    public Transform viewCamera;

    public UnityEngine.Object itemPrefab;

    public Transform gridTrans;

    public UILabel heroNum;

    public UILabel heroSlot;

    public UILabel ranking;

    public HeroBagFiltCondition heroBagCondition { get; protected set; }

    public UIBuildingInfoItemController buildingCtrl { get; set; }

    protected JsonData str;

    protected List<DHero> heroList;

    protected List<DHero> heroBagList;

    protected JobFiltCondition jobCondition;

    /// <summary>
    /// Compared against "BuildingHeroList", "dungeonRankList", "DungeonHeroList" and
    /// "WorldHeroList" to change the data source, the sort and the filtering.
    /// </summary>
    protected string listType;

    public override void init(object param)
    {
        transData = param;
        listType = FennoDexApplication.Instance.Variables["heroList_click_type"] as string;
        // In building mode the caller's parameter is the building item controller, so it is kept
        // in buildingCtrl.
        if (listType.Equals("BuildingHeroList"))
        {
            buildingCtrl = (transData as UIBuildingInfoItemController);
        }
        str = (FennoDexApplication.Instance.Config["string"] as JsonData);
        // Ranking mode reads its heroes from a separate variable, shows the ranking label and
        // hides every bag toggle, so the bag choice can't be changed from the UI.
        if (this.listType.Equals("dungeonRankList"))
        {
            this.heroList = (FennoDexApplication.Instance.Variables["dungeonRankList"] as List<DHero>);
            this.ranking.gameObject.SetActive(true);
            for (int i = 0; i < this.heroBagToggles.Count; i++)
            {
                this.heroBagToggles[i].gameObject.SetActive(false);
            }
        }
        else
        {
            this.heroList = (FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>);
        }
        this.heroBagList = (FennoDexApplication.Instance.Variables["HeroBagList"] as List<DHero>);
        // Sort reorders the list objects taken from Variables in place, so anything else holding
        // them sees the new order. Dungeon mode orders by dungeon layer first through ListCompare;
        // every other mode uses ListCamparer.
        if (this.listType.Equals("DungeonHeroList"))
        {
            this.heroList.Sort(new Comparison<DHero>(ListCompare));
        }
        else
        {
            this.heroList.Sort(new Comparison<DHero>(ListCamparer));
        }
        this.heroBagList.Sort(new Comparison<DHero>(ListCamparer));
        ShowFiltHeroList();
        this.inited = true;
    }

    /// <summary>
    /// Sorting again on each enable picks up changes made to the shared lists while the panel was
    /// hidden, and the grid is then rebuilt.
    /// </summary>
    private void OnEnable()
    {
        if (!this.inited)
        {
            return;
        }
        if (this.listType.Equals("DungeonHeroList"))
        {
            this.heroList.Sort(new Comparison<DHero>(ListCompare));
        }
        else
        {
            this.heroList.Sort(new Comparison<DHero>(ListCamparer));
        }
        this.heroBagList.Sort(new Comparison<DHero>(ListCamparer));
        ShowFiltHeroList();
    }

    /// <summary>
    /// Turns the toggle states into heroBagCondition and jobCondition. It runs at the start of
    /// every ShowFiltHeroList.
    /// </summary>
    protected void SetFiltCondition()
    {
        UIToggle uIToggle = this.heroBagToggles[0];
        if (uIToggle.value)
        {
            this.heroBagCondition = HeroBagFiltCondition.HBFC_HERO;
        }
        else
        {
            this.heroBagCondition = HeroBagFiltCondition.HBFC_HEROBAG;
        }
        // Building mode ignores the toggle and always uses the bag list. It also hides the first
        // toggle so the choice can't be switched back.
        if (this.listType.Equals("BuildingHeroList"))
        {
            this.heroBagCondition = HeroBagFiltCondition.HBFC_HEROBAG;
            uIToggle.gameObject.SetActive(false);
        }
        // The first job toggle that is on decides. If none is on, jobCondition keeps its previous
        // value, which starts as JFC_ALLJOB.
        for (int i = 0; i < this.jobToggles.Count; i++)
        {
            UIToggle uIToggle2 = this.jobToggles[i];
            if (uIToggle2.value)
            {
                this.jobCondition = (JobFiltCondition)i;
                break;
            }
        }
    }

    /// <summary>
    /// Adds one row per shown hero under gridTrans and then repositions the grid. Old rows must be
    /// cleared first, as ShowFiltHeroList does.
    /// </summary>
    protected void InitItems(List<DHero> filtList)
    {
        // World mode skips any hero whose Id_I appears among the values of the "team" dictionary.
        // In "PvpScene" and "KingScene" every remaining hero is shown. In other scenes only heroes
        // with RemainHpPercent above zero are shown, and their rows also get the "canSeeHeroBar"
        // flag.
        if (this.listType.Equals("WorldHeroList"))
        {
            Dictionary<string, string> dictionary = FennoDexApplication.Instance.Variables["team"] as Dictionary<string, string>;
            List<DHero> list = new List<DHero>();
            string text = FennoDexApplication.Instance.Variables["current_scene"] as string;
            for (int i = 0; i < filtList.Count; i++)
            {
                DHero dHero = filtList[i];
                if (!dictionary.ContainsValue(dHero.Id_I))
                {
                    if (text.Equals("PvpScene") || text.Equals("KingScene"))
                    {
                        GameObject gameObject = UnityEngine.Object.Instantiate(this.itemPrefab) as GameObject;
                        // The object is named with i, the position in filtList, so names can have
                        // gaps where heroes were skipped, while "index" counts only rows that were
                        // actually made.
                        LuaUtil.initGameObject(gameObject, this.gridTrans, i.ToString());
                        UIHeroCommonListItemController component = gameObject.GetComponent<UIHeroCommonListItemController>();
                        Dictionary<string, object> dictionary2 = new Dictionary<string, object>();
                        list.Add(dHero);
                        dictionary2.Add("HeroData", dHero);
                        dictionary2.Add("UICtrl", this);
                        // After Add, list.Count - 1 is the hero's position in list, which becomes
                        // showList. For example, if filtList[0] and filtList[1] are skipped,
                        // filtList[2] gets index 0.
                        dictionary2.Add("index", list.Count - 1);
                        component.InitItem(dictionary2);
                    }
                    else if (dHero.RemainHpPercent > 0.0)
                    {
                        GameObject gameObject2 = UnityEngine.Object.Instantiate(this.itemPrefab) as GameObject;
                        LuaUtil.initGameObject(gameObject2, this.gridTrans, i.ToString());
                        UIHeroCommonListItemController component2 = gameObject2.GetComponent<UIHeroCommonListItemController>();
                        Dictionary<string, object> dictionary3 = new Dictionary<string, object>();
                        list.Add(dHero);
                        dictionary3.Add("HeroData", dHero);
                        dictionary3.Add("UICtrl", this);
                        dictionary3.Add("index", list.Count - 1);
                        dictionary3.Add("canSeeHeroBar", true);
                        component2.InitItem(dictionary3);
                    }
                }
            }
            // Replaces the showList set by ShowFiltHeroList with only the heroes that got a row,
            // so each row's index still matches.
            this.showList = list;
        }
        else
        {
            for (int j = 0; j < filtList.Count; j++)
            {
                DHero dHero2 = filtList[j];
                GameObject gameObject3 = UnityEngine.Object.Instantiate(this.itemPrefab) as GameObject;
                LuaUtil.initGameObject(gameObject3, this.gridTrans, j.ToString());
                UIHeroCommonListItemController component3 = gameObject3.GetComponent<UIHeroCommonListItemController>();
                Dictionary<string, object> dictionary4 = new Dictionary<string, object>();
                dictionary4.Add("HeroData", dHero2);
                dictionary4.Add("UICtrl", this);
                dictionary4.Add("index", j);
                component3.InitItem(dictionary4);
            }
        }
        // Reposition lays out the children that were just added to the grid.
        UIGrid component4 = this.gridTrans.GetComponent<UIGrid>();
        component4.Reposition();
    }

    /// <summary>
    /// Comparison for List.Sort that puts stronger heroes first: it returns 1 when left is lower,
    /// which moves left after right. The keys, in order, are spec Quality, Level, combined
    /// attribute 0, spec Star, then combined attributes 2, 1 and 3. It returns 0 only when all keys
    /// are equal. For example, Quality 4 against Quality 3 returns -1 at once, so the Quality 4
    /// hero comes first whatever its level.
    /// </summary>
    protected int ListCamparer(DHero left, DHero right)
    {
        IHero specItem = FennoDexApplication.getSpecItem<IHero>(left.RefId);
        IHero specItem2 = FennoDexApplication.getSpecItem<IHero>(right.RefId);
        // Each combined attribute is the value from LuaUtil.getBattleAttribute plus the same slot
        // of BattleBuff. There are as many slots as the spec's BattleProperty array has.
        float[] array = new float[specItem.BattleProperty.Length];
        float[] array2 = new float[specItem2.BattleProperty.Length];
        float[] battleAttribute = LuaUtil.getBattleAttribute(left, string.Empty);
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = battleAttribute[i] + (float)left.BattleBuff[i];
        }
        battleAttribute = LuaUtil.getBattleAttribute(right, string.Empty);
        for (int j = 0; j < array2.Length; j++)
        {
            array2[j] = battleAttribute[j] + (float)right.BattleBuff[j];
        }
        if (specItem.Quality == specItem2.Quality)
        {
            if (left.Level == right.Level)
            {
                if (array[0] == array2[0])
                {
                    if (specItem.Star == specItem2.Star)
                    {
                        if (array[2] == array2[2])
                        {
                            if (array[1] == array2[1])
                            {
                                if (array[3] == array2[3])
                                {
                                    return 0;
                                }
                                if (array[3] < array2[3])
                                {
                                    return 1;
                                }
                                return -1;
                            }
                            else
                            {
                                if (array[1] < array2[1])
                                {
                                    return 1;
                                }
                                return -1;
                            }
                        }
                        else
                        {
                            if (array[2] < array2[2])
                            {
                                return 1;
                            }
                            return -1;
                        }
                    }
                    else
                    {
                        if (specItem.Star < specItem2.Star)
                        {
                            return 1;
                        }
                        return -1;
                    }
                }
                else
                {
                    if (array[0] < array2[0])
                    {
                        return 1;
                    }
                    return -1;
                }
            }
            else
            {
                if (left.Level < right.Level)
                {
                    return 1;
                }
                return -1;
            }
        }
        else
            if (specItem.Quality < specItem2.Quality)
            {
                return 1;
            }
        return -1;
    }

    /// <summary>
    /// Uses the same ordering as ListCamparer but first orders by the dungeon layer of each hero's
    /// DungeonId, with the larger layer first.
    /// </summary>
    protected int ListCompare(DHero left, DHero right)
    {
        List<DDungeon> list = FennoDexApplication.Instance.Variables["DungeonList"] as List<DDungeon>;
        IHero specItem = FennoDexApplication.getSpecItem<IHero>(left.RefId);
        IHero specItem2 = FennoDexApplication.getSpecItem<IHero>(right.RefId);
        float[] array = new float[specItem.BattleProperty.Length];
        float[] array2 = new float[specItem2.BattleProperty.Length];
        float[] battleAttribute = LuaUtil.getBattleAttribute(left, string.Empty);
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = battleAttribute[i] + (float)left.BattleBuff[i];
        }
        battleAttribute = LuaUtil.getBattleAttribute(right, string.Empty);
        for (int j = 0; j < array2.Length; j++)
        {
            array2[j] = battleAttribute[j] + (float)right.BattleBuff[j];
        }
        // A hero whose DungeonId is null, empty or the text "null" gets layer 10000. It therefore
        // sorts ahead of any hero whose dungeon layer is lower than that. Two such heroes fall
        // through to the normal keys.
        int num = 10000;
        int num2 = 10000;
        if (left.DungeonId != null && !left.DungeonId.Equals(string.Empty) && !left.DungeonId.Equals("null"))
        {
            // Finds the dungeon in Variables["DungeonList"] by matching Id_I against the hero's
            // DungeonId.
            DDungeon dDungeon = LuaUtil.getValueWithIdFromList(list, "Id_I", left.DungeonId) as DDungeon;
            num = dDungeon.Layer;
        }
        if (right.DungeonId != null && !right.DungeonId.Equals(string.Empty) && !right.DungeonId.Equals("null"))
        {
            DDungeon dDungeon2 = LuaUtil.getValueWithIdFromList(list, "Id_I", right.DungeonId) as DDungeon;
            num2 = dDungeon2.Layer;
        }
        if (num == num2)
        {
            if (specItem.Quality == specItem2.Quality)
            {
                if (left.Level == right.Level)
                {
                    if (array[0] == array2[0])
                    {
                        if (specItem.Star == specItem2.Star)
                        {
                            if (array[2] == array2[2])
                            {
                                if (array[1] == array2[1])
                                {
                                    if (array[3] == array2[3])
                                    {
                                        return 0;
                                    }
                                    if (array[3] < array2[3])
                                    {
                                        return 1;
                                    }
                                    return -1;
                                }
                                else
                                {
                                    if (array[1] < array2[1])
                                    {
                                        return 1;
                                    }
                                    return -1;
                                }
                            }
                            else
                            {
                                if (array[2] < array2[2])
                                {
                                    return 1;
                                }
                                return -1;
                            }
                        }
                        else
                        {
                            if (specItem.Star < specItem2.Star)
                            {
                                return 1;
                            }
                            return -1;
                        }
                    }
                    else
                    {
                        if (array[0] < array2[0])
                        {
                            return 1;
                        }
                        return -1;
                    }
                }
                else
                {
                    if (left.Level < right.Level)
                    {
                        return 1;
                    }
                    return -1;
                }
            }
            else
                if (specItem.Quality < specItem2.Quality)
                {
                    return 1;
                }
            return -1;
        }
        else
        {
            // Example: layers 3 and 5 give 3 < 5, which returns 1, so the layer 5 hero comes
            // first.
            if (num < num2)
            {
                return 1;
            }
            return -1;
        }
    }

    /// <summary>
    /// Called from init and OnEnable to rebuild the whole grid from the current toggle states.
    /// </summary>
    public void ShowFiltHeroList()
    {
        SetFiltCondition();
        DBag dBag = FennoDexApplication.Instance.Variables["DBag"] as DBag;
        this.heroSlot.text = string.Empty;
        // heroNum shows the size of the whole chosen list before the job filter, not the number of
        // rows.
        if (this.heroBagCondition == HeroBagFiltCondition.HBFC_HERO)
        {
            this.heroNum.text = this.heroList.Count.ToString();
        }
        if (this.heroBagCondition == HeroBagFiltCondition.HBFC_HEROBAG)
        {
            this.heroNum.text = this.heroBagList.Count.ToString();
        }
        // DestroyImmediate is needed because the loop tests childCount. Object.Destroy is deferred
        // to the end of the frame, so childCount would not drop and the loop would not end.
        while (this.gridTrans.childCount != 0)
        {
            UnityEngine.Object.DestroyImmediate(this.gridTrans.GetChild(0).gameObject);
        }
        // Stored in showList before InitItems, which in world mode replaces it with the subset
        // that is actually shown.
        List<DHero> list = FiltHero();
        this.showList = list;
        InitItems(list);
    }

    /// <summary>
    /// Chooses heroList or heroBagList by heroBagCondition and returns the heroes that JobFilter
    /// accepts, collected by LuaUtil.FindAllFromList.
    /// </summary>
    private List<DHero> FiltHero()
    {
        List<DHero> list = null;
        switch (this.heroBagCondition)
        {
            case HeroBagFiltCondition.HBFC_HERO:
                list = heroList;
                break;
            case HeroBagFiltCondition.HBFC_HEROBAG:
                list = heroBagList;
                break;
        }

        return LuaUtil.FindAllFromList<DHero>(list, new Predicate<DHero>(JobFilter));
    }

    /// <summary>
    /// Accepts every hero under JFC_ALLJOB. Otherwise it accepts only heroes whose spec Job equals
    /// the enum's int value; for example, JFC_WIZARD matches Job 2.
    /// </summary>
    private bool JobFilter(DHero heroData)
    {
        IHero specItem = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
        if (this.jobCondition == JobFiltCondition.JFC_ALLJOB)
        {
            return true;
        }
        if (specItem.Job == (int)this.jobCondition)
        {
            return true;
        }
        return false;
    }
}
