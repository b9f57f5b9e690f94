/*
 * Fills one item cell according to the kind of item it holds, using itemName and itemNum from
 * UIGameItemController. The resource, medicine, gem and prop overrides show the simple resItem
 * frame with one icon and a count. The equipment and hero overrides show heroAndEquipItem with a
 * quality frame, stars, and either an icon sprite or a generated head texture. Names starting with
 * "c" mark fragments: two characters are stripped before the spec lookup, the fragment mark shows
 * and the stars hide. A head texture made by initHero belongs to this cell and is destroyed in
 * OnDestroy.
 */
using UnityEngine;
using FennoDex.Application;
using FennoDex.Util;
using com.model.bean.game.spec;
using FennoDex.UI;

/// <summary>
/// 英雄物品界面 item控制器
/// </summary>
public class UIAwardItemController : UIGameItemController
{
  
    /// <summary>
    /// 物品外框
    /// </summary>
    public GameObject resItem;
    /// <summary>
    /// 图标
    /// </summary>
    public UISprite resIconSprite;
    /// <summary>
    /// 数量
    /// </summary>
    public UILabel resItemNum;
    /// <summary>
    /// 图集素材
    /// </summary>
    public StringCollection textureNames;
    /// <summary>
    /// 装备角色item
    /// </summary>
    public GameObject heroAndEquipItem;
    /// <summary>
    /// 角色碎片
    /// </summary>
    public GameObject clipSprite;
    /// <summary>
    /// 装备
    /// </summary>
    public UISprite equipIconSprite;
    /// <summary>
    /// 国王装备
    /// </summary>
    public UISprite kingEquipIconSprite;
    /// <summary>
    /// 物品数量
    /// </summary>
    public UILabel ItemNumLabel;
    /// <summary>
    /// 星
    /// </summary>
    public Transform starsTrans;
    /// <summary>
    ///  品质
    /// </summary>
    public UISprite qualityFrame;
    /// <summary>
    /// 品质
    /// </summary>
    public UISprite qualityBK;
    /// <summary>
    /// 贴图
    /// </summary>
    public UITexture headTex;
    /// <summary>
    /// 药品图集
    /// </summary>
    public UIAtlas medicaAtlas;
    /// <summary>
    /// 宝石图集
    /// </summary>
    public UIAtlas gemAtlas;
    /// <summary>
    /// 道具图集
    /// </summary>
    public UIAtlas propAtlas;

    public GameObject tipTarget;
    public GameObject wenzi;
    public GameObject kingequip;

    /// <summary>
    /// This is set by inintWenzi and read in Start, so inintWenzi must run before Start for the
    /// label to appear.
    /// </summary>
    private bool initWenzi;

    void Start()
    {
        // The tip is keyed by itemName, so it reflects whatever name the base class set before
        // Start.
        UITipsController.attachTip(tipTarget, itemName, TipOrientation.TO_RT);
        if (wenzi != null) {
            // wenzi is optional here, and it stays hidden unless inintWenzi ran first.
            wenzi.SetActive(initWenzi);
        }
    }

    public void inintWenzi() {
        initWenzi = true;
        wenzi.GetComponent<UILabel>().text = itemStrName;
    }



    protected void OnDestroy()
    {
        // This destroys whatever mainTexture holds, which initHero sets to a texture generated for
        // this cell. Clearing the reference keeps the destroyed object from being used afterwards.
        if (headTex.mainTexture != null)
        {
            Destroy(headTex.mainTexture);
            headTex.mainTexture = null;
        }
        base.OnDestroy();
    }

    protected override void initResItem ()
	{
        resItem.SetActive(true);
        heroAndEquipItem.SetActive(false);
        string txName = string.Empty;
        // Two names get fixed icons and every other name is looked up in textureNames. An empty
        // result leaves both icon and count untouched. For example, "rp" with itemNum 5 shows the
        // fixed sprite and "X5".
        if (itemName.Equals("heroRes"))
        {
            txName = "ui-icon-daibi-6";
        }
        else if (itemName.Equals("rp"))
        {
            txName = "ui-icon-daibi-3";
        }
        else
        {
            txName = textureNames.getValue(itemName);
        }
        if (!txName.Equals(string.Empty))
        {
            resIconSprite.spriteName = txName;
            resItemNum.text = "X" + itemNum.ToString();
        }
	}

