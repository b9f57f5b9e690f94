/*
 * Represents one team slot on the prepare screen. UICombatPrepareController creates it, sets index
 * and uiRoot, and then calls setHero or clearHero on every refresh. setHero resolves the hero's
 * spec from RefId and swaps the empty view for the info view. It then rebuilds the 3D model under
 * anchor, facing the root's viewCamera, and fills in job, element, enhancement level, level, four
 * battle attributes, quality sprites, stars, and the active skill icon, tip and bubble cost. The
 * root reads heroData and heroSpec back to count jobs and choose the passive skill, which is why
 * clearHero nulls both.
 */
using System;
using FennoDex;
using FennoDex.Util;
using FennoDex.Event;
using com.model.bean.game.spec;
using FennoDex.Application;
using com.model.thrift.game;
using K0.Native;
using K0;
public class UICombatPrepareItemController : UIController
{	
	/// <summary>
	/// The slot position. It matches the string key this slot uses in "team".
	/// </summary>
	public int index{ get; set; }
	/// <summary>
	/// Must be set before setHero, which reads viewCamera and battleType from it.
	/// </summary>
	public UICombatPrepareController uiRoot{ get; set; }
	
	public UnityEngine.GameObject empty;
	
	public UnityEngine.GameObject info;
	
	public UnityEngine.Transform anchor;
	
	public UnityEngine.Object roleRoot;
	
	public UISprite zhiye;
	
	public UISprite shuxing;
	
	public UILabel dengji;
	
	public UILabel liliang;
	
	public UILabel fangyu;
	
	public UILabel shengming;
	
	public UILabel moli;
	
	public UISprite pinzhi;
	
	public UISprite qualityBackground1;
	
	public UISprite qualityBackground2;
	
	public UnityEngine.Transform starRoot;

    public UISprite xiaoXing;

    public UISprite activeSkillIcon;

    public UILabel skillBubbleNum;

    public UnityEngine.GameObject tipAnchor;
	
	public UILabel qhLevel;
	
	/// <summary>
	/// The model instantiated by setHero. It is destroyed before being replaced and when the slot
	/// is cleared, so at most one model sits under anchor.
	/// </summary>
	private UnityEngine.GameObject avator;

	public DHero heroData { get; private set;}
	public IHero heroSpec { get; private set; }
	
