/*
 * Shows a single hero card while the home camera is in hero-moving mode. init only stores the
 * DHero. Start turns on the home camera's isMoveHero, hides the main UI, instantiates the card
 * prefab under avatorTran and fills it through heroDetailInfo with this screen's camera.
 */
using UnityEngine;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Resource;
using FennoDex.Util;

public class UIHeroGoHomeController : UIController {
	public DHero heroData;
	public Transform avatorTran;
	public GameObject roleRoot;
	public GameObject viewCamera;

	// Use this for initialization
	public override void init(object param) {
		transData=param;	
	}
	
	void Start () {
		initBackground();
		GameObject HomeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
		HomeController homeCtrl = HomeRoot.GetComponent<HomeController>();
		homeCtrl.cameraInst.isMoveHero=true;
		heroData = this.transData as DHero;
		UIMainController.Instance.gameObject.SetActive(false);
		GameObject avator = Instantiate(roleRoot) as GameObject;
		LuaUtil.initGameObject(avator,avatorTran,"avator");
		UIHeroCommonListItemController itemCtrl = avator.GetComponent<UIHeroCommonListItemController>();
		itemCtrl.heroDetailInfo(heroData,viewCamera.transform);
		// The card's "diban" collider is turned off so the card ignores taps.
		itemCtrl.transform.FindChild("diban").GetComponent<BoxCollider>().enabled=false;
	}
}
