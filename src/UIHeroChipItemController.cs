/*
 * Displays one hero chip entry. setData shows the needed and owned chip counts and picks the
 * quality sprites. After each enable, the next Update rebuilds the hero model. OnEnable raises
 * firstFrame. Update then destroys the old model under the "avator" child and, when data is set,
 * builds a new one from roleRoot under avatorAnchor. It then clears the flag, so the rebuild runs
 * once per enable. uiRoot must be assigned before that Update, because the model uses its view
 * camera.
 */
using com.model.bean;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Lua;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using System;
using UnityEngine;


public class UIHeroChipItemController : UIController {
	
	public UIEquipChipController uiRoot {
		get;
		set;
	}
	
	public UISprite quality;
	
	public UISprite qualityBackground;
	
	public UILabel needNum;
	
	public UILabel nowNum;
	
	public IHero heroSpec {
		get;
		set;
	}
	
	[HideInInspector] 
	public DChip data {
		get;
		set;
	}
	
	public void setData(DChip data) {
		this.data = data;
		heroSpec = FennoDexApplication.getSpecItem<IHero>(data.RefId);
		needNum.text = heroSpec.NeedNum.ToString();
		nowNum.text = data.ChipNum.ToString();
		// Quality 2 gives the sprites "suipian2" and "pinzhidi2".
		quality.spriteName = "suipian" + (heroSpec.Quality).ToString();
		qualityBackground.spriteName = "pinzhidi" + (heroSpec.Quality).ToString();
	}
	
	public Transform avatorAnchor;
	
	//ROLE
	public GameObject roleRoot;
	private GameObject avator;
	private bool firstFrame = false;
	
	
	private Transform roleRootTrans;
	
	
	void Update () {
		if(!firstFrame){
			return;
		}
		if(roleRootTrans == null){
			roleRootTrans = transform.FindChild("avator");
		}
		
		// Only the first child is removed on each rebuild. DestroyImmediate removes it at once,
		// before the new model is added.
		if(roleRootTrans.childCount != 0){
			GameObject grandson = roleRootTrans.GetChild(0).gameObject;
			GameObject.DestroyImmediate(grandson);
		}
		
		if(data != null){
			avator = UnityEngine.Object.Instantiate( roleRoot ) as GameObject;
			LuaUtil.initGameObject(avator, avatorAnchor, "avator");
			UIHeroController uiHeroController = avator.GetComponent<UIHeroController>();
			
			//改变模型摄像机的裁剪深度，使其处在镶嵌宝石的背景板同一层上
			uiHeroController.refCameraTrans = uiRoot.viewCamera.transform;
			
			uiHeroController.setSpec( heroSpec );
			uiHeroController.setBaseAnimation("idle");
			uiHeroController.turnRight(); 
		}
		// Clearing the flag makes later frames return early until the next OnEnable.
		firstFrame = false;
	}
	
	void OnEnable () {
		firstFrame = true;
	}
}
