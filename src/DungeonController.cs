/*
 * Drives one dungeon layer in a home scene. setData builds it from a DDungeon record, and
 * setDataTemp builds it as an empty slot; both pick a door prefab and create an avatar from it.
 * updateContent and insertMonster spawn the monster and the heroes and push named states on their
 * state machines. emitHero, insertRole and clearHero add heroes to a fight or send them home.
 * onClick reads the layer number back from the GameObject name, then either posts an
 * MDungeonOperation request or raises game events; handleHttpMessage feeds the reply back into
 * setData. Shared flags such as "isFriendHome" are read from
 * FennoDexApplication.Instance.Variables.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using FennoDex;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Action;
using FennoDex.Resource;
using FennoDex.Network;
using FennoDex.Animation;
using FennoDex.StateMachine;
using FennoDex.UI;
using FennoDex.Cache;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;
using com.model.bean.game.spec;
using com.model.thrift.game;
using com.model.thrift.@global;

/// <summary>
/// The Loaded flag from the base class is set by createAvator and toggled by onReload and onUnload.
/// </summary>
public class DungeonController : ReloadableController, IInteractional
{
    /// <summary>
    /// Null when the slot was set up by setDataTemp; updateContent checks for null, but most other
    /// methods dereference it directly.
    /// </summary>
    [HideInInspector]public DDungeon data = null;
	public GameObject uiYes = null;
	public GameObject uiNo = null;
	public GameObject uiOpen = null;
	public TextMesh openDungeonGold = null;
	public tk2dSprite resSprite = null;
	/// <summary>
	/// Door prefab that is currently loaded. Its name is compared with the wanted prefab name to
	/// decide whether the avatar must be rebuilt.
	/// </summary>
	private   UnityEngine.Object prefab = null;
	/// <summary>
	/// Instance of prefab, parented under this object as "avator"; it is destroyed and set to null
	/// whenever prefab is swapped.
	/// </summary>
	private   GameObject avator = null;
	public    TextMesh textMesh = null;
	/// <summary>
	/// Assigned only when it is still null, in setData's door branch. insertMonster reads it, so
	/// that branch must have run first.
	/// </summary>
	private   IDungeon dungeonSpec = null;
	public    DungeonChallenageController challenageCtrl = null;
	public    Transform dropAnchor = null;

	public    Transform roleRoot = null;
	public    UnityEngine.Object rolePrefab = null;
	public    Transform monsterRoot = null;
	public    UnityEngine.Object monsterPrefab = null;
	public    Transform jobRoot = null;
	public    GameObject door = null;
	public    GameObject name = null;
	public    TextMesh dungeonName = null;
	public    GameObject doorMark = null;
	public    tk2dSprite attribute = null;
	public    GameObject staticBK = null;
	public    GameObject task = null;
	/// <summary>
	/// Keys run 1..Count with no gaps, because every loop here walks i = 1 to roleTable.Count.
	/// </summary>
	public Dictionary<int, HeroController> roleTable = new Dictionary<int, HeroController>();
	/// <summary>
	/// Keyed by monster index + 1; insertMonster only ever creates key 1.
	/// </summary>
	public Dictionary<int, HomeMonsterController> monsterTable = new Dictionary<int, HomeMonsterController>();
	/// <summary>
	/// Grows by one key (Count + 1) for each call to emitHero.
	/// </summary>
	public Dictionary<int, HeroController> emitTable = new Dictionary<int, HeroController>();
	/// <summary>
	/// Zero-based scratch table sorted by Job in setData. Keys at or above that call's hero count
	/// may still hold entries from an earlier call, but only the first n are read.
	/// </summary>
	public Dictionary<int, IHero> heroSpecTable = new Dictionary<int, IHero>();
	public string type{get;set;}
	private HeroController imprisonCtrl{get;set;}
	public UnityEngine.Transform imprisonedHeroRoot;

	public Transform boxTrans {get;set;}
	/// <summary>
	/// Per-hero match flag used in updateContent; it is reset before each lookup.
	/// </summary>
	private bool find=false;
	/// <summary>
	/// Set by insertMonster and clearHero to the anchorN child chosen by monster Volume. The
	/// state-2 branch of insertMonster reuses the value left by an earlier call.
	/// </summary>
	public Transform creatAnchor{get;set;}

	public HomeController homeRoot{get;set;}
	public int layer{get;set;}
	public HomeHeroController assistHero{get;set;}
	public int num{get;set;}
	/// <summary>
	/// Index of the next drop id in minuteAwardIdList.
	/// </summary>
	public int minuteNum{get;set;}
	public float timer{get;set;}
	/// <summary>
	/// Unscaled seconds since the last drop. A drop fires once this exceeds 1.
	/// </summary>
	public float timerMinute{get;set;}
	/// <summary>
	/// While non-null, Update drops one entry per second. It is set to null when the list runs out,
	/// when the anchor leaves the view, and in clearHero.
	/// </summary>
	public List<string> minuteAwardIdList{get;set;}
	/// <summary>
	/// Box prefab instantiated by creatBox under the children of boxTrans1.
	/// </summary>
	public UnityEngine.Object baoxiang;
	public Transform boxTrans1;
	public UnityEngine.Object friendBoxObj;
	public Transform friendBoxTrans;
	/// <summary>
	/// Each frame, checks whether the current monster's walk1/jinbiAnchor is on screen. For
	/// example, with three ids and timerMinute already at 1 (set by setData), the first id drops on
	/// the next visible frame, then one per second. After index 2 (Count - 1) the list is cleared.
	/// Going off screen discards any remaining drops.
	/// </summary>
	void Update()
	{
		if(minuteAwardIdList != null)
		{
			// The monster child is found by name "m-" plus MonsterIdx + 1, matching the keys of
			// monsterTable.
			GameObject monster = monsterRoot.FindChild("m-"+(data.MonsterIdx+1)).gameObject;
			Transform jinbiPosition = monster.transform.FindChild("walk1").FindChild("jinbiAnchor");
			bool bll = isDungeonVisible(jinbiPosition);
			if(bll)
			{
				// Unscaled time keeps drops running at wall-clock rate even when Time.timeScale is
				// changed.
				float deltaTime = Time.unscaledDeltaTime;
				timerMinute += deltaTime;
				if(timerMinute > 1)
				{
					string dropId = minuteAwardIdList[minuteNum];					
					// Drops always spawn at dropAnchor, even though visibility is checked against
					// the monster's coin anchor.
					boxTrans = dropAnchor;
					Debug.Log(dropId);
					//金币开始掉落
					LuaUtil.dungeonDropIcon(this,dropId,boxTrans);
					// On the last element the list is dropped without resetting timerMinute; the
					// next list starts with the leftover time.
					if(minuteNum >= minuteAwardIdList.Count - 1)
					{
						minuteAwardIdList = null;
						minuteNum = 0;
					}
					else{
						minuteNum += 1;
						timerMinute = 0;
					}
				}
			}
			else{
				minuteAwardIdList = null;
				minuteNum = 0;
			}
		}
		else
		{
			minuteAwardIdList = null;
			minuteNum = 0;
		}
	}

	/// <summary>
	/// A null argument returns at once and leaves every field as it was. Otherwise the order is:
	/// task marker, job icons, friend box, sorted icons, the state-specific door, avatar creation
	/// and the challenge controller. The avatar step relies on prefab having been chosen by the
	/// state branch.
	/// </summary>
	public void setData(DDungeon data)
	{
		if(data != null)
		{
			this.data = data;
		}
		else
		{
			return;
		}
		//任务处理
		object var = null;
		// Both branches hide the task marker. The "DungeonTaskLayer" variable is removed only when
		// it equals this layer.
		if (FennoDexApplication.Instance.Variables.TryGetValue("DungeonTaskLayer",out var))
		{
			int var1 = (int)FennoDexApplication.Instance.Variables["DungeonTaskLayer"];
			if(data.Layer==var1)
			{
				task.SetActive(false);
				FennoDexApplication.Instance.Variables.Remove("DungeonTaskLayer");
			}
			else
			{
				task.SetActive(false);
			}
		}
		
		
		this.type = string.Empty;
		this.layer = data.Layer;
		// onClick parses this name back with int.Parse, so it must stay the plain layer number.
		this.gameObject.name = this.layer.ToString();
		List<DDungeonHero> heroList = data.Heros;
		// Hides icons ZhiYeTuBiao-1 through -5 before the sorted pass turns one back on per hero.
		for(int j = 1 ; j < 6;j++)
		{
			jobRoot.FindChild("ZhiYeTuBiao-"+j).gameObject.SetActive(false);
		}
		// Requires "isFriendHome" to be present as a boxed bool; the unboxing cast fails
		// otherwise.
		bool isFriend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
		//为了区分是剧情地下城还是宝箱地下城
		if(isFriend && FennoDexApplication.Instance.Variables.ContainsKey("haveBoxDungeonLayer"))
		{
			GameObject obj = null;
			if(friendBoxTrans.childCount != 0)
			{
				obj = friendBoxTrans.GetChild(0).gameObject;
			}
			else
			{
				obj = UnityEngine.Object.Instantiate(friendBoxObj) as GameObject;
				LuaUtil.initGameObject(obj,friendBoxTrans,null);
			}
			List<int> haveBoxDungeonLayer = FennoDexApplication.Instance.Variables["haveBoxDungeonLayer"] as List<int>;
			if(haveBoxDungeonLayer.Contains(data.Layer))
			{
				DPlayerProfile playerProf = HomeController.getPlayerProfile(false);
				obj.SetActive(true);
				obj.GetComponent<DungeonBoxController>().rootCtrl = this;
			}
			else
			{
				obj.SetActive(false);
			}
		}
		List<DHero> heroList1 = HomeController.getHeroList(isFriend);
	

		// Insertion sort by Job into heroSpecTable, so the icons come out in rising job order. For
		// example, jobs 3,1,2 become 1,2,3. Heroes skipped for missing data leave no gap in the
		// keys.
		int n = 0;
		for(int i=0;i<heroList.Count;i++)
		{
			DDungeonHero item = heroList[i];
			DHero heroData = LuaUtil.getValueWithIdFromList(heroList1,"Id_I",item.Id_I) as DHero;//人物的基本信息
			// Dungeon heroes whose Id_I is not in the player's hero list are logged and left out
			// of the icons.
			if(heroData == null)
			{
				Debug.Log(item);
			}
			if(heroData == null)
			{
				continue;
			}


			IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
			int job = heroSpec.Job;
			heroSpecTable[n] = heroSpec;
			int j =  n - 1;
			// The inner loop reads heroSpecTable[j] for j < n. Those keys have already been
			// written in this pass.
			for(; j >= 0 && (heroSpec.Job  < heroSpecTable[j].Job); j--)
			{
				heroSpecTable[j + 1] = heroSpecTable[j];
			}
			heroSpecTable[j + 1] = heroSpec;
			n++;
		}

		// Icon k + 1 shows the k-th hero after sorting, so icons fill from the left with no gaps.
		for(int k =0;k<n;k++)
		{
			
			Transform jobRootTrans = jobRoot.FindChild("ZhiYeTuBiao-"+(k+1));
			jobRootTrans.gameObject.SetActive(true);
			Transform job_job = jobRootTrans.FindChild("Zhiye");
			job_job. gameObject.GetComponent<tk2dSprite>().SetSprite("zhiye"+heroSpecTable[k].Job);
			tk2dSprite bkSprite = jobRootTrans. gameObject.GetComponent<tk2dSprite>();	
			// Job 1 gets a red background, job 2 yellow, and every other job cyan.
			if(heroSpecTable[k].Job == 1)
			{
				bkSprite.color = new Color(1,0,0,1);
			}
			else if(heroSpecTable[k].Job == 2)
			{
				bkSprite.color = new Color(1,1,0.2f,1);
			}
			else{
				bkSprite.color = new Color(0,1,1,1);
			}
		}
		doorMark.GetComponent<TextMesh>().text = layer.ToString();
		// State 1 shows uiYes with a price, and state 3 plays the uiOpen effect; both keep
		// whatever prefab is loaded and fall back to BottomItem-0 only when none is. Any other
		// state shows the door from the dungeon spec and calls updateContent.
		int state = data.State;
		if(state == 1)
		{
			uiYes.SetActive(true);
			uiNo.SetActive(false);
			uiOpen.SetActive(false);
			name.SetActive(false);
			IDungeonTime specTime = FennoDexApplication.getSpecItem<IDungeonTime>(layer.ToString());
			// The last non-zero price wins. For example, PriceList {0, 50, 0} shows "50" with
			// sprite ui-icon-small-2, and {10, 20} shows "20" with ui-icon-small-2.
			for(int i=0;i<specTime.PriceList.Length;i++)
			{
				if(specTime.PriceList[i] != 0)
				{
					openDungeonGold.text = specTime.PriceList[i].ToString();
					resSprite.SetSprite("ui-icon-small-"+(i+1));
				}
			}
			
			if(this.prefab == null)
			{
				prefab = ResourceManager.Instance.loadFromBundle("Home","BottomItem-0.prefab");
			}
			
		}else if(state == 3)
		{
			uiYes.SetActive(false);
			uiNo.SetActive(false);
			uiOpen.SetActive(true);
			name.SetActive(false);
			SkillEffectController effectCtrl = uiOpen.GetComponent<SkillEffectController>();
			// Lifetime 0 is passed before play; the effect's handling of that value is defined in
			// SkillEffectController.
			effectCtrl.setLifeTime(0);
			effectCtrl.play(false);
			if(this.prefab == null)
			{
				prefab = ResourceManager.Instance.loadFromBundle("Home","BottomItem-0.prefab");
			}
			// An avatar that already exists is tinted white here. One created later in this call
			// is tinted white by createAvator, because the state is 3.
			if(avator != null)
			{
				GameObject background =avator.transform.FindChild("Background").gameObject;
				foreach(tk2dSprite item in background.GetComponentsInChildren<tk2dSprite>())
				{
					item.color = new Color(1,1,1,1);
				}
			}
		}
		else
		{
			if(state == 2)
			{
				name.SetActive(false);
			}
			else {
				name.SetActive(true);
			}
			
			string refId = data.RefId;
			// The attribute sprite and the localized name (key "ui.dungeon.name." + refId) are set
			// only on the first load of the spec.
			if(dungeonSpec == null)
			{
				IDungeon specItem = FennoDexApplication.getSpecItem<IDungeon>(refId);
				dungeonSpec = specItem;
				int attri = specItem.Attribute;
				attribute.SetSprite("shuxing"+attri);
				dungeonName.text = JsonUtil.getString(FennoDexApplication.Instance.Config["string"] as LitJson.JsonData,"ui.dungeon.name."+refId);
			}
			name.SetActive(true);
			door.SetActive(true);
			
			string tmp = dungeonSpec.Prefab;
			// If the loaded prefab's name differs from the spec's Prefab, the avatar is destroyed
			// at once and prefab is cleared, so the block below reloads it.
			if(this.prefab != null)
			{
				if(!this.prefab.name.Equals(tmp))
				{
					
					if(avator != null)
					{
						GameObject.DestroyImmediate(avator);
						avator = null;
					}
					this.prefab = null;
				}				
			}
			
			if(this.prefab == null)
			{
				// The three overlays are hidden only when a new door prefab is about to load.
				this.uiYes.SetActive(false);
				this.uiNo.SetActive(false);
				uiOpen.SetActive(false);
				
				this.prefab = ResourceManager.Instance.loadFromBundle("Home",tmp + ".prefab");
			}

			// Runs only in this branch, where dungeonSpec is known to be set; insertMonster needs
			// it.
			updateContent();
		}
		if(this.prefab != null)
		{
			if(avator == null)
			{
				this.createAvator();
			}
		}
		if(challenageCtrl != null)
		{
			challenageCtrl.init();
		}
		
		// Starting at 1 makes Update's first drop fire on the first visible frame after
		// minuteAwardIdList is filled.
		timerMinute = 1;
	
	}
	/// <summary>
	/// Sets up a slot with no dungeon record: data becomes null, and the door, name and job icons
	/// are hidden. The price overlay appears only when layer is exactly one past the number of
	/// owned dungeons and IDungeonTime has a key for it. For example, with 4 dungeons, layer 5
	/// shows the price if key "5" exists; layer 6 shows nothing. The avatar is always BottomItem-0.
	/// </summary>
	public void setDataTemp(int layer)
	{
		door.SetActive(false);
		name.SetActive(false);
		for(int j = 1 ; j < 6;j++)
		{
			jobRoot.FindChild("ZhiYeTuBiao-"+j).gameObject.SetActive(false);
		}
		this.type = string.Empty;
		this.layer = layer;
		this.gameObject.name = layer.ToString();
		DDungeon dungeonData = null;
		this.data = null;
		bool isFriend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
		List<DDungeon> dungeonList =HomeController.getDungeonList(isFriend);
		int count = dungeonList.Count;
		Dictionary<string, object>.KeyCollection specDungeonIndex = FennoDexApplication.getSpecKeys<IDungeonTime>();
		bool isTrue = false;
		// Linear scan of the spec keys for the layer number as a string.
		foreach(string item in  specDungeonIndex )
		{
			if(item.Equals(layer.ToString()))
			{
				isTrue = true;
				break;
			}
		}
		if(this.layer == count + 1 && isTrue)
		{
			uiYes.SetActive(true);
			uiNo.SetActive(false);
			uiOpen.SetActive(false);
			IDungeonTime specTime = FennoDexApplication.getSpecItem<IDungeonTime>(layer.ToString());
			for(int i=0;i<specTime.PriceList.Length;i++)
			{
				if(specTime.PriceList[i] != 0)
				{
					openDungeonGold.text = specTime.PriceList[i].ToString();
					resSprite.SetSprite("ui-icon-small-"+(i+1));
				}
			}
		}
		else{
			uiYes.SetActive(false);
			uiNo.SetActive(false);
			uiOpen.SetActive(false);
		}
		if(this.prefab != null)
		{
			// Any other loaded door prefab is destroyed and replaced with BottomItem-0.
			if(!this.prefab.name.Equals("BottomItem-0"))
			{
				
				if(avator != null)
				{
					GameObject.DestroyImmediate(avator);
					avator = null;
				}
				this.prefab = null;
			}				
		}
		if(this.prefab == null)
		{
			this.prefab = ResourceManager.Instance.loadFromBundle("Home","BottomItem-0.prefab");
		}		
		
		if(this.prefab != null)
		{
			if(avator == null)
			{
				this.createAvator();
			}
		}
		
	}
	/// <summary>
	/// Returns early when data is null. Otherwise it spawns the monster, refreshes the monster's
	/// dungeon time when FightState is 1, and then handles heroes. A non-zero FightState spawns
	/// missing heroes, using ATTACK for states 1 and 2 and NORMAL otherwise. FightState 0 puts
	/// existing heroes into NORMAL.
	/// </summary>
	public void updateContent()
	{
		if(data == null)
		{
			return;
		}
		insertMonster();

		//根据下标得到数据
		int state = data.FightState;
		int index = data.MonsterIdx;
		// Needs monsterTable to hold MonsterIdx + 1. insertMonster creates only key 1, so this
		// lookup relies on MonsterIdx being 0 unless the entry was added elsewhere.
		if(monsterTable[index + 1].o != null && state == 1)
		{
			monsterTable[index + 1].updateDungeonTime();
		}
		if(state != 0)
		{
			List <DDungeonHero> items = data.Heros;
			bool isFriend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
			List <DHero> heroData = HomeController.getHeroList(isFriend);
			
			for(int i=0; i<items.Count;i++)
			{
				DDungeonHero item = items[i]; 
				HomeHeroController heroCtrl = null;
				// find is a field and is reset for each hero before the match is looked up.
				find = false;
				// Matches by Id_I across keys 1..Count; heroes already present are left untouched.
				for(int j = 1 ; j <= roleTable.Count; j++)
				{
					if(roleTable[j].data.Id_I.Equals(item.Id_I))
					{
						find = true;
						heroCtrl = roleTable[j] as HomeHeroController;
						break;
					}
				}
				DHero heroD = LuaUtil.getValueWithIdFromList(heroData,"Id_I",item.Id_I) as DHero;//人物的基本信息	
				Transform monsterTrans = monsterRoot.FindChild("m-" + (index + 1).ToString());
				// Each hero stands at the monster's attack-N anchor, where N is its Pos.
				Transform attack_1 = monsterRoot.FindChild("m-" + (index + 1).ToString()).FindChild("attack-"+item.Pos);
				
				if(!find)
				{
					GameObject hero = UnityEngine.Object.Instantiate(rolePrefab) as GameObject;
					LuaUtil.initGameObject(hero,roleRoot,(i+1).ToString());
					Transform hero_ = hero.transform;	
					GameObject mark = hero_.FindChild("Mark").gameObject;
					mark.SetActive(false);
					Vector3 worldPosition = attack_1.position;
					// Converts the anchor's world position into roleRoot's local space, so the
					// hero sits exactly on the anchor.
					worldPosition	= hero_.parent.InverseTransformPoint(worldPosition);
					hero_.localPosition = worldPosition;
					
					HomeHeroController ctrl = hero.GetComponent<HomeHeroController>();
					ctrl.refCameraTrans = homeRoot.cameraTrans;
					// Setting a component's name renames its GameObject, which replaces the i + 1
					// name given above with Pos. insertRole later uses that name as the attack
					// anchor suffix.
					ctrl.name = item.Pos.ToString();
					
					ctrl.ctrlRoot = homeRoot;
					ctrl.isWaiting = false;
					ctrl.needTitle = false;				
					ctrl.setData(heroD);
					ctrl.calculateProperty();
					
					// The table key is still i + 1 even though the GameObject is named by Pos.
					roleTable[i+1] = ctrl;
					if(state == 1 || state == 2)
					{
						Vector3 worldPos2 = monsterTrans.FindChild("monsterCenterTrans").position;
						
						Dictionary<string ,object> param = FennoDex.StateMachine.State.createParam() ;
						param.Add("attack_position",worldPos2);
						param.Add("target",monsterTable[index + 1]);
						ctrl.pushState("ATTACK",param,true);
					}
					else
					{
						Vector3 walk1 = monsterTrans.FindChild("walk1").position;
						walk1 = hero_.parent.InverseTransformPoint(walk1);
						// Both x values are in roleRoot's local space; a hero left of walk1 is
						// turned to face right.
						if(worldPosition.x < walk1.x)
						{
							ctrl.turnRight();
						}
						Dictionary<string ,object> param = FennoDex.StateMachine.State.createParam() ;
						ctrl.pushState("NORMAL",param,true);
						if(assistHero != null)
						{
							assistHero.pushState("NORMAL",param,true);
						}
					}
				}
			}
		}
		else
		{
			// assistHero is pushed into NORMAL once for every hero in the table, not once overall.
			for(int i=1;i<=roleTable.Count;i++)
			{
				Dictionary<string ,object> param = FennoDex.StateMachine.State.createParam() ;
				roleTable[i].pushState("NORMAL",param,true);
				if(assistHero != null)
				{
					assistHero.pushState("NORMAL",param,true);
				}
			}
		}
	}
	/// <summary>
	/// Sorting layer names are layer % 20 + 1. For example, layer 1 gives "2", layer 20 gives "1"
	/// and layer 23 gives "4", so layers "1" to "20" must exist. Sprites are tinted white only for
	/// data states 2 and 3, and static batchers get the same sorting layer.
	/// </summary>
	private void createAvator()
	{
		
		avator = (GameObject)UnityEngine.Object.Instantiate(this.prefab);
		LuaUtil.initGameObject(avator,this.gameObject.transform,"avator");
		GameObject visual = avator.transform.FindChild("Background").gameObject;
		foreach (tk2dSprite sprite in visual.GetComponentsInChildren<tk2dSprite>()) 
		{			
			sprite.renderer.sortingLayerName = ( layer % 20 + 1).ToString();
			if(data != null)
			{
				if(data.State == 2 || data.State == 3)
				{
					sprite.color = new Color(1,1,1,1);
				}
			}
			
		}
		foreach (tk2dStaticSpriteBatcher sprite in visual.GetComponentsInChildren<tk2dStaticSpriteBatcher>()) 
		{						
			sprite.renderer.sortingLayerName = ( layer % 20 + 1).ToString();
			
		}
		Loaded = true;
	}
	/// <summary>
	/// Appends a hero to roleTable at herocount + 1, except that a job-1 hero takes the first slot
	/// held by a hero of another job. Example: {1: job 1, 2: job 3} plus a new job-1 hero is
	/// briefly written to slot 3 at i = 1, then swapped at i = 2. The result is {1: job 1, 2: new,
	/// 3: job 3}, and insertRole moves the displaced hero. The new hero itself is handled through
	/// the "Game.EmitHero" event with delay "0.3".
	/// </summary>
	public void emitHero(DHero heroData)
	{
		int herocount = roleTable.Count;
		
		GameObject hero = UnityEngine.Object.Instantiate(rolePrefab) as GameObject;
		// The name herocount + 1 is rewritten below once the final slot is known.
		LuaUtil.initGameObject(hero,roleRoot,(herocount+1).ToString());
		Transform hero_ = hero.transform;	
		GameObject mark = hero_.FindChild("Mark").gameObject;
		mark.SetActive(false);
		
		HomeHeroController ctrl = hero.GetComponent<HomeHeroController>();
		ctrl.refCameraTrans = homeRoot.cameraTrans;
		ctrl.ctrlRoot = homeRoot;
		ctrl.isWaiting = false;
		ctrl.needTitle = false;				
		ctrl.setData(heroData);
		ctrl.calculateProperty();
		//重新布局人
		if(ctrl.spec.Job == 1)
		{
			if(herocount != 0)
			{
				for(var i=1;i<=herocount;i++)
				{
					if(roleTable[i].spec.Job != 1)
					{
						HeroController tmp = roleTable[i];
						roleTable[i] = (HomeHeroController)ctrl;
						ctrl.gameObject.name = i+"";
						roleTable[1+herocount] = tmp;
						tmp.gameObject.name = (1+herocount)+"";
						this.insertRole(tmp);
						break;
					}
					else
					{
						roleTable[1+herocount] = (HomeHeroController)ctrl;
						ctrl.gameObject.name = (1+herocount)+"";
					}
				}
			}
			else
			{
				roleTable[1+herocount] = (HomeHeroController)ctrl;
				ctrl.gameObject.name = (1+herocount)+"";
			}
			
		}
		else{
			roleTable[1+herocount] = (HomeHeroController)ctrl;
			ctrl.gameObject.name = (1+herocount)+"";
		}
		
		//add新加的person
		emitTable[emitTable.Count  + 1] = (HeroController)ctrl;
		GameEvent evt = LuaUtil.createGameEvent("Game.EmitHero");
		evt.Param.Add("delay","0.3");
		EventManager.Instance.pushEvent(evt,this.gameObject);
	}
	/// <summary>
	/// Reads the hero's GameObject name as N and sends it to the monster's attack-N anchor with
	/// LOCAL_MOVE_ATTACK, targeting the monster's centre. If the monster is patrolling
	/// (MOVE_REPEAT), the patrol is popped and a MOVE to the centre is pushed instead.
	/// </summary>
	public void insertRole(HeroController ctrl)
	{
		string index = ctrl.gameObject.name;
		//根据下标得到数据
		int monsterIdx = data.MonsterIdx;
		Transform monsterTrans = monsterRoot.FindChild("m-"+ (monsterIdx + 1).ToString());
		Transform emitPos = monsterTrans.FindChild("attack-"+index);
		Dictionary<string,object> param = FennoDex.StateMachine.State.createParam();
		param.Add("attack_position",monsterTrans.FindChild("monsterCenterTrans").position);
		param.Add("target",monsterTable[monsterIdx+1]);
		// The target is expressed in the hero's own local space, not in roleRoot's space.
		param.Add("position",ctrl.transform.InverseTransformPoint(emitPos.position));
		ctrl.pushState("LOCAL_MOVE_ATTACK",param,true);
		//check monster state is MOVE_REPEAT so stop MOVE
		HomeMonsterController monsterCtrl =  monsterTable[monsterIdx+1] as HomeMonsterController;
		State hurtState = monsterCtrl.getCurState();
		if(hurtState.name.Equals("MOVE_REPEAT"))
		{
			monsterCtrl.popState("MOVE_REPEAT");
			Dictionary<string, object> param1 = FennoDex.StateMachine.State.createParam() ;
			param1.Add("position",monsterTrans.FindChild("monsterCenterTrans").position);
			monsterCtrl.pushState("MOVE",param1,true);
		}
	}
	/// <summary>
	/// Sends the assist hero and every table hero home to roleRoot with GO_HOME. It then restarts
	/// the monster's patrol, resets the drop timer and empties roleTable; the hero objects are not
	/// destroyed here.
	/// </summary>
	public void clearHero()
	{
		if(assistHero != null)
		{
			Dictionary<string ,object> param1 = FennoDex.StateMachine.State.createParam();
			param1.Add("position" , roleRoot.transform.position);
			assistHero.pushState("GO_HOME" , param1, true);
		}
		for(int i=1;i<=roleTable.Count;i++)
		{
			HeroController ctrl = roleTable[i];
			Dictionary<string ,object> param1 = FennoDex.StateMachine.State.createParam();
			param1.Add("position" , roleRoot.transform.position);
			ctrl.pushState("GO_HOME" , param1, true);
		}
		//重启monster
		int index = data.MonsterIdx;
		Dictionary<string, object> param = FennoDex.StateMachine.State.createParam() ;
		HomeMonsterController monsterCtrl = monsterTable[index + 1];
		IMonster spec = monsterCtrl.spec;
		int vulume = spec.Volume;
		creatAnchor = null;
		// Volume must be 1 to 4; otherwise creatAnchor stays null and the parent lookup below
		// throws. The anchor is always taken from m-1, whatever MonsterIdx is.
		if(vulume == 1)
		{
			creatAnchor = monsterRoot.FindChild("m-" + (1).ToString()).FindChild("anchor1");
		}else if(vulume ==2){
			creatAnchor = monsterRoot.FindChild("m-" + (1).ToString()).FindChild("anchor2");
		}else if(vulume == 3){
			creatAnchor = monsterRoot.FindChild("m-" + (1).ToString()).FindChild("anchor3");
		}else if(vulume == 4){
			creatAnchor = monsterRoot.FindChild("m-" + (1).ToString()).FindChild("anchor4");
		}
		
		Transform pos1 = creatAnchor.parent.FindChild("walk1");
		Transform pos2 = creatAnchor.parent.FindChild("walk2");
		param.Add("position_1",pos1.position);//walk1
		param.Add("position_2",pos2.position);//walk2
		monsterTable[index + 1].pushState("MOVE_REPEAT",param,true);
		//怪物重置
		this.minuteAwardIdList = null;
		this.minuteNum = 0;
		this.timerMinute = 0;
		roleTable.Clear();
	}
	/// <summary>
	/// Handles only monster slot 1 (i = 0). A missing monster is created, tagged, bound to this
	/// controller and set to NORMAL. If it is the fought monster (FightState non-zero and index
	/// matching), it is snapped to the centre; otherwise it patrols walk1/walk2. An existing
	/// monster is re-snapped and its boxes are shown when FightState is 2.
	/// </summary>
	public void insertMonster()
	{
		string[] monsterList = dungeonSpec.MonsterList;
		Dictionary<int, long> deadList = data.MonsterDeadStamp ;
		string refId = dungeonSpec.Id;
		int state = data.FightState;
		int index = data.MonsterIdx;

		for(int i=0;i<1;i++)
		{
			if(!monsterTable.ContainsKey(i + 1))
			{
				GameObject monster = null;
				// Every branch here instantiates monsterPrefab the same way; the dead stamp lookup
				// does not change the result.
				if(deadList == null)
				{
					monster = UnityEngine.Object.Instantiate(monsterPrefab) as GameObject;
				}
				else
				{
					long time = 0;
					bool key = deadList.TryGetValue(i+1, out time);
					
					if(key)
					{
						long curDiffTime = FennoDexApplication.Instance.getGlobalTime();
						monster = UnityEngine.Object.Instantiate(monsterPrefab) as GameObject;
					}
					else{
						monster = UnityEngine.Object.Instantiate(monsterPrefab) as GameObject;
					}
				}
				if(monster != null)
				{
					string monsterRefId = monsterList[i];
					IMonster monsterD = FennoDexApplication.getSpecItem<IMonster>(monsterRefId);
					
					int vulume = monsterD.Volume;
					creatAnchor = null;
					// The anchor is chosen by Volume, with anchor1 to anchor4 under m-(i + 1). It
					// is also stored in creatAnchor for later calls.
					if(vulume == 1)
					{
						creatAnchor = monsterRoot.FindChild("m-" + (i+1).ToString()).FindChild("anchor1");
					}else if(vulume ==2){
						creatAnchor = monsterRoot.FindChild("m-" + (i+1).ToString()).FindChild("anchor2");
					}else if(vulume == 3){
						creatAnchor = monsterRoot.FindChild("m-" + (i+1).ToString()).FindChild("anchor3");
					}else if(vulume == 4){
						creatAnchor = monsterRoot.FindChild("m-" + (i+1).ToString()).FindChild("anchor4");
					}
					Transform pos1 = creatAnchor.parent.FindChild("walk1");
					Transform pos2 = creatAnchor.parent.FindChild("walk2");
					Transform monsterCenterTrans = creatAnchor.parent.FindChild("monsterCenterTrans");
					
					LuaUtil.initGameObject(monster,creatAnchor,(i+1).ToString());
					HomeMonsterController monsterCtrl = monster.GetComponent<HomeMonsterController>();
					//加入tag
					monsterCtrl.tag = "treasureChest";
					monsterCtrl.dungeonData = data;
					monsterCtrl.dunCtrl = this;
					monsterCtrl.refCameraTrans = homeRoot.cameraTrans;
					monsterTable[i+1] = monsterCtrl;
					monsterCtrl.setData(monsterD);
					Dictionary<string ,object> backParam = FennoDex.StateMachine.State.createParam() ;
					monsterCtrl.pushState("NORMAL",backParam,true);
					
					if(state != 0 && index == i)
					{
						monster.transform.localPosition = monsterCenterTrans.localPosition;
						if(state == 1)
						{
							HomeMonsterController ctrl = monsterTable[i+1] ;
							// Boxes are spawned only when CollectTime is non-zero; the count comes
							// from BoxNum.
							if(data.CollectTime != 0)
							{
								creatBox(data.BoxNum);
							}
						}
						
					}
					else
					{
						Dictionary<string ,object> param = FennoDex.StateMachine.State.createParam() ;
						param.Add("position_1",pos1.position);//walk1
						
						param.Add("position_2",pos2.position);//walk2
						monsterCtrl.pushState("MOVE_REPEAT",param,true);
					}
					
				}
			}
			else
			{
				if(state == 2)
				{
					if(index== i)
					{
						HomeMonsterController monsterCtrl =  monsterTable[i+1] ;
						// Relies on creatAnchor still pointing into the monster's slot from the
						// call that created it, or from clearHero.
						Transform monsterCenterTrans = creatAnchor.parent.FindChild("monsterCenterTrans"); 
						monsterCtrl.transform.localPosition = monsterCenterTrans.localPosition;
						//宝箱生成
						if(data.CollectTime != 0)
						{
							creatBox(data.BoxNum);
						}
						// Every monster except the fought one has its avatar tinted white; keys j
						// + 1 cover 1..Count.
						for(int j=0;j<monsterTable.Count;j++)
						{
							if(index != j)
							{
								if(monsterTable[j+1].avatorCtrl != null)
								{
									monsterTable[j+1].avatorCtrl.setAvatorColor(monsterTable[j+1].avator,Color.white);
								}
							}
						}
					}
				}
				
			}
		}
		
	}
	/// <summary>
	/// Returns the drop object to the "Global" pool under its own name and hides the waiting
	/// indicator. The type test is false only for null.
	/// </summary>
	public void destroyDropObject(DropObjectController ctrl)
	{
		if(ctrl is DropObjectController)
		{
			CacheManager.unloadGameObject("Global",ctrl.name, ctrl.gameObject);
			UIManager.waiting.hide();
		}
	}
	/// <summary>
	/// idx comes from the GameObject name. The next unbought slot (idx == count + 1 with no data)
	/// is opened if the spec allows it and the previous dungeon was challenged. Owned slots (idx
	/// &lt;= count) branch on data.State: 1 buy, 2 "Game.ShunOpen", 3 enter or open, 4 collect or
	/// info. Any other idx does nothing.
	/// </summary>
	public override void onClick()
	{
		
		//获取已经开启的地下城
		bool isFriend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
		List<DDungeon> dungeonList  = HomeController.getDungeonList(isFriend);
		DCity city =HomeController.getCity(isFriend);
		int count = dungeonList.Count;
		int idx = int.Parse(this.gameObject.name);
		
		
		//获取自己的金币
		DPlayerProfile pf = HomeController.getPlayerProfile(isFriend);
		
		// Looked up before branching but used only in state 1.
		IDungeonTime dungeonTime = FennoDexApplication.getSpecItem<IDungeonTime>(idx.ToString());
		if(idx == count + 1 && this.data == null)
		{
			Dictionary<string,object>.KeyCollection  specDungeonIndex = FennoDexApplication.getSpecKeys<IDungeon>();
			if(idx > specDungeonIndex.Count)
			{
				UIManager.Instance.popErrorDlg("ui.comfirm.text.no more dungeons");
			}
			else if(count > 0 && homeRoot.underTable[count].data.ChallenageState == 0)
			{
				UIManager.Instance.popErrorDlg("ui.comfirm.error.please to pass the previous one");
			}
			else
			{
				HttpRequest req =HttpRequest.createInstance(typeof(MDungeonOperation));
				req.HandleMessage = handleHttpMessage;
				MDungeonOperation reqData = req.RequestData as MDungeonOperation;
				reqData.OpType = MDungeonOperationConstants.OPEN_NEW_DUMGEON;
				reqData.CityId = HomeController.getCity(isFriend).Id_I;
				// Pos is always the player's own dungeon count, while CityId follows the friend
				// flag.
				reqData.Pos = HomeController.getCity(false).DungeonList.Count;
				AudioManager.instance.playSound("DmUnlock-1",base.gameObject,false,1.0f);
				
				HttpTransport.Instance.post(req);
				UIManager.waiting.show();
			}
		}
		else
		{
			if(idx < count + 1)
			{
				int state = data.State;
				if(state == 1)
				{
					// Only resource 0 is compared with price 0. For example, CurRes[0] = 100 and
					// PriceList[0] = 80 leaves 20 ≥ 0, so the request is sent; a shortfall raises
					// "Game.BuyField" instead.
					if(pf.CurRes[0] - dungeonTime.PriceList[0] >= 0)
					{
					
					
						HttpRequest req =HttpRequest.createInstance(typeof(MDungeonOperation));
						// The reply returns through handleHttpMessage, which hides the waiting
						// indicator shown below.
						req.HandleMessage = handleHttpMessage;
						MDungeonOperation reqData = req.RequestData as MDungeonOperation;
						reqData.OpType = MDungeonOperationConstants.OPEN_NEW_DUMGEON;
						reqData.CityId = HomeController.getCity(isFriend).Id_I;
						reqData.DungeonId = this.data.Id_I;
						HttpTransport.Instance.post(req);
						UIManager.waiting.show();
					}else
					{
						GameEvent evt = LuaUtil.createGameEvent("Game.BuyField");
						EventManager.Instance.pushEventAndExcute(evt,this.gameObject);
					}
				}

				if(state == 2)
				{
					GameEvent evt = LuaUtil.createGameEvent("Game.ShunOpen");
					evt.Param.Add("cityCtrl",this.homeRoot);
					evt.Param.Add("dungeonCtrl",this);
                    evt.Param.Add("useDiamond", true);
					
					EventManager.Instance.pushEvent(evt,this.gameObject);
				}
				else if(state == 3)
				{
					if(this.data.ChallenageState == 0)
					{
						//use cache with key=CurDungeonId,value=data.Id_I
						LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "CurDungeonId", this.data.Id_I);
						
						LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "CurDungeon", this);
						GameEvent evt = LuaUtil.createGameEvent("Game.SwitchScene");
						evt.Param.Add("sceneName","World");
						EventManager.Instance.pushEvent(evt,FennoDexApplication.Instance.gameObject);
					}
					else
					{
						Dictionary<string,object>.KeyCollection  specDungeonIndex = FennoDexApplication.getSpecKeys<IDungeon>();
						// On the last dungeon in the spec, a notice is shown, but the open event
						// below still fires.
						if(idx == specDungeonIndex.Count)
						{
							UIManager.Instance.popErrorDlg("ui.confirm.text.you can challenage more difficult dungeons");
						}
						
						GameEvent evt = LuaUtil.createGameEvent("Game.OpenDungeon");
						evt.Param.Add("dungeonCtrl",this);
						EventManager.Instance.pushEvent(evt,this.gameObject);
						AudioManager.instance.playSound("unlock-1",base.gameObject,false,1.0f);
						GameObject root = FennoDexApplication.Instance.Variables["HomeRoot"]  as GameObject;
						HomeController cityCtrl = root.GetComponent<HomeController>();
						GameEvent evt1 = LuaUtil.createGameEvent("Game.UpdateCity");
						LuaUtil.setGameEventParam(evt1,"cityCtrl",cityCtrl);
						LuaUtil.setGameEventParam(evt1,"delay","0");
						EventManager.Instance.pushEvent(evt1,root);
						
						
					}
				}
				else if(state == 4)
				{
					//收集宝箱
					int fightState = data.FightState;
					int index = data.MonsterIdx;
					// A reward is collected only for a tagged monster with FightState 2. Otherwise
					// the info UI opens and the dungeon id, fight state and monster index are
					// stored in Variables.
					if(this.monsterTable[index+1].tag.Equals("treasureChest") && data.FightState == 2)
					{
						GameEvent evt = LuaUtil.createGameEvent("Game.CollectRewardDungeon");
						evt.Param.Add("ctrl",this);
						EventManager.Instance.pushEvent(evt,this.gameObject);
					}else
					{
						//战斗信息界面
						GameObject root = FennoDexApplication.Instance.Variables["HomeRoot"]  as GameObject;
						GameEvent evt = LuaUtil.createGameEvent("Game.PopUI");
						evt.Param.Add("uiName","UIUndergroundInfo");
						evt.Param.Add("bundleName","Home");
						evt.Param.Add("param",this);
						EventManager.Instance.pushEvent(evt,root);
						LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "current_dungeon_id", data.Id_I);
						LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "fightState", fightState);
						LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "idx", index);
					}
				}
			}
		}
	}
	/// <summary>
	/// Runs only when not Loaded. It resumes the ActionProcessor and shows the background and
	/// avatar. Because createAvator sets Loaded to true, this does nothing until onUnload has run.
	/// </summary>
	protected override void onReload()
	{
		if(!Loaded)
		{
			this.gameObject.GetComponent<ActionProcessor>().resume();
			staticBK.SetActive(true);
			if(avator  != null)
			{
				avator.SetActive(true);
			}
			Loaded = true;
		}
	}
	/// <summary>
	/// The mirror of onReload: it pauses actions and hides visuals only when Loaded.
	/// </summary>
	protected override void onUnload()
	{
		if(Loaded)
		{
			this.gameObject.GetComponent<ActionProcessor>().pause();
			staticBK.SetActive(false);
			if(avator != null)
			{
				avator.SetActive(false);
			}
			Loaded = false;
		}
	}
	/// <summary>
	/// Tests only y, strictly inside camera y ± cameraSizeY / 2. For example, camY 10 and size 8
	/// give (6, 14), so y = 14 is not visible.
	/// </summary>
	public  bool isDungeonVisible( Transform dunTrans )
	{
		float visualY = dunTrans.position.y;
		float camY = homeRoot.cameraTrans.position.y;
		float minY = camY - 0.5f * homeRoot.cameraSizeY ;
		float maxY = camY + 0.5f * homeRoot.cameraSizeY ;
		if(visualY < maxY && visualY > minY )
		{

			return true;
		}
		return false;
	}
	/// <summary>
	/// Spawns a pooled "dropItem" under trans only when trans is on screen; off-screen calls do
	/// nothing.
	/// </summary>
	public void creatCoin(string spriteName,string num,Transform trans)
	{
		bool bl = isDungeonVisible(trans);
		if(bl)
		{
			GameObject item = CacheManager.loadGameObject("Global","dropItem");
			DungeonDropController ctrl = item.GetComponent<DungeonDropController>();
			Transform parent = trans;
			Debug.Log(trans);
			LuaUtil.initGameObject(item,parent,"dropItem");
			
			ctrl.setData(spriteName,num);
		}
	}
	/// <summary>
	/// Does nothing in a friend's home. For each of the first num children of boxTrans1, it creates
	/// "baoxiang" plus the slot number or re-shows the one already there. num cannot exceed
	/// boxTrans1's child count, or GetChild fails.
	/// </summary>
	public void creatBox(int num)
	{
		bool isFriend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
		if(isFriend)
		{
			return;
		}
		DGlobalProfile globalProfile = FennoDexApplication.Instance.Variables ["DGlobalProfile"] as DGlobalProfile;
		for(int j = 0 ;j < num ; j++)
		{

			if(boxTrans1.GetChild(j).childCount == 0)
			{
				GameObject boxObject = UnityEngine.Object.Instantiate(baoxiang) as GameObject;
				LuaUtil.initGameObject(boxObject,boxTrans1.GetChild(j),"baoxiang"+(j+1));
				DungeonBoxController boxCtrl = boxObject.GetComponent<DungeonBoxController>();
				boxCtrl.rootCtrl = this;
			}
			else{
				boxTrans1.GetChild(j).FindChild("baoxiang"+(j+1)).gameObject.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Hides the boxes in the first three slots without destroying them, so creatBox can re-show
	/// them.
	/// </summary>
	public void destoryBox()
	{
		for(int j = 0 ;j < 3 ; j++)
		{
			if(boxTrans1.GetChild(j).childCount != 0)
			{
				
				boxTrans1.GetChild(j).FindChild("baoxiang"+(j+1)).gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Handles replies to both open requests from onClick. The returned dungeon is merged into the
	/// "DungeonList" player data and applied through setData; a null result leaves this slot
	/// unchanged. Dungeon positions are adjusted next, then the city and profile are refreshed when
	/// present, and finally the waiting indicator shown by onClick is hidden.
	/// </summary>
	private void handleHttpMessage(IRequest req)
	{
		MDungeonOperation mailOperation = MessageUtil.getResponseData(req) as MDungeonOperation;
		bool isFriend = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
		DDungeon data = K0Util.instance.updatePlayerData("DungeonList",mailOperation.ResDungeon) as DDungeon;
		this.setData(data);
		//设置地下城位置
		homeRoot.adjustDungeon();
		DCity city = mailOperation.ResCity;
		UIMainController ctrl = homeRoot.mainUIObject.GetComponent<UIMainController>();
		if(city != null)
		{
			city = K0Util.instance.updatePlayerData(city) as DCity;
			this.homeRoot.setData(city);
			ctrl.SetGoldAndDiamondAndFriend();
		}
		
		
		if(mailOperation.ResPlayerProfile != null)
		{
			K0Util.instance.updatePlayerData(mailOperation.ResPlayerProfile);
			ctrl.updateRes();
		}
		//statistics和extension
		K0Util.instance.checkMessageExtension(mailOperation);
		
		UIManager.waiting.hide();
	}
	/// <summary>
	/// Needs at least one hero. Random.Range with int arguments excludes the upper bound, so a
	/// table of 3 gives keys 1, 2 or 3; no icon is shown while the monster is in DIE.
	/// </summary>
	public void showBuff()
	{
		if(roleTable.Count == 0)
		{
			return;
		}
		HomeMonsterController mtemp = monsterTable[data.MonsterIdx+1] as HomeMonsterController;
		//当怪物没死亡的时候才显示增益动画
		if(!mtemp.getCurStateName().Equals("DIE"))
		{
			int num = UnityEngine.Random.Range(1,roleTable.Count+1);
			HomeHeroController ctrl = roleTable[num] as HomeHeroController;
			ctrl.showBuffIcon();
		}
	}
	/// <summary>
	/// Hides the buff icon on every table hero, since showBuff can show it on any of them.
	/// </summary>
	public void hideBuff()
	{
		for(int i=1;i <= roleTable.Count;i++)
		{
			HomeHeroController ctrl = roleTable[i] as HomeHeroController;
			ctrl.hideBuffIcon();
		}
	}
}
