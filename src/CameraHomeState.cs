/*
 * Moves the home camera toward the door. onEnter records the camera's starting position and sets a
 * unit sign for each axis toward the door. run chooses how to move from where the camera started.
 * From at or above the top bound it moves vertically along the door's x. From at or below
 * bottomAnchor it also moves vertically. Otherwise it moves horizontally at the starting height.
 * The pan stops once the door coordinate is crossed.
 */
using UnityEngine;
using FennoDex;
using FennoDex.StateMachine;
using FennoDex.Application;
using com.model.thrift.game;

/// <summary>
/// 房子相机状态.
/// </summary>
public class CameraHomeState : CameraState {
	private float bottomAnchor;
	private float zongY;
	private float zongX;
	private float moveX;
	private float moveY;
	private float cameraY;
	Vector3 newpos = new Vector3();

	/// <summary>
	/// 初始化 <see cref="CameraHomeState"/> class.
	/// </summary>
	public CameraHomeState() {
		name = "HOME";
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
		// Setup runs only while zongY is 0. After the first entry zongY holds 1 or -1, so later
		// entries only clear hScroll.
		if (zongY == 0) {
			Vector3 pos3 = ctrl.door.transform.position;
			newpos = pos3;
			float posX = newpos.x;
			float nowPosy = ((MonoBehaviour)ctrl.cameraInst).transform.position.y;
			cameraY = nowPosy;
			float nowPosx = ((MonoBehaviour)ctrl.cameraInst).transform.position.x;
			moveX = nowPosx;
			moveY = nowPosy;
			zongX = newpos.x - nowPosx;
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
	/// 每帧运行
	/// </summary>
	public override void run() {
		float t = UnityEngine.Time.deltaTime;
		// The steps are 3000 units per second on each axis; at 0.02 s per frame that is 60 units.
		float d = 3000 * t * zongY;
		float d2 = 3000 * t * zongX;
		if (hScroll) {	
			float x = ctrl.cameraTrans.position.x;
			moveY = moveY + d;
			moveX = moveX + d2;
			ctrl.cameraInst.CheckButton = true;
			if (cameraY >= ctrl.cameraInst.top.y) {
				ctrl.cameraInst.moveCamera(newpos.x, moveY);
				if (ctrl.cameraTrans.position.y <= newpos.y) {
					ctrl.cameraInst.updateCamera();
					hScroll = false;
				}
			}
			else if (cameraY <= bottomAnchor) {
				ctrl.cameraInst.moveCamera(newpos.x, moveY);
				if (ctrl.cameraTrans.position.y >= newpos.y) {
					ctrl.cameraInst.updateCamera();
					hScroll = false;
				}
			}
			else {
				// Each frame in this branch, the local position is set back to x 0 and the
				// starting height before the horizontal move.
				ctrl.cameraTrans.localPosition = new Vector3(0, cameraY, 0);
				if (d2 > 0) {
					ctrl.cameraInst.moveCamera(moveX, cameraY);
					if (ctrl.cameraTrans.localPosition.x >= newpos.x) {
						ctrl.cameraInst.updateCamera();
						hScroll = false;
					}
				}
				else {
					ctrl.cameraInst.moveCamera(moveX, cameraY);
					if (ctrl.cameraTrans.localPosition.x <= newpos.x) {
						ctrl.cameraInst.updateCamera();
						hScroll = false;
					}
				}
			}
		}
	}
	/// <summary>
	/// Raises the exit event.
	/// </summary>
	public override void onExit() {
	}
}
