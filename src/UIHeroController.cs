/*
 * Drives one hero's 3D figure on UI layers. It keeps the hero's DHero and IHero spec, builds the
 * avatar from equipment and face elements when the base class asks for a reload, returns the
 * avatar to the cache on unload, and shows HP/MP bars on request. A figure can be set from full
 * hero data with setData, which also fetches the spec, or from a spec alone with setSpec; the
 * avatar's equipment comes from whichever is present. The static generateHeroHeadTexture helpers
 * spawn a separate figure off to the side and ask the base class for a head RenderTexture.
 */
using UnityEngine;
using FennoDex.Resource;
using com.model.bean.game.spec;
using FennoDex.Util;
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Cache;

public class UIHeroController : UIRoleController {
	private GameObject avator;

	public bool pvpisBattle
	{
		get;
		set;
	}
	public DHero data{ get; set;}
	
	public IHero heroSpec{ get; set;}

	public tk2dUIProgressBar heroHpbar;
	public tk2dUIProgressBar heroMpbar;

	public bool bian{get;set;}

	/// <summary>
	/// New data is accepted only if its Mark is higher than the stored one: with Mark 5 stored, a 5
	/// is ignored and a 6 replaces it. The spec is fetched only when none is set yet, and the bars
	/// are hidden afterwards.
	/// </summary>
	public void setData(DHero data)
	{
		if (this.data == null)
		{
			this.data = data;
		}
		else if (this.data.Mark >= data.Mark)
		{
			return;
		}

		this.data = data;
		if (heroSpec == null)
		{
			heroSpec = FennoDexApplication.getSpecItem<IHero>(this.data.RefId);
		}

		initHeroBar(false);
	}

	public void setSpec(IHero spec)
	{
		heroSpec = spec;
	}

	/// <summary>
	/// Drops the current avatar and builds a new one, because onReload only builds when no avatar
	/// is held.
	/// </summary>
	public void resetAvator()
	{
		onUnload();
		onReload();
	}
	
	protected override void onReload()
	{
		if (avator == null)
		{
			// If the cache returns nothing, the method leaves without setting Loaded.
			avator = CacheManager.loadGameObject("Global", "RA");
			
			if (avator == null)
			{
				return;
			}

			avatorCtrl = avator.GetComponent<RoleAvatorController>();
			avatorCtrl.baseAnimation=this.baseAnimation;
			avatorCtrl.rate=this.rate;

			LuaUtil.initGameObject(avator, transform, "RA");
			avatorCtrl.exchangeLayer(avator, gameObject.layer);

			//Color
			if (bian)
			{
				// When bian is set, the first flash component in group 1 plays a 1.5 s fade from
				// black to white, and any others are left alone.
				FlashController[] flashs = avatorCtrl.GetComponents<FlashController>();

				for(int i=0; i < flashs.Length; i++)
				{
					if(flashs[i].group == 1)
					{
					  flashs[i].from = new Color(0f, 0f, 0f, 1);
					  flashs[i].to = Color.white;
					  flashs[i].time = 1.5f;

					  flashs[i].freq = 0.6f;

					  flashs[i].play();
						break;
					}
				}
			}

			List<string> avatorList = new List<string>();
			// With hero data, element ids come from each equipped item's spec; without it, they
			// come from the spec's default equipment list. Both paths skip empty strings and the
			// text "null", and face elements are added last.
			if (data != null)
			{
				List<DEquip> equipList = data.Equip;
				if(equipList!=null)
				{
					for(int i=0;i<equipList.Count;i++)
					{
						DEquip equipItemData = equipList[i];
						string id = equipItemData.RefId;
						IEquip equipItemSpec = FennoDexApplication.getSpecItem<IEquip>(id);
						foreach (string ei in equipItemSpec.ElementId)
						{
							if (!ei.Equals(string.Empty) && !ei.Equals("null"))
							{
								avatorList.Add(ei);
							}
						}
					}
				}
			}
			else
			{
				string[] heroEquip = heroSpec.Equip;
				for (int i=0; i < heroEquip.Length; ++i)
				{
					if(!heroEquip[i].Equals(string.Empty) && !heroEquip[i].Equals("null"))
					{
						string id = heroEquip[i];
						IEquip equipItemSpec = FennoDexApplication.getSpecItem<IEquip>(id);
						foreach (string e in equipItemSpec.ElementId)
						{
							if (!e.Equals(string.Empty) && !e.Equals("null"))
							{
								avatorList.Add(e);
							}
						}
					}
				}
			}

			foreach (string e in heroSpec.Face)
			{
				if (!e.Equals(string.Empty) && !e.Equals("null"))
				{
					avatorList.Add(e);
				}
			}

			avatorCtrl.updateRoleAvator(avatorList);
			// The component named A-MO-1 is hidden after every build.
			avatorCtrl.getComponent("A-MO-1").SetActive(false);
			animationObj = avatorCtrl.getAnimationObject();
			if (isRight)
			{
				avatorCtrl.turnRightImpl();
			}
			else
			{
				avatorCtrl.turnLeftImpl();
			}

			avatorCtrl.setAvatorGrayState(isGray);

			if (needHeadTex)
			{
				hasGenerated = true;
			}
		}
		
		// Loaded is set on every call that passes the cache check, including when the avatar
		// already existed.
		Loaded = true;
	}
	
