/*
 * A plain building record that holds prices, conditions, timings and buff data as settable
 * auto-properties, with no logic.
 */
using System;
using System.Collections.Generic;
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IBuilding
	{
		public IBuilding()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public string Prefab
		{
			get;
			set;
		}
		
		public string Icon
		{
			get;
			set;
		}
		
		public int Level
		{
			get;
			set;
		}
		
		public int Type
		{
			get;
			set;
		}
		
		public int[] BuildPrice
		{
			get;
			set;
		}
		
		/// <summary>
		/// This dictionary stays null until assigned, so readers must check it before enumerating.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, int> BuildingCondition
		{
			get;
			set;
		}
		
		public string[] UnderCondition
		{
			get;
			set;
		}
		
		public int Rax
		{
			get;
			set;
		}
		
		public int UpgradeDuration
		{
			get;
			set;
		}
		
		public int BuildAttribute
		{
			get;
			set;
		}
		
		public int BuffUnsure
		{
			get;
			set;
		}
		
		public float Bonuses
		{
			get;
			set;
		}
		
		public int[] BuffList
		{
			get;
			set;
		}
		
		public string[] NeedAwardList
		{
			get;
			set;
		}
		
		public string[] RebuildNeedAwardList
		{
			get;
			set;
		}
		
		/// <summary>
		/// A rectangular two-dimensional array, read with [row, column] and sized with GetLength(0)
		/// and GetLength(1); Length counts every cell.
		/// </summary>
		public int[,] SlotPriceList
		{
			get;
			set;
		}
		

	}
}
