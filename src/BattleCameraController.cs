/*
 * Prepares the background battle camera: it fetches the tk2d and Unity cameras, reads two stored
 * preferences, and sets pixels-per-meter to the target height over 640.
 */
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Scene;

public class BattleCameraController : SceneCamera
{
	string isRetina="false";

    // Use this for initialization
    public void initBK () {
		tkCamera = gameObject.GetComponent<tk2dCamera> ();
		unityCamera = gameObject.GetComponent<Camera> ();

		isRetina = PlayerPrefs.GetString ("IsRetina");
		string curSystem = PlayerPrefs.GetString ("System");
		
		tkCamera.CameraSettings.orthographicPixelsPerMeter = tkCamera.TargetResolution.y / 640;
	}
}
