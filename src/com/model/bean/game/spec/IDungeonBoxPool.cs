/*
 * A plain record of three numbered AwardPool string arrays, each followed by the Odds float array
 * with the same number. The class does not check that each pair has equal length.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IDungeonBoxPool
	{
		public IDungeonBoxPool()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public string[] AwardPool1
		{
			get;
			set;
		}
		
		public float[] Odds1
		{
			get;
			set;
		}
		
		public string[] AwardPool2
		{
			get;
			set;
		}
		
		public float[] Odds2
		{
			get;
			set;
		}
		
		public string[] AwardPool3
		{
			get;
			set;
		}
		
		public float[] Odds3
		{
			get;
			set;
		}
		

	}
}
