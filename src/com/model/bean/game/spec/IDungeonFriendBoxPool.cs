/*
 * A plain record of one AwardPool string array and one Odds float array, with no check that their
 * lengths match.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IDungeonFriendBoxPool
	{
		public IDungeonFriendBoxPool()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public string[] AwardPool
		{
			get;
			set;
		}
		
		public float[] Odds
		{
			get;
			set;
		}
		

	}
}