	public void setHero(DHero heroData)
	{
		// A null hero leaves the slot exactly as it was. The root calls clearHero itself when a
		// slot should be empty.
		if(heroData == null) {
			return;
		}
		this.heroData = heroData;
		this.heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
		
		this.empty.SetActive(false);
		this.info.SetActive(true);
		
		// DestroyImmediate removes the old model at once, before a new one with the same name
		// "avator" is added under the same anchor.
		if(this.avator != null){
			UnityEngine.GameObject.DestroyImmediate(this.avator);
		}
		
		this.avator = UnityEngine.GameObject.Instantiate(this.roleRoot) as UnityEngine.GameObject;
		LuaUtil.initGameObject(this.avator, this.anchor, "avator");
		
		UIHeroController heroCtrl = this.avator.GetComponent<UIHeroController>();
		heroCtrl.refCameraTrans = this.uiRoot.viewCamera.transform;
		heroCtrl.setData(heroData);
        // The hero bar is shown only in world battles.
        if (uiRoot.battleType == BattleType.BT_PVE_WORLD)
        {
            heroCtrl.initHeroBar(true);
        }
		heroCtrl.setBaseAnimation("idle", 1.0f);
		heroCtrl.turnRight();
		
		// Jobs 1, 2 and 3 have sprites. Any other job value leaves whatever sprite the slot showed
		// before.
		if(this.heroSpec.Job == 1){
			this.zhiye.spriteName = "zhanshi1";
		}
		else if(this.heroSpec.Job == 2){
			this.zhiye.spriteName = "fashi1";
		}
		else if(this.heroSpec.Job == 3){
			this.zhiye.spriteName = "mushi1";
		}
		
		IDungeon giftSpec = FennoDexApplication.getSpecItem<IDungeon>(this.heroSpec.Gift);
		this.shuxing.spriteName = "ui-icon-buff-" + this.heroSpec.ElementMain;
		
		// An enhancement level of 0 hides the label; otherwise the label shows "+" and the level,
		// for example "+3".
		if(this.heroData.QhLevel == 0) {
			this.qhLevel.gameObject.SetActive(false);
		}
		else {
			this.qhLevel.gameObject.SetActive(true);
			this.qhLevel.text = "+" + this.heroData.QhLevel;
		}
		
		this.dengji.text = this.heroData.Level.ToString();
		float[] times = new float[this.heroSpec.BattleProperty.Length];
		// getBattleAttribute must return at least four values. The int casts truncate them, so
		// 12.9 is shown as 12.
		times = LuaUtil.getBattleAttribute(this.heroData, string.Empty);
		this.liliang.text = ((int)times[0]).ToString();
		this.fangyu.text = ((int)times[1]).ToString();
		this.shengming.text = ((int)times[2]).ToString();
		this.moli.text = ((int)times[3]).ToString();
        // Sprite names are built from the quality number; for example, quality 2 gives "pinzhi2",
        // "pinzhik2" and "pinzhidi2". The second background is "di32" in every branch.
        int quality = this.heroSpec.Quality;
        if (quality == 1)
        {
            this.xiaoXing.spriteName = "pinzhi" + quality.ToString();
            this.pinzhi.spriteName = "pinzhik" + quality.ToString();
            this.qualityBackground1.spriteName = "pinzhidi" + quality.ToString();
            this.qualityBackground2.spriteName = "di32";
        }
        else if (quality == 2)
        {
            this.xiaoXing.spriteName = "pinzhi" + quality.ToString();
            this.pinzhi.spriteName = "pinzhik" + quality.ToString();
            this.qualityBackground1.spriteName = "pinzhidi" + quality.ToString();
            this.qualityBackground2.spriteName = "di32";
        }
        else
        {
            this.xiaoXing.spriteName = "pinzhi" + quality.ToString();
            this.pinzhi.spriteName = "pinzhik" + quality.ToString();
            this.qualityBackground1.spriteName = "pinzhidi" + quality.ToString();
            this.qualityBackground2.spriteName = "di32";
        }
		
		// starRoot must contain children "xing-1" to "xing-5". The first Star of them are shown
		// and the rest hidden; for example, Star 3 shows 1 to 3 and hides 4 and 5.
		for(int i = 1; i <= 5; i++){
			if(i <= this.heroData.Star){
				this.starRoot.FindChild("xing-" + i).gameObject.SetActive(true);
			}
			else{
				this.starRoot.FindChild("xing-" + i).gameObject.SetActive(false);
			}
		}

        ISkill activeSkillSpec = FennoDexApplication.getSpecItem<ISkill>(this.heroSpec.ActiveSkill);

        this.activeSkillIcon.spriteName = activeSkillSpec.Icon;

        // The tip id joins the skill id and the active skill level with "X"; skill "s1" at level 2
        // gives "s1X2".
        string tipId = activeSkillSpec.Id + "X" + this.heroData.ActiveSkillLv;
        UITipsController.attachTip(this.tipAnchor, tipId, TipOrientation.TO_RT);

        this.skillBubbleNum.text = activeSkillSpec.ExpendBubble.ToString();
	}
	
	/// <summary>
	/// Nulling heroData and heroSpec makes the root skip this slot when counting jobs and choosing
	/// the passive skill. avator is not reset, but a destroyed Unity object compares equal to null,
	/// so later checks skip it.
	/// </summary>
	public void clearHero()
	{
		this.empty.SetActive(true);
		this.info.SetActive(false);
		
		this.heroData = null;
		this.heroSpec = null;
		if(this.avator != null){
			UnityEngine.GameObject.DestroyImmediate(this.avator);
		}
	}
}
