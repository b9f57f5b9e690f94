/*
 * A plain record pairing an Id with the string array AwardList, which is null until set.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IFirstCharge
	{
		public IFirstCharge()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public string[] AwardList
		{
			get;
			set;
		}
		

	}
}
