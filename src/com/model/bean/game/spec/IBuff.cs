/*
 * A plain buff record holding an icon, Duration with its increase, two int type codes, three Param
 * floats, three matching ParaInc floats and two string arrays of effects. All members are settable
 * auto-properties with no validation.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IBuff
	{
		public IBuff()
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
		
		public float Duration
		{
			get;
			set;
		}
		
		public float DunrationIncrease
		{
			get;
			set;
		}
		
		public int EffectType
		{
			get;
			set;
		}
		
		public int BuffType
		{
			get;
			set;
		}
		
		/// <summary>
		/// Param1 to Param3 are separate floats, not an array, so code that reads them by number
		/// must name each one.
		/// </summary>
		public float Param1
		{
			get;
			set;
		}
		
		public float Param2
		{
			get;
			set;
		}
		
		public float Param3
		{
			get;
			set;
		}
		
		public float ParaInc1
		{
			get;
			set;
		}
		
		public float ParaInc2
		{
			get;
			set;
		}
		
		public float ParaInc3
		{
			get;
			set;
		}
		
		public string[] AnimEffect
		{
			get;
			set;
		}
		
		public string[] TextEffect
		{
			get;
			set;
		}
		

	}
}
