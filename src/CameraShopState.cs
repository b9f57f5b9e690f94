/*
 * Pans the home camera to the shop each time the state is entered. onEnter records the camera's
 * start and a unit sign per axis toward the shop. run moves vertically when the camera started at
 * or above the top bound or at or below bottomAnchor. Otherwise it moves horizontally at the
 * starting height. When the stop test passes it clears dragging, refreshes the camera and ends the
 * pan, and the following run pops this state by name.
 */
using UnityEngine;
using FennoDex;
using FennoDex.StateMachine;
using FennoDex.Application;
using com.model.thrift.game;

/// <summary>
/// 商店摄像机状态.
/// </summary>
public class CameraShopState : CameraState {
	private float bottomAnchor;
	private float zongY;
	private float zongX;
	private float moveX;
	private float moveY;
	private float cameraY;
	Vector3 newpos = new Vector3();

	/// <summary>
	/// 初始化 <see cref="CameraShopState"/> class.
	/// </summary>
	public CameraShopState() {
		name = "SHOP";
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
		DCity city = (FennoDexApplication.Instance.Variables["DCity"] as DCity);
		// Setup runs while zongY is 0; it is cleared here so that every entry pans to the
		// shop again.
		zongY = 0;
		if (zongY == 0) {
			Vector3 pos3 = ctrl.shop.transform.position;
			newpos = pos3;
			float posX = newpos.x;
			float nowPosy = ((MonoBehaviour)ctrl.cameraInst).transform.position.y;
			cameraY = nowPosy;
			float nowPosx = ((MonoBehaviour)ctrl.cameraInst).transform.position.x;
			moveX = nowPosx;
			moveY = nowPosy;
			zongX = newpos.x - nowPosx;
			// A zero difference counts as -1, so a shop directly above or level with the camera
			// still gets a direction.
			if (zongX > 0) {
				zongX = 1;
			}
			else {
				zongX = -1;
			}
			zongY = newpos.y - nowPosy;
			if (zongY > 0) {
				zongY = 1;
			}
			else {
				zongY = -1;
			}
			hScroll = true;
		}
	}	
	/// <summary>
	/// 每帧运行.
	/// </summary>
	public override void run() {
		float t = Time.deltaTime;
		// At 0.02 s per frame each axis moves 60 units. Only upward vertical steps are capped at
		// 200.
		float d = 3000 * t * zongY;
		float d2 = 3000 * t * zongX;
		if (d > 200) {
			d = 200;
		}
		if (hScroll) {	
			float x = ctrl.cameraTrans.position.x;
			moveY = moveY + d;
			moveX = moveX + d2;
			ctrl.cameraInst.CheckButton = true;
			if (cameraY >= ctrl.cameraInst.top.y) {
				ctrl.cameraInst.moveCamera(newpos.x, moveY);
				if (ctrl.cameraTrans.position.y <= newpos.y) {
					ctrl.cameraInst.isDraging = false;
					ctrl.cameraInst.updateCamera();
					hScroll = false;
				}
			}
			else if (cameraY <= bottomAnchor) {
				// Starting at or below bottomAnchor, the camera snaps to the shop's x and rises.
				// It stops once its y passes half the camera height.
				ctrl.cameraTrans.localPosition = new Vector3(newpos.x, ctrl.cameraTrans.localPosition.y, ctrl.cameraTrans.localPosition.z);
				ctrl.cameraInst.moveCamera(newpos.x, moveY);
				if (ctrl.cameraTrans.position.y > (ctrl.cameraSizeY / 2)) {
					ctrl.cameraInst.isDraging = false;
					ctrl.cameraInst.updateCamera();
					hScroll = false;
				}
			}
			else {
				// The local position is reset to x 0 at the starting height every frame before the
				// horizontal move toward the shop.
				ctrl.cameraTrans.localPosition = new Vector3(0, cameraY, 0);
				if (d2 > 0) {
					ctrl.cameraInst.moveCamera(moveX, cameraY);
					// The stop test follows the sign of the step: a rightward pan stops at or past
					// the shop's x, a leftward pan at or before it.
					if (ctrl.cameraTrans.localPosition.x >= newpos.x) {
						ctrl.cameraInst.isDraging = false;
						ctrl.cameraInst.updateCamera();
						hScroll = false;
					}
				}
				else {
					ctrl.cameraInst.moveCamera(moveX, cameraY);
					if (ctrl.cameraTrans.localPosition.x <= newpos.x) {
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
