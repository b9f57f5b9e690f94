/*
 * A plain record of the Id, Pfid and Pfname strings and an int PayFlag, each a settable
 * auto-property.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IChannel
	{
		public IChannel()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public string Pfid
		{
			get;
			set;
		}
		
		public string Pfname
		{
			get;
			set;
		}
		
		public int PayFlag
		{
			get;
			set;
		}
		

	}
}
