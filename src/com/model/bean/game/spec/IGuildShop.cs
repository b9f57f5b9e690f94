/*
 * A plain guild-shop row with the same five members as IActivityShop: Id, PropId, PropNum,
 * DrawPrice and RefreshPrice. It has no logic.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IGuildShop
	{
		public IGuildShop()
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
