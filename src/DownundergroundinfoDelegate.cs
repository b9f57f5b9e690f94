/*
 * Moves the underground-info panel to the next dungeon layer on click. The panel controller is
 * fetched once and cached, and rootLayer is taken from the dungeon controller's layer on first
 * use. The shared DungeonList is then searched for layer rootLayer + 1, and only a found dungeon
 * with a nonzero ChallenageState is shown.
 */
using UnityEngine;
using FennoDex.Delegate;
using System.Collections.Generic;
using FennoDex.Network.Http.Request;
using FennoDex.Util;
using com.model.thrift.game;
using com.message.thrift.city;
using FennoDex.UI;
using FennoDex.Application;

public class DownundergroundinfoDelegate : UIDelegate
{
	public GameObject rootctrl;
	private UIUndergroundInfoController rootCtrl;
	
	public void onClick (GameObject obj)
	{
		if (rootCtrl == null) {
			rootCtrl = rootctrl.GetComponent<UIUndergroundInfoController> ();
		}
		List<DDungeon> dDungeons = FennoDexApplication.Instance.Variables ["DungeonList"] as List<DDungeon>;
		int count = 0;
		foreach (DDungeon dungeon in dDungeons) {
			if (dungeon.State == 4) {
				count++;
			}
		}
		DungeonController dunCtrl = rootCtrl.transData as DungeonController;
		if (rootCtrl.rootLayer == 0) {
			rootCtrl.rootLayer = dunCtrl.data.Layer;
		}
		int count1 = rootCtrl.rootLayer;
		// Example: rootLayer 3 searches for layer 4; if that dungeon is shown, rootLayer becomes
		// 4, so the next click searches for layer 5.
		int currLayer = count1 + 1;
		DDungeon nextDungeon = null;
		foreach (DDungeon dungeon in dDungeons) {
			if (dungeon.Layer == count1 + 1) {
				nextDungeon = dungeon;
				break;
			}
		}
		if (nextDungeon == null || nextDungeon.ChallenageState==0) {
			return;		
		}
		rootCtrl.dungeonInfo (nextDungeon);
		rootCtrl.rootLayer = currLayer;
	}
}
