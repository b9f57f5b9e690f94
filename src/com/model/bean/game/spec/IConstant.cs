/*
 * A plain record of an Id and a float Value. K0Util.getKingBattleProperty multiplies its top
 * attribute values by Value.
 */
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IConstant
	{
		public IConstant()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public float Value
		{
			get;
			set;
		}
		

	}
}
