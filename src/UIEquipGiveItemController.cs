/*
 * Fills one hero row of the equipment-giving list and compares the hero's worn gear with the
 * equipment being offered. UIEquipGiveController sets uiRoot and heroSpec, then calls setData.
 * setData shows the hero model, quality, level, job, stars and gift, and whether the hero is in
 * BattleHeroList. For worn items of the offered item's type, it colours the difference labels and
 * adds those items' stats onto the hero's base attributes. Every worn item also gets a
 * non-clickable icon in its slot.
 */
using FennoDex.Util;
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Application;
using com.model.thrift.game;
using com.model.bean.game.base_1;
using com.model.bean.game.spec;
using LitJson;
using FennoDex.UI;

public class UIEquipGiveItemController : UIController {
	
	
	//英雄头像
	public UnityEngine.Object roleRoot;
	public Transform avatorRoot;
	/// <summary>
	/// Created on the first createHeroAvator call that has a uiRoot, then reused.
	/// </summary>
	private GameObject avator;
	//英雄等级
	public UILabel levelL;
	//品质
	public UISprite quality;
	
	//品质
	public UISprite qualityBackground1;
	
	//gift
	public UISprite giftIcon;
	
	//英雄名称
	public UILabel nameL;
	//英雄职业
	public UISprite jobSprite;
	
	//英雄数值
	public UILabel liliang;
	public UILabel fangyu;
	public UILabel shengming;
	public UILabel moli;
	
	public UILabel liliangu;
	public UILabel fangyuu;
	public UILabel shengmingu;
	public UILabel moliu;
	
	/// <summary>
	/// Shown when this hero's Id_I appears in the BattleHeroList variable.
	/// </summary>
	public GameObject fuben;
	public UnityEngine.Object iconPrefab;
	
	/// <summary>
	/// Slot parents for worn-item icons; backpack icons also go under weapon.
	/// </summary>
	public Transform weapon;
	public Transform shield;
	public Transform head;
	public Transform upper;
	public Transform lower;
	
	public UILabel giftLabel;
	
	public Transform starRoot;
	
	/// <summary>
	/// Must be set before setData: it supplies the avatar camera and the equipment being offered.
	/// </summary>
	public UIEquipGiveController uiRoot{get;set;}
	
	[HideInInspector]
	public DHero data;
	
	/// <summary>
	/// Read by setData and by the parent's sort, so it must be set before setData.
	/// </summary>
	public IHero heroSpec { get; set;}
	
