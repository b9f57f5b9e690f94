/*
 * Sets up the king scene: it sizes and positions the main and background cameras, hides the main
 * UI and attaches the king UI under the main UI attach point. It also runs the shared FSM every
 * frame. On destroy it removes the king UI and the "isKing" flag. Blur support sends both cameras'
 * output into a render texture and later back to the screen.
 */
using UnityEngine;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Application;
using FennoDex.Network.Http;
using com.model.bean.game.spec;
using System.Collections.Generic;
using LitJson;

public class KingSceneController : SceneController {

	public KingdomCameraController cameraInst;
	public GameObject bkCameraObject;
	public GameObject carriage;
	public Transform anchor;
	public Animator animator;

	/// <summary>
	/// Kept so OnDestroy can remove the king UI object that Start attached.
	/// </summary>
	private GameObject KingUI;

	void Start () {
		// The cameras are initialised first, because the next steps read the camera's target
		// resolution and pixels-per-meter.
		kingCameraInit();

		UIMainController.Instance.gameObject.SetActive (false);
		UIKingSceneController.Instance.init ();
		KingUI = UIKingSceneController.Instance.gameObject;
		LuaUtil.initGameObject (KingUI, UIManager.Instance.uiMainAttach, "UIKing");
		animator.Play ("run2");
	}

	void kingCameraInit(){
		cameraInst.init ();
		bkCameraObject.GetComponent<KingdomCameraController> ().initBK ();

		Vector2 targetResolution = cameraInst.tkCamera.TargetResolution;
		float ppm = cameraInst.tkCamera.CameraSettings.orthographicPixelsPerMeter;
		string retinaState = PlayerPrefs.GetString ("IsRetina");



		//计算当前游戏屏幕的尺寸
		float screenX = targetResolution.x / ppm / 2;
		float screenY = targetResolution.y / ppm / 2;

		cameraTrans.localPosition = new Vector3 (screenX, screenY, 0);
		cameraInst.sceneSize = new Vector3 (37800, 320, 0);
		// Records the starting position after it has been set above.
		cameraInst.origPos = cameraTrans.localPosition;
	}

	protected override void OnDestroy()
	{
		if (KingUI != null)
		{
			DestroyImmediate(KingUI);
		}
		object value = null;
		// "isKing" is set to true when the king combat-prepare UI is opened from this scene, so it
		// is dropped here when the scene goes away.
		bool ret = FennoDexApplication.Instance.Variables.TryGetValue ("isKing",out value);
		if(ret)
			FennoDexApplication.Instance.Variables.Remove ("isKing");
		base.OnDestroy ();
	}

	//处理缩略图逻辑
	public void updateThumbs(Transform item)
	{   
	}


	// Update is called once per frame
	void Update () {
		// Advances the shared FSM once per frame while this scene is active.
		NewbFSM.instance.run ();
	}


	public override void blurScreen(RenderTexture rt)
	{
		// Both cameras must render into the same texture, or the background would stay on screen
		// unblurred.
		cameraObject.GetComponent<Camera> ().targetTexture = rt;
		bkCameraObject.GetComponent<Camera>().targetTexture = rt;
	}

	public override void clearBlur()
	{
		// A null targetTexture makes a Unity camera render to the screen again.
		cameraObject.GetComponent<Camera> ().targetTexture = null;
		bkCameraObject.GetComponent<Camera> ().targetTexture = null;
	}

}