	protected override void initEquip ()
	{
        resItem.SetActive(false);
        heroAndEquipItem.SetActive(true);
        equipIconSprite.gameObject.SetActive(true);
        headTex.gameObject.SetActive(false);
        kingequip.SetActive(true);
        string refString = itemName;
        // Substring(2) drops the first two characters, so a name like "cX1001" is looked up as
        // "1001".
        if(refString.StartsWith("c"))
        {
            clipSprite.gameObject.SetActive(true);
            refString = refString.Substring(2);
            starsTrans.gameObject.SetActive(false);
        }else{
            clipSprite.gameObject.SetActive(false);
            starsTrans.gameObject.SetActive(true);
        }
        // The linear scan confirms the key exists before getSpecItem. An unknown id keeps only the
        // toggles set above and sets no icon, stars or quality.
        var eKeys = FennoDexApplication.getSpecKeys<IEquip>();
        bool existTag = false;
        foreach (string str in eKeys)
        {
            if (str.Equals(refString))
            {
                existTag = true;
                break;
            }
        }
        if (existTag)
        {
            IEquip equipData = FennoDexApplication.getSpecItem<IEquip>(refString);
            // Type 2 swaps to the king equipment sprite and hides the quality background's parent.
            // Other types use the normal icon and show that parent.
            if (equipData.EquipType == 2)
            {
                equipIconSprite.gameObject.SetActive(false);
                kingEquipIconSprite.gameObject.SetActive(true);
                kingEquipIconSprite.spriteName = equipData.Icon;
                qualityBK.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                equipIconSprite.spriteName = equipData.Icon;
                qualityBK.transform.parent.gameObject.SetActive(true);
            }
            // A count of 0 hides the label rather than showing "X0".
            if (itemNum == 0)
            {
                ItemNumLabel.gameObject.SetActive(false);
            }
            else
            {
                ItemNumLabel.text = "X" + itemNum.ToString();
            }
            // Stars are children named "1" to "5". For example, Star 3 turns on 1 to 3 and turns
            // off 4 and 5, and any Star above 5 shows all five.
            for (int i = 1; i <= 5; i++)
            {
                if (i <= equipData.Star)
                {
                    starsTrans.FindChild(i.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    starsTrans.FindChild(i.ToString()).gameObject.SetActive(false);
                }
            }
            // Sprite names are built from quality, so Quality 4 gives "pinzhik4" and "pinzhidi4".
            qualityFrame.spriteName = "pinzhik" + equipData.Quality;
            qualityBK.spriteName = "pinzhidi" + equipData.Quality;
        }
	}

    /// <summary>
    /// Uses the same fragment, count, star and quality handling as initEquip, but shows a head
    /// texture generated from the hero spec instead of an icon.
    /// </summary>
    protected override void initHero()
   {
        resItem.SetActive(false);
        heroAndEquipItem.SetActive(true);
        equipIconSprite.gameObject.SetActive(false);
        kingequip.SetActive(false);
        string refString = itemName;

        if (refString.StartsWith("c"))
        {
            clipSprite.gameObject.SetActive(true);
            refString = refString.Substring(2);
            starsTrans.gameObject.SetActive(false);
        }
        else
        {
            clipSprite.gameObject.SetActive(false);
            starsTrans.gameObject.SetActive(true);
        }

        var eKeys = FennoDexApplication.getSpecKeys<IHero>();
        bool existTag = false;
        foreach (string str in eKeys)
        {
            if (str.Equals(refString))
            {
                existTag = true;
                break;
            }
        }
        if (existTag)
        {
            equipIconSprite.gameObject.SetActive(false);
            headTex.gameObject.SetActive(true);
            IHero heroData = FennoDexApplication.getSpecItem<IHero>(refString);
            // A new texture is generated on each call. OnDestroy frees only the one held at the
            // end.
            headTex.mainTexture = UIHeroController.generateHeroHeadTexture(heroData, true, UIRoleController.CS_HERO_HEAD);
            if (itemNum == 0)
            {
                ItemNumLabel.gameObject.SetActive(false);
            }
            else
            {
                ItemNumLabel.text = "X" + itemNum.ToString();
            }
            for (int i = 1; i <= 5; i++)
            {
                if (i <= heroData.Star)
                {
                    starsTrans.FindChild(i.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    starsTrans.FindChild(i.ToString()).gameObject.SetActive(false);
                }
            }
            qualityFrame.spriteName = "pinzhik" + heroData.Quality;
            qualityBK.spriteName = "pinzhidi" + heroData.Quality;
        }
	}

	protected override void initMedica ()
	{
        resItem.SetActive(true);
        heroAndEquipItem.SetActive(false);
        kingequip.SetActive(false);
        string refString = itemName;
        // Medicine, gem and prop skip the existence check used for equipment and heroes. Each
        // swaps resIconSprite's atlas before setting the sprite name, because the sprite names
        // belong to that atlas.
        IMedica medicaDate = FennoDexApplication.getSpecItem<IMedica>(refString);
        resIconSprite.atlas = medicaAtlas;
        resIconSprite.spriteName = medicaDate.Icon;
        resItemNum.text = "X" + itemNum.ToString();
	}

	protected override void initGem ()
	{
        resItem.SetActive(true);
        heroAndEquipItem.SetActive(false);
        kingequip.SetActive(false);
        string refString = itemName;
        IGem gemDate = FennoDexApplication.getSpecItem<IGem>(refString);
        resIconSprite.atlas = gemAtlas;
        resIconSprite.spriteName = gemDate.Icon;
        resItemNum.text = "X" + itemNum.ToString();
	}

	protected override void initProp ()
	{
        resItem.SetActive(true);
        heroAndEquipItem.SetActive(false);
        kingequip.SetActive(false);
        string refString = itemName;
        IProp propData = FennoDexApplication.getSpecItem<IProp>(refString);
        resIconSprite.atlas = propAtlas;
        resIconSprite.spriteName = propData.Icon;
        resItemNum.text = "X" + itemNum.ToString();
	}
}
