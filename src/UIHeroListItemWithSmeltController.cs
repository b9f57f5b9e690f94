/*
 * Fills one row of the smelt hero list from a dictionary with "HeroData", "UICtrl" and "index".
 * The row shows the hero's name, levels, quality, job, stars, fight force digits and a posed model
 * under avatorAnchor. onSelectSmeltHero adds the hero's RefId to the root list controller's
 * selectTable or removes it, allows at most four entries, and then asks that controller to refresh
 * through setSeletSate.
 */
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIHeroListItemWithSmeltController :UIController {

    public UnityEngine.Object roleRoot;
	
    public Transform avatorAnchor;

	public UILabel name;
	
	public UILabel level;
	
	public UILabel qhLv;
	
	public UISprite quality;
	
	public UISprite qualityBackground;
	
	public UISprite jobSprite;
	
	public Transform starRoot;
	
	public UISprite giftIcon;

    public GameObject markObj;

    public DHero heroData { get; set; }

    public UISmeltHeroListController uiRootCtrl { get; set; }

    public int index { get;  set; }

    protected JsonData str;

    public Transform battleFight;

    protected IHero heroInfo;

    public UILabel[] battlePropretyLabels = new UILabel[4];

    public virtual void InitItem(object param)
    {
        Dictionary<string, object> dictionary = param as Dictionary<string, object>;
        this.heroData = (dictionary["HeroData"] as DHero);
        this.uiRootCtrl = (dictionary["UICtrl"] as UISmeltHeroListController);
        this.index = (int)dictionary["index"];
        this.str = (FennoDexApplication.Instance.Config["string"] as JsonData);

        // Only the first four attribute slots are shown, rounded to whole numbers by the "F0"
        // format.
        float[] battleAttribute = LuaUtil.getBattleAttribute(heroData, string.Empty);

        for (int i = 0; i < 4; i++)
        {
            this.battlePropretyLabels[i].text = battleAttribute[i].ToString("F0");
        }

        heroInfo = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
        this.name.text = JsonUtil.getString(this.str, "ui.hero.name." + this.heroData.RefId);
        this.level.text = this.heroData.Level.ToString();
        // Enhancement level 0 shows nothing; level 5 shows "+5".
        if (this.heroData.QhLevel == 0)
        {
            this.qhLv.text = string.Empty;
        }
        else
        {
            this.qhLv.text = "+" + this.heroData.QhLevel.ToString();
        }
        this.quality.spriteName = "pinzhik" + this.heroInfo.Quality.ToString();
        this.qualityBackground.spriteName = "pinzhidi" + this.heroInfo.Quality.ToString();
        // A Job other than 1, 2 or 3 leaves the sprite as it was.
        if (this.heroInfo.Job == 1)
        {
            this.jobSprite.spriteName = "zhanshi1";
        }
        else
        {
            if (this.heroInfo.Job == 2)
            {
                this.jobSprite.spriteName = "fashi1";
            }
            else
            {
                if (this.heroInfo.Job == 3)
                {
                    this.jobSprite.spriteName = "mushi1";
                }
            }
        }
        int star = this.heroData.Star;
        // Expects five children named with a fixed prefix and the numbers 1 to 5. The first Star
        // of them are shown; for example, Star 3 shows 1 to 3 and hides 4 and 5.
        for (int i = 1; i <= 5; i++)
        {
            if (i <= star)
            {
                this.starRoot.FindChild("xing-" + i.ToString()).gameObject.SetActive(true);
            }
            else
            {
                this.starRoot.FindChild("xing-" + i.ToString()).gameObject.SetActive(false);
            }
        }
        // Digits are placed right to left, so child "1" gets the last digit. For FightForce 352,
        // child "1" gets the sprite for 2, child "2" the one for 5 and child "3" the one for 3.
        // Children beyond the digit count keep their sprite.
        string text = this.heroData.FightForce.ToString();
        for (int i = 0; i < this.battleFight.childCount; i++)
        {
            if (i < text.Length)
            {
                Transform transform = this.battleFight.FindChild((i + 1).ToString());
                transform.gameObject.GetComponent<UISprite>().spriteName = "zl" + text.Substring(text.Length - 1 - i, 1);
            }
        }
        IDungeon specItem = FennoDexApplication.getSpecItem<IDungeon>(heroInfo.Gift);
        this.giftIcon.spriteName = "ui-icon-buff-" + heroInfo.ElementMain;
        GameObject gameObject = UnityEngine.Object.Instantiate(this.roleRoot) as GameObject;
        LuaUtil.initGameObject(gameObject, this.avatorAnchor, (string)null);
        UIHeroController component = gameObject.GetComponent<UIHeroController>();
        // The model renders against the root controller's viewCamera, so uiRootCtrl must already
        // be set here.
        component.refCameraTrans = uiRootCtrl.viewCamera;
        component.setData(heroData);
        component.setBaseAnimation("idle", 1f);
        component.turnRight();
    }


    /// <summary>
    /// Removes the hero from selectTable if its RefId is there. Otherwise it adds the RefId with
    /// value 1, unless four entries already exist; in that case the mark toggle is switched back
    /// off and the table is left unchanged.
    /// </summary>
    public void onSelectSmeltHero()
    {
        Dictionary<string, int> selectTable = uiRootCtrl.selectTable;
        if (selectTable.ContainsKey(heroData.RefId))
        {
            selectTable.Remove(heroData.RefId);
            uiRootCtrl.setSeletSate();
        }
        else
        {
            if (selectTable.Count >= 4)
            {
                markObj.GetComponent<UIToggle>().value = false;
                return;
            }
            selectTable.Add(heroData.RefId, 1);
            uiRootCtrl.setSeletSate();
        }
       
    }
}
