/*
 * A plain record of an Id, a ConsumeProp string array and a ReinforcementPrice int array, with no
 * logic.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IEquipLevelUp
	{
		public IEquipLevelUp()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public string[] ConsumeProp
		{
			get;
			set;
		}
		
		public int[] ReinforcementPrice
		{
			get;
			set;
		}
		

	}
}
