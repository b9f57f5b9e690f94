/*
 * Holds one activity-shop row as five settable auto-properties with no logic; strings start as
 * null and numbers as zero until assigned.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IActivityShop
	{
		public IActivityShop()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public string PropId
		{
			get;
			set;
		}
		
		public int PropNum
		{
			get;
			set;
		}
		
		public int DrawPrice
		{
			get;
			set;
		}
		
		public int RefreshPrice
		{
			get;
			set;
		}
	}
}
