/*
 * Shows the result screen for a hero obtained from chips: name, stars, quality frames, level, gift
 * dungeon and element icon, job, four battle stats, both skills, five element values, and the
 * hero's equipment as icons on body-slot anchors. Start reads the DHero from transData and its
 * IHero spec, then fills every label once. The 3D model is built later: OnEnable raises
 * firstFrame, and the next Update replaces any model under avatorRole with a fresh instance of the
 * role prefab driven by heroData. Unity runs Start before the first Update, so heroData is already
 * set when the model is built.
 */
using UnityEngine;
using FennoDex.Application;
using com.model.thrift.game;
using com.model.bean.game.spec;
using FennoDex.Util;
using System.Collections.Generic;
using LitJson;

public class UIHeroChipSuccessController : UIController {
	public UILabel heroName;
	public UILabel liliang;
	public UILabel fangyu;
	public UILabel shengming;
	public UILabel moli;
	public UILabel zhiye;
	public UISprite zhiyeIcon;
	public UILabel kongjian;
	public UILabel levelD;
	public UILabel levelU;
	public UISprite giftIcon;
	public Transform starRoot;
	public UISprite qualityIcon;
	public UISprite diBackground;
	public UISprite skillIcon1;
	public UISprite skillIcon2;
	public UILabel skillName1;
	public UILabel skillName2;
	public UILabel skillLevel1;
	public UILabel skillLevel2;
	public UILabel giftDungeon;
	public Transform elementTrans;
	public GameObject role;
	public Transform avatorRole;
	public Transform cameraView;
	public GameObject equipIcon;
	public Transform headAnchor;
	public Transform shieldAnchor;
	public Transform upperAnchor;
	public Transform weaponAnchor;
	public Transform lowerAnchor;
	
