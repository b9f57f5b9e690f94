/*
 * Shows one arena entry on a platform. setData places a hero avatar under anchor and, for enemies,
 * fills in the name and the rank badge or number. onClick pushes a Game.PopUI event to the
 * "PvpSceneRoot" object with this item as "param". The own lineup opens "UIPvpzhenrong-1"; an
 * enemy opens "UIPvpzhenrong-2", but only when the player ranks below that enemy or is unranked.
 */
using System;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Controller;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using com.model.thrift.game;
using UnityEngine;
using Random=UnityEngine.Random;

public class PvpRoleItemController : FrameController,IInteractional
{

    public UnityEngine.Object heroObj;

    public TextMesh rank;//名次
    public TextMesh selfName;//名字
    public tk2dSprite rankS;
    public tk2dSprite flag;
    
	public GameObject ji;
	
	public GameObject rankObj;

	public Transform anchor;
     
    public DArena arenaDara { get; set;}
	
	public bool isEnemy{ get;set;}
	
	public void setData (DArena arenaData, Transform viewCamera,bool enemy) {
		
		isEnemy=enemy;
		arenaDara=arenaData;
		
		
		// Enemy slots always rebuild their avatar. Destroy is deferred to the end of the frame, so
		// the new avatar is instantiated regardless of the old child.
		if (enemy) {
			GameObject avator=null;
			if(anchor.childCount!=0){
                GameObject.Destroy(anchor.GetChild(0).gameObject);
            }
			avator = GameObject.Instantiate (heroObj)as GameObject;
			LuaUtil.initGameObject (avator, anchor, null);
			HeroController heroCtrl = avator.GetComponent<HeroController>();
        	heroCtrl.refCameraTrans = viewCamera;
        	heroCtrl.setBaseAnimation("idle", 1f);
			// Only the first hero of the entry is shown, and its collider is turned off.
			heroCtrl.setData (arenaData.HeroList[0]);
			heroCtrl.collider.enabled=false;
			if (!arenaDara.IsPlayer) {
				JsonData strTable = FennoDexApplication.Instance.Config ["string"] as JsonData;
				// Random.Range with ints excludes the upper bound, so the name parts are numbered
				// 1–468 and 1–805. The joined name is also written into arenaDara.Name on the
				// shared arena object.
				string[] number ={Random.Range(1,469).ToString(),Random.Range(1,806).ToString()};
				string name1 = JsonUtil.getString(strTable, "ui.playername1.name."+number[0], new object[]{});
				string name2 = JsonUtil.getString(strTable, "ui.playername2.name."+number[1], new object[]{});
				selfName.text=name1+name2;
				arenaDara.Name=name1+name2;
			
			}else {
				selfName.text=arenaDara.Name;
			}
			// Ranks 1–3 get matching badge and flag sprites; any other rank, including 0, is shown
			// as text.
			if(arenaData.Ranking_K==1)
			{
				rankS.SetSprite("guowangpaiming1");
				flag.SetSprite("qi1");
				
			}else if (arenaData.Ranking_K==2)
			{
				rankS.SetSprite("guowangpaiming2");
				flag.SetSprite("qi2");
				
			}else if (arenaData.Ranking_K==3)
			{
				rankS.SetSprite("guowangpaiming3");
				flag.SetSprite("qi3");
				
			}else{
				rank.text=arenaData.Ranking_K.ToString();
			}
		
		}else {
			GameObject avator=null;
			HeroController heroCtrl=null;
			if(anchor.childCount!=0){
                avator=anchor.GetChild(0).gameObject;
				heroCtrl=avator.GetComponent<HeroController>();
				// The existing avatar is dropped only when it shows a different hero than the
				// lineup's first. DestroyImmediate empties the slot at once, so the childCount
				// check below creates a replacement in the same call.
				if(heroCtrl.data!=null && arenaData.HeroList.Count!=0&&heroCtrl.data.Id_I!=arenaData.HeroList[0].Id_I )
				{
				GameObject.DestroyImmediate(avator);
				}
            }
			
			if(anchor.childCount==0){
				avator = GameObject.Instantiate(heroObj)as GameObject;
			LuaUtil.initGameObject (avator, anchor, null);
			}			
			
		
			heroCtrl = avator.GetComponent<HeroController>();
		
        	heroCtrl.refCameraTrans = viewCamera;
        	heroCtrl.setBaseAnimation("idle", 1f);
			
			if (arenaData.HeroList.Count!=0) {
				heroCtrl.setData (arenaData.HeroList[0]);
			}else {
				// An empty own lineup still keeps an avatar, set up with null hero data.
				heroCtrl.setData (null);
			}
			heroCtrl.turnRight ();
		}
	
		
		
	}

    public override void onClick(){
		if (!isEnemy)
		{
			
		GameObject pvpRoot= FennoDexApplication.Instance.Variables["PvpSceneRoot"]as GameObject;
		GameEvent evt=LuaUtil.createGameEvent("Game.PopUI");
		evt.Param.Add("uiName","UIPvpzhenrong-1");
		evt.Param.Add("bundleName","PvpScene");
		evt.Param.Add("param",this);
		
		EventManager.Instance.pushEvent(evt, pvpRoot);
		}else {
			
			DArena selfArena=FennoDexApplication.Instance.Variables["selfArena"]as DArena;
			// A lower Ranking_K is a better place. For example, own rank 10 against enemy rank 4
			// opens the popup, while own rank 3 against rank 7 does nothing. Own rank 0 always
			// opens it.
			if(selfArena.Ranking_K>arenaDara.Ranking_K||selfArena.Ranking_K==0)
			{
			GameObject pvpRoot= FennoDexApplication.Instance.Variables["PvpSceneRoot"]as GameObject;
			GameEvent evt=LuaUtil.createGameEvent("Game.PopUI");
			evt.Param.Add("uiName","UIPvpzhenrong-2");
			evt.Param.Add("bundleName","PvpScene");
			evt.Param.Add("param",this);
			
			EventManager.Instance.pushEvent(evt, pvpRoot);
			}
		}
    }
}
