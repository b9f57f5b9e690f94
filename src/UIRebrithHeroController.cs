/*
 * Drives a two-mode panel: a rebirth mode showing one hero from heroData, with its gold, diamond
 * cost and the materials it returns, and a smelt mode showing up to four entries from
 * smeltHeroList and the "heroRes" total they yield. init builds both views, and OnEnable picks up
 * a hero or a smelt list that was left in FennoDexApplication.Instance.Variables and rebuilds the
 * mode whose toggle is on. Preview items go into girdTrans, which destroyItem clears, while the
 * result items shown after an operation go into backGirdTrans on the back panel. The multiplier
 * percent, read in Start, scales gold and most returned materials. The auto-select handlers fill
 * smeltHeroList from sorted lists in Variables and store it back under "smeltHeroList", which
 * OnDestroy removes.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Event;
using LitJson;
using FennoDex.Application;
using FennoDex.Util;
using com.model.bean.game.spec;

public class UIRebrithHeroController : UIController
{

    public GameObject empty;
    public GameObject have;

    public UnityEngine.GameObject back;

    /// <summary>
    /// initSmeltHero indexes slots 0 to 3 directly, so this array needs at least four entries.
    /// </summary>
    public Transform[] smeltHeroTrans;         //冶炼英雄位置（4个）
    /// <summary>
    /// Filled on the first initSmeltHero call, which grows it from empty to four, and reused by
    /// index on every later call.
    /// </summary>
    public List<UIHeroSmeltItemController> itemList = new List<UIHeroSmeltItemController>();     //物品列表

    public Object smeltItemObj;
    public Object backObj;
    public Object backEffectObj;
    public Transform girdTrans;
    public Transform backGirdTrans;

    public UILabel gold;                //金币
    public UILabel rebirthDiamond;      //消耗的重生钻石


    /// <summary>
    /// Set at the end of init; until then OnEnable ignores any hero or list waiting in Variables.
    /// </summary>
    private bool inited = false;
    public com.model.thrift.game.DHero heroData { get; set; }
    public Object roleRoot = null;
    public Transform avatorAnchor = null;
    public UILabel name = null;
    public UILabel level = null;
    public UILabel qhLv = null;
    public UISprite quality = null;
    public UISprite qualityBackground = null;

    public UIButton rebirthButton;
    public UIButton smeltButton;
    public UIToggle smeltToggle;
    public UIToggle rebirthToggle;
    /// <summary>
    /// Set to 1 in Start and by onAutoSmellHero, and to 2 by onAutoSmellHeroChip.
    /// </summary>
    public int openType;//1自动炼化，2，自动炼化碎片 
    /// <summary>
    /// Holds 0 until Start runs, so amounts computed before Start come out as 0.
    /// </summary>
    private double percent;
    /// <summary>
    /// Each entry is "&lt;id&gt;X&lt;count&gt;"; ids of chip entries start with "c-".
    /// </summary>
    public List<string> smeltHeroList = new List<string>();//冶炼列表

    public Transform starRoot;
    public UISprite giftIcon = null;
    public Transform viewCamera;

    void Start()
    {
        initBackground();
        com.model.thrift.global.DGlobalProfile globalProfile = FennoDexApplication.Instance.Variables["DGlobalProfile"] as com.model.thrift.global.DGlobalProfile;
        // Return multiplier from the global profile, applied in initHero, initWillBackMatals and
        // initBackMatals.
        percent = globalProfile.RebirthHeroBackPercent;
        openType = 1;
    }

    public void setData(com.model.thrift.game.DHero hero)
    {
        this.heroData = hero;
    }

    public override void init(object param)
    {
        initHero();
        initSmeltHero();
        // Both preview paths clear girdTrans through destroyItem, so whichever runs last decides
        // what it shows; initSmeltHero has just filled it with the smelt total, so the materials
        // are rebuilt here when rebirth mode is active.
        if (rebirthToggle.value)
            initWillBackMatals();
        back.SetActive(false);
        inited = true;
    }

    void OnEnable()
    {
        if (!inited)
            return;
        // The hero is removed from Variables once read, so later enables don't apply it again;
        // heroData changes even when rebirth mode is off, and only the view refresh waits for the
        // toggle.
        if (FennoDexApplication.Instance.Variables.ContainsKey("reBirthHero"))
        {
            heroData = FennoDexApplication.Instance.Variables["reBirthHero"] as com.model.thrift.game.DHero;
            if(rebirthToggle.value)
                initHero();
            FennoDexApplication.Instance.Variables.Remove("reBirthHero");
        }
        if (FennoDexApplication.Instance.Variables.ContainsKey("smeltHeroList"))
        {
            // Unlike "reBirthHero", this key stays in Variables, so every later enable reloads the
            // same list until OnDestroy or an auto-select replaces it.
            smeltHeroList = FennoDexApplication.Instance.Variables["smeltHeroList"] as List<string>;
            if(smeltToggle.value)
                initSmeltHero();
        }

    }

    public void initHero()
    {
        // Resets the button and diamond cost first, so a null hero shows the empty placeholder
        // with zero costs.
        rebirthButton.isEnabled = true;
        rebirthDiamond.text = "0";
        if (heroData == null)
        {
            empty.SetActive(true);
            have.SetActive(false);
            gold.text = "0";
        }
        else
        {
            empty.SetActive(false);
            have.SetActive(true);
            JsonData jd = FennoDexApplication.Instance.Config["string"] as JsonData;

            IHero item = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
            // Example: 1000 gold with percent 0.5 gives "500". If the hero has no "gold" material,
            // the label keeps its previous text.
            if (heroData.Materials != null && heroData.Materials.ContainsKey("gold"))
                gold.text = Mathf.Floor((float)(heroData.Materials["gold"] * percent)).ToString();
            // The diamond cost spec is keyed by the hero's quality as a string.
            IRebirthHeroDiamond idiamond =FennoDexApplication.getSpecItem<IRebirthHeroDiamond>(item.Quality.ToString());
            rebirthDiamond.text = idiamond.Num.ToString();
            
            name.text = JsonUtil.getString(jd, "ui.hero.name." + heroData.RefId);
            level.text = heroData.Level.ToString();
            //qhLv设置时时单独处理
            if (heroData.QhLevel == 0)
                qhLv.gameObject.SetActive(false);
            else
            {
                qhLv.gameObject.SetActive(true);
                qhLv.text = "+" + heroData.QhLevel.ToString();
            }
            quality.spriteName = "pinzhik" + item.Quality.ToString();
            qualityBackground.spriteName = "pinzhidi" + item.Quality.ToString();

            // Only jobs 1 to 3 set the corner sprite; any other job leaves the sprite from the
            // previous hero.
            if (item.Job == 1)             //英雄职业
            {
                starRoot.FindChild("sijiao").GetComponent<UISprite>().spriteName = "zhanshi1";
            }
            else if (item.Job == 2)
            {
                starRoot.FindChild("sijiao").GetComponent<UISprite>().spriteName = "fashi1";
            }
            else if (item.Job == 3)
            {
                starRoot.FindChild("sijiao").GetComponent<UISprite>().spriteName = "mushi1";
            }
            int star = heroData.Star;                     //英雄星级
            // Shows stars xing-1 to xing-5 up to the hero's star count: star 3 shows 1 to 3 and
            // hides 4 and 5, and any value above 5 shows all five.
            for (int i = 1; i <= 5; i++)
            {
                if (i <= star)
                {
                    starRoot.FindChild("xing-" + i.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    starRoot.FindChild("xing-" + i.ToString()).gameObject.SetActive(false);
                }
            }
            IDungeon idungeon = FennoDexApplication.getSpecItem<IDungeon>(item.Gift);
            giftIcon.spriteName = "ui-icon-buff-" + item.ElementMain;
            // A new avatar is created on every call, and any previous one is removed first.
            Transform oldHero = avatorAnchor.FindChild("hero");
            if (oldHero != null)
            {
                // Destroy only takes effect at the end of the frame, so the old avatar is detached
                // first; otherwise a FindChild("hero") made later in this frame could still return
                // it.
                oldHero.parent = null;
                Destroy(oldHero.gameObject);
            }
            GameObject obj = Instantiate(roleRoot) as GameObject;
            LuaUtil.initGameObject(obj, avatorAnchor, "hero");
            UIHeroController hc = obj.GetComponent<UIHeroController>();
            hc.refCameraTrans = viewCamera;
            hc.setData(heroData);
            hc.setBaseAnimation("idle");
            hc.turnRight();
        }
        // Also runs when heroData is null, which just clears the preview grid.
        initWillBackMatals();
    }

    /// <summary>
    /// Builds the preview of what rebirth returns into girdTrans. Materials with a count above 1
    /// are shown, while those with a count of exactly 1 are shown only for prop-5, prop-6 and
    /// prop-7. Children are named 0, 1, 2 and so on in insertion order.
    /// </summary>
    public void initWillBackMatals()
    {
        int Id = 0;
        destroyItem();
        // Clears first so a missing hero or empty materials leaves an empty grid rather than the
        // old entries.
        if (heroData == null || heroData.Materials == null) return;
        IHero hero = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
        foreach (string key in heroData.Materials.Keys)
        {
            if (heroData.Materials[key] > 1 )
            {
                GameObject obj = Instantiate(backObj) as GameObject;
                LuaUtil.initGameObject(obj,girdTrans,Id.ToString());
                UIItemController item = obj.GetComponent<UIItemController>();
                Dictionary<string, object> param = new Dictionary<string, object>();
                // Chip materials are converted to heroRes: floor(count * percent * Num of
                // "smeltHeroChip<quality>"); for example, 10 chips with percent 0.5 and Num 2 give
                // "heroResX10".
                if (key.StartsWith("c-"))
                {
                    string chiptype = "smeltHeroChip" + hero.Quality.ToString();
                    var sitem = FennoDexApplication.getSpecItem<ISmeltHero>(chiptype);
                    param.Add("itemName", "heroResX" + Mathf.Floor((float)(heroData.Materials[key] * percent * sitem.Num)).ToString());
                }
                else if (key.Equals("prop-5") || key.Equals("prop-6") || key.Equals("prop-7"))
                {
                    // Maps a prop to the one numbered below it, for example "prop-6" to "prop-5",
                    // scaled by the value of constant-33 with no percent applied.
                    string[] strs = key.Split(new char[] { '-' });
                    string newkey = strs[0] + "-" + (int.Parse(strs[1]) - 1).ToString();
                    var citem = FennoDexApplication.getSpecItem<IConstant>("constant-33");
                    param.Add("itemName", newkey + "X" + Mathf.Floor(heroData.Materials[key] * citem.Value).ToString());
                }
                else
                {
                    param.Add("itemName", key + "X" + Mathf.Floor((float)(heroData.Materials[key] * percent)).ToString());
                }
                item.InitItem(param);
                Id++;
            }
            else if (heroData.Materials[key] == 1)
            {
                //材料重生重生转成 初级中级高级碎片
                if (key.Equals("prop-5") || key.Equals("prop-6") || key.Equals("prop-7"))
                {
                    GameObject obj = Instantiate(backObj) as GameObject;
                    LuaUtil.initGameObject(obj, girdTrans, Id.ToString());
                    UIItemController item = obj.GetComponent<UIItemController>();
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    string[] strs = key.Split(new char[] { '-' });
                    string newkey = strs[0] + "-" + (int.Parse(strs[1]) - 1).ToString();
                    var citem = FennoDexApplication.getSpecItem<IConstant>("constant-33");
                    param.Add("itemName", newkey + "X" + Mathf.Floor(heroData.Materials[key] * citem.Value).ToString());
                    item.InitItem(param);
                    Id++;
                }
            }
        }
        // Lays out the grid children added above; the button is re-enabled since initBackMatals
        // disables it.
        girdTrans.GetComponent<UIGrid>().Reposition();
        rebirthButton.isEnabled = true;
        Id = 0;

    }
    /// <summary>
    /// Shows the rebirth result on the back panel using the same conversion rules as
    /// initWillBackMatals, but into backGirdTrans. heroData must be non-null here because it is
    /// read without a check.
    /// </summary>
    public void initBackMatals()
    {
        int Id = 0;
        back.SetActive(true);
        // Disabled before the materials check, so the button stays off even when nothing is
        // returned.
        rebirthButton.isEnabled = false;
        FennoDex.UI.UIManager.Instance.fireworksEffects();
        if (heroData.Materials == null) return;
        IHero hero = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
        foreach (string key in heroData.Materials.Keys)
        {
            if (heroData.Materials[key] > 1)
            {
                GameObject obj = Instantiate(backObj) as GameObject;
                LuaUtil.initGameObject(obj, backGirdTrans, Id.ToString());
                UIItemController item = obj.GetComponent<UIItemController>();
                Dictionary<string, object> param = new Dictionary<string, object>();
                if (key.StartsWith("c-"))
                {
                    string chiptype = "smeltHeroChip" + hero.Quality.ToString();
                    var sitem = FennoDexApplication.getSpecItem<ISmeltHero>(chiptype);
                    param.Add("itemName", "heroResX" + Mathf.Floor((float)(heroData.Materials[key] * percent * sitem.Num)).ToString());
                }
                else if (key.Equals("prop-5") || key.Equals("prop-6") || key.Equals("prop-7"))
                {
                    string[] strs = key.Split(new char[] { '-' });
                    string newkey = strs[0] + "-" + (int.Parse(strs[1]) - 1).ToString();
                    var citem = FennoDexApplication.getSpecItem<IConstant>("constant-33");
                    param.Add("itemName", newkey + "X" + Mathf.Floor(heroData.Materials[key] * citem.Value).ToString());
                }
                else
                {
                    param.Add("itemName", key + "X" + Mathf.Floor((float)(heroData.Materials[key] * percent)).ToString());
                }
                item.InitItem(param);
                Id++;
            }
            else if (heroData.Materials[key] == 1)
            {
                //材料重生重生转成 初级中级高级碎片
                if (key.Equals("prop-5") || key.Equals("prop-6") || key.Equals("prop-7"))
                {
                    GameObject obj = Instantiate(backObj) as GameObject;
                    LuaUtil.initGameObject(obj, backGirdTrans, Id.ToString());
                    UIItemController item = obj.GetComponent<UIItemController>();
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    string[] strs = key.Split(new char[] { '-' });
                    string newkey = strs[0] + "-" + (int.Parse(strs[1]) - 1).ToString();
                    var citem = FennoDexApplication.getSpecItem<IConstant>("constant-33");
                    param.Add("itemName", newkey + "X" + Mathf.Floor(heroData.Materials[key] * citem.Value).ToString());
                    item.InitItem(param);
                    Id++;
                }
            }
        }
        Id = 0;
    }

    /// <summary>
    /// Shows the smelt result as one heroRes item of num, the total that initWillBackHeroSoul last
    /// computed; a total of 0 disables the smelt button but still adds a "heroResX0" item.
    /// </summary>
    public void initBackHeroSoul()
    {
        back.SetActive(true);
        if (num == 0)
            smeltButton.isEnabled = false;
        FennoDex.UI.UIManager.Instance.fireworksEffects();
        GameObject obj = Instantiate(backObj) as GameObject;
        LuaUtil.initGameObject(obj, backGirdTrans);
        UIItemController item = obj.GetComponent<UIItemController>();
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("itemName", "heroResX" + num.ToString());
        item.InitItem(param);
        
    }

    public void initSmeltHero()
    {
        // Always fills exactly four slots: list entries beyond the fourth get no slot but are
        // still counted by initWillBackHeroSoul.
        for (int i = 0; i < 4; i++)
        {
            UIHeroSmeltItemController item = null;
            if (itemList.Count < 4)
            {
                GameObject obj = Instantiate(smeltItemObj) as GameObject;
                LuaUtil.initGameObject(obj, smeltHeroTrans[i], i.ToString());
                item = obj.GetComponent<UIHeroSmeltItemController>();
                itemList.Add(item);
            }
            else
            {
                item = itemList[i];
            }
            if (i < smeltHeroList.Count)
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("itemName", smeltHeroList[i]);
                item.InitItem(param);
            }
            else
            {
                // Slots past the end of the list are reset, so shrinking the list clears the stale
                // slots.
                item.setNoneState();
            }
            // Gives each slot a link back to this panel.
            item.rootCtrl = this;
        }
        initWillBackHeroSoul();
    }

    /// <summary>
    /// Written by initWillBackHeroSoul and read by initBackHeroSoul, so the result view reflects
    /// the last preview calculation.
    /// </summary>
    private int num = 0;
    ///冶炼获得的武魂
    public void initWillBackHeroSoul()
    {
        // Clears the preview grid, and removes the avatar when rebirth mode is off.
        destroyItem();
        num = 0;
        foreach (string keys in smeltHeroList)
        {
            // For example, "c-7X30" gives id "c-7" and count 30; the prefix then switches the spec
            // to "smeltHeroChip", so a quality 2 hero with Num 1 adds 30 to num.
            string id = keys.Split(new char[] { 'X' })[0];        //英雄id
            int count = int.Parse(keys.Split(new char[] { 'X' })[1]);    //英雄数量
            string key = "smeltHero";                             //前缀
            if (id.Contains("c-"))
            {
                id = id.Substring(2);
                key = "smeltHeroChip";
            }
            IHero hero = FennoDexApplication.getSpecItem<IHero>(id);
            ISmeltHero sh = FennoDexApplication.getSpecItem<ISmeltHero>(key + hero.Quality.ToString());
            num += sh.Num * count;
        }
        // An empty list or a zero total leaves the grid empty.
        if (num == 0) return;
        GameObject obj = Instantiate(backObj) as GameObject;
        LuaUtil.initGameObject(obj, girdTrans);
        UIItemController item = obj.GetComponent<UIItemController>();
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("itemName", "heroResX" + num);
        item.InitItem(param);
    }

    /// <summary>
    /// Removes the shared smelt list so the next opening of this panel doesn't start with the old
    /// selection, then runs the base cleanup.
    /// </summary>
    protected new void OnDestroy()
    {
        if (FennoDexApplication.Instance.Variables.ContainsKey("smeltHeroList"))
            FennoDexApplication.Instance.Variables.Remove("smeltHeroList");

        base.OnDestroy();
    }

    private void destroyItem()
    {
        // Destroy is deferred to the end of the frame, so childCount doesn't drop during the loop
        // and the forward index visits every child.
        if (girdTrans.childCount != 0)
        {
            List<GameObject> objs = new List<GameObject>();
            for (int i = 0; i < girdTrans.childCount; i++)
            {
                var obj = girdTrans.GetChild(i).gameObject;
                Destroy(obj);
            }
        }
        // The avatar is removed only in smelt mode; rebirth mode keeps the hero shown.
        if (avatorAnchor.FindChild("hero") != null && !rebirthToggle.value)
        {
             //删除hero
            Destroy(avatorAnchor.FindChild("hero").gameObject);
        }
    }


    ///前往商务
    public void openShop()
    {
        // Opens the "UIShop-2" screen from the "Global" bundle with "heroSoul" as its parameter,
        // sending the event to the object stored as "HomeRoot".
        GameObject parent = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
        GameEvent gameEvent = LuaUtil.createGameEvent("Game.PopUI");
        gameEvent.Param.Add("uiName", "UIShop-2");
        gameEvent.Param.Add("bundleName", "Global");
        gameEvent.Param.Add("param", "heroSoul");
        EventManager.Instance.pushEvent(gameEvent, parent);
    }

    //一键冶炼碎片
    public void onAutoSmellHeroChip()
    {
        // Does nothing unless the sorted chip list is present in Variables.
        if (!FennoDexApplication.Instance.Variables.ContainsKey("HeroChipBlueAndPurpleListSort"))
            return;
        List<com.model.thrift.game.DChip> listHero = FennoDexApplication.Instance.Variables["HeroChipBlueAndPurpleListSort"] as List<com.model.thrift.game.DChip>;
        List<string> smeltHero = new List<string>();      //冶炼列表
        for (int i = 0; i < listHero.Count; i++)
        {
            IHero hero = FennoDexApplication.getSpecItem<IHero>(listHero[i].RefId);
            // Stops at the first hero with quality 3 or higher, or after four entries, so later
            // eligible entries are never reached; the list's sort order decides what is picked.
            if (hero.Quality >= 3 || i >= 4)     //精英或橙色英雄无法冶炼
                break;
            // Builds chip entries in the "c-<id>X<count>" form that initWillBackHeroSoul parses.
            smeltHero.Add("c-" + hero.Id + "X" + listHero[i].ChipNum.ToString());

        }
        // The old stored list is always removed, but when nothing qualifies the panel's local
        // list, slots and openType stay as they were.
        if (FennoDexApplication.Instance.Variables.ContainsKey("smeltHeroList"))
            FennoDexApplication.Instance.Variables.Remove("smeltHeroList");
        if (smeltHero.Count != 0)
        {
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "smeltHeroList", smeltHero);
            smeltHeroList = smeltHero;
            initSmeltHero();
            openType = 2;
        }
    }

    //一键选中
    public void onAutoSmellHero()
    {
        // Same selection rules as onAutoSmellHeroChip, applied to whole heroes from a
        // level-limited sorted list.
        if (!FennoDexApplication.Instance.Variables.ContainsKey("HeroBlueAndPurpleListSortLimitLv"))
            return;
        List<com.model.thrift.game.DHero> listHero = FennoDexApplication.Instance.Variables["HeroBlueAndPurpleListSortLimitLv"] as List<com.model.thrift.game.DHero>;
        List<string> smeltHero = new List<string>();      //冶炼列表
        for (int i = 0; i < listHero.Count; i++)
        {
            IHero hero = FennoDexApplication.getSpecItem<IHero>(listHero[i].RefId);
            if (hero.Quality >= 3 || i >= 4)     //精英或橙色英雄无法冶炼
                break;
            // Each selected hero counts once, as "<id>X1".
            smeltHero.Add(hero.Id + "X1");

        }
        if (FennoDexApplication.Instance.Variables.ContainsKey("smeltHeroList"))
            FennoDexApplication.Instance.Variables.Remove("smeltHeroList");
        if (smeltHero.Count != 0)
        {
            LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "smeltHeroList", smeltHero);
            smeltHeroList = smeltHero;
            initSmeltHero();
            openType = 1;
        }
    }



}