	protected override void onUnload()
	{
		if (avator != null)
		{
			CacheManager.unloadGameObject("Global", avator.name, avator);
			avator = null;
			avatorCtrl = null;
			animationObj = null;
			Loaded = false;
		}
	}

	protected void Update()
	{
		base.Update();

		if (needHeadTex)
		{
			if (avator == null)
			{
				onUnload();
			}
		}
	}
	
	/// <summary>
	/// Each call spawns a fresh UIRoleRoot under the cache anchor and shifts it 150 units per
	/// earlier call using the shared UIRoleController.index counter, so the third call lands at
	/// +300 on x and figures do not overlap. This overload dresses the figure from the spec only,
	/// and null input returns null.
	/// </summary>
	public static RenderTexture generateHeroHeadTexture(IHero roleData, bool isRight, int cameraSize)
	{
		if (roleData == null)
		{
			return null;
		}
		
		Object uiAvator = ResourceManager.Instance.loadFromBundle("Global", "UIRoleRoot");
		
		GameObject role = Instantiate(uiAvator) as GameObject;
		
		LuaUtil.initGameObject(role, CacheManager.CacheAnchor);
		role.transform.localPosition += new Vector3(UIRoleController.index++ * 150, 0, 0);
		
		UIHeroController roleCtrl = role.GetComponent<UIHeroController>();
		roleCtrl.setSpec(roleData);
		
		if (isRight)
		{
			roleCtrl.turnRight();
		}
		else
		{
			roleCtrl.turnLeft();
		}
		
		return roleCtrl.generateHeadTexture(cameraSize);
	}
	
	/// <summary>
	/// Works like the spec overload but goes through setData, so the figure wears the hero's actual
	/// equipment.
	/// </summary>
	public static RenderTexture generateHeroHeadTexture(DHero roleData, bool isRight, int cameraSize)
	{
		if (roleData == null)
		{
			return null;
		}
		
		Object uiAvator = ResourceManager.Instance.loadFromBundle("Global", "UIRoleRoot");
		
		GameObject role = Instantiate(uiAvator) as GameObject;
		
		LuaUtil.initGameObject(role, CacheManager.CacheAnchor);
		role.transform.localPosition += new Vector3(UIRoleController.index++ * 150, 0, 0);
		
		UIHeroController roleCtrl = role.GetComponent<UIHeroController>();
		roleCtrl.setData(roleData);
		
		if (isRight)
		{
			roleCtrl.turnRight();
		}
		else
		{
			roleCtrl.turnLeft();
		}
		
		return roleCtrl.generateHeadTexture(cameraSize);
	}

	/// <summary>
	/// With canSee, the bars are moved to the figure's layer. Job 1 shows HP only, and other jobs
	/// show HP and MP, the MP value taken from RemainMpPercent. Both data and heroSpec must be set
	/// in this case. Without canSee, both bars are hidden.
	/// </summary>
	public void initHeroBar(bool canSee=false)
	{
		if(canSee)
		{
			LuaUtil.exchangeLayer(heroHpbar.transform.parent.gameObject,gameObject.transform.gameObject.layer);

			if(heroSpec.Job==1)
			{
				heroHpbar.gameObject.SetActive(true);
				heroMpbar.gameObject.SetActive(false);
			}
			else
			{
				heroHpbar.gameObject.SetActive(true);
				heroMpbar.gameObject.SetActive(true);
				heroMpbar.Value=System.Convert.ToSingle(data.RemainMpPercent);
			}
			
			heroHpbar.Value=System.Convert.ToSingle(data.RemainHpPercent);
		}
		else
		{
			heroHpbar.gameObject.SetActive(false);
			heroMpbar.gameObject.SetActive(false);
		}

	}
}
