/*
 * A plain record of an Id, an int Price array and a VipLvLimit, each a settable auto-property.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IGrowthPlan
	{
		public IGrowthPlan()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public int[] Price
		{
			get;
			set;
		}
		
		public int VipLvLimit
		{
			get;
			set;
		}
		

	}
}
