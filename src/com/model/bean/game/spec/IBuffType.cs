/*
 * A plain record with two arrays, AffectedParams and AffectRate. The class does not check that
 * they have the same length.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IBuffType
	{
		public IBuffType()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public int[] AffectedParams
		{
			get;
			set;
		}
		
		public float[] AffectRate
		{
			get;
			set;
		}
		

	}
}
