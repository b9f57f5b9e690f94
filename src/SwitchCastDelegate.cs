/*
 * Pages the hero roster shown under UIPvpAdjustController's anchor2. A click on the object named
 * "you" moves forward one page and any other click moves back, then each roster item is refilled
 * from HeroList. The page index lives in the adjust controller's counter, which change() reads as
 * well.
 */
using UnityEngine;
using FennoDex.Delegate;
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Util;
using FennoDex.UI;
using com.message.thrift.city;
using FennoDex.Event;
public class SwitchCastDelegate:UIDelegate {
    public GameObject uiRoot;
	private List<DHero> heroList;

	public SwitchCastDelegate ():base(){

	}
    public void onClick(GameObject obj){
		// HeroList is fetched on the first click and then kept, so a list later put into Variables
		// under that key is not seen.
		if(heroList== null){
			heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
		}

		UIPvpAdjustController com = uiRoot.GetComponent<UIPvpAdjustController>();
		if(obj.name.Equals("you")){
			++com.counter;
		}else{
			--com.counter;
		}

		if(com.counter <0){
			com.counter = 0;
			return;
		}
		int count = 0;
		// The page count rounds up. For 12 heroes, 12/5 = 2 plus 1 for the remainder gives 3
		// pages, so counter runs from 0 to 2. Going past either end clamps counter and returns
		// without redrawing.
		if(heroList.Count%5 ==0){
			count = heroList.Count/5;
		}else{
			count = heroList.Count/5 + 1;
		}
		if(com.counter >count-1){
			com.counter = count-1;
			return;
		}
		DArena al = FennoDexApplication.Instance.Variables["selfArena"] as DArena;
		for(int i = 0;i<com.anchor2.childCount;i++){
			bool isBattle = false;

			UIPvpPrepareItemController w2 = com.anchor2.GetChild(i).GetComponent<UIPvpPrepareItemController>();
			// Child i shows hero i + counter*5. A child past the end of the list shows only its
			// kuang frame.
			if( i+com.counter*5 < heroList.Count){
				DHero h = heroList[i+com.counter*5]; 
				w2.setData(h,com.view2Camera.transform);
				foreach(DHero temp in com.tempArenaList){
					if(h.Id_I==temp.Id_I){
						isBattle = true;
						break;
					}
				}
				if(isBattle){
					w2.gou.SetActive(true);
				}else{
					w2.gou.SetActive(false);
				}
				w2.have.SetActive(true);
				w2.empty.SetActive(false);
				w2.kuang.SetActive(false);
			}else{
				w2.have.SetActive(false);
				w2.empty.SetActive(false);
				w2.gou.SetActive(false);
				w2.kuang.SetActive(true);
			}
		}
	}


}
