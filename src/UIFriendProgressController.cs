/*
 * Keeps a friend-progress marker over a scene object and shows up to five friend slots. InitItem
 * shows one numbered slot per friend and builds the head texture from the first friend's kingdom.
 * LateUpdate moves the marker over levelTrans every frame. friendList, levelTrans and sceneCamera
 * must be set before InitItem and the first LateUpdate. showFriendList pushes a popup event that
 * carries the same list.
 */
using com.message.thrift.city;
using com.model.thrift;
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


public class UIFriendProgressController : UIItemController {
	
	public Transform friendItemAnchor;
	public UITexture friendHeadTex;

	private Camera uiCamera;
	
	public List<DFriend> friendList {
		get;
		set;
	}

	public Transform levelTrans {
		get;
		set;
	}

	public Camera sceneCamera {
		get;
		set;
	}
	
	public override void InitItem(object param){
		uiCamera = UIManager.Instance.MainUICamera;

		// Slots are the children named "1" to "5". With three friends, slots 1–3 are shown and 4–5
		// are hidden. With more than five friends, only five slots are shown.
		for(var i=1;i<=5;i++){
			var item = friendItemAnchor.FindChild(i.ToString());

			if(i<=friendList.Count){
				if( i == 1){
					friendHeadTex.mainTexture = UIKingdomController.generateKingHeadTexture( friendList[0].Kingdom, true, UIRoleController.CS_KING_HEAD );
				}
				item.gameObject.SetActive(true);
			}else{
				item.gameObject.SetActive(false);
			}
		}
	}

	void LateUpdate(){
		// The level point goes from world to screen through the scene camera, then from screen to
		// world through the UI camera, so the marker stays over levelTrans as either camera moves.
		var screenPos = sceneCamera.WorldToScreenPoint( levelTrans.position);
		var uiPos = uiCamera.ScreenToWorldPoint(screenPos);
		transform.position = uiPos;
	}

	private void OnDestroy(){
		if(friendHeadTex!=null && friendHeadTex.mainTexture != null)
		{
			// The generated head texture is destroyed together with this controller.
			GameObject.Destroy(friendHeadTex.mainTexture);
		}
		friendHeadTex.mainTexture = null;
	}

	public void showFriendList(){
		GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");       
		evt.Param.Add("uiName","UIworldEvolveDetail");
        evt.Param.Add("bundleName","World");
        evt.Param.Add("param",friendList);
        EventManager.Instance.pushEvent(evt, FennoDexApplication.Instance.gameObject);
	}

}
