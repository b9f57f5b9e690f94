/*
 * A plain record of an Id, a BreakProp string array, a ChipNum and a Gold amount, all settable
 * with no checks.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IHeroBreak
	{
		public IHeroBreak()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public string[] BreakProp
		{
			get;
			set;
		}
		
		public int ChipNum
		{
			get;
			set;
		}
		
		public int Gold
		{
			get;
			set;
		}
		

	}
}
