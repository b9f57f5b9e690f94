/*
 * Switches the home camera into a friend-box state on click and then drives it every frame.
 * onClick clears any current camera state, pushes a new CameraFriendBoxState and sets hScroll.
 * From then on, Update calls run whenever the camera's current state is still a
 * CameraFriendBoxState.
 */
using UnityEngine;
using FennoDex.Delegate;

public class FriendBoxDungeonDelegate : UIDelegate
{
	private bool hScroll = false;
	private float bottomAnchor;
	float zongY;
	float moveY;
	private Vector3 newpos = new Vector3 ();

	float cameraX;
	private HomeController ctrl;

	public void onClick (GameObject obj)
	{
		GameObject homeRoot = FennoDex.Application.FennoDexApplication.Instance.Variables ["HomeRoot"] as GameObject;
		ctrl = homeRoot.GetComponent ("HomeController") as HomeController;
		if (ctrl.cameraInst.fsm.getCurState () != null) {
			ctrl.cameraInst.fsm.clearState ();
		}
		CameraFriendBoxState state = new CameraFriendBoxState ();
		ctrl.cameraInst.fsm.pushState (state, true);
		hScroll = true;
	}
	
	void Update ()
	{
		if (hScroll) {
			CameraFriendBoxState state = ctrl.cameraInst.fsm.getCurState () as CameraFriendBoxState;
			if (state != null) {
				state.run();
			}
		}
	}
}
