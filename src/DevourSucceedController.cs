/*
 * Builds a result screen from two DHero records passed in transData. It spawns an avatar that
 * shows the first record. It fills labels with the second record's level, experience progress and
 * four battle attributes. Each attribute also gets its difference from the first record. All of it
 * happens once, in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.Application;
using FennoDex.UI;

using com.model.thrift.game;
using com.model.bean.game.spec;

public class DevourSucceedController : UIController {
    public DHero heroData {
		get;set;
	}
	public Transform avatorAnchor;
	public GameObject avatorPrefab;
	public GameObject viewCamera;
    public UISlider expBar;
    public UILabel dengji;
    public UILabel expPresent;
    public UILabel liliang;
    public UILabel fangyu;
    public UILabel shengming;
    public UILabel moli;
    public UILabel uliliang;
    public UILabel ufangyu;
    public UILabel ushengming;
    public UILabel umoli;
    private GameObject avatorRole; 
	
	
	
	void Start () {
		initBackground();
        Dictionary<string,object> data = new Dictionary<string,object>();
        // Start requires transData to be a Dictionary<string,object> whose heroData1 and
        // resHeroData1 entries are DHero values, since both are used below without checks.
        data = transData as Dictionary<string,object>;
        
        object d1;
        data.TryGetValue("heroData1", out d1);
        object d2;
        data.TryGetValue("resHeroData1", out d2);
        DHero heroData1 = d1 as DHero;
        DHero heroData2 = d2 as DHero;
        // The experience spec row is looked up using the second hero's level, turned into a
        // string, as the key.
        IHeroExp heroExp = FennoDexApplication.getSpecItem<IHeroExp>(heroData2.Level.ToString());        
		avatorRole = GameObject.Instantiate(this.avatorPrefab) as GameObject;
		LuaUtil.initGameObject(this.avatorRole, this.avatorAnchor, null);
		UIHeroController heroCtrl = avatorRole.GetComponent<UIHeroController>();
		heroCtrl.refCameraTrans = this.viewCamera.transform;
		heroCtrl.setData(heroData1);
		heroCtrl.setBaseAnimation("idle",1);
		heroCtrl.turnRight();
        
        // curExp is measured from the spec's Exp2 value and may be negative; only its magnitude is
        // used below.
        float curExp = heroData2.CurExp - heroExp.Exp2;
        this.dengji.text = heroData2.Level.ToString();
        // Progress is one minus the magnitude over Exp1. For example, CurExp 150, Exp2 200 and
        // Exp1 100 give curExp -50 and a bar value of 1 - 50/100 = 0.5.
        this.expBar.value = 1 - Mathf.Abs(curExp) / heroExp.Exp1;
        // The int cast truncates rather than rounds, so a bar value of 0.999 shows "99%".
        this.expPresent.text = (int)(this.expBar.value * 100) + "%";

        IHero hero =FennoDexApplication.getSpecItem<IHero>(heroData2.RefId);
        List<double> heroBattle = heroData2.BattleBuff;
        float[] float2 = new float[hero.BattleProperty.Length];
        // The sized array is replaced by the returned one; indexes 0 to 3 are read below, so the
        // result needs at least four entries.
        float2 = LuaUtil.getBattleAttribute(heroData2, string.Empty);

        float[] float1 = new float[hero.BattleProperty.Length];
        float1 = LuaUtil.getBattleAttribute(heroData1, string.Empty);

        // Each difference is second hero minus first, in the fixed order liliang, fangyu,
        // shengming, moli.
        float liliangTTT = float2[0] - float1[0];
        float fangyuTTT = float2[1] - float1[1];
        float shengmingTTT = float2[2] - float1[2];
        float moliTTT = float2[3] - float1[3];
        // Displayed totals add the matching BattleBuff entry to the base attribute, so BattleBuff
        // must also hold at least four values.
        this.liliang.text = (float2[0] + heroBattle[0]).ToString();
        this.fangyu.text = (float2[1] + heroBattle[1]).ToString();
        this.shengming.text = (float2[2] + heroBattle[2]).ToString();
        this.moli.text = (float2[3] + heroBattle[3]).ToString();
        // The u labels get only the difference followed by a closing parenthesis.
        this.uliliang.text = liliangTTT.ToString() + ")";
        this.ufangyu.text = fangyuTTT.ToString() + ")";
        this.ushengming.text = shengmingTTT.ToString() + ")";
        this.umoli.text = moliTTT.ToString() + ")";
        
    }
	
}
