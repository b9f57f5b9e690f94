/*
 * A plain dungeon record holding display data, monster and award lists, experience and gold
 * values, and timing arrays, all as settable auto-properties without logic.
 */
using System;
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IDungeon
	{
		public IDungeon()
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
		
		public int Layer
		{
			get;
			set;
		}
		
		public string Prefab
		{
			get;
			set;
		}
		
		public int Attribute
		{
			get;
			set;
		}
		
		public string[] MonsterList
		{
			get;
			set;
		}
		
		public string[] AwardNumLimit
		{
			get;
			set;
		}
		
		/// <summary>
		/// Experience amounts use long, both scalar and array, so values beyond the int range fit.
		/// </summary>
		public long[] FullKExp
		{
			get;
			set;
		}
		
		public long[] FullHExp
		{
			get;
			set;
		}
		
		public long TiredKexp
		{
			get;
			set;
		}
		
		public long Gold
		{
			get;
			set;
		}
		
		public string[] PerMinuteAwardIdList
		{
			get;
			set;
		}
		
		public long[] Num1
		{
			get;
			set;
		}
		
		public long[] Num2
		{
			get;
			set;
		}
		
		public long[] Num3
		{
			get;
			set;
		}
		
		/// <summary>
		/// The three SpecialAwardList members are single strings, while AwardIdList and
		/// PerMinuteAwardIdList are arrays.
		/// </summary>
		public string SpecialAwardList1
		{
			get;
			set;
		}
		
		public string SpecialAwardList2
		{
			get;
			set;
		}
		
		public string SpecialAwardList3
		{
			get;
			set;
		}
		
		public string DungeonBoxRefId
		{
			get;
			set;
		}
		
		public string[] AwardIdList
		{
			get;
			set;
		}
		
		public float[] SpecialOddsList
		{
			get;
			set;
		}
		
		public int[] AttackList
		{
			get;
			set;
		}
		
		/// <summary>
		/// Time is a long array here, unlike the single long Time of IDungeonTime.
		/// </summary>
		public long[] Time
		{
			get;
			set;
		}
		

	}
}