	public void setData(DHero data)
	{
		this.data = data;
		createHeroAvator();
		
		JsonData stringPool = FennoDexApplication.Instance.Config["string"] as JsonData;
		
		float[] battleAttribute = LuaUtil.getBattleAttribute(data,string.Empty);
		
		float[] tempAttribute = battleAttribute;
		
		List<string> itemList = new List<string>();
		
		// Sprite names are built from the quality number, e.g. quality 3 gives "pinzhik3" and
		// "pinzhidi3".
		quality.spriteName = "pinzhik" + heroSpec.Quality.ToString();
		qualityBackground1.spriteName = "pinzhidi" + heroSpec.Quality.ToString();
		
		levelL.text = data.Level.ToString();
		
		// Jobs other than these three leave jobSprite unchanged.
		if(heroSpec.Job == (int)JOB_INFO.WARRIOR)
			jobSprite.spriteName = "zhanshi1";
		else if(heroSpec.Job == (int)JOB_INFO.MAGICIAN)
			jobSprite.spriteName = "fashi1";
		else if(heroSpec.Job == (int)JOB_INFO.HUNTER)
			jobSprite.spriteName = "mushi1";
		
		// Star children are named xing-1 to xing-5, and the first data.Star of them are shown. For
		// example, Star 3 shows xing-1 to xing-3 and hides 4 and 5.
		for(int i=1;i<=5;i++)
		{
			if(i<=data.Star)
			{
			    starRoot.FindChild("xing-"+i).gameObject.SetActive(true);
			}
			else
			{
			    starRoot.FindChild("xing-"+i).gameObject.SetActive(false);
			}
		}
		
		IDungeon idungeon = FennoDexApplication.getSpecItem<IDungeon>(heroSpec.Gift);
		
		giftIcon.spriteName = "ui-icon-buff-" + heroSpec.ElementMain.ToString();
		
		nameL.text = JsonUtil.getString(stringPool,"ui.hero.name." + heroSpec.Id, new object[0]);
		
		giftLabel.text = JsonUtil.getString(stringPool,"ui.dungeon.name." + heroSpec.Gift, new object[0]);
		
		//如果英雄在副本
		
		List<DHero> battleHeroList = new List<DHero>();
		object battleHeroListTemp = null;
		// Each non-matching hero clears fuben until a match sets it and stops the loop. So it ends
		// true only when this hero is listed, and an empty list leaves fuben as it was.
		if(FennoDexApplication.Instance.Variables.TryGetValue("BattleHeroList",out battleHeroListTemp))
		{
			battleHeroList = (battleHeroListTemp)as List<DHero>;
	        foreach(DHero ddd in battleHeroList)
			{
				if(ddd.Id_I == data.Id_I)
				{
				    fuben.SetActive(true);
					break;
				}
			    fuben.SetActive(false);
				
			}
			
		}
		else
		{
			fuben.SetActive(false);
		}
		
		//装备
		List<DEquip> quipment = data.Equip;
		// With a null or empty Equip list, the stat and difference labels stay as they were, since
		// they are written only inside the loop.
		if(quipment != null)
		{
			IEquip dequipInfo = FennoDexApplication.getSpecItem<IEquip>(uiRoot.equipData.RefId);
			int dtype = dequipInfo.Type;
			
			// The offered equipment's four stats, in the same order getBattleProperty returns for
			// each worn item.
			int[] dataArr = Reinforcement.Instance.getBattleProperty(uiRoot.equipData);
			int dstrength = dataArr[0];
			int dspeed = dataArr[1];
			int dintellgent = dataArr[2];
			int dstamina = dataArr[3];;
			
			isHaveEquip = false;
			liliangSub = 0;
			fangyuSub = 0;
			shengmingSub = 0;
			moliSub = 0;
			
			for(int i=0;i<quipment.Count;i++)
			{
				DEquip item = quipment[i];
				string id = item.RefId;
				IEquip spec = FennoDexApplication.getSpecItem<IEquip>(id);
				
				int[] arr = Reinforcement.Instance.getBattleProperty(item);
				
				// Only worn items of the offered item's type are compared. With several such
				// items, the difference labels end up showing the last one.
				if(dtype == spec.Type)
				{
					int strength = 0;
					int speed = 0;
					int intellgent = 0;
					int stamina = 0;;
					
					strength = arr[0];
					speed = arr[1];
					intellgent = arr[2];
					stamina = arr[3];
					
					#region 新装备与hero装备比较
					// The difference is offered minus worn: green when the offered item is higher,
					// red when lower, white when equal. The label shows only the magnitude, e.g.
					// offered 30 against worn 45 gives a red "(15)".
					if(dstrength - strength > 0)
					{
						//这时颜色
						liliangu.color = new UnityEngine.Color(0.0f,1f,0f,1f);
					}
					else if((dstrength - strength) < 0)
					{
						//这时颜色
						liliangu.color = new UnityEngine.Color(1f,0f,0f,1f);
					}
					else
					{
						//这时颜色
						liliangu.color = new UnityEngine.Color(1f,1f,1f,1f);
					}
					liliangu.text = "(" + Mathf.Abs(dstrength - strength).ToString() + ")";
					
					if(dspeed - speed > 0)
					{
						//这时颜色
						fangyuu.color = new UnityEngine.Color(0.0f,1f,0f,1f);
					}
					else if((dspeed - speed) < 0)
					{
						//这时颜色
						fangyuu.color = new UnityEngine.Color(1f,0f,0f,1f);
					}
					else
					{
						//这时颜色
						fangyuu.color = new UnityEngine.Color(1f,1f,1f,1f);
					}
					fangyuu.text = "(" + Mathf.Abs(dspeed - speed).ToString() + ")";
					
					if(dintellgent - intellgent > 0)
					{
						//这时颜色
						shengmingu.color = new UnityEngine.Color(0.0f,1f,0f,1f);
					}
					else if((dintellgent - intellgent) < 0)
					{
						//这时颜色
						shengmingu.color = new UnityEngine.Color(1f,0f,0f,1f);
					}
					else
					{
						//这时颜色
						shengmingu.color = new UnityEngine.Color(1f,1f,1f,1f);
					}
					shengmingu.text = "(" + Mathf.Abs(dintellgent - intellgent).ToString() + ")";
					
					if(dstamina - stamina > 0)
					{
						//这时颜色
						moliu.color = new UnityEngine.Color(0.0f,1f,0f,1f);
					}
					else if((dstamina - stamina) < 0)
					{
						//这时颜色
						moliu.color = new UnityEngine.Color(1f,0f,0f,1f);
					}
					else
					{
						//这时颜色
						moliu.color = new UnityEngine.Color(1f,1f,1f,1f);
					}
					moliu.text = "(" + Mathf.Abs(dstamina - stamina).ToString() + ")";
					
					#endregion
					
					//英雄原有属性强化值叠加
					isHaveEquip = true;
					// These sums are fields and are reset before the equipment loop on each
					// setData call.
					liliangSub += strength;
					fangyuSub += speed;
					shengmingSub += intellgent;
					moliSub += stamina;
					
					
				}
				
				// Totals are rewritten on every pass. After the loop they hold the base attributes
				// plus the stats of every matching worn item.
				float baseStrength = tempAttribute[0];
				float baseSpeed = tempAttribute[1];
				float baseIntellgent = tempAttribute[2];
				float baseStamina = tempAttribute[3];
				
				liliang.text = (baseStrength+liliangSub).ToString();
				fangyu.text = (baseSpeed+fangyuSub).ToString();
				shengming.text = (baseIntellgent+shengmingSub).ToString();
				moli.text = (baseStamina+moliSub).ToString();
				
				// Difference labels are blanked only while no matching item has been seen. Once
				// one has, later non-matching items leave its numbers in place.
				if(dtype != spec.Type && !isHaveEquip)
				{
					liliangu.text = string.Empty;
					fangyuu.text = string.Empty;
					shengmingu.text = string.Empty;
					moliu.text = string.Empty;
				}
				
				// Two-handed heroes have no shield slot.
				if(heroSpec.IsBothHands != 0)
					shield.gameObject.SetActive(false);
				else
					shield.gameObject.SetActive(true);
				
				// Each worn item gets a new icon in its slot. heroData is set before setInfo, and
				// the collider is turned off so the icon takes no clicks.
				switch (spec.Type) {
				case (int)ASSET_INFO.WEAPON:
					GameObject weaponIcon = GameObject.Instantiate(iconPrefab) as GameObject;
					LuaUtil.initGameObject(weaponIcon,weapon,"icon");
					weaponIcon.GetComponent<UIEquipIconController>().heroData = data;
					weaponIcon.GetComponent<UIEquipIconController>().setInfo(item,spec);
					weaponIcon.GetComponent<BoxCollider>().enabled = false;
					break;
				case (int)ASSET_INFO.SHIELD:
					GameObject shieldIcon = GameObject.Instantiate(iconPrefab) as GameObject;
					LuaUtil.initGameObject(shieldIcon,shield,"icon");
					shieldIcon.GetComponent<UIEquipIconController>().heroData = data;
					shieldIcon.GetComponent<UIEquipIconController>().setInfo(item,spec);
					shieldIcon.GetComponent<BoxCollider>().enabled = false;
					break;
				case (int)ASSET_INFO.BACKPACK:
					GameObject backpackIcon = GameObject.Instantiate(iconPrefab) as GameObject;
					LuaUtil.initGameObject(backpackIcon,weapon,"icon");
					backpackIcon.GetComponent<UIEquipIconController>().heroData = data;
					backpackIcon.GetComponent<UIEquipIconController>().setInfo(item,spec);
					backpackIcon.GetComponent<BoxCollider>().enabled = false;
					break;
				case (int)ASSET_INFO.HELMET:
					GameObject headIcon = GameObject.Instantiate(iconPrefab) as GameObject;
					LuaUtil.initGameObject(headIcon,head,"icon");
					headIcon.GetComponent<UIEquipIconController>().heroData = data;
					headIcon.GetComponent<UIEquipIconController>().setInfo(item,spec);
					headIcon.GetComponent<BoxCollider>().enabled = false;
					break;
				case (int)ASSET_INFO.UPPERGARMENT:
					GameObject upperIcon = GameObject.Instantiate(iconPrefab) as GameObject;
					LuaUtil.initGameObject(upperIcon,upper,"icon");
					upperIcon.GetComponent<UIEquipIconController>().heroData = data;
					upperIcon.GetComponent<UIEquipIconController>().setInfo(item,spec);
					upperIcon.GetComponent<BoxCollider>().enabled = false;
					break;
				case (int)ASSET_INFO.LOWERGARMENT:
					GameObject lowerIcon = GameObject.Instantiate(iconPrefab) as GameObject;
					LuaUtil.initGameObject(lowerIcon,lower,"icon");
					lowerIcon.GetComponent<UIEquipIconController>().heroData = data;
					lowerIcon.GetComponent<UIEquipIconController>().setInfo(item,spec);
					lowerIcon.GetComponent<BoxCollider>().enabled = false;
					break;
				default:
					
					break;
				}
			}
			
		}
	}
	
