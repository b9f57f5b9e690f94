/*
 * Runs a hero star-up. It disables the button's collider, keeps the previous hero data and posts
 * HERO_STAR_UP_DONE with the hero id and the city's bag id. The reply updates the stored hero,
 * profile, chips and props, plays a sound and spawns effect[2] under UI_ps_root/starUpAnchor.
 * Update then waits 5.7 seconds before opening UIHeroStarUp-2 and re-enabling the collider.
 */
using System;
using FennoDex.Application;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Util;
using UnityEngine;
using com.message.thrift.city;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.model.thrift.game;

public class StarUpDelegate : UIDelegate {
	public GameObject uiRoot = null;
	
	private UIHeroStarUpController ctrl;
	private float timer;
	private bool isPlayEffect;
	private GameObject effectRoot;
	private GameObject buttonObj;
	
	public void onClick(GameObject obj) {
		buttonObj=obj;
		ctrl = uiRoot.GetComponent<UIHeroStarUpController> ();
		DHero currentHero = ctrl.heroData;
		
		// preHeroData keeps the hero as it was before the request, and ctrl is later passed to the
		// result panel.
		ctrl.preHeroData = ctrl.heroData;
		
		DCity baseInfo = FennoDexApplication.Instance.Variables["DCity"] as DCity;
		
		((Collider)buttonObj.gameObject.GetComponent<BoxCollider>()).enabled=false;
		HttpRequest request = HttpRequest.createInstance(typeof(MHeroOperation));
		request.HandleMessage = handleHttpMessage;
		MHeroOperation mHeroOperation = request.RequestData as MHeroOperation;
		
		mHeroOperation.OpType = MHeroOperationConstants.HERO_STAR_UP_DONE ;
		mHeroOperation.HeroId = currentHero.Id_I;
		mHeroOperation.BagId = baseInfo.BagId;
		HttpTransport.Instance.post(request);	
		UIManager.waiting.show();
	}
	
		private void handleHttpMessage(IRequest req) {
		MHeroOperation mHeroOperation = MessageUtil.getResponseData(req) as MHeroOperation;
		if(mHeroOperation.ResHero != null){
			K0Util.instance.updatePlayerData("HeroList",mHeroOperation.ResHero) ;
		}
		if(mHeroOperation.ResPlayerProfile != null){
			K0Util.instance.updatePlayerData(mHeroOperation.ResPlayerProfile) ;
		}
		if(mHeroOperation.ResChipList!=null){
			K0Util.instance.updatePlayerDataList("HeroChipList", mHeroOperation.ResChipList) ;
		}
		if(mHeroOperation.ResPropList!=null){
			// Only when props come back: if the returned bag still holds ctrl.prop's RefId, the
			// list is merged; otherwise that prop is removed.
			if(mHeroOperation.ResBag.PropList.ContainsKey(ctrl.prop.RefId)){
				K0Util.instance.updatePlayerDataList("PropList", mHeroOperation.ResPropList) ;
			}else{
				K0Util.instance.removePlayerData("PropList", ctrl.prop) ;
			}
		}
		
		K0Util.instance.checkMessageExtension(mHeroOperation);
		
		// heroData takes ResHero even when the reply has none.
		ctrl.heroData=mHeroOperation.ResHero;
		UIManager.waiting.hide();
		
		AudioManager.instance.playUiSound("heroBreach-1",gameObject,false);
		
		Transform effectAnchor=GameObject.Find("UI_ps_root/starUpAnchor").transform;
		effectRoot= UnityEngine.Object.Instantiate(ctrl.effect[2]) as GameObject;
		LuaUtil.initGameObject(effectRoot,effectAnchor) ;
		isPlayEffect=true;
	}
	
	void Update(){
		if(isPlayEffect){
			timer += Time.deltaTime;
			// deltaTime is scaled by Time.timeScale. The timer is reset so the next star-up waits
			// a full 5.7 seconds.
			if(timer>=5.7f){
				GameEvent uiEvent = LuaUtil.createGameEvent("Game.PopUI");
        		uiEvent.Param.Add("uiName", "UIHeroStarUp-2");
        		uiEvent.Param.Add("bundleName", "Home");
				uiEvent.Param.Add("param", ctrl) ;
        		EventManager.Instance.pushEvent(uiEvent, FennoDexApplication.Instance.gameObject);
				timer=0;
				isPlayEffect=false;
				((Collider)buttonObj.gameObject.GetComponent<BoxCollider>()).enabled=true;
			}
		}
	}
	/// <summary>
	/// A disabled delegate destroys any spawned effect at once.
	/// </summary>
	void OnDisable(){
		if(effectRoot!=null){
			UnityEngine.Object.DestroyImmediate(effectRoot);
		}
	}
}
