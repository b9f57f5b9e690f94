/*
 * A plain record of five long values, Exp1 to Exp5, under an Id. They are separate properties, so
 * reading one by number needs a switch or reflection.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IHeroExp
	{
		public IHeroExp()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public long Exp1
		{
			get;
			set;
		}
		
		public long Exp2
		{
			get;
			set;
		}
		
		public long Exp3
		{
			get;
			set;
		}
		
		public long Exp4
		{
			get;
			set;
		}
		
		public long Exp5
		{
			get;
			set;
		}
		

	}
}
