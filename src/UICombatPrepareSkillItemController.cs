/*
 * Builds one card in the passive skill list from a DHero. Awake caches the "string" config and
 * hides the five star children. initItem spawns the hero model under avatorAnchor, set to use the
 * camera in viewCameraTrans, and shows quality, level, job and stars from the spec. When the spec
 * has a passive skill, it also shows that skill's icon, its name with the level, and a description
 * formatted from skill and buff numbers that grow with PassiveSkillLv. PassiveSkillId and
 * PassiveSkillLv expose the chosen skill, and viewCameraTrans has to be set before initItem runs.
 */
using System.Collections.Generic;
using System;
using FennoDex;
using FennoDex.Util;
using FennoDex.Event;
using com.model.bean.game.spec;
using FennoDex.Application;
using com.model.thrift.game;
using K0.Native;
using K0;
using UnityEngine;
using LitJson;

public class UICombatPrepareSkillItemController : UIController {
	
	public GameObject rolePrefab;
	
	public UISprite qualities;
	
	public UISprite qualitiesBK;
	
	public UISprite attribute;
	
	public UILabel heroLevel;
	
	public Transform stars;
	
	public UISprite skillIcon;
	
	public UILabel skillName;
	
	public UILabel skillDiscription;
	
	public Transform avatorAnchor;
	
	public UISprite giftIcon;
	
	public UILabel skillCost;
	
	/// <summary>
	/// UICombatPrepareSkillController sets this just before calling initItem.
	/// </summary>
	public Transform viewCameraTrans { get; set;}
	
	private JsonData strData;
	
	private List<DHero> heroList;
	
	/// <summary>
	/// Stays null when the spec has no passive skill.
	/// </summary>
	private string passiveSkillId;
	public string PassiveSkillId{
		get {
			return passiveSkillId;
		}
	}
	
	public int PassiveSkillLv { get; private set; }
	
	void Awake () {
		this.strData = FennoDexApplication.Instance.Config["string"] as JsonData;
		this.heroList = FennoDexApplication.Instance.Variables["HeroList"] as List<DHero>;
		
		// The star children are named "1" to "5". They start hidden, and initItem shows the first
		// heroSpec.Star of them.
		for(int i = 1; i <= 5; i++){
			this.stars.FindChild(i.ToString()).gameObject.SetActive(false);
		}
	}
	
