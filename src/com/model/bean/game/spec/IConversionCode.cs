/*
 * A plain record pairing an Id with a Title that is a string array, not a single string.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IConversionCode
	{
		public IConversionCode()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public string[] Title
		{
			get;
			set;
		}
		

	}
}
