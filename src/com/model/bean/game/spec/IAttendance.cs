/*
 * A plain record pairing an Id with an Award string array, which is null until set.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IAttendance
	{
		public IAttendance()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public string[] Award
		{
			get;
			set;
		}
		

	}
}
