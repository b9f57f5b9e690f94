/*
 * Runs the PVP arena scene, reading shared data from FennoDexApplication.Instance.Variables under
 * the keys "selfArena", "RandEnemyList" and "HeroBagList". Start sets up the cameras, hides the
 * main UI and shows the player's own lineup through heroCtrl. PvpLayoutController then calls
 * updateThumbs for each scroll row, and that fills up to four platform slots with enemy arena
 * entries. Update sends clicks on objects tagged "pvp" from either camera to
 * PvpRoleItemController.onClick. blurScreen and clearBlur switch both cameras between a render
 * texture and the screen.
 */
using System;
using FennoDex.Util;
using FennoDex.Cache;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Scene;
using FennoDex.Application;
using FennoDex.Controller;
using LitJson;
using System.Collections.Generic;
using com.model.thrift.game;
using com.model.bean.game.spec;
using UnityEngine;

public class PvpController : SceneController {
    
	public PvpCameraController cameraInst;
	public SceneCamera sc;
	public GameObject bkCameraObject;
	public GameObject pvpPlatform1Prefab;
	public GameObject pvpPlatform2Prefab;
	public Transform[] itemArray = new Transform[3];
	public Transform anchor;
	public PvpRoleItemController heroCtrl;
	private GameObject PvpUI;
	
    void Start () {
		// Cameras are set up first, before the lineup is shown with sc.transform as its view
		// camera.
		pvpCameraInit(); 
		
		// Kept so OnDestroy can destroy the PVP UI together with this scene.
		PvpUI = UIPvpController.Instance.gameObject;
		
		object isHave;
		List<DArena> back=null;
		
		bool hasList=FennoDexApplication.Instance.Variables.TryGetValue("RandEnemyList",out isHave);
		if (hasList) {
			back = FennoDexApplication.Instance.Variables["RandEnemyList"] as List<DArena>;
		}
		
		DArena arena=FennoDexApplication.Instance.Variables["selfArena"] as DArena;
		
		// Each hero in the own lineup is looked up in the bag list by Id_I. The
		// "ui.Pvp.heroNotInHouse" dialog pops for each hero that getValueWithIdFromList returns,
		// so it can appear several times.
		foreach (var item in arena.HeroList) {
			List<DHero> hero = FennoDexApplication.Instance.Variables["HeroBagList"] as List<DHero>;
			DHero bagHero = LuaUtil.getValueWithIdFromList(hero, "Id_I", item.Id_I) as DHero;
			if (bagHero!=null)
			{
				UIManager.Instance.popErrorDlg("ui.Pvp.heroNotInHouse");
			}
			
		}
		
		// enemy=false takes the own-lineup branch of setData, which keeps the current avatar when
		// its hero is unchanged.
		heroCtrl.setData (arena, sc.transform, false);
		UIMainController.Instance.gameObject.SetActive(false);
		
        }
		
		//刷新上阵武将
		public void updateRole()
		{
			// Reads selfArena again, so a lineup changed elsewhere is redrawn with the same
			// own-lineup path as Start.
			DArena arena=FennoDexApplication.Instance.Variables["selfArena"] as DArena;
			heroCtrl.setData (arena, sc.transform, false);
		}
		
		//初始化背景
		void pvpCameraInit()
		{
			cameraInst.init();
			bkCameraObject.GetComponent<PvpCameraController>().initBK();
			
			Vector2 resolution = cameraInst.tkCamera.TargetResolution;
			float ppu = cameraInst.tkCamera.CameraSettings.orthographicPixelsPerMeter;
			string isIphone4=PlayerPrefs.GetString("IsRetina");
			
			// Half the target resolution in world units. For example, 960x640 at 100 pixels per
			// meter gives 4.8 and 3.2, so the camera sits at (4.8, 6.4, 0); y uses the full
			// height.
			float cameraX = resolution.x / ppu / 2f;
			float cameraY = resolution.y / ppu / 2f;
			List<DArena> back = FennoDexApplication.Instance.Variables["RandEnemyList"] as List<DArena>;
			cameraTrans.localPosition = new Vector3(cameraX, cameraY*2f, 0f);
			
			// Four or more enemy entries switch the camera to its isOneItem mode.
			if(back.Count>=4)
			{
				cameraInst.isOneItem=true;
			}else {
				cameraInst.isOneItem=false;
			}
			
			// Scene height grows by 160 per enemy plus one extra row. For example, 7 enemies give
			// 1280.
			cameraInst.sceneSize=new Vector3(37800,160f*(back.Count+1),0);
			cameraInst.origPos = cameraTrans.localPosition;
			
			sc.init();
		}
		
