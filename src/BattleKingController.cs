using System.Collections.Generic;
using com.model.bean.game.spec;
using com.model.thrift.game;
using FennoDex.Application;
using FennoDex.Cache;
using FennoDex.Util;

/// <summary>
/// The enemy king of a king battle, fought as the boss (BattlePVEController treats it as
/// its BattleMonsterController); its kingdom is dKingdom.
/// </summary>
public class BattleKingController : BattleMonsterController
{
	public DKingdom dKingdom { get; set; }

	private IKingdom kingSpec;

	/// <summary>
	/// data is not used: the boss is made of the kingdom row (AI timings, attack, extend stats) and of
	/// dKingdom: its KingBattleProperty as the battle stats and, as UIKingEnemyInfo lists them, the
	/// row's skills with dKingdom's own from slot 2 on. Rage keeps the same skills.
	/// </summary>
	public override void setData(IMonster data)
	{
		kingSpec = FennoDexApplication.getSpecItem<IKingdom>("kingdom-" + dKingdom.KingdomImage);
		string[] skills = (string[])kingSpec.SkillIdList.Clone();
		for (int i = 0; i < dKingdom.SkillList.Count; i++)
		{
			skills[i + 2] = dKingdom.SkillList[i];
		}
		base.setData(new IMonster {
			Id = kingSpec.Id, Animation = kingSpec.Animation, AttackSpeed = kingSpec.AttackSpeed,
			TimeStartAI = kingSpec.TimeStartAI, TimeLimit = kingSpec.TimeLimit, SkillInterval = kingSpec.SkillInterval,
			SkillList = skills, NewSkillList = skills, ExtendProperty = kingSpec.ExtendProperty,
			BattleProperty = dKingdom.KingBattleProperty.ConvertAll(v => (int)v).ToArray() });
	}

	/// <summary>
	/// The king's avatar Global/KINGMan, dressed as UIKingdomController dresses it: the row's face,
	/// then the parts of dKingdom's equipment, each part in the version of the kind ("kingdom-1" gives "-1").
	/// </summary>
	protected override void onReload()
	{
		if (avator == null)
		{
			avator = CacheManager.loadGameObject("Global", "KINGMan");
			avatorCtrl = avator.GetComponent<RoleAvatorController>();
			avatorCtrl.baseAnimation = baseAnimation;
			avatorCtrl.rate = rate;
			avator.initGameObject(transform, "KINGMan");
			avatorCtrl.exchangeLayer(avator, gameObject.layer);
			List<string> elements = new List<string>(kingSpec.Face);
			foreach (DEquip equip in dKingdom.EquipList)
			{
				IEquip equipSpec = FennoDexApplication.getSpecItem<IEquip>(equip.RefId);
				if (equipSpec != null)
				{
					elements.AddRange(equipSpec.ElementId);
				}
			}
			Dictionary<string, string> parts = new Dictionary<string, string>();
			foreach (string element in elements)
			{
				if (element != "" && element != "null")
				{
					string[] arr = element.Split('-');
					parts[arr[0]] = arr[0] + "-" + arr[1] + kingSpec.Id.Substring("kingdom".Length);
				}
			}
			avatorCtrl.updateRoleAvator(new List<string>(parts.Values));
			avatorCtrl.getComponent("A-MO-1").SetActive(false);
			avatorCtrl.animationCallback = delegate(string eve) {
				MonsterState state = fsm.getCurState() as MonsterState;
				if (state != null)
				{
					state.handleAnimationEvent(eve);
				}
			};
			animationObj = avatorCtrl.getAnimationObject();
			if (isRight)
			{
				avatorCtrl.turnRightImpl();
			}
			else
			{
				avatorCtrl.turnLeftImpl();
			}
		}
		Loaded = true;
	}

	protected override void onUnload()
	{
		if (avator != null)
		{
			CacheManager.unloadGameObject("Global", "KINGMan", avator);
			avator = null;
			avatorCtrl = null;
			animationObj = null;
		}
		Loaded = false;
	}
}
