using System.Collections.Generic;
using UnityEngine;
using LitJson;
using com.model.bean.game.spec;
using FennoDex.Application;
using FennoDex.Resource;
using FennoDex.Util;

/// <summary>
/// A hero in battle: builds its battle states, deals and takes hits, carries its buffs, and keeps
/// the chant bar, skill cooldown and head picture that the battle UI shows.
/// </summary>
public class BattleHeroController : HeroController
{
	public delegate void SingHandler(BattleHeroController hero);

	// Set on the prefab.
	public GameObject scarePrefab;
	public GameObject roleEffects;
	public GameObject bubblePrefab;
	public AutoProgressBarController singBar;
	public Transform leftMonsterAttackTrans;
	public Transform rightMonsterAttackTrans;

	/// <summary>
	/// Called when the hero starts a chant; nothing listens unless the battle sets it.
	/// </summary>
	public SingHandler singCallback = delegate { };

	public bool isEnemy { get; set; }
	public bool isHeroMove { get; set; }
	public bool isOnWall { get; set; }
	public bool isCycleSkillReady { get; set; }
	public bool isCD { get; set; }
	private int nextBuffId;

	/// <summary>
	/// The part of the skill cooldown still to run, from 1 down to 0.
	/// </summary>
	public float cdValue { get; private set; }

	public Texture headTex { get; private set; }
	public UIBattleSkillItemController skillItemCtrl { get; set; }
	public GameObject battleHerobubbleGameObject { get; private set; }

	private float cdTimer;

	/// <summary>
	/// CHASE_ATTACK and MOVE_ATTACK put ATTACK and ATTACK_WAIT under the CHASE or RUN that runs
	/// first; param goes to the last state. Unknown names push nothing.
	/// </summary>
	public override void pushState(string name, Dictionary<string, object> param = null, bool immediate = true)
	{
		if (name.Equals("CHASE_ATTACK") || name.Equals("MOVE_ATTACK"))
		{
			fsm.pushState(new BattleHeroAttackState(), false);
			fsm.pushState(new BattleHeroAttackWaitState(), false);
			name = name.Equals("CHASE_ATTACK") ? "CHASE" : "RUN";
		}
		HeroState state = createState(name);
		if (state == null)
		{
			return;
		}
		if (param != null)
		{
			foreach (string key in param.Keys)
			{
				state.param.Add(key, param[key]);
			}
		}
		fsm.pushState(state, immediate);
	}

	private HeroState createState(string name)
	{
		switch (name)
		{
		case "NORMAL": return new BattleHeroNormalState();
		case "ATTACK": return new BattleHeroAttackState();
		case "ATTACK_WAIT": return new BattleHeroAttackWaitState();
		case "CHASE": return new BattleHeroChaseState();
		case "RUN": return new BattleHeroRunState();
		case "MOVE": return new BattleHeroMoveState();
		case "SING": return new BattleHeroSingState();
		case "SKILL": return new BattleHeroSkillState();
		case "CYCLE_SKILL": return new BattleHeroCycleSkillState();
		case "BEATTACKED": return new BattleHeroBeAttackedState();
		case "SCARE": return new BattleHeroScareState();
		case "DIZZINESS": return new BattleHeroDizzinessState();
		case "DIE": return new BattleHeroDieState();
		case "Victory": return new BattleHeroVictoryState();
		}
		return null;
	}

	/// <summary>
	/// Runs the states and the skill cooldown, which lasts the active skill's Cd from the time
	/// isCD is set or the skill ends.
	/// </summary>
	void Update()
	{
		run();
		if (isCD)
		{
			cdTimer += Time.deltaTime;
			float cd = ActiveSkillSpec != null ? ActiveSkillSpec.Cd : 0;
			cdValue = cd > 0 ? 1 - cdTimer / cd : 0;
			if (cdTimer >= cd)
			{
				isCD = false;
				cdTimer = 0;
				cdValue = 0;
			}
		}
	}

	public void onStartSkill()
	{
		isCD = true;
		cdTimer = 0;
	}

	public void onEndSkill()
	{
		cdTimer = 0;
	}

	public void generateHeadTexture()
	{
		headTex = UIHeroController.generateHeroHeadTexture(data, true, UIRoleController.CS_HERO_HEAD);
	}

	/// <summary>
	/// Shows hero's chant bar filling over time seconds.
	/// </summary>
	public void attachSingBar(BattleHeroController hero, float time)
	{
		hero.singBar.gameObject.SetActive(true);
		hero.singBar.LifeTime = time;
		hero.singBar.start();
	}

