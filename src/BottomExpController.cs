/*
 * Loads an EffectTitle object under anchor at two-thirds size and has it show an experience amount
 * each time setData is called.
 */
using UnityEngine;
using FennoDex.Util;
using FennoDex.Cache;
using FennoDex.Application;
using com.model.bean.game.spec;

public class BottomExpController : FennoDex.Controller.FrameController {
	public Transform anchor;
	// Use this for initialization
	void Start () {
	
	}
	
	public void setData(int exp){
		GameObject effectTitle = CacheManager.loadGameObject("Global","EffectTitle");
		LuaUtil.initGameObject(effectTitle,anchor,"EffectTitle");
		effectTitle.transform.localScale = new Vector3(0.66f, 0.66f, 1);
		EffectTitleController effectTitleController = effectTitle.GetComponent<EffectTitleController>();
		tk2dSprite sprite = effectTitle.GetComponent<tk2dSprite>();
		// The controller gets the fixed prefix Exp and the exp value as a decimal string as its
		// title.
		effectTitleController.Prefix = "Exp";
		effectTitleController.Title = exp.ToString();
	}
}
