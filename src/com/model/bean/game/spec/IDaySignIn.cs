/*
 * A plain record of an Id, a VipLevel and an Award held as a single string, all settable.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IDaySignIn
	{
		public IDaySignIn()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public int VipLevel
		{
			get;
			set;
		}
		
		public string Award
		{
			get;
			set;
		}
		

	}
}