	public void clearSingBar()
	{
		singBar.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the text of key in a bubble over the hero.
	/// </summary>
	public void battleBubble(string key)
	{
		battleHerobubbleGameObject = Instantiate(bubblePrefab) as GameObject;
		battleHerobubbleGameObject.initGameObject(transform, "bubble");
		battleHerobubbleGameObject.GetComponent<HeroBubbleController>().text = JsonUtil.getString(FennoDexApplication.Instance.Config["string"] as JsonData, key);
	}

	/// <summary>
	/// Plays the effect prefab of that name at the avatar's anchor.
	/// </summary>
	public void medicaEffect(string effect, string anchor)
	{
		if (avatorCtrl == null)
		{
			return;
		}
		ResourceManager.Instance.loadBundle(effect, delegate(string ab) {
			GameObject go = Instantiate(ResourceManager.Instance.loadFromBundle(effect, effect + ".prefab")) as GameObject;
			go.initGameObject(avatorCtrl.getComponent(anchor).transform, effect);
			go.GetComponent<SkillEffectController>().play(false);
		});
	}

	/// <summary>
	/// Brings a fallen hero back to its slot with full HP and into the fight.
	/// </summary>
	public void fuhuo()
	{
		if (curBattle[2] > 0)
		{
			return;
		}
		curBattle[2] = battleProperty[2];
		gameObject.SetActive(true);
		transform.localPosition = Vector3.zero;
		clearState();
		pushState("CHASE_ATTACK", null, true);
	}

	/// <summary>
	/// The death is over: the battle hears of it through beKilledEvent.
	/// </summary>
	public void dead()
	{
		onBeKilled();
	}

	public override void foreGround()
	{
		isForeGround = true;
	}

	public override void backGround()
	{
		isForeGround = false;
	}

	/// <summary>
	/// As BattleMonsterController's: the attacker's strength less the target's defence, scaled by
	/// critical, counter and (world and tutorial levels) the level's element; at least 1. Returned
	/// as a negative HP change.
	/// </summary>
	public override float battleHurtFormula(RoleController target, out bool isCritical)
	{
		isCritical = Random.Range(0f, 1f) <= getExtendProperty(1) - target.getExtendProperty(3);
		float criticalRate = isCritical ? getExtendProperty(2) - target.getExtendProperty(4) : 1;
		float counterRate = 1 + getExtendProperty(5) - target.getExtendProperty(6);
		float elementRate = 1;
		ILevel level = ctrlRoot is BattlePVENewbController ? ((BattlePVENewbController)ctrlRoot).levelSpec
			: ctrlRoot is BattlePVEWorldController ? ((BattlePVEWorldController)ctrlRoot).levelSpec : null;
		if (level != null)
		{
			elementRate += (getElementProperty(level.Elemnent) - target.getElementProperty(level.Elemnent)) * 0.01f;
		}
		float result = Mathf.CeilToInt(-(getBattleProperty(1) - target.getBattleProperty(2)) * criticalRate * counterRate * elementRate);
		return result >= 0 ? -1 : result;
	}

	/// <summary>
	/// The skill's value at the hero's active skill level, plus its share of the target's HP and of
	/// the hero's strength, times hurtRate; negative values hurt.
	/// </summary>
	public override float skillHurtFormula(ISkill skillSpec, RoleController target, float hurtRate)
	{
		float result = skillSpec.AffectValue + (data.ActiveSkillLv - 1) * skillSpec.ValueIncrease
			+ skillSpec.AffectPercent * target.getBattleProperty(3)
			+ getBattleProperty(1) * skillSpec.PowerAffectRate;
		return result * hurtRate;
	}

	/// <summary>
	/// While the battle runs and the hero lives, its buffs may change the hit before it lands.
	/// </summary>
	public override void beHit(IPropertyObject attacker, float value, bool critical, AttackType attackType)
	{
		if (!(ctrlRoot as BattleController).isStarted || curBattle[2] <= 0)
		{
			return;
		}
		foreach (BuffController buff in buffTable.ToArray())
		{
			value = buff.modifyAffectValue(attacker, value, attackType);
		}
		beHitImpl(attacker, value, critical);
	}

	/// <summary>
	/// Changes HP by value and dies at 0.
	/// </summary>
	public override void beHitImpl(IPropertyObject attacker, float value, bool critical)
	{
		if (curBattle[2] <= 0)
		{
			return;
		}
		modifyBattleProperty((int)BattlePropertyType.HP, value, critical);
		onBeAttacked(this, attacker as RoleController);
		if (curBattle[2] <= 0)
		{
			pushState("DIE", null, true);
		}
	}

	/// <summary>
	/// As MonsterController's: a buff of the same id replaces the old one.
	/// </summary>
	public override void attachBuff(IBuff buffSpec, int lv, RoleController origCtrl, bool isActive, int consumeBubbleNum)
	{
		foreach (BuffController old in buffTable.ToArray())
		{
			if (old.buffSpec.Id.Equals(buffSpec.Id))
			{
				buffTable.Remove(old);
				old.destroy();
			}
		}
		string name = "BE-" + buffSpec.EffectType;
		GameObject buffObj = Instantiate(ResourceManager.Instance.loadFromBundle(name, name + ".prefab")) as GameObject;
		buffObj.initGameObject(transform, name);
		BuffController buff = buffObj.GetComponent<BuffController>();
		buff.buffSpec = buffSpec;
		buff.targetCtrl = this;
		buff.origCtrl = origCtrl;
		buff.id = nextBuffId++;
		buff.consumeBubbleNum = consumeBubbleNum;
		buffTable.Add(buff);
	}

	public override void onRemoveBuff(int id)
	{
		int i = buffTable.FindIndex(b => b.id == id);
		if (i >= 0)
		{
			buffTable.RemoveAt(i);
		}
	}
}
