/*
 * Pans the home camera to the building at the last index of the building list. onEnter stores the
 * camera's start, the target and a unit sign per axis. run picks one route from where the camera
 * started and toward which side the target lies, and clears hScroll when that route's stop test
 * passes. The next run then pops this state by name.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex;
using FennoDex.StateMachine;
using FennoDex.Application;
using com.model.thrift.game;

/// <summary>
/// 右边摄像机目的状态
/// </summary>
public class CameraRightState : CameraState {
	private float zongX;
	private float zongY;
	private float moveX;
	private float moveY;
	private float cameraY;
	private float bottomAnchor;
	Vector3 newpos = new Vector3();

	/// <summary>
	/// 初始化 <see cref="CameraRightState"/> class.
	/// </summary>
	public CameraRightState() {
		name = "RIGHT";
	}
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		bottomAnchor = ctrl.cameraInst.getBottomAnchor();
	}
	/// <summary>
	/// Raises the enter event.
	/// </summary>
	public override void onEnter() {
		hScroll = false;
		// BuildingList needs at least one entry, because index Count-1 of buildingTable is read.
		List<DBuilding> buildList = (FennoDexApplication.Instance.Variables["BuildingList"] as List<DBuilding>);
		Vector3 pos3 = ctrl.buildingTable[buildList.Count-1].transform.position;
		newpos = pos3;
		float nowPosY = ((MonoBehaviour)ctrl.cameraInst).transform.position.y;
		cameraY = nowPosY;
		float nowPosx = ((MonoBehaviour)ctrl.cameraInst).transform.position.x;
		moveX = nowPosx;
		moveY = nowPosY;
		zongX = newpos.x - nowPosx;
		if (zongX > 0) {
			zongX = 1;
		}
		else {
			zongX = -1;
		}
		zongY = newpos.y - nowPosY;
		if (zongY  > 0) {
			zongY = 1;
		}
		else {
			zongY = -1;
		}
		hScroll = true;
	}
	/// <summary>
	/// 每帧运行.
	/// </summary>
	public override void run() {
		// Unscaled delta time keeps the pan speed the same when Time.timeScale changes.
		float t = UnityEngine.Time.unscaledDeltaTime;
		float d = zongX * t * 3000;
		float d2 = zongY * t * 3000;
		// Only upward vertical steps are capped, at 200 units. At 0.02 s per frame a step is 60
		// units.
		if (d2 > 200) {
			d2 = 200;
		}
		if (hScroll) {	
			float x = ctrl.cameraTrans.position.x;
			moveX = moveX + d;
			moveY = moveY + d2;
			ctrl.cameraInst.CheckButton = true;
			// Starting at or below bottomAnchor, the camera snaps to the target x and rises. It
			// stops once its y passes half the camera height, not the target height.
			if (cameraY <= bottomAnchor) {
				ctrl.cameraTrans.localPosition = new Vector3(newpos.x, ctrl.cameraTrans.localPosition.y, ctrl.cameraTrans.localPosition.z);
				ctrl.cameraInst.moveCamera(newpos.x, moveY);
				if (ctrl.cameraTrans.position.y > (ctrl.cameraSizeY / 2)) {
					ctrl.cameraInst.isDraging = false;
					ctrl.cameraInst.updateCamera();
					hScroll = false;
				}
			}
			else if (zongX < 0) {
				ctrl.cameraInst.moveCamera(moveX, ctrl.cameraTrans.position.y);
				if (ctrl.cameraTrans.localPosition.x <= newpos.x) {
					ctrl.cameraInst.isDraging = false;
					ctrl.cameraInst.updateCamera();
					hScroll = false;
				}
			}
			else if (cameraY > bottomAnchor) {
				if (cameraY < ctrl.cameraInst.top.y) {
					ctrl.cameraInst.moveCamera(moveX, ctrl.cameraTrans.position.y);
					if (ctrl.cameraTrans.localPosition.x >= newpos.x) {
						ctrl.cameraInst.isDraging = false;
						ctrl.cameraInst.updateCamera();
						hScroll = false;
					}
				}
				else {
					// Starting at or above the top bound, the camera moves vertically along the
					// target x until it is at or below the target y.
					ctrl.cameraInst.moveCamera(newpos.x, moveY);
					if (ctrl.cameraTrans.position.y <= newpos.y) {
						ctrl.cameraInst.isDraging = false;
						ctrl.cameraInst.updateCamera();
						hScroll = false;
					}
				}
			}
		} else {
			ctrl.cameraInst.fsm.popState(name);
		}
	}
	/// <summary>
	/// Raises the exit event.
	/// </summary>
	public override void onExit() {
	}
}
