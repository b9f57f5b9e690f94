/*
 * Shows the heroes produced by a chip compound. init takes a List<DHero> and instantiates one hero
 * info prefab per hero under anchor. It passes each hero and cameraTrans to that item's
 * controller, then plays the fireworks effect once. An empty list shows no items but still plays
 * the effect.
 */
using com.message.thrift.city;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Lua;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;


public class UIHeroChipCompoundController : UIController {
	
	public UnityEngine.Object heroInfoPrefab;
	
	public Transform cameraTrans;

	public Transform anchor;
	
	public override void init(object param){
		transData = param;
		
		List<DHero> list = param as List<DHero>;
		for (int i=0;i<list.Count;i++){
			GameObject itemObj = UnityEngine.Object.Instantiate( heroInfoPrefab ) as GameObject;
			LuaUtil.initGameObject(itemObj,anchor);
			UIPubHeroExtractionItemController heroExtractionItemController = itemObj.GetComponent<UIPubHeroExtractionItemController>();
			heroExtractionItemController.setData(list[i], cameraTrans);
		}
		UIManager.Instance.fireworksEffects();
	}
}