	/// <summary>
	/// Running sums of the matching worn items' stats, added to the base attributes for the total
	/// labels.
	/// </summary>
	int	liliangSub;
	int fangyuSub;
	int shengmingSub;
	int moliSub;
	
	/// <summary>
	/// Whether a worn item of the offered type has been met in the current setData pass.
	/// </summary>
	bool isHaveEquip;
	
	
	/// <summary>
	/// Does nothing without uiRoot. The first call builds the model under avatorRoot, points it at
	/// the parent's heroViewCamera, starts the idle animation and turns it right. Later calls reset
	/// the existing model and give it the current data.
	/// </summary>
	private void createHeroAvator()
	{
		if(uiRoot != null)
		{
			if(avator != null)
			{
				UIHeroController uic = avator.GetComponent<UIHeroController>();
				uic.resetAvator();
				uic.setData(data);
			}
			else
			{
				avator = GameObject.Instantiate(roleRoot) as GameObject;
				LuaUtil.initGameObject(avator,avatorRoot,"avator");
				UIHeroController uic = avator.GetComponent<UIHeroController>();
				uic.refCameraTrans = uiRoot.heroViewCamera.transform;
				uic.setData(data);
				uic.setBaseAnimation("idle",1);
				uic.turnRight();
			}
		}
	}
	
	/// <summary>
	/// OnEnable can run during Instantiate, before uiRoot is set; then the call does nothing and
	/// setData builds the model instead.
	/// </summary>
	void OnEnable()
	{
		createHeroAvator();
	}
	
}
