/*
 * Pans the home camera vertically to a dungeon layer that holds a friend box, moving to the next
 * such layer on each entry. onEnter reads the box-layer list and a cycling index from the
 * application Variables, picks the target dungeon, stores the advanced index and sets a direction
 * sign. run then steps the camera each frame until it passes the target, then pops this state by
 * its name. An early return in onEnter leaves hScroll false, so the first run pops the state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex;
using FennoDex.StateMachine;
using FennoDex.Application;
using FennoDex.Util;

/// <summary>
/// 摄像机好有游戏状态.
/// </summary>
public class CameraFriendBoxState : CameraState {
	private float bottomAnchor;
	private float zongY;
	private float moveY;
	private float cameraX;
	private int sum;
	Vector3 newpos = new Vector3();

	public CameraFriendBoxState() {
		name = "FRIEND_BOX";
	}

	public override void onEnter() {
		hScroll = false;
		List<DDungeon> dungeonList = HomeController.getDungeonList(true);
		if (dungeonList.Count == 0) {
			return;
		}
		DDungeon dungeon = null;
		DPlayerProfile playerProfile = HomeController.getPlayerProfile(false);
		if (!FennoDexApplication.Instance.Variables.ContainsKey("haveBoxDungeonLayer")) {
			return;
		}
		List<int> haveBoxDungeonLayer = FennoDexApplication.Instance.Variables["haveBoxDungeonLayer"] as List<int>;
		if (haveBoxDungeonLayer.Count == 0) {
			return;
		}
		if (FennoDexApplication.Instance.Variables.ContainsKey("friendBoxLayer")) {
			sum = (int)FennoDexApplication.Instance.Variables["friendBoxLayer"];
			// A stored index past the end, such as 4 with three layers, starts the cycle again at
			// the first layer.
			if (sum >= haveBoxDungeonLayer.Count) {
				sum = 0;
			}
		}
		// The shared list is sorted in place, so the index walks layers in ascending order: a
		// stored [9,2,5] with index 1 targets layer 5.
		haveBoxDungeonLayer.Sort();
		for (int i = 0; i < haveBoxDungeonLayer.Count; i++) {
			DDungeon boxDungeon = ctrl.underTable[haveBoxDungeonLayer[i]].data;
			if (boxDungeon.Layer == haveBoxDungeonLayer[sum]) {
				dungeon = boxDungeon;
				break;
			}
		}
		// The index wraps with modulo, so the next entry targets the following layer and goes from
		// the last back to 0.
		sum = (sum + 1) % haveBoxDungeonLayer.Count;
		FennoDex.Util.LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "friendBoxLayer", sum);
		if (dungeon == null) {
			return;
		}
		/** 寻找位置 */
		Vector3 pos3 = ctrl.underTable[dungeon.Layer].transform.position;
		float posy = newpos.y;
		float nowPosx = ((MonoBehaviour)ctrl.cameraInst).transform.position.x;
		float nowPosy = ((MonoBehaviour)ctrl.cameraInst).transform.position.y;
		newpos = pos3;
		moveY = nowPosy;
		cameraX = nowPosx;
		zongY = nowPosy - pos3.y;
		// Only the sign is kept: 1 when the target is below the camera, otherwise -1, which
		// includes equal heights.
		if (zongY > 0) {
			zongY = 1;
		}
		else {
			zongY = -1;
		}
		hScroll = true;
	}
	public override void run() {
		float t = UnityEngine.Time.deltaTime;
		// At 0.02 s per frame this is 60 units. Only positive steps, which lower moveY, are capped
		// at 200.
		float d = zongY * t * 3000;
		if (d > 200) {
			d = 200;
		}
		if (hScroll) {
			moveY = moveY - d;
			ctrl.cameraInst.CheckButton = true;
			ctrl.cameraInst.moveCamera(cameraX, moveY);
			if (d > 0f) {
				// The stop line sits a quarter of the camera height below the target.
				if (ctrl.cameraTrans.position.y <= newpos.y - ctrl.cameraSizeY/4) {
					ctrl.cameraInst.hScroll = false;
					ctrl.cameraInst.isDraging = false;
					ctrl.cameraInst.updateCamera();
					hScroll = false;
				}
			} else {
				if (ctrl.cameraTrans.position.y >= newpos.y - ctrl.cameraSizeY/4) {
					ctrl.cameraInst.hScroll = false;
					ctrl.cameraInst.isDraging = false;
					ctrl.cameraInst.updateCamera();
					hScroll = false;
				}
			}
		}
		else
		{
			ctrl.cameraInst.fsm.popState(name);
		}
	}
	public override void onExit() {
	}
}