     protected void OnDestroy()
    {
        if (PvpUI != null)
        {
            // DestroyImmediate removes the UI at once, before base.OnDestroy runs.
            GameObject.DestroyImmediate(PvpUI);
        }
        base.OnDestroy();
    }
	
	public void updateThumbs(Transform item) {
		
        // The row object's name is its row number. int.Parse throws FormatException if the name is
        // not numeric.
        int index = int.Parse(item.name);
        
		object isHave;
		List<DArena> back=null;
		
		bool hasList=FennoDexApplication.Instance.Variables.TryGetValue("RandEnemyList",out isHave);
		if (hasList) {
			back = FennoDexApplication.Instance.Variables["RandEnemyList"] as List<DArena>;
		}
		
        for (int i = 1; i <= 4; i++) {
            // Each row covers four entries, with 1-based positions index*4+1 to index*4+4. For
            // example, row "2" maps slots 1–4 to back[8]..back[11].
            int arenaIndex = index * 4 + i;
            // Slots past the end of the list, or whose entry has no heroes, lose their platform.
            // This also guarantees that setData's HeroList[0] exists on the else path.
            if (arenaIndex <= 0 || arenaIndex > back.Count || back[arenaIndex-1].HeroList.Count==0) {
                Transform t = item.FindChild(i.ToString());
                if (t != null && t.childCount>0) {
                    Transform ti = t.GetChild(0);
                    if (ti != null) {
                        GameObject.Destroy(ti.gameObject);
                    }
                }
            }
            else {
				
                Transform t = item.FindChild(i.ToString());
                // A platform is created only for an empty slot, so rows that scroll back into view
                // reuse their existing platform.
                if (t.childCount == 0) {
                    GameObject instance = null;
					
                    
                        instance = GameObject.Instantiate(pvpPlatform1Prefab)as GameObject;
                    
                    LuaUtil.initGameObject(instance, t, null);
                }
            // Ranks 1 to 3 show the sprite badge, flag and ji object and hide the numeric rank.
            // Rank 0 and ranks above 3 show the number instead.
            if(back[arenaIndex-1].Ranking_K<=3&&back[arenaIndex-1].Ranking_K!=0){
               
                PvpRoleItemController itemCtrl = t.GetChild(0).gameObject.GetComponent<PvpRoleItemController>();
                itemCtrl.rankS.gameObject.SetActive(true);
                itemCtrl.flag.gameObject.SetActive(true);
				itemCtrl.ji.SetActive (true);
				itemCtrl.rank.gameObject.SetActive(false);
				itemCtrl.rankObj.gameObject.SetActive(false);
                // enemy=true makes setData rebuild the avatar and set the name and rank text, with
                // the background camera as reference.
                itemCtrl.setData (back[arenaIndex-1], bkCameraObject.transform, true);
                
            }else {
                PvpRoleItemController itemCtrl = t.GetChild(0).gameObject.GetComponent<PvpRoleItemController>();
                itemCtrl.rankS.gameObject.SetActive(false);
                itemCtrl.flag.gameObject.SetActive(false);
				itemCtrl.ji.SetActive (false);
                itemCtrl.rank.gameObject.SetActive(true);
                itemCtrl.rankObj.gameObject.SetActive(true);
                itemCtrl.setData (back[arenaIndex-1], bkCameraObject.transform, true);
            }
            }
        }
	}
	
	
    void Update () {
        // The newbie state machine is advanced every frame before clicks are checked.
        NewbFSM.instance.run();
		GameObject obj;
	
        // Both the scene camera and the PVP camera are tested, so platforms seen through either
        // one react. Only objects tagged "pvp" are forwarded.
        if (this.checkClick(sc.unityCamera,out obj))
        {
            string tag=obj.tag;
            if (tag.Equals("pvp"))
            {
            obj.GetComponent<PvpRoleItemController>().onClick();
            }
            
        }
        if (this.checkClick(cameraInst.unityCamera,out obj))
        {
            string tag=obj.tag;
            if (tag.Equals("pvp"))
            {
            obj.GetComponent<PvpRoleItemController>().onClick();
            }
        }
    }
	
	public override void blurScreen(RenderTexture rt) {
        // Sends both the main and the background camera into the same render texture. clearBlur
        // sets them back to null so they draw to the screen again.
        cameraObject.GetComponent<Camera>().targetTexture = rt;
		bkCameraObject.GetComponent<Camera>().targetTexture = rt;
    }

    public override void clearBlur() {
        cameraObject.GetComponent<Camera>().targetTexture = null;
		bkCameraObject.GetComponent<Camera>().targetTexture = null;
    }

}