	public void initItem(DHero hero) {
		
		//生成形象
		GameObject role = GameObject.Instantiate(this.rolePrefab) as GameObject;
		LuaUtil.initGameObject(role, this.avatorAnchor, null);
		UIHeroController heroController = role.GetComponent<UIHeroController>();
		heroController.refCameraTrans = this.viewCameraTrans;
		heroController.setData(hero);
		heroController.turnRight();
		heroController.setBaseAnimation("idle", 1.0f);
		
		//设置Info
		bool isFriendHome = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
		
		IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(hero.RefId);
		this.qualities.spriteName = "pinzhik" + heroSpec.Quality;
		this.qualitiesBK.spriteName = "pinzhidi" + heroSpec.Quality;
		this.heroLevel.text = hero.Level.ToString();
		
		// The job sprite is the "sijiao" child of stars.
		UISprite JobType = this.stars.FindChild("sijiao").GetComponent<UISprite>();
		if(heroSpec.Job == 1){
			JobType.spriteName = "zhanshi1";
		}
		else if(heroSpec.Job == 2){
			JobType.spriteName = "fashi1";
		}
		else if(heroSpec.Job == 3){
			JobType.spriteName = "mushi1";
		}
		
		// Awake hid all five stars, so this loop only turns some on; for example, Star 3 shows "1"
		// to "3".
		for(int i = 1; i <= heroSpec.Star; i++){
			this.stars.FindChild(i.ToString()).gameObject.SetActive(true);
		}
		
		if(heroSpec.PassiveSkill.Equals("null") == false)
		{
			passiveSkillId = heroSpec.PassiveSkill;
			PassiveSkillLv = hero.PassiveSkillLv;

			ISkill passiveSkillSpec = FennoDexApplication.getSpecItem<ISkill>(passiveSkillId);
			
			this.skillIcon.spriteName = passiveSkillSpec.Icon;
			
			//设置描述
			// (#,#,#,#,#,#,#,#) 
			// 第1位：当前技能对战力的加成。 
			// 第2位：替代技能描述里的#; 
			// 第3位：替代技能描述里的#; 
			// 第4位：如果有，替代技能描述里的第1个buff#; 
			// 第5位：如果有，替代技能描述里的第1个buff#; 
			// 第6位：如果有，替代技能描述里的第1个buff#; 
			// 第7位：如果有，替代技能描述里的第1个buff#;
			// 第8位：.... 如果有更多的buff， 依然像上面这样类推
			float fightForce = Mathf.Abs(passiveSkillSpec.PowerAffectRate);
			// Values grow linearly from level 1. With AffectValue 10, ValueIncrease 2 and
			// PassiveSkillLv 3, the result is 10 + 2 × 2 = 14.
			float skillValue = passiveSkillSpec.AffectValue + (PassiveSkillLv - 1) * passiveSkillSpec.ValueIncrease;
			float skillPercent = passiveSkillSpec.AffectPercent;
			
			// Positions 0 to 2 hold the skill's own values, and buff i fills positions 4i+3 to
			// 4i+6; for example, buff 2 fills 11 to 14. That gives room for three buffs.
			object[] format = new object[15];
			format[0] = fightForce;
			// Signs are dropped so the text shows magnitudes; -5 is shown as 5.
			format[1] = skillValue < 0? -1 * skillValue : skillValue;
			format[2] = skillPercent < 0? -1 * skillPercent : skillPercent;
			for(int index = 0; index < passiveSkillSpec.BuffList.Length; index++) {
				// A skipped buff leaves its four positions null, and later buffs still use
				// positions based on their own index.
				if(passiveSkillSpec.BuffList[index].Equals("null") || passiveSkillSpec.BuffList[index].Equals(string.Empty)) 
					continue;
				
				IBuff buffSpec = FennoDexApplication.getSpecItem<IBuff>(passiveSkillSpec.BuffList[index]);
				float param1 = buffSpec.Param1 + (PassiveSkillLv - 1) * buffSpec.ParaInc1;
				float param2 = buffSpec.Param2 + (PassiveSkillLv - 1) * buffSpec.ParaInc2;
				float param3 = buffSpec.Param3 + (PassiveSkillLv - 1) * buffSpec.ParaInc3;
				format[index * 4 + 3] = param1 < 0? -1 * param1 : param1;
				format[index * 4 + 4] = param2 < 0? -1 * param2 : param2;
				format[index * 4 + 5] = param3 < 0? -1 * param3 : param3;
				// The duration grows with level in the same way, but its sign is kept.
				format[index * 4 + 6] = buffSpec.Duration + (PassiveSkillLv - 1) * buffSpec.DunrationIncrease;
			}
			// The level is appended to the name, so level 3 shows as "<name> lv3".
			this.skillName.text = JsonUtil.getString(this.strData, "ui.skill.name." + this.passiveSkillId) + " lv" + PassiveSkillLv;
			this.skillDiscription.text = JsonUtil.getString(this.strData, "ui.skill.discription." + passiveSkillId, format);
			// The cost label is hidden only when there is a passive skill; otherwise it is left as
			// it was.
			this.skillCost.gameObject.SetActive(false);
		}
		
		IDungeon giftSpec = FennoDexApplication.getSpecItem<IDungeon>(heroSpec.Gift);
		// The element icon name is "ui-icon-buff-" followed by ElementMain.
		this.giftIcon.spriteName = "ui-icon-buff-" + heroSpec.ElementMain;
	}
}
