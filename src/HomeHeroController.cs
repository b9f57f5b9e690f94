/*
 * Runs a hero in the home scene. pushState maps state names to hero states on the fsm. A click can
 * ask the server for a dungeon skill buff and, for a waiting hero, send a push-hero request. The
 * response updates cached player data, the building and this hero, then walks the hero to its
 * building through a Game.MoveDisappear event. disAppearFinish later marks that building visible
 * again. Shared data comes from FennoDexApplication.Instance.Variables and from ctrlRoot cast to
 * HomeController.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using com.message.thrift.city;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.StateMachine;
using FennoDex.Action;
using FennoDex.Util;
using FennoDex.Cache;
using FennoDex.Event;
		
		public class HomeHeroController : HeroController,IInteractional
		{
				/// <summary>
				/// While true, onClick sends the push-hero request and loadEquip builds the avatar
				/// straight from spec equipment and face. onClick clears it before posting, so
				/// later clicks return early.
				/// </summary>
				public bool isWaiting{get;set;}

				public GameObject title;

				public TextMesh text;

				/// <summary>
				/// Read only by setData to show or hide the title object.
				/// </summary>
				public Boolean needTitle{get;set;}

				/// <summary>
				/// Gates setDungeonHeroBuff. showBuffIcon sets it and hideBuffIcon clears it.
				/// Because each attempt clears it first, one show allows at most one buff request.
				/// </summary>
				public Boolean canSetBuff{get;set;}

				private Boolean gohome = false;
				public AbstractAction disAppearAction;

				private float timer;

				public Boolean isInDungeonBuff{get;set;}

				public Boolean isAssist{get;set;}
				/// <summary>
				/// Set by setDungeonHeroBuff from the DungeonList entry matching data.DungeonId. If
				/// nothing matches, it keeps its previous value. handleDungeonBuffMessage reads its
				/// Layer.
				/// </summary>
				public DDungeon curDungeonData{get;set;}

				private static Dictionary<string, int> cv;

				/// <summary>
				/// The "as" cast gives null when the stored value is not a string.
				/// </summary>
				public string curScene{
					get{
						return FennoDexApplication.Instance.Variables ["current_scene"] as string;
					}
				}

				public GameObject dungeonBuffEffect;


				

				/// <summary>
				/// The two compound names each push two states. The attack state is pushed with
				/// immediate false, then the run state with immediate true, so the run state is
				/// pushed last. Both need "attack_position", "target" and "position" in param; a
				/// missing key throws KeyNotFoundException. Every other name builds one state,
				/// copies param into it and forwards immediate.
				/// </summary>
				public override void pushState (string name, Dictionary<string, object> param = null, Boolean immediate = true)
				{

						if (name.Equals ("MOVE_ATTACK")) {
				
								HomeHeroAttackState attackState = new HomeHeroAttackState ();
								attackState.param.Add ("attack_position", param ["attack_position"]);
								attackState.param.Add ("target", param ["target"]);
				
								fsm.pushState (attackState, false);
						
								HeroRunState runState = new HeroRunState ();
								runState.param.Add ("position", param ["position"]);
						
								fsm.pushState (runState, true);
				
						} else if (name.Equals ("LOCAL_MOVE_ATTACK")) {

								HomeHeroAttackState attackState = new HomeHeroAttackState ();
								attackState.param.Add ("attack_position", param ["attack_position"]);
								attackState.param.Add ("target", param ["target"]);
				
								fsm.pushState (attackState, false);
		

								// This differs from MOVE_ATTACK only in using
								// LocalTransHeroRunState for the run leg.
								LocalTransHeroRunState runState = new LocalTransHeroRunState ();
								runState.param.Add ("position", param ["position"]);
		
								fsm.pushState (runState, true);
						} else {
								HeroState state = null;
			
								if (name.Equals ("NORMAL")) {
				
										state = new HeroNormalState ();
				
								} else if (name.Equals ("ATTACK")) {
				
										state = new HomeHeroAttackState ();
						
								} else if (name.Equals ("DIZZINESS")) {
				
										state = new HeroDizzinessState ();
				
								} else if (name.Equals ("GO_HOME")) {
				
										state = new HeroGoHomeState ();
				
								} else if (name.Equals ("MOVE_REPEAT")) {
				
										state = new HeroMoveRepeatState ();
				
								} else if (name.Equals ("MOVE")) {
				
										state = new HeroMoveState ();
				
								} else if (name.Equals ("RUN")) {
				
										state = new HeroRunState ();
				
								} else if (name.Equals ("GO_DUNGEON")) {
				
										state = new HomeHeroGoDungeonState ();
				
								} 
			
								if (param != null) {
				
										foreach (string key in param.Keys) {
												state.param.Add (key, param [key]);
										}			
								}
			
								fsm.pushState (state, immediate);			
						}
				}	

				public override void setData (DHero data)
				{
						base.setData (data);

						if (needTitle) {
								title.SetActive (true);
						} else {
								title.SetActive (false);
						}
				}
		
				/// <summary>
				/// Does nothing when the hero has no home id. Otherwise it finds the home building
				/// by Id_I in BuildingList, then that building's controller by Position. It sets
				/// appera back to true (goHome set it false) and clears wait.
				/// </summary>
				public override void  disAppearFinish ()
				{
			
			
				
						if (data.HomeId == string.Empty || data.HomeId == null) {
								return;
						}

						List<DBuilding> list = FennoDexApplication.Instance.Variables ["BuildingList"] as List<DBuilding>;
						DBuilding building = LuaUtil.getValueWithIdFromList (list, "Id_I", data.HomeId) as DBuilding;

			  
						HomeController controller = ctrlRoot as HomeController;
						BuildingController building_controller = controller.buildingTable [building.Position];
						building_controller.appera = true;
						building_controller.wait = false;
				}

				/// <summary>
				/// Converts the building's world position into the hero's parent space and keeps
				/// the hero's own y and z, so only x changes. Example: building local x 300 with
				/// the hero at (50,10,0) gives a target of (300,10,0). The building stays hidden
				/// (appera false) until disAppearFinish runs.
				/// </summary>
				public void goHome (int pos, Boolean run, Boolean isJump = false)
				{	
						HomeController controller = ctrlRoot as HomeController;
						BuildingController building_controller = controller.buildingTable [pos];

						Vector3 target_pos = building_controller.transform.position;
						building_controller.appera = false;
						if (building_controller.stragglerTable.ContainsValue (data.Id_I)) {
								building_controller.stragglerTable.Remove (building_controller.num);
						}
						target_pos = transform.parent.InverseTransformPoint (target_pos);
						Vector3 cur_pos = transform.localPosition;
						Vector3 local_target_pos = new Vector3 (target_pos.x, cur_pos.y, cur_pos.z);

						GameEvent roleMoveEvent = LuaUtil.createGameEvent ("Game.MoveDisappear");
						roleMoveEvent.Param.Add ("roleCtrl", this);
						roleMoveEvent.Param.Add ("targetPos", local_target_pos);
						roleMoveEvent.Param.Add ("run", run);
						roleMoveEvent.Param.Add ("jump", isJump);
				
						// The event carries roleCtrl, targetPos, run and jump, and is executed at
						// once on this gameObject.
						EventManager.Instance.pushEventAndExcute (roleMoveEvent, gameObject);
		
				}
		
				/// <summary>
				/// Sends the same Game.MoveDisappear event as goHome, with two differences. The
				/// target is computed in controller.heroLocation space and shifted 900 along x.
				/// Example: building local x 100 gives target x 1000. It does not change the
				/// building's appera flag.
				/// </summary>
				public void goBagList(int pos, Boolean run, Boolean isJump = false)
				{	
						HomeController controller = ctrlRoot as HomeController;
						BuildingController building_controller = controller.buildingTable [pos];
			
						Vector3 target_pos = building_controller.transform.position;
						target_pos =controller.heroLocation.InverseTransformPoint (target_pos);
						Vector3 cur_pos = transform.localPosition;
						Vector3 local_target_pos = new Vector3 (target_pos.x + 900, cur_pos.y, cur_pos.z);
						GameEvent roleMoveEvent = LuaUtil.createGameEvent ("Game.MoveDisappear");
						roleMoveEvent.Param.Add ("roleCtrl", this);
						roleMoveEvent.Param.Add ("targetPos", local_target_pos);
						roleMoveEvent.Param.Add ("run", run);
						roleMoveEvent.Param.Add ("jump", isJump);
				
						EventManager.Instance.pushEventAndExcute (roleMoveEvent, gameObject);
		
				}
		
				public override void onClick ()
				{	
						// The buff attempt runs on every click, before the waiting check.
						setDungeonHeroBuff ();

						if (!isWaiting) {
								return;
						}
						HomeController controller = ctrlRoot as HomeController;
						isWaiting = false;
						// Both flags are cleared before posting, so repeated clicks during the
						// request send nothing more.
						controller.waitObj = null;

						HttpRequest request = HttpRequest.createInstance (typeof(MPushHero));
						request.HandleMessage = new RequestCallback (handleMessage);
			
						MPushHero requestData = (request.RequestData as MPushHero);
			
						// The request carries only the city id; handleMessage processes the reply.
						requestData.CityId = controller.data.Id_I;

						HttpTransport.Instance.post (request);
				}
				/// <summary>
				/// Runs only when canSetBuff is set, and clears it straight away. It posts
				/// SKILL_SHORTEN_TIME with the monster index, dungeon id and hero id, but only when
				/// the matched dungeon has FightState 1.
				/// </summary>
				private void setDungeonHeroBuff ()
				{
						if (canSetBuff) {
				
								hideBuffIcon ();
				
								List<DDungeon> list = FennoDexApplication.Instance.Variables ["DungeonList"] as List<DDungeon>;
				
								foreach (DDungeon d in list) {
										if (d.Id_I.Equals (data.DungeonId)) {
												curDungeonData = d;
												break;
										}
								}
				
								if (curDungeonData.FightState == 1) {
					
										HttpRequest request = HttpRequest.createInstance (typeof(MDungeonOperation));
					
										request.HandleMessage = new RequestCallback (handleDungeonBuffMessage);
					
										MDungeonOperation requestData = (request.RequestData as MDungeonOperation);
					
										requestData.OpType = MDungeonOperationConstants.SKILL_SHORTEN_TIME;
										requestData.MonsterIdx = curDungeonData.MonsterIdx;
										requestData.DungeonId = data.DungeonId;
										requestData.HeroId = data.Id_I;
					
					
										HttpTransport.Instance.post (request);
								}
						}
				}

				/// <summary>
				/// When the reply has a dungeon, it updates the cached DungeonList and refreshes
				/// the DungeonController at curDungeonData.Layer. It then plays the buff effect
				/// under the avatar part "ae-3" and sets isInDungeonBuff. Whatever the reply, it
				/// checks extensions and fires Game.DungeonBuffFinish with a delay of 5.
				/// </summary>
				private void handleDungeonBuffMessage (IRequest req)
				{
						MDungeonOperation response = MessageUtil.getResponseData (req) as MDungeonOperation;
			
						if (response.ResDungeon != null) {
								K0Util.instance.updatePlayerData ("DungeonList", response.ResDungeon);
				
								HomeController controller = ctrlRoot as HomeController;
								DungeonController dungeonCtrl = controller.underTable [curDungeonData.Layer];
								dungeonCtrl.setData (response.ResDungeon);
				
								GameObject effect = UnityEngine.Object.Instantiate (dungeonBuffEffect) as GameObject;
								Transform trans = avatorCtrl.getComponent ("ae-3").transform;
								LuaUtil.initGameObject (effect, trans, null);
								SkillEffectController effectCtrl = effect.GetComponent<SkillEffectController> ();
								effectCtrl.play (true);
				
								isInDungeonBuff = true;
						}
			
						K0Util.instance.checkMessageExtension (response);
			
						GameEvent ge = LuaUtil.createGameEvent ("Game.DungeonBuffFinish");
						ge.Param.Add ("heroCtrl", this);
						ge.Param.Add ("delay", 5);
						EventManager.Instance.pushEventAndExcute (ge, gameObject);
				}
				public void showBuffIcon ()
				{
						canSetBuff = true;
				}
		
				public void hideBuffIcon ()
				{
						canSetBuff = false;
				}

				/// <summary>
				/// For a waiting hero, it collects element ids from each spec.Equip item found in
				/// the spec table, plus spec.Face. Empty strings and the literal "null" are
				/// skipped. All other heroes use the base loader.
				/// </summary>
				protected override void loadEquip ()
				{
						if (isWaiting) {
								List<string> list = new List<string> ();
				
								string[] suits = spec.Equip;
				
								if (suits != null) {
										foreach (string key in suits) {
												IEquip equip = FennoDexApplication.getSpecItem<IEquip> (key);
						
												if (equip != null) {
														foreach (string str in equip.ElementId) {
																if (!str.Equals (string.Empty) && !str.Equals ("null")) {
																		list.Add (str);
																}
														}
												}
										}
								}
				
								foreach (string str in spec.Face) {
					
										if (!str.Equals (string.Empty) && !str.Equals ("null")) {
												list.Add (str);
										}
					
								}
				
								avatorCtrl.updateRoleAvator (list);
				
						} else {
								base.loadEquip ();
						}
				}

				/// <summary>
				/// The city is always cached and passed to the HomeController. The hero and
				/// building are cached only when both are present, which also picks the success or
				/// failure sound. Either way the hero then runs and jumps toward building pos.
				/// </summary>
				private void handleMessage (IRequest req)
				{
		
						HomeController controller = ctrlRoot as HomeController;
		
						MPushHero message = MessageUtil.getResponseData (req) as MPushHero;
						DCity city = message.ResCity;
						DHero hero = message.ResHero;
						DBuilding building = message.ResBuilding;
						int pos = message.Pos;
						DBag bag = message.ResBag;
		
						// The label is 1-based: pos 0 shows "1".
						text.text = (pos + 1).ToString ();
		
						BuildingController building_controller = controller.buildingTable [pos];
		
						DCity city1 = K0Util.instance.updatePlayerData (city) as DCity;
		
						controller.setData (city1);
		
						if (hero != null && building != null) {
								DHero hero1 = K0Util.instance.updatePlayerData ("HeroList", hero) as DHero;
								DBuilding building1 = K0Util.instance.updatePlayerData ("BuildingList", building) as DBuilding;
								building_controller.setData (building1);
								// setData receives the hero from the response, not the cached copy
								// returned above.
								setData (hero);
				
								AudioManager.instance.playSound ("rec-suc", avator, false, 1f);
						} else {
								AudioManager.instance.playSound ("rec-fal", avator, false, 1f);
						}
		
						// Hero chips are updated only when a bag came back.
						if (bag != null) {
								K0Util.instance.updatePlayerData (bag);
								K0Util.instance.updatePlayerDataList("HeroChipList",message.HeroChipList);
						}
		
						goHome (pos, true, true);
		
			
						K0Util.instance.checkMessageExtension (message);
		
				}
		
				protected void Update ()
				{

						// Advances the state machine every frame, before the assist timer.
						fsm.run ();

						//助战计时
						if (isAssist) {
								timer += Time.deltaTime;
				
								// Time is summed from deltaTime, so this fires after 11 seconds
								// whatever the frame rate, for example about 660 frames at 60 fps.
								// Resetting to 0 drops any overshoot.
								if (timer >= 11) {
										timer = 0;
				
										if (avatorCtrl != null) {
												avatorCtrl.reset ();
										}
				
										clearState ();
				
										Dictionary<string, object> param = State.createParam ();
				
										// GO_HOME receives the parent's world position as its
										// target.
										param.Add ("position", transform.parent.position);
				
										pushState ("GO_HOME", param, true);
								}
						}	
				}
		}
