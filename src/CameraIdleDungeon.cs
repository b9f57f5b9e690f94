/*
 * Scrolls the home camera vertically to the lowest dungeon layer that has heroes and a FightState
 * of 0. onEnter searches layers 1 up to the dungeon count, matches the dungeon to an underTable
 * slot by reference, and stores the target and a direction sign. run then moves the camera a fixed
 * amount each frame until it passes a point a quarter of the camera height below the target. If no
 * dungeon matches, hScroll stays false and run does nothing.
 */
using UnityEngine;
using System;
using FennoDex.Application;
using System.Collections.Generic;
using com.model.thrift.game;
using FennoDex.StateMachine;

/// <summary>
/// 摄像机空闲地城状态.
/// </summary>
public class CameraIdleDungeon :CameraState 
{
	private bool hScroll;
	private float bottomAnchor;
	private float zongY;
	private float moveY;
	private float cameraX;
	
	Vector3 newpos = new Vector3();	
	
	/// <summary>
	/// 初始化 <see cref="T:CameraIdleDungeon"/> class.
	/// </summary>
	public CameraIdleDungeon ():base()
	{
		name = "IDLEDUNGEON";
	}
	/// <summary>
	/// Raises the enter event.
	/// </summary>
	public override void onEnter()
	{
		hScroll = false;
		List<DDungeon> dungeonList = FennoDexApplication.Instance.Variables["DungeonList"] as List<DDungeon>;
		GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		HomeController homeCtrl = homeRoot.GetComponent<HomeController>();

		bool isBreak = false;
		// Layers are tried in increasing order, so the first match is the lowest qualifying layer.
		// isBreak ends the outer loop once a match is found.
		for (int indexLayer = 1; indexLayer <= dungeonList.Count; indexLayer++) {
			if (isBreak) {
				break;
			}
			for (int i = 0; i < dungeonList.Count; i++) {
				DDungeon dungeon = dungeonList[i];
				if (indexLayer == dungeonList[i].Layer && 0 == dungeonList[i].FightState && 0 != dungeonList[i].Heros.Count) {
					// underTable is read at keys 1 through the dungeon count. The slot whose data
					// is this same dungeon object supplies the position.
					for (int j = 1; j <= dungeonList.Count; j++) {
						if (dungeonList[i] == homeCtrl.underTable[j].data) {
							Vector3 pos3 = homeCtrl.underTable[j].transform.position;
							float posy = pos3.y;
							float nowPosy = homeCtrl.cameraInst.transform.position.y;
							float nowPosx = homeCtrl.cameraInst.transform.position.x;
							moveY = nowPosy;
							cameraX = nowPosx;
							DDungeon temp = dungeonList[i];
							Vector3 ff = homeCtrl.cameraInst.gameObject.GetComponent<Camera>().WorldToScreenPoint(new Vector3(0, nowPosy, 0));
							Vector3 vv = homeCtrl.cameraInst.gameObject.GetComponent<Camera>().WorldToScreenPoint(new Vector3(0, pos3.y, 0));
							// With the camera at y 800 and the target at y 300, zongY is 1, so run
							// lowers moveY by 40 each frame.
							zongY = nowPosy - pos3.y;
							if (zongY > 0) {
								zongY = 1;
							}
							else {
								zongY = -1;
							}
							hScroll = true;
							newpos = pos3;
							isBreak = true;
							break;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// 每帧运行.
	/// </summary>
	public override void run()
	{
		float t = Time.deltaTime;
		// The step does not depend on frame time: it is always 40 units per frame in the sign's
		// direction.
		float d = zongY * 40;
		if (hScroll)
		{			
			// The home controller is looked up again through Variables on every frame.
			GameObject homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
			HomeController homeCtrl = homeRoot.GetComponent<HomeController>();
			moveY = moveY - d;
			homeCtrl.cameraInst.CheckButton = true;
			homeCtrl.cameraInst.moveCamera(cameraX, moveY);
			if (d > 0) {
				if (homeCtrl.cameraTrans.position.y <= newpos.y - homeCtrl.cameraSizeY/4) {
					homeCtrl.cameraInst.hScroll = false;
					homeCtrl.cameraInst.isDraging = false;
					homeCtrl.cameraInst.updateCamera();
					hScroll = false;
				}
			} else {
				if (homeCtrl.cameraTrans.position.y >= newpos.y - homeCtrl.cameraSizeY/4) {
					homeCtrl.cameraInst.hScroll = false;
					homeCtrl.cameraInst.isDraging = false;
					homeCtrl.cameraInst.updateCamera();
					hScroll = false;
				}
			}
		}
	}
	/// <summary>
	/// Raises the exit event.
	/// </summary>
	public override void onExit(){}
	
}
