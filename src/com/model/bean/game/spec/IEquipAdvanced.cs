/*
 * A plain record with Job, Type and Quality values and the float array QualityExtendAdvanced. All
 * members are settable auto-properties with no checks.
 */
using System;
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IEquipAdvanced
	{
		public IEquipAdvanced()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public int Job
		{
			get;
			set;
		}
		
		public int Type
		{
			get;
			set;
		}
		
		public int Quality
		{
			get;
			set;
		}
		
		public float[] QualityExtendAdvanced
		{
			get;
			set;
		}
		

	}
}
