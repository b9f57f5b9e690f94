/*
 * A plain record of an Id, two counts and the int array HeroPrice; no member has logic or checks
 * its value.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IBag
	{
		public IBag()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public int InitCount
		{
			get;
			set;
		}
		
		public int InsertCount
		{
			get;
			set;
		}
		
		public int[] HeroPrice
		{
			get;
			set;
		}
		

	}
}
