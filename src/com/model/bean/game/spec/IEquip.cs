/*
 * A plain equipment record covering type, quality, star, battle values and their increases,
 * upgrade needs and prices, job, elements, suit and drop data. All of it is held in settable
 * auto-properties without logic.
 */
using System;
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IEquip
	{
		public IEquip()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public string Icon
		{
			get;
			set;
		}
		
		public int Type
		{
			get;
			set;
		}
		
		public int Quality
		{
			get;
			set;
		}
		
		public int Star
		{
			get;
			set;
		}
		
		public string[] GiftList
		{
			get;
			set;
		}
		
		/// <summary>
		/// BattleProperty, BattleIncrease and BattleIncreaseTen are separate float arrays, and
		/// nothing here keeps their lengths equal.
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
		
		public float[] BattleIncreaseTen
		{
			get;
			set;
		}
		
		/// <summary>
		/// QualityNeeds and StarUpNeeds are rectangular string arrays indexed as [row, column].
		/// Length gives the total cell count, so use GetLength for each dimension.
		/// </summary>
		public string[,] QualityNeeds
		{
			get;
			set;
		}
		
		public string[,] StarUpNeeds
		{
			get;
			set;
		}

		public float[] StarUpBattleIncrease
		{
			get;
			set;
		}
		
		public float[] StarUpExtendIncrease
		{
			get;
			set;
		}
		
		public int[] QualityPrice
		{
			get;
			set;
		}
		
		public int[] QualityPriceIncreae
		{
			get;
			set;
		}
		
		public int[] StarUpPrice
		{
			get;
			set;
		}
		
		public int[] StarUpPriceIncrease
		{
			get;
			set;
		}
		
		public int ReinforcementUpMax
		{
			get;
			set;
		}
		
		public int Job
		{
			get;
			set;
		}
		
		public string[] ElementId
		{
			get;
			set;
		}
		
		public string SuitId
		{
			get;
			set;
		}
		
		public int NeedNum
		{
			get;
			set;
		}
		
		public int[] EquipPrice
		{
			get;
			set;
		}
		
		public int[] ComposePrice
		{
			get;
			set;
		}

		public string[] DropEquipLevel
		{
			get;
			set;
		}
		
		public int EquipType
		{
			get;
			set;
		}
	}
}
