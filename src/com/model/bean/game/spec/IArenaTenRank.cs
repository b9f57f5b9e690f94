/*
 * A plain record giving a HeroId with Level, Qhlevel, an Equip string array and EquipLv. All
 * members are settable auto-properties that hold their default values until set.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IArenaTenRank
	{
		public IArenaTenRank()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public string HeroId
		{
			get;
			set;
		}
		
		public int Level
		{
			get;
			set;
		}
		
		public int Qhlevel
		{
			get;
			set;
		}
		
		public string[] Equip
		{
			get;
			set;
		}
		
		public int EquipLv
		{
			get;
			set;
		}
		

	}
}
