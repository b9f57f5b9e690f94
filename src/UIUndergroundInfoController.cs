/*
 * Fills the underground dungeon info panel for one dungeon and keeps its collected-item list up to
 * date. dungeonInfo does the main work. It reads the dungeon and hero lists from the application's
 * shared Variables and sets the name, attribute icon, neighbouring layer and time labels. It then
 * fills five hero slots, adding up their damage for the dungeon attribute and a gold multiplier
 * for heroes whose gift matches the dungeon. Next it builds the monster icon from the home scene's
 * DungeonController for this layer and pushes a battle event while a fight runs. OnEnable re-runs
 * it for the id stored under "current_dungeon_id", and Update rebuilds the collect items every
 * five seconds once data is set.
 */
using System;
using System.Collections.Generic;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.Util;
using LitJson;
using UnityEngine;
using com.jalledex.kings.ui;

public class UIUndergroundInfoController: UIController
{
	public GameObject uibottom;
	public Transform iconRoot;
	//实际小地图	
	public Transform mIconRoot;
	public UILabel dungeonname;
	public GameObject viewCamera;
	public UILabel upL;
	public UILabel downL;
	public UILabel gTime;
	public UnityEngine.Object heroRoot;
	public GameObject action;
	public Transform dpsRoot;
	public Transform matchingRoot;
	public Transform destinyRoot;
	public Transform monsterAnchor;
	/// <summary>
	/// Monster icon controllers keyed by slot number starting at 1; dungeonInfo overwrites the
	/// entry each time it rebuilds that slot.
	/// </summary>
	public Dictionary<int, UIDungeonMonsterController> monsterTable = new Dictionary<int, UIDungeonMonsterController>();
	/// <summary>
	/// Hero controllers keyed by slot index 0 to 4; dungeonInfo removes a key when it clears that
	/// slot's old hero, so the later Add for the same slot does not hit Dictionary's duplicate-key
	/// exception.
	/// </summary>
	public Dictionary<int, UIHeroController> heroDataTable = new Dictionary<int, UIHeroController>();
	public Transform trans;
    public UnityEngine.Object monsterRoot;
	
	//道具
	public UnityEngine.Object collectItem;
	public Transform collectAnchor;
	public int rootLayer;
	
	/// <summary>
	/// Running sum of the shown heroes' element property for the dungeon attribute; reset to 0
	/// before the hero slots are filled.
	/// </summary>
	private int dps = 0;
	
	public UILabel jinbi;//指针金币显示
	public UILabel attackPrice1;//攻击金币
	/// <summary>
	/// Starts at 1 and steps to 1.1, 1.3 and 2.0 as gift-matching heroes are found in dungeonInfo.
	/// </summary>
	private float gold;//金币系数
	public UILabel attackPrice2;
	public UILabel attackPrice3;
	public UILabel dungeonLayer;
	public UISprite attribute;//属性显示
	public GameObject[] shadow;
	public GameObject shangzhen;
	public GameObject stop;
	/// <summary>
	/// Count of dungeons whose State is 4, used as the highest layer the down label may show; set
	/// back to 0 after use so repeated calls start from zero.
	/// </summary>
	private float maxNum = 0;
	public UILabel[] time;
	/// <summary>
	/// Unscaled seconds since the last collect-item refresh in Update.
	/// </summary>
	private float timer=0f;
	
	[HideInInspector]
	public com.model.thrift.game.DDungeon data;
	
    // Use this for initialization
    void Start()
    {
        initBackground();	
    }
	

	
	void OnEnable()
	{
		// Without a stored dungeon id there is nothing to look up, so the panel keeps what it
		// showed before.
		object id;
		if (!FennoDexApplication.Instance.Variables.TryGetValue("current_dungeon_id", out id))
			return;
		string sid = id as string;
		
		List<com.model.thrift.game.DDungeon> list = FennoDexApplication.Instance.Variables["DungeonList"] as List<com.model.thrift.game.DDungeon>;
		com.model.thrift.game.DDungeon dungeonLua = LuaUtil.getValueWithIdFromList(list, "Id_I", sid) as com.model.thrift.game.DDungeon;
		dungeonInfo(dungeonLua);
	}

	
	public void dungeonInfo(com.model.thrift.game.DDungeon _dungeon)
	{
		List<com.model.thrift.game.DHero> heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<com.model.thrift.game.DHero>;
		List<com.model.thrift.game.DDungeon> dungeonList = FennoDexApplication.Instance.Variables["DungeonList"] as List<com.model.thrift.game.DDungeon>;

		foreach(com.model.thrift.game.DDungeon dungeonLua in dungeonList)
		{
			if(dungeonLua.State==4)
			{
				maxNum = maxNum+1;
			}
		}
		data = _dungeon;
		// Stored so that OnEnable can find this dungeon again the next time the panel is enabled.
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "current_dungeon_id", _dungeon.Id_I);
		
