/*
 * Fills the pre-battle screen against a chosen opponent. init takes the opponent arena from a
 * PvpRoleItemController, sets both names and the enemy's fighting capacity, then calls insertRole
 * to lay out both teams. The enemy team goes into five slots under anchor1, and the player's saved
 * team from "selfArena" goes into five slots under anchor2. Along the way "enemyArena",
 * "ArenaTeam" and "PVPEnemyName" are stored in shared Variables. OnEnable repeats insertRole after
 * init, so the screen is rebuilt from current data each time it is shown.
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

public class UIPvpEnemyPrepareController : UIController {

	public Object itemPrefab;

	public GameObject viewCamera;

	public Transform anchor1;
	
	public Transform anchor2;
	
	public UILabel selfName;
	public UILabel enemyName;
	public UILabel selfFight;
	public UILabel enemyFight;
	public GameObject jinru;
	public GameObject fight;
	
	private bool inited = false;
	private ILevel lvInfo;
	private int teamNum;


	private JsonData str;

	public DArena profileData{ get; set;}
	/// <summary>
	/// Holds the player's team heroes as resolved from HeroList, with null where a hero was not
	/// found. Each insertRole call rebuilds it.
	/// </summary>
	public List<DHero> teamCtrl = new List<DHero>();

	public override void init (object param){
		// param is expected to be a PvpRoleItemController, the kind of object
		// OpenPvpPrepareController sends as "param". Its arenaDara supplies the opponent.
		PvpRoleItemController con = param as PvpRoleItemController;
		profileData = con.arenaDara;
		str = FennoDexApplication.Instance.Config["string"]as JsonData;

		enemyFight.text = profileData.FightingCapacity .ToString();
		DPlayerProfile dp = FennoDexApplication.Instance.Variables ["DPlayerProfile"] as DPlayerProfile;
		initEnemyName ();
		selfName.text = dp.NickName_K;
		
		insertRole();
		inited = true;
	}
	public void initEnemyName(){
		if(!profileData.IsPlayer){
			enemyName.text = profileData.Name;
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "PVPEnemyName", enemyName.text);
		}else{
			enemyName.text = profileData.Name;
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "PVPEnemyName", enemyName.text);
		}
	}

	void Start () {
		
		initBackground ();
	}
	
	public void insertRole(){
		Dictionary<string, string> temp = new Dictionary<string, string>();
		teamCtrl = new List<DHero>();

		if(profileData.HeroList.Count != 0){
			for(int i=0;i<profileData.HeroList.Count;i++){
				GameObject go ;	
				// Each anchor child holds one item. An existing item is reused, so repeated
				// insertRole calls do not add more.
				if(anchor1.GetChild(i).childCount ==0){
					 go = (GameObject)UnityEngine.Object.Instantiate (itemPrefab);
					LuaUtil.initGameObject(go,anchor1.GetChild(i));
				}else{
					go = anchor1.GetChild(i).GetChild(0).gameObject;
				}
				UIPvpPrepareItemController w2 = go.GetComponent<UIPvpPrepareItemController>();
				w2.setData(profileData.HeroList[i],viewCamera.transform);
				w2.have.SetActive(true);
				w2.empty.SetActive(false);
				w2.kuang.SetActive(false);
				w2.gou.SetActive(false);
				w2.isEnemy = true;
				// showList and heroIndex give each enemy item the whole enemy team and its own
				// place in it.
				w2.showList = profileData.HeroList;
				w2.heroIndex = i;

			}
			LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "enemyArena", profileData);

			// Slots after the last enemy hero, up to index 4, become empty placeholders. Three
			// enemies leave slots 3 and 4 empty.
			for(int j = profileData.HeroList.Count; j < 5; j++){
				GameObject go ;	
				if(anchor1.GetChild(j).childCount ==0){
					go= (GameObject)UnityEngine.Object.Instantiate (itemPrefab);
					LuaUtil.initGameObject(go,anchor1.GetChild(j));
				}else{
					go = anchor1.GetChild(j).GetChild(0).gameObject;
				}
				UIPvpPrepareItemController w2 = go.GetComponent<UIPvpPrepareItemController>();
				w2.have.SetActive(false);
				w2.empty.SetActive(true);
				w2.kuang.SetActive(false);
				w2.gou.SetActive(false);
				w2.isEnemy = true;
			}
		}else{
			for(int i = 0; i <= 4; i++){
				GameObject go ;	
				if(anchor1.GetChild(i).childCount ==0){
					go = (GameObject)UnityEngine.Object.Instantiate (itemPrefab);
					LuaUtil.initGameObject(go,anchor1.GetChild(i));
				}else{
					go = anchor1.GetChild(i).GetChild(0).gameObject;
	
				}
				UIPvpPrepareItemController w2 = go.GetComponent<UIPvpPrepareItemController>();
				w2.have.SetActive(false);
				w2.empty.SetActive(true);
				w2.kuang.SetActive(false);
				w2.gou.SetActive(false);
			}
		}
		object o=null;
		bool isArena = FennoDexApplication.Instance.Variables.TryGetValue("selfArena",out o);
		if(isArena){
			DArena arena = FennoDexApplication.Instance.Variables["selfArena"] as DArena;
			selfFight.text = arena.FightingCapacity.ToString();
			List<DHero> arenaHeros = arena.HeroList;
			List<DHero> heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
			if(arenaHeros.Count != 0){
				for(int i = 0; i < arenaHeros.Count; i++){
					// Each saved arena hero is looked up in the owned HeroList by Id_I. The result
					// goes into teamCtrl even when it is null, so entry i always matches arena
					// index i.
					DHero hd = LuaUtil.getValueWithIdFromList(heroList,"Id_I",arenaHeros[i].Id_I) as DHero; 
					teamCtrl.Add(hd);
					GameObject go ;	
					if(anchor2.GetChild(i).childCount ==0){
						go = (GameObject)UnityEngine.Object.Instantiate (itemPrefab);
						LuaUtil.initGameObject(go,anchor2.GetChild(i));
					}else{
						go = anchor2.GetChild(i).GetChild(0).gameObject;
					}
					if(hd!=null){
						UIPvpPrepareItemController w2 = go.GetComponent<UIPvpPrepareItemController>();
						w2.setData(hd,viewCamera.transform);
						w2.have.SetActive(true);
						w2.empty.SetActive(false);
						w2.kuang.SetActive(false);
						w2.gou.SetActive(false);
						w2.isEnemy = false;
						w2.showList = arenaHeros;
						w2.heroIndex = i;

						// Only resolved heroes enter the map. With four saved heroes where the one
						// at index 2 is not found, the map holds "0", "1" and "3".
						temp.Add(i.ToString(),hd.Id_I);
					}else{
						UIPvpPrepareItemController w2 = go.GetComponent<UIPvpPrepareItemController>();
						w2.have.SetActive(false);
						w2.empty.SetActive(true);
						w2.kuang.SetActive(false);
						w2.gou.SetActive(false);
					}
				}
				// Padding starts at teamCtrl.Count, which equals the saved team size because
				// unresolved entries are counted too.
				for(int j = teamCtrl.Count;j <5;j++){
					GameObject go ;	
					if(anchor2.GetChild(j).childCount ==0){
						go = (GameObject)UnityEngine.Object.Instantiate (itemPrefab);
						LuaUtil.initGameObject(go,anchor2.GetChild(j));
					}else{
						go = anchor2.GetChild(j).GetChild(0).gameObject;
					}
					UIPvpPrepareItemController w2 = go.GetComponent<UIPvpPrepareItemController>();
					w2.have.SetActive(false);
					w2.empty.SetActive(true);
					w2.kuang.SetActive(false);
					w2.gou.SetActive(false);
					w2.isEnemy = false;
				}
			}else{
				for(int i = 0; i <= 4; i++){
					GameObject go ;	
					if(anchor2.GetChild(i).childCount ==0){
						go = (GameObject)UnityEngine.Object.Instantiate (itemPrefab);
						LuaUtil.initGameObject(go,anchor2.GetChild(i));
					}else{
						go = anchor2.GetChild(i).GetChild(0).gameObject;
					}
					UIPvpPrepareItemController w2 = go.GetComponent<UIPvpPrepareItemController>();
					w2.have.SetActive(false);
					w2.empty.SetActive(true);
					w2.kuang.SetActive(false);
					w2.gou.SetActive(false);
					w2.isEnemy = false;
				}
			}
		}
		// The map built in this call is stored as "ArenaTeam". With no "selfArena" entry, or an
		// empty saved team, it is empty.
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "ArenaTeam", temp);
		
	}
	/// <summary>
	/// This does nothing before init has set profileData. After that, each re-enable redraws both
	/// teams.
	/// </summary>
	void OnEnable(){
		if(!inited) return;
		
		insertRole();
	}
}
