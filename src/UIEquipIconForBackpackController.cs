/*
 * Backpack icon that adds a type name, a job sprite and a quality icon on top of the detail icon's
 * drawing.
 */
using FennoDex.Util;
using System;
using UnityEngine;
using FennoDex.UI;
using FennoDex.Application;
using com.model.thrift.game;
using com.model.bean.game.base_1;
using com.model.bean.game.spec;
using LitJson;

public class UIEquipIconForBackpackController : UIEquipIconForDetailController {
	
	//品质图标
	public UISprite qualityIcon;
	
	//品质背景
	public UISprite qualityBG;
	
	//装备名称
	public UILabel equipName;
	
	//职业图标
	public UISprite zhiye;
	 
	/// <summary>
	/// Runs the detail and base setInfo first. qualityIcon and qualityBG are not null-checked, so
	/// they must be assigned. The quality icon uses the "pinzhi" prefix, unlike the "pinzhik"
	/// frame, and an unknown job leaves zhiye unchanged.
	/// </summary>
	public override void setInfo(DEquip equipData, IEquip equipSpec) {
		base.setInfo(equipData, equipSpec);
		
		JsonData stringPool = FennoDexApplication.Instance.Config["string"] as JsonData;
		
		if(equipName != null)
			equipName.text = JsonUtil.getString(stringPool,"ui.equip.type."+equipSpec.Type, new object[0]);
		
		
		if(zhiye != null)
		{
			switch (equipSpec.Job) {
				case (int)JOB_INFO.WARRIOR:
					zhiye.spriteName = "zhanshi1";
					break;
				case (int)JOB_INFO.MAGICIAN:
					zhiye.spriteName = "fashi1";
					break;
				case (int)JOB_INFO.HUNTER:
					zhiye.spriteName = "mushi1";
					break;
			}
		}
		
		qualityIcon.spriteName = "pinzhi" + equipData.Quality;
		qualityBG.spriteName = "pinzhidi" + equipData.Quality;
	}
	
}