	public DHero heroData
	{
		get;
		set;
	}
	private JsonData str;
	private bool firstFrame;
	private GameObject avator;
	// Use this for initialization
	void Start () {
		initBackground ();
		heroData = transData as DHero;
		IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
		IDungeon dungeonSpec = FennoDexApplication.getSpecItem<IDungeon>(heroSpec.Gift);
		str = FennoDexApplication.Instance.Config["string"] as JsonData; 
		heroName.text = JsonUtil.getString(str,"ui.hero.name."+heroSpec.Id);
		int starNum = heroSpec.Star;
		// starRoot has children named "1" to "5". With Star 3, children 1 to 3 are shown and 4 and
		// 5 are hidden.
		for(int i=1;i<=5;i++){
			if(i<=starNum){
				starRoot.FindChild(i.ToString()).gameObject.SetActive(true);
			}else{
				starRoot.FindChild(i.ToString()).gameObject.SetActive(false);
			}
		}
		qualityIcon.spriteName = "pinzhik"+heroSpec.Quality;
		diBackground.spriteName = "pinzhidi"+heroSpec.Quality;
		levelD.text=heroData.Level.ToString();
		levelU.text=heroData.Level.ToString();

		string giftDungeonId = heroSpec.Gift;
		giftDungeon.text = JsonUtil.getString(str,"ui.dungeon.name."+giftDungeonId) ;
		giftIcon.spriteName = "ui-icon-buff-"+heroSpec.ElementMain;
		zhiye.text = JsonUtil.getString(str,"ui.common.job."+heroSpec.Job);
		if(heroSpec.Job == 1)
			zhiyeIcon.spriteName = "zhanshi1";
		else if(heroSpec.Job == 2)
			zhiyeIcon.spriteName = "fashi1";
		else if(heroSpec.Job == 3)
			zhiyeIcon.spriteName = "mushi1";
		// Each shown stat is the spec's base value plus the hero's buff at the same index. For
		// example, base 120 and buff 15 show 135.
		liliang.text = (heroSpec.BattleProperty[0]+heroData.BattleBuff[0]).ToString();
		fangyu.text = (heroSpec.BattleProperty[1]+heroData.BattleBuff[1]).ToString();
		shengming.text = (heroSpec.BattleProperty[2]+heroData.BattleBuff[2]).ToString();
		moli.text = (heroSpec.BattleProperty[3]+heroData.BattleBuff[3]).ToString();

		ISkill skillSpec1 = FennoDexApplication.getSpecItem<ISkill>(heroSpec.ActiveSkill);
		skillName1.text = JsonUtil.getString(str,"ui.skill.name."+heroSpec.ActiveSkill);
		skillIcon1.spriteName = skillSpec1.Icon;
		skillLevel1.text = heroData.ActiveSkillLv.ToString();
		ISkill skillSpec2 = FennoDexApplication.getSpecItem<ISkill>(heroSpec.PassiveSkill);
		skillName2.text = JsonUtil.getString(str,"ui.skill.name."+heroSpec.PassiveSkill);
		skillIcon2.spriteName = skillSpec2.Icon;
		skillLevel2.text = heroData.PassiveSkillLv.ToString();


		Transform elementRoot = elementTrans;
		List<int> elementBuff = heroData.ElementBuff;
		// Each of the five children named "1" to "5" gets a localized element name in "wenzi" and
		// the value ElementBuff[i-1] in "shuzidi/shuzi", so ElementBuff needs at least five
		// entries.
		for(int i=1;i<=5;i++){
			Transform elementSubTransform =elementRoot.FindChild(i.ToString());
			Transform elementText = elementSubTransform.FindChild("wenzi");
			elementText.gameObject.GetComponent<UILabel>().text = JsonUtil.getString(str,"ui.common.element."+i);
			Transform elementNum = elementSubTransform.FindChild("shuzidi");
			Transform elementNumSub = elementNum.FindChild("shuzi");
			elementNumSub.gameObject.GetComponent<UILabel>().text= elementBuff[i-1].ToString();
		}

		List<DEquip> equipList = heroData.Equip;
		// A null equipment list gives an empty array and no icons.
		GameObject[] actors = new GameObject[equipList!=null ? equipList.Count : 0];
		if(equipList!=null){
			for(int i=0;i<equipList.Count;i++){
				DEquip equipItemData = equipList[i];
				string id = equipItemData.RefId;
				IEquip equipItemSpec = FennoDexApplication.getSpecItem<IEquip>(id);
				// The shield anchor is hidden for two-handed heroes, so a type-2 icon placed there
				// is not shown.
				if(heroSpec.IsBothHands!=0){
					shieldAnchor.gameObject.SetActive(false);
				}else{
					shieldAnchor.gameObject.SetActive(true);
				}
				actors[i] = Instantiate(equipIcon) as GameObject;
				// Types 1 and 3 both go to the weapon anchor. A type outside 1 to 6 is not
				// attached to any anchor.
				switch (equipItemSpec.Type)
				{
				case 1:
					LuaUtil.initGameObject(actors[i],weaponAnchor);
					break;
				case 2:
					LuaUtil.initGameObject(actors[i],shieldAnchor);
					break;
				case 3:
					LuaUtil.initGameObject(actors[i],weaponAnchor);
					break;
				case 4:
					LuaUtil.initGameObject(actors[i],headAnchor);
					break;
				case 5:
					LuaUtil.initGameObject(actors[i],upperAnchor);
					break;
				case 6:
					LuaUtil.initGameObject(actors[i],lowerAnchor);
					break;
				}
				UIEquipIconController equipIconCtrl = (UIEquipIconController) actors[i].GetComponent<UIEquipIconController>();
				equipIconCtrl.setInfo(equipItemData,equipItemSpec);
				equipIconCtrl.heroData = heroData;
				// Turning off the collider stops these icons from reacting to taps on this screen.
				actors[i].GetComponent<BoxCollider>().enabled=false;
				
			}
		}
	}
	void Update(){
		// Runs once per enable, because firstFrame is raised in OnEnable and cleared at the end of
		// this method.
		if(!firstFrame) return;
		//移除之前的角色
		if(avatorRole.childCount!=0){
			// Removes the model placed by an earlier enable before adding a new one.
			// DestroyImmediate removes it at once rather than at the end of the frame.
			GameObject go = avatorRole.GetChild(0).gameObject;
			DestroyImmediate(go);
		}
		if(heroData!=null){
			avator = Instantiate(role) as GameObject;
			LuaUtil.initGameObject(avator,avatorRole,"avator");
			UIHeroController roleController = avator.GetComponent<UIHeroController>();
			roleController.refCameraTrans=cameraView;
			roleController.setData(heroData);
			roleController.setBaseAnimation("idle",1);
			roleController.turnRight();
		}
		firstFrame = false;
	}

	void OnEnable(){
		firstFrame = true;
	}
}