		List<com.model.thrift.game.DDungeonHero> heroInDungeonList = _dungeon.Heros;
		// With no heroes the hero loop never writes the damage label, so it is set to 0 here.
		if(heroInDungeonList.Count==0)
		{
			dpsRoot.FindChild("shuzi1").GetComponent<UILabel>().text = "0";
		}
		// The shangzhen button is usable only while the dungeon's FightState is 0.
		if(_dungeon.FightState!=0)
		{
			shangzhen.gameObject.GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
			shangzhen.gameObject.GetComponent<UIButton>().isEnabled = true;
		}
			
		int _layer = _dungeon.Layer;
		string _refId = data.RefId;
		createCollectItem(data);
		com.model.bean.game.spec.IDungeon idungeon = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IDungeon>(_refId);
		//设置地牢名
		JsonData strData = FennoDexApplication.Instance.Config["string"] as JsonData;
		dungeonLayer.text = JsonUtil.getString(strData, "ui.dungeon.layer." + _dungeon.RefId);
		dungeonname.text = JsonUtil.getString(strData, "ui.dungeon.name." + idungeon.Id);
		
		int attr = idungeon.Attribute;
		string [] monsterList = idungeon.MonsterList;
		// The same attribute number picks each hero's property at elementProperty[attr-1] below,
		// so attr is expected to start at 1.
		attribute.spriteName = "ui-icon-buff-"+attr;
		uibottom.SetActive(false);
		

		int upId = _layer - 1;
		string upLayer = upId.ToString();
		// Layer 1 gives upId 0, which clears the up label and is then skipped by the upId != 0
		// check, so no upper layer is shown.
		if(upId<1)
		{
			upL.text = string.Empty;	
		}

		int downId = _layer+1;
		string downLayer = downId.ToString();
		
		// Each of the first three entries of the spec's Time array is shown with the localised
		// time suffix appended.
		for(int i =0;i<3;i++)
		{
			this.time[i].text = idungeon.Time[i].ToString()+JsonUtil.getString(strData,"ui.common.time");
		}
		
		if(upId!=0)
		{
			upL.text = upId.ToString();
		}
		if(downId!=0)
		{
			downL.text = downId.ToString();
		}
		// Example: with three dungeons in State 4 and layer 3, downId is 4 > 3, so the down label
		// is cleared.
		if(downId>maxNum)
		{
			downL.text=string.Empty;
		}
		maxNum=0;
		
		jinbi.text="0";
		gold=1;
		dps=0;
		
