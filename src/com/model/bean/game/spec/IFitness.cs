/*
 * A plain record of an Id and a float Multiple, both settable with no checks.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IFitness
	{
		public IFitness()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public float Multiple
		{
			get;
			set;
		}
		

	}
}
