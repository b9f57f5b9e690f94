/*
 * Shows one slot of a hero smelt or rebirth view, reusing the item base class but filling only the
 * hero case. initHero turns the item name into a hero RefId, marks chips, and loads a head texture
 * and quality frame when that RefId exists among the hero specs. setNoneState switches the slot to
 * the resource placeholder, and OnDestroy releases the head texture.
 */
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Util;
using System;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using com.model.thrift.game;

public class UIHeroSmeltItemController : UIGameItemController
{


    public GameObject resItem;

    public StringCollection textureNames;

    public GameObject heroItem;

    public GameObject heroChipItem;

    public UILabel ItemNum;

    public UISprite qualityFrame;

    public UITexture headTex;

    public string refId
    {
        get;
        set;
    }

    public bool isChip
    {
        get;
        set;
    }

    public UIRebrithHeroController rootCtrl
    {
        get;
        set;
    }


    public void setNoneState()
    {
        headTex.gameObject.SetActive(false);
        heroItem.SetActive(false);
        heroChipItem.SetActive(false);
        resItem.SetActive(true);  
    }


    public override void InitItem(object param)
    {
        base.InitItem(param);
        Dictionary<string, object> dictionary = param as Dictionary<string, object>;
    }

	/// <summary>
	/// Destroys whatever texture headTex holds and clears the reference before the base cleanup
	/// runs.
	/// </summary>
	protected void OnDestroy(){
    	if(headTex.mainTexture != null)
    	{
    		Destroy(headTex.mainTexture);
    		headTex.mainTexture = null;
    	}
    	
    	base.OnDestroy();
    }



    protected override void initResItem()
    {

    }

    protected override void initEquip()
    {
       
    }

    protected override void initHero()
    {

        resItem.SetActive(false);
        heroItem.SetActive(true);
        headTex.gameObject.SetActive(true);
        refId = this.itemName;
        // A name that starts with "c" marks a chip, and its first two characters are removed; for
        // example, "c_1001" becomes "1001". Chips show the chip marker and an empty count, while
        // non-chips hide both.
        if (refId.StartsWith("c"))
        {
            refId = refId.Substring(2);
            isChip = true;
            heroChipItem.SetActive(true);
            ItemNum.text = string.Empty;
        }
        else
        {
            isChip = false;
            heroChipItem.SetActive(false);
            ItemNum.gameObject.SetActive(false);
        }
        // Scanning the keys before getSpecItem means an unknown RefId leaves the texture and the
        // frame unchanged.
        var keys = FennoDexApplication.getSpecKeys<IHero>();
        bool haveKey = false;
        foreach (string key in keys)
        {
            if (key.Equals(refId))
            {
                haveKey = true;
                break;
            }
        }
        if (haveKey)
        {
            IHero hero = FennoDexApplication.getSpecItem<IHero>(refId);
            headTex.mainTexture = UIHeroController.generateHeroHeadTexture(hero, true, UIRoleController.CS_HERO_HEAD);
            qualityFrame.spriteName = "pinzhik" + hero.Quality.ToString();

            
        }

    }



    protected override void initMedica()
    {

    }

    protected override void initGem()
    {

    }

    protected override void initProp()
    {

    }

}
