/*
 * Shows the icon sprite and "X"-prefixed count for one collected item. It fills in only the item
 * kinds the base controller dispatches to here: resources, gems and props. The hero, equipment and
 * medica hooks leave the labels untouched.
 */
namespace com.jalledex.kings.ui
{
	using com.model.bean.game.spec;
	using com.model.thrift.game;
	using FennoDex.Application;
	using FennoDex.Util;
	using LitJson;
	using System;
	using Thrift.Protocol;
	using UnityEngine;

	public class UIUnderHaveCollectItemController : UIGameItemController
	{
		public UISprite IconSprite;

		public UILabel ItemNum;

		public StringCollection textureNames;

		public TBase ItemData
		{
			get
			{
				return this.itemData;
			}
		}

		public string name
		{
			get;
			set;
		}

		protected void OnDestroy()
		{
			base.OnDestroy();
		}

		/// <summary>
		/// "heroRes" uses a fixed sprite, and any other resource name is looked up in textureNames.
		/// </summary>
		protected override void initResItem()
		{
			string text = string.Empty;
			if (this.itemName.Equals("heroRes"))
			{
				text = "ui-icon-daibi-6";
			}
			else
			{
				text = this.textureNames.getValue(this.itemName);
			}
			// An empty sprite name leaves both the icon and the count unchanged.
			if (!text.Equals(string.Empty))
			{
				this.IconSprite.spriteName = text;
				this.ItemNum.text = "X" + this.itemNum;
			}
		}

		protected override void initHero()
		{
		}

		protected override void initEquip()
		{
		}

		protected override void initMedica()
		{
		}

		/// <summary>
		/// Every gem shares one fixed sprite, and only the count changes.
		/// </summary>
		protected override void initGem()
		{
			DGem dGem = this.ItemData as DGem;
			JsonData jsonData = FennoDexApplication.Instance.Config["string"] as JsonData;
			this.IconSprite.spriteName = "qianghuashi";
			this.ItemNum.text = "X" + this.itemNum;
		}

		/// <summary>
		/// The prop's sprite comes from the Icon field of its spec entry, found by itemName.
		/// </summary>
		protected override void initProp()
		{
			JsonData jsonData = FennoDexApplication.Instance.Config["string"] as JsonData;
			DProp dProp = this.ItemData as DProp;
			IProp specItem = FennoDexApplication.getSpecItem<IProp>(this.itemName);
			this.IconSprite.spriteName = specItem.Icon;
			this.ItemNum.text = "X" + this.itemNum;
		}
	}
}
