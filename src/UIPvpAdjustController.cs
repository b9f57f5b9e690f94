/*
 * Drives the PVP team adjustment screen. init builds one roster item per owned hero under anchor2
 * and five team slots under anchor1, and change moves a hero into or out of the team. Team slots
 * sit in teamCtrl by slot index and roster items in heroListCtrl by roster index. tempArenaList
 * keeps the team as it was when init ran. change keeps the shared "ArenaTeam" map of slot index to
 * hero Id_I in step with the slots.
 */
using UnityEngine;
using com.model.thrift.game;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Network.Http;
using com.message.thrift.city;
using FennoDex.Application;
using LitJson;
using System.Collections.Generic;
using FennoDex.Resource;
using FennoDex.Network;

public class UIPvpAdjustController :  UIController {
	public Object itemPrefab;
	public Object item2Prefab;
	public UILabel fight;
	public Transform anchor1;
	public Transform anchor2;
	
	public GameObject viewCamera;
	public GameObject view2Camera;
	
	private bool inited = false;
	private int teamNum;
	
	private string passiveSkill;
	private JsonData str;
	/// <summary>
	/// Keyed by slot index 0 to 4. change treats a slot whose heroData is null as free.
	/// </summary>
	public Dictionary<int, UIPvpPrepareItemController> teamCtrl = new Dictionary<int, UIPvpPrepareItemController>();
	public Dictionary<int, UIPvpPrepareItemController> heroListCtrl = new Dictionary<int, UIPvpPrepareItemController>();

	public List<DHero> tempArenaList = new List<DHero>(); 
	/// <summary>
	/// Zero-based roster page, clamped by SwitchCastDelegate.
	/// </summary>
	public int counter{ get; set;}

	public override void init (object param){
		List<DHero> al = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
		DArena arena = new DArena();
		object o=null;
		// Without a "selfArena" entry, the freshly built DArena supplies the fighting capacity and
		// the team list.
		bool isArena = FennoDexApplication.Instance.Variables.TryGetValue("selfArena",out o);
		if(isArena){
			arena = FennoDexApplication.Instance.Variables["selfArena"] as DArena;
		}
		fight.text = arena.FightingCapacity.ToString();

		for (int a = 0;a<al.Count;a++){
			if(a+1 <= al.Count){
				GameObject go = (GameObject)GameObject.Instantiate (item2Prefab);
				LuaUtil.initGameObject(go,anchor2,a.ToString());
				UIPvpPrepareItemController w2 = go.GetComponent<UIPvpPrepareItemController>();
				w2.setData(al[a],view2Camera.transform);
				heroListCtrl.Add(a, w2);
				w2.have.SetActive(true);
				w2.empty.SetActive(false);
				bool isBattle = false;
				// A roster hero gets the tick and pvpisBattle when its Id_I is already in the
				// saved arena team.
				foreach(DHero temp in arena.HeroList){
					if(temp.Id_I==al[a].Id_I){
						isBattle = true;
						break;
					}
				}
				if(isBattle){
					w2.gou.SetActive(true);
					w2.heroCtrl.pvpisBattle = true;
				}else{
					w2.gou.SetActive(false);
					w2.heroCtrl.pvpisBattle = false;
				}
				w2.adjustCtrl = this;
			}
		}

		// Short rosters are padded with frame-only items so the roster still has five children.
		// With 3 heroes, items named "3" and "4" are added.
		if(al.Count <5){
			for(int i = al.Count;i <= 4;i++){
				GameObject go = (GameObject)GameObject.Instantiate (item2Prefab);
				LuaUtil.initGameObject (go,anchor2,i.ToString());
				UIPvpPrepareItemController w2 = go.GetComponent<UIPvpPrepareItemController>();
				w2.have.SetActive(false);
				w2.empty.SetActive(false);
				w2.kuang.SetActive(true);
				w2.gou.SetActive(false);
				w2.adjustCtrl = this;
			}
		}

		for(int i=0;i<5;i++){
			// Slots below arena.HeroList.Count show the saved team and seed tempArenaList, and the
			// rest are empty placeholders. With two saved heroes, slots 2 to 4 are empty.
			if(i+1 > arena.HeroList.Count){
				GameObject go = (GameObject)GameObject.Instantiate (itemPrefab);
				LuaUtil.initGameObject(go,anchor1.GetChild(i));
				UIPvpPrepareItemController w2 = go.GetComponent<UIPvpPrepareItemController>();
				w2.have.SetActive(false);
				w2.empty.SetActive(true);
				w2.gou.SetActive(false);
				w2.kuang.SetActive(false);
				teamCtrl.Add(i,w2);
				w2.adjustCtrl = this;
			}else{
				GameObject go = (GameObject)GameObject.Instantiate (itemPrefab);
				LuaUtil.initGameObject(go,anchor1.GetChild(i));
				UIPvpPrepareItemController w2 = go.GetComponent<UIPvpPrepareItemController>();
				w2.setData(arena.HeroList[i],viewCamera.transform);
				DHero dh = arena.HeroList[i];
				teamCtrl.Add(i,w2);
				tempArenaList.Add (dh);
				w2.have.SetActive(true);
				w2.empty.SetActive(false);
				w2.gou.SetActive(false);
				w2.kuang.SetActive(false);
				w2.adjustCtrl = this;
			}
		}
		inited = true;
	}
	
	void Start () {
		initBackground ();
	}
	void OnEnable(){
		if(!inited) return;

	}

	/// <summary>
	/// battle false means the hero joins the team: it takes the first team slot found with null
	/// heroData, and nothing happens if every slot is taken. battle true removes the hero: its tick
	/// on the visible roster page is cleared, then its team slot is emptied.
	/// </summary>
	public void change(DHero heroData,bool battle){
		if(!battle){
			foreach(int t in teamCtrl.Keys){
				if(teamCtrl[t].heroData == null){
					// "ArenaTeam" must already hold a Dictionary<string, string>, as stored by the
					// prepare controllers' insertRole. The slot index as a string is the key.
					teamCtrl[t].setData(heroData,viewCamera.transform);
					(FennoDexApplication.Instance.Variables["ArenaTeam"] as Dictionary<string, string>)[t.ToString()] = heroData.Id_I;
					teamCtrl[t].have.SetActive(true);
					teamCtrl[t].empty.SetActive(false);
					break;
				}
			}
		}else{
			List<DHero> al = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;

			for(int i = 0;i<5;i++){
				// Only the visible page is searched. SwitchCastDelegate shows hero i plus the page
				// offset in slot i, which is heroListCtrl[i].
				if(i+counter*5 < al.Count && al[i+counter*5].Id_I == heroData.Id_I){
					heroListCtrl[i].gou.SetActive(false);
					heroListCtrl[i].heroCtrl.pvpisBattle = false;
					break;
				}
			}
			foreach(int t in teamCtrl.Keys){
				if(teamCtrl[t].heroData != null && teamCtrl[t].heroData.Id_I == heroData.Id_I){
					teamCtrl[t].setData(null,viewCamera.transform);
					(FennoDexApplication.Instance.Variables["ArenaTeam"] as Dictionary<string, string>).Remove(t.ToString());
					teamCtrl[t].have.SetActive(false);
					teamCtrl[t].empty.SetActive(true);
					break;
				}
			}
		}
	}

}
