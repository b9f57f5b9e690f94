/*
 * Shows one hero in an adjust slot. setData stores the camera transform, and refreshHero fills the
 * level label and quality frame and rebuilds the hero model under anchor.
 */
using UnityEngine;
using com.model.thrift.game;
using FennoDex.UI;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Util;

public class UIPvpAdjustItemController : UIController {
	
	public Transform starRoot;
	public UILabel herolv;
	public UILabel kingdomlv;
	public UILabel qhLv;
	public UISprite quilatyKuang;
	public GameObject empty;
	public GameObject have;
	
	public Object heroObj;
	public Transform anchor;
	
	public UIPvpAdjustController uiRoot;
	public GameObject info;
	public Transform camera;

	public void setData(DHero param ,Transform camera){
		DHero hd = param;
		// This is stored before refreshHero runs because the new model's refCameraTrans is read
		// from this field.
		this.camera = camera;
		refreshHero(hd);
	}
	void Start () {
		initBackground ();
	}
	
	public void refreshHero(DHero heroData) {
		
		herolv.text=heroData.Level.ToString();
		
		IHero hero = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
		int qualityRes = hero.Quality;
		// Quality 3 gives the sprite "pinzhik3-1".
		quilatyKuang.spriteName = "pinzhik"+qualityRes.ToString()+"-1";
		
		// Only child 0 is destroyed, so the previous model is replaced rather than stacked.
		if(anchor.childCount != 0){
			Destroy(anchor.GetChild(0).gameObject);
		}
		GameObject go = (GameObject)GameObject.Instantiate (heroObj);
		LuaUtil.initGameObject(go,anchor);
		UIHeroController con = go.GetComponent<UIHeroController>();
		con.refCameraTrans = camera;
		con.setData(heroData);
		con.setBaseAnimation("idle",1);
	}
}
