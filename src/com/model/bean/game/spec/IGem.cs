/*
 * A plain gem record with Icon, Type, Quality, an UpgradeId string, an UpgradeNeeds count and two
 * int price arrays; no member has logic.
 */
using System;
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IGem
	{
		public IGem()
		{
		}
		
		public string Id
		{
			get;
			set;
		}
		
		public string Icon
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
		
		public string UpgradeId
		{
			get;
			set;
		}
		
		public int UpgradeNeeds
		{
			get;
			set;
		}
		
		public int[] UpgradePrice
		{
			get;
			set;
		}
		
		public int[] SalePrice
		{
			get;
			set;
		}
		

	}
}
