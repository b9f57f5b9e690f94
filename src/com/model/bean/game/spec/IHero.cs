/*
 * A plain hero record holding level limits, quality and star, job, skills, battle and element
 * values, face, equipment and price data as settable auto-properties. The nested HeroJob enum is
 * its only member that is not a property.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IHero
	{
		public IHero()
		{
		}

		/// <summary>
		/// Values of Job.
		/// </summary>
		public enum HeroJob
		{
			/// <summary>
			/// Job is an int, so comparisons need a cast such as
			/// (int)IHero.HeroJob.IHERO_JOB_WARRIOR. Numbering starts at 1, so a Job left at its
			/// default of 0 matches no value.
			/// </summary>
			IHERO_JOB_WARRIOR = 1,
			IHERO_JOB_MAGIC = 2,
			IHERO_JOB_PRIEST = 3
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public int MaxLevel
		{
			get;
			set;
		}
		
		public int Quality
		{
			get;
			set;
		}
		
		public int BreakLvLimit
		{
			get;
			set;
		}
		
		public int Star
		{
			get;
			set;
		}
		
		public int Job
		{
			get;
			set;
		}
		
		public int JobSub
		{
			get;
			set;
		}
		
		public int IsBothHands
		{
			get;
			set;
		}
		
		public string Gift
		{
			get;
			set;
		}
		
		public int ChipNum
		{
			get;
			set;
		}

		public string ActiveSkill
		{
			get;
			set;
		}

		public string PassiveSkill
		{
			get;
			set;
		}

		/// <summary>
		/// CycleSkill is a string array, while ActiveSkill and PassiveSkill are single strings.
		/// </summary>
		public string[] CycleSkill
		{
			get;
			set;
		}
		
		public int CycleActCount
		{
			get;
			set;
		}

		public float Mp
		{
			get;
			set;
		}

		/// <summary>
		/// BattleProperty, BattleIncrease, BattleIncreaseby10 and ExtendProperty are separate float
		/// arrays, each null until set.
		/// </summary>
		public float[] BattleProperty
		{
			get;
			set;
		}
		
		public float[] BattleIncrease
		{
			get;
			set;
		}
		
		public float[] BattleIncreaseby10
		{
			get;
			set;
		}

		public float[] ExtendProperty
		{
			get;
			set;
		}

		public float AttackSpeed
		{
			get;
			set;
		}
		
		public int ElementMain
		{
			get;
			set;
		}
		
		public int[] ElementProperty
		{
			get;
			set;
		}
		
		public string[] Face
		{
			get;
			set;
		}

		public int NeedNum
		{
			get;
			set;
		}
		
		public string[] Equip
		{
			get;
			set;
		}
		
		public int[] HeroComposePirce
		{
			get;
			set;
		}
		
		public string[] DropHeroChip
		{
			get;
			set;
		}

		public string Icon
		{
			get;
			set;
		}

		public int QualityValue
		{
			get;
			set;
		}

		public int StarValue
		{
			get;
			set;
		}
		
		public int GiftValue
		{
			get;
			set;
		}
	}
}
