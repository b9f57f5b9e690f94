/*
 * Draws one equipment icon: stars, reinforcement level, icon sprite and quality sprites, and
 * disables qhAnimator. Subclasses extend setInfo by calling this version first.
 */
using FennoDex.Util;
using UnityEngine;
using FennoDex.UI;
using FennoDex.Application;
using com.model.thrift.game;
using com.model.bean.game.spec;
using LitJson;

public class UIEquipIconController : UIItemController {
	
	//装备图标
	public UISprite uiEquipicon;
	//重铸等级
	public UILabel reinforceLevel;
	//等级
	public Transform starRoot;
	//品质
	public UISprite equipQuality;
	
	//品质项
	public UISprite qualityDi;
	
	//动画组建
	public Animator qhAnimator;
	
	public DHero heroData{get;set;}
	public DEquip equipData{get;set;}
	public bool isCanQh{get;set;}
	public bool isCanJL{get;set;}
	public bool isCanSX{get;set;}
	public string rootName{get;set;}
	
	/// <summary>
	/// Every part is null-checked except uiEquipicon, which must be assigned. Star children are
	/// named "1" to "5", and the first equipData.Star are shown. Level 0 leaves the label empty,
	/// while level 5 shows "+5". qualityDi is set only when equipQuality exists.
	/// </summary>
	public virtual void setInfo(DEquip equipData, IEquip equipSpec)
	{	
		this.equipData = equipData;
		
		if(starRoot != null)
		{
			for(int i=1;i<=5;i++)
			{
				if(i<=equipData.Star)
				{
				    starRoot.FindChild(i.ToString()).gameObject.SetActive(true);
				}
				else
				{
				    starRoot.FindChild(i.ToString()).gameObject.SetActive(false);
				}
			}
		}
		if(reinforceLevel != null)
		{
			if (equipData.Level != 0)
			{
				reinforceLevel.text = "+" + equipData.Level ;
			}
			else
			{
				reinforceLevel.text = string.Empty;
			}
		}
		
		uiEquipicon.spriteName = equipSpec.Icon;
		
		if(equipQuality != null)
		{
			equipQuality.spriteName = "pinzhik" + equipData.Quality;
			qualityDi.spriteName = "pinzhidi" + equipData.Quality;
		}
		if (qhAnimator != null) 
		{
			qhAnimator.enabled = false;
		}
		
	}
	
}
