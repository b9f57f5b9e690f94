/*
 * A plain record of an Id, a single long Time and an int array PriceList, each settable.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IDungeonTime
	{
		public IDungeonTime()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public long Time
		{
			get;
			set;
		}
		
		public int[] PriceList
		{
			get;
			set;
		}
		

	}
}
