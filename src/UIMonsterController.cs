/*
 * Shows a monster role by pulling its avatar object from the cache under the spec's Type, setting
 * it up, and handing it back to the cache on unload. setData has to run before onReload or
 * onUnload, since both key the cache by spec.Type. generateMonsterTexture builds a new
 * UIMonsterRoot instance, gives it a spec and a facing, and returns the base controller's head
 * texture.
 */
using UnityEngine;
using FennoDex.Cache;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Resource;
using com.model.bean.game.spec;

/**
 * 武将的通用显示控制
 * 
 */ 

public class UIMonsterController : UIRoleController
{
	private Color _avatorColor = Color.white;
	public Color avatorColor {
		get {
			return _avatorColor;	
		}
		set {
			_avatorColor = value;
		}
	}
		
	public IMonster spec {
		get;
		set;
	}
	
	public void setData (IMonster data) {
		spec = data;
	}
	
	override protected void onReload() {
		// Loads only when no avatar is held, so a reload after a load keeps the existing object;
		// Loaded is set either way.
		if (avator == null) {
			avator = 
				CacheManager.loadGameObject(spec.Type, spec.Type);
			
			avatorCtrl = avator.GetComponent<RoleAvatorController>();
			
			if (spec == null) {
				avatorCtrl.updateMonsterAvator(1, 2);	
			} else {
				string typeStr = spec.Type;
				// The number after the first dash selects the avatar: for a Type "m-12", IndexOf
				// gives 1, Substring(2) is "12", and that parses to 12. With no dash, IndexOf is
				// -1 and the whole Type is parsed.
				int index = typeStr.IndexOf("-");
				typeStr = typeStr.Substring(index + 1);
				
				avatorCtrl.updateMonsterAvator(int.Parse(typeStr), spec.Idx);
			}			
			
			avatorCtrl.baseAnimation = baseAnimation;
			avatorCtrl.rate = rate;
					
			LuaUtil.initGameObject(avator, transform, spec.Type);
			avatorCtrl.exchangeLayer(avator, gameObject.layer);
			
			animationObj = avatorCtrl.getAnimationObject();
			
			if (isRight) {
				avatorCtrl.convertZ(animationObj);
				avatorCtrl.turnRightImpl();	
			} else {
				avatorCtrl.turnLeftImpl();
			}
			
			avatorCtrl.setAvatorColor(avator, avatorColor);
		}
		
		Loaded = true;
        if (needHeadTex)
        {
            // With needHeadTex and a loaded avatar, Volume 1 to 4 shrink the avatar to 0.8, 0.7,
            // 0.55 and 0.5; any other Volume keeps its current scale.
            if (avatorCtrl != null)
            {
                hasGenerated = true;
                // 攻城英雄搬运, 为了适应流血飞321X321贴图 统一减小scale
                if (spec.Volume == 1)
                {
                    avatorCtrl.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                } 
                else if (spec.Volume == 2)
                {
                    avatorCtrl.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                }
                else if (spec.Volume == 3)
                {
                    avatorCtrl.transform.localScale = new Vector3(0.55f, 0.55f, 1);           
                }
                else if (spec.Volume == 4)
                {
                    avatorCtrl.transform.localScale = new Vector3(0.5f, 0.5f, 1);         
                }
            }
            hasGenerated = true;
        }
	}
	
	
	 override protected void onUnload() {
		// Returns the avatar under the same two keys used to load it and clears the references, so
		// the next onReload loads it afresh.
		if (avator != null) {
			CacheManager.unloadGameObject(spec.Type, spec.Type, avator);
			avator = null;
			avatorCtrl = null;
			animationObj = null;
		}
		Loaded = false;
	}
	
	public static RenderTexture generateMonsterTexture(IMonster roleData, bool isRight, int cameraSize) {
		if (roleData == null) {
			return null;
		}
		
		Object obj = ResourceManager.Instance.loadFromBundle("Global", "UIMonsterRoot");
		GameObject go = Object.Instantiate(obj) as GameObject;
		
		LuaUtil.initGameObject(go, GameObject.Find("Cache").transform, null);
		// Each call moves its root 500 units further along x by bumping the shared index: the
		// first at +0, then +500, then +1000.
		go.transform.localPosition += new Vector3(index++ * 500, 0 , 0);
		
		UIMonsterController ctrl = go.GetComponent<UIMonsterController>();
		ctrl.setData(roleData);	
		
		if (isRight) {
			ctrl.turnRight();
		} else {
			ctrl.turnLeft();
		}
        return ctrl.generateHeadTexture(cameraSize);
	}
}
