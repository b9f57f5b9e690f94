/*
 * Shows the chip-to-hero compose screen for one DChip taken from transData: names, owned and
 * needed chip counts, the price, three star rows and the quality frames, and whether the compose
 * button is usable. Start fills the labels from the hero spec found by the chip's RefId and from
 * the player profile stored in Variables. OnEnable raises firstFrame, and the next Update builds
 * the pictures: two award items from the chip and a 3D model from the spec alone.
 */
using UnityEngine;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Util;
using com.model.bean.game.spec;
using FennoDex.Cache;
using System.Collections.Generic;
using LitJson;

public class UIHeroChipSyntheticController : UIController
{

	public UILabel heroChipName;
	public UILabel heroName;
	public UILabel heroNum;
	public UILabel hasChipNum;
	public UILabel needChipNum;
	public UILabel costMoney;
	public Transform starTrans1;
	public Transform starTrans2;
	public Transform starTrans3;

	public Transform canNotCompase;
	public Transform canCompase;

	public UISprite quality1;
	public UISprite quality2;
	public UISprite diBackground1;
	public UISprite diBackground2;

	public GameObject viewCamera;
	
	public GameObject roleRoot;
	public UIAwardItemController avatorItem1;
	public UIAwardItemController avatorItem2;
	public Transform avatorAnchor3;
	
	public DChip chipData
	{
		get;
		set;
	}
	
	private bool firstFrame;
	private Transform roleRootTrans1;
	private Transform roleRootTrans2;
	private Transform roleRootTrans3;
	
	private GameObject avator1;
	private GameObject avator2;
	private GameObject avator3;
	
	private IHero heroInfo;
	
	// Use this for initialization
	void Start () {
		initBackground ();
		chipData=transData as DChip;
		JsonData str = FennoDexApplication.Instance.Config["string"] as JsonData; 
		
		DPlayerProfile profile = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		
		heroChipName.text = JsonUtil.getString(str,"ui.hero.name."+chipData.RefId);
		heroName.text = JsonUtil.getString(str,"ui.hero.name."+chipData.RefId);
		heroNum.text = chipData.ChipNum.ToString();
		hasChipNum.text = chipData.ChipNum.ToString();


		heroInfo = FennoDexApplication.getSpecItem<IHero>(chipData.RefId);
		needChipNum.text = heroInfo.NeedNum.ToString();
		// Only the first price entry is shown, and only that entry is compared below with the
		// player's first resource.
		costMoney.text = heroInfo.HeroComposePirce[0].ToString();

		//显示星星
		for(int i=1;i<=5;i++){
			if(i<=heroInfo.Star){
				starTrans1.FindChild(i.ToString()).gameObject.SetActive(true);
				starTrans2.FindChild(i.ToString()).gameObject.SetActive(true);
				starTrans3.FindChild(i.ToString()).gameObject.SetActive(true);
			}else{
				starTrans1.FindChild(i.ToString()).gameObject.SetActive(false);
				starTrans2.FindChild(i.ToString()).gameObject.SetActive(false);
				starTrans3.FindChild(i.ToString()).gameObject.SetActive(false);
			}
		}

		//合成按钮
		if(chipData.ChipNum<heroInfo.NeedNum||heroInfo.HeroComposePirce[0]>profile.CurRes[0]){
			canNotCompase.gameObject.SetActive(true);
			canCompase.gameObject.SetActive(false);
		}else{
			canNotCompase.gameObject.SetActive(false);
			canCompase.gameObject.SetActive(true);
		}

		quality1.spriteName = "suipian"+heroInfo.Quality;
		quality2.spriteName = "suipian"+heroInfo.Quality;
		diBackground1.spriteName = "pinzhidi"+heroInfo.Quality;
		diBackground2.spriteName = "pinzhidi"+heroInfo.Quality;
	}

	void Update(){
		if(!firstFrame) return;
		// The three anchors are found by child path once, on the first update in which none has
		// been found yet.
		if(roleRootTrans1==null&&roleRootTrans2==null&&roleRootTrans3==null){
			roleRootTrans1=transform.FindChild("shangdi").FindChild("avatorAnchor");
			roleRootTrans2=transform.FindChild("avatorAnchorLeft");
			roleRootTrans3=transform.FindChild("avatorAnchorRight");
		}
		//移除之前的头像
		if(roleRootTrans1.childCount!=0&&roleRootTrans2.childCount!=0&&roleRootTrans3.childCount!=0){
			GameObject go1 = roleRootTrans1.GetChild(0).gameObject;
			GameObject go2 = roleRootTrans2.GetChild(0).gameObject;
			GameObject go3 = roleRootTrans3.GetChild(0).gameObject;
			DestroyImmediate(go1);
			DestroyImmediate(go2);
			DestroyImmediate(go3);
		}
		if(chipData!=null){
			// Both award items receive the same dictionary, with the chip stored under "itemData".
			Dictionary<string,object> itemDetail = new Dictionary<string, object>();
			itemDetail.Add("itemData",chipData);
			avatorItem1.InitItem(itemDetail);
			avatorItem2.InitItem(itemDetail);
			
			avator3 = Instantiate(roleRoot) as GameObject;
			LuaUtil.initGameObject(avator3,avatorAnchor3,"avator");
			UIHeroController roleController3 = avator3.GetComponent<UIHeroController>();
			roleController3.refCameraTrans=viewCamera.transform;
			// Calling setSpec rather than setData leaves the model's data null, so the avatar is
			// dressed from the spec's default equipment.
			roleController3.setSpec(heroInfo);
			roleController3.setBaseAnimation("idle",1);
			roleController3.turnRight();
			
		}
		// Cleared so this build runs only once until the next OnEnable.
		firstFrame = false;
	}
	
	void OnEnable(){
		firstFrame = true;
	}
}
