/*
 * Displays one PvP hero slot from a DHero: its level, quality frame, stars, enhancement level and
 * job icon, plus a freshly instantiated hero model under anchor. setData replaces any earlier
 * model, and destoryHero removes it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/** 之所以没用ConbatItemController ,是因为显示的是PVP对手的信息
 * 目前为止是通过DHero来存储的。 
 */
public class UIPvpPrepareItemController : UIController
{
    public Transform starRoot;
    public UILabel herolv;
    public UILabel qhLv;
    public UISprite quilatyKuang;
    public UISprite quilatySprite;
    public GameObject empty;
    public GameObject have;
    public UnityEngine.Object heroObj;
    public Transform anchor;
    public GameObject kuang;
    public GameObject gou;
    public List<global::com.model.thrift.game.DHero> showList = new List<global::com.model.thrift.game.DHero>();

    public bool isEnemy { get; set; }
    public bool camp { get; set; }
    public global::com.model.thrift.game.DHero heroData { get; set; }
    public UIHeroController heroCtrl { get; set; }
    public UIPvpAdjustController adjustCtrl { get; set; }
    public int heroIndex { get; set; }
  
    public void setData(global::com.model.thrift.game.DHero param, Transform camera)
    {
		heroData = param;
		// A null hero is stored but leaves all labels and the model as they were.
		if(heroData==null){
			return;
		}
		herolv.text = heroData.Level.ToString ();
		var heroSpec = FennoDex.Application.FennoDexApplication.getSpecItem<global::com.model.bean.game.spec.IHero>(heroData.RefId);
		// With no spec found, only the level label is updated.
		if (heroSpec != null) {
			int quilaty = heroSpec.Quality;
			quilatyKuang.spriteName = "pinzhik"+quilaty+"-1";
			// Only the first child is destroyed, so the anchor is expected to hold at most one
			// model.
			if (anchor.childCount != 0) {
				Destroy(anchor.GetChild(0).gameObject);
			}
			var go=Instantiate(heroObj)as GameObject;
			FennoDex.Util.LuaUtil.initGameObject(go,anchor);
			// Stars are the first five children of starRoot: Star 3 turns on children 0 to 2 and
			// turns off 3 and 4.
			for (int i=1; i<=5; i++) {
				if (i <= heroData.Star) {
					starRoot.GetChild(i-1).gameObject.SetActive(true);
				} else {
					starRoot.GetChild(i-1).gameObject.SetActive(false);
				}
			}
			qhLv.text = heroData.QhLevel.ToString();
			// A Job other than 1, 2 or 3 leaves the previous icon in place.
			if (heroSpec.Job==1) {
					quilatySprite.spriteName="zhanshi1";
					}else if (heroSpec.Job==2) {
					quilatySprite.spriteName="fashi1";
					}else if (heroSpec.Job==3) {
					quilatySprite.spriteName="mushi1";
			}
			heroCtrl=go.GetComponent<UIHeroController>();
			heroCtrl.refCameraTrans=camera;
			heroCtrl.setData(heroData);
			heroCtrl.turnRight();
			heroCtrl.setBaseAnimation("idle", 1.0f);
		}
    }

    private void Start()
    {
        this.initBackground();
    }


	public void destoryHero()
	{
		if (anchor.childCount != 0) {
			Destroy(anchor.GetChild(0).gameObject);
		}
	}
}
