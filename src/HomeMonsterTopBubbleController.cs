/*
 * Handles a click on the bubble above a dungeon monster. The dungeon must be idle (FightState 0).
 * If it has heroes, START_FIGHT is posted for the monster index parsed from the grandparent's
 * name. If it has none, the UIUndergroundInfo popup opens and the dungeon id, fight state and
 * monster index are stored in Variables. The fight reply refreshes cached data, sends each hero
 * down and greys every monster except the target.
 */
using FennoDex.Controller;
using UnityEngine;
using System;
using System.Collections.Generic;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.StateMachine;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Event;

public class HomeMonsterTopBubbleController : AbstractController,IInteractional
{
		/// <summary>
		/// A 1-based index parsed from the name; the request sends it minus one.
		/// </summary>
		private int monsterIndex;
		private HomeMonsterController ctrl;

		public GameObject rootObj;

		public override void onClick ()
		{
				ctrl = rootObj.GetComponent<HomeMonsterController> ();
				GameObject homeRoot = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
				HomeController controller = homeRoot.GetComponent<HomeController> ();
				// Any FightState other than 0 makes the click do nothing.
				if (ctrl.dungeonData.FightState == 0&&ctrl.dungeonData.Heros.Count != 0) {

			string name = rootObj.transform.parent.parent.gameObject.name;
			// The text after the first "-" must be an integer: "floor-3" gives 3 and MonsterIdx 2.
			// Otherwise Split or Parse throws.
			string[] strs = name.Split('-');
			monsterIndex =  int.Parse(strs[1]);

						// DUNGEON_START_FIGHT
						HttpRequest request = HttpRequest.createInstance (typeof(MDungeonOperation));
						request.HandleMessage = new RequestCallback (handleHttpMessage);
		
						MDungeonOperation requestData = (request.RequestData as MDungeonOperation);
						requestData.OpType = MDungeonOperationConstants.START_FIGHT;
						requestData.MonsterIdx = monsterIndex - 1;
			requestData.DungeonId = ctrl.dungeonData.Id_I;
						requestData.CityId = controller.data.Id_I;
		
						HttpTransport.Instance.post (request);
			
		}
		else if(ctrl.dungeonData.FightState == 0&&ctrl.dungeonData.Heros.Count == 0)
		{
			GameObject popRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
			GameEvent ge = LuaUtil.createGameEvent ("Game.PopUI");
		ge.Param.Add ("uiName", "UIUndergroundInfo");
		ge.Param.Add ("bundleName", "Home");
		ge.Param.Add ("param", this);
		    EventManager.Instance.pushEvent (ge, popRoot);
						
						LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "current_dungeon_id", ctrl.dungeonData.Id_I);
			LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "fightState", ctrl.dungeonData.FightState);
			LuaUtil.setValueWithStringKeyToDictionary (FennoDexApplication.Instance.Variables, "idx", ctrl.dungeonData.MonsterIdx);}

		}
		
		/// <summary>
		/// Caches the returned dungeon, gives it to the DungeonController at its Layer and emits
		/// each dungeon hero found in HeroList. It then refreshes the main UI, and updates
		/// resources only when a player profile came back.
		/// </summary>
		private void handleHttpMessage (IRequest req)
		{
				MDungeonOperation response = MessageUtil.getResponseData (req) as MDungeonOperation;
				
				DDungeon resDungeon = response.ResDungeon;
				DCity resCity = response.ResCity;
				
				DDungeon dungeon = K0Util.instance.updatePlayerData ("DungeonList", resDungeon) as DDungeon;
				List<DDungeonHero> heros = dungeon.Heros;
				List<DHero> heroList = FennoDexApplication.Instance.Variables ["HeroList"] as List<DHero>;
				
				GameObject homeRoot = FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
				
				HomeController controller = homeRoot.GetComponent<HomeController> ();
				UIMainController mainCtrl = controller.mainUIObject.GetComponent<UIMainController> ();
				DungeonController dungeonCtrl = controller.underTable [dungeon.Layer];
				K0Util.instance.updatePlayerData ("DungeonList", dungeon);
				dungeonCtrl.data = dungeon;
				
				for(int i = 0;i<= heros.Count-1;i++) {
						
						DDungeonHero hero = heros[i];				
						DHero hero1 = LuaUtil.getValueWithIdFromList (heroList, "Id_I", hero.Id_I) as DHero;
						//出征的人的头像下去				
						dungeonCtrl.emitHero (hero1);
				}
					mainCtrl.SetGoldAndDiamondAndFriend();
				if (response.ResPlayerProfile != null) {
						K0Util.instance.updatePlayerData (response.ResPlayerProfile);
						mainCtrl.updateRes ();
				}

				
				// monsterTable is keyed 1 to Count. Example: Count 3 and MonsterIdx 0 grey the
				// monsters named "2" and "3".
				for(int i=0;i<ctrl.dunCtrl.monsterTable.Count;i++)
				{
						ctrl.dunCtrl.monsterTable [i + 1].dungeonData = dungeon;
			if (!dungeonCtrl.monsterTable [i + 1].name.Equals ((dungeon.MonsterIdx + 1).ToString ())) {
				dungeonCtrl.monsterTable [i + 1].avatorCtrl.setAvatorColor (dungeonCtrl.monsterTable [i + 1].avator, Color.gray);
			}
				}

		}
		
}
