/*
 * A plain announcement record with four auto-properties and no behaviour; Title and Content stay
 * null and FirstInit stays zero until set.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IAnnouncement
	{
		public IAnnouncement()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public string Title
		{
			get;
			set;
		}
		
		public string Content
		{
			get;
			set;
		}
		
		public int FirstInit
		{
			get;
			set;
		}

	}
}
