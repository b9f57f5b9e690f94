/*
 * A plain diamond-shop row with Icon, Type, Exp, Price, Diamond and ExtraDiamond. Every member is
 * a settable auto-property, and the class computes no totals from them.
 */
using System;
namespace com.model.bean.game.spec
{
	using com.model.bean.game.spec;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;

	public class IDiamondShop
	{
		public IDiamondShop()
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
		
		public int Exp
		{
			get;
			set;
		}
		
		public int Price
		{
			get;
			set;
		}
		
		public int Diamond
		{
			get;
			set;
		}
		
		public int ExtraDiamond
		{
			get;
			set;
		}
		

	}
}
