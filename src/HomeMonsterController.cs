/*
 * Runs a dungeon monster in the home scene. onReload builds the avatar once. It clones a health
 * bar under part "ae-5", keeps its countdown text and hides its name, then picks the monster look
 * from spec.Type. The monster being fought is the one whose GameObject name equals
 * dungeonData.MonsterIdx + 1. During a fight only that monster starts the countdown, and the
 * others are greyed. onUnload pauses the ActionProcessor and skips the base unload while the
 * monster is in DIE.
 */
using System;
using System.Collections.Generic;
using FennoDex.Action;
using FennoDex.Cache;
using FennoDex.Event;
using FennoDex.StateMachine;
using FennoDex.Util;
using UnityEngine;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Application;

		public class HomeMonsterController : MonsterController,IInteractional
		{
				public TextMesh battleTime {get;set;}
				public GameObject o{get;set;}
				public GameObject time{get;set;}
				public Transform exptrans {get;set;}
				/// <summary>
				/// Backed by a field that starts as white.
				/// </summary>
				public Color avatorColor{
						get{ return _avatorColor;}
						set{ _avatorColor = value;}
				}
				public UnityEngine.Object baoxiang;
				public DungeonBattleTimeAction action{ get; set; }
				public UnityEngine.Object xuetiao; 
				public GameObject[] topBubble;
				private Color _avatorColor = Color.white;

				public DDungeon dungeonData{get;set;}
				public DungeonController dunCtrl{ get; set; }

				/// <summary>
				/// Builds the avatar only when none exists; Loaded is set either way. dungeonData
				/// must be set beforehand, because it is read here.
				/// </summary>
				protected override void onReload ()
				{
						if(avator == null)
						{
								avator = CacheManager.loadGameObject (spec.Type, spec.Type);
								avatorCtrl = avator.GetComponent<RoleAvatorController> ();
			
								o = UnityEngine.Object.Instantiate (xuetiao) as GameObject;
								LuaUtil.initGameObject (o, avatorCtrl.getComponent("ae-5").transform, "hp");
				
								time = o.transform.FindChild ("daojishi").gameObject;
					
								Transform mingzi = o.transform.FindChild ("mingzi");
								mingzi.gameObject.SetActive (false);
				
								exptrans = o.transform.FindChild ("exp");

								battleTime = time.GetComponent<TextMesh> ();
								// Example: MonsterIdx 2 gives "3", which matches a GameObject
								// named "3".
								int idx = dungeonData.MonsterIdx+1;
								if (dungeonData.FightState == 1 && this.name == idx.ToString()) {
										updateDungeonTime ();
								}
									
				
								// Without a spec, fixed avatar values 1 and 2 are used.
								if (spec == null) {
										avatorCtrl.updateMonsterAvator (1, 2);
								} else {
										string type = spec.Type;
										// Keeps the text after the first "-": "m-12" becomes 12.
										// With no "-", IndexOf returns -1 and the whole string is
										// parsed.
										int index = type.IndexOf ("-");
										type = type.Substring (index + 1);
										avatorCtrl.updateMonsterAvator (int.Parse (type), spec.Idx);
								}
						
								avatorCtrl.baseAnimation = baseAnimation;
								avatorCtrl.rate = rate;					
			
								LuaUtil.initGameObject (avator, transform, spec.Type);
								avatorCtrl.exchangeLayer (avator, gameObject.layer);
			
								avatorCtrl.animationCallback = new RoleAvatorController.CALLBACK (handleAnimationEvent);
						
								animationObj = avatorCtrl.getAnimationObject ();
						
								if (isRight) {
										avatorCtrl.turnRightImpl ();
								} else {
										avatorCtrl.turnLeftImpl ();
								}
				
				
								if (dungeonData.FightState == 1 && !this.name.Equals(idx.ToString())) {
										avatorCtrl.setAvatorColor (avator, Color.gray);
								}

								// Resumes the ActionProcessor that onUnload paused.
								gameObject.GetComponent<ActionProcessor> ().resume ();
						}
						Loaded = true;
				}
		
				protected override void  onUnload ()
				{
						if (avator != null) {
			
								gameObject.GetComponent<ActionProcessor> ().pause ();
			
								// In the DIE state the base unload is skipped, so the avatar stays
								// loaded.
								if (fsm.getCurState () != null && fsm.getCurState().name.Equals ("DIE")) {
						
								} else {
										base.onUnload ();
								}
						}
				}
		
				public override void onClick ()
				{
			
				}
				
		
		
		
				/// <summary>
				/// Passes avatar animation events to the current state, but only when it is a
				/// MonsterState.
				/// </summary>
				private void handleAnimationEvent (string eve)
				{	
						MonsterState curState = fsm.getCurState () as MonsterState;
			
						if (curState != null) {
								curState.handleAnimationEvent (eve);
						}
				}
		
				public void updateDungeonTime ()
				{
				
						GameEvent ge = LuaUtil.createGameEvent ("Game.updataTime");
						ge.Param.Add ("monsterCtrl", this);
						// Queued with pushEvent rather than pushEventAndExcute.
						EventManager.Instance.pushEvent (ge, gameObject);

				
				}

				/// <summary>
				/// Places an EffectTitle at 0.66 scale under the avatar's "goldNum1" part, at z
				/// +0.6 or -0.6 depending on facing. It counts the dungeon heroes whose spec Gift
				/// equals dungeon.RefId and reads Multiple from the IFitness entry keyed by that
				/// count. It returns early if any hero is missing from HeroList.
				/// </summary>
				public void CreatCoinNum(IDungeon dungeonSpec,DDungeon dungeon)
				{
						if(avator != null)
						{
								Transform goldTran = avator.transform.FindChild("goldNum1");
								GameObject effectTitle = CacheManager.loadGameObject("Global", "EffectTitle");
								LuaUtil.initGameObject(effectTitle,goldTran,"EffectTitle");
								effectTitle.transform.localScale = new Vector3(0.66f,0.66f,1);
								if (isRight) {
										effectTitle.transform.localPosition = new Vector3 (0, 0, 0.6f);
								} else {
										effectTitle.transform.localPosition = new Vector3 (0, 0, -0.6f);
								}
								EffectTitleController titleCtrl = effectTitle.GetComponent<EffectTitleController> ();

								int num = 0;
								float multi = 0;
								List<DDungeonHero> heros1 = dungeon.Heros;
								List<DHero> heroList = FennoDexApplication.Instance.Variables ["HeroList"] as List<DHero>;
								for (int i=0;i<heros1.Count ;i++) 
								{
										DDungeonHero ddhero = heros1[i];
										string heroID = ddhero.Id_I;
										DHero hero = LuaUtil.getValueWithIdFromList (heroList, "Id_I", heroID) as DHero;
										if(hero == null)
										{
												return;
										}
										IHero Ihero = FennoDexApplication.getSpecItem<IHero> (hero.RefId);
										if(Ihero.Gift.Equals(dungeon.RefId))
										{
												num++;
												
										}
								}
								IFitness IFit = FennoDexApplication.getSpecItem<IFitness> (num.ToString ());
										multi = IFit.Multiple;
						}
				}

				public void SetTopBubble ()
				{
				}
		}
