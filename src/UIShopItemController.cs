/*
 * A shop grid cell that overrides the base item controller's init hooks for resources, equipment,
 * heroes, medica, gems and props. Each hook switches which icon widgets are visible and fills
 * icon, count and stars from the spec tables, using the inherited itemName and itemNum. Equipment
 * and hero names starting with "c" are treated as chips: isChip is set and the first two
 * characters are dropped to form refId. Hero head textures are generated once per refId and kept
 * in a per-cell dictionary, and OnDestroy destroys the texture shown in headTex.
 */
using System.Collections.Generic;

using LitJson;
using UnityEngine;

using com.model.bean.game.spec;
using com.model.thrift.game;

using FennoDex.Util;
using FennoDex.Application;
using FennoDex.UI;
using FennoDex.Controller;



public class UIShopItemController : UIGameItemController 
{
    public GameObject resItem;
    public UISprite resIconSprite;
    public UILabel resItemNum;
    /// <summary>
    /// Maps itemName to the sprite used for resource items; an empty result leaves the previous
    /// sprite and count in place.
    /// </summary>
    public StringCollection textureNames;

    //props
    public UISprite propIconSprite;

    // gem
    public UILabel price;
    public UISprite gemIconSprite;
    // medica
    public UISprite medicaIconSprite;

    public UISprite resIcon;


    public GameObject heroAndEquipItem;

    public GameObject clipSprite;

    public GameObject slotOut;

    public GameObject kingEquip;

    public UISprite equipIconSprite;

    public UILabel ItemNum;

    public Transform starsTrans;

    public UITexture headTex;
    /// <summary>
    /// Filled only by initHero and keyed by refId; it lives with this cell, so a texture is reused
    /// only when the same cell is reinitialised with the same hero.
    /// </summary>
    public Dictionary<string,Texture> cacheTextrueList=new Dictionary<string, Texture>();

    public UISprite qualityFrame;

    public UISprite qualityBK;

    /// <summary>
    /// itemName with any chip prefix removed; every init hook except initResItem sets it.
    /// </summary>
    public string refId
    {
        get;
        set;
    }
    public bool isChip { get; set; }

    public string shopItemId { get; private set; }

    public override void InitItem(object param)
    {
        base.InitItem(param);
        // param must be a Dictionary<string, object>, since anything else gives null here and
        // ContainsKey throws; the base InitItem has already received the same param.
        Dictionary<string, object> paramDict = param as Dictionary<string, object>;
        if (paramDict.ContainsKey("shopItemId"))
        {
            // A non-string value under "shopItemId" is stored as null.
            shopItemId = paramDict["shopItemId"] as string;
        }
    }

    protected  void OnDestroy()
    {
        // Only the texture currently on headTex is destroyed, and the reference on headTex is then
        // cleared.
        if(headTex.mainTexture != null )
        {
            Destroy(headTex.mainTexture);
            headTex.mainTexture = null;
        }
        base.OnDestroy();
    }

    protected override void initResItem()
    {
        resItem.SetActive(true);
        heroAndEquipItem.SetActive(false);
        headTex.gameObject.SetActive(false);
        starsTrans.gameObject.SetActive(false);
        kingEquip.SetActive(false);
        string itemNameString = textureNames.getValue(itemName);
        if (!itemNameString.Equals(string.Empty))
        {
            resIconSprite.spriteName = itemNameString;
            // The count reads as "X" followed by itemNum, e.g. "X5".
            resItemNum.text = "X" + itemNum;
        }
    }
   
