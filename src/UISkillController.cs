/*
 * Shows one skill slot of a hero. setData stores the skill spec, hero data, slot index num and the
 * owning UIHeroInfoController, clears the upgrade flag and calls initSkill. initSkill picks the
 * level and skill id by spec.IsActive, prices the upgrade through LuaUtil.skillUpNeedGold and
 * attaches a tooltip. It then chooses the upgrade or limit flag from lock state, friend-home, hero
 * level and skill points. Setting isSkillUpgrade before a later initSkill plays the upgrade effect
 * once.
 */
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Controller;
using FennoDex.UI;
using FennoDex.Util;
using LitJson;
using UnityEngine;
using FennoDex.Network.Http;

public class UISkillController :UIController 
{
	public UISprite skillIcon;	
	public UILabel skillLevel;
	public UILabel bigSkillLevel;
	public UILabel skillName;
	public UILabel  goldL;
	public UILabel content;
	public GameObject skillUpgradeFlag;
	public GameObject skillLvLimitFlag;
	public GameObject skillUpEffect;
	public GameObject juexing;
	public GameObject animi;
	public GameObject unlock;
	public UIButton button;
	// 图标的绑定对象
	public GameObject tipObject;

	// 数据块
	private ISkill spec;

	public DHero heroData;
	// 技能开启位置
	private int num;

	public string skillId
	{
		get;
		set;
	}

	public bool isSkillUpgrade
	{
		get;
		set;
	}

	public UIHeroInfoController heroInfoCtrl
	{
		get;
		set;
	}

	public long gold
	{
		get;
		set;
	}

	public enum SkillState
	{
		SS_CanUpgrade,
		SS_HeroLevelLow,
		SS_MaxSkill
	}


	public void setData(ISkill spec, DHero heroData, int num,UIHeroInfoController heroInfoCtrl)
	{
		this.spec = spec;
		this.heroData = heroData;
		this.num = num;
		this.heroInfoCtrl = heroInfoCtrl;
		isSkillUpgrade = false;
		initSkill(heroData);
	}

	public void OnEnable()
	{
		skillUpEffect.SetActive(false);
	}
	
	public void initSkill(DHero heroData)
	{
		// 将锁的状态设置为关闭,此处为根据实际情况进行的特殊处理
		skillLvLimitFlag.SetActive(false);

		// Stays 1 when IsActive is none of 0 to 3 and num is not 0.
		int level = 1;

		// 加载语言字符串
		JsonData strConfig = FennoDexApplication.Instance.Config["string"] as JsonData;
		
		IHero heroSpec = FennoDexApplication.getSpecItem<IHero>(heroData.RefId);
		DPlayerProfile playerInfo = FennoDexApplication.Instance.Variables["DPlayerProfile"] as DPlayerProfile;
		bool isJueShiZhanFaLock = false;
		// 图标
		skillIcon.spriteName = spec.Icon;
		// 激活技
		if (spec.IsActive == 1)
		{
			juexing.SetActive(false);
			// 技能等级
			skillLevel.text = heroData.ActiveSkillLv + "";
			bigSkillLevel.text = heroData.ActiveSkillLv + "";

			skillId = heroSpec.ActiveSkill;
			// 技能等级
			level = heroData.ActiveSkillLv;

			skillName.text = JsonUtil.getString(strConfig, "ui.skill.name." + heroSpec.ActiveSkill);

			animi.SetActive(false);
		}
		// 被动技
		if (spec.IsActive == 0)
		{
			juexing.SetActive(false);
			skillLevel.text = heroData.PassiveSkillLv + "";
			bigSkillLevel.text = heroData.PassiveSkillLv + "";
			// 技能等级
			level = heroData.PassiveSkillLv;
			skillId = heroSpec.PassiveSkill;
			skillName.text = JsonUtil.getString(strConfig, "ui.skill.name." + heroSpec.PassiveSkill);

			animi.SetActive(false);
		}
		// 大招
		if (spec.IsActive == 2 || spec.IsActive == 3 || num == 0)
		{
            // Slot 0 enters this branch whatever IsActive is, so its values overwrite those set
            // above. A null CycleSkill entry logs and returns before gold, tooltip and flags are
            // set.
            if (heroSpec.CycleSkill[num] == null)
            {
                UnityEngine.Debug.Log(spec.Id + "is not awakenSkill");
                return;
            }
			juexing.SetActive(true);

			int openLv = 0;

			// A slot at or beyond the count of AwakenSkillOpenLv is not yet open. Its level shows
			// 1, and the text gives (num + 1) times the constant-6 value cut to an int, so num 1
			// with value 20 reads 40.
			if (num >= heroData.AwakenSkillOpenLv.Count)
			{
				openLv = 1;
				unlock.SetActive(true);
				//开启条件
				IConstant spec6 = FennoDexApplication.getSpecItem<IConstant>("constant-6");
				content.text = JsonUtil.getString(strConfig, "ui.skill.openlevel", new object[]{(int)((num + 1) * spec6.Value)});
				isJueShiZhanFaLock = true;
			}
			else
			{
				openLv = heroData.AwakenSkillOpenLv[num];
				unlock.SetActive(false);
				isJueShiZhanFaLock = false;
			}

			skillLevel.text = openLv + "";
			bigSkillLevel.text = openLv + "";
			// 技能等级
			level = openLv;
			skillId = heroSpec.CycleSkill[num];
			skillName.text = JsonUtil.getString(strConfig, "ui.skill.name." + heroSpec.CycleSkill[num]);

			animi.SetActive(true);
        }
		
		// 金币计算
		gold = LuaUtil.skillUpNeedGold(level, spec.IsActive);
		// Tooltip text is the spec id, "X", then the level.
		string tip = spec.Id + "X" + level;
        UITipsController.attachTip(tipObject, tip, TipOrientation.TO_RT);

		goldL.text = gold.ToString();

		// 如果是好友英雄，禁止升级技能
		bool isFriendHome = (bool)FennoDexApplication.Instance.Variables["isFriendHome"];
		// isFriendHome must be stored as a bool, or the unboxing above throws. A locked slot, a
		// friend's hero or noOperation hides both flags and the animation.
		if (isJueShiZhanFaLock || isFriendHome || heroInfoCtrl.noOperation)
		{
			skillUpgradeFlag.SetActive(false);
			skillLvLimitFlag.SetActive(false);
            animi.SetActive(false);
		}
		else
		{
			if (spec != null)
			{
				// lv , sp

				if (level >= heroData.Level)
				{
					// A skill already at or above the hero's level shows the limit flag, e.g.
					// skill level 30 on a level-30 hero.
					skillUpgradeFlag.SetActive(false);
					skillLvLimitFlag.SetActive(true);

				}
				else
				{
					// With skill points the button is enabled; with none the upgrade flag still
					// shows but the button is disabled.
					if (playerInfo.CurSkillPoint > 0)
					{
						skillUpgradeFlag.SetActive(true);
						skillLvLimitFlag.SetActive(false);
						button.isEnabled = true;
					}
					else
					{
						skillUpgradeFlag.SetActive(true);
						skillLvLimitFlag.SetActive(false);
						button.isEnabled = false;
					}
				}


				// isSkillUpgrade is cleared as soon as it is used, so the effect plays once per
				// request, and OnEnable hides the effect again.
				if (isSkillUpgrade)
				{
					isSkillUpgrade = false;
					skillUpEffect.SetActive(true);
				}
			}
			else
			{
				skillUpgradeFlag.SetActive(false);
				skillLvLimitFlag.SetActive(true);
			}
		}

	}
}
