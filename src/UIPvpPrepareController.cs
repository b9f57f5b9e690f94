/*
 * Shows the player's saved PVP team before battle. init keeps the PvpRoleItemController passed in
 * and calls insertRole with "selfArena", which fills the kingdom level, king head, fighting
 * capacity and five slots under anchor. Each slot reuses its existing item or creates one. The
 * team is written to shared Variables as "ArenaTeam", mapping slot index to hero Id_I. OnEnable
 * repeats insertRole after init, so the screen reflects the current "selfArena" whenever it is
 * shown again.
 */
using UnityEngine;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Resource;
using FennoDex.Network.Http;
using FennoDex.Network;
using FennoDex.Application;
using FennoDex.Event;
using com.model.thrift.game;
using com.message.thrift.city;
using com.model.bean.game.spec;
using LitJson;
using System.Collections.Generic;

public class UIPvpPrepareController : UIController {

	public Object itemPrefab;
	
	public GameObject viewCamera;
	
	public Transform anchor;
	
	public GameObject jinru;
	
	public UILabel kingdomLv;
	public UILabel fight;
	public UITexture kingHeadTex;

	private bool inited = false;
	
	private ILevel lvInfo;

	private int teamNum;


	private JsonData str;
	
	public Dictionary<int, UICombatPrepareItemController> teamCtrl = new Dictionary<int, UICombatPrepareItemController>();

	public PvpRoleItemController pvpCtrl{ get; set;}

	public override void init (object param){
		pvpCtrl = param as PvpRoleItemController;
		DArena arena = FennoDexApplication.Instance.Variables["selfArena"] as DArena;
		insertRole(arena);

		inited = true;
	}
	
	public void insertRole(DArena profileData){
		DKingdom dk = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
		DPlayerProfile dp = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
		kingdomLv.text = dp.Level.ToString();
		// Without a "DKingdom" entry the head texture is left unchanged.
		if(dk != null){
			kingHeadTex.mainTexture = UIKingdomController.generateKingHeadTexture(dk,true,UIRoleController.CS_KING_HEAD);
		}

		fight.text = profileData.FightingCapacity .ToString();
		Dictionary<string, string> temp = new Dictionary<string, string>();
		List<DHero> al = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
		List<DHero>  pvpHeroList = new List<DHero>();
		if(profileData.HeroList.Count != 0){
			for(int i=0;i<profileData.HeroList.Count;i++){
				GameObject go ;	
				if(anchor.GetChild(i).childCount ==0){
					go = (GameObject)UnityEngine.Object.Instantiate (itemPrefab);
					LuaUtil.initGameObject(go,anchor.GetChild(i));
				}else{
					go = anchor.GetChild(i).GetChild(0).gameObject;
				}
				// Presence is checked against the owned HeroList by Id_I, but the slot shows the
				// arena's own copy of the hero. Null results are still added, so pvpHeroList keeps
				// arena order and its count.
				DHero hd = LuaUtil.getValueWithIdFromList(al,"Id_I",profileData.HeroList[i].Id_I) as DHero;
				pvpHeroList.Add(hd);
				if(hd !=null){
					UIPvpPrepareItemController w2 = go.GetComponent<UIPvpPrepareItemController>();
					w2.setData(profileData.HeroList[i],viewCamera.transform);
					w2.have.SetActive(true);
					w2.empty.SetActive(false);
					w2.kuang.SetActive(false);
					w2.gou.SetActive(false);
					// Only heroes found in HeroList get an "ArenaTeam" entry, keyed by their slot
					// index.
					temp.Add(i.ToString(),profileData.HeroList[i].Id_I);
				}else{
					UIPvpPrepareItemController w2 = go.GetComponent<UIPvpPrepareItemController>();
					w2.have.SetActive(false);
					w2.empty.SetActive(true);
					w2.kuang.SetActive(false);
					w2.gou.SetActive(false);
				}
			}

			// Padding starts after the last arena hero. A team of three leaves slots 3 and 4
			// empty.
			for(int j=pvpHeroList.Count;j<5;j++){
				GameObject go ;	
				if(anchor.GetChild(j).childCount ==0){
					go = (GameObject)UnityEngine.Object.Instantiate (itemPrefab);
					LuaUtil.initGameObject(go,anchor.GetChild(j));
				}else{
					go = anchor.GetChild(j).GetChild(0).gameObject;
				}
				UIPvpPrepareItemController w2 = go.GetComponent<UIPvpPrepareItemController>();
				w2.have.SetActive(false);
				w2.empty.SetActive(true);
				w2.kuang.SetActive(false);
				w2.gou.SetActive(false);
			}
		}else{
			// With no saved team, all five slots are empty and "ArenaTeam" is stored empty.
			for(int i = 0; i <= 4; i++){
				GameObject go ;	
				if(anchor.GetChild(i).childCount ==0){
					go = (GameObject)UnityEngine.Object.Instantiate (itemPrefab);
					LuaUtil.initGameObject(go,anchor.GetChild(i));
				}else{
					go = anchor.GetChild(i).GetChild(0).gameObject;
				}

				UIPvpPrepareItemController w2 = go.GetComponent<UIPvpPrepareItemController>();
				w2.have.SetActive(false);
				w2.empty.SetActive(true);
				w2.kuang.SetActive(false);
				w2.gou.SetActive(false);
			}
		}
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "ArenaTeam", temp);
	}
	void Start () {
		
		initBackground ();
	}

	/// <summary>
	/// Re-reads "selfArena" so that a team or fighting capacity changed since init is shown.
	/// </summary>
	void OnEnable(){
		if(!inited) return;

		DArena arena = FennoDexApplication.Instance.Variables["selfArena"] as DArena;
		insertRole(arena);
	}
}
