/*
 * Sets up the Skyland scene and feeds level data to its scrolling thumbnails. Start registers the
 * root as "SkyRoot", builds an index of every sky level keyed by spec Idx, places the camera and
 * sizes the scene from the level count, then creates the UISky overlay and hides the main UI.
 * Scroll items call updateThumbs, which creates or reuses level items and initializes them from
 * the index. updateSkyLevelList patches one entry after an open, and Update forwards taps on
 * objects tagged "level".
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.Action;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Network.Http;
using FennoDex.Network.Http.Request;
using com.model.thrift.game;
using com.model.bean.game.spec;
using com.message.thrift.city;

public class SkylandController : SceneController {

	public WorldCameraController cameraInst;
	public GameObject bkCameraObject;
	public GameObject skyLevelItemPrefab;
	public Transform levelAnchor;
	
	public float levelDistance = 378;
	
	private int skyLevelNum;
	private Dictionary<int, DSkyland> skyLevelList;
	
	// Use this for initialization
	void Start () {
		// Registered first so that level items and the layout controller can find this controller
		// through SkyRoot.
		LuaUtil.setValueWithStringKeyToDictionary(FennoDexApplication.Instance.Variables, "SkyRoot", gameObject);
		UIManager.Instance.curSceneCtrl = this;
		UIMainController.Instance.init();
		
		cameraInst.init();
		bkCameraObject.GetComponent<WorldCameraController>().initBK();
		
		setSkyLevelList();
		
		Vector2 resolution = cameraInst.tkCamera.TargetResolution;
		float orthographicPixelsPerMeter = cameraInst.tkCamera.CameraSettings.orthographicPixelsPerMeter;
		string retina = PlayerPrefs.GetString("IsRetina");
		// Half the target resolution in world units centres the camera; for example, 640 by 1136
		// at 100 pixels per meter places it at (3.2, 5.68).
		float cameraX = resolution.x / orthographicPixelsPerMeter / 2;
		float cameraY = resolution.y / orthographicPixelsPerMeter / 2;
		cameraTrans.localPosition = new Vector3(cameraX, cameraY, 0);
		
		// Scene width grows with the level count, so 12 levels give 12 times 378 = 4536; the
		// height stays fixed at 1136.
		cameraInst.sceneSize = new Vector3(levelDistance * skyLevelNum, 1136, 0);
		cameraInst.origPos = cameraTrans.localPosition;
		
		skyUI = UINode.create("Sky", "UISky", UIManager.Instance.uiMainAttach);
		LuaUtil.initGameObject(skyUI, UIManager.Instance.uiMainAttach, "UISky");
		skyUICtrl = skyUI.GetComponent<UISkyController>();
		skyUICtrl.init(null);
		UIMainController.Instance.gameObject.SetActive(false);
	}
	
	public void updateThumbs(Transform item) {
		// Each scroll item is named by its index and holds four thumbs named 1 to 4, so item 2
		// covers levels 9 to 12, and numbers outside 1..skyLevelNum are skipped.
		int index = int.Parse(item.name);
		for(int i = 1; i <= 4; i++) {
			int skyLevel = index * 4 + i;
			if(skyLevel < 1 || skyLevel > skyLevelNum){
				continue;
			}
			
			Transform thumb = item.FindChild (i.ToString ());
			// A thumb gets its level item only the first time it is seen; later calls reuse child
			// 0.
			if(thumb.childCount == 0) {
				GameObject levelItem = Instantiate(skyLevelItemPrefab) as GameObject;
				LuaUtil.initGameObject(levelItem, thumb, null);
			}
			
			SkyLevelItemController controller = thumb.GetChild (0).GetComponent<SkyLevelItemController>();
			controller.initLevelItem(skyLevelList[skyLevel], cameraTrans);
		}
	}

	// Update is called once per frame
	void Update () {
		NewbFSM.instance.run();
		
		GameObject go;
		if(checkClick(cameraInst.unityCamera, out go)){
			string tag = go.tag;
			if(tag.Equals("level")){
				go.GetComponent<LevelItemController>().onClick();
			}
		}
	}
	
	private void setSkyLevelList(){
		List<DSkyland> skylands = FennoDexApplication.Instance.Variables["SkyLevelList"] as List<DSkyland>;
		skyLevelList = new Dictionary<int, DSkyland>();
		
		foreach(DSkyland skyland in skylands){
			ISkyland levelSpec = FennoDexApplication.getSpecItem<ISkyland>(skyland.RefId);
			// Server entries are added first, keyed by spec Idx; spec levels with no server entry
			// then get a blank DSkyland holding only the RefId, so every spec level appears in the
			// index.
			LuaUtil.setValueWithKeyToDictionary(skyLevelList, levelSpec.Idx, skyland);
		}
		
		Dictionary<string, object>.KeyCollection levelKeys = FennoDexApplication.getSpecKeys<ISkyland>();
		foreach(string key in levelKeys){
			ISkyland levelSpec = FennoDexApplication.getSpecItem<ISkyland>(key);
			if(!skyLevelList.ContainsKey(levelSpec.Idx)){
				DSkyland skyland = new DSkyland();
				skyland.RefId = key;
				skyLevelList.Add(levelSpec.Idx, skyland);
			}
		}
		
		skyLevelNum = skyLevelList.Count;
	}
	
	/// <summary>
	/// Only the index changes here; thumbnails pick up the change on the next updateThumbs or
	/// updateSkyLevel call.
	/// </summary>
	public void updateSkyLevelList(DSkyland levelData){
		ISkyland levelSpec = FennoDexApplication.getSpecItem<ISkyland>(levelData.RefId);
		LuaUtil.setValueWithKeyToDictionary(skyLevelList, levelSpec.Idx, levelData);
	}
	
	public void updateSkyLevel(){
		for(int i = 0; i < levelAnchor.childCount; i++){
			updateThumbs(levelAnchor.GetChild(i));
		}
	}
	
	GameObject skyUI;
	UISkyController skyUICtrl;
	
	protected void OnDestroy() {
		if(skyUI != null){
			DestroyImmediate(skyUI);
		}
		base.OnDestroy();
	}
	
	/// <summary>
	/// Blur renders both the scene camera and the background camera into the given texture;
	/// clearBlur sets both back to null so they render to the screen again.
	/// </summary>
	public override void blurScreen(RenderTexture rt){
		cameraObject.GetComponent<Camera>().targetTexture = rt;
		bkCameraObject.GetComponent<Camera>().targetTexture = rt;
	}
	
	public override void clearBlur(){
		cameraObject.GetComponent<Camera>().targetTexture = null;
		bkCameraObject.GetComponent<Camera>().targetTexture = null;
	}
}
