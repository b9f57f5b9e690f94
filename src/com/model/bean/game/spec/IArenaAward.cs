/*
 * A plain record pairing an Id with the string array AwardIdList, which is null until assigned.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IArenaAward
	{
		public IArenaAward()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public string[] AwardIdList
		{
			get;
			set;
		}
		

	}
}