		// Five hero slots; their icon children are named 1 to 5, so slot i uses child (i+1).
		for(int i = 0;i<=4;i++)
		{
			Transform iconTrans = iconRoot.FindChild((i+1).ToString());
			Animator animator = iconRoot.FindChild((i+1).ToString()).GetComponent<Animator>();
			GameObject guang = iconTrans.FindChild("guang1").gameObject;
			Transform anchor = iconTrans.FindChild("anchor");
			Transform quxiao = iconTrans.FindChild("quxiao");
			guang.SetActive(false);
			// Speed 0 freezes the slot animation; only a gift-matching hero sets it back to 1.
			animator.speed = 0;
			
			UISprite zhiyeImage = iconTrans.FindChild("zhiyedi").FindChild("zhiye").gameObject.GetComponent<UISprite>();
			GameObject kuang = iconTrans.FindChild("zhiyedi").FindChild("?").gameObject;
			GameObject dixue = iconTrans.FindChild("shuxingdi").gameObject;
			dixue.SetActive(false);
			UISprite shuxing = iconTrans.FindChild("shuxingdi").FindChild("shuxing").gameObject.GetComponent<UISprite>();
			shuxing.gameObject.SetActive(false);
			UILabel shuax = iconTrans.FindChild("shuxingdi").FindChild("Label").GetComponent<UILabel>();
			shuax.text=string.Empty;
			
			UISprite matchi = matchingRoot.FindChild("di"+(i+1).ToString()).FindChild("lian").GetComponent<UISprite>();
			
			//清除anchor
			if(anchor.childCount!=0)
			{
				// DestroyImmediate empties the anchor at once, before a new hero is attached to it
				// in this same call.
				UnityEngine.Object.DestroyImmediate(anchor.GetChild(0).gameObject);
				heroDataTable.Remove(i);
				quxiao.gameObject.SetActive(false);
			}
			
			// Slots beyond the dungeon's hero count show a shadow, the lian3 link sprite and no
			// element badge.
			if(i<=heroInDungeonList.Count-1)
			{
				shadow[i].SetActive(false);
				com.model.thrift.game.DDungeonHero heroInDungeon = heroInDungeonList[i];
				string heroId = heroInDungeon.Id_I;
				
				com.model.thrift.game.DHero playerHero = LuaUtil.getValueWithIdFromList(heroList,"Id_I",heroId) as com.model.thrift.game.DHero;
				// If a hero id is not found in HeroList the method returns here, leaving later
				// slots and the whole monster section untouched.
				if(playerHero==null) return;

				GameObject gameobject = UnityEngine.Object.Instantiate(heroRoot) as GameObject;

				com.model.bean.game.spec.IHero iHero = FennoDexApplication.getSpecItem<com.model.bean.game.spec.IHero>(playerHero.RefId);
				int star = iHero.Star;
				dixue.SetActive(true);
				shuxing.gameObject.SetActive(true);
				shuxing.spriteName = "ui-icon-buff-"+iHero.ElementMain;
				if(iHero.Job==1)
				{
					kuang.SetActive(false);
					zhiyeImage.gameObject.SetActive(true);
					zhiyeImage.spriteName = "zhanshi1";
				}
				if(iHero.Job==2)
				{
					kuang.SetActive(false);
					zhiyeImage.gameObject.SetActive(true);
					zhiyeImage.spriteName = "fashi1";
				}
				if(iHero.Job==3)
				{
					kuang.SetActive(false);
					zhiyeImage.gameObject.SetActive(true);
					zhiyeImage.spriteName = "mushi1";
				}
				int[] elementProperty = iHero.ElementProperty;
				shuax.text =  elementProperty[attr-1]+"";

				// Example: attr 2 and two heroes with elementProperty[1] of 30 and 45 give a
				// damage total of 75 after the second hero.
				dps = dps+elementProperty[attr-1];
				dpsRoot.FindChild("shuzi1").GetComponent<UILabel>().text = dps.ToString();
				
				if(iHero.Gift.Equals(_dungeon.RefId))
				{
					matchi.spriteName = "lian1";
					// Matches step the multiplier 1 → 1.1 → 1.3 → 2.0; a fourth match hits no
					// branch and leaves 2.0. Approximately is used for 1.3 because 1.1f + 0.2f may
					// not equal 1.3f exactly in float.
					if(gold==1)
					{
						gold = 1.1f;
					}
					else if(gold==1.1f)
					{
						gold = gold+0.2f;
					}
					else if(Mathf.Approximately(gold, 1.3f))
					{
						gold = gold+0.7f;
					}
					guang.SetActive(true);
					animator.speed = 1;
				}
				else
				{
					matchi.spriteName="lian2";
				}
				jinbi.text = gold+"";
				
				//每次只实例化一个，然后添加到anchor节点下,initGameObject包含在UI框架里面了。
				LuaUtil.initGameObject(gameobject,anchor,(i+1).ToString());
				// The hero controller gets the view camera and the player's hero record, starts
				// idle facing right, and is stored under the slot index.
				UIHeroController _ctrl = gameobject.GetComponent<UIHeroController>();
				_ctrl.refCameraTrans = viewCamera.transform;
				//传进去的是数据库hero类型
				_ctrl.setData(playerHero);

				_ctrl.setBaseAnimation("idle");
				_ctrl.turnRight();
				heroDataTable.Add(i,_ctrl);
				quxiao.gameObject.SetActive(true);
			}
			else
			{
				shadow[i].SetActive(true);
				matchi.spriteName="lian3";
				dixue.SetActive(false);
			}
		}

		GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		HomeController homeCtrl = homeRoot.GetComponent<HomeController>();
		// underTable is indexed by the dungeon layer; the monster is then read from its
		// monsterTable at key 1.
		DungeonController underCtrl = homeCtrl.underTable[_dungeon.Layer];
		gTime.text = "00:00:00";
		// The loop runs only for i = 0, so only the first monster icon, child 1 of mIconRoot and
		// monsterTable key 1, is built.
		for(int i = 0;i<=0;i++)
		{
			HomeMonsterController monster = underCtrl.monsterTable[i+1];
			int state = _dungeon.FightState;

			// idx is compared with the slot index to tell the monster under challenge from passed
			// ones when FightState is 1.
			int iDungeon = (int)FennoDexApplication.Instance.Variables["idx"];
			

			
			Transform monsterTrans = mIconRoot.FindChild((i+1).ToString());
			Transform zhegai = monsterTrans.FindChild("zhegai");
			Transform shunsha = monsterTrans.FindChild("shunsha");
			Transform gongji = monsterTrans.FindChild("gongji");
			Transform mingzidi = monsterTrans.FindChild("mingzidi1");
			Transform wenzi = monsterTrans.FindChild("shijiandi");
			Transform anchor = monsterTrans.FindChild("Progress Bar");
			UILabel mingzi = mingzidi.FindChild("mingzi").GetComponent<UILabel>();
			// Volume, from 1 to 4, picks which anchor holds the monster avatar; all four anchors
			// are emptied first.
			int anchorBer = monster.spec.Volume;
			zhegai.FindChild((i+1).ToString()).gameObject.SetActive(false);
			
			//删除头像
			for(int j = 1;j<=4;j++)
			{
				Transform underAn = monsterTrans.FindChild("anchor"+j.ToString());
				if(underAn.childCount!=0)
				{
					UnityEngine.Object.DestroyImmediate(underAn.GetChild(0).gameObject);
				}
			}
			
			Transform parentMonster = null;
			if(anchorBer==1) {parentMonster = monsterTrans.FindChild("anchor1");}
			else if(anchorBer==2) {parentMonster = monsterTrans.FindChild("anchor2");}
			else if(anchorBer==3) {parentMonster = monsterTrans.FindChild("anchor3");}
			else if(anchorBer==4) {parentMonster = monsterTrans.FindChild("anchor4");}
			
			
			GameObject gameobject = null ;
			if(parentMonster.transform.FindChild("avator")!=null)
			{
				UnityEngine.Object.Destroy(parentMonster.transform.FindChild("avator").gameObject);
			}
			gameobject = UnityEngine.Object.Instantiate(monsterRoot) as GameObject;
			
			LuaUtil.initGameObject(gameobject,parentMonster,"avator");
			UIDungeonMonsterController _ctrl = gameobject.GetComponent<UIDungeonMonsterController>();
			_ctrl.refCameraTrans = viewCamera.transform;
			
			_ctrl.setData(monster.spec);
			// The monster controller keeps a reference back to this panel and to its slot index i.
			_ctrl.underCtrl = this;
			_ctrl.monsterId = i;
			_ctrl.setBaseAnimation("idle");
			
			monsterTable[i+1] = _ctrl;
			
			zhegai.FindChild("2").gameObject.SetActive(false);
			zhegai.FindChild("3").gameObject.SetActive(false);
			shunsha.gameObject.SetActive(false);
			gongji.gameObject.SetActive(true);
			stop.SetActive(false);
			// Attacking is enabled only when exactly five heroes are deployed.
			if(data.Heros.Count==5)
			{
				gongji.GetComponent<UIButton>().isEnabled = true;
			}
			else
			{
				gongji.GetComponent<UIButton>().isEnabled = false;
			}
			mingzidi.gameObject.SetActive(true);
			mingzi.text = JsonUtil.getString(strData,"ui.monster.name."+monster.spec.Id);
			
			wenzi.gameObject.SetActive(false);
			anchor.gameObject.SetActive(false);
			
			attackPrice1.text = idungeon.AttackList[0]+"";
			
			if(monster==null)
			{
				monsterTrans.FindChild("shunsha").gameObject.SetActive(false);
				monsterTrans.FindChild("gongji").gameObject.SetActive(false);
				monsterTrans.FindChild("mingzidi1").gameObject.SetActive(false);
				monsterTrans.FindChild("shijiandi").gameObject.SetActive(false);
				monsterTrans.FindChild("Progress Bar").gameObject.SetActive(false);
			}
			else if(state == 1)
			{
				dungeonname.text =JsonUtil.getString(strData,"ui.dungeon.name."+idungeon.Id)+JsonUtil.getString(strData,"ui.dungeon.fightState.1");
				
				//挑战
				if(i==iDungeon)
				{
					trans = monsterTrans;
					zhegai.FindChild("1").gameObject.SetActive(true);
					shunsha.gameObject.SetActive(false);
					gongji.gameObject.SetActive(false);
					stop.SetActive(true);

					wenzi.gameObject.SetActive(false);
					anchor.gameObject.SetActive(false);
					
					// The Game.DungeonBattle event carries the battle action, the time label, the
					// health slider and this icon, and is pushed together with this panel's
					// GameObject.
					GameEvent gameEvent = LuaUtil.createGameEvent("Game.DungeonBattle");
					gameEvent.Param.Add("action", action.GetComponent<DungeonBattleStateAction>());
					gameEvent.Param.Add("shijian", wenzi.FindChild("shijian").GetComponent<UILabel>());
					gameEvent.Param.Add("xuetiao", anchor.GetComponent<UISlider>());
					gameEvent.Param.Add("iconTrans", monsterTrans);
					EventManager.Instance.pushEvent(gameEvent,this.gameObject);
				}
				//过关
				else
				{
					// A passed slot shows overlay 3 only if a hero occupies the same index; its
					// buttons, name and timer are hidden.
					if(i<=heroInDungeonList.Count-1)
					{
						zhegai.FindChild("3").gameObject.SetActive(true);
					}
					monsterTrans.FindChild("shunsha").gameObject.SetActive(false);
					monsterTrans.FindChild("gongji").gameObject.SetActive(false);
					mingzidi.gameObject.SetActive(false);
					wenzi.gameObject.SetActive(false);

				}
			}
		}

	}
	
	
	/// <summary>
	/// Rebuilds the collected-item grid from the dungeon's TotalCollect map.
	/// </summary>
	private void createCollectItem(com.model.thrift.game.DDungeon dungeon)
	{
		//先把所有的道具删除
		while(collectAnchor.childCount!=0)
		{
			// DestroyImmediate lets this loop end: Destroy only takes effect at the end of the
			// frame, so childCount would never fall.
			UnityEngine.Object.DestroyImmediate(collectAnchor.GetChild(0).gameObject);
		}
		
		foreach(string key in dungeon.TotalCollect.Keys)
		{
			// Keys containing exp are not shown as items.
			if(key.Contains("exp"))
				continue;
			//create
			GameObject item = null ;
			if(collectAnchor.FindChild(key)!=null)
			{
				item=collectAnchor.FindChild(key).gameObject;
			}
			else
			{
			    item = UnityEngine.Object.Instantiate(collectItem) as GameObject;
				LuaUtil.initGameObject(item,collectAnchor,key);
			}
			
		    UIUnderHaveCollectItemController _ctrl = item.GetComponent<UIUnderHaveCollectItemController>();

			Dictionary<string,object> param = new Dictionary<string, object>();
          	// The label is the key, an X and the count, e.g. key a with count 3 gives aX3.
          	param.Add("itemName",key+"X"+dungeon.TotalCollect[key]);
			
			_ctrl.InitItem(param);
			collectAnchor.GetComponent<UIGrid>().AddChild(item.transform);
		}
	}

	void Update()
	{
		if(data==null)
			return;
		// Unscaled time keeps the refresh going even when Time.timeScale is 0.
		timer = timer+Time.unscaledDeltaTime;
		if(timer>5)
		{
			List<com.model.thrift.game.DDungeon> list = FennoDexApplication.Instance.Variables["DungeonList"] as List<com.model.thrift.game.DDungeon>;
			// The dungeon is fetched again from DungeonList by id, so the refresh uses whatever
			// entry the list currently holds for it.
			com.model.thrift.game.DDungeon dungeonLua = LuaUtil.getValueWithIdFromList(list, "Id_I", data.Id_I) as com.model.thrift.game.DDungeon;
			createCollectItem(dungeonLua);
			timer = 0;
		}
	}
}
