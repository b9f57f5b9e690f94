/*
 * Builds and runs the world map for the current dungeon layer. Start finds the dungeon record and
 * loads its background bundle. It then fills the level list, sets up the camera and places the
 * king, in that order, because the camera and king read the level count and unlocked index that
 * the list step computes. Update forwards clicks on objects tagged level and walks the king toward
 * kingNextPos. resetLevel and switchDifficulty redo parts of that setup later.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using FennoDex.Application;
using FennoDex.Controller;
using FennoDex.Cache;
using FennoDex.Resource;
using FennoDex.UI;
using FennoDex.Util;
using FennoDex.Event;
using com.model.thrift.game;
using com.model.bean.game.spec;

public class WorldController : SceneController
{   
	/// <summary>
	/// When false, the next initCamera skips centring on the unlocked level and then sets this back
	/// to true, so the skip lasts one setup.
	/// </summary>
	public static bool needMoveCamera = true;
        
    public WorldCameraController cameraInst;
    public GameObject bkCameraObject;
    public GameObject levelItemPrefab;
    public Transform levelAnchor;
    
    public GameObject kingPrefab;
    public GameObject shadowPrefab;
    public Transform kingAnchor;
    
    private Dictionary<int, Dictionary<int, DLevel>> levelList;
    private int curLayerLevelNum;
    private int curUnlockedLevelIdx;
    private string nextUnlockedLevel;
    
    private Transform kingTrans;
    private UIKingdomController kingCtrl;
	public float kingMoveSpeed = 150f;
	public Vector3 kingPosOffset = new Vector3(-250f, 10f, 0f);
	/// <summary>
	/// Walk target for the king; Vector3.zero means no walk is pending.
	/// </summary>
	private Vector3 kingNextPos = Vector3.zero;

	public int curLayer { get; set; }
	public int curDifficulty { get; set; }
    
    private GameObject worldUI;
    public UIWorldController uiWorldController { get; set; }
    private DDungeon dungeonData;
    private IDungeon dungeonInfo;

    void Start ()
    {
        UIManager.Instance.curSceneCtrl = this;
        UIMainController.Instance.init();
        UIMainController.Instance.gameObject.SetActive(false);
        
        worldUI = UINode.create("World", "UIWorld", UIManager.Instance.uiMainAttach);
        LuaUtil.initGameObject(worldUI, UIManager.Instance.uiMainAttach, "UIWorld");
        uiWorldController = worldUI.GetComponent<UIWorldController>();
        uiWorldController.worldCtrl = this;
        
        IList dungeonList = FennoDexApplication.Instance.Variables["DungeonList"] as IList;
        string curDungeonId = (string)FennoDexApplication.Instance.Variables["CurDungeonId"];
        // The dungeon is the DungeonList entry whose Id_I matches CurDungeonId. Its spec supplies
        // the layer and the background bundle name.
        dungeonData = LuaUtil.getValueWithIdFromList(dungeonList, "Id_I", curDungeonId) as DDungeon;
        
        //  init current layer bk
        dungeonInfo = FennoDexApplication.getSpecItem<IDungeon>(dungeonData.RefId);
        curLayer = dungeonInfo.Layer;
        string bundleName = "WorldBK-" + dungeonInfo.Attribute.ToString();
        UnityEngine.Object bkObj = ResourceManager.Instance.loadFromBundle(bundleName, bundleName + ".prefab");
        GameObject bkInst = (GameObject)Instantiate(bkObj);
        LuaUtil.initGameObject(bkInst, transform, "background");
        ScrollBackgroundController[] scrollBkList = bkInst.GetComponentsInChildren<ScrollBackgroundController>();
        foreach(ScrollBackgroundController bkCtrl in scrollBkList)
        {
            bkCtrl.camera = cameraObject;
            bkCtrl.cameraTrans = cameraTrans;
        }
        //  play background music
        AudioManager.instance.playMusic("backGroundMusic", 1f);

        initCurLayerLevelList();
        uiWorldController.levelNum = curLayerLevelNum;
        initCamera();
        initKing();
    }
	
	private void Update()
	{
        NewbFSM.instance.run();

        GameObject clickedObj;
        if(checkClick(cameraInst.unityCamera, out clickedObj) == true)
        {
            string tag = clickedObj.tag;
            if(tag.Equals("level") == true)
            {
                clickedObj.GetComponent<WorldLevelItemController>().onClick();
            }
        }


		if(kingNextPos == Vector3.zero)
		{
           return;
		}
		
		kingCtrl.setBaseAnimation("walk", 1f);
		// Moves the king right by kingMoveSpeed units per second, which is 3 units in a 0.02 s
		// frame at 150. Once x reaches the target, the king snaps onto it, goes idle and the
		// target is cleared.
		kingTrans.Translate(Time.deltaTime * kingMoveSpeed, 0f, 0f);
		if(kingTrans.position.x >= kingNextPos.x)
		{
			kingCtrl.setBaseAnimation("idle", 1f);
			kingTrans.position = kingNextPos;
			kingNextPos = Vector3.zero;
		}
	}
	
	public void initCurLayerLevelList()
	{
		curUnlockedLevelIdx = 0;
		curDifficulty = dungeonData.ChallenageState + 1;   //  difficulty state starts at 0
		levelList = new Dictionary<int, Dictionary<int, DLevel>>();
		levelList.Add(1, 	new Dictionary<int, DLevel>());
		levelList.Add(2, 	new Dictionary<int, DLevel>());
		levelList.Add(3, 	new Dictionary<int, DLevel>());
		
		// Each spec level on the current layer first gets a placeholder DLevel holding only RefId,
		// so levels the server has not listed still appear.
		Dictionary<string, object>.KeyCollection specKeys = FennoDexApplication.getSpecKeys<ILevel>();
		IList worldLevelList = FennoDexApplication.Instance.Variables["WorldLevelList"] as IList;
		foreach(string specKey in specKeys)
		{
			ILevel specInfo = FennoDexApplication.getSpecItem<ILevel>(specKey);
			if(specInfo.Layer == curLayer)
			{
				DLevel levelData = new DLevel();
				levelData.RefId = specInfo.Id;
				// The spec Difficulty must be 1, 2 or 3, the only keys created above. Idx must be
				// unique within a difficulty, since Add throws on a duplicate key.
				levelList[specInfo.Difficulty].Add(specInfo.Idx, levelData);
			}
		}
		foreach(DLevel levelData in worldLevelList)
		{
			ILevel specInfo = FennoDexApplication.getSpecItem<ILevel>(levelData.RefId);
			if(specInfo.Layer == curLayer)
			{
				// Server entries replace the placeholders. curUnlockedLevelIdx becomes the highest
				// Idx listed for the current difficulty, so entries at Idx 1, 2 and 4 give 4.
				levelList[specInfo.Difficulty][specInfo.Idx] = levelData;
				if(specInfo.Difficulty == curDifficulty && specInfo.Idx > curUnlockedLevelIdx)
				{
					curUnlockedLevelIdx = specInfo.Idx;
				}
			}
		}
		
		// The level count comes from difficulty 1 alone, so every difficulty is expected to hold
		// the same number of levels.
		curLayerLevelNum = levelList[1].Count;
        foreach (int idx in levelList[curDifficulty].Keys)
        {
            DLevel levelData = levelList[curDifficulty][idx];
            Transform itemPos = levelAnchor.FindChild(idx.ToString());
            WorldLevelItemController itemInst = null;
            if (itemPos.childCount > 0)
            {
                itemInst = itemPos.GetChild(0).GetComponent<WorldLevelItemController>();
            }
            else
            {
                GameObject itemObj = (GameObject)UnityEngine.Object.Instantiate(levelItemPrefab);
                LuaUtil.initGameObject(itemObj, itemPos, levelData.RefId);
                itemInst = itemObj.GetComponent<WorldLevelItemController>();
            }
            itemInst.initLevelItem(levelData, cameraTrans);
        }
	}
	
	private void initCamera()
	{
		cameraInst.init();
		bkCameraObject.GetComponent<WorldCameraController>().initBK();
		tk2dCamera tkCam = cameraInst.tkCamera;
		Vector2 resolution = tkCam.TargetResolution;
		// Pixels per meter is the target height over 640. For 1136×640 that is 1, and the camera
		// goes to (568, 320), half the view in each axis.
		float targetPPM = resolution.y / 640f;
        tkCam.CameraSettings.orthographicPixelsPerMeter = targetPPM;
		
		float x = resolution.x / targetPPM / 2f;
		float y = resolution.y / targetPPM / 2f;
		cameraTrans.localPosition = new Vector3(x, y, 0f);
		
		// Scene width is the last level's x plus 200, clamped to 1140–100000. A last level at x
		// 3000 gives 3200; a missing anchor returns −200, which gives 0 and so 1140.
		float maxX = Mathf.Clamp(getPosByLevelIdx(curLayerLevelNum) + 200f, 1140f, 100000f);
		cameraInst.sceneSize =  new Vector3(maxX, 1136f, 0f);
		cameraInst.origPos = cameraTrans.localPosition;	
		if(needMoveCamera == true)
		{
			// The unlocked index is held two levels from either end: with 10 levels, index 0
			// becomes 2 and index 9 becomes 8.
			int idx = Mathf.Clamp(curUnlockedLevelIdx, 2, curLayerLevelNum - 2);
			cameraTrans.position = new Vector3(getPosByLevelIdx(idx), cameraTrans.position.y, cameraTrans.position.z);
		}
		needMoveCamera = true;
	}
	
	private void initKing()
	{
		DKingdom playerDKingdom = FennoDexApplication.Instance.Variables["DKingdom"] as DKingdom;
		GameObject kingObj = (GameObject)Instantiate(kingPrefab);
        LuaUtil.initGameObject(kingObj, kingAnchor, null);
		GameObject shadow = (GameObject)Instantiate(shadowPrefab);
        LuaUtil.initGameObject(shadow, kingObj.transform, null);
		shadow.transform.localScale = Vector3.one * 2f;
		kingTrans = kingObj.transform;
		kingCtrl = kingObj.GetComponent<UIKingdomController>();
		kingCtrl.setData(playerDKingdom);
		kingCtrl.refCameraTrans = cameraTrans;
        kingCtrl.turnRight();
        kingCtrl.setBaseAnimation("idle", 1f);
		
		Vector3 pos = kingTrans.position;
		pos.x = getPosByLevelIdx(curUnlockedLevelIdx);
		// The king stands kingPosOffset from the unlocked level's anchor, so a level at x 900 with
		// offset −250 puts him at x 650.
		kingTrans.position = pos + kingPosOffset;
		kingTrans.localScale = new Vector3(0.85f, 0.85f, 1f);
		
		// NextUnlockedLevel is removed on read, so the walk plays once. The king starts at the
		// previous level and, if the new level is on this layer, Update walks him to it; otherwise
		// the king object is destroyed.
		if(FennoDexApplication.Instance.Variables.ContainsKey("NextUnlockedLevel") == true)
		{
			nextUnlockedLevel = (string)FennoDexApplication.Instance.Variables["NextUnlockedLevel"];
			FennoDexApplication.Instance.Variables.Remove("NextUnlockedLevel");
			ILevel nextUnlockedSpec = FennoDexApplication.getSpecItem<ILevel>(nextUnlockedLevel);
			Vector3 nextPos = kingTrans.position;
			nextPos.x = getPosByLevelIdx(nextUnlockedSpec.Idx - 1) + kingPosOffset.x;
			kingTrans.position = nextPos;
			if(nextUnlockedSpec.Layer == curLayer)
			{
				nextPos.x = getPosByLevelIdx(nextUnlockedSpec.Idx) + kingPosOffset.x;
				kingNextPos = nextPos;
			}
			else
			{
				// After this, kingTrans compares equal to null under Unity's destroyed-object
				// rules. resetLevel and switchDifficulty check for that before moving the king.
				Destroy(kingTrans.gameObject);
			}
		}
	}
	
	private float getPosByLevelIdx(int idx)
	{
		Transform pos = levelAnchor.FindChild(idx.ToString());
		if(pos != null)
		{
			return pos.position.x;
		}
		// Returned for any index with no anchor child of that name.
		return -200f;
	}
	
	public void resetLevel()
	{
		initCurLayerLevelList();
		initCamera();
		if(kingTrans == null)
			return;
		kingCtrl.setBaseAnimation("idle", 1f);
		Vector3 pos = kingTrans.position;
		pos.x = getPosByLevelIdx(curUnlockedLevelIdx);
		kingTrans.position = pos + kingPosOffset;
	}
	
	public void switchDifficulty(int difficulty)
	{
		if(difficulty > 3 || difficulty < 1 || curDifficulty == difficulty)
			return;
		curDifficulty = difficulty;
		curUnlockedLevelIdx = 0;
		foreach(int idx in levelList[curDifficulty].Keys)
		{
			DLevel levelData = levelList[curDifficulty][idx];
			// Each anchor must already hold an item from initCurLayerLevelList, because
			// GetChild(0) is read without creating one.
			WorldLevelItemController itemInst = levelAnchor.FindChild(idx.ToString()).GetChild(0).GetComponent<WorldLevelItemController>();
			itemInst.initLevelItem(levelData, cameraTrans);
			// Here the unlocked index is the highest Idx whose LockState is 1, while the list
			// build counts any level the server listed.
			if(levelData.LockState == 1 && idx > curUnlockedLevelIdx)
				curUnlockedLevelIdx = idx;
		}
		
		if(kingTrans == null)
			return;
		Vector3 pos = kingTrans.position;
		pos.x = getPosByLevelIdx(curUnlockedLevelIdx) + kingPosOffset.x;
		kingTrans.position = pos;
		kingNextPos = Vector3.zero;
		kingCtrl.setBaseAnimation("idle", 1f);
	}
	
	protected void OnDestroy()
	{
        if(worldUI != null)
        {
            DestroyImmediate(worldUI);
        }
		base.OnDestroy();
	}

	public override void blurScreen(RenderTexture rt)
	{
		// Both the level camera and the background camera render into rt; the null in clearBlur
		// sends rendering back to the screen.
		cameraObject.GetComponent<Camera>().targetTexture = rt;
		bkCameraObject.GetComponent<Camera>().targetTexture = rt;
	}
	
	public override void clearBlur()
	{
		cameraObject.GetComponent<Camera>().targetTexture = null;
		bkCameraObject.GetComponent<Camera>().targetTexture = null;
	}
}