    protected override void initEquip()
    {
        resItem.SetActive(false);
        heroAndEquipItem.SetActive(true); 	
        clipSprite.gameObject.SetActive(false);
        equipIconSprite.gameObject.SetActive(true);
        propIconSprite.gameObject.SetActive(false);
        gemIconSprite.gameObject.SetActive(false);
        medicaIconSprite.gameObject.SetActive(false);
        starsTrans.gameObject.SetActive(false);
        headTex.gameObject.SetActive(false);
        kingEquip.SetActive(true);
        isChip = false;

        // For example "c-abc" becomes refId "abc" with isChip true, while itemName itself is left
        // unchanged.
        refId = itemName;
        if (refId.StartsWith("c"))
        {
            clipSprite.gameObject.SetActive(true);
            refId = refId.Substring(2);
            isChip = true;
        }
        else
        {
            clipSprite.gameObject.SetActive(false);
        }

        
        // The key scan confirms the id exists in the equip table before getSpecItem is called; an
        // unknown id keeps the stars hidden and the previous icon and count.
        Dictionary<string, object>.KeyCollection specKeys = FennoDexApplication.getSpecKeys<IEquip>();
        bool isSpecItem = false;
        foreach (string key in specKeys)
        {
            if (key.Equals(refId))
            {
                isSpecItem = true;
                break;
            }
        }


        starsTrans.gameObject.SetActive(false);
        if (isSpecItem)
        {
            starsTrans.gameObject.SetActive(true);
            IEquip spec = FennoDexApplication.getSpecItem<IEquip>(refId);
            equipIconSprite.spriteName = spec.Icon;
            ItemNum.text = "X" + itemNum;
            // Star children are named "1" to "5", and each is shown exactly when its number is at
            // most spec.Star.
            for (int i = 1; i <= 5; i++)
            {
                if (i <= spec.Star)
                {
                    starsTrans.FindChild(i.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    starsTrans.FindChild(i.ToString()).gameObject.SetActive(false);
                }
            }
            // Equipment hides the quality frame and background, which initHero turns back on.
            qualityFrame.gameObject.SetActive(false);
            qualityBK.gameObject.SetActive(false);
        }
        
    }
    protected override void initHero()
    {
        //clear
        
        resItem.SetActive(false);
        heroAndEquipItem.SetActive(true); 
        
        equipIconSprite.gameObject.SetActive(false);
        
        equipIconSprite.gameObject.SetActive(false);
        propIconSprite.gameObject.SetActive(false);
        gemIconSprite.gameObject.SetActive(false);
        medicaIconSprite.gameObject.SetActive(false);
        kingEquip.SetActive(false);
            
        refId = itemName;
        isChip = false;
        if (refId.StartsWith("c"))
        {
            clipSprite.gameObject.SetActive(true);
            refId = refId.Substring(2);
            isChip = true;
        }
        else
        {
            clipSprite.gameObject.SetActive(false);
        }

        Dictionary<string, object>.KeyCollection specKeys = FennoDexApplication.getSpecKeys<IHero>();
        bool isSpecItem = false;
        foreach (string key in specKeys)
        {
            if (key.Equals(refId))
            {
                isSpecItem = true;
                break;
            }
        }

        // Head texture and stars are hidden first, so an id missing from the hero table shows
        // neither.
        headTex.gameObject.SetActive(false);
        starsTrans.gameObject.SetActive(false);
        if (isSpecItem)
        {
            starsTrans.gameObject.SetActive(true);
            equipIconSprite.gameObject.SetActive(false);
            headTex.gameObject.SetActive(true);
            qualityFrame.gameObject.SetActive(true);
            qualityBK.gameObject.SetActive(true);
            
            // 图标渲染
            
            IHero spec = FennoDexApplication.getSpecItem<IHero>(refId);

            // A cache hit reuses the earlier texture, while a miss generates one and stores it so
            // later calls for this refId skip generation.
            if( cacheTextrueList.ContainsKey(refId) )
            {
                headTex.mainTexture = cacheTextrueList[refId];
            }
            else
            {
                headTex.mainTexture = UIHeroController.generateHeroHeadTexture(spec,true,UIRoleController.CS_HERO_HEAD);
                cacheTextrueList.Add(refId,headTex.mainTexture);
            }
                
            ItemNum.text = "X" + itemNum;
            for (int i = 1; i <= 5; i++)
            {
                if (i <= spec.Star)
                {
                    starsTrans.FindChild(i.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    starsTrans.FindChild(i.ToString()).gameObject.SetActive(false);
                }
            }
                
                
            // Frame and background sprite names are fixed prefixes with spec.Quality appended, so
            // Quality 3 selects "pinzhik3" and "pinzhidi3".
            qualityFrame.spriteName = "pinzhik" + spec.Quality;
            qualityBK.spriteName = "pinzhidi"+ spec.Quality;
        }
    }

    

    protected override void initMedica()
    {
        // No existence check is made, so itemName must be a medica spec id before its Type is
        // read.
        refId = itemName;
        isChip = false;
        // 加载物品实体数据
        
        IMedica stampSpec = FennoDexApplication.getSpecItem<IMedica>(refId);

        int type = stampSpec.Type;
        // 加载数据链表
        List<DMedica> list = FennoDexApplication.Instance.Variables["MedicaList"] as List<DMedica>;
        
        // 名字的json字符串加载
        JsonData strConfig = FennoDexApplication.Instance.Config["string"] as JsonData;


        clipSprite.gameObject.SetActive(false);
        equipIconSprite.gameObject.SetActive(false);
        propIconSprite.gameObject.SetActive(false);
        gemIconSprite.gameObject.SetActive(false);
        medicaIconSprite.gameObject.SetActive(true);
        starsTrans.gameObject.SetActive(false);
        kingEquip.SetActive(false);
        ItemNum.text = "X" + itemNum;
        // Medica, gems and props all share this one fixed frame sprite.
        qualityFrame.spriteName = "guowangzhuangbeikuang";
        
        headTex.gameObject.SetActive(false);
        medicaIconSprite.spriteName = stampSpec.Icon;
    }

    protected override void initGem()
    {
        refId = itemName;

        IGem stampSpec = FennoDexApplication.getSpecItem<IGem>(itemName);
        // When no gem spec is returned, the method exits before any widget or isChip changes,
        // leaving the cell as the previous init left it apart from refId.
        if(stampSpec == null)
        {
            return;
        }
        
        isChip = false;
        int type = stampSpec.Type;
        // 加载数据链表
        List<DGem> list = FennoDexApplication.Instance.Variables["GemList"] as List<DGem>;


        ItemNum.text = "X" + itemNum;
        // 名字的json字符串加载
        JsonData strConfig = FennoDexApplication.Instance.Config["string"] as JsonData;
        equipIconSprite.gameObject.SetActive(false);
        propIconSprite.gameObject.SetActive(false);
        medicaIconSprite.gameObject.SetActive(false);
        starsTrans.gameObject.SetActive(false);
        gemIconSprite.gameObject.SetActive(true);
        qualityFrame.spriteName = "guowangzhuangbeikuang";
       

        headTex.gameObject.SetActive(false);
        clipSprite.gameObject.SetActive(false);
        kingEquip.SetActive(false);
        gemIconSprite.spriteName = stampSpec.Icon;
    }
    protected override void initProp()
    {
        clipSprite.gameObject.SetActive(false);
        equipIconSprite.gameObject.SetActive(false);
        gemIconSprite.gameObject.SetActive(false);
        medicaIconSprite.gameObject.SetActive(false);
        propIconSprite.gameObject.SetActive(true);
        starsTrans.gameObject.SetActive(false);
        kingEquip.SetActive(false);
        isChip = false;
        
        ItemNum.text = "X" + itemNum;
        qualityFrame.spriteName = "guowangzhuangbeikuang";
        
        headTex.gameObject.SetActive(false);
        // refId is set only after the widgets are toggled, and the prop spec must exist because
        // its Type is read without a check.
        refId = itemName;
        // 加载物品实体数据
        IProp stampSpec = FennoDexApplication.getSpecItem<IProp>(refId);

        int type = stampSpec.Type;
        // 加载数据链表
        List<DProp> list = FennoDexApplication.Instance.Variables["PropList"] as List<DProp>;

        // 名字的json字符串加载
        JsonData strConfig = FennoDexApplication.Instance.Config["string"] as JsonData;

        clipSprite.gameObject.SetActive(false);
        propIconSprite.spriteName = stampSpec.Icon;
    }

}
