/*
 * Fills a seven-day sign-in panel. For each day from 1 to 7, init sets the claim button from the
 * sign-in record on the shared DPlayerProfile and places one reward icon per award in that day's
 * spec. The prefab must have children named "1" to "7". Each of those needs a "lingqu" child
 * holding Label1 and Label2, plus numbered anchors for its awards. Start only builds the
 * background.
 */
using com.message.thrift.city;
using com.model.bean;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Lua;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;


/**
 * 7日签到
 */
public class UIGainEverydayController : UIController {
	
	public GameObject gameItemPrefab;

	public Transform cameraTrans;

	// Use this for initialization
	void  Start () {
		initBackground();
	}

	public override void init(object param){
		transData = param;
		DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		Dictionary<int,int> SevenDaySignInlist = profile.SevenDaySignInRecord;
		for ( int i=1;i<=7;i++){
			var anchor = transform.FindChild(i.ToString());
			var lingqu = anchor.FindChild("lingqu");
			UIButton uiButton = lingqu.GetComponent<UIButton>();
			var label1 = lingqu.FindChild("Label1");
			var label2 = lingqu.FindChild("Label2");
			//领取状态0为没领取， 1 为已领取 若当前数字不存在 说明没领取
			if(SevenDaySignInlist != null){
				if(SevenDaySignInlist.ContainsKey(i)){
					if(SevenDaySignInlist[i] == 1){
						uiButton.isEnabled = false;
						label1.gameObject.SetActive(false);
						label2.gameObject.SetActive(true);
					}
					if(SevenDaySignInlist[i] == 0){
						uiButton.isEnabled = true;
						label1.gameObject.SetActive(true);
						label2.gameObject.SetActive(false);
						
					}
				}
				else{
					uiButton.isEnabled = false;
				}
			}
			else{
				uiButton.isEnabled = false;
			}
			
			// The day's spec is looked up with the day number as a string key, so day 3 uses "3".
			ISevenDaySignIn isdsi = FennoDexApplication.getSpecItem<ISevenDaySignIn> (i.ToString ());

            // Award j is placed under the day's child anchor named j, so a day with three awards
            // needs anchors "1" to "3". Each item controller then receives its award id as
            // "itemName".
            for(int j=1; j<=isdsi.AwardList.Length; j++)
            {
                string awardId = isdsi.AwardList[j-1];
				GameObject itemObj = UnityEngine.Object.Instantiate( gameItemPrefab ) as GameObject;
                Transform anchor1 = anchor.FindChild(j.ToString());
				LuaUtil.initGameObject(itemObj, anchor1, awardId);
				
				UIGameItemController itemController = itemObj.GetComponent<UIGameItemController>();
				Dictionary<string,object> itemParam = new Dictionary<string, object>();
				itemParam.Add("itemName", awardId);
				itemController.InitItem(itemParam);
			}
		}
			
	}
}
