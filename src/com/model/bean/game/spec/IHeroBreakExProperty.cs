/*
 * A plain record of two float arrays, ExtendProperty and TotalExtendProperty. The class does not
 * derive one from the other.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IHeroBreakExProperty
	{
		public IHeroBreakExProperty()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public float[] ExtendProperty
		{
			get;
			set;
		}
		
		public float[] TotalExtendProperty
		{
			get;
			set;
		}
		

	}
}
