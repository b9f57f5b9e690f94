/*
 * A plain record with an Id, a Type, two levels and two string arrays. It has no logic, and
 * nothing ties the lengths of HeroList and RandList together.
 */
using System;
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IArenaRobotRank
	{
		public IArenaRobotRank()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public int Type
		{
			get;
			set;
		}
		
		public string[] HeroList
		{
			get;
			set;
		}
		
		public int Lv1
		{
			get;
			set;
		}
		
		public int Lv2
		{
			get;
			set;
		}
		
		public string[] RandList
		{
			get;
			set;
		}
		

	}
}
